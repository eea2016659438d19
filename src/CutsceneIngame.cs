/*
 * Plays a scripted in-game cutscene as a chain of timed steps. StartCutscene subscribes to the
 * level manager's cutsceneClosed event, tweens the camera to cameraPosition and starts the first
 * step. Each step reads the parallel arrays at the inherited cutsceneProgress index, sets
 * animation, movement and chat text, waits, then starts a new coroutine for the next step. After
 * the last step EndCutscene runs, either from the step chain or from the close event. It
 * unsubscribes, unfreezes the entities, records found enemies, optionally destroys the entities,
 * and then destroys the cutscene object itself.
 */
using System.Collections;
using UnityEngine;

public class CutsceneIngame : CutsceneObject
{
	/// <summary>
	/// Handler for the level manager's cutsceneClosed event, so an externally closed cutscene runs
	/// the same teardown as one that plays to the end.
	/// </summary>
	public void CloseCutscene()
	{
		EndCutscene(false);
	}

	public override void StartCutscene()
	{
		// Subscribed here and removed first thing in EndCutscene, because the object is destroyed
		// at the end of teardown and must not stay on the event.
		GetLevelManager().cutsceneClosed += CloseCutscene;
		TweenPosition.Begin(GetGameManager().cameraController.GetCameraRoot().gameObject, 1f, cameraPosition);
		StartCoroutine(Cutscene(true));
	}

	public override void EndCutscene(bool quitEarly)
	{
		GetLevelManager().cutsceneClosed -= CloseCutscene;
		if (mainCutscene)
		{
			// The menu is pointed at the current zone before returning to it.
			GetUIManager().menuUI.SetMenuNumber(GetActiveLevel().zoneNumber);
			if (mainCutscene)
			{
				// Zone 2 level 10 shows the coming-up screen instead of going back to the menu.
				if (GetActiveLevel().zoneNumber == 2 && GetActiveLevel().levelNumber == 10)
				{
					GetUIManager().ShowComingUpUI();
				}
				else
				{
					GetGameManager().Menu(true);
				}
			}
			else
			{
				GetGameManager().Menu(true);
			}
		}
		else
		{
			GetLevelManager().TurnCutsceneOff();
		}
		// Stops any step coroutine still waiting, so a cutscene closed early does not keep
		// advancing or call EndCutscene a second time.
		StopAllCoroutines();
		if (cutsceneEntity != null)
		{
			cutsceneEntity.UnFreeze();
		}
		if (secondaryEntity != null)
		{
			secondaryEntity.UnFreeze();
		}
		// Marks the enemy as found by saving 1 under its enemy ID with "Found" appended.
		if (cutsceneEntity != null && cutsceneEntity.GetComponent<Enemy>() != null)
		{
			GetGameManager().SaveData(cutsceneEntity.GetComponent<Enemy>().enemyData.GetEnemyID() + "Found", 1);
		}
		if (secondaryEntity != null && secondaryEntity.GetComponent<Enemy>() != null)
		{
			GetGameManager().SaveData(secondaryEntity.GetComponent<Enemy>().enemyData.GetEnemyID() + "Found", 1);
		}
		if (destroyEntity)
		{
			if (cutsceneEntity != null)
			{
				if (destroyImpact != null)
				{
					// The impact is spawned half a unit above the entity's position before the
					// entity is destroyed.
					Transform impact = Instantiate(destroyImpact.transform, cutsceneEntity.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
					impact.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
				}
				Destroy(cutsceneEntity.gameObject);
			}
			if (secondaryEntity != null)
			{
				if (destroyImpact != null)
				{
					Transform impact = Instantiate(destroyImpact.transform, secondaryEntity.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
					impact.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
				}
				Destroy(secondaryEntity.gameObject);
			}
		}
		if (tutorialTriggerToActivate != null)
		{
			tutorialTriggerToActivate.gameObject.SetActive(true);
		}
		if (secretArea)
		{
			GetGameManager().FoundSecretArea();
		}
		if (!mainCutscene)
		{
			GetUIManager().ShowCoreUI();
		}
		// The cutscene object is single-use and is removed once teardown finishes.
		Destroy(gameObject);
	}

	/// <summary>
	/// start is true only for the first call from StartCutscene; later steps pass false and skip
	/// the opening black screen.
	/// </summary>
	private IEnumerator Cutscene(bool start)
	{
		UpdateCoreUI();
		if (start)
		{
			if (mainCutscene)
			{
				GetUIManager().coreUI.ShowCutsceneBlackImmediate();
			}
			// The first step waits one extra second, which matches the one-second camera tween
			// started in StartCutscene.
			yield return new WaitForSeconds(1f);
			if (mainCutscene)
			{
				GetUIManager().coreUI.HideCutsceneBlack();
			}
		}
		yield return new WaitForSeconds(0.5f);
		CutsceneEntity entity;
		// Only MainActor selects cutsceneEntity; any other actor value uses secondaryEntity.
		if (cutsceneActor[cutsceneProgress] == CutsceneActor.MainActor)
		{
			entity = cutsceneEntity;
		}
		else
		{
			entity = secondaryEntity;
		}
		// cutsceneActor, cutsceneAction, cutsceneMovement and delay are indexed by the same step
		// as cutsceneText, so each needs at least as many entries as cutsceneText.
		switch (cutsceneAction[cutsceneProgress])
		{
		case CutsceneAction.None:
			entity.animator.SetFloat("MoveSpeed", 0f);
			break;
		case CutsceneAction.Move:
			entity.animator.SetFloat("MoveSpeed", 0.3f);
			break;
		case CutsceneAction.Roar:
			entity.animator.SetTrigger("Roar");
			break;
		}
		switch (cutsceneMovement[cutsceneProgress])
		{
		case CutsceneMovement.None:
			// A None movement stops both entities, whichever actor the step names.
			cutsceneEntity.StopMovement();
			if (secondaryEntity != null)
			{
				secondaryEntity.StopMovement();
			}
			break;
		case CutsceneMovement.MoveLeft:
			entity.MoveLeft();
			break;
		case CutsceneMovement.MoveRight:
			entity.MoveRight();
			break;
		case CutsceneMovement.MoveUp:
			entity.MoveUp();
			break;
		}
		if (cutsceneText[cutsceneProgress] != string.Empty)
		{
			// Side cutscenes use the fixed textHigh setting, while main cutscenes put the main
			// actor's line high and the secondary actor's line low.
			bool high = textHigh;
			if (mainCutscene)
			{
				if (cutsceneActor[cutsceneProgress] == CutsceneActor.MainActor)
				{
					high = true;
				}
				else
				{
					high = false;
				}
			}
			GetUIManager().coreUI.SetCutsceneMainText(entity.entityName, cutsceneText[cutsceneProgress], high);
		}
		else
		{
			GetUIManager().coreUI.HideCutsceneChat();
		}
		// Waits for this step's entry in the delay array.
		yield return new WaitForSeconds(GetDelay());
		cutsceneProgress++;
		if (cutsceneProgress < cutsceneText.Length)
		{
			// Each step starts a fresh coroutine instead of looping, and this one then ends.
			StartCoroutine(Cutscene(false));
		}
		else if (mainCutscene)
		{
			GetUIManager().coreUI.HideCutsceneChat();
			GetUIManager().coreUI.ShowCutsceneBlack();
			yield return new WaitForSeconds(1f);
			// A main cutscene fades to black for one second before the level manager switches the
			// main cutscene off.
			GetLevelManager().TurnMainCutsceneOff();
			EndCutscene(false);
		}
		else
		{
			GetUIManager().coreUI.HideCutsceneChat();
			// Other cutscenes tween the camera back to the player's boundary-adjusted view over
			// one second, matching the wait that follows.
			TweenPosition.Begin(GetGameManager().cameraController.GetCameraRoot().gameObject, 1f, GetActivePlayer().AdjustCameraWithBoundary());
			yield return new WaitForSeconds(1f);
			EndCutscene(false);
		}
	}

	public void UpdateCoreUI()
	{
		GetUIManager().coreUI.HideCutsceneMainText();
	}

	public bool mainCutscene;

	public bool textHigh;

	public string[] cutsceneText;

	public CutsceneActor[] cutsceneActor;

	public CutsceneAction[] cutsceneAction;

	public CutsceneMovement[] cutsceneMovement;

	public CutsceneEntity cutsceneEntity;

	public CutsceneEntity secondaryEntity;

	public Vector3 cameraPosition;

	public bool destroyEntity;

	public PlayerAttack destroyImpact;

	public bool secretArea;
}
