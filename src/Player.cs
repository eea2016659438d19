/*
 * Drives a Unity player avatar that swaps between several character objects sharing one
 * CharacterController, health pool and facing state. Each frame Update checks ground contact in
 * UpdateGravity, then moves the controller in UpdateMovement using fall acceleration, horizontal
 * speed from the active character and a per-frame slice of a parabolic jump curve, while
 * LateUpdate moves a camera root clamped to the level bounds. Input reaches JumpNow, Attack and
 * Special through HandleInput. Timed coroutines drive the jump debounce, attack cooldown, brief
 * actions, death and a repeating special-button check. InitalizePlayer must run first because it
 * fetches the controller that almost every other method uses.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]

public class Player : GameEntity
{
	/// <summary>
	/// Scales both the downward fall speed in UpdateMovement and how fast the jump curve in
	/// GetJumpHeight reaches its peak.
	/// </summary>
	public float gravity;

	// Reference to the character controller
	protected CharacterController controller;

	// Character states
	protected bool isJumping;
	protected bool left;
	protected bool isFalling;
	protected bool isAttacking;
	protected bool isMoving;

	// Has the player just jumped - debounce
	protected bool justJumped;

	/// <summary>
	/// Curve value from the previous frame, so GetJumpHeight can return only the change since then.
	/// Jump and DoubleJump reset it to 0 together with currentJumpTime.
	/// </summary>
	protected float lastRawJump;
	protected float currentJumpTime;

	public bool isActing;
	protected bool canJump = true;
	protected bool canDoubleJump = true;

	public PlayerCharacter[] characters;
	public int activeCharacter = 1;
	
	public bool zoomedOut;
	
	private bool rogueMode;
	
	public BarrelDropOffPoint activeBarrelDropOffPoint = null;
	
	public AudioClip[] jumpSound;
    public AudioClip[] hitSound;
    public AudioClip[] pullLeverSound;
    public AudioClip[] openChestSound;
    /// <summary>
    /// Seconds spent touching blockMask geometry while not moving and not attacking. Any other case
    /// resets it to 0.
    /// </summary>
    public float stoodStill = 0.0f;
    public float inAir = 0.0f;
    /// <summary>
    /// Grows only while falling and not jumping, so a fall speeds up the longer it lasts.
    /// </summary>
    private float fallTime;
    
    public HUDText playerHudText;

    public Transform hudTextHolder;
	
	private Transform cameraRoot;
	
	protected bool initialized;
	
	public void TransformToImp()
	{
		// The StartAction/StopAction pair runs on GetActivePlayer(), which locks that player's
		// input for 0.5 seconds.
		StartCoroutine(ImpIEnumerator());
	}
	
	private IEnumerator ImpIEnumerator()
	{
		GetActivePlayer().StartAction();

        yield return new WaitForSeconds(0.5f);

		GetActivePlayer().StopAction();
	}

	public void StartAction()
	{
		SetMoving(false);
		// While isActing is true, HandleInput and Attack do nothing and UpdateMovement applies
		// only a constant downward move.
		isActing = true;
		
		// Because it's no longer moving, force a UI update
		GetUIManager().coreUI.UpdatePanel();
	}

    public void ToggleController(bool state)
    {
        controller.gameObject.SetActive(state);
    }
	
	public void StopAction()
	{
		isActing = false;
		
		// Because it's no longer moving, force a UI update
		GetUIManager().coreUI.UpdatePanel();
	}

	public bool IsActing()
	{
		return isActing;
	}

	public bool IsCarryingBarrel()
	{
		return (GetActiveCharacter().IsCarryingBarrel());
	}

	public void SetRogueMode(bool state)
	{
		rogueMode = state;
	}
	
	public bool IsInRogueMode()
	{
		return rogueMode;
	}

	public void SetControllerNormal()
	{
		controller.radius = (0.3f);
		// Keeps x and y of the center and only resets the z offset that SetControllerForBarrel
		// adds.
		controller.center = new Vector3(controller.center.x, controller.center.y, 0.0f);
	}
	
	public void SetControllerForBarrel()
	{
		controller.radius = (0.7f);
		controller.center = new Vector3(controller.center.x, controller.center.y, 0.4f);
	}

	// Is the local player currently grounded
	public bool IsGrounded()
	{

		// A player that is neither falling nor jumping counts as grounded even if the controller
		// has not reported ground contact.
		if(!isFalling && !isJumping)
			return true;
		
		if(controller.isGrounded)
			return true;

		return false;
	}
		
	// Is the local player currently attacking
	public bool IsAttacking()
	{
		return isAttacking;
	}

	public void SetLeft()
	{
		// Facing is locked while the character overrides movement or an attack is running, so the
		// attack's flip cannot change halfway through.
		if(!GetActiveCharacter().OverrideCharacterMovement() && !IsAttacking())
			left = true;
	}
		
	// Is the player facing left
	public bool IsLeft()
	{
		return left;
	}

	public void SetRight()
	{
		if(!GetActiveCharacter().OverrideCharacterMovement() && !IsAttacking())
			left = false;
	}
	
	// Is the player facing right
	public bool IsRight()
	{
		if(left)
			return false;
		
		return true;
	}
	
	// Quickly changes the left/right
	public void ChangeDirection()
	{
		if(IsLeft())
			SetRight();
		else
			SetLeft();
	}

	public override void HealthUpdated()
	{
		GetUIManager().coreUI.UpdateHealth();
	}
	
	public override void ChangeColorOriginal()
	{
		GetActiveCharacter().characterRenderer.material.color = GetGameManager().GetNormalColor();
	}
	
	public override void ChangeColorDamaged()
	{
		GetActiveCharacter().characterRenderer.material.color = GetGameManager().GetDamagedColor();
	}
	
	public void ChangeCharacter(int characterIndex)
	{
		// The old character's teardown must happen before activeCharacter changes, because
		// GetActiveCharacter reads that index.
		if(GetActiveCharacter().GetComponent<Thief>() != null)
		{
			GetActiveCharacter().GetComponent<Thief>().TurnOffRogueMode();
		}
		
		if(GetActiveCharacter().GetComponent<Warrior>() != null)
		{
			GetActiveCharacter().GetComponent<Warrior>().UnAttachBarrel();
		}

		SetControllerNormal();

		activeCharacter = characterIndex;
		
		// Every character object is turned off first, so at most one stays active. characterIndex must
		// be a valid index into characters.
		for(int cnt = 0; cnt < characters.Length; cnt++)
			characters[cnt].gameObject.SetActive(false);
			
		characters[activeCharacter].gameObject.SetActive(true);
			
		// Check to see if it's too much health for the new character
		if(GetHealth() > GetActiveCharacter().GetMaxHealth())
			SetHealth(GetActiveCharacter().GetMaxHealth());
		else
			SetHealth(GetHealth());
		
		GetActiveCharacter().ShowWeapon(false);
		
		GetActiveAnimator().SetInteger("Class", GetActiveCharacter().GetCharacterClass());
		GetActiveAnimator().SetTrigger("Victory");
		
		// The Impling gets a controller half as tall, with its center moved down to match.
		if(activeCharacter == (int)CharacterClass.Impling)
		{
			controller.height = (0.7f);
			controller.center = new Vector3(0.0f, 0.35f, 0.0f);
		}
		else
		{
			controller.height = (1.5f);
			controller.center = new Vector3(0.0f, 0.75f, 0.0f);
		}
		
		if(GetGameManager().IsGameActive())
			GetUIManager().coreUI.UpdatePanel();
		
		ChangeColorOriginal();
	}

	// Returns the active character
	public PlayerCharacter GetActiveCharacter()
	{
		return characters[activeCharacter];
	}
	
	public PlayerCharacter GetSpecificCharacter(CharacterClass characterToCheck)
	{
		for(int cnt = 0; cnt < characters.Length; cnt++)
			if(characterToCheck == characters[cnt].characterClass)
				return characters[cnt];
				
		return null;
	}

	public Animator GetActiveAnimator()
	{
		return characters[activeCharacter].GetCharacterAnimator();
	}

	public override void DamageEntity(int newDamage)
	{
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), hitSound, SoundVolume.Loud);
		
		SetHealth(GetHealth() - newDamage);
		DamagedSpecific();

		StartDamageCoolDown();
	}
	
	private void DamagedSpecific()
	{
		GetActiveCharacter().CharacterSpecificDamage();
	}
	
	public override void AddHealth(int amount)
	{
		// Clamps at the active character's maximum. With health 3, amount 2 and max 4, the result
		// is 4, not 5.
		if(health + amount > GetActiveCharacter().GetMaxHealth())
		{
			SetHealth(GetActiveCharacter().GetMaxHealth());
			return;
		}

		SetHealth(health + amount);
	}

	public override void DestroyEntity()
	{
		// Runs before the survival roll, so the character reaction happens even when death is
		// avoided.
		DamagedSpecific();

		// Random.Range with integer bounds excludes 10, which gives a 1 in 10 chance.
		// DamageEntity(0) then plays the hit sound and starts invincibility without any loss of
		// health.
		if(GetGameManager().IsShopObjectEffectActive(ObjectEffect.ChanceOfSurvivalOnDeath) && UnityEngine.Random.Range(0, 10) == 0)
		{
			DamageEntity(0);
			return;
		}
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), hitSound, SoundVolume.Loud);
		
		SetHealth(0);
		
		GetActiveAnimator().SetInteger("Health", 0);
		
		// Game over comes one second later through RestartIEnumerator, which leaves time for the
		// death animation and sound.
		GetGameManager().TurnGameOff();
		
		StartDamageCoolDown();

		StartCoroutine(RestartIEnumerator());
	}

	private IEnumerator RestartIEnumerator()
	{
		yield return new WaitForSeconds(1.0f);
		GetGameManager().GameOver();
	}

	public void ShouldShowSpecialButton()
	{
		bool isShowing = false;
		string specialText = string.Empty;
		
		if(GetActiveCharacter().ShouldShowSpecialButton())
		{
			isShowing = true;
			specialText = GetActiveCharacter().GetSpecialText();
		}
		else
			specialText = "None";
		
		GetGameManager().ShouldShowSpecialButton(isShowing, specialText);
	}
	
	private IEnumerator CharacterSpecificCheckIEnumerator()
	{
		yield return new WaitForSeconds(0.1f);
		
		ShouldShowSpecialButton();
		
		// Each run schedules the next one, so the special-button check repeats every 0.1 seconds.
		// The initialized guard in InitalizePlayer keeps this to a single chain.
		StartCoroutine(CharacterSpecificCheckIEnumerator());
	}
	
	private void Start()
	{
		InitalizePlayer();
	}
	
	public void InitalizePlayer()
	{
		// Start calls this, and other code may call it too. The flag makes later calls do nothing.
		if(initialized)
			return;
		
		initialized = true;
		
		GetGameManager().activePlayer = this;
		
		// Get a reference to the character controller
		controller = gameObject.GetComponent<CharacterController>();
		
		InitializeCamera();

		// Clear for the next level
		ChangeCharacter((int)CharacterClass.Hero);
		
		StartCoroutine(CharacterSpecificCheckIEnumerator());
		
		// ChangeCharacter only lowers health to the maximum, so a fresh start fills it here.
		SetHealth(GetActiveCharacter().GetMaxHealth());
		
		playerHudText = GetHudTextManager().AddGemText(hudTextHolder).GetComponent<HUDText>();
		
		
		SetRight();
		
		controller.transform.forward = rightDirection;
	}
	
	private void InitializeCamera()
	{
		cameraRoot = GetGameManager().cameraController.GetCameraRoot();
	}
	
	
	private void LateUpdate()
	{
		UpdateCamera();
	}
	
	void UpdateCamera()
	{
		// Boss level specifics
		if(GetLevelManager().GetActiveLevel().IsBossLevel())
		{
			// Boss levels use a fixed camera position that depends only on tablet or non-tablet,
			// not on the player.
			if(IsTablet())
				cameraRoot.position = new Vector3(12.5f, -18.0f, 2.5f);
			else
				cameraRoot.position = new Vector3(12.5f, -18.0f, 2.8f);
			
			return;
		}
		
		// Pause the camera during attack sequences
		if(GetLevelManager().IsCutsceneOn())
		{
			return;
		}
		
		Vector3 newCameraPosition = AdjustCameraWithBoundary();
			
		if(GetGameManager().IsGameActive())
		{
			// While play is active the camera eases over 0.25 seconds. Otherwise it snaps, so it
			// is already placed when play begins.
			TweenPosition.Begin(cameraRoot.gameObject, 0.25f, newCameraPosition);
		}
		else
		{
			cameraRoot.position = newCameraPosition;
		}
	}
	
	public Vector3 AdjustCameraWithBoundary()
	{	
		int rows = GetActiveLevel().GetRows();
		int cols = GetActiveLevel().GetColumns();
					
		// Store a new camera position based on the player position
		float minY = ((rows * -1) + 5);
		// With 30 rows, y is kept in [-25, -6] (on a tablet [-25.2, -6]).
		float maxY = -6.0f;
		
		
		float maxX = cols - 9;
		float minX = 9;
		
		if(IsTablet())
		{
			minY = ((rows * -1) + 4.8f);
			maxY = -6.0f;
			
			
			maxX = cols - 8;
			minX = 8;
		}
		// Change for tablet
			
		Vector3 adjustedPosition = transform.position;
		
		// Make sure we're not adjusting for jumping, always stick to the bottom of a block
		if(canJump == false)
			adjustedPosition = transform.position + new Vector3(0.0f, -0.25f, 0.0f);
			
		// Both checks start from transform.position, so after a double jump the -1.0 offset
		// replaces the -0.25 offset instead of adding to it.
		if(canDoubleJump == false)
			adjustedPosition = transform.position + new Vector3(0.0f, -1.0f, 0.0f);
		
		// Moves the camera 5 units further along z, and this offset is kept after clamping.
		if(zoomedOut == true)
			adjustedPosition += new Vector3(0.0f, 0.0f, 5.0f);
		
		// Offset Y and X bounds for better scroll	
		if(adjustedPosition.y < (minY))
			adjustedPosition = new Vector3(adjustedPosition.x, minY, adjustedPosition.z);
		
		if(adjustedPosition.y > (maxY))
			adjustedPosition = new Vector3(adjustedPosition.x, maxY, adjustedPosition.z);
			
		
		// x is clamped into [9, cols - 9]. On a level narrower than 18 columns the second check
		// wins and x stays at 9.
		if(adjustedPosition.x > (maxX))
			adjustedPosition = new Vector3(maxX, adjustedPosition.y, adjustedPosition.z);
		
		if(adjustedPosition.x < (minX))
			adjustedPosition = new Vector3(minX, adjustedPosition.y, adjustedPosition.z);
		
		return adjustedPosition;
	}

	public void Update()
	{
		// If the game isn't active, 
		if(!GetGameManager().IsGameActive())
		{
			// Player should not be moving
			SetMoving(false);
			
			// This path skips UpdateGravity, so the jump and fall flags stay frozen until play
			// resumes.
			GetActiveAnimator().SetFloat("MoveSpeed", 0.0f);
			
			// Update movement will still cause gravity to work
			UpdateMovement(Time.deltaTime);
			return;
		}
		else
			GetActiveCharacter().CharacterSpecificUpdateCheck();
			
		// Update gravity
		UpdateGravity();
		
		if(GetLevelManager().IsCutsceneOn())
		{
			SetMoving(false);
			
			GetActiveAnimator().SetFloat("MoveSpeed", 0.0f);
			
			// Update movement will still cause gravity to work
			UpdateMovement(Time.deltaTime);
			return;
		}
		
		// Update the movement
		UpdateMovement(Time.deltaTime);
		
		// Check for running
		if(!IsMoving())
		{	
			// The move speed is left unchanged while jumping, so the jump animation is not
			// replaced by run or idle.
			if(!isJumping)
				GetActiveAnimator().SetFloat("MoveSpeed", 0.0f);
		}
		else
		{			
			if(!isJumping)
				GetActiveAnimator().SetFloat("MoveSpeed", 1.0f);
		}
		
		// Checks only physics layer 10, in a 0.2 radius sphere 0.3 above the player's position.
		int layerMask = (1 << 10);
		
		Collider[] hitColliders = Physics.OverlapSphere(transform.position + new Vector3(0.0f, 0.3f, 0.0f), 0.2f, layerMask);

		if(hitColliders.Length > 0)
		{
			GetLevelManager().ShowHiddenPassages();
		}
		else
		{
			GetLevelManager().HideHiddenPassages();
		}
	}

	public void CheckAroundThePlayer()
	{
		// Every PickUp whose collider touches a 0.6 radius sphere around the player's middle is
		// collected, possibly several in one call.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position + new Vector3(0.0f, 0.75f, 0.0f), 0.6f);
		
		for(int cnt = 0; cnt < hitColliders.Length; cnt++)
		{
			if(hitColliders[cnt].GetComponent<PickUp>() != null)
			{
				hitColliders[cnt].GetComponent<PickUp>().OnCollide(GetActivePlayer().gameObject);
			}
		}
	}

	public bool JustJumped()
	{
		return justJumped;
	}
	
	private void UpdateGravity()
	{
		// Only jump if we are supposed to
		if((controller.collisionFlags & CollisionFlags.CollidedBelow) != 0)
		{
			// Only allow jumping if we are standing on something
			if(!justJumped)
			{
				// justJumped is still true for 0.2 seconds after a jump, and the controller may
				// still report ground contact from before takeoff. Without this check that contact
				// would cancel the new jump at once.
				canJump = true;
				canDoubleJump = true;
				isFalling = false;
				isJumping = false;
			}
		}
		else
		{
			if(!isJumping)
				isFalling = true;
		}
		
		// Stop jumping if we're hitting the top of something (fixes some glitches with the ceilings
		if((controller.collisionFlags & CollisionFlags.Above) != 0)
		{
			// Hitting a ceiling ends the jump curve early and switches to falling with fallTime
			// starting from 0.
			isJumping = false;
			isFalling = true;
		}
	}

	public void SetMoving(bool state)
	{
		isMoving = state;
	}

	public bool IsMoving()
	{
		return isMoving;
	}
	
	public virtual void HandleInput(float deltaTime)
	{	
		// Don't do anything
		if(IsActing())
			return;

		if(GetGameManager().UseKeyBoard())
		{
			// Only the sign of the axis matters. Speed comes from the character, not from how far
			// the stick or key is pressed.
			if(Input.GetAxis("Horizontal") > 0)
			{
				GetActiveCharacter().CharacterNavigationButton(true);
				
				SetRight();
				SetMoving(true);
			}
			else if(Input.GetAxis("Horizontal") < 0)
			{
				GetActiveCharacter().CharacterNavigationButton(true);
				
				SetLeft();
				SetMoving(true);
			}
			else
			{
				SetMoving(false);
			}
			
			
			// GetButtonDown fires once per press, so holding Jump never chains a ground jump into
			// a double jump.
			if(Input.GetButtonDown("Jump"))
			{
				GetActiveCharacter().CharacterNavigationButton(false);
				JumpNow();
			}
		
			if(Input.GetButtonDown("Attack"))
			{
				GetActiveCharacter().CharacterNavigationButton(false);
				Attack();
			}
			
			if(Input.GetButtonDown("Special"))
			{
				Special();
			}
		}
	}

	public void JumpNow()
	{
		// A ground jump is tried first. The double jump is used only after canJump has been
		// cleared, and only once the 0.2 second debounce has ended.
		if(CanJump())
			Jump();
		else if(CanDoubleJump())
			DoubleJump();
	}
	
	private void UpdateMovement(float deltaTime)
	{
		Vector3 moveDirection = Vector3.zero;
		
		// During a doorway pass through, the input is disabled manually
		if(IsActing())
		{
			// Don't allow action during Cutscene
			if(!GetLevelManager().IsCutsceneOn())
			{
				// Uses plain gravity without the fallTime growth, so an acting player sinks at a
				// steady rate.
				controller.Move(new Vector3(0.0f, gravity * -1, 0.0f) * Time.deltaTime);
			
				// Every Move is followed by resetting z to 0, which keeps the player on the 2D
				// plane.
				transform.position = new Vector3(transform.position.x, transform.position.y, 0.0f);
			}
			
			return;
		}
		
		if(GetActiveCharacter().OverrideCharacterMovement())
		{
			if(!GetLevelManager().IsCutsceneOn())
			{
				stoodStill = 0.0f;
				controller.Move(GetActiveCharacter().GetMovementOverride() * Time.deltaTime);
				transform.position = new Vector3(transform.position.x, transform.position.y, 0.0f);
				
				return;
			}
			
			// During a cutscene an overriding character does not move. Its damage reaction runs
			// instead.
			GetActiveCharacter().CharacterSpecificDamage();
			return;
		}

		Collider[] hitColliders = Physics.OverlapSphere(transform.position + new Vector3(0.0f, 0.0f, 0.0f), 0.2f, blockMask);

		// Only add a speed bonus if we're standing still on a platform
		if(hitColliders.Length > 0)
		{
			// Only increment the counter of we're standing still
			if(!IsMoving())
			{
				// You can stand still if you're attacking, but don't include that time
				if(!IsAttacking())
					stoodStill += Time.deltaTime;
				else
					stoodStill = 0.0f;
			}
			else
				stoodStill = 0.0f;
		}
		else
			stoodStill = 0.0f;

		if(isFalling && !isJumping) {
			fallTime += Time.deltaTime;
			// With gravity 10 and fallTime 0.5, this gives a downward speed of 15 units per second
			// before the deltaTime scaling below.
			moveDirection.y -= (1.0f + fallTime) * gravity;
		} else {
			fallTime = 0.0f;
		}

		// If the player is moving
		if(IsMoving())
		{
			if(IsLeft() && !IsAttacking())
			{
				// Facing left moves along +x and facing right along -x, which matches
				// leftDirection and rightDirection.
				moveDirection.x += GetActiveCharacter().ModifySpeed();
				
				controller.transform.forward = leftDirection;
			}
			
			if(IsRight() && !IsAttacking())
			{
				moveDirection.x -= GetActiveCharacter().ModifySpeed();
				
				controller.transform.forward = rightDirection;
			}
		}
		
		// Jump height is added after this scaling because GetJumpHeight already returns a
		// per-frame distance.
		moveDirection *= deltaTime;

		if(isFalling)
			inAir += Time.deltaTime;
		else if(isJumping)
			inAir += Time.deltaTime;
		else
			inAir = 0.0f;
		
		// Move in the air
		if(isJumping)
		{
			moveDirection.y += GetJumpHeight(deltaTime);
		}

		controller.Move(moveDirection);
		
		transform.position = new Vector3(transform.position.x, transform.position.y, 0.0f);
	}

	public void Special()
	{
		GetActiveCharacter().CharacterSpecial();
	}
	
	public void Attack()
	{
		if(IsActing())
			return;
	
		// Only one attack coroutine runs at a time. isAttacking stays true for the character's
		// whole cooldown.
		if(isAttacking)
			return;
		
		if(IsCarryingBarrel())
			return;
			
		// If the character does not have an attack
		if(GetActiveCharacter().GetAttack() == null)
			return;
			
		StartCoroutine(AttackIEnumerator());
	}
	
	private IEnumerator AttackIEnumerator()
	{
		isAttacking = true;
		
		GetActiveCharacter().CharacterSpecificAttack();
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), GetActiveCharacter().attackSounds, SoundVolume.Loud);
		
		GetActiveAnimator().SetTrigger("Attack");
		GetActiveAnimator().SetBool("IsAttacking", true);
		
		GetActiveCharacter().ShowWeapon(true);
		
		Vector3 offset = GetActiveCharacter().GetAttackOffset();
		
		// Attack offsets are written for facing left, so facing right mirrors the x component.
		if(IsRight())
			offset = new Vector3(offset.x * -1.0f, offset.y, offset.z);
		
		Transform newAttack = (Transform) Instantiate(GetActiveCharacter().GetAttack(), transform.position + offset, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - 90.0f, transform.eulerAngles.z));
		// The attack prefab must carry a PlayerAttack component. The player and damage are passed
		// in right after it is spawned.
		newAttack.GetComponent<PlayerAttack>().InitialiseAttack(this, GetActiveCharacter().GetDamage());
		
		yield return new WaitForSeconds(GetActiveCharacter().GetAttackCoolDownTime());

		GetActiveCharacter().ShowWeapon(false);
		
		GetActiveAnimator().SetBool("IsAttacking", false);
		
		isAttacking = false;
	}

	// Can the player jump
	public bool CanJump()
	{
		// Debounce Jump
		if(canJump)
		{
			// Both jump checks return false during the 0.2 second debounce after any jump.
			if(justJumped)
				return false;
			
			return true;
		}
		else
			return false;
	}
	
	// Can the player double jump
	public bool CanDoubleJump()
	{
		// Debounce Jump
		if(canDoubleJump)
		{
			if(justJumped)
				return false;
			
			return true;
		}
		else
			return false;
	}
	
	public void Jump()
	{
		// Clears only the ground jump. canDoubleJump stays true, so one more jump is possible in
		// the air.
		canJump = false;
		
		currentJumpTime = 0.0f;
		
		isJumping = true;
		
		if(!IsCarryingBarrel())
			GetActiveAnimator().SetTrigger("Jump");
		
		lastRawJump = 0.0f;
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), jumpSound, SoundVolume.Soft);
		
		StartCoroutine(JustJumpedIEnumerator());
	}
	
	public void CannotJump()
	{
		// Prevents a ground jump until UpdateGravity sees the player land again.
		canJump = false;
	}
	
	private IEnumerator JustJumpedIEnumerator()
	{
		justJumped = true;
		
		yield return new WaitForSeconds(0.2f);
		
		justJumped = false;
	}
	
	public override float GetDamageCoolDown()
	{
		float durationOfCoolDown = damageCoolDown;
		
		// The shop effect value is added as extra seconds of invincibility on top of the base
		// cooldown.
		durationOfCoolDown += GetGameManager().GetShopObjectEffectValue(ObjectEffect.LongerInvincibility);
		
		return durationOfCoolDown;
	}

	public void DoubleJump()
	{
		canDoubleJump = false;
		
		currentJumpTime = 0.0f;
		
		isJumping = true;
		
		if(!IsCarryingBarrel())
			GetActiveAnimator().SetTrigger("Jump");
		
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), jumpSound, SoundVolume.Soft);
		
		lastRawJump = 0.0f;
		
		StartCoroutine(JustJumpedIEnumerator());
	}

	private float GetJumpHeight(float deltaTime)
	{
		currentJumpTime += deltaTime;

		// The curve is H - (t * 0.45 * gravity - sqrt(H))², which starts at 0 and peaks at H when
		// t = sqrt(H) / (0.45 * gravity). With H = 4 and gravity = 10 the peak comes at about 0.44
		// seconds, and the value at t = 0.1 is 1.5975.
		float raw = -Mathf.Pow((currentJumpTime * ((0.45f) * gravity)) - Mathf.Sqrt((GetActiveCharacter().GetJumpHeight())), 2.0f) + (GetActiveCharacter().GetJumpHeight());
		// Returns only the change since the last frame. After the peak this is negative, which
		// brings the player down while isFalling is suppressed.
		float corrected = raw - lastRawJump;
		
		lastRawJump = raw;

		return corrected;
	}

	/// <summary>
	/// Facing left means looking along +x. This matches the signs of the horizontal moves in
	/// UpdateMovement.
	/// </summary>
	protected static Vector3 leftDirection = new Vector3(1.0f, 0.0f, 0.0f);
	protected static Vector3 rightDirection = new Vector3(-1.0f, 0.0f, 0.0f);
}
