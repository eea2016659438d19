/*
 * Spawns copies of an Enemy prefab at its position plus offset, keeping at most maxNumberOfEnemies
 * alive. A coroutine loop tries a spawn, waits spawnTime and repeats while spawnEnemiesConstantly
 * is true. SpawnEnemyWithoutChecks starts the loop even when that flag is false, giving one
 * attempt. AnimateSpawn is the subclass hook between the check and the actual spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawner : GameEntity {

	public Enemy enemy;
	public float spawnTime = 4.5f;
	public Vector3 offset;
	public bool spawnEnemiesConstantly =  true;
	public List<Enemy> trackedEnemies = new List<Enemy> ();
	public int maxNumberOfEnemies;
	public bool onlyGiveLootOnce;
	private bool spawnedOneEnemy;

	private void Awake ()
	{
		SpawnEnemyWithChecks ();
		Initialize ();
	}

	public virtual void Initialize ()
	{
	
	}

	public void SpawnEnemyWithoutChecks ()
	{
		StartCoroutine (SpawnEnemy ());
	}


	private void SpawnEnemyWithChecks ()
	{
		if (spawnEnemiesConstantly) {
			StartCoroutine (SpawnEnemy ());
		}
	}

	private IEnumerator SpawnEnemy ()
	{
		if (CanSpawnMoreEnemies ()) {
			AnimateSpawn ();
		}
		yield return new WaitForSeconds (spawnTime);
		SpawnEnemyWithChecks ();
	}

	public virtual void AnimateSpawn ()
	{
		SpawnNewEnemy ();
	}
	
		public void SpawnNewEnemy ()
	{
		// Checked again because an AnimateSpawn override may call this later, after the count has
		// changed.
		if (CanSpawnMoreEnemies ()) {
			Transform enemyCopy = Instantiate (enemy.transform, transform.position + offset, Quaternion.identity) as Transform;
			trackedEnemies.Add (enemyCopy.GetComponent<Enemy> ());
			if (!spawnedOneEnemy) {
				spawnedOneEnemy = true;
			} else {
				// Only the first enemy from this spawner keeps its loot; later ones have dropsLoot
				// cleared.
				if (onlyGiveLootOnce) {
					enemyCopy.GetComponent<Enemy> ().dropsLoot = false;
				}
			}
		}
	}

	public void UpdateTrackedEnemies ()
	{
		for (int i = 0; i < trackedEnemies.Count; i ++) {
			if (trackedEnemies [i] == null) {
				// Destroyed enemies compare equal to null in Unity, so they are pruned before
				// counting, by index: List.Remove(null) only finds real null references.
				trackedEnemies.RemoveAt (i);
			}
		}
	}

	private bool CanSpawnMoreEnemies ()
	{
		UpdateTrackedEnemies ();

		// A maxNumberOfEnemies of 0 or less stops all spawning.
		if (trackedEnemies.Count < maxNumberOfEnemies) {
			return true;
		} else {
			return false;
		}
	}
}
