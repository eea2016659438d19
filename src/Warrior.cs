/*
 * Lets the character carry barrels. The special button picks up a barrel in reach or drops the
 * held one. Pickup runs as a timed coroutine that parents the barrel to the hand. While a barrel
 * is carried, jump height and speed are fixed, and taking damage drops it. The held barrel is kept
 * in attachedBarrel, which the pickup coroutine sets and UnAttachBarrel clears.
 */
using UnityEngine;
using System.Collections;

public class Warrior : PlayerCharacter {
	
	public AudioClip[] dropBarrelSound;
	
	/// <summary>
	/// Picking up is checked before dropping, so the label reads "Pick Up" whenever IsBarrel finds
	/// a barrel, even while one is carried.
	/// </summary>
	public override bool ShouldShowSpecialButtonCharacterSpecific (Transform interactiveObject){
		if (IsBarrel (interactiveObject) != null) {
			SetSpecialText("Pick Up");
			return true;
		} 
		if (AttachedBarrel () != null && CanDropBarrel()) {
			SetSpecialText("Drop");
			return true;
		}
		return false;
	}
	
	public override bool CharacterSpecialSpecific () {
		
		// Pickup needs an empty hand. Otherwise a drop is tried, but only where CanDropBarrel
		// finds something solid.
		if (BarrelCheck() != null && AttachedBarrel() == null) {		
			
			AttachBarrelToPlayer();
			
			return true;
			
		} if (AttachedBarrel() != null && CanDropBarrel()){
			
			UnAttachBarrel();
			
			StartCoroutine(BarrelDropIEnumerator());
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Probes a sphere of radius 0.3 placed 0.2 ahead of and 0.4 below the character, depending on
	/// facing; a blockMask hit there allows the drop. With neither facing set, the probe sits at
	/// the character's own position.
	/// </summary>
	private bool CanDropBarrel (){
		Vector3 offset = new Vector3 (0, 0, 0);
		if (GetActivePlayer ().IsLeft ())
			offset = new Vector3 (-0.2f, -0.4f, 0);
		if (GetActivePlayer ().IsRight ())
			offset = new Vector3 (0.2f, -0.4f, 0);
		Vector3 dropLocation = transform.position + offset;
		Collider[] hitColliders = Physics.OverlapSphere (dropLocation, 0.3f, blockMask);
		if (hitColliders.Length > 0) {
			return true;
		}   
		
		return false;
	}
	
	IEnumerator BarrelDropIEnumerator (){
		GetActivePlayer ().StartAction ();
		yield return new WaitForSeconds (0.5f);
		GetActivePlayer ().StopAction ();
	}
	
	public override void CharacterSpecificUpdateCheck(){
		
	}
	
	public Barrel AttachedBarrel (){
		return attachedBarrel;
	}
	
	public override void CharacterSpecificDamage (){
		UnAttachBarrel ();
	}
	
	public void UnAttachBarrel (){
		
		if (attachedBarrel != null) {
			
			GetSoundManager().PlaySound(GetActivePlayer ().GetComponent<AudioSource>(), dropBarrelSound, SoundVolume.Loud);
			
			GetActivePlayer ().GetActiveAnimator ().SetBool ("BarrelLifted", false);
			
			attachedBarrel.UnattachBarrelFromPlayer ();
			attachedBarrel.transform.parent = null;
			
			attachedBarrel.GetComponent<CharacterController>().enabled = true;
			attachedBarrel.GetComponent<BoxCollider>().enabled = true;

			attachedBarrel.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, 0));
			
			// Facing right gives -1, so a plain drop puts the barrel 0.75 to the left and 0.6 up;
			// otherwise it goes 0.75 to the right.
			int direction = 1;
			
			if (GetActivePlayer().IsRight())
				direction = -1;
			
			if (GetActivePlayer().activeBarrelDropOffPoint != null){
				
				GetActivePlayer().activeBarrelDropOffPoint.DroppedOffBarrel(attachedBarrel);
				attachedBarrel.transform.position = GetActivePlayer().activeBarrelDropOffPoint.transform.position + new Vector3 (0, 1, 0);
				// With a drop-off point, the player is moved beside it: facing right, direction is
				// -1, so the player lands at the point's x + 1, 0.3 higher, at z 0.
				GetActivePlayer().transform.position = new Vector3 (GetActivePlayer().activeBarrelDropOffPoint.transform.position.x + (direction * -1), GetActivePlayer().transform.position.y + 0.3f, 0);
				GetActivePlayer().activeBarrelDropOffPoint = null;
				
			} else
				attachedBarrel.transform.position = GetActivePlayer().transform.position + new Vector3 (0.75f * direction, 0.6f, 0);
			
			GetActivePlayer().SetControllerNormal();
			
			attachedBarrel = null;
			
			GetUIManager().coreUI.UpdatePanel ();
		}
	}
	
	/// <summary>
	/// Blocks actions for about one second in total. BarrelCheck runs again after the first 0.5
	/// seconds, so the barrel must still be in reach when the lift lands.
	/// </summary>
	IEnumerator BarrelPickUpIEnumerator (){
		
		GetActivePlayer().StartAction ();
		yield return new WaitForSeconds (0.5f);
		Barrel newBarrel = BarrelCheck();
		
		if (newBarrel != null){

			GetGameManager().PlayerPerformedAction("Barrel");
			
			GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), dropBarrelSound, SoundVolume.Loud);
			
			newBarrel.AttachBarrelToPlayer();
			
			newBarrel.transform.parent = hand;
			
			
			newBarrel.transform.localPosition = new Vector3(0.1f, 0.6f, 0);
			newBarrel.transform.localRotation = Quaternion.Euler (new Vector3(180, 0, -80));
			
			GetActivePlayer().SetControllerForBarrel();
			
			// These components stay off while the barrel is carried and are turned back on in
			// UnAttachBarrel.
			newBarrel.GetComponent<CharacterController>().enabled = false;
			newBarrel.GetComponent<BoxCollider>().enabled = false;
			
			if (newBarrel.attachedBarrelDropOffPoint != null){
				newBarrel.attachedBarrelDropOffPoint.PickedUpBarrel (newBarrel);
				
			}
			
			attachedBarrel = newBarrel;
			
		}
		GetUIManager().coreUI.UpdatePanel ();
		yield return new WaitForSeconds (0.5f);
		GetActivePlayer().StopAction ();
	}
	
	public void AttachBarrelToPlayer (){
		
		GetActivePlayer ().GetActiveAnimator ().SetTrigger ("Barrel");
		GetActivePlayer().GetActiveAnimator ().SetBool ("BarrelLifted", true);
		StartCoroutine (BarrelPickUpIEnumerator ());
	}
	
	public override float GetJumpHeight () {
		if (AttachedBarrel() != null) {
			return 0.2f;
		}
		
		return jumpHeight;
	}
	
	public override float ModifySpeed() {
		
		// Carrying gives a flat 3.0. Otherwise speed is 2.5 plus half of GetSpeed, so a GetSpeed
		// of 4 gives 4.5.
		if (GetActivePlayer () != null && attachedBarrel != null)
			return 3.0f;

		
		float modifiedSpeed = 2.5f;
		modifiedSpeed += GetSpeed()/2;
		
		return modifiedSpeed;
	}
}
