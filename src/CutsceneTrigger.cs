/*
 * On touch, spawns a copy of the cutscene prefab, passes it this trigger's entities if it is an
 * in-game cutscene, registers it with the level manager and hands it the tutorial trigger to
 * enable later.
 */
using UnityEngine;

public class CutsceneTrigger : GameTrigger
{
	public override void TouchedTrigger()
	{
		GameObject newCutscene = Instantiate(cutSceneObject.gameObject);
		if (newCutscene.GetComponent<CutsceneIngame>() != null)
		{
			newCutscene.GetComponent<CutsceneIngame>().cutsceneEntity = cutsceneEntity;
		}
		if (newCutscene.GetComponent<CutsceneIngame>() != null)
		{
			newCutscene.GetComponent<CutsceneIngame>().secondaryEntity = secondaryEntity;
		}
		if (newCutscene.GetComponent<CutsceneObject>() != null)
		{
			GetLevelManager().TurnCutsceneOn(newCutscene.GetComponent<CutsceneObject>());
			newCutscene.GetComponent<CutsceneObject>().tutorialTriggerToActivate = tutorialTrigger;
		}
	}

	public CutsceneObject cutSceneObject;

	public CutsceneEntity cutsceneEntity;

	public CutsceneEntity secondaryEntity;

	public TutorialTrigger tutorialTrigger;
}
