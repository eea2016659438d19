/*
 * Enemy spawner that plays a barrel-roll animation before each spawn and can itself be killed.
 * Initialize creates a separate hit area that copies this spawner's capsule shape and scale.
 * AnimateSpawn shows the barrel, waits spawnBarrelTime, then hides it and spawns an enemy. isdead
 * is checked on both sides of that wait, so a death mid-roll cancels the spawn. DestroyEntity
 * starts a timed death sequence that drops loot, fades the renderers and counts the kill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BarrelSpawner : EnemySpawner
{
	public Animator animator;
	public bool hideBarrel;
	public Transform barrel;
	public float spawnBarrelTime;
    public bool isdead;
	public EnemyHitArea enemyHitArea;
    public CapsuleCollider capsuleCollider;
    public AudioClip[] deathSounds; 
	public AudioClip[] barrelRollSounds;

	public override void Initialize()
	{
		if (hideBarrel)
		{
			barrel.gameObject.SetActive(false);
		}
        Transform newHitArea = (Transform)Instantiate(GetLevelManager().enemyHitArea.transform, transform.position, Quaternion.identity);
        enemyHitArea = newHitArea.GetComponent<EnemyHitArea>();

        // The hit area copies this spawner's capsule center, height and radius so hits register
        // over the same volume.
        enemyHitArea.GetComponent<CapsuleCollider>().center = capsuleCollider.center;
        enemyHitArea.GetComponent<CapsuleCollider>().height = capsuleCollider.height;
        enemyHitArea.GetComponent<CapsuleCollider>().radius = capsuleCollider.radius;
        enemyHitArea.transform.localScale = transform.localScale;
    }

	
	public override void AnimateSpawn()
	{
        StartCoroutine(AnimateBarrelRoll());
    }
	
	IEnumerator AnimateBarrelRoll()
	{
        if (!isdead)
        {
            if (hideBarrel)
            {
                barrel.gameObject.SetActive(true);
            }
            animator.SetTrigger("Attack1");
            GetSoundManager().PlaySound(GetComponent<AudioSource>(), barrelRollSounds, SoundVolume.Loud);
        }

        yield return new WaitForSeconds(spawnBarrelTime);

        if (!isdead)
        {
            if (hideBarrel)
            {
                barrel.gameObject.SetActive(false);
            }
            SpawnNewEnemy();
        }
    }

	public override void DestroyEntity()
	{
        // The coroutine sets isdead before its first yield, so repeated calls start the death
        // sequence only once.
        if (!isdead){
            StartCoroutine(DestroyEntityIEnumerator());
        }
    }

    IEnumerator DestroyEntityIEnumerator()
    {
        if (enemyHitArea != null)
        {
            Destroy(enemyHitArea.gameObject);
        }

        isdead = true;
        animator.SetInteger("Health", 0);
        GetSoundManager().PlaySound(GetComponent<AudioSource>(), deathSounds, SoundVolume.Loud);

        yield return new WaitForSeconds(0.1f);

        // Loot appears 0.1 seconds after death, 1 unit above the spawner, at z 0.
        GameObject lootToSpawn = GetLootManager().GetLoot(50).gameObject;
        Instantiate(lootToSpawn, new Vector3(transform.position.x, transform.position.y + 1f, 0f), Quaternion.identity);

        yield return new WaitForSeconds(0.9f);

        Shader transparentShader = Shader.Find("Transparent/Diffuse");
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].material.shader = transparentShader;
            // Alpha snaps to 1, then tweens to 0 over 0.5 seconds; the following wait matches that
            // tween before the object is removed.
            TweenAlpha.Begin(renders[i].gameObject, 0f, 1f);
            TweenAlpha.Begin(renders[i].gameObject, 0.5f, 0f);
        }

        yield return new WaitForSeconds(0.5f);

        GetGameManager().AddToTotalMonstersKilled();
        Destroy(gameObject);
    }
}
