/*
 * Sets up and handles one level-select button. SetUpButton gives every sprite state the zone's
 * background and shows the boss icon for level 10. It labels levels 11 and 12 as bonus levels "A"
 * and "B", with a diamond or scroll progress count while they are locked. It then tints the chest,
 * diamond and secret markers with the active or inactive material, based on saved progress. Press
 * loads the zone and level stored during setup through the game manager.
 */
using UnityEngine;

public class LevelButtonTrigger : ButtonTrigger {

	public const string zone1Background = "GreenButtonSqSD01";
	public const string zone2Background = "RedButtonSq01";
	public const string zone3Background = "BlueButtonSqSD01";
	public int zone;
	public int level;
	public UILabel levelNumberLabel;
	public UIButton levelButton;
	public UISprite background;
	public Transform bossIcon;
	public Transform diamond;
	public Transform secret;
	public Transform chest;
	public UILabel bonusText;
	public Transform bonusDiamonds;
	public Transform bonusSecrets;
	public UILabel bonusDiamondsAmount;
	public UILabel bonusScrollsAmount;
    
    public override void Press() {
        // Uses the zone and level fields that SetUpButton stores.
        GetGameManager().LoadGame(zone, level);
	}

	public void SetUpButton(int zoneNumber, int levelNumber){
		// Zone numbers other than 1, 2 and 3 leave the button's sprites as they were.
		switch (zoneNumber){
		case 1:
			levelButton.normalSprite = zone1Background;
			levelButton.disabledSprite = zone1Background;
			levelButton.hoverSprite = zone1Background;
			levelButton.pressedSprite = zone1Background;
			break;

		case 2:
			levelButton.normalSprite = zone2Background;
			levelButton.disabledSprite = zone2Background;
			levelButton.hoverSprite = zone2Background;
			levelButton.pressedSprite = zone2Background;
			break;

		case 3:
			levelButton.normalSprite = zone3Background;
			levelButton.disabledSprite = zone3Background;
			levelButton.hoverSprite = zone3Background;
			levelButton.pressedSprite = zone3Background;
			break;
		}
		
		zone = zoneNumber;
		level = levelNumber;

		// Both bonus counters start hidden; only a locked level 11 or 12 turns one back on below.
		bonusDiamonds.gameObject.SetActive (false);
		bonusSecrets.gameObject.SetActive (false);

		// Level 10 is the boss level: the boss icon replaces the number label and the diamond and
		// secret markers.
		if(levelNumber == 10) {
			bossIcon.gameObject.SetActive(true);
			levelNumberLabel.gameObject.SetActive(false);
			diamond.gameObject.SetActive(false);
			secret.gameObject.SetActive(false);
		} else {
			bossIcon.gameObject.SetActive(false);
			levelNumberLabel.gameObject.SetActive(true);
			diamond.gameObject.SetActive(true);
			secret.gameObject.SetActive(true);
		}

		// set bonus level stuff
		if (levelNumber == 11){
			// While bonus level A is locked, it shows diamond progress such as "18/27". The first
			// number comes from GetNumberOfDiamondsInZone, and the level unlocks when it reaches
			// the maximum.
			if (!(GetLevelManager ().IsLevelUnlocked (zoneNumber, levelNumber))) {
				bonusDiamonds.gameObject.SetActive (true);
				bonusDiamondsAmount.text = GetLevelManager().GetNumberOfDiamondsInZone(zoneNumber) + "/" + LevelManager.maxNoOfDiamondsInZone;
			}

			diamond.gameObject.SetActive(false);
			secret.gameObject.SetActive(false);
			levelNumberLabel.text = "A";

		} else if (levelNumber == 12){
			// While bonus level B is locked, it shows scroll progress such as "5/9". The level
			// unlocks when the zone's scroll count equals the maximum.
			if (!(GetLevelManager().IsLevelUnlocked (zoneNumber, levelNumber))) {
				bonusSecrets.gameObject.SetActive (true);
				bonusScrollsAmount.text = GetLevelManager().GetNumberOfScrollsInZone(zoneNumber) + "/" + LevelManager.maxNoOfScrollsInZone;
			}
		
			diamond.gameObject.SetActive(false);
			secret.gameObject.SetActive(false);
			levelNumberLabel.text = "B";
		}else {
			levelNumberLabel.text = levelNumber.ToString();
		}

		chest.gameObject.SetActive (false);

		// Levels above 10 show the bonus text. The chest marker appears only once that bonus level
		// is unlocked, and it is lit when the shop reports the matching object as unlocked.
		if (levelNumber > 10) {
			bonusText.gameObject.SetActive(true);

			if (GetLevelManager().IsLevelUnlocked(zoneNumber, levelNumber)) {
                chest.gameObject.SetActive (true);

                if (GetUIManager().shopUI.IsSpecificShopObjectUnlocked(zoneNumber, levelNumber))
				{
					chest.GetComponent<Renderer>().material = GetUIManager().GetActiveMaterial();
				}
				else
				{
					chest.GetComponent<Renderer>().material = GetUIManager().GetInactiveMaterial();
				}
			}
		}
        else {
            bonusText.gameObject.SetActive(false);
        }

        // Locked levels get a disabled button.
        levelButton.isEnabled = GetLevelManager().IsLevelUnlocked(zoneNumber, levelNumber);
	
		// The diamond marker lights only when all three diamonds of the level are saved; two of
		// three still shows as inactive.
		if (GetLevelManager().DiamondUnlockedCount(zoneNumber, levelNumber) == 3) {
			diamond.GetComponent<Renderer>().material = GetUIManager().GetActiveMaterial();
		}
		else
		{
			diamond.GetComponent<Renderer>().material = GetUIManager().GetInactiveMaterial();
		}

		// A level has a single secret save key, so a count of 1 means its scroll was found.
		if (GetLevelManager().SecretsUnlockedCount(zoneNumber, levelNumber) == 1) {
			secret.GetComponent<Renderer>().material = GetUIManager().GetActiveMaterial();
		}
		else
		{
			secret.GetComponent<Renderer>().material = GetUIManager().GetInactiveMaterial();
		}
	}
}
