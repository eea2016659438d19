/*
 * Base cutscene holding the current step index, per-step delays and a tutorial trigger, with
 * default start and end behaviour that toggles the cutscene UI and black screen.
 */
using UnityEngine;

public class CutsceneObject : GameMaster
{
	public float GetDelay()
	{
		// Returns the delay for the current step, so delay needs an entry for every step reached.
		return delay[cutsceneProgress];
	}

	public virtual void StartCutscene()
	{
		GetUIManager().coreUI.TurnCutsceneOn();
		GetUIManager().coreUI.ShowCutsceneBlackImmediate();
	}

	public virtual void EndCutscene(bool quitEarly)
	{
		GetUIManager().coreUI.HideCutsceneBlack();
		GetUIManager().coreUI.TurnCutsceneOff();
	}

	public int cutsceneProgress;

	public float[] delay;

	public TutorialTrigger tutorialTriggerToActivate;
}
