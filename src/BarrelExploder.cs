using UnityEngine;
using System.Collections;

public class BarrelExploder : BarrelDropOffPoint 
{
	public EnemyAttack explosion;
	
	public override void DroppedOffBarrelSpecific(Barrel attachedBarrel)
	{
		// Only barrels carrying loot explode.
		if (attachedBarrel.loot != null)
		{
			StartCoroutine(ExplodeBarrel(attachedBarrel));
		}
	}


	public override void PickedUpBarrelSpecific(Barrel attachedBarrel)
	{
		// Picking up cancels a pending explosion, and every other coroutine on this component.
		StopAllCoroutines();
	}
	
	IEnumerator ExplodeBarrel(Barrel attachedBarrel)
	{
		yield return new WaitForSeconds(0.2f);
		// Checked again after the 0.2 s delay: the barrel must still sit here and still hold loot.
		if (attachedBarrel.attachedBarrelDropOffPoint == this && attachedBarrel.loot != null)
		{
			Transform newAttack = (Transform)Instantiate(explosion.transform, transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
			newAttack.GetComponent<EnemyAttack>().InitialiseAttack(true);
				
			attachedBarrel.DestroyEntity();
			this.attachedBarrel = null;
			EnableBoxCollider();
		}
	}
}
