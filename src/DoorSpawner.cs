/*
 * For its spawn animation, opens the door with a sound, spawns the enemy 0.7 seconds later, then
 * closes it 0.7 seconds after that with a sound from the same clip set.
 */
using System.Collections;
using UnityEngine;

public class DoorSpawner : EnemySpawner
{
	public override void AnimateSpawn()
	{
		StartCoroutine(AnimateDoor());
	}

	private IEnumerator AnimateDoor()
	{
		animator.SetTrigger("Open");
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), doorOpenSounds, SoundVolume.Loud);
		yield return new WaitForSeconds(0.7f);
		SpawnNewEnemy();
		yield return new WaitForSeconds(0.7f);
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), doorOpenSounds, SoundVolume.Loud);
		animator.SetTrigger("Close");
	}

	public Animator animator;

	public AudioClip[] doorOpenSounds;
}
