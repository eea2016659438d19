/*
 * Character-select panel that cycles through the heros array, puts the chosen hero's UI icon under
 * the character anchor and fills the name and stat labels. ShowUI redraws the current hero with a
 * step of 0; HideUI destroys the icon and hides the panel and background.
 */
using UnityEngine;

public class HeroUI : UIMaster
{
	public UILabel playerName;
	public UILabel damage;
	public UILabel health;
	public UILabel speed;
	public UILabel ability;
	
	public Transform character;
	public Transform activeCharacter;
	
	public PlayerCharacter[] heros;
	
	public Transform background;
	
	/// <summary>
	/// Index into heros, kept between openings, so the panel reopens on the last hero viewed.
	/// </summary>
	public int currentHero;

	public override void ShowUI(){
		panel.gameObject.SetActive(true);
		
		UpdatePanel(0);
	}
	
	public void UpdatePanel(int movement){
		background.gameObject.SetActive(true);
		
		currentHero = currentHero + movement;
		
		// Wraps one step past either end: with three heroes, 2 + 1 becomes 0 and 0 − 1 becomes 2.
		if(currentHero >= heros.Length){
			currentHero = 0;
		}else if(currentHero < 0){
			currentHero = heros.Length-1;
		}
		
		// Destroys the previous icon so only one hero model sits under the anchor.
		if(activeCharacter != null){
			Destroy(activeCharacter.gameObject);
		}
		
		PlayerCharacter hero = heros[currentHero];
		
		activeCharacter = Instantiate(hero.GetUIIcon(), character.position, character.rotation) as Transform;
		// Parented with unit scale and zero local position so the icon sits exactly on the anchor.
		activeCharacter.parent = character;
		activeCharacter.localScale = new Vector3(1,1,1);
		activeCharacter.localPosition = new Vector3(0,0,0);
		
		playerName.text = hero.GetCharacterName();
		
		string damageText = "Damage: " + hero.GetDamage();
		// The bonus uses an NGUI colour tag, so "(+2)" shows in green after the base damage.
		if(hero.GetDamageBonus() > 0){
			damageText = damageText + "[00FF00] (+"+hero.GetDamageBonus()+")";
		}
		damage.text = damageText;
		
		health.text = "Health: " + hero.GetMaxHealth();
		
		string speedText = "Speed: " + hero.GetSpeed();
		// The speed bonus comes from equipped shop items, not from the hero.
		if(GetGameManager().IsShopObjectEffectActive(ObjectEffect.IncreaseSpeed)){
			speedText = speedText + "[00FF00] (+" + GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseSpeed) + ")";
		}
		speed.text = speedText;
		
		ability.text = "Abilties: " + hero.GetAbilities();
	}
	
	public string GetSpeedAsString(float speed){
		
		
		return "";
		
	}
	
	public override void HideUI(){
		
		if(activeCharacter != null){
			Destroy(activeCharacter.gameObject);
		}		
		
		panel.gameObject.SetActive(false);
		
		background.gameObject.SetActive(false);
	}
}
