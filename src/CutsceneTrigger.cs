using System;
using UnityEngine;

/// <summary>
/// Spawns a copy of the cutscene prefab and hands it the scene entities from this trigger.
/// </summary>
public class CutsceneTrigger : GameTrigger
{
	public override void TouchedTrigger()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.cutSceneObject.gameObject);
		if (gameObject.GetComponent<CutsceneIngame>() != null)
		{
			gameObject.GetComponent<CutsceneIngame>().cutsceneEntity = this.cutsceneEntity;
		}
		if (gameObject.GetComponent<CutsceneIngame>() != null)
		{
			gameObject.GetComponent<CutsceneIngame>().secondaryEntity = this.secondaryEntity;
		}
		if (gameObject.GetComponent<CutsceneObject>() != null)
		{
			// Registered with the level manager before the tutorial trigger is set, so the
			// tutorial trigger is set after registration.
			this.GetLevelManager().TurnCutsceneOn(gameObject.GetComponent<CutsceneObject>());
			gameObject.GetComponent<CutsceneObject>().tutorialTriggerToActivate = this.tutorialTrigger;
		}
	}

	public CutsceneObject cutSceneObject;

	public CutsceneEntity cutsceneEntity;

	public CutsceneEntity secondaryEntity;

	public TutorialTrigger tutorialTrigger;
}
