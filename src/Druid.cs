/*
 * Druid special abilities. Standing at a summon circle turns the player into the Impling. In the
 * air, the druid can become an owl that drifts down diagonally at a fixed rate. hasBeenOwl allows
 * one owl form per time in the air, and timeAsOwl enforces half a second as an owl before turning
 * back by choice.
 */
using UnityEngine;

public class Druid : PlayerCharacter
{
	public override void CharacterNavigationButton(bool state)
	{
		// Releasing the navigation button while an owl ends the float.
		if (!state && isOwl)
		{
			TurnFloatOff();
		}
	}

	private void ShowSummonSplat(Transform summonCircle)
	{
		Transform splatter = Instantiate(summonExplosion.transform, summonCircle.position + new Vector3(0f, 0.1f, 0f), Quaternion.identity);
		splatter.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
	}

	public override bool CharacterSpecialSpecific()
	{
		SummonCircle summonCircle = SummonCircleCheck();
		if (summonCircle != null)
		{
			ShowSummonSplat(summonCircle.transform);
			GetActivePlayer().ChangeCharacter((int)CharacterClass.Impling);
			GetGameManager().PlayerPerformedAction("Doubtling");
			GetActivePlayer().TransformToImp();
			return true;
		}
		// Summoning takes priority; owl handling needs the player airborne and no owl use since
		// last landing.
		if (!hasBeenOwl && !GetActivePlayer().IsGrounded())
		{
			if (isOwl)
			{
				if (timeAsOwl > 0.5f)
				{
					TurnFloatOff();
					return true;
				}
			}
			else if (GetActivePlayer().inAir > 0.5f && Physics.OverlapSphere(transform.position + new Vector3(0f, -0.75f, 0f), 0.2f, blockMask).Length == 0 && Physics.OverlapSphere(transform.position + new Vector3(0f, -1.75f, 0f), 0.2f, blockMask).Length == 0)
			{
				// Becoming an owl needs more than half a second in the air and no blocks in
				// 0.2-radius spheres 0.75 and 1.75 units below.
				TurnFloatOn();
				return true;
			}
		}
		return false;
	}

	public override void CharacterSpecificDamage()
	{
		if (isOwl)
		{
			TurnFloatOff();
		}
	}

	public override void CharacterSpecificUpdateCheck()
	{
		if (isOwl)
		{
			if (GetActivePlayer().IsGrounded())
			{
				TurnFloatOff();
			}
			// Touching any block within 0.4 units also ends the owl form.
			if (Physics.OverlapSphere(transform.position, 0.4f, blockMask).Length > 0)
			{
				TurnFloatOff();
			}
			timeAsOwl += Time.deltaTime;
			return;
		}
		if (GetActivePlayer().IsGrounded())
		{
			// Landing re-allows the owl form; timeAsOwl resets whenever not an owl.
			hasBeenOwl = false;
		}
		timeAsOwl = 0f;
	}

	public override bool ShouldShowSpecialButtonCharacterSpecific(Transform interactiveObject)
	{
		if (IsSummonCircle(interactiveObject) != null)
		{
			SetSpecialText("Summon Doubtling");
			return true;
		}
		// Same conditions as CharacterSpecialSpecific, checked in the same order, so the button
		// label matches what pressing it does.
		if (!GetActivePlayer().IsGrounded() && GetActivePlayer().inAir > 0.5f && !isOwl && !hasBeenOwl && Physics.OverlapSphere(transform.position + new Vector3(0f, -0.75f, 0f), 0.2f, blockMask).Length == 0 && Physics.OverlapSphere(transform.position + new Vector3(0f, -1.75f, 0f), 0.2f, blockMask).Length == 0)
		{
			SetSpecialText("Turn to Owl");
			return true;
		}
		if (timeAsOwl > 0.5f && isOwl)
		{
			SetSpecialText("Turn to Human");
			return true;
		}
		return false;
	}

	public void TurnFloatOn()
	{
		isOwl = true;
		GetGameManager().PlayerPerformedAction("Owl");
		owl.gameObject.SetActive(true);
		GetActivePlayer().GetActiveCharacter().characterRenderer.gameObject.SetActive(false);
		GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), owlSound, SoundVolume.Loud);
	}

	public void TurnFloatOff()
	{
		isOwl = false;
		owl.gameObject.SetActive(false);
		GetActivePlayer().GetActiveCharacter().characterRenderer.gameObject.SetActive(true);
		// Set on every exit, so the owl cannot be re-entered until grounded.
		hasBeenOwl = true;
		GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), owlSoundBack, SoundVolume.Loud);
	}

	public override bool OverrideCharacterMovement()
	{
		return isOwl;
	}

	public override Vector3 GetMovementOverride()
	{
		if (GetActivePlayer().IsLeft())
		{
			// The drift is 5 units along x, positive when IsLeft is true, and always -2 along y.
			return new Vector3(5f, -2f, 0f);
		}
		return new Vector3(-5f, -2f, 0f);
	}

	public Transform owl;

	private bool isOwl;

	private bool hasBeenOwl;

	public PlayerAttack summonExplosion;

	public AudioClip[] owlSound;

	public AudioClip[] owlSoundBack;

	private float timeAsOwl;
}
