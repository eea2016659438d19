/*
 * Drives the in-level HUD and the cutscene overlay. Start subscribes refresh handlers to level and
 * game manager events, so coin, diamond, scroll, key, boss-health and special-button indicators
 * update as they change. UpdatePanel is the full rebuild: it shows either the cutscene holder or
 * the HUD, picks the tablet or phone control set, refreshes the collectable indicators and enables
 * controls by player state. Cutscene methods fade texts and the black overlay with alpha tweens,
 * where zero duration means an instant change.
 */
using UnityEngine;

public class CoreUI : UIMaster
{
	public Transform diamond1;
	public Transform diamond2;
	public Transform diamond3;
	public Transform scroll;
	public Transform chest;
	public Transform key;

	public Transform[] hearts;
	public UILabel coinsLabel;

	public Transform cutsceneHolder;
	public UISprite cutsceneBlack;
	public UILabel cutsceneTitleText;
	public UILabel cutsceneChatText;
	public UILabel cutsceneMainText;

	
	public UILabel specialText;
	public NavButtons specialButton;
	public UILabel specialTextiPad;
	public NavButtons specialButtoniPad;

	public Transform normalLevelInfo;
	public Transform bossLevelInfo;
	public UIProgressBar bossHealth;
	public UILabel bossName;
	public Transform coinHolder;

	/// <summary>
	/// Indexed by the integer value of CutsceneObjects entries from cutscene scripts;
	/// ResetCutsceneObjects deactivates all of them.
	/// </summary>
	public GameObject[] cutsceneObjects;

	public NavButtons attackButtonIpad;
	public NavButtons jumpButtonIpad;
	public NavButtons attackButton;
	public NavButtons jumpButton;
	
	public Transform navigationButtons;
	public Transform mainButtons;
	
	public Transform navigationButtonsIpad;
	public Transform mainButtonsIpad;
	

	public MovementButton leftButtonIpad;
	public MovementButton rightButtonIpad;
	public MovementButton leftButton;
	public MovementButton rightButton;



	public void ResetCutsceneObjects(){
		for (int i = 0; i < cutsceneObjects.Length; i++){
			cutsceneObjects[i].SetActive(false);
		}
	}

	void Start()
	{
		// Handlers are attached once here, and UpdatePanel calls the same refresh methods directly
		// for a full redraw.
		GetLevelManager().updateCoins += UpdateCoins;
		GetLevelManager().updateDiamonds += UpdateDiamonds;
        GetLevelManager().updateSecrets += UpdateSecrets;
        GetLevelManager().updateKey += UpdateKey;
		GetLevelManager().updateBossHealth += UpdateBossHealth;
		GetGameManager().showSpecialButton += UpdateSpecialButton;

		// Starts with the black overlay fully transparent.
		HideCutsceneBlackImmediate();
    }


	/// <summary>
	/// Subscribed to showSpecialButton: only the current device's variant changes, taking the
	/// active or inactive gradient and the text passed in.
	/// </summary>
	void UpdateSpecialButton(bool state, string text)
	{
		if (IsTablet())
		{
			if (state)
			{
				specialTextiPad.gradientTop = GetUIManager().activeColorTop;
				specialTextiPad.gradientBottom = GetUIManager().activeColorBottom;
			}
			else
			{
				specialTextiPad.gradientTop = GetUIManager().inactiveColorTop;
				specialTextiPad.gradientBottom = GetUIManager().inactiveColorBottom;
			}
			specialTextiPad.text = text;
			specialButtoniPad.SetButtonActive(state);
		}
		else{

			if (state)
			{
				specialText.gradientTop = GetUIManager().activeColorTop;
				specialText.gradientBottom = GetUIManager().activeColorBottom;
			}
			else
			{
				specialText.gradientTop = GetUIManager().inactiveColorTop;
				specialText.gradientBottom = GetUIManager().inactiveColorBottom;
			}
			specialText.text = text;
			specialButton.SetButtonActive(state);
		}

	}

    public override void HideUI()
    {
        panel.gameObject.SetActive(false);
        cutsceneHolder.gameObject.SetActive(false);
		HideCutsceneChatImmediate();
    }
    public override void UpdatePanel()
    {

		// During a cutscene the HUD is hidden and every cutscene object reset, so each cutscene
		// starts from an empty stage.
		if (GetLevelManager().IsCutsceneOn())
		{
			panel.gameObject.SetActive(false);
			cutsceneHolder.gameObject.SetActive(true);
			ResetCutsceneObjects();
		} else{

			// Exactly one of the two control layouts is visible.
			if (IsTablet()){
			
				navigationButtons.gameObject.SetActive(false);
				mainButtons.gameObject.SetActive(false);
				navigationButtonsIpad.gameObject.SetActive(true);
				mainButtonsIpad.gameObject.SetActive(true);
			}
			else{
				navigationButtons.gameObject.SetActive(true);
				mainButtons.gameObject.SetActive(true);
				navigationButtonsIpad.gameObject.SetActive(false);
				mainButtonsIpad.gameObject.SetActive(false);
			}

			panel.gameObject.SetActive(true);
			cutsceneHolder.gameObject.SetActive(false);
			HideCutsceneChatImmediate();

			UpdateCoins();
			UpdateDiamonds();
			UpdateSecrets();
			UpdateChest();
			UpdateKey();
			
			// Every control is enabled first, so the rules below only disable; they stack, e.g. an
			// acting player with a barrel still ends with all controls off.
			attackButtonIpad.SetButtonActive(true);
			jumpButtonIpad.SetButtonActive(true);
			leftButtonIpad.SetButtonActive(true);
			rightButtonIpad.SetButtonActive(true);
			leftButton.SetButtonActive(true);
			rightButton.SetButtonActive(true);
			attackButton.SetButtonActive(true);
			jumpButton.SetButtonActive(true);
			
			if (GetActivePlayer() != null){
				if (GetActivePlayer().IsActing())
				{
					attackButtonIpad.SetButtonActive(false);
					jumpButtonIpad.SetButtonActive(false);
					leftButtonIpad.SetButtonActive(false);
					rightButtonIpad.SetButtonActive(false);
					leftButton.SetButtonActive(false);
					rightButton.SetButtonActive(false);
					attackButton.SetButtonActive(false);
					jumpButton.SetButtonActive(false);
					// Acting also greys out the special button with the text None.
					UpdateSpecialButton(false , "None");
					
				}

				// The Impling keeps movement but loses attack and jump.
				if (GetActivePlayer().activeCharacter == (int)CharacterClass.Impling)
				{
					attackButtonIpad.SetButtonActive(false);
					jumpButtonIpad.SetButtonActive(false);
					attackButton.SetButtonActive(false);
					jumpButton.SetButtonActive(false);
				}

				// A player with an attached barrel keeps jump and movement but loses attack.
				if (GetActivePlayer().GetActiveCharacter().attachedBarrel != null)
				{
					attackButtonIpad.SetButtonActive(false);
					attackButton.SetButtonActive(false);
				}

				
			}

			//Set Up UI for more levels and collectables
			if (GetActiveLevel() != null)
			{
				// Levels above 10 use a chest instead of three diamonds and a scroll, and the coin
				// counter moves to x -235 to fill the gap; level 11 shows the chest, level 10
				// shows the diamonds with coins at x -505.
				if (GetActiveLevel().levelNumber > 10)
				{
					diamond1.gameObject.SetActive(false);
					diamond2.gameObject.SetActive(false);
					diamond3.gameObject.SetActive(false);
					scroll.gameObject.SetActive(false);
					chest.gameObject.SetActive(true);
					coinHolder.transform.localPosition = new Vector3(-235, coinHolder.transform.localPosition.y, coinHolder.transform.localPosition.z);
				}
				else
				{
					diamond1.gameObject.SetActive(true);
					diamond2.gameObject.SetActive(true);
					diamond3.gameObject.SetActive(true);
					scroll.gameObject.SetActive(true);
					chest.gameObject.SetActive(false);
					coinHolder.transform.localPosition = new Vector3(-505, coinHolder.transform.localPosition.y, coinHolder.transform.localPosition.z);
				}
			}
			
			//Update Boss Health
			if (GetLevelManager().GetActiveLevel() != null)
			{
				if (GetLevelManager().GetActiveLevel().IsBossLevel())
				{
					bossLevelInfo.gameObject.SetActive(true);
					normalLevelInfo.gameObject.SetActive(false);
					
					// The float casts avoid integer division: 30 of 120 health gives 0.25, not 0.
					UpdateBossHealth((float)GetActiveLevel().bossMonster.GetHealth() / (float)GetActiveLevel().bossMonster.maxHealth);
					bossName.text = GetActiveLevel().bossMonster.enemyData.GetEnemyName();
				}
				else
				{
					bossLevelInfo.gameObject.SetActive(false);
					normalLevelInfo.gameObject.SetActive(true);
				}
			}
		}
    }

	void UpdateBossHealth(float newBossHealth)
	{
		bossHealth.value = newBossHealth;
	}

    public void UpdateSpecialButton()
    {
        
    }

    


    /// <summary>
    /// Fades out over 0.2 seconds without clearing the text.
    /// </summary>
    public void HideCutsceneMainText()
    {
        TweenAlpha.Begin(cutsceneMainText.gameObject, 0.2f, 0);
    }

    public void SetCutsceneMainText(string newMainText)
    {
        cutsceneMainText.text = newMainText;
        TweenAlpha.Begin(cutsceneMainText.gameObject, 0.2f, 1f);
    }

    public void HideCutsceneChat()
    {
        TweenAlpha.Begin(cutsceneTitleText.gameObject, 0.2f, 0f);
        TweenAlpha.Begin(cutsceneChatText.gameObject, 0.2f, 0f);
    }

	public void HideCutsceneChatImmediate()
    {
        TweenAlpha.Begin(cutsceneTitleText.gameObject, 0f, 0f);
        TweenAlpha.Begin(cutsceneChatText.gameObject, 0f, 0f);
    }

    /// <summary>
    /// This overload sets the title and chat lines; high places them at y 300 and 270, otherwise
    /// 200 and 170, keeping the title 30 units above the chat.
    /// </summary>
    public void SetCutsceneMainText(string newTitleText, string newChatText, bool high)
    {
        if (high)
        {
            cutsceneTitleText.transform.localPosition = new Vector3(0, 300, 0);
            cutsceneChatText.transform.localPosition = new Vector3(0, 270, 0);
        }
        else
        {
            cutsceneTitleText.transform.localPosition = new Vector3(0, 200, 0);
            cutsceneChatText.transform.localPosition = new Vector3(0, 170, 0);
        }

        cutsceneTitleText.text = newTitleText;
        cutsceneChatText.text = newChatText;

        TweenAlpha.Begin(cutsceneTitleText.gameObject, 0.2f, 1);
        TweenAlpha.Begin(cutsceneChatText.gameObject, 0.2f, 1f);
    }

	/// <summary>
	/// The fades take one second; cutscene code waits one second after HideCutsceneBlack before
	/// destroying itself.
	/// </summary>
	public void ShowCutsceneBlack(){
		TweenAlpha.Begin(cutsceneBlack.gameObject, 1f, 1f);
	}
	
	public void ShowCutsceneBlackImmediate()
	{
		TweenAlpha.Begin(cutsceneBlack.gameObject, 0f, 1f);
	}

	public void HideCutsceneBlack(){
		TweenAlpha.Begin(cutsceneBlack.gameObject, 1f, 0f);
	}

	public void HideCutsceneBlackImmediate()
    {
        TweenAlpha.Begin(cutsceneBlack.gameObject, 0f, 0f);
    }
	
	
	/// <summary>
	/// UpdatePanel shows the cutscene holder only if the level manager already reports a cutscene;
	/// then all three texts are made invisible and emptied, so no earlier line flashes when a
	/// fade-in starts.
	/// </summary>
	public void TurnCutsceneOn(){
        UpdatePanel();
        TweenAlpha.Begin(cutsceneMainText.gameObject, 0, 0);
        TweenAlpha.Begin(cutsceneChatText.gameObject, 0, 0);
        TweenAlpha.Begin(cutsceneTitleText.gameObject, 0, 0);
       
        cutsceneMainText.text = string.Empty;
        cutsceneChatText.text = string.Empty;
        cutsceneTitleText.text = string.Empty;
    }

	/// <summary>
	/// Rebuilds the HUD; the cutscene flag must already be off for the HUD branch to show.
	/// </summary>
	public void TurnCutsceneOff(){
		UpdatePanel();
	}
	
    void UpdateCoins()
    {
		// N0 formats with group separators and no decimals, e.g. 12345 as 12,345 in an English
		// culture.
		coinsLabel.text = GetLevelManager().GetCoins().ToString("N0");
    }

    void UpdateDiamonds()
    {
        UpdateCollectable(diamond1, GetLevelManager().IsDiamondCollected(1));
        UpdateCollectable(diamond2, GetLevelManager().IsDiamondCollected(2));
        UpdateCollectable(diamond3, GetLevelManager().IsDiamondCollected(3));
    }

    /// <summary>
    /// Found items get the UI manager's active material, missing ones the inactive one; the
    /// Transform needs a Renderer.
    /// </summary>
    public void UpdateCollectable(Transform collectable, bool objectFound)
    {
        if (objectFound)
        {
			
			collectable.GetComponent<Renderer>().material = GetUIManager().GetActiveMaterial();
        }
        else
        {
			
			collectable.GetComponent<Renderer>().material = GetUIManager().GetInactiveMaterial();
        }
    }

	public void UpdateChest()
	{
		// Lit if the reward was unlocked in saved data or the chest was found during the current
		// run.
		bool chestFound =  GetLevelManager().IsChestRewardUnlocked();
		if (!chestFound){
			chestFound = GetLevelManager().chestFound;
		}
		UpdateCollectable(chest, chestFound);

	}

    void UpdateSecrets()
    {
        UpdateCollectable(scroll, GetLevelManager().IsSecretCollected());
    }
	
	void UpdateKey()
    {
        UpdateCollectable(key, GetLevelManager().DoesPlayerHaveKey());
    }

    /// <summary>
    /// Slot i is shown when max health exceeds i and lit when current health exceeds i: with 5
    /// slots, max 3 and health 2, slots 0 and 1 are lit, slot 2 is dim, and slots 3 and 4 are
    /// hidden.
    /// </summary>
    public void UpdateHealth()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
			if (GetActivePlayer().GetActiveCharacter().GetMaxHealth() > i)
            {
                hearts[i].gameObject.SetActive(true);
				if (GetActivePlayer().GetHealth() > i)
                {
                    hearts[i].GetComponent<Renderer>().material = GetUIManager().GetActiveMaterial();
                }
                else
                {
                    hearts[i].GetComponent<Renderer>().material = GetUIManager().GetInactiveMaterial();
                }
            }
            else
            {
                hearts[i].gameObject.SetActive(false);
            }
        }
    }

}
