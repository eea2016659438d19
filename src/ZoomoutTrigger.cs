/*
 * Sets the player's zoomedOut flag while inside this trigger and clears it on exit.
 */
using UnityEngine;

public class ZoomoutTrigger : GameTrigger {
	
	public override void TouchedTrigger () {
		GetActivePlayer ().zoomedOut = true;
	}
	
	public override void LeftTrigger () {
		GetActivePlayer ().zoomedOut = false;
	}
}
