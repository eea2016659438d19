/*
 * Central singleton that survives scene loads, keeps save data in PlayerPrefs, tracks the two
 * equipped shop items and drives scene changes between the start screen, the menu, the levels and
 * the cutscenes. Awake stores the instance in the static field that every GameMaster accessor
 * reads, keeps the object alive and loads the start screen; Start then restores the slot items and
 * logs progress. Scene loads go through coroutines that show the loading screen for 0.2 s first.
 * OnLevelWasLoaded then places the camera and music for the scene that arrived, and the
 * menuFromGame and openShop flags carry intent across the load into MenuContIEnumerator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : GameMaster
{
	//Game centre
	public bool useKeyboard;
	
	public Color normalColor;
	public Color damagedColor;
	public Color protectedColor;
	
	//Managers
	public LevelManager levelManager;
	public LootManager lootManager;
	public SoundManager soundManager;
	
	public Player activePlayer;
	
	/// <summary>
	/// Set in Awake; GameMaster's Get... accessors all resolve through this field, so they only
	/// work after this object's Awake has run.
	/// </summary>
	public static GameManager gameManager;
	
	public UIManager uiManager;
	public GameCenter gameCenter;
	public CameraController cameraController;
	
	//Save data
	public int coins;
	public int diamonds;
	public int secrets;
	public int adStep;
	
	/// <summary>
	/// Holds the last state passed to ShouldShowSpecialButton.
	/// </summary>
	bool shouldShowSpecialButton;
	bool gameActive;
	/// <summary>
	/// Set by Menu(true) and read after the Menu scene loads, so the menu fades in from the loading
	/// screen; cleared at the end of MenuContIEnumerator.
	/// </summary>
	bool menuFromGame;
	
	/// <summary>
	/// Set when a finished level asks for the shop; used once in MenuContIEnumerator, which then
	/// shows the shop instead of the menu.
	/// </summary>
	bool openShop;
	
	/// <summary>
	/// Equipped shop items; a null slot adds nothing to effect totals.
	/// </summary>
	public ShopObject slot1Object;
	public ShopObject slot2Object;
	
	public bool isTablet;
	
	#region GameManager Delegates
	public delegate void ShowSpecialButton(bool show, string text);
	public event ShowSpecialButton showSpecialButton;
	#endregion
	
	public void LogFacebookClick(){
	}
	
	public void LogTwitterClick(){
	}
	
	public void LogMoreGamesClick(){
	}
	
	public void LogMonstersKilled(){
	}
	
	public void LogLevelCompleted(){
	}
	
	/// <summary>
	/// Writes the highest completed zone and level only when they differ from the stored pair, so a
	/// launch with no new progress returns early.
	/// </summary>
	public void LogGeneralGameStats(){
		int zone = HighestLevelCompletedZone();
		int level = HighestLevelCompletedLevel();
		
		if(zone == GetSaveData("HighestZoneCompleted") && level == GetSaveData("HighestLevelCompleted")){
			return;
		}
		
		SaveData("HighestZoneCompleted", zone);
		SaveData("HighestLevelCompleted", level);
		
		Dictionary<string, string> reportData = new Dictionary<string, string>();
		
		// Keyed by the random CustomID created in Awake, with a value such as "Zone2Level3".
		reportData.Add(GetSaveData("CustomID").ToString(), "Zone"+zone+"Level"+level);
	}
	
	/// <summary>
	/// Walks zones 1–3 and levels 1–10 in order and stops at the first uncompleted level, returning
	/// the level number of the last completed one. If all of zone 1 and levels 1–3 of zone 2 are
	/// done, this gives 3; if nothing is done it gives 0; if all 30 are done it gives 10.
	/// </summary>
	public int HighestLevelCompletedLevel(){
		
		int highestLevel = 0;
		
		for(int zone = 1; zone < 4; zone++){
			
			for(int level = 1; level < 11; level++){
				
				if(GetLevelManager().IsLevelCompleted(zone, level)){
					highestLevel = level;
				}else{
					return highestLevel;
				}
				
			}
			
		}
		
		return highestLevel;
		
	}
	
	/// <summary>
	/// Same walk as HighestLevelCompletedLevel but returns the zone of the last completed level:
	/// the example there gives zone 2, and an unfinished zone 1 level 1 gives 0.
	/// </summary>
	public int HighestLevelCompletedZone(){
		
		int highestZone = 0;
		
		for(int zone = 1; zone < 4; zone++){
			
			for(int level = 1; level < 11; level++){
				
				if(GetLevelManager().IsLevelCompleted(zone,level)){
					highestZone = zone;
				}else{
					return highestZone;
				}
				
			}
			
		}
		
		return highestZone;
		
	}
	
	//Achievement components
	public void PlayerPerformedAction(string actionName){
		// Stores 1 under the action's own key, so HasPlayerPerformedAction is true from then on.
		SaveData(actionName, 1);
		CheckPlayerAction();
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt yields 0 for a key never written, so an action not yet performed reads
	/// false.
	/// </summary>
	public bool HasPlayerPerformedAction(string actionName){
		if(GetSaveData(actionName) == 1)
			return true;
		return false;
	}
	
	public int GetTotalMonstersKilled(){
		return GetSaveData("TotalMonsters");
	}
	
	public void AddToTotalMonstersKilled(){
		// Reads, increments and writes back the persistent counter; the first kill stores 1.
		SaveData("TotalMonsters",GetTotalMonstersKilled()+1);
		CheckMonsterKilledAchievements();
		
		LogMonstersKilled();
	}
	
	public void FoundSecretArea(){
		SaveData("SecretArea", 1);
		CheckSecretAreaAchievement();
	}
	
	public bool HasSecretAreaBeenFound(){
		if(GetSaveData("SecretArea") == 1)
			return true;
		return false;
	}
	
	public void CheckPlayerAction(){
		
	}
	
	//Achievements
	public void CheckAchievements(){
		CheckZoneAchievements();
		CheckCharacterAchievements();
		CheckMonsterKilledAchievements();
		CheckGoldAchievements();
		CheckShopAchievements();
		CheckBossAchievements();
		CheckMonsterFoundAchievements();
		CheckSecretAreaAchievement();
		CheckPlayerAction();
	}
	
	public void CheckSecretAreaAchievement(){
		if(HasSecretAreaBeenFound()){
			
		}
	}
	
	public void CheckEndOfLevelAchievements(){
		CheckShopAchievements();
		CheckGoldAchievements();
		CheckZoneAchievements();
		CheckBossAchievements();
	}
	
	//When you complete the game
	public void CheckBossAchievements(){
		
	}
	
	public void CheckMonsterFoundAchievements(){
		
	}
	
	public void CheckShopAchievements(){
		
	}
	
	public void CheckGoldAchievements(){
		
	}
	
	
	public void CheckMonsterKilledAchievements(){
		
	}
	
	
	public void CheckCharacterAchievements(){
		
	}
	
	public void CheckZoneAchievements(){
		
	}
	
	public void LoadNextLevel(){
		// Stays inside the current zone: zone 2 level 4 loads Zone2Level5, and level 10 loads
		// nothing.
		int level = GetActiveLevel().levelNumber;
		int zone = GetActiveLevel().zoneNumber;
		
		if(level < 10){
			LoadGame(zone, level+1);
		}
	}
	
	/// <summary>
	/// Sums objectValue over each equipped item whose effect matches, so two items with the same
	/// effect stack: values 2 and 3 give 5.
	/// </summary>
	public int GetShopObjectEffectValue(ObjectEffect objectEffect){
		int total = 0;
		
		if(slot1Object != null){
			total = total + GetShopObjectValue(objectEffect, slot1Object);
		}
		
		if(slot2Object != null){
			total = total + GetShopObjectValue(objectEffect, slot2Object);
		}
		
		return total;
	}
	
	/// <summary>
	/// Same sum as GetShopObjectEffectValue; the effect counts as active only when the total is
	/// above zero.
	/// </summary>
	public bool IsShopObjectEffectActive(ObjectEffect objectEffect){
		
		int total = 0;
		
		if(slot1Object != null){
			total = total + GetShopObjectValue(objectEffect, slot1Object);
		}
		
		if(slot2Object != null){
			total = total + GetShopObjectValue(objectEffect, slot2Object);
		}
		
		if(total > 0)
			return true;
		return false;
	}
	
	int GetShopObjectValue(ObjectEffect objectEffect, ShopObject shopObject){
		
		if(objectEffect == shopObject.objectEffect){
			return shopObject.objectValue;
		}
		return 0;
		
	}
	
	/// <summary>
	/// Always stores the state, but raises the event only when there is an active player who is not
	/// mid-action and a listener is attached.
	/// </summary>
	public void ShouldShowSpecialButton(bool state, string text){
		
		shouldShowSpecialButton = state;
		
		if(GetActivePlayer() != null){
			if(!GetActivePlayer().IsActing() && showSpecialButton != null)
				showSpecialButton(shouldShowSpecialButton, text);
		}
		
	}
	
	public Color GetNormalColor(){
		
		return normalColor;
	}
	
	public Color GetDamagedColor(){
		
		return damagedColor;
	}
	
	public Color GetProtectedColor(){
	
		return protectedColor;
	}
	
	/// <summary>
	/// Matches each shop object's ID against the two saved slot IDs, and the first object matching
	/// neither becomes the shop UI's active object. Because of the else-if chain, an ID saved in
	/// both slots fills slot 1 only. Needs the UI manager, so it runs from Start.
	/// </summary>
	void LoadSlotObjects(){
		string slot1 = GetSaveDataString("slot1Object");
		string slot2 = GetSaveDataString("slot2Object");
		
		bool defaultFound = false;
		
		ShopObject[] shopObjects = GetUIManager().shopUI.shopObjects;
		foreach(ShopObject shopObject in shopObjects){
			if(shopObject.GetID() == slot1){
				slot1Object = shopObject;
			}else if(shopObject.GetID() == slot2){
				slot2Object = shopObject;
			}else if(!defaultFound){
				defaultFound = true;
				GetUIManager().shopUI.activeShopObject = shopObject;
			}
		}
	}
	
	public void SaveSlotData(int slotNo, ShopObject shopObject){
		// Slot numbers other than 1 and 2 change nothing. Each assignment also saves the item ID
		// so LoadSlotObjects can restore it on the next launch.
		if(slotNo == 1){
			slot1Object = shopObject;
			SaveDataString("slot1Object", shopObject.id);
		}else if(slotNo == 2){
			slot2Object = shopObject;
			SaveDataString("slot2Object", shopObject.id);
		}
	}
	
	public void SaveDataString(string key, string value){
		PlayerPrefs.SetString(key, value);
	}
	
	public string GetSaveDataString(string key){
		
		return PlayerPrefs.GetString(key);
	}
	
	public void SaveData(string key, int value){
		
		PlayerPrefs.SetInt(key, value);
		
	}
	
	/// <summary>
	/// Returns 0 for keys never saved, which the first-run checks in Awake depend on.
	/// </summary>
	public int GetSaveData(string key){
		
		return PlayerPrefs.GetInt(key);
	}
	
	
	public bool UseKeyBoard(){
		return false;
	}
	
	public void ChangeCharacter(int heroNumber){
		activePlayer.ChangeCharacter(heroNumber);
	}
	
	public void Reset(){
	}
	
	public void StartScreen(){
		Application.LoadLevel("StartScreen");
	}
	
	/// <summary>
	/// Levels 5 and 10 always go to the main cutscene and ignore both flags. Other levels set the
	/// menu number to the current zone, then either load the next level or return to the menu,
	/// first flagging the shop when newOpenShop is set.
	/// </summary>
	public void LevelCompleteShowMainCutscene(bool nextLevel, bool newOpenShop){
		
		//Main Cutscenes
		if(GetActiveLevel().levelNumber == 5 || GetActiveLevel().levelNumber == 10){
			GetUIManager().deathUI.HideUI();
			GetSoundManager().PlayMainCutsceneMusic();
			//Show Staircase cutscene
			Application.LoadLevel("MainCutscene");
			
		}else{
		
			//Now that you want to move onto the menu, reset the menu number
			GetUIManager().menuUI.SetMenuNumber(GetActiveLevel().zoneNumber);
		
			if(nextLevel){
				//Load the next level you can play
				LoadNextLevel();
			}else{
				
				if(newOpenShop){
					//New, try open shop
					openShop = true;
				}
				
				//Get the position of the level you just played
				Menu(true);
			}
		}
		
	}
	
	
	//Return back to menu
	public void Menu(bool fromGame){
		
		// Only ever sets the flag, never clears it; MenuContIEnumerator resets it.
		if(fromGame)
			menuFromGame = true;
		
		StartCoroutine(MenuIEnumerator());
	}
	
	/// <summary>
	/// Shows the loading screen and waits 0.2 s only when coming from a game; otherwise the Menu
	/// scene loads at once.
	/// </summary>
	IEnumerator MenuIEnumerator(){
		
		if(menuFromGame){
			GetUIManager().ShowLoadingUI();
			GetUIManager().loadingUI.ShowLoadingScreen();
			yield return new WaitForSeconds(0.2f);
		}
		
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Started by OnLevelWasLoaded for the Menu scene. It places the camera for tablet or phone and
	/// starts the menu music. Coming from a game, it keeps the loading screen up for 0.5 s, hides
	/// it, waits 0.2 s, then opens the shop or the menu depending on openShop.
	/// </summary>
	IEnumerator MenuContIEnumerator(){
		
		if(IsTablet()){
			cameraController.transform.position = new Vector3(0, -0.2f, -1.6f);
		}else{
			cameraController.transform.position = new Vector3(0, 0.3f, -0.5f);
		}
		cameraController.transform.eulerAngles = new Vector3(-20, 0, 0);
			
		GetSoundManager().PlayMenuMusic();
			
		if(menuFromGame){
			GetUIManager().ShowMenuUI();
			GetUIManager().ShowLoadingUI();
			GetUIManager().menuUI.ShowMenuBackground();
			if(openShop){
				// The shop opens below, once the loading screen is gone.
			}else{
				GetUIManager().menuUI.ShowMenuBackground();
			}

			
			yield return new WaitForSeconds(0.5f);
			GetUIManager().loadingUI.HideLoadingScreen();
			
			yield return new WaitForSeconds(0.2f);
			GetUIManager().loadingUI.HideUI();
			
			//Show Menu UI			
			if(openShop){
				openShop = false;
				GetUIManager().ShowShopUI();
			}else{
				GetUIManager().menuUI.ShowUI();
			}
		}else{
			GetUIManager().ShowMenuUI();
		}
		
		// Reset so a later return that does not come from a game skips the loading sequence.
		menuFromGame = false;
	}
	
	//Leveld loaded reset stuffs
	void OnLevelWasLoaded(){
		
		// Removes any leftover position tween on the camera, so that tween cannot pull the camera
		// away from the placement set below.
		if(cameraController.GetComponent<TweenPosition>() != null){
			Destroy(cameraController.GetComponent<TweenPosition>());
		}
		
		if(Application.loadedLevelName == "MainCutscene"){
			cameraController.transform.position = new Vector3(31, -9, -2);
		}else if(Application.loadedLevelName == "Menu"){
			
			StartCoroutine(MenuContIEnumerator());
			
			
		}else if(Application.loadedLevelName == "StartScreen"){
			GetUIManager().ShowStartUI();
			
			if(IsTablet()){
				cameraController.transform.position = new Vector3(0, -0.3f, -2.4f);
			}else{
				cameraController.transform.position = new Vector3(0, 0.3f, -1.3f);
			}
			cameraController.transform.eulerAngles = new Vector3(-20, 0, 0);
			
			GetSoundManager().PlayMenuMusicNoFadeout();
		}else{
			// Level scenes start the camera at the origin with no rotation.
			cameraController.transform.position = new Vector3(0, 0, 0);
			cameraController.transform.eulerAngles = new Vector3(0, 0, 0);
		}
	}
	
	
	//Start a game
	public void LoadGame(int zone, int level){
		
		//Start the level music.
		GetSoundManager().PlayLevelMusic(zone, level);
		
		// The music starts before the 0.2 s loading delay in LoadGameIEnumerator.
		StartCoroutine(LoadGameIEnumerator(zone, level));
	}
	
	IEnumerator LoadGameIEnumerator(int zone, int level){
		GetUIManager().ShowLoadingUI();
		GetUIManager().loadingUI.ShowLoadingScreen();
		yield return new WaitForSeconds(0.2f);
		// The scene name is built from the numbers: zone 3 level 7 loads "Zone3Level7".
		Application.LoadLevel("Zone"+zone+"Level"+level);
		
	}
	
	/// <summary>
	/// Read through IsGameActive; GameOver and RecordScore clear it.
	/// </summary>
	public void TurnGameOn(){
		gameActive = true;
	}
	
	public void TurnGameOff(){
		gameActive = false;
	}
	
	public bool IsGameActive(){
		return gameActive;
	}
	
	void DecideIfTablet(){
	}
	
	void Awake(){
		
		// A CustomID of 0 means none has been assigned yet, so a random non-negative ID is stored.
		if(GetSaveData("CustomID") == 0){
			SaveData("CustomID", Random.Range(0, int.MaxValue));
		}
		
		// Keeps this manager, and its OnLevelWasLoaded handling, alive across every later scene
		// load.
		DontDestroyOnLoad(gameObject);
		
		StartScreen();
		
		Application.targetFrameRate = 60;
		
		//Just so we have a variable to access this class from
		gameManager = this;
		
		//Set up the save data if this is the first time we have loaded the game
		if (GetSaveData("SetUp") == 0) {
			//Save file is set up
			SaveData("SetUp", 1);
			
			//Set up music preferences
			PlayerPrefs.SetInt("music" , 1);
			PlayerPrefs.SetInt("sound" , 1);
		}

	}
	
	/// <summary>
	/// Runs after Awake, once the static instance lets the UI manager be reached.
	/// </summary>
	void Start(){
		
		LoadSlotObjects();
		
		//show start screen contents
		GetUIManager().ShowStartUI();
		
		//Log Game stats
		LogGeneralGameStats();
		
	}
	
	public void CheckToProtectCoins(){
		
		// With the ProtectCoins effect, the coins gathered in the level are added to the
		// persistent total before the level restarts.
		if(IsShopObjectEffectActive(ObjectEffect.ProtectCoins)){
			AddTotalCoins(GetLevelManager().GetCoins());
		}
		
	}
	
	/// <summary>
	/// Restarts the same zone and level after saving any protected coins.
	/// </summary>
	public void GameOver(){
		TurnGameOff();
		
		CheckToProtectCoins();
		
		LoadGame(GetActiveLevel().zoneNumber, GetActiveLevel().levelNumber);
	}
	
	/// <summary>
	/// Shows the death UI first, then stops the game and hands completion to the level manager.
	/// </summary>
	public void LevelComplete(){
		GetUIManager().ShowDeathUI();
		RecordScore();
	}
	
	public void RecordScore(){
		TurnGameOff();
		
		GetLevelManager().LevelComplete();
	}
	
	public int GetTotalCoins(){
		
		// Persistent total kept under "totalcoins", separate from the level manager's per-level
		// coin count.
		return PlayerPrefs.GetInt("totalcoins");
	}
	
	public void SetTotalCoins(int newCoins){
		
		PlayerPrefs.SetInt("totalcoins", newCoins);
		
	}
	
	/// <summary>
	/// Adds to the stored total; a negative amount lowers it.
	/// </summary>
	public void AddTotalCoins(int newCoins){
		SetTotalCoins(GetTotalCoins()+newCoins);
	}
	
}
