/*
 * Drives the level-select menu: a main page and three zone pages, each zone page holding twelve
 * level buttons that InitialSetUp builds once. Callers set menuNumber through SetMenuNumber and
 * then call UpdatePanel. UpdatePanel hides every page, shows the chosen one with that zone's
 * sprites, title and buttons, and then ShowMenuBackground swaps in the matching background.
 * menuNumber 0 is the main page, and 1 to 3 are the zones.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuUI : UIMaster
{
	public const string zone1Background = "GreenButtonSqInSD01";
	public const string zone2Background = "RedButtonSqIn01";
	public const string zone3Background = "BlueButtonSqInSD01";
	public const string zone1ButtonBackground = "GreenButtonSqSD01";
	public const string zone2ButtonBackground = "RedButtonSq01";
	public const string zone3ButtonBackground = "BlueButtonSqSD01";
	public const string zone1Title = "Grasslands of Doubt";
	public const string zone2Title = "Desert of Woe";
	public const string zone3Title = "Mount Gloom";
	public UILabel zoneTitle;
	public Transform mainMenu;
	public UILabel coinLabel;
	/// <summary>
	/// Guards InitialSetUp so the three zone grids are built only once.
	/// </summary>
	bool menusSpawned;
	public Transform subMenuHolder;
	public Transform menuButtonZone1;
	public Transform menu1;
	public Transform menu2;
	public Transform menu3;
	public Transform rateButton;
	//mainBackground
	public Transform menuMainBackground;
	public Transform menu1Background;
	public Transform menu2Background;
	public Transform menu3Background;
	//coins start
	public Transform bottomRight;
	public UIButton backButton;
	public UISprite backgroundSprite;
	public UISprite coinBackgroundSprite;
	public const float xMenuOffset = -300f;
	public const float yMenuOffset = -100f;
	public int menuNumber;
	
	/// <summary>
	/// CreateMenu fills these lists in button order, so index i is level i + 1 of that zone.
	/// </summary>
	public List<LevelButtonTrigger> menu1List = new List<LevelButtonTrigger>();
	public List<LevelButtonTrigger> menu2List = new List<LevelButtonTrigger>();
	public List<LevelButtonTrigger> menu3List = new List<LevelButtonTrigger>();

	public void SetMenuNumber(int number){
		menuNumber = number;
	}
	/// <summary>
	/// Hides every background as well, whereas HideUINotMenus leaves the zone backgrounds on.
	/// </summary>
	public override void HideUI(){
		panel.gameObject.SetActive(false);
		menuMainBackground.gameObject.SetActive(false);
		menu1Background.gameObject.SetActive(false);
		menu2Background.gameObject.SetActive(false);
		menu3Background.gameObject.SetActive(false);
	}
	public void HideUINotMenus(){
		panel.gameObject.SetActive(false);
		menuMainBackground.gameObject.SetActive(false);
	}
	public void InitialSetUp(){
		if (!menusSpawned){
			CreateMenu(1);
			CreateMenu(2);
			CreateMenu(3);
			menusSpawned = true;
		}
	}
	/// <summary>
	/// Uses one sprite for all four states, so the back button looks the same when hovered, pressed
	/// or disabled.
	/// </summary>
	void SetBackButton(string buttonName){
		backButton.normalSprite = buttonName;
		backButton.hoverSprite = buttonName;
		backButton.pressedSprite = buttonName;
		backButton.disabledSprite = buttonName;
	}
	public override void UpdatePanel(){
		// N0 adds group separators and no decimals, so 12345 shows as 12,345 in an English
		// culture.
		coinLabel.text = GetGameManager().GetTotalCoins().ToString("N0");
		if (IsAndroid()){
			rateButton.gameObject.SetActive(false);
		}
		InitialSetUp();
		mainMenu.gameObject.SetActive(false);
		menu1.gameObject.SetActive(false);
		menu2.gameObject.SetActive(false);
		menu3.gameObject.SetActive(false);
		subMenuHolder.gameObject.SetActive(true);
		// A menuNumber outside 0 to 3 leaves every page hidden, with only the sub-menu holder
		// active.
		switch (menuNumber){
		case 0:
			subMenuHolder.gameObject.SetActive(false);
			mainMenu.gameObject.SetActive(true);
			bottomRight.gameObject.SetActive(true);
			break;
		case 1:
			backgroundSprite.spriteName = zone1Background;
			coinBackgroundSprite.spriteName = zone1Background;
			SetBackButton(zone1ButtonBackground);
			zoneTitle.text = zone1Title;
			menu1.gameObject.SetActive(true);
			for (int i = 0; i < menu1List.Count; i++){
				// Each button receives its zone and a 1-based level number.
				menu1List[i].SetUpButton(1, i + 1);
			}
			bottomRight.gameObject.SetActive(false);
			break;
		case 2:
			backgroundSprite.spriteName = zone2Background;
			coinBackgroundSprite.spriteName = zone2Background;
			SetBackButton(zone2ButtonBackground);
			zoneTitle.text = zone2Title;
			menu2.gameObject.SetActive(true);
			for (int i = 0; i < menu2List.Count; i++){
				menu2List[i].SetUpButton(2, i + 1);
			}
			bottomRight.gameObject.SetActive(false);
			break;
		case 3:
			backgroundSprite.spriteName = zone3Background;
			coinBackgroundSprite.spriteName = zone3Background;
			SetBackButton(zone3ButtonBackground);
			zoneTitle.text = zone3Title;
			menu3.gameObject.SetActive(true);
			for (int i = 0; i < menu3List.Count; i++){
				menu3List[i].SetUpButton(3, i + 1);
			}
			bottomRight.gameObject.SetActive(false);
			break;
		}
		ShowMenuBackground();
	}
	public void ShowMenuBackground(){
		// A background that is already visible is left alone rather than switched off and on again
		// on every refresh.
		if (menuNumber == 0 && menuMainBackground.gameObject.activeSelf){
			return;
		}
		
		if (menuNumber == 1 && menu1Background.gameObject.activeSelf){
			return;
		}
		
		if (menuNumber == 2 && menu2Background.gameObject.activeSelf){
			return;
		}
		
		if (menuNumber == 3 && menu3Background.gameObject.activeSelf){
			return;
		}
		
		//is not already on, need to turn them all off.
		menuMainBackground.gameObject.SetActive(false);
		menu1Background.gameObject.SetActive(false);
		menu2Background.gameObject.SetActive(false);
		menu3Background.gameObject.SetActive(false);
		
		switch (menuNumber){
		case 0:
			menuMainBackground.gameObject.SetActive(true);
			break;
		case 1:
			menu1Background.gameObject.SetActive(true);
			break;
		case 2:
			menu2Background.gameObject.SetActive(true);
			break;
		case 3:
			menu3Background.gameObject.SetActive(true);
			break;
		}
	}
	public void CreateMenu(int zoneNumber){
		// Lays out twelve buttons in rows of five: i 0 to 4 go to row 0, 5 to 9 to row 1, and 10
		// and 11 to row 2, with x restarting at 0 on each row.
		for (int i = 0; i < 12; i++){
			int x = i;
			int y = 0;
			if (i > 4){
				x -= 5;
				y = 1;
			}
			
			// For i 11, x becomes 11 - 5 - 5 = 1 and y becomes 2, giving a local position of (-300
			// + 150, -100 - 360) = (-150, -460).
			if (i > 9){
				x -= 5;
				y = 2;
			}
			
			Transform menuButton = (Transform)Instantiate(menuButtonZone1, new Vector3(0f, 0f, 0f), Quaternion.identity);
			switch (zoneNumber){
				case 1:
					menuButton.parent = menu1;
					menu1List.Add(menuButton.GetComponent<LevelButtonTrigger>());
					break;
				case 2:
					menuButton.parent = menu2;
					menu2List.Add(menuButton.GetComponent<LevelButtonTrigger>());
					break;
				case 3:
					menuButton.parent = menu3;
					menu3List.Add(menuButton.GetComponent<LevelButtonTrigger>());
					break;
			}
			// Position and scale are set after parenting, so they are local to the zone page.
			// Assigning parent keeps the world scale, hence the reset to 1.
			menuButton.localPosition = new Vector3(xMenuOffset + (x * 150), yMenuOffset + (y * -180), 0f);
			menuButton.localScale = new Vector3(1f, 1f, 1f);
		}
	}
}
