/*
 * Drop-off point that explodes a barrel carrying loot 0.2 seconds after it is set down. Picking
 * the barrel up first stops the pending coroutine.
 */
using UnityEngine;
using System.Collections;

public class BarrelExploder : BarrelDropOffPoint 
{
	public EnemyAttack explosion;
	
	public override void DroppedOffBarrelSpecific(Barrel barrel)
	{
		if (barrel.loot != null)
		{
			StartCoroutine(ExplodeBarrel(barrel));
		}
	}


	public override void PickedUpBarrelSpecific(Barrel barrel)
	{
		StopAllCoroutines();
	}
	
	IEnumerator ExplodeBarrel(Barrel barrel)
	{
		yield return new WaitForSeconds(0.2f);
		// Checked again after the wait, since the barrel may have been moved or changed in the
		// meantime.
		if (barrel.attachedBarrelDropOffPoint == this && barrel.loot != null)
		{
			Transform newAttack = (Transform)Instantiate(explosion.transform, transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
			newAttack.GetComponent<EnemyAttack>().InitialiseAttack(true);
				
			barrel.DestroyEntity();
			attachedBarrel = null;
			EnableBoxCollider();
		}
	}
}
