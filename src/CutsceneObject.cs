using UnityEngine;

/// <summary>
/// Base for cutscenes; cutsceneProgress indexes the per-step delay array.
/// </summary>
public class CutsceneObject : GameMaster
{
	public float GetDelay()
	{
		return this.delay[this.cutsceneProgress];
	}

	public virtual void StartCutscene()
	{
		this.GetUIManager().coreUI.TurnCutsceneOn();
		this.GetUIManager().coreUI.ShowCutsceneBlackImmediate();
	}

	public virtual void EndCutscene(bool quitEarly)
	{
		this.GetUIManager().coreUI.HideCutsceneBlack();
		this.GetUIManager().coreUI.TurnCutsceneOff();
	}

	public int cutsceneProgress;

	public float[] delay;

	public TutorialTrigger tutorialTriggerToActivate;
}
