/*
 * Runs a boss fight as a cycle of seven numbered positions. CoreIEnumerator ticks every 0.5
 * seconds and restarts itself each time. While the cutscene entity is unfrozen, it spawns barrels,
 * counts down timeToNextAttack and attacks from position 1 or 4 until enough steps move it to the
 * next phase. LateUpdate advances the walking and enemy-wave phases using position windows. Hits
 * are refused while the shield is up or the weakness does not match the player's character, and a
 * lethal hit runs a timed death sequence that ends the level.
 */
using UnityEngine;
using System.Collections;

public class ZombieBoss : Enemy {
	
	public EnemySpawner barrelSpawner;
	public EnemySpawner enemySpawner;
	
	public Door door;
	
	public EnemyAttack barrelToDrop;
	public Transform rockToThrow;
	
	/// <summary>
	/// When false, the attack timer is frozen and phases advance only through LateUpdate.
	/// </summary>
	private bool timeCheck = true;
	
	public float timeToNextAttack;
	
	public int currentStep;
	public int stepUntilNextPhase;
	
	/// <summary>
	/// Phase number: EnterNewPhase moves it from 1 through 7 and then back to 1.
	/// </summary>
	public int position;
	
	private float timeToNextBarrel = 2f;
	
	public Transform rock;

	public GameObject shield;

	public EnemyAttack mageBarrelAttack;
	public EnemyAttack druidBarrelAttack;
	public Barrel activeBarrel;
	
	public int messageStep;
	
	public AudioClip[] stompSounds;
	public AudioClip[] throwSounds;
	public AudioClip[] chargeSounds;
	public AudioClip[] shieldSounds;
	
	public override void InitializePatrol () {
		position = 1;
		currentStep = 0;
		stepUntilNextPhase = 4;
		StartCoroutine (CoreIEnumerator ());
		rock.gameObject.SetActive (false);
		TurnShieldOn (false);
	}
	
	IEnumerator CoreIEnumerator (){
		
		yield return new WaitForSeconds (0.5f);
		
		// While the entity is missing or frozen, nothing happens this tick, but the restart at the
		// end still runs.
		if(GetCutsceneEntity () != null && GetCutsceneEntity ().IsUnFrozen ()){
		
		// Barrels spawn only in positions 1 and 4. Integer Random.Range gives 5 or 6, and the
		// countdown keeps running in other positions.
		if (timeToNextBarrel <= 0f && !(position == 2 || position == 3 || position == 5 || position == 6 || position == 7) && barrelSpawner != null){
			barrelSpawner.SpawnEnemyWithoutChecks();
			timeToNextBarrel = Random.Range (5, 7);
		}
		timeToNextBarrel -= 0.5f;
		
		if (timeCheck){
			timeToNextAttack -= 0.5f;
			// Once the timer reaches zero, every tick adds a step. An attack resets the timer, but
			// if LeftAttacks rolls no attack the timer stays at or below zero and the next tick
			// adds another step.
			if (timeToNextAttack <= 0f) {
				currentStep += 1;
				// Example: in position 1 with four steps, steps 1 and 2 throw or drop, step 3
				// always drops barrels, and step 4 enters position 2.
				if (currentStep >= stepUntilNextPhase){
					EnterNewPhase ();
				}
				else if (position == 1)
					RightAttacks ();
				else if (position == 4)
					LeftAttacks ();
			}
		}
		
		if (position == 5 && enemySpawner != null)
			enemySpawner.UpdateTrackedEnemies();
		
		}
		
		// The loop runs until StopAllCoroutines in DestroyEntity ends it.
		StartCoroutine (CoreIEnumerator ());
	}
	
	public void RightAttacks () {
		if (currentStep == 3)
			StartCoroutine(BarrelDrop ());
		else if (Random.Range (0,4) < 3) {
			StartCoroutine(BarrelThrow (false));
		} else
			StartCoroutine(BarrelDrop ());
	}
	
	public void LeftAttacks () {
		// Step 4 on the left opens the door; step 5 then moves to position 5.
		if (currentStep == 4)
			StartCoroutine (OpenDoor ());
		else if (Random.Range (0,4) < 3) {
			StartCoroutine(BarrelThrow (true));
		}
	}
	
	public override void Damage (int damage){
		
		if (IsDead ()) {
			return;
		}
		
		if (IsBeingDamaged ()) {
			return;
		}
		
		// A weakness other than None must equal the player's active character for a hit to land.
		if (GetCurrentWeakness () != (int)CurrentWeakness.None && GetCurrentWeakness () != GetActivePlayer().activeCharacter) {
			ShowProtectedFlashing ();
			return;
		}
		
		if (shield.activeSelf){
			ShowProtectedFlashing();
			return;
		}
		
		// Thresholds use health before this hit. At 65 the weakness becomes Level3, and taunt 2
		// shows only if messageStep is 1, so the taunts appear once each and in order.
		if (GetHealth () < 30) {
			SetWeakness((int)CurrentWeakness.Level4);
			if (messageStep == 2)
				IngameChatMessage(3);
		}
		else if (GetHealth () < 70) {
			SetWeakness((int)CurrentWeakness.Level3);
			if (messageStep == 1)
				IngameChatMessage(2);
		}
		else if (GetHealth () < 100) {
			SetWeakness((int)CurrentWeakness.Level1);
			if (messageStep == 0)
				IngameChatMessage(1);
		}
		
		if (GetHealth () - damage <= 0) {
			DestroyEntity ();
		} else {
			DamageEntity (damage);
		}
	}

	public override void DestroyEntity (){
		
		SetIsBeingDamaged ();
		
		StartDeathFlashing ();
		
		if (enemyHitArea != null)
			Destroy (enemyHitArea.gameObject);
		
		SetWeakness ((int)CurrentWeakness.None);
		
		SetDead ();
		
		// Facing left keeps the death offset's sign; otherwise it is negated. The controller is
		// disabled when the resulting point differs from the current position.
		float direction = -1.0f;
		
		if (IsLeft())
			direction = 1.0f;
		
		gameObject.layer = 18;
		deathOffset = transform.position + (deathOffset * direction);
		
		if (deathOffset != transform.position) controller.enabled = false;
		
		AnimateSetInt ("Health", 0);
		GetGameManager().AddToTotalMonstersKilled();
		
		// get hit sound
		GetSoundManager ().PlaySound (GetComponent<AudioSource>(), GetLevelManager().enemyHitSound, SoundVolume.Loud);
		
		// destroyed sound
		GetSoundManager ().PlaySound (GetComponent<AudioSource>(), destroyedSound, SoundVolume.Loud);
		
		// Stops the tick loop and any attack in progress before the death sequence starts.
		StopAllCoroutines();
		
		StartCoroutine (DeathIEnumerator ());
		
	}
	
	/// <summary>
	/// Takes about 3.5 seconds. After 0.5 seconds the HUD returns and 150 coins are added; 2.5
	/// seconds later all UI is hidden, and the renderers switch to a transparent shader and fade
	/// out over 0.5 seconds before the level completes.
	/// </summary>
	IEnumerator DeathIEnumerator (){
		GetGameManager().TurnGameOff();
		GetUIManager ().HideAllUI ();
		yield return new WaitForSeconds(0.5f);
		GetUIManager().hudUI.ShowUI ();
		GetLevelManager().AddCoins(150);
		StopIsBeingDamaged();
		yield return new WaitForSeconds(2.5f);
		GetUIManager ().HideAllUI ();
		Shader transparentShader = Shader.Find ("Transparent/Diffuse");
		for (int i = 0; i < renders.Length; i++) {
			renders[i].material.shader = transparentShader;
			TweenAlpha.Begin(renders[i].gameObject, 0, 1);
			TweenAlpha.Begin(renders[i].gameObject, 0.5f, 0);
		}
		yield return new WaitForSeconds (0.5f);
		GetGameManager().LevelComplete ();
	}
		
	public void IngameChatMessage (int message){
		messageStep = message;
		switch (message) {
		case 1:
			GetUIManager ().coreUI.SetCutsceneMainText (GetCutsceneEntity ().entityName, "You no kill me!", false);
			break;
		case 2:
			GetUIManager ().coreUI.SetCutsceneMainText (GetCutsceneEntity ().entityName, "You strong, Boy!", false);
			break;
		case 3:
			GetUIManager ().coreUI.SetCutsceneMainText (GetCutsceneEntity ().entityName, "Rarrrrrrgh!", false);
			break;
		}
		StartCoroutine (HideChatMessage ());
	}
	
	IEnumerator HideChatMessage (){
		yield return new WaitForSeconds (2f);
		GetUIManager ().coreUI.HideCutsceneChat ();
	}
	
	public override void DeathSequence (){
	}
	
	public override void DamageEffect (){
		// Casting to float avoids integer division; 45 health of 150 gives 0.3.
		GetLevelManager().UpdateCurrentBossHealth((float)GetHealth()/(float)maxHealth);
	}
	
	void EnterNewPhase () {
		currentStep = 0;
		if (position == 1) {
			position = 2;
			stepUntilNextPhase = 1;
			timeToNextAttack = 10;
			timeCheck = true;
			StartCoroutine(EnterArena ());
		}
		else if (position == 2) {
			position = 3;
			stepUntilNextPhase = 1;
			timeCheck = false;
		}
		else if (position == 3){
			timeToNextAttack = 1;
			timeCheck = true;
			stepUntilNextPhase = 5;
			position = 4;
			speed = 0f;
			SetRight ();
		}
		else if (position == 4){
			position = 5;
			timeCheck = false;
			stepUntilNextPhase = 1;
			timeToNextAttack = 10;
			
		}
		else if (position == 5){
			TurnShieldOn (false);
			position = 6;
			timeCheck = true;
			stepUntilNextPhase = 1;
			timeToNextAttack = 10;
			door.LockThisDoor ();
			StartCoroutine(EnterArena ());
		}
		else if (position == 6){
			position = 7;
			stepUntilNextPhase = 1;
			timeCheck = false;
		} else if (position == 7){
			timeToNextAttack = 3;
			timeCheck = true;
			stepUntilNextPhase = 4;
			position = 1;
			speed = 0f;
			SetLeft ();
		}
	}
	
	void LateUpdate (){
		
		if (GetCutsceneEntity () != null && !GetCutsceneEntity ().IsUnFrozen ()) {
			return;
		}
		
		// Each window is one unit wide. In position 3, x between 13 and 14 starts the jump away
		// and x between 19 and 20 enters position 4; position 7 uses 11.5 to 12.5 and 4.5 to 5.5.
		if (position == 3) {
			if(transform.position.x > 13f){
				if(transform.position.x < 14f){
					StartCoroutine (ExitArena (true));
				}
			}
			if(transform.position.x > 19f){
				if(transform.position.x < 20f){
					EnterNewPhase ();
				}
			}
		}
		if (position == 7) {
			if(transform.position.x > 11.5f){
				if(transform.position.x < 12.5f){
					StartCoroutine (ExitArena (false));
				}
			}
			if(transform.position.x > 4.5f){
				if(transform.position.x < 5.5f){
					EnterNewPhase ();
				}
			}
		}
		// The wave counts as cleared only when no enemies are tracked and the player is left of x
		// 16 or above y -17.
		if (position == 5 && enemySpawner != null && enemySpawner.trackedEnemies.Count == 0) {
			Vector3 playerPosition = GetActivePlayer().transform.position;
			if(playerPosition.x < 16f){
				EnterNewPhase();
			}
			else if(playerPosition.y > -17f){
				EnterNewPhase();
			}
		}
	}
	
	/// <summary>
	/// The rock appears 0.2 seconds after the throw animation and is thrown 2.1 seconds later,
	/// bounded at 9 when thrown left and at 18 otherwise.
	/// </summary>
	IEnumerator BarrelThrow (bool left){
		timeToNextAttack = 5;
		AnimateTrigger ("ThrowBarrel");
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), attackSound, SoundVolume.Loud);
		yield return new WaitForSeconds (0.2f);
		
		rock.gameObject.SetActive (true);
		yield return new WaitForSeconds (2f + 0.1f);
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), throwSounds, SoundVolume.Loud);
		
		
		rock.gameObject.SetActive (false);
		Transform newAttack = Instantiate (rockToThrow, rock.position, Quaternion.identity) as Transform;
		newAttack.Rotate (rockToThrow.rotation.eulerAngles);
		newAttack.GetComponent<EnemyAttack>().InitialiseAttack (true);
		if (left) newAttack.GetComponent<EnemyAttack>().SetBoundary (9f);
		else newAttack.GetComponent<EnemyAttack>().SetBoundary (18f);
	}
	
	IEnumerator BarrelDrop () {
		int noOfLines = Random.Range (0,2)+ 1;
		bool left = false;
		if (Random.Range(0,2) == 0) {
			left = true;
		}
		// At Level3 without the Mage, or Level4 without the Druid, a single left line is forced so
		// that it can end in the matching special barrel.
		if (GetCurrentWeakness () == (int)CurrentWeakness.Level3 && GetActivePlayer().activeCharacter != (int)CharacterClass.Mage){
			left = true;
			noOfLines = 1;
		}
		if (GetCurrentWeakness () == (int)CurrentWeakness.Level4 && GetActivePlayer().activeCharacter != (int)CharacterClass.Druid){
			left = true;
			noOfLines = 1;
		}
		timeToNextAttack = noOfLines * 5;
		// Lines alternate sides, and each takes 0.45 seconds to the stomp sound plus 4.05 seconds
		// more.
		for (int j = 0; j < noOfLines; j++) {
			if (left) {
				AnimateTrigger ("Stomp");
				// The left line runs 13 barrels from x 7.5 in steps of +1, ending at 19.5; the
				// right line runs from 20.5 down to 8.5.
				StartCoroutine (DropLineOfBarrels (new Vector3 (7.5f, -5, 0), 13, 1));
				left = false;
			} else {
				AnimateTrigger ("Stomp");
				StartCoroutine (DropLineOfBarrels (new Vector3 (20.5f, -5, 0), 13, -1));
				left = true;
			}
			
			yield return new WaitForSeconds (0.45f);
			GetSoundManager().PlaySound(GetComponent<AudioSource>(), stompSounds, SoundVolume.Loud);
			yield return new WaitForSeconds (2 + 2 + 0.05f); 
		}
	}
	
	/// <summary>
	/// Drops one barrel every 0.2 seconds. The last barrel of a left-to-right line is replaced by
	/// the Mage or Druid barrel when that weakness is active, the player is not that class and
	/// there is no activeBarrel.
	/// </summary>
	IEnumerator DropLineOfBarrels (Vector3 startPoint, int numberOfBarrels, float spacing) {
		for (int i = 0; i < numberOfBarrels; i++) {
			yield return new WaitForSeconds(0.2f);
			if (i == numberOfBarrels - 1)
			{
				if (GetCurrentWeakness () == (int)CurrentWeakness.Level3 && GetActivePlayer().activeCharacter != (int)CharacterClass.Mage && activeBarrel == null && spacing == 1){
					Transform newAttack = Instantiate (mageBarrelAttack.transform, startPoint + new Vector3 (spacing * i, 0, 0), Quaternion.identity) as Transform;
					newAttack.GetComponent<EnemyAttack>().InitialiseAttack (true);
					break;
				} else if (GetCurrentWeakness () == (int)CurrentWeakness.Level4 && GetActivePlayer().activeCharacter != (int)CharacterClass.Druid && activeBarrel == null && spacing == 1){
					Transform newAttack = Instantiate (druidBarrelAttack.transform, startPoint + new Vector3 (spacing * i, 0, 0), Quaternion.identity) as Transform;
					newAttack.GetComponent<EnemyAttack>().InitialiseAttack (true);
					break;
				}
			}
			DropBarrel (startPoint + new Vector3 (spacing*i, 0, 0));
		}
	}
	
	public void DropBarrel (Vector3 newPosition){
		
		Transform newAttack = Instantiate (barrelToDrop.transform, newPosition, Quaternion.identity) as Transform;
		newAttack.GetComponent<EnemyAttack>().InitialiseAttack (true);
	}
	
	public void TurnShieldOn (bool state){
		shield.SetActive(state);
	}
	
	/// <summary>
	/// Spawns an enemy, unlocks the door after 0.5 seconds and raises the shield one second later,
	/// which blocks hits until position 6 lowers it.
	/// </summary>
	IEnumerator OpenDoor () {
		timeToNextAttack = 5;
		
		if (enemySpawner != null)
			enemySpawner.SpawnEnemyWithoutChecks();
		
		AnimateTrigger("Point");
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), chargeSounds, SoundVolume.Loud);
		yield return new WaitForSeconds (0.5f);
		door.UnlockThisDoor ();
		
		yield return new WaitForSeconds (1);
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), shieldSounds, SoundVolume.Loud);
		TurnShieldOn (true);
	}
	
	IEnumerator EnterArena () {
		jump.jumpHeight = 1;
		jump.Jump ();
		yield return new WaitForSeconds (0.2f);
		speed = 5;
		yield return new WaitForSeconds (1);
		speed = 1.5f;
	}
	
	IEnumerator ExitArena (bool turnLeft){
		if (turnLeft)
			SetLeft ();
		else SetRight ();
		jump.jumpHeight = 4;
		jump.Jump ();
		yield return new WaitForSeconds(0.2f);
		speed = 5;
	}
}
