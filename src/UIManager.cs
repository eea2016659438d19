/*
 * Switches between the game's screens. Most Show methods first call HideAllUI, which turns off
 * every background, clears the cutscene black, resets the time scale to 1 and hides each panel.
 * They then show one panel and, where needed, a background. Screens that pause the game set the
 * time scale to 0 only after HideAllUI, because that call would otherwise put it back to 1.
 */
using UnityEngine;

public class UIManager : UIMaster {

	public CoreUI coreUI;
	public CreditsUI creditsUI;
	public StartUI startUI;
	public PauseUI pauseUI;
	public DeathUI deathUI;
	public ShopUI shopUI;
	public MenuUI menuUI;
	public BeasteryUI beasteryUI;
	public HudTextUI hudUI;
	public OptionsUI optionsUI;
	public HeroUI heroUI;
	public ChestUI chestUI;
	public LookUI lookUI;
	public TutorialUI tutorialUI;
	public LoadingUI loadingUI;
	public CominUpUI comingUpUI;
	public StatsUI statsUI;

	public Material activeMaterial;
	public Material inactiveMaterial;

	public Transform[] mainBackground;

	public Color inactiveColorTop;
	public Color activeColorTop;
	public Color inactiveColorBottom;
	public Color activeColorBottom;

	public Camera uiCamera;
	
	public Material GetActiveMaterial () {
		return activeMaterial;
	}
	
	public Material GetInactiveMaterial () {
		return inactiveMaterial;
	}
	
	/// <summary>
	/// Backgrounds are switched off here and only ShowBackground turns one back on, so a screen
	/// that never calls it ends up with no background.
	/// </summary>
	public void HideAllUI (){

		for (int i = 0; i < mainBackground.Length; i++) {
			mainBackground[i].gameObject.SetActive(false);		
		}

		coreUI.HideCutsceneBlackImmediate ();
		Time.timeScale = 1;

		coreUI.HideUI ();
		startUI.HideUI ();
		pauseUI.HideUI ();
		creditsUI.HideUI ();
		deathUI.HideUI ();
		menuUI.HideUI ();
		optionsUI.HideUI ();
		beasteryUI.HideUI ();
		heroUI.HideUI ();
		shopUI.HideUI ();
		chestUI.HideUI ();
		tutorialUI.HideUI ();
		hudUI.HideUI ();
		lookUI.HideUI ();
		loadingUI.HideUI ();
		comingUpUI.HideUI ();
		statsUI.HideUI ();
	}
	
	public void ShowDeathUI (){
		HideAllUI ();
		deathUI.ShowUI ();
	}

	public void ShowStartUI (){
		HideAllUI ();
		startUI.ShowUI ();
		ShowBackground (0);
	}
	
	public void ShowCoreUI (){
		HideAllUI ();
		tutorialUI.ShowUI ();
		hudUI.ShowUI ();
		coreUI.ShowUI ();
	}
	
	public void ShowCreditsUI (){
		HideAllUI ();
		creditsUI.ShowUI ();
		ShowBackground (0);
	}
	
	public void ShowMenuUI (){
		HideAllUI ();
		menuUI.ShowUI ();
		// Menu number 2 uses the second background; every other menu number uses the first.
		if (menuUI.menuNumber == 2) ShowBackground (1); else ShowBackground (0);
	}

	public void ShowOptionsUI (){
		HideAllUI ();
		optionsUI.ShowUI ();
		ShowBackground (1);
	}

	public void ShowBeasteryUI (){
		HideAllUI ();
		beasteryUI.ShowUI ();
		ShowBackground (0);
	}

	public void ShowHeroUI (){
		HideAllUI ();
		heroUI.ShowUI ();
		ShowBackground (0);
	}

	public void ShowComingUpUI (){
		HideAllUI ();
		comingUpUI.ShowUI ();
	}
	
	public void ShowShopUI (){
		HideAllUI ();
		shopUI.ShowUI ();
		ShowBackground (0);
	}

	public void ShowChestUI (){
		HideAllUI ();
		Time.timeScale = 0;
		chestUI.ShowUI ();
	}

	public void ShowLookUI (){
		HideAllUI ();
		Time.timeScale = 0;
		lookUI.ShowUI ();
	}

	public void ShowStatsUI (){
		HideAllUI ();
		statsUI.ShowUI ();
		ShowBackground (0);
	}

	/// <summary>
	/// Unlike HideAllUI, this leaves the backgrounds, the HUD, the coming-up panel and the stats
	/// panel untouched. It also hides the menu through HideUINotMenus rather than HideUI.
	/// </summary>
	public void ShowLoadingUI (){
		Time.timeScale = 1;
		
		coreUI.HideUI ();
		startUI.HideUI ();
		pauseUI.HideUI ();
		creditsUI.HideUI ();
		deathUI.HideUI ();
		menuUI.HideUINotMenus ();
		optionsUI.HideUI ();
		beasteryUI.HideUI ();
		heroUI.HideUI ();
		shopUI.HideUI ();
		chestUI.HideUI ();
		tutorialUI.HideUI ();
		lookUI.HideUI ();
		loadingUI.ShowUI ();
	}

	/// <summary>
	/// The index must exist in mainBackground; callers pass only 0 or 1, so at least two entries
	/// are needed.
	/// </summary>
	void ShowBackground (int backgroundNo){
		mainBackground[backgroundNo].gameObject.SetActive (true);
	}
	
	/// <summary>
	/// The time scale is zeroed after HideAllUI has set it to 1, so the pause holds.
	/// </summary>
	public void ShowPauseUI (){
		HideAllUI ();
		Time.timeScale = 0;
		pauseUI.ShowUI ();
	}
}
