/*
 * Times an enemy's charge. A randomised rest period must pass before Charge starts one, and the
 * charge lasts chargeLength seconds unless stopped earlier. GetExtraSpeed gives the bonus speed
 * only while charging. The owner must call UpdateChargeTime every frame for the rest timer to
 * advance.
 */
using UnityEngine;
using System.Collections;

public class EnemyCharge : GameMaster {

	public float chargeLength, extraSpeed;

	private Enemy enemy;

	public bool isCharging;
	public float restTime = 2, restTimeRandom = 0.5f;
	protected float targetRestTime, currentRestTime;

	public AudioClip[] chargeStartSound;
	public AudioClip[] chargeStopSound;

	private void Awake ()
	{
		enemy = GetComponent<Enemy>();
		SetTargetRestTime ();
	}

	private void SetTargetRestTime ()
	{
		currentRestTime = 0;
		// Random.Range with float arguments, so the default values give a rest of 2 to 2.5
		// seconds.
		targetRestTime = restTime + Random.Range (0, restTimeRandom);
	}

	public bool IsCharging ()
	{
		return isCharging;
	}

	public float GetExtraSpeed ()
	{
		if (IsCharging ()) {
			return extraSpeed;
		} else {
			return 0;
		}
	}

	public void Charge ()
	{
		if (currentRestTime >= targetRestTime && !IsCharging ()) {
			SetTargetRestTime ();
			StopAllCoroutines ();
			StartCoroutine (ChargeIEnumerator ());
		}
	}

	public void StartCharge ()
	{
		enemy.AnimateTrigger ("ChargeStart");
		
		GetSoundManager ().PlaySound (GetComponent<AudioSource>(), chargeStartSound, SoundVolume.Loud);
		
		isCharging = true;
	}

	public void StopCharge ()
	{
		enemy.AnimateTrigger ("ChargeStop");
		
		GetSoundManager ().PlaySound (GetComponent<AudioSource>(), chargeStopSound, SoundVolume.Loud);
		
		isCharging = false;
		// Resetting here makes the rest period count from the end of the charge, not from its
		// start.
		currentRestTime = 0;
	}

	private IEnumerator ChargeIEnumerator ()
	{
		StartCharge ();
		yield return new WaitForSeconds (chargeLength);
		// Skips the stop effects if StopCharge was already called during the charge.
		if (IsCharging ()) {
			StopCharge ();
		}
	}

	public void UpdateChargeTime ()
	{
		if (targetRestTime > 0) {
			currentRestTime += Time.deltaTime;
		}
	} 
}
