/*
 * Holds the state of the current level and is shared with the other scripts through
 * GetLevelManager. Level.Start calls SetLevel, which resets per-run state from saved progress and
 * starts a coroutine for the loading screen, the start cutscene and turning the game on.
 * Level.Start then calls CreateLevel right away to build the level bounds. During play,
 * CollectDiamond and CollectSecret set flags, and LevelComplete writes them to save data.
 * IsLevelUnlocked derives the level-select locks from those same saved values.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the running level's state: coins, kills, gems, scroll, key, chest and hidden passages.
/// Per-level progress is stored under save keys such as "zone2level5diamond3",
/// "zook9hwwoc2lhoszkchj" and "zoan7pjkii1lnszsn". Events tell listeners when values change.
/// </summary>
public class LevelManager : GameMaster {

	public delegate void UpdateKey();
	public event UpdateKey updateKey;

	public delegate void UpdateDiamonds();
	public event UpdateDiamonds updateDiamonds;

	public delegate void UpdateSecrets();
	public event UpdateSecrets updateSecrets;
	
	public delegate void UpdateCoins();
	public event UpdateCoins updateCoins;

	/// <summary>
	/// Raised with the value passed to UpdateCurrentBossHealth, unchanged.
	/// </summary>
	public delegate void UpdateBossHealth(float bossHealth);
	public event UpdateBossHealth updateBossHealth;

	public delegate void LevelManagerReset();
	public event LevelManagerReset levelManagerReset;

	public delegate void CutsceneClosed();
	public event CutsceneClosed cutsceneClosed;

	/// <summary>
	/// The argument is true when passages are hidden again and false when they are revealed.
	/// </summary>
	public delegate void HidePassage(bool hidden);
	public event HidePassage hidePassage;

	public Level activeLevel;
	public Transform enemyHitArea;
	public Transform wall;
	public Transform pit;
	public Transform levelComplete;
	/// <summary>
	/// Bonus level 11 unlocks only when GetNumberOfDiamondsInZone equals this value exactly. Level
	/// 12 likewise needs GetNumberOfScrollsInZone to equal the scroll maximum.
	/// </summary>
	public const int maxNoOfDiamondsInZone = 27;
	public const int maxNoOfScrollsInZone = 9;
	
	public int coins;
	public int monstersKilled;
	public int specificMonstersKilled;
	/// <summary>
	/// Per-run collection flags. Reset seeds them from saved progress, so items saved on an earlier
	/// run count as already collected.
	/// </summary>
	public bool diamond1;
	public bool diamond2;
	public bool diamond3;
	public bool secret1;
	public bool chestFound;
	public bool key;

	public Transform zone1Sky;
	public Transform zone2Sky;
    public Material highlightedSecretPassage;
    public Material rogueModeMaterial;

    public CutsceneObject cutsceneObject;
    public AudioClip[] levelCompleteSound;
	public AudioClip[] enemyHitSound;

	/// <summary>
	/// Whether hidden passages are currently revealed. Reset clears it, and Show/HideHiddenPassages
	/// act only on a change.
	/// </summary>
	private bool passagesShown;

	public bool DoesPlayerHaveKey() {
		return key;
	}

	/// <summary>
	/// Counts saved completions for levels 0 through 12 of zones 1 and 2 only.
	/// </summary>
	public int NumberOfLevelsCompleted() {

        int noOfLevelsCompleted = 0;

        for (int level = 0; level < 13; level++)
        {
            if (IsLevelCompleted(1, level))
            {
                noOfLevelsCompleted++;
            }
        }

        for (int level = 0; level < 13; level++)
        {
            if (IsLevelCompleted(2, level))
            {
                noOfLevelsCompleted++;
            }
        }
		
        return noOfLevelsCompleted;
	}

	public void SetKey(bool state) {
		key = state;

		if(updateKey != null) {
			updateKey();
        }
	}

	public void CloseCutscene () {
		if(cutsceneClosed != null){
			cutsceneClosed();
		}
	}

    public bool IsCutsceneOn(){
        // A cutscene counts as on exactly while cutsceneObject is set; TurnCutsceneOn sets it and
        // both turn-off methods clear it.
        if(cutsceneObject != null){
            return true;
        }

        return false;
    }
    
    public void TurnCutsceneOn(CutsceneObject newCutsceneObject){
        // Raises cutsceneClosed first, so listeners end any previous cutscene before the new one
        // starts and the core UI switches to cutscene mode.
        CloseCutscene();
        cutsceneObject = newCutsceneObject;
        cutsceneObject.StartCutscene();
        GetUIManager().coreUI.TurnCutsceneOn();
    }

    public void TurnCutsceneOff(){
		CloseCutscene();
		cutsceneObject = null;
        GetUIManager().coreUI.TurnCutsceneOff();
    }

	/// <summary>
	/// Works like TurnCutsceneOff but leaves the core UI untouched.
	/// </summary>
	public void TurnMainCutsceneOff(){
		CloseCutscene();
		cutsceneObject = null;
	}

    public int GetNumberOfDiamondsInZone (int zoneNo) {
        int count = 0;

        // Sums levels 0 through 9, up to three diamonds each, so bonus levels 11 and 12 never
        // count toward their own unlock.
        for (int i = 0; i < 10; i++) {
            count += DiamondUnlockedCount(zoneNo, i);
        }

        return count;
    }

    public int GetNumberOfScrollsInZone(int zoneNo)
    {
        int count = 0;

        for (int i = 0; i < 10; i++)
        {
            count += SecretsUnlockedCount(zoneNo, i);
        }

        return count;
    }

    public Material GetHighlightedSecretPassageColor () {
        return highlightedSecretPassage;
    }

    public void SetLevel (Level newLevel) {
		activeLevel = newLevel;
		// Reset must follow the assignment because it reads the zone and level of the new active
		// level.
		Reset ();
        // The coroutine runs on past this call. Level.Start calls CreateLevel while the coroutine
        // is still in its first wait.
        StartCoroutine(StartGame());
	}
    
	IEnumerator StartGame () {

		GetUIManager().HideAllUI();
        GetUIManager().ShowLoadingUI();
        
        // The steps are: wait 0.2 s, force a garbage collection, wait 0.3 s, then fade the loading
        // screen out before the start cutscene begins.
        yield return new WaitForSeconds(0.2f);
        System.GC.Collect();
        yield return new WaitForSeconds(0.3f);
		GetUIManager().loadingUI.HideLoadingScreen ();

		GetActiveLevel().ShowStartCutscene();

		yield return new WaitForSeconds(0.2f);
		GetGameManager().TurnGameOn();

        // When the start cutscene is running, the core UI is not shown here.
        if (!IsCutsceneOn())
        {
            GetUIManager().ShowCoreUI();
        }
	}

	public void UpdateCurrentBossHealth (float newBossHealth) {
		
		if(updateBossHealth != null) {
			updateBossHealth(newBossHealth);
		}
	}
    
	public void ChestFound () {
		chestFound = true;
	}

	public bool WasChestFoundInThisLevel () {
		return chestFound;
	}

	/// <summary>
	/// Saves this run's diamonds and scroll before marking the level completed, so later
	/// IsLevelUnlocked checks see them. Items seeded from save data in Reset are simply stored as 1
	/// again.
	/// </summary>
	public void LevelComplete () {

		int zone = GetActiveLevel().zoneNumber;
		int level = GetActiveLevel().levelNumber;

		if (IsDiamondCollected(1)) {
			UnlockDiamond(zone, level, 1);
		}

		if (IsDiamondCollected (2)) {
			UnlockDiamond (zone, level, 2);
		}

		if (IsDiamondCollected (3)) {
			UnlockDiamond (zone, level, 3);
		}

		if (IsSecretCollected ()) {
			UnlockSecret (zone, level);
		}

		CompleteLevel (zone, level);

		if (WasChestFoundInThisLevel()) {
			UnlockChestReward();
		}

        // Boss levels skip the completion sound.
        if (!GetActiveLevel().IsBossLevel()) {
            GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), levelCompleteSound, SoundVolume.Loud);
		}

        // The run's coins are added to the game's total coins.
        GetGameManager().AddTotalCoins(GetCoins());
        GetGameManager().LogLevelCompleted();
        GetGameManager().CheckEndOfLevelAchievements();
	}

	/// <summary>
	/// Returns 0 to 3. For example, with the saved keys for diamonds 1 and 3 set to 1, it returns
	/// 2.
	/// </summary>
	public int DiamondUnlockedCount(int zone, int level) {
		int count = 0;

		for (int i = 1; i <= 3; i++) {
			if (IsDiamondUnlocked(zone, level, i)) {
				count += 1;
			}
		}
		return count;
	}

	public int SecretsUnlockedCount(int zone, int level) {
		int count = 0;

		if(IsSecretUnlocked(zone, level)) {
			count = 1;
		}

		return count;
	}

	/// <summary>
	/// Diamond numbers outside 1 to 3 read as not collected.
	/// </summary>
	public bool IsDiamondCollected(int diamondNo)
	{
		switch(diamondNo){
		case 1: return diamond1;
		case 2: return diamond2;
		case 3: return diamond3;
		default: return false;
		}
	}

	/// <summary>
	/// An unknown number sets nothing but still raises updateDiamonds.
	/// </summary>
	public void CollectDiamond(int diamondNo)
	{
		switch(diamondNo){
		case 1: 
			diamond1 = true;
			break;

		case 2: 
			diamond2 = true;
			break;

		case 3:
			diamond3 = true;
			break;
		}

		if (updateDiamonds != null) {
			updateDiamonds ();
		}
	}

	public int DiamondCount () {
		int count = 0;

		if (diamond1) {
			count ++;
		}

		if (diamond2) {
			count ++;
		}
		
		if (diamond3) {
			count ++;
		}

		return count;
	}

	public bool IsSecretCollected()
	{
		return secret1;
	}

	public void CollectSecret()
	{
		secret1 = true;
		if (updateSecrets != null) {
			updateSecrets ();
		}
	}
	
	/// <summary>
	/// Needs an active level, because it reads that level's zone and number; SetLevel assigns it
	/// just before calling this.
	/// </summary>
	public void Reset() {
		key = false;
		passagesShown = false;
		SetCoins (0);
		SetMonstersKilled (0);
		SetSpecificMonstersKilled (0);

        int zone = GetActiveLevel().zoneNumber;
        int level = GetActiveLevel().levelNumber;

        // Only zones 1 and 2 switch skies; any other zone leaves both skies as they were.
        if (zone == 1)
        {
            zone1Sky.gameObject.SetActive(true);
            zone2Sky.gameObject.SetActive(false);
        }
        else if (zone == 2)
        {
            zone1Sky.gameObject.SetActive(false);
            zone2Sky.gameObject.SetActive(true);
        }

        diamond1 = IsDiamondUnlocked(zone, level, 1);
		diamond2 = IsDiamondUnlocked(zone, level, 2);
		diamond3 = IsDiamondUnlocked(zone, level, 3);
		secret1 = IsSecretUnlocked(zone, level);
		// The chest flag is not saved, so it starts false on every run and only ChestFound sets
		// it.
		chestFound = false;

		if (levelManagerReset != null) {
			levelManagerReset();
        }

		// Unless a reset listener revealed the passages, this hides the secret object.
		if(!passagesShown){
			GetActiveLevel().HideSecretLevel();
		}
		else
		{
			GetActiveLevel().ShowSecretLevel();
		}
	}

	public void UnlockDiamond(int zone, int level, int diamondNo){
		// IsDiamondUnlocked treats only a saved value of exactly 1 as unlocked; the same holds for
		// the completed and secret keys.
		GetGameManager().SaveData("zone" + zone + "level" + level + "diamond" + diamondNo, 1);
	}
	
	public bool IsDiamondUnlocked(int zone, int level, int diamondNo){
		return (GetGameManager().GetSaveData("zone" + zone + "level" + level + "diamond" + diamondNo) == 1);
	}

	public void CompleteLevel(int zone, int level){
		GetGameManager().SaveData("zone" + zone + "level" + level + "completed", 1);
	}
    
	public bool IsLevelCompleted(int zone, int level){
		return (GetGameManager().GetSaveData("zone" + zone + "level" + level + "completed") == 1);
	}

	public void ShowHiddenPassages () {
		// Raises hidePassage(false) only on a change; a second call while the passages are shown
		// does nothing.
		if (!passagesShown) {
			passagesShown = true;

			if(hidePassage != null) {
				hidePassage(false);
			}

			GetActiveLevel().ShowSecretLevel();
		}
		
	}

	public void HideHiddenPassages () {
		if (passagesShown) {
			passagesShown = false;

			if(hidePassage != null) {
				hidePassage(true);
			}

			GetActiveLevel().HideSecretLevel();
		}
	}

	public bool IsLevelUnlocked(int zone, int level) {
		// Zone 3 is always locked. Level 1 is open in zone 1, while in later zones it needs level
		// 10 of the previous zone completed. Levels 11 and 12 depend on collection totals. Any
		// other level needs the one before it completed, so level 4 needs level 3.
		if(zone == 3) {
			return false;
		}

		if(level == 1){
			if(zone > 1) {
				if(IsLevelCompleted(zone-1, 10)){
					return true;
				}

				return false;
			}

			return true;
		}

		if (level == 11) {
			if(GetNumberOfDiamondsInZone(zone) == maxNoOfDiamondsInZone){
				return true;
			}
			return false;
		}
			
		if (level == 12) {
			if(GetNumberOfScrollsInZone(zone) == maxNoOfScrollsInZone){
				return true;
			}
			return false;
		}

		if(IsLevelCompleted(zone, level-1)) {
			return true;
		}

		return false;
	}
	
	public void UnlockSecret(int zone, int level){
		GetGameManager().SaveData("zone" + zone + "level" + level + "secret", 1);
	}
	
	public bool IsSecretUnlocked(int zone, int level){
		return (GetGameManager().GetSaveData("zone" + zone + "level" + level + "secret") == 1);
	}
	
	public void UnlockChestReward(){
			// Expects the active level to have a chest reward. LevelComplete calls this only after
			// ChestFound during the run.
			GetActiveLevel ().GetLevelChestReward ().Unlock ();
	}
	
	public bool IsChestRewardUnlocked(){
		// Returns false, instead of throwing, when there is no active level or no chest reward.
		if (GetActiveLevel () != null && GetActiveLevel ().GetLevelChestReward () != null) {
			return GetActiveLevel ().GetLevelChestReward ().IsUnlocked();
		}
		return false;
	}


    public int GetSpecificMonstersKilled()
	{
		return specificMonstersKilled;
	}
	public void SetSpecificMonstersKilled(int newMonsterKilled) {
		specificMonstersKilled = newMonsterKilled;
	}

	public void AddSpecificMonstersKilled(int newMonsterKilled) {
		SetSpecificMonstersKilled(GetSpecificMonstersKilled()+newMonsterKilled);
	}
	
	public int GetMonstersKilled()
	{
		return monstersKilled;
	}
	public void SetMonstersKilled(int newMonsterKilled) {
		monstersKilled = newMonsterKilled;
	}

	public void AddMonstersKilled(int newMonsterKilled) {
		SetMonstersKilled(GetMonstersKilled()+newMonsterKilled);
    }
    
	public int GetCoins()
	{
		return coins;
	}

	public void SetCoins(int newCoins) {
		coins = newCoins;

		if (updateCoins != null) {
			updateCoins();
		}
	}

	public void AddCoins(int newCoins) {
        // Shows floating text over the player when one exists. A gain shows as "+1,234" (N0 adds
        // group separators), and zero or a loss shows the plain number. The total is then updated,
        // which raises updateCoins.
        if (GetActivePlayer() != null) {
			
			if(newCoins > 0) {
				GetActivePlayer().playerHudText.Add("+" + newCoins.ToString("N0"), Color.white, 0);
            }
            else {
				GetActivePlayer().playerHudText.Add(newCoins.ToString("N0"), Color.white, 0);
            }
        }

		SetCoins(GetCoins() + newCoins);
    }
    

    /// <summary>
    /// Builds the level bounds from the active level's rows and columns, with rows running down
    /// along negative y. It places a pit below the last row, a top wall, a side wall at the far
    /// column, and the level-complete trigger at x 0. With 10 rows and 15 columns, integer division
    /// puts the pit at (7, -11), 30 wide, and the side wall at (15, -5), 20 tall.
    /// </summary>
    public void CreateLevel () {

        int rows = GetActiveLevel().GetRows();
		int columns = GetActiveLevel().GetColumns();

        Transform pitInstantiation = (Transform)Instantiate(pit, new Vector3(columns / 2, (rows * -1) - 1, 0), Quaternion.identity);
        pitInstantiation.localScale = new Vector3(columns*2, pitInstantiation.localScale.y, pitInstantiation.localScale.z);
        pitInstantiation.parent = null;

		Transform wallInstantiation = (Transform)Instantiate(wall, new Vector3(columns / 2, 1, 0), Quaternion.identity);
        wallInstantiation.localScale = new Vector3(columns*2, wallInstantiation.localScale.y, wallInstantiation.localScale.z);
        wallInstantiation.parent = null;

		Transform sideWallInstantiation = (Transform)Instantiate(wall, new Vector3(columns, (rows / 2) * -1, 0), Quaternion.identity);
        sideWallInstantiation.localScale = new Vector3(sideWallInstantiation.localScale.x, rows*2, sideWallInstantiation.localScale.z);
        sideWallInstantiation.parent = null;
        
        Transform levelCompleteInstantiation = (Transform)Instantiate(levelComplete, new Vector3(0, (rows / 2) * -1, 0), Quaternion.identity);
        levelCompleteInstantiation.localScale = new Vector3(levelCompleteInstantiation.localScale.x, rows*2, levelCompleteInstantiation.localScale.z);
        levelCompleteInstantiation.parent = null;
    }
}
