using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a scripted in-level scene step by step; cutsceneText, cutsceneActor, cutsceneAction,
/// cutsceneMovement and delay are indexed in parallel, so all must be at least as long as
/// cutsceneText.
/// </summary>
public class CutsceneIngame : CutsceneObject
{
	public void CloseCutscene()
	{
		this.EndCutscene(false);
	}

	public override void StartCutscene()
	{
		// Subscribed here and removed in EndCutscene, so the level manager can close the scene
		// early through CloseCutscene.
		this.GetLevelManager().cutsceneClosed += this.CloseCutscene;
		TweenPosition.Begin(this.GetGameManager().cameraController.GetCameraRoot().gameObject, 1f, this.cameraPosition);
		base.StartCoroutine(this.Cutscene(true));
	}

	/// <summary>
	/// Runs once at the end of the scene or on early close; it unsubscribes, stops the step
	/// coroutine, releases the entities and destroys this object.
	/// </summary>
	public override void EndCutscene(bool quitEarly)
	{
		this.GetLevelManager().cutsceneClosed -= this.CloseCutscene;
		if (this.mainCutscene)
		{
			this.GetUIManager().menuUI.SetMenuNumber(this.GetActiveLevel().zoneNumber);
			if (this.mainCutscene)
			{
				// Zone 2 level 10 shows the coming-up screen instead of returning to the menu.
				if (this.GetActiveLevel().zoneNumber == 2 && this.GetActiveLevel().levelNumber == 10)
				{
					this.GetUIManager().ShowComingUpUI();
				}
				else
				{
					this.GetGameManager().Menu(true);
				}
			}
			else
			{
				this.GetGameManager().Menu(true);
			}
		}
		else
		{
			this.GetLevelManager().TurnCutsceneOff();
		}
		// Stops the step chain so an early close cannot run another step on a destroyed object.
		base.StopAllCoroutines();
		if (this.cutsceneEntity != null)
		{
			this.cutsceneEntity.UnFreeze();
		}
		if (this.secondaryEntity != null)
		{
			this.secondaryEntity.UnFreeze();
		}
		// Marks each enemy shown in the scene as found by saving its ID plus "Found" as 1.
		if (this.cutsceneEntity != null && this.cutsceneEntity.GetComponent<Enemy>() != null)
		{
			this.GetGameManager().SaveData(this.cutsceneEntity.GetComponent<Enemy>().enemyData.GetEnemyID() + "Found", 1);
		}
		if (this.secondaryEntity != null && this.secondaryEntity.GetComponent<Enemy>() != null)
		{
			this.GetGameManager().SaveData(this.secondaryEntity.GetComponent<Enemy>().enemyData.GetEnemyID() + "Found", 1);
		}
		if (this.destroyEntity)
		{
			if (this.cutsceneEntity != null)
			{
				if (this.destroyImpact != null)
				{
					Transform transform = UnityEngine.Object.Instantiate<Transform>(this.destroyImpact.transform, this.cutsceneEntity.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
					transform.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
				}
				UnityEngine.Object.Destroy(this.cutsceneEntity.gameObject);
			}
			if (this.secondaryEntity != null)
			{
				if (this.destroyImpact != null)
				{
					Transform transform = UnityEngine.Object.Instantiate<Transform>(this.destroyImpact.transform, this.secondaryEntity.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
					transform.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
				}
				UnityEngine.Object.Destroy(this.secondaryEntity.gameObject);
			}
		}
		if (this.tutorialTriggerToActivate != null)
		{
			this.tutorialTriggerToActivate.gameObject.SetActive(true);
		}
		if (this.secretArea)
		{
			this.GetGameManager().FoundSecretArea();
		}
		if (!this.mainCutscene)
		{
			this.GetUIManager().ShowCoreUI();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// One step per call; each step starts the next as a new coroutine until cutsceneProgress
	/// reaches cutsceneText.Length.
	/// </summary>
	private IEnumerator Cutscene(bool start)
	{
		this.UpdateCoreUI();
		if (start)
		{
			if (this.mainCutscene)
			{
				this.GetUIManager().coreUI.ShowCutsceneBlackImmediate();
			}
			yield return new WaitForSeconds(1f);
			if (this.mainCutscene)
			{
				this.GetUIManager().coreUI.HideCutsceneBlack();
			}
		}
		yield return new WaitForSeconds(0.5f);
		CutsceneEntity entity;
		// Any actor other than MainActor uses secondaryEntity, which must then be assigned.
		if (this.cutsceneActor[this.cutsceneProgress] == CutsceneActor.MainActor)
		{
			entity = this.cutsceneEntity;
		}
		else
		{
			entity = this.secondaryEntity;
		}
		switch (this.cutsceneAction[this.cutsceneProgress])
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
		switch (this.cutsceneMovement[this.cutsceneProgress])
		{
		case CutsceneMovement.None:
			// None stops both entities, not only the acting one.
			this.cutsceneEntity.StopMovement();
			if (this.secondaryEntity != null)
			{
				this.secondaryEntity.StopMovement();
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
		// An empty line of text hides the chat box for that step, giving a silent step.
		if (this.cutsceneText[this.cutsceneProgress] != string.Empty)
		{
			bool textPosition = this.textHigh;
			// In main scenes the text position follows the speaker: main actor high, secondary
			// low, ignoring textHigh.
			if (this.mainCutscene)
			{
				if (this.cutsceneActor[this.cutsceneProgress] == CutsceneActor.MainActor)
				{
					textPosition = true;
				}
				else
				{
					textPosition = false;
				}
			}
			this.GetUIManager().coreUI.SetCutsceneMainText(entity.entityName, this.cutsceneText[this.cutsceneProgress], textPosition);
		}
		else
		{
			this.GetUIManager().coreUI.HideCutsceneChat();
		}
		// Uses the current index before it is incremented, so delay[i] is the wait after step i.
		yield return new WaitForSeconds(this.GetDelay());
		this.cutsceneProgress++;
		if (this.cutsceneProgress < this.cutsceneText.Length)
		{
			base.StartCoroutine(this.Cutscene(false));
		}
		else if (this.mainCutscene)
		{
			this.GetUIManager().coreUI.HideCutsceneChat();
			this.GetUIManager().coreUI.ShowCutsceneBlack();
			yield return new WaitForSeconds(1f);
			this.GetLevelManager().TurnMainCutsceneOff();
			this.EndCutscene(false);
		}
		else
		{
			this.GetUIManager().coreUI.HideCutsceneChat();
			// Side scenes return the camera to the player over one second before ending.
			TweenPosition.Begin(this.GetGameManager().cameraController.GetCameraRoot().gameObject, 1f, this.GetActivePlayer().AdjustCameraWithBoundary());
			yield return new WaitForSeconds(1f);
			this.EndCutscene(false);
		}
		yield break;
	}

	public void UpdateCoreUI()
	{
		this.GetUIManager().coreUI.HideCutsceneMainText();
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
