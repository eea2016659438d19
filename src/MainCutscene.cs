/*
 * Spawns the opening cutscene for the current level when one applies, handing it this scene's
 * entities before switching the level into cutscene mode.
 */
using UnityEngine;

public class MainCutscene : GameMaster {
	public CutsceneObject[] startCutscenes;
	public CutsceneEntity cutsceneEntity;
	public CutsceneEntity secondaryEntity;
	
	void Awake(){
		// Opening this scene with no game manager loads the Start scene instead.
		if (GameManager.gameManager == null){
			Application.LoadLevel("Start");
		}
	}
	void Start () {
		// Only levels whose level and zone product is a multiple of 5 qualify. Level 10 zone 2
		// gives 20 and index 3, while a qualifying pair that is not listed, such as level 5 zone
		// 3, keeps index 0.
		if (GetActiveLevel().levelNumber * GetActiveLevel().zoneNumber % 5 == 0){
			int cutsceneIndex = 0;
			if (GetActiveLevel().levelNumber == 5 && GetActiveLevel().zoneNumber == 1){
				cutsceneIndex = 0;
			}
			if (GetActiveLevel().levelNumber == 10 && GetActiveLevel().zoneNumber == 1){
				cutsceneIndex = 1;
			}
			if (GetActiveLevel().levelNumber == 5 && GetActiveLevel().zoneNumber == 2){
				cutsceneIndex = 2;
			}
			if (GetActiveLevel().levelNumber == 10 && GetActiveLevel().zoneNumber == 2){
				cutsceneIndex = 3;
			}
			if (startCutscenes[cutsceneIndex] != null){
				GameObject cutsceneObject = Instantiate(startCutscenes[cutsceneIndex].gameObject) as GameObject;
				if (cutsceneObject.GetComponent<CutsceneIngame>() != null){
					cutsceneObject.GetComponent<CutsceneIngame>().cutsceneEntity = cutsceneEntity;
				}
				if (cutsceneObject.GetComponent<CutsceneIngame>() != null){
					cutsceneObject.GetComponent<CutsceneIngame>().secondaryEntity = secondaryEntity;
				}
				if (cutsceneObject.GetComponent<CutsceneObject>() != null){
					GetLevelManager().TurnCutsceneOn(cutsceneObject.GetComponent<CutsceneObject>());
				}
			}
		}
	}
}
