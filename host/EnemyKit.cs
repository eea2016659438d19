using UnityEngine;

namespace Host
{
	/// <summary>
	/// The demons of the bestiary as a scene or a spawner holds them, their attacks, and the
	/// spawners. A builder given a prefab's transform as parent builds a prefab.
	/// </summary>
	public static partial class Kit
	{
		/// <summary>A bat that flies at the height it is placed at.</summary>
		public static Enemy Bat(Transform parent, float x, float y, InitialFacing facing)
		{
			Enemy bat = Enemy(parent, x, y, 1, facing);
			bat.movement = MovementType.Fly;
			bat.speed = 2;
			return bat;
		}

		/// <summary>A boar that rests, then charges at extra speed.</summary>
		public static EnemyCharge Boar(Transform parent, float x, float y, InitialFacing facing)
		{
			EnemyCharge charge = Enemy(parent, x, y, 2, facing).gameObject.AddComponent<EnemyCharge>();
			charge.chargeLength = 1;
			charge.extraSpeed = 4;
			charge.restTime = 1;
			return charge;
		}

		/// <summary>A slime that jumps now and then.</summary>
		public static EnemyJump Slime(Transform parent, float x, float y, InitialFacing facing)
		{
			EnemyJump jump = Enemy(parent, x, y, 3, facing).gameObject.AddComponent<EnemyJump>();
			jump.jumpHeight = 1.5f;
			jump.groundTime = 1;
			jump.animationTime = 0.2f;
			return jump;
		}

		/// <summary>An archer that stands and shoots arrows at the hero within range.</summary>
		public static Enemy Archer(Transform parent, float x, float y, InitialFacing facing)
		{
			Enemy archer = Enemy(parent, x, y, 4, facing);
			archer.speed = 0;
			archer.attackRange = 8;
			archer.attackTimeAfterAttack = 1.5f;
			archer.enemyAttack = Shot("Arrow", new Vector3(6, 0, 0), 0.4f, 2);
			return archer;
		}

		/// <summary>
		/// A shot that flies at speed (x mirrored for a right-facing shooter), takes a heart from the
		/// hero it hits and breaks on a block; with size 0, a harmless effect that only shows.
		/// </summary>
		public static EnemyAttack Shot(string name, Vector3 speed, float size, float life)
		{
			GameObject go = Prefab(name);
			EnemyAttack shot = go.AddComponent<EnemyAttack>();
			shot.moveSpeed = speed;
			shot.destoyTime = life;
			shot.destroyWhenHitFloor = true;
			if (size > 0) Box<BoxCollider>(go, size, true);
			return shot;
		}

		/// <summary>Makes the enemy's death open the door, through an UnlockDoor on it.</summary>
		public static UnlockDoor Opens(Enemy enemy, Door door)
		{
			UnlockDoor unlock = enemy.gameObject.AddComponent<UnlockDoor>();
			unlock.doorsToUnlockWhenOn = new Door[0];
			unlock.doorsToUnlockWhenOff = new[] { door };
			return unlock;
		}

		/// <summary>A spawner at x, y (a plain one, a door or a barrel pile) of copies of enemy.</summary>
		public static T Spawner<T>(Transform parent, float x, float y, Enemy enemy, int max, float every) where T : EnemySpawner
		{
			GameObject go = Make(typeof(T).Name, parent, x, y);
			go.tag = "enemy";
			go.layer = 13;
			go.AddComponent<AudioSource>();
			T spawner = go.AddComponent<T>();
			spawner.enemy = enemy;
			spawner.maxNumberOfEnemies = max;
			spawner.spawnTime = every;
			spawner.health = 1; // only a killing blow counts against a spawner
			if (spawner is BarrelSpawner barrels)
			{
				barrels.capsuleCollider = Box<CapsuleCollider>(go, 1f, true);
				barrels.capsuleCollider.center = new Vector3(0, 0.5f, 0);
				barrels.hideBarrel = true;
				barrels.spawnBarrelTime = 0.5f;
			}
			return Fill(spawner);
		}

		/// <summary>A barrel that rolls along and bursts on what stops it, as a prefab.</summary>
		public static Enemy RollingBarrel(InitialFacing facing)
		{
			Enemy barrel = Enemy(Prefab("RollingBarrels").transform, 0, 0, 0, facing);
			barrel.name = "RollingBarrel";
			barrel.speed = 3;
			barrel.exploder = true;
			barrel.cantMove = WhenCantMove.Explode;
			barrel.countTowardsKillCount = false;
			barrel.dropsLoot = false;
			barrel.attackTimeBeforeAttack = 0;
			barrel.attackTimeAfterAttack = 0;
			barrel.enemyAttack = Shot("Burst", Vector3.zero, 1.5f, 0.3f);
			barrel.enemyAttack.destroyWhenHitFloor = false;
			return barrel;
		}
	}
}
