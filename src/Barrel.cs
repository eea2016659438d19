/*
 * Carryable barrel that falls under its CharacterController unless a player holds it, and spawns
 * its loot when destroyed.
 */
using UnityEngine;

public class Barrel : GameEntity 
{
	public CharacterController controller;
	public Transform loot;
	bool attachedToPlayer;

	public BarrelDropOffPoint attachedBarrelDropOffPoint;
	
	public void AttachBarrelToPlayer()
	{
		attachedToPlayer = true;
	}
	
	public void UnattachBarrelFromPlayer()
	{
		attachedToPlayer = false;
	}
	
	public override void DestroyEntity()
	{
		if (loot != null)
		{
			Instantiate(loot, transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
		}
		Destroy(gameObject);

	}
	
	void Update()
	{
		if (!attachedToPlayer)
		{
			// Moves a fixed 0.5 units per frame, not scaled by deltaTime; the controller stops it
			// at colliders.
			controller.Move(new Vector3(0f, -0.5f, 0f));
		}
	}
}
