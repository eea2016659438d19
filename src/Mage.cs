/*
 * Gives the mage its special-button actions: teleporting a barrel between linked teleporters,
 * teleporting the player through the teleporter they stand at (or showing the look view when the
 * far end holds a barrel), and levitating. ShouldShowSpecialButtonCharacterSpecific picks the
 * button label, and CharacterSpecialSpecific performs the action, testing nearly the same
 * conditions in the same order. TurnFloatOn, TurnFloatOff and the movement overrides share the
 * floating flag and a stored target height, and the character rises toward that height while
 * floating.
 */
using UnityEngine;
using System.Collections;

public class Mage : PlayerCharacter
{
	public Transform shield;
	public AudioSource shieldSound;
	public PlayerAttack teleportExplosion;
	bool floating;
	Vector3 targetPosition;

	/// <summary>
	/// Any navigation button press ends levitation. The state argument is not used.
	/// </summary>
	public override void CharacterNavigationButton(bool state)
	{
		if (floating){
			TurnFloatOff();
		}
	}
	void ShowTeleportSplat(Transform teleporter){
		Transform splatter = (Transform)Instantiate(teleportExplosion.transform, teleporter.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
		splatter.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
	}
	public override void CharacterSpecificDamage(){
		//turn off floating.
		TurnFloatOff();
	}
	/// <summary>
	/// Checks run in priority order: a teleportable barrel, then a teleporter under the player,
	/// then falling after more than 0.5 seconds of levitation, then levitating after standing still
	/// longer than standStillTime. Returns true when one of these ran.
	/// </summary>
	public override bool CharacterSpecialSpecific(){
		Transform barrelTransform = null;
		Barrel barrel = BarrelCheck();
		Teleporter playerTeleporter = null;
		if (GetActivePlayer().activeBarrelDropOffPoint != null && GetActivePlayer().activeBarrelDropOffPoint.IsTeleporter()){
			playerTeleporter = GetActivePlayer().activeBarrelDropOffPoint.GetComponent<Teleporter>();
		}
		if (barrel != null){
			barrelTransform = barrel.transform;
		}
		if (BarrelToTeleport(barrelTransform)){
			TeleportBarrel();
			return true;
		}
		if (playerTeleporter != null){
			// When the linked teleporter already holds a barrel, the look UI is shown instead of
			// teleporting the player.
			if (playerTeleporter.GetAttachedTeleporter().GetAttachedBarrel() == null){
				TeleportPlayer();
			}
			else{
				//if there is a barrel show our "object object"
				GetUIManager().lookUI.SetObjectToShow(3);
				GetUIManager().ShowLookUI();
			}
			return true;
		}
		if (floating && GetActivePlayer().inAir > 0.5f){
			TurnFloatOff();
			return true;
		}
		if (GetActivePlayer().stoodStill > standStillTime){
			TurnFloatOn();
			return true;
		}
		return false;
	}
	public void TeleportPlayer(){
		GetActivePlayer().StartAction();
		GetActivePlayer().GetActiveAnimator().SetTrigger("Teleport");
		StartCoroutine(TeleportPlayerIEnumerator());
	}
	/// <summary>
	/// The splat appears at once, the move comes 0.2 seconds later, and StopAction follows after
	/// another 0.5 seconds, so the action lasts 0.7 seconds. The drop-off point is read again after
	/// the first wait.
	/// </summary>
	IEnumerator TeleportPlayerIEnumerator(){
		ShowTeleportSplat(GetActivePlayer().activeBarrelDropOffPoint.transform);
		yield return new WaitForSeconds(0.2f);
		//added in so desert can be knocked back
		GetGameManager().PlayerPerformedAction("Teleport");
		Teleporter playerTeleporter = null;
		if (GetActivePlayer().activeBarrelDropOffPoint != null && GetActivePlayer().activeBarrelDropOffPoint.IsTeleporter()){
			playerTeleporter = GetActivePlayer().activeBarrelDropOffPoint.GetComponent<Teleporter>();
		}
		GetActivePlayer().transform.position = playerTeleporter.GetAttachedTeleporter().transform.position;
		yield return new WaitForSeconds(0.5f);
		GetActivePlayer().StopAction();
	}
	public void TeleportBarrel(){
		GetActivePlayer().StartAction();
		GetActivePlayer().GetActiveAnimator().SetTrigger("Teleport");
		StartCoroutine(TeleportBarrelIEnumerator());
	}
	/// <summary>
	/// The barrel is looked up again when the coroutine runs. If it is no longer on a teleporter,
	/// nothing moves, but the wait and StopAction still run, so the StartAction from TeleportBarrel
	/// is matched.
	/// </summary>
	IEnumerator TeleportBarrelIEnumerator(){
		Barrel newBarrel = BarrelCheck();
		if (newBarrel != null && newBarrel.attachedBarrelDropOffPoint != null && newBarrel.attachedBarrelDropOffPoint.IsTeleporter()){
			//show splat
			ShowTeleportSplat(newBarrel.attachedBarrelDropOffPoint.transform);
			yield return new WaitForSeconds(0.2f);
			Teleporter fromTeleporter = newBarrel.attachedBarrelDropOffPoint.GetComponent<Teleporter>();
			Teleporter targetTeleporter = newBarrel.attachedBarrelDropOffPoint.GetComponent<Teleporter>().attachedTeleporter;
			newBarrel.transform.position = targetTeleporter.transform.position;
			// The source teleporter is told the barrel left and the target that it arrived, so
			// both attachments match the new position.
			fromTeleporter.PickedUpBarrel(newBarrel);
			targetTeleporter.DroppedOffBarrel(newBarrel);
		}
		yield return new WaitForSeconds(0.5f);
		GetActivePlayer().StopAction();
	}

	/// <summary>
	/// True only when the object is a barrel attached to a drop-off point that carries a Teleporter
	/// component.
	/// </summary>
	public bool BarrelToTeleport(Transform interactiveObject){
		Barrel barrel = IsBarrel(interactiveObject);
		if (barrel == null){
			return false;
		}
		if (barrel.attachedBarrelDropOffPoint != null && barrel.attachedBarrelDropOffPoint.GetComponent<Teleporter>() != null){
			return true;
		}
		return false;
	}
	public override bool ShouldShowSpecialButtonCharacterSpecific(Transform interactiveObject){
		if (BarrelToTeleport(interactiveObject)){
			SetSpecialText("Teleport");
			return true;
		}
		if (GetActivePlayer().activeBarrelDropOffPoint != null && GetActivePlayer().activeBarrelDropOffPoint.IsTeleporter()){
			if (GetActivePlayer().activeBarrelDropOffPoint.GetComponent<Teleporter>().attachedTeleporter.attachedBarrel != null){
				SetSpecialText("Look");
			}
			else{
				SetSpecialText("Teleport");
			}
			return true;
		}
		if (floating && GetActivePlayer().inAir > 0.5f){
			SetSpecialText("Fall");
			return true;
		}
		if (GetActivePlayer().stoodStill > standStillTime){
			SetSpecialText("Levitate");
			return true;
		}
		return false;
	}

	public void TurnFloatOn(){
		GetGameManager().PlayerPerformedAction("Levitate");
		// The target is 6 units above the current position, and GetMovementOverride climbs toward
		// it.
		targetPosition = (transform.position + new Vector3(0f, 6f, 0f));
		floating = true;
		shield.gameObject.SetActive(true);
		if (GetSoundManager().IsSoundOn()){
			shieldSound.volume = 0.7f;
		}
		else{
			shieldSound.volume = 0f;
		}
		GetActivePlayer().CannotJump();
		GetActivePlayer().GetActiveAnimator().SetBool("Float", true);
	}
	public void TurnFloatOff(){
		floating = false;
		shield.gameObject.SetActive(false);
		GetActivePlayer().GetActiveAnimator().SetBool("Float", false);
	}
	public override bool OverrideCharacterMovement(){
		if (floating){
			// While floating, inAir counts the seconds spent levitating, and the Fall option
			// becomes available after 0.5 seconds. On the ground, inAir is reset to zero.
			GetActivePlayer().inAir += Time.deltaTime;
			GetActivePlayer().CannotJump();
			return true;
		}
		GetActivePlayer().inAir = 0f;
		return false;
	}
	public override Vector3 GetMovementOverride(){
		// Returns an upward vector of 2 until the target height is reached, then zero. For
		// example, starting at y 1, the climb stops at y 7.
		if (transform.position.y < targetPosition.y){
			return new Vector3(0f, 2f, 0f);
		}
		else{
			return new Vector3(0f, 0f, 0f);
		}
	}
}
