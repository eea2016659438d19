using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
public class Enemy : GameEntity
{
	private const float gravity = 9.5f;
	public Vector3 deathOffset;
	public bool shutDownWhenFarFromPlayer = true;
	private Vector3 targetOffset;
	public Vector3 forwardOffset;
	public Vector3 backwardsOffset;
	private Vector3 initialOffset;
	public bool faceWhenHit;

	public bool facePlayer;
	public float facePlayerSpeed = 0.2f;
	public bool facePlayerImmediate;

	public PatrolType patrol;
	public MovementType movement;
	public DropType drop;
	public InitialFacing initialFacing;
	public WhenCantMove cantMove;
	public float speed;
	public float distanceInFront = 0.2f;
	public EnemyData enemyData;

	//attack info
	public bool hasAnAttack = true;
	public bool turnToAttackEnemy;
	public float attackRange;
	public float attackTimeBeforeAttack = 0.5f;
	public float attackTimeAfterAttack = 0.5f;
	public Vector3 attackOffset = new Vector3(0.5f, 0f, 0f);
	public EnemyAttack enemyAttack;
	public bool attackInALine = true;
	public bool onlyAttackInFront = true;

	//special functionality scripts
	public bool exploder;

	//other stuff
	public Animator animator;
	private bool left;
	private bool isMoving = true;
	private bool isFalling = false;
	public bool canClimb = true;

	private bool isClimbing = false;
	private bool isAttacking = false;
	public float spawnTime;
	public bool blockFromFront;
//bound
	public bool bound;
	public float positiveBoundary;
	public float negativeBoundary;

	public UnlockDoor unlockDoor;

	private float currentPositiveBoundary;
	private float currentNegativeBoundary;

	private CutsceneEntity cutsceneEntity;

	[HideInInspector]
	public int maxHealth;
	public bool dropsLoot = true;
	public Loot lootOverride;
	public int lootModifier;

	private bool init = false;

	public EnemyHitArea enemyHitArea;

	public CurrentWeakness weakness;
	public Weakness[] weaknesses;
	private int currentWeakness;

	private bool forward = true;

	/// <summary>
	/// The names are reversed on purpose: facing "left" means +X. Every left/right branch in this
	/// class relies on this mapping.
	/// </summary>
	protected static Vector3 leftDirection = new Vector3(1f, 0f, 0f);
	protected static Vector3 rightDirection = new Vector3(-1f, 0f, 0f);

	public bool spawned;
	public bool countTowardsKillCount = true;

	public AudioClip[] attackSound;
	public AudioClip[] damagedSound;
	public AudioClip[] destroyedSound;

	[HideInInspector]
	public EnemyJump jump;
	private EnemyCharge charge;

	[HideInInspector]
	public CharacterController controller;
	bool withInRangeOfPlayer;

	void Awake ()
	{
		InitialiseEntity();
		GetEnemyComponents();
		SetInitialFacing();
		SetBoundary();

		// The controller centre at Awake is the rest offset. forwardOffset and backwardsOffset are
		// added to it while moving, and the centre eases toward the result each frame.
		initialOffset = controller.center;

		targetOffset = initialOffset;

		maxHealth = GetHealth();
		SetWeakness((int) weakness);
	}

	void Start ()
	{
		// Spawned enemies wait for SpawnEnemy to finish its delays before their coroutines and hit
		// area begin. Until then init is false and Update skips movement.
		if(!spawned)
		{
			InitialiseEnemy();
		}
	}	

	public void SpawnEnemy()
	{
		AnimateTrigger("Spawn");

		StartCoroutine(SpawnEnemyIEnumerator());
	}

	IEnumerator SpawnEnemyIEnumerator()
	{
		for(int i = 0; i < renders.Length; i++)
		{
			renders[i].gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.2f);

		for(int i = 0; i < renders.Length; i++)
		{
			renders[i].gameObject.SetActive(true);
		}

		yield return new WaitForSeconds(spawnTime);

		InitialiseEnemy();
	}

	public void InitialiseEnemy()
	{
		StartCoroutine(MoveIEnumerator());
		StartCoroutine(CheckDistanceIEnumerator());

		InitializePatrol();

		init = true;

		if(!exploder)
		{
			// The hit area is a separate object instantiated from a template on the level manager,
			// so it has to be destroyed by hand on death. Exploders get none.
			Transform hitArea = (Transform) Instantiate(GetLevelManager().enemyHitArea.transform, transform.position, Quaternion.identity);
			enemyHitArea = hitArea.GetComponent<EnemyHitArea>();
			enemyHitArea.SetUpEnemyHitArea(this);
		}

		
	}

	/// <summary>
	/// The randomised first delay spreads enemies' checks over different frames. The loop then
	/// re-tests every 0.2 s by starting a new copy of itself, and only StopAllCoroutines on death
	/// ends it. The cutoff is 20 units of straight-line distance.
	/// </summary>
	IEnumerator CheckDistanceIEnumerator()
	{
		yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));

		if((GetActivePlayer().transform.position - transform.position).magnitude < 20)
		{
			withInRangeOfPlayer = true;
		}
		else
		{
			withInRangeOfPlayer = false;
		}

		yield return new WaitForSeconds(0.2f);
		StartCoroutine(CheckDistanceIEnumerator());
	}

	public int GetCurrentWeakness()
	{
		return currentWeakness;
	}

	/// <summary>
	/// This shows the matching icon on every non-null weakness slot. It does not check that the
	/// index is in range.
	/// </summary>
	public void SetWeakness(int newWeakness)
	{
		for(int i = 0; i < weaknesses.Length; i++)
		{
			if(weaknesses[i] != null)
			{
				weaknesses[i].ShowIcon(newWeakness);
			}
		}

		currentWeakness = newWeakness;
	}

	void Update ()
	{
		//if no longer withinr ange of the player
		if(!WithinRangeOfPlayer())
		{
			return;//no need to do anything. The next check coroutine will enable update when within range
		}

		if(IsDead())
		{
			//add correction to location. Example poorly placed walls or gaps
			transform.position = new Vector3(ChangeOffsetValue(transform.position.x, deathOffset.x),
			                                 ChangeOffsetValue(transform.position.y, deathOffset.y),
			                                 ChangeOffsetValue(transform.position.z, deathOffset.z));
			isFalling = true;
			UpdateMovement();
			return;
		}

		// The cutscene check comes after the death handling, so a frozen enemy that dies still
		// settles.
		if(IsCutsceneFrozen())
		{
			return;
		}

		if(!init)
		{
			return;
		}
		//to animate walking
		float moveSpeed = controller.velocity.magnitude;

		// The threshold filters out tiny controller jitter. The sign of the value tells the
		// animator to play walking forward or backing away.
		if(moveSpeed < 0.02f)
		{
			AnimateSetFloat("MoveSpeed", 0f);
		}

		else if(forward)
		{
			AnimateSetFloat("MoveSpeed", 0.3f);
		}

		else
		{
			AnimateSetFloat("MoveSpeed", -0.3f);
		}

		//checks if an enemy can jump aways
		if(CanJump() && jump.CanJump() && jump.AutomaticallyJump())
		{
			Jump();
		}

		if(CanCharge())
		{
			Charge();

			charge.UpdateChargeTime();
		}

		//reset gravity only if the enemny is on a surface they can walk on
		if(!isClimbing)
		{
			UpdateGravity();
		}

		//main code for movement
		UpdateMovement();

		UpdateControllerOffset();
	}

	void UpdateControllerOffset()
	{
		controller.center = new Vector3(ChangeOffsetValue(controller.center.x, targetOffset.x),
		                                ChangeOffsetValue(controller.center.y, targetOffset.y),
		                                ChangeOffsetValue(controller.center.z, targetOffset.z));
	}

	/// <summary>
	/// Moves currentValue toward targetValue at 2 units per second without passing it. Example:
	/// current 0, target 0.1, deltaTime 0.1 gives 0.2, which is clamped to 0.1. If the values are
	/// already equal the else branch subtracts and then clamps back up, so the value stays put.
	/// </summary>
	float ChangeOffsetValue(float currentValue, float targetValue)
	{
		float offsetSpeed = 2f;

		if(currentValue < targetValue)
		{
			currentValue += offsetSpeed * Time.deltaTime;

			if(currentValue > targetValue)
			{
				currentValue = targetValue;
			}
		}
		else
		{
			currentValue -= offsetSpeed * Time.deltaTime;

			if(currentValue < targetValue)
			{
				currentValue = targetValue;
			}
		}

		return currentValue;

	}

	void UpdateGravity()
	{
		if(movement != MovementType.Fly)
		{
			if((controller.collisionFlags & CollisionFlags.CollidedBelow) != 0)
			{
				// Landing re-arms a jump that has been used. This runs only while not climbing,
				// because Update skips UpdateGravity during a climb.
				if(CanJump() && !jump.CanJump())
				{
					jump.ResetJump();
				}
				
				isFalling = false;
				isClimbing = false;
			}
			else if(!isClimbing)
			{
				isFalling = true;
			}
		}
	}

	public float GetSpeed()
	{
		//in case of speed altering from different methods
		float trueSpeed = speed;

		if(CanCharge())
		{
			trueSpeed += charge.GetExtraSpeed();
		}

		return trueSpeed;
	}

	void UpdateMovement()
	{
		Vector3 moveDir = Vector3.zero;

		bool isJumping = false;

		if(!IsDead())
		{
			//no other force is jumping
			if(CanJump() && jump.IsJumping())
			{
				isJumping = true;
			}
		}

		//if enemy is falling add gravity
		if(isFalling && !isClimbing && !isJumping)
		{
			moveDir.y -= gravity;

		}
		//move forward
		if(!IsDead())
		{
			if(!IsAttacking())
			{
				if(IsMoving())
				{
					if(forward)
					{
						if(IsLeft())
						{
							moveDir.x += GetSpeed();
						}
						else
						{ //right
							moveDir.x -= GetSpeed();
						}
					}
					else
					{
						if(IsLeft())
						{
							moveDir.x -= GetSpeed();
						}
						else
						{
							moveDir.x += GetSpeed();
						}
					}
				}

				// Facing follows left or right even while idle, but it is not updated during an
				// attack. That keeps the attack's chosen direction.
				if(IsLeft())
				{
					controller.transform.forward = leftDirection;
				}
				
				else
				{ //right
					controller.transform.forward = rightDirection;
				}
			}

			//will climb as fast as dog walks
			if(isClimbing && !IsAttacking())
			{
				moveDir.y += 4f;
			}
		}

		// Only the horizontal move, gravity and climb values are scaled by frame time. The jump
		// value added below is used as it is, as a per-frame offset.
		moveDir *= Time.deltaTime;

		if(!IsDead())
		{
			if(CanJump())
			{
				//update jump
				moveDir.y += jump.UpdateJumpHeight();
			}
		}
		//enemies are removed offscreen without this check
		if(controller.enabled)
		{
			controller.Move(moveDir);
		}

		//if enemy doesnt lock Z movement it will slowly scort offscreen.
		//doesnt need to be included in move for loop.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}

	void GetEnemyComponents()
	{
		if(GetComponent<CharacterController>() != null)
		{
			controller = GetComponent<CharacterController>();
		}
		
		if(GetComponent<EnemyCharge>() != null)
		{
			charge = GetComponent<EnemyCharge>();
		}
		
		if(GetComponent<EnemyJump>() != null)
		{
			jump = GetComponent<EnemyJump>();
			
			if(movement == MovementType.Fly)
			{
				Debug.Log("Jump script attached to a flying object. This should be removed");
			}
		}

		if(GetComponent<UnlockDoor>() != null)
		{
			unlockDoor = GetComponent<UnlockDoor>();
		}

		if(GetComponent<CutsceneEntity>() != null)
		{
			cutsceneEntity = GetComponent<CutsceneEntity>();
		}
	}

	public CutsceneEntity GetCutsceneEntity()
	{
		return cutsceneEntity;
	}

	public bool BlockAttack(PlayerAttack playerAttack)
	{
		if(blockFromFront)
		{
			if(IsLeft())
			{
				if(playerAttack.transform.position.x > transform.position.x)
				{
					return true;
				}

				return false;
			}

			if(playerAttack.transform.position.x < transform.position.x)
			{
				return true;
			}

			return false;
		}

		return false;
	}

	void SetInitialFacing()
	{
		if(initialFacing == InitialFacing.RandomFacing)
		{
			//random between true and false
			if(Random.Range(0, 2) == 0)
			{
				SetRight();
			}
			else
			{
				SetLeft();
			}
		}
		else if(initialFacing == InitialFacing.RightFacing)
		{
			SetRight();
		}
		else if(initialFacing == InitialFacing.LeftFacing)
		{
			SetLeft();
		}

		if(IsLeft())
		{
			controller.transform.forward = leftDirection;
		}
		
		else
		{
			controller.transform.forward = rightDirection;
		}
	}

	public virtual void InitializePatrol()
	{

	}

	public void SetAttacking(bool state)
	{
		isAttacking = state;
	}

	public bool IsAttacking()
	{
		return isAttacking;
	}

	//animation methods - reduces code in each asset is code form a node in unity

	public void AnimateSetFloat(string id, float value)
	{
		if(animator != null)
		{
			animator.SetFloat(id, value);
		}
	}

	public void AnimateTrigger(string id)
	{
		if(animator != null)
		{
			animator.SetTrigger(id);
		}
	}

	public void AnimateBool(string id, bool state)
	{
		if(animator != null)
		{
			animator.SetBool(id, state);
		}
	}

	public void AnimateSetInt(string id, int value)
	{
		if(animator != null)
		{
			animator.SetInteger(id, value);
		}
	}

	public bool IsMoving()
	{
		return isMoving;
	}

	public void SetIdle()
	{
		isMoving = false;

		UpdateControllerPosition();
	}

	public void StartMoving()
	{
		isMoving = true;
		UpdateControllerPosition();
	}

	public void SetLeft()
	{
		left = true;
	}

	public bool IsLeft()
	{
		return left;
	}

	public void SetRight()
	{
		left = false;
	}

	public bool IsRight()
	{
		if(left)
		{
			return false;
		}

		return true;
	}

	public void ChangeDirection()
	{
		if(IsLeft())
		{
			SetRight();
		}
		else
		{
			SetLeft();
		}
	}

	public void SetBoundary()
	{
		if(bound)
		{
			// Boundaries are fixed from the position at Awake, so moving the enemy before Awake
			// runs shifts its patrol zone.
			currentPositiveBoundary = transform.position.x + positiveBoundary;
			currentNegativeBoundary = transform.position.x - negativeBoundary;
		}
	}

	void UpdateControllerPosition()
	{
		if(!IsMoving())
		{
			targetOffset = initialOffset;
		}
		else if(forward)
		{
			targetOffset = initialOffset + forwardOffset;
		}

		else
		{
			targetOffset = initialOffset + backwardsOffset;
		}
	}

	public void SetForward(bool state)
	{
		forward = state;

		UpdateControllerPosition();
	}

	bool CanCharge()
	{
		if(charge != null)
		{
			return true;
		}

		return false;
	}

	void Charge()
	{
		//cannot charge if attacking
		if(CanCharge() && !IsAttacking())
		{
			charge.Charge();
		}
	}

	bool CanJump()
	{
		if(jump != null)
		{
			return true;
		}

		return false;
	}

	void Jump()
	{
		if(CanJump())
		{
			jump.Jump();
		}
	}

	bool CanAttack()
	{
		bool canAttack = true;

		if(!hasAnAttack)
		{
			return false;
		}

		if(IsAttacking())
		{
			canAttack = false;
		}

		if(GetActivePlayer().IsInRogueMode() && !exploder)
		{
			canAttack = false;
		}

		return canAttack;
	}

	public void Attack()
	{
		//cant attack when attacking
		if(CanAttack())
		{
			StartAttack();

			//cause an enemy to turn around to reset. 
			//This will make them check to see if they can move
			if(cantMove == WhenCantMove.ChangeMoveDirection)
			{
				if(forward)
				{
					SetForward(false);
				}

				else
				{
					SetForward(true);
				}
			}
		}
	}

	public void StartAttack()
	{
		StartCoroutine(AttackIEnumerator());
	}

	public Vector3 GetPositionInfrontOfEnemy(Vector3 modifier)
	{
		Vector3 positionInFront = new Vector3(0f, 0f, 0f);
		
		if(IsLeft())
		{
			positionInFront = new Vector3(controller.radius + modifier.x, modifier.y, modifier.z);
		}
		
		if(IsRight())
		{
			positionInFront = new Vector3((controller.radius + modifier.x) * -1, modifier.y, modifier.z);
		}
		
		// Positions are measured from the bottom of the capsule plus 0.5, so probes sit half a
		// unit above the feet whatever the controller's centre offset is.
		positionInFront = positionInFront + transform.position + new Vector3(0f, (controller.center.y - (controller.height / 2)) + 0.5f, 0f);

		return positionInFront;
	}
	

	public Vector3 GetPositionInfrontOfEnemySupplyDirection(Vector3 modifier, bool facingLeft)
	{
		Vector3 positionInFront = new Vector3(0f, 0f, 0f);
		
		if(facingLeft)
		{
			positionInFront = new Vector3(controller.radius + modifier.x, modifier.y, modifier.z);
		}
		
		else
		{
			positionInFront = new Vector3((controller.radius + modifier.x) * -1, modifier.y, modifier.z);
		}
		
		positionInFront = positionInFront + transform.position + new Vector3(0f, (controller.center.y - (controller.height / 2)) + 0.5f, 0f);
		
		return positionInFront;
	}

	public Vector3 GetPositionBehindEnemy(Vector3 modifier)
	{
		Vector3 positionBehind = new Vector3(0f, 0f, 0f);
		
		if(IsLeft())
		{
			positionBehind = new Vector3((controller.radius + modifier.x) * -1, modifier.y, modifier.z);
		}
		
		if(IsRight())
		{
			positionBehind = new Vector3(controller.radius + modifier.x, modifier.y, modifier.z);
		}
		
		positionBehind = positionBehind + transform.position + new Vector3(0f, (controller.center.y - (controller.height / 2)) + 0.5f, 0f);

		return positionBehind;
	}

	public override void Damage(int damage)
	{
		if(IsDead())
		{
			return;
		}

		if(IsBeingDamaged())
		{
			return;
		}
		//to prevent entity from going below zero - ok for the player but not for enemies
		if((GetHealth() - damage) <= 0)
		{
			if(exploder)
			{
				Attack();
			}
			else
			{
				DestroyEntity();
			}
		}
		else
		{
			DamageEntity(damage);
		}
	}

	IEnumerator AttackIEnumerator()
	{
		// The facing is captured before the wind-up, so the hit still goes in the original
		// direction if the enemy turns during the wait. Only turnToAttackEnemy refreshes it.
		bool isLeft = IsLeft();

		AnimateTrigger("Attack1");

		SetAttacking(true);

		//some enemy ouch to face the player before attacking. Must be before the wait in order to preserve direction
		if(turnToAttackEnemy)
		{
			TurnToFacePlayer();
		}

		yield return new WaitForSeconds(attackTimeBeforeAttack);

		if(WithinRangeOfPlayer() && !IsDead())
		{
			if(turnToAttackEnemy)
			{
				//incase they atack in the right direction.
				TurnToFacePlayer();
				isLeft = IsLeft();
			}

			GetSoundManager().PlaySound(GetComponent<AudioSource>(), attackSound, SoundVolume.Loud);

			Vector3 newPosition = GetPositionInfrontOfEnemySupplyDirection(attackOffset, isLeft);

			Transform newAttack = (Transform) Instantiate(enemyAttack.transform, newPosition, Quaternion.identity);

			newAttack.GetComponent<EnemyAttack>().InitialiseAttack(isLeft);
		}

		yield return new WaitForSeconds(attackTimeAfterAttack);

		//animation plays and attack happens before this coroutine resets.
		//stops an enemy walking forward before an attack animation and attack finishes.
		SetAttacking(false);

		if(WithinRangeOfPlayer() && !IsDead())
		{
			if(patrol == PatrolType.HitandRun)
			{
				ChangeDirection();

				//only apply facing player if it can get to the player. 
				if(CheckIfCanMove())
				{
					facePlayer = false;
				}

			}

			// Runs a movement check at once, so the enemy does not have to wait for the next 0.1 s
			// tick.
			MoveIEnumeratorMain();
		}

		if(exploder)
		{
			DestroyEntity();
		}
	}


	public override void DestroyEntity()
	{
		SetIsBeingDamaged();

		StartDeathFlashing();

		if(enemyHitArea != null)
		{
			Destroy(enemyHitArea.gameObject);
		}
		//entity specific behaviour - it should be true but for the last little while the player is still able to touch it
		SetDead();

		float direction = -1;

		if(IsLeft())
		{
			direction = 1;
		}

		gameObject.layer = 18;

		// deathOffset changes meaning here, from a local correction to an absolute world target.
		// It is mirrored by facing, so a left-facing enemy adds it and a right-facing one
		// subtracts it. Update then eases the dead body toward this point at 2 units per second on
		// each axis.
		deathOffset = transform.position + deathOffset*direction;

		//special code for enemies in the floor or wall
		if(deathOffset != transform.position)
		{
			controller.enabled = false;
		}

		//set animation
		AnimateSetInt("Health", 0);

		if(countTowardsKillCount)
		{
			GetLevelManager().AddMonstersKilled(1);

			//add to specific kills tally
			if(GetActiveLevel().specificMonsterTarget != null)
			{
				if(GetActiveLevel().specificMonsterTarget.enemyData.GetEnemyID() == enemyData.GetEnemyID())
				{
					GetLevelManager().AddSpecificMonstersKilled(1);
				}
			}

			GetGameManager().AddToTotalMonstersKilled();
		}

		GetSoundManager().PlaySound(GetComponent<AudioSource>(), GetLevelManager().enemyHitSound, SoundVolume.Loud);
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), destroyedSound, SoundVolume.Loud);

		// This stops the movement, distance-check and attack loops, so nothing revives a dead
		// enemy. The death coroutine has to start after this call or it would be stopped too.
		StopAllCoroutines();

		if(exploder)
		{
			//no need for sinking into ground if a guided missile.
			Destroy(gameObject);
		}
		else
		{
			StartCoroutine(DeathIEnumerator());
		}
	}

	//called through a code bubble in extra explosions
	public virtual void DeathSequence()
	{
		StartCoroutine(DeathIEnumerator());
	}

	IEnumerator DeathIEnumerator()
	{
		yield return new WaitForSeconds(0.1f);

		//spawn loot
		if(dropsLoot)
		{
			GameObject lootToSpawn = GetLootManager().GetLoot(lootModifier).gameObject;

			if(lootOverride != null)
			{
				lootToSpawn = lootOverride.gameObject;
			}

			// The loot spawns 1 unit above the body on the z = 0 plane. lootOverride replaces the
			// random pick, but GetLoot is still called first.
			Instantiate(lootToSpawn, new Vector3(transform.position.x, transform.position.y + 1f, 0), Quaternion.identity);
		}

		UnlockDoor();

		yield return new WaitForSeconds(0.9f);

		//fade to transparent
		Shader transparentShader = Shader.Find("Transparent/Diffuse");

		for(int i = 0; i < renders.Length; i++)
		{
			renders[i].material.shader = transparentShader;
			
			// Alpha is set to 1 straight away, then tweened to 0 over 0.5 s. The wait below
			// matches that duration before the object is destroyed.
			TweenAlpha.Begin(renders[i].gameObject, 0.0f, 1f);
			TweenAlpha.Begin(renders[i].gameObject, 0.5f, 0f);
		}

		yield return new WaitForSeconds(0.5f);

		Destroy(gameObject);
	}

	void UnlockDoor()
	{
		if(unlockDoor !=  null)
		{
			unlockDoor.UnlockThisDoor();
		}
	}

	public virtual void DamageEffect()
	{
		//can overloaded if playing an effect when hit
	}

	public override void DamageEntity(int newDamage)
	{
		//enemy was damaged sound here
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), GetLevelManager().enemyHitSound, SoundVolume.Loud);
		GetSoundManager().PlaySound(GetComponent<AudioSource>(), damagedSound, SoundVolume.Loud);

		SetHealth(GetHealth() - newDamage);

		//flash white
		StartDamageCoolDown();

		DamageEffect();

		//face back in direction 
		if(faceWhenHit && !IsFacingPlayer())
		{
			StartCoroutine("FaceIEnumeratorOnHit");
		}
	}

	public bool FacePlayer()
	{
		return facePlayer;
	}

	public bool IsFacingPlayer()
	{
		float playerPosition = GetGameManager().GetActivePlayer().transform.position.x;

		if(playerPosition < transform.position.x)
		{
			if(IsRight())
			{
				return true;
			}
			
			return false;
		}

		if(IsLeft())
		{
			return true;
		}
		
		return false;
	}

	IEnumerator FaceIEnumeratorOnHit()
	{
		yield return new WaitForSeconds(0.2f);

		if(!IsDead())
		{
			//reset other coroutines if they are currently trying to run
			StopCoroutine("FaceIEnumeratorOnHit");
			StopCoroutine("FaceIEnumerator");
			
			ChangeDirection();
			
			if(IsLeft())
			{
				controller.transform.forward = leftDirection;
			}
			
			else
			{
				controller.transform.forward = rightDirection;
			}
		}
	}

	IEnumerator FaceIEnumerator()
	{
		yield return new WaitForSeconds(facePlayerSpeed);

		if(!IsDead())
		{
			//reset other coroutines if they are currently trying to run
			StopCoroutine("FaceIEnumeratorOnHit");
			StopCoroutine("FaceIEnumerator");

			if(FacePlayer())
			{
				TurnToFacePlayer();			
			}
		}
	}

	void TurnToFacePlayer()
	{
		//face the other direction.
		//this may not account for the player for non charging enemies
		//but movement isnt effect by the facePLayer State
		if(!IsFacingPlayer())
		{
			//forces enemy to charge in the correct direction. When hit the enemy will no longer charge. Makes gameplay more fun - discoverable
			if(CanCharge())
			{
				//if charging must stop 
				if(!charge.IsCharging())
				{
					ChangeDirection();
					
					//in case an enemy needs to instantly turn round. should fix an anim problem with face discoveriers where their anim is turning right and direction is left
					if(facePlayerImmediate)
					{
						if(IsLeft())
						{
							controller.transform.forward = leftDirection;
						}
						
						else
						{
							controller.transform.forward = rightDirection;
						}
					}
					
					charge.StopCharge();
					StartMoving();
				}
			}
			
			else
			{
				ChangeDirection();
				
				//in case an enemy needs to instantly turn round
				if(facePlayerImmediate)
				{
					if(IsLeft())
					{
						controller.transform.forward = leftDirection;
					}
					
					else
					{
						controller.transform.forward = rightDirection;
					}
				}
				//start moving is currently incapsulated by stop charge..
				//if enemies shouldnt move while chaning direction this is needed here.
				StartMoving();
			}
		}
	}

	//behaviour when end of the path
	public virtual void CantMove()
	{
		//charging handling - other attributes thta buff a stopped charge are found below
		if(CanCharge() && charge.IsCharging())
		{
			//stop charging
			charge.StopCharge();

			//just turn around
			if(cantMove == WhenCantMove.ChangeDirection)
			{
				ChangeDirection();
			}
			
			//stay idle
			else if(cantMove == WhenCantMove.IdleState)
			{
				SetIdle();
			}
			//reverse direction
			else if(cantMove == WhenCantMove.ChangeMoveDirection)
			{
				if(forward)
				{
					SetForward(false);
				}
				else
				{
					SetForward(true);
				}			
			}
		}
		//remove any stationary charge giving enemies
		if(speed != 0)
		{
			if(patrol == PatrolType.HitandRun)
			{
				//face the player when redirected - 
				facePlayer = true;

			}
			//just turn around
			if(cantMove == WhenCantMove.ChangeDirection)
			{
				ChangeDirection();
			}
			
			//stay idle
			else if(cantMove == WhenCantMove.IdleState)
			{
				SetIdle();
			}
			
			//explode
			else if(cantMove == WhenCantMove.Explode)
			{
				Attack();
			}
			
			//reverse direction
			else if(cantMove == WhenCantMove.ChangeMoveDirection)
			{
				if(forward)
				{
					SetForward(false);
				}
				else
				{
					SetForward(true);
				}
			}
		}	
	}

	void CheckToAttack()
	{
		if(CanAttack())
		{
			if(CanCharge() && charge.IsCharging())
			{
				//no charging while attacking
				return;
			}

			//cheaper to apply this offset once then after the first line has passed for a line.
			Vector3 attackPosition = GetPositionInfrontOfEnemy(attackOffset);

			if(attackInALine)
			{
				// Samples the line ahead in one-unit steps from 0 up to attackRange, plus one
				// extra step. Example: attackRange 2 checks i = 0, 1, 2. At each step it tests
				// 0.4-radius spheres at heights 0, 1, ... while j+0.5 stays below
				// controller.height.
				for(int i = 0; i < attackRange+1f; i++)
				{
					for(float j = 0; j+0.5f < controller.height; j++)
					{
						float direction = 1f;

						if(IsRight())
						{
							direction = -1f;
						}

						Collider[] hitColliders = Physics.OverlapSphere(attackPosition + new Vector3(i*direction, j, 0),
							                                            0.4f, playerMask);

						if(hitColliders.Length > 0)
						{
							//line of sight check. prevents them from attacking through walls
							Vector3 directionToTarget = hitColliders[0].transform.position - transform.position;
							float distance = directionToTarget.magnitude;
							
							RaycastHit hit;
							
							// Only the first overlapping collider gets the line-of-sight ray, and
							// the ray starts at the transform position, not at the sample point.
							if(!Physics.Raycast(transform.position, directionToTarget, out hit, distance, blockMask))
							{
								//if in attack range only attack
								Attack();
								return;
							}
						}

					}
				}
			}

			else
			{

				//better to use the in a line for mass damage attacks / less precise

				//if in the enemys field of view attack.
				Collider[] hitColliders = Physics.OverlapSphere(attackPosition, attackRange, playerMask);

				if(hitColliders.Length > 0)
				{
					//do line of sight check. prevents them from attacking through walls
					Vector3 direction = hitColliders[0].transform.position - transform.position;
					float distance = direction.magnitude;

					// For the sphere check only, a player behind the enemy's facing is ignored.
					// The line attack is already one-directional.
					if(onlyAttackInFront)
					{
						float targetOffsetX = hitColliders[0].transform.position.x - transform.position.x;

						if(IsLeft())
						{
							if(targetOffsetX < 0)
							{
								return;
							}

						}else
						{
							if(targetOffsetX > 0)
							{
								return;
							}
						}
					}

					RaycastHit hit;

					if(!Physics.Raycast(transform.position, direction, out hit, distance, blockMask))
					{
						//if in attack range only attack
						Attack();
						return;
					}
				}
			}
		}
	}

	public bool IsCutsceneFrozen()
	{
		if(cutsceneEntity != null)
		{
			if(!cutsceneEntity.IsUnFrozen())
			{
				return true;
			}
		}

		return false;
	}

	IEnumerator MoveIEnumerator()
	{
		// Exploders re-check movement four times as often. The loop ends once the enemy is dead.
		if(exploder)
		{
			yield return new WaitForSeconds(0.025f);
		}

		else
		{
			yield return new WaitForSeconds(0.1f);
		}

		MoveIEnumeratorMain();

		if(!IsDead())
		{
			StartCoroutine(MoveIEnumerator());
		}
	}

	void MoveIEnumeratorMain()
	{
		if(!IsCutsceneFrozen())
		{
			if(WithinRangeOfPlayer() && !IsDead() && !IsAttacking())
			{
				//for enemies that stop in front of the player to attack of if a move distance is limited, turn to face the player
				if(!IsMoving())
				{
					if(patrol == PatrolType.HitandRun)
					{
						facePlayer = true;
					}
				}

				//if the enemy should face the player
				if(FacePlayer())
				{
					if(!IsFacingPlayer())
					{
						//face player
						StartCoroutine("FaceIEnumerator");
					}
				}

				//check the enemy can attack
				CheckToAttack();
				
				
				//if cant move for whatever reason. charging, sliding, blocked?
				if(!CheckIfCanMove())
				{
					CantMove();
				}
			}
		}
	}

	bool CheckIfCanMove()
	{
		if(CheckIfEnemyHasReachedBoundary())
		{
			return false;
		}

		//drops handling
		if(!CanDropOffLedge())
		{
			return false;
		}

		//if there is a block below and within 1.5 units stop
		if(IsBlockInfront())
		{
			if(CanClimbBlock())
			{
				// Climbing starts when the space above the block is free. Update then skips
				// gravity and UpdateMovement adds 4 units per second upward until IsBlockInfront
				// finds nothing at 0.4 radius.
				isClimbing = true;
			}
			else
			{
				//move off the floor and rotate
				return false;
			}
		}
		
		return true;
	}

	bool CheckIfEnemyHasReachedBoundary()
	{
		if(bound)
		{
			//on the positive side
			//far side of the positive side of the boundary
			if(transform.position.x > currentPositiveBoundary)
			{
				//if they are facing the way out of the boundary area then stop
				if(IsLeft())
				{
					if(forward)
					{
						return true;
					}
					
				}
				else
				{
					if(!forward)
					{
						return true;
					}
				}

			}
		
			//on the negative side
			if(transform.position.x < currentNegativeBoundary)
			{
				//if they are facing the way out of the boundary area then stop
				if(IsRight())
				{
					if(forward)
					{
						return true;
					}
				}
				else
				{
					if(!forward)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	bool IsBlockInfront()
	{
		//if not climbign they will try to stop further from the block. they can punch through a wall

		//offset the layer to ground
		Vector3 checkPosition = GetPositionInfrontOfEnemy(new Vector3(distanceInFront, 0f, 0f));

		if(!forward)
		{
			//behind us
			checkPosition = GetPositionBehindEnemy(new Vector3(distanceInFront, 0f, 0f));
		}

		//check if there is a block in the layer above their head a little infront
		Collider[] hitColliders = Physics.OverlapSphere(checkPosition, 0.3f, blockMask);

		Collider[] hitColliders2 = Physics.OverlapSphere(checkPosition + new Vector3(0f, 1f, 0f), 0.3f, blockMask);

		if(hitColliders.Length > 0)
		{
			return true;
		}

		if(hitColliders2.Length > 0)
		{
			//if enemy has a 2 size collider. other one and a half size check then this line isnt needed
			if(controller.height > 1f)
			{
				return true;
			}
		}

		//check if still climbing when a block is no longer infront
		if(isClimbing)
		{
			Collider[] hitColliders3 = Physics.OverlapSphere(checkPosition, 0.4f, blockMask);

			if(hitColliders3.Length == 0)
			{
				isClimbing = false;
			}
		}
		
		return false;
	}

	bool CanClimbBlock()
	{
		// When moving backwards the probe drops the +1 height, so it tests the block at foot level
		// instead of above it. A backwards climb is therefore refused whenever a block is there.
		Vector3 checkPosition = GetPositionInfrontOfEnemy(new Vector3(distanceInFront, 0f, 0f)) + new Vector3(0f, 1f, 0f);

		if(!forward)
		{
			//behind us
			checkPosition = GetPositionBehindEnemy(new Vector3(distanceInFront, 0f, 0f));
		}

		//check if there is a block in the layer above their head a little infront
		Collider[] hitColliders = Physics.OverlapSphere(checkPosition, 0.3f, blockMask);

		if(canClimb)
		{
			if(hitColliders.Length == 0)
			{
				return true;
			}

			else
			{
				isClimbing = false;
			}
		}
		
		return false;
	}

	bool CanDropOffLedge()
	{
		//flying creatures can fly off ledges because they have a fly creature.
		if(movement == MovementType.Fly)
		{
			return true;
		}

		//candrop is both allowing the enemy to leave a block and whether a block should exist
		Vector3 checkPosition = GetPositionInfrontOfEnemy(new Vector3(0.5f, 0f, 0f));

		if(!forward)
		{
			//behind us
			checkPosition = GetPositionBehindEnemy(new Vector3(0.5f, 0f, 0f));
		}

		//check if there is a block in the layer ahead of the enemy
		Collider[] hitColliders = Physics.OverlapSphere(checkPosition, 0.3f, blockMask);

		// The probes are 0.5 units ahead (behind when moving backwards) at foot level and 1 and 2
		// units below. Ground within 1 unit is always walkable, ground at 2 needs SmallDrop or
		// UnlimitedDrop, and no ground at all needs UnlimitedDrop.
		if(hitColliders.Length == 0)
		{
			Collider[] hitColliders2 = Physics.OverlapSphere(checkPosition + new Vector3(0,-1,0), 0.3f, blockMask);

			//can continue walking if theres a block, must be within 1.5 units
			if(hitColliders2.Length == 0)
			{
				Collider[] hitColliders3 = Physics.OverlapSphere(checkPosition + new Vector3(0,-2,0), 0.3f, blockMask);

				if(hitColliders3.Length == 0)
				{
					//on ground check
					if(drop == DropType.UnlimitedDrop)
					{
						return true;
					}

					return false;
				}

				else
				{
					if(drop == DropType.SmallDrop)
					{
						return true;
					}

					if(drop == DropType.UnlimitedDrop)
					{
						return true;
					}

					return false;
				}
			}
		}

		
		//block is below so they can continue
		
		return true;
	}
	
	bool WithinRangeOfPlayer()
	{
		if(!shutDownWhenFarFromPlayer)
		{
			return true;
		}

		if(!withInRangeOfPlayer)
		{
			return false;
		}

		return true;
	}
}
