/*
 * A barrel drop-off point that triggers the UnlockDoor on the same object both when a barrel is
 * dropped off and when one is picked up.
 */
using UnityEngine;

public class GameButton : BarrelDropOffPoint {

	private UnlockDoor unlockDoor;
	public override void AwakeSpecific ()
	{
		if (GetComponent<UnlockDoor> () != null) {
			unlockDoor = GetComponent<UnlockDoor> ();
		}
	}

	public override void DroppedOffBarrelSpecific (Barrel barrel)
	{
		UnlockThisDoor ();
	}

	public override void PickedUpBarrelSpecific (Barrel barrel)
	{
		UnlockThisDoor ();
	}

	public void UnlockThisDoor ()
	{
		unlockDoor.UnlockThisDoor ();
	}
}
