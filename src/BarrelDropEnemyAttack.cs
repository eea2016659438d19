/*
 * Enemy projectile that damages a player it touches. When it hits a block or interactive object,
 * it leaves a barrel in its place, and on a boss level it hands that barrel to the boss as its
 * active barrel.
 */
using UnityEngine;

public class BarrelDropEnemyAttack : EnemyAttack
{
	public Transform barrel;
	
	void OnTriggerEnter(Collider collider)
	{
		if (IsInit())
		{
			if (collider.gameObject.tag == "player")
			{
				if (collider.GetComponent<Player>())
				{
					if (damageOnImpact)
					{
						collider.GetComponent<Player>().Damage(1);
					}
					
					if (onCollision != null)
					{
						CreateImpact(onCollision, collider.ClosestPointOnBounds(transform.position));
						Destroy(gameObject);
					}
					if (destroyOnImpact)
					{
						DestroyAttack();
					}
				}
			}
			else if (destroyWhenHitFloor && collider.gameObject.tag == "block" | collider.gameObject.tag == "interactiveobject")
			{
				PlaceBarrel();
				DestroyAttack();
			}
		}
	}

	void PlaceBarrel()
	{
		// The new barrel is placed 0.3 units above the impact point.
		Transform newBarrel = (Transform)Instantiate(barrel, transform.position + new Vector3(0f, 0.3f, 0f), Quaternion.identity);

		// The barrel is tracked only on boss levels with an assigned boss monster that has a
		// ZombieBoss component.
		if (GetLevelManager().GetActiveLevel().IsBossLevel() && GetLevelManager().GetActiveLevel().bossMonster != null)
		{
			ZombieBoss boss = GetLevelManager().GetActiveLevel().bossMonster.GetComponent<ZombieBoss>();
			if (boss != null)
			{
				boss.activeBarrel = newBarrel.GetComponent<Barrel>();
			}
		}
	}
}
