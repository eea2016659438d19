using System.Collections;
using UnityEngine;

public class DoorSpawner : EnemySpawner
{
	public override void AnimateSpawn()
	{
		base.StartCoroutine(this.AnimateDoor());
	}

	/// <summary>
	/// Opens the door, spawns the enemy after 0.7 s, then closes it 0.7 s later, so the enemy
	/// appears while the door is open.
	/// </summary>
	private IEnumerator AnimateDoor()
	{
		this.animator.SetTrigger("Open");
		this.GetSoundManager().PlaySound(base.GetComponent<AudioSource>(), this.doorOpenSounds, SoundVolume.Loud);
		yield return new WaitForSeconds(0.7f);
		this.SpawnNewEnemy();
		yield return new WaitForSeconds(0.7f);
		this.GetSoundManager().PlaySound(base.GetComponent<AudioSource>(), this.doorOpenSounds, SoundVolume.Loud);
		this.animator.SetTrigger("Close");
		yield break;
	}

	public Animator animator;

	public AudioClip[] doorOpenSounds;
}
