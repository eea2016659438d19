/*
 * Key pickup that marks the level's key as held and cannot be collected while the player already
 * has one.
 */
using UnityEngine;

public class KeyPickUp : PickUp
{
	public Color textColor;
	
	public override void PickUpObject(){
		GetActivePlayer().playerHudText.Add("Key", textColor, 0f);
		GetLevelManager().SetKey(true);
	}
	
	public override bool CheckToPickUp(){
		
		if(GetLevelManager().DoesPlayerHaveKey()){
			return false;
		}
		
		return true;
	}
}
