/*
 * Describes one level scene: its zone and level number, boss flag, grid size, start cutscene and
 * an optional secret object. On Start it registers itself with the level manager and asks it to
 * build the level. The manager later calls back here to show the start cutscene and to switch the
 * secret object on or off.
 */
using UnityEngine;

public class Level : GameMaster {

    public int zoneNumber;
    public bool boss;
    public Enemy bossMonster;
    public Enemy specificMonsterTarget;
    public int levelNumber;
    public int rows = 0;
    public int columns = 0;
    public GameObject secret;
    public CutsceneObject startCutscene;
    public CutsceneEntity cutsceneEntity;
    public CutsceneEntity secondaryEntity;
    public TutorialTrigger tutorialTrigger;
    public CollectableObject levelChestReward;

    void Awake()
    {
        if (GameManager.gameManager == null)
        {
            Application.LoadLevel("Start");
        }
    }

    public CollectableObject GetLevelChestReward () {
        return levelChestReward;
    }

    void Start () {
        // SetLevel must come first: it stores this level as the active one, and Reset reads that
        // level's zone and level numbers. CreateLevel then reads rows and columns back from the
        // active level.
        GetLevelManager().SetLevel(this);
	    GetLevelManager().CreateLevel();
	}

    public void ShowStartCutscene () {
        if (startCutscene != null)
        {
            // The cutscene is a fresh copy of the prefab. Any in-game cutscene part on it receives
            // both entities. Any CutsceneObject goes to the level manager, which closes a previous
            // cutscene, starts this one and then gets the tutorial trigger.
            GameObject newCutscene = (GameObject)Instantiate(startCutscene.gameObject);

            if(newCutscene.GetComponent<CutsceneIngame>() != null) {
                newCutscene.GetComponent<CutsceneIngame>().cutsceneEntity = cutsceneEntity;
            }

            if(newCutscene.GetComponent<CutsceneIngame>() != null) {
                newCutscene.GetComponent<CutsceneIngame>().secondaryEntity = secondaryEntity;
            }

            if(newCutscene.GetComponent<CutsceneObject>() != null) {
                GetLevelManager().TurnCutsceneOn(newCutscene.GetComponent<CutsceneObject>());
                newCutscene.GetComponent<CutsceneObject>().tutorialTriggerToActivate = tutorialTrigger;
            }
        }
    }

    public bool IsBossLevel (){
        return boss;
    }

    public int GetRows() {
        return rows;
    }

    public int GetColumns() {
        return columns;
    }

    public void ShowSecretLevel() {
        // Does nothing when no secret object is assigned. The level manager calls these from Reset
        // and when hidden passages change.
        if(secret != null) {
            secret.SetActive(true);
        }
    }

    public void HideSecretLevel() {
        if(secret != null) {
            secret.SetActive(false);
        }
    }
}
