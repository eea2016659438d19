/*
 * Acts as a toggle switch over two door lists: each call flips the state, and RefreshDoors unlocks
 * one list while locking the other.
 */
using UnityEngine;

public class UnlockDoor : GameMaster {

	public Door[] doorsToUnlockWhenOn;
	public Door[] doorsToUnlockWhenOff;
	/// <summary>
	/// Starts on, so the first UnlockThisDoor call switches it off, which locks the "when on" doors
	/// and unlocks the "when off" doors.
	/// </summary>
	private bool switchOn = true;

	public void UnlockThisDoor(){
		if (!switchOn) {
			switchOn = true;
		} else {
			switchOn = false;
		}
		RefreshDoors();
	}

	public void RefreshDoors(){
		if (switchOn) {
			for (int i = 0; i < doorsToUnlockWhenOn.Length; i++) {
				doorsToUnlockWhenOn [i].UnlockThisDoor ();
			}
			for (int i = 0; i < doorsToUnlockWhenOff.Length; i++) {
				doorsToUnlockWhenOff [i].LockThisDoor ();
			}
		} else {
			for (int i = 0; i < doorsToUnlockWhenOn.Length; i++) {
				doorsToUnlockWhenOn [i].LockThisDoor ();
			}
			for (int i = 0; i < doorsToUnlockWhenOff.Length; i++) {
				doorsToUnlockWhenOff [i].UnlockThisDoor ();
			}
		}
	}
}
