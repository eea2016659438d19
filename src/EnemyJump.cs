/*
 * Runs an enemy's jump cycle. Jump starts one once the randomised ground time has passed, and a
 * coroutine waits out the wind-up animation. After that, UpdateJumpHeight, called by the owner
 * each frame, returns the vertical step along a parabola until ResetJump ends the jump. ResetJump
 * is ignored for 0.1 seconds after lift-off.
 */
using UnityEngine;
using System.Collections;

public class EnemyJump : GameMaster {

	public float jumpHeight;
	private const float gravity = 9.5f;
	public bool diminishJumpHeight;
	protected float currentJumpHeight;
	protected float targetGroundTime;
	protected float currentGroundTime;
	public float animationTime;
	public float groundTime = 2, groundTimeRandom = 0.5f;
	public bool automaticallyJump = true;

	protected bool isJumping, canJump;
	protected float lastRawJump, currentJumpTime;

	private bool reset = true;

	private Enemy enemy;

	public AudioClip[] jumpSound;

	private void Awake ()
	{
		currentJumpHeight = jumpHeight;
		enemy = GetComponent<Enemy>();
	}

	private void SetTargetGroundTime ()
	{
		currentGroundTime = 0;
		targetGroundTime = groundTime + Random.Range (0, groundTimeRandom);
	}

	public bool CanReset ()
	{
		return reset;
	}

	public bool AutomaticallyJump ()
	{
		return automaticallyJump;
	}

	public void Jump ()
	{
		// Both timers start at 0, so the first call jumps at once. Afterwards the wait counts from
		// this call, with air time included.
		if (currentGroundTime >= targetGroundTime) {
			enemy.AnimateTrigger ("Jump");
			SetTargetGroundTime ();
			canJump = false;
			reset = false;
			StartCoroutine (JumpIEnumerator ());
		}
	}

	private IEnumerator JumpIEnumerator ()
	{
		yield return new WaitForSeconds (animationTime);

		GetSoundManager ().PlaySound (GetComponent<AudioSource>(), jumpSound, SoundVolume.Loud);

		currentJumpTime = 0f;
		isJumping = true;
		lastRawJump = 0f;

		if (diminishJumpHeight) {
			
			// Each jump loses a seventh of the base height, so after seven jumps the height is 0.
			currentJumpHeight -= jumpHeight / 7;

			if (currentJumpHeight < 0) {
				currentJumpHeight = 0;
			}
		}

		yield return new WaitForSeconds (0.1f);
		// Until this point ResetJump does nothing, so a ground check right after lift-off cannot
		// end the jump.
		reset = true;
	}

	public float GetJumpHeight ()
	{	
		if (diminishJumpHeight) {
			return currentJumpHeight;
		} else {
			return jumpHeight;
		}
	}

	public bool CanJump ()
	{
		return canJump;
	}

	public bool IsJumping ()
	{
		return isJumping;
	}

	public void ResetJump ()
	{
		if (CanReset ()) {
			isJumping = false;
			canJump = true;
		}
	}

	public float UpdateJumpHeight ()
	{
		if (targetGroundTime > 0) {
			currentGroundTime += Time.deltaTime;
		}

		if (isJumping) {
			currentJumpTime += Time.deltaTime;

			// The arc h(t) = H - (4.75t - sqrt H)^2 starts at 0 and peaks at H when t = sqrt H /
			// 4.75. For H = 4, that is 4 units at about 0.42 s.
			float currentNudge = -Mathf.Pow (currentJumpTime * 4.75f - Mathf.Sqrt (GetJumpHeight ()), 2) + GetJumpHeight ();
			// Returns only this frame's change in height: positive while rising, negative while
			// falling.
			float difference = currentNudge - lastRawJump;
			lastRawJump = currentNudge;
			return difference;
			
		} else {
			return 0f;
		}
	}
}
