/*
 * Plays a text-only cutscene over a black screen, one line per step, then tears itself down.
 * StartCutscene hooks cutsceneClosed and starts the step coroutine, which reschedules itself until
 * every line has shown. EndCutscene is reached by the last step, the close event or an early quit.
 * It stops pending steps and runs the fade-out that restores the HUD and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class CutsceneBlackBackground : CutsceneObject
{
	//Strings to store the cutscene text
	public string[] cutsceneText;

	/// <summary>
	/// Indexed by the same step counter as cutsceneText, so each array needs at least as many
	/// entries; None skips that step.
	/// </summary>
	public CutsceneObjects[] objectToShow;
	public CutsceneObjects[] objectToHide;

	public void CloseCutscene()
    {
        EndCutscene(false);
    }

	public override void StartCutscene()
    {
		GetLevelManager().cutsceneClosed += CloseCutscene;
		GetUIManager().coreUI.ShowCutsceneBlackImmediate();
		StartCoroutine(Cutscene());
    }

	public override void EndCutscene(bool quitEarly)
    {
		// Stops any pending step, so no line shows during the end wait.
		StopAllCoroutines();
		StartCoroutine(EndCutsceneIEnumerator(quitEarly));
    }

    IEnumerator EndCutsceneIEnumerator(bool quitEarly)
    {
        GetLevelManager().cutsceneClosed -= CloseCutscene;
        GetSoundManager().PlayZone1NormalMusic();

        if (!quitEarly)
        {
            // An early quit skips the pause that lets the last line be read.
            yield return new WaitForSeconds(1f);
        }

		GetLevelManager().TurnCutsceneOff();
		GetUIManager().coreUI.HideCutsceneBlack();

        //Wait for cutscene to fully hide then destroy the gameobject
        yield return new WaitForSeconds(1f);

		if (tutorialTriggerToActivate != null){
			tutorialTriggerToActivate.gameObject.SetActive(true);
		}

		GetUIManager().ShowCoreUI();

		Destroy(gameObject);
    }

    IEnumerator Cutscene()
    {
        UpdateCoreUI();

		if (objectToHide[cutsceneProgress] != CutsceneObjects.None){
			GetUIManager().coreUI.cutsceneObjects[(int)objectToHide[cutsceneProgress]].SetActive(false);
		}

		// The 0.3-second gap lets the main text's 0.2-second fade-out finish before the new text
		// and objects appear.
		yield return new WaitForSeconds(0.3f);

		if (objectToShow[cutsceneProgress] != CutsceneObjects.None){
			GetUIManager().coreUI.cutsceneObjects[(int)objectToShow[cutsceneProgress]].SetActive(true);
		}
		
		GetUIManager().coreUI.SetCutsceneMainText(cutsceneText[cutsceneProgress]);
		yield return new WaitForSeconds(GetDelay());

		cutsceneProgress ++;
		if (cutsceneProgress < cutsceneText.Length)
		{
			StartCoroutine(Cutscene());
		}
		else
		{
			EndCutscene(false);
		}
		
    }

	public void UpdateCoreUI() {
		
		GetUIManager().coreUI.HideCutsceneMainText();
	}
}
