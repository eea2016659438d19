using System;
using UnityEngine;

public class Druid : PlayerCharacter
{
	/// <summary>
	/// Letting go of the navigation button while an owl ends the glide.
	/// </summary>
	public override void CharacterNavigationButton(bool state)
	{
		if (!state && this.isOwl)
		{
			this.TurnFloatOff();
		}
	}

	private void ShowSummonSplat(Transform summonCircle)
	{
		Transform transform = UnityEngine.Object.Instantiate<Transform>(this.summonExplosion.transform, summonCircle.position + new Vector3(0f, 0.1f, 0f), Quaternion.identity);
		transform.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
	}

	/// <summary>
	/// Summon circle takes priority over owl form; the owl toggle is allowed only once per airtime.
	/// </summary>
	public override bool CharacterSpecialSpecific()
	{
		SummonCircle summonCircle = this.SummonCircleCheck();
		if (summonCircle != null)
		{
			this.ShowSummonSplat(summonCircle.transform);
			this.GetActivePlayer().ChangeCharacter(5);
			this.GetGameManager().PlayerPerformedAction("Doubtling");
			this.GetActivePlayer().TransformToImp();
			return true;
		}
		if (!this.hasBeenOwl && !this.GetActivePlayer().IsGrounded())
		{
			if (this.isOwl)
			{
				// Needs more than 0.5 s in owl form before turning back, so one press does not
				// toggle twice.
				if (this.timeAsOwl > 0.5f)
				{
					this.TurnFloatOff();
					return true;
				}
			}
			else if (this.GetActivePlayer().inAir > 0.5f && Physics.OverlapSphere(base.transform.position + new Vector3(0f, -0.75f, 0f), 0.2f, GameMaster.blockMask).Length == 0 && Physics.OverlapSphere(base.transform.position + new Vector3(0f, -1.75f, 0f), 0.2f, GameMaster.blockMask).Length == 0)
			{
				this.TurnFloatOn();
				return true;
			}
		}
		return false;
	}

	public override void CharacterSpecificDamage()
	{
		if (this.isOwl)
		{
			this.TurnFloatOff();
		}
	}

	public override void CharacterSpecificUpdateCheck()
	{
		if (this.isOwl)
		{
			if (this.GetActivePlayer().IsGrounded())
			{
				this.TurnFloatOff();
			}
			// Touching a block within 0.4 units ends the owl form.
			if (Physics.OverlapSphere(base.transform.position, 0.4f, GameMaster.blockMask).Length > 0)
			{
				this.TurnFloatOff();
			}
			this.timeAsOwl += Time.deltaTime;
			return;
		}
		if (this.GetActivePlayer().IsGrounded())
		{
			// Owl form is only allowed again after landing.
			this.hasBeenOwl = false;
		}
		this.timeAsOwl = 0f;
	}

	public override bool ShouldShowSpecialButtonCharacterSpecific(Transform interactiveObject)
	{
		if (this.IsSummonCircle(interactiveObject) != null)
		{
			this.SetSpecialText("Summon Doubtling");
			return true;
		}
		// Uses the same conditions as CharacterSpecialSpecific, so the button shows only when the
		// action would work.
		if (!this.GetActivePlayer().IsGrounded() && this.GetActivePlayer().inAir > 0.5f && !this.isOwl && !this.hasBeenOwl && Physics.OverlapSphere(base.transform.position + new Vector3(0f, -0.75f, 0f), 0.2f, GameMaster.blockMask).Length == 0 && Physics.OverlapSphere(base.transform.position + new Vector3(0f, -1.75f, 0f), 0.2f, GameMaster.blockMask).Length == 0)
		{
			this.SetSpecialText("Turn to Owl");
			return true;
		}
		if (this.timeAsOwl > 0.5f && this.isOwl)
		{
			this.SetSpecialText("Turn to Human");
			return true;
		}
		return false;
	}

	public void TurnFloatOn()
	{
		this.isOwl = true;
		this.GetGameManager().PlayerPerformedAction("Owl");
		this.owl.gameObject.SetActive(true);
		this.GetActivePlayer().GetActiveCharacter().characterRenderer.gameObject.SetActive(false);
		this.GetSoundManager().PlaySound(this.GetActivePlayer().GetComponent<AudioSource>(), this.owlSound, SoundVolume.Loud);
	}

	public void TurnFloatOff()
	{
		this.isOwl = false;
		this.owl.gameObject.SetActive(false);
		this.GetActivePlayer().GetActiveCharacter().characterRenderer.gameObject.SetActive(true);
		// Sets hasBeenOwl so the player cannot turn into an owl again before landing.
		this.hasBeenOwl = true;
		this.GetSoundManager().PlaySound(this.GetActivePlayer().GetComponent<AudioSource>(), this.owlSoundBack, SoundVolume.Loud);
	}

	public override bool OverrideCharacterMovement()
	{
		return this.isOwl;
	}

	/// <summary>
	/// Owl glides at 5 units sideways and 2 units down per second; IsLeft gives positive x.
	/// </summary>
	public override Vector3 GetMovementOverride()
	{
		if (this.GetActivePlayer().IsLeft())
		{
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
