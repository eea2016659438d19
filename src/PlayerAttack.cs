using UnityEngine;
using System.Collections;

public class PlayerAttack : GameMaster {

    private Collider attackCollider;
    private int modifier = 1;

	// Move speed
	public Vector3 moveSpeed;

	// (optional) destroy the attack when it hits the floor?
	public bool destroyWhenHitFloor = false;

	// Should this attack rotate based on direction?
	public bool rotateAttack = false;

	// How long should it sit around before finishing the attack?
	public float destoyTime = 1.0f;

	// Should we add damage on impact?
	public bool damageOnImpact = true;

	// Should this be destroyed on impact?
	public bool destroyOnImpact = true;


	// Should the weapon stick to the player body?
	public bool stickToPlayer = false;
	public float delayInit = 0.0f;

	// When the attack begins
	public PlayerAttack onStart;

	// When the attack hits the enemy
	public PlayerAttack impact;

	// When the attack hits something other than the enemy (shield)
	public PlayerAttack onCollision;

	// Has this attack been initialised
	private bool init = false;

	// What is the damage
	private int damage = 0;

	// Keep track of position offset if sticking to player
	private Vector3 offset;

	public AudioClip[] impactSound;

	public void SetDamage(int newDamage)
	{
		damage = newDamage;
	}

	public void InitialiseAttack(Player player, int newDamage)
	{
		// Flip the attack asset around if we're facing right
		if(player != null && player.IsRight())
			 modifier = -1;

		SetDamage(newDamage);

		if(rotateAttack && player != null && player.IsRight())
		{
			transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			moveSpeed = moveSpeed *-1;
		}

		init = true;

		if(player != null)
			offset = player.GetActiveCharacter().GetAttackOffset();

		GetSoundManager().PlaySound(GetComponent<AudioSource>(), impactSound, SoundVolume.Loud);
        
        // The collider starts disabled and is turned on again in the first step of
        // DestroyIEnumerator, which runs at once when the coroutine is started.
        attackCollider = transform.GetComponent<Collider>();
        if (attackCollider != null) attackCollider.enabled = false;

		StartCoroutine(DestroyIEnumerator());
	}

	private IEnumerator DestroyIEnumerator()
	{
        if (attackCollider != null) attackCollider.enabled = true;

		// Does this weapon spawn an attack when it's used (gun sounds etc.)
		if(onStart != null)
		{
			Transform newAttack = (Transform) Instantiate(onStart.transform, transform.position, Quaternion.identity);
		
			// Spawned follow-up effects get no player, so they neither mirror nor stick, and with
			// damageOnImpact off they deal 0 damage.
			if(damageOnImpact)
				newAttack.GetComponent<PlayerAttack>().InitialiseAttack(null, damage);
			else
				newAttack.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
		}

		yield return new WaitForSeconds(destoyTime);

		DestroyAttack();
	}

	private void DestroyAttack()
	{
		// An expiring attack spawns its impact effect at the position it ended at.
		if(impact != null)
			CreateImpact(impact, transform.position);

		Destroy(gameObject);
	}

	private void CreateImpact(PlayerAttack impactToSpawn, Vector3 newPosition)
	{
		Transform newAttack = (Transform) Instantiate(impactToSpawn.transform, newPosition, Quaternion.identity);

		// Does this impact attack also damage
		if(damageOnImpact)
			newAttack.GetComponent<PlayerAttack>().InitialiseAttack(null, damage);
		else
			newAttack.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
	}

	// Only collide with enemies
	private void OnTriggerEnter(Collider collider)
	{
		// Is the object even initialised
		if(init)
		{
			// Damage the enemy immediately
			if(collider.gameObject.tag == "enemy")
			{
				if(collider.GetComponent<Enemy>() && !collider.GetComponent<Enemy>().BlockAttack(this))
				{
					collider.GetComponent<Enemy>().Damage(damage);
				}

				if(collider.GetComponent<EnemySpawner>())
				{
					collider.GetComponent<EnemySpawner>().Damage(damage);
				}
			}

			// Should it be destroyed on collide
			if(destroyOnImpact)
			{
				DestroyAttack();
			}
			else if(collider.gameObject.tag == "enemy" && collider.GetComponent<Enemy>() | collider.GetComponent<EnemySpawner>() && onCollision != null)
			{
				CreateImpact(onCollision, collider.ClosestPointOnBounds(transform.position));
				Destroy(gameObject);
			}

			else if(destroyWhenHitFloor && collider.gameObject.tag == "block" | collider.gameObject.tag == "interactiveobject")
			{
				DestroyAttack();
			}
		}
	}
	
	private void Update()
	{
		if(init)
		{
			// Stick to player should always just whatever the player is doing
			if(stickToPlayer == true)
				transform.position = GetActivePlayer().transform.position + offset; 
			else
				transform.Translate(moveSpeed * modifier * Time.deltaTime);
		}
	}
}
