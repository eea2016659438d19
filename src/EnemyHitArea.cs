/*
 * A trigger volume that follows an Enemy, matches its facing, and damages the active player by 1
 * every 0.05 seconds while the player overlaps it. SetUpEnemyHitArea must be called to attach the
 * enemy and size the capsule; until then Update does nothing.
 */
using UnityEngine;
using System.Collections;

public class EnemyHitArea : GameMaster {

	public Enemy attachedEnemy;
	/// <summary>
	/// Facings used by Update: +x when the enemy reports IsLeft, -x otherwise.
	/// </summary>
	protected static Vector3 leftDirection = new Vector3 (1.0f, 0, 0), rightDirection = new Vector3 (-1.0f, 0, 0);
	private bool playerInside;

	/// <summary>
	/// Repeats every 0.05 seconds while the player is inside; leaving stops the loop and each entry
	/// starts a new one.
	/// </summary>
	private IEnumerator CheckForPlayerIEnumerator ()
	{
		if (playerInside) {
			GetActivePlayer ().Damage (1);	
		}
		yield return new WaitForSeconds (0.05f);
		StartCoroutine(CheckForPlayerIEnumerator ());
	}

	private void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag == "player") {
			if (collider.GetComponent<Player> ()) {
				playerInside = true;
				StartCoroutine (CheckForPlayerIEnumerator ());
			}
		}
	}

	private void OnTriggerExit (Collider collider)
	{
		if (collider.gameObject.tag == "player") {
			if (collider.GetComponent<Player> ()) {
				playerInside = false;
				// Ends the repeating damage loop; this also stops any other coroutine running on
				// this component.
				StopAllCoroutines ();
			}
		}
	}

	public void SetUpEnemyHitArea (Enemy newEnemy)
	{
		attachedEnemy = newEnemy;

		GetComponent<CapsuleCollider> ().center = newEnemy.controller.center;
		// The capsule is 80% of the controller's height and 60% of its radius. For example, height
		// 2 and radius 0.5 give 1.6 and 0.3.
		GetComponent<CapsuleCollider> ().height = (newEnemy.controller.height/10) * 8;
		GetComponent<CapsuleCollider> ().radius =  (newEnemy.controller.radius/10) * 6;

		transform.localScale = newEnemy.transform.localScale;
	}

	private void Update ()
	{
		if (attachedEnemy != null) {
			transform.position = attachedEnemy.transform.position;
			if (attachedEnemy.IsLeft ()) {
				transform.forward = leftDirection;
			} else {
				transform.forward = rightDirection;
			}
		}
	}
}
