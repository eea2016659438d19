/*
 * Drives one enemy projectile or hazard from launch to removal. InitialiseAttack picks a target
 * and lifetime and keeps the collider off for the delayInit wind-up. A coroutine then enables the
 * collider and destroys the object after the computed lifetime. Each frame, Update moves it along
 * one of three paths: a sine-lifted arc to the player, a straight line aimed at the player, or a
 * plain local-space drift. Impact, onCollision and onStart are other EnemyAttack prefabs, spawned
 * at removal, on hitting the player, or at start, and each is initialised in turn.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack : GameMaster {

	[HideInInspector]
	public float destoyTime = 1;
	private float elapsedTime;
	[HideInInspector]
	public Vector3 moveSpeed;
	public bool targetPlayer, curveAttack;
	[HideInInspector]
	public bool damageOnImpact = true, destroyWhenHitFloor, destroyOnImpact = true, rotateAttack;
	private int directionSign = 1;
	[HideInInspector]
	public float delayInit;
	private Vector3 targetPosition = new Vector3(0, 0, 0);
	private Vector3 startPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// fZFactor is left at 0, so the curved path bends only in y.
	/// </summary>
	private float fYFactor = 4, fZFactor;
	private Vector3 v3Delta = new Vector3(0, 0, 0);
	private float normalisedDestroyTime;
	private bool init;
	/// <summary>
	/// Prefabs of further attacks; any of them may be null, which CreateImpact treats as nothing to
	/// spawn.
	/// </summary>
	public EnemyAttack impact, onCollision, onStart;
	
	private Collider attackCollider;
	public bool IsInit () {

		return init;
	}

	/// <summary>
	/// Lowest x a curved attack may aim at. Set it through SetBoundary before InitialiseAttack,
	/// since the aim point is fixed there.
	/// </summary>
	private float boundary;

	public void SetBoundary (float newBoundary)
	{
		boundary = newBoundary;
	}

	public AudioClip[] impactSound;
	/// <summary>
	/// left=false flips horizontal movement via directionSign; rotateAttack also turns the object 180
	/// degrees and negates moveSpeed.
	/// </summary>
	public void InitialiseAttack (bool left)
	{
		SetTargetPosition ();

		if (!left) {
			directionSign = -1;
		}
		if (rotateAttack && !left) {
			
			transform.rotation =  Quaternion.Euler (0, 180, 0);
			moveSpeed = moveSpeed * -1;
		}

		init = true;
		// The collider stays disabled until delayInit has passed, so the attack cannot hit during
		// its wind-up; DestroyIEnumerator re-enables it.
		attackCollider = GetComponent<Collider> ();
		if (attackCollider) {
			attackCollider.enabled = false;
		}

		GetSoundManager ().PlaySound (GetComponent<AudioSource>(), impactSound, SoundVolume.Loud);

		if (onStart) {
			CreateImpact (onStart, transform.position);
		}

		StartCoroutine (DestroyIEnumerator ());
	}

	public void SetTargetPosition ()
	{
		if (targetPlayer) {

			if (curveAttack) {

				Vector3 aimPoint = GetActivePlayer ().transform.position;
				// Clamps the aim point so the arc never lands left of boundary. For example, a
				// player at x=-3 with boundary -1 gives an aim at x=-1.
				if (aimPoint.x < boundary) {
					aimPoint.x = boundary;
				}

				startPosition = transform.position;
				targetPosition = aimPoint;

				v3Delta = targetPosition - startPosition;
				float distance = v3Delta.magnitude;
				// Lifetime scales with distance, and 20 units give the full destoyTime. A 10-unit
				// throw with destoyTime 1 lasts 0.5 s after the wind-up.
				normalisedDestroyTime = destoyTime * (distance / 20);

			} else {
				targetPosition = GetActivePlayer ().transform.position + new Vector3 (0f, 0.5f, 0f);
				// Faces the point half a unit above the player's position; Update then moves along
				// this facing.
				transform.rotation = Quaternion.LookRotation (targetPosition - transform.position);
				normalisedDestroyTime = destoyTime;
			}
		} else {
			normalisedDestroyTime = destoyTime;
		}
	}

	private IEnumerator DestroyIEnumerator ()
	{
		yield return new WaitForSeconds (delayInit);

		if (attackCollider) {
			attackCollider.enabled = true;
		}
		yield return new WaitForSeconds (normalisedDestroyTime);

		DestroyAttack ();
	}

	public void DestroyAttack ()
	{
		CreateImpact (impact, transform.position);
		Destroy (gameObject);
	}

	public void CreateImpact (EnemyAttack impactToSpawn, Vector3 positionToSpawn)
	{
		if (impactToSpawn != null) {
			// Spawned with no rotation and initialised as left, so spawned effects never take the
			// flipped direction.
			Transform impactCopy = Instantiate (impactToSpawn.transform, positionToSpawn, Quaternion.identity) as Transform;
			impactCopy.GetComponent<EnemyAttack> ().InitialiseAttack (true);
		}
	}

	private void OnTriggerEnter (Collider collider)
	{	
		if (init) {
			if (collider.gameObject.tag == "player") {
				if (collider.GetComponent<Player> ()) {
					if (damageOnImpact) {
						collider.GetComponent<Player> ().Damage (1);
					}

					if (onCollision != null) {
						CreateImpact (onCollision, collider.ClosestPointOnBounds (transform.position));
						// Destroy takes effect at the end of the frame, so the destroyOnImpact
						// branch below still runs and can also spawn impact.
						Destroy (gameObject);
					} 

					if (destroyOnImpact) {
						DestroyAttack ();
					}
				}
			} else if (destroyWhenHitFloor && (collider.gameObject.tag == "block" || collider.gameObject.tag == "interactiveobject")) {
				// Only colliders tagged block or interactiveobject count as floor here; other
				// colliders are ignored.
				DestroyAttack ();
			}
		}
	}

	private void Update ()
	{
		if (IsInit ()) {
			if (targetPlayer) {
				if (curveAttack) {
					Vector3 position = startPosition;
					
					// timePercentage runs 0 to 1 over the whole life, wind-up included; the sine
					// term is 0 at both ends and peaks at fYFactor (4 units) halfway.
					float timePercentage = elapsedTime / (delayInit + normalisedDestroyTime);
					// With delayInit 0.5 and lifetime 0.5, at 0.5 s elapsed the object sits at
					// start plus half of v3Delta, raised by the full 4 units.
					position.x += v3Delta.x * timePercentage;
					position.y += v3Delta.y * timePercentage + Mathf.Sin (timePercentage * Mathf.PI) * fYFactor;
					position.z += v3Delta.z * timePercentage + Mathf.Sin (timePercentage * Mathf.PI) * fZFactor;
					transform.position = position;		
					// Elapsed time advances after positioning, so the first frame draws exactly
					// startPosition.
					elapsedTime += Time.deltaTime;

				} else {

					// Translate works in local space, so forward is the facing set in
					// SetTargetPosition; only moveSpeed.x is used as the speed.
					transform.Translate (Vector3.forward * moveSpeed.x * Time.deltaTime);
				}
			} else {
				// Local-space drift. A directionSign of -1, set when left is false, mirrors all
				// three axes.
				transform.Translate (moveSpeed * directionSign * Time.deltaTime);
			}
		}
	}
}
