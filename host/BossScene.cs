using UnityEngine;

namespace Host
{
	/// <summary>
	/// Level 10 of zones 1 and 2: the boss's arena, walled at x = 2 and x = 23 with its floor's top at
	/// y = -18.5, under the boss camera that Player fixes at (12.5, -18), so that the bosses' own
	/// coordinates fall in it. The skeleton king's floor is flat: he summons on it at x 8 to 17 and
	/// charges from wall to wall. The zombie chief rests on a ledge three blocks high at either end,
	/// at x 5 and 19.5; he hops down into the pit between them (x 9.5 to 16.5), and leaving it through
	/// x 13 or 12 his big jump takes him back up; his barrels drop from y = -5 over x 7.5 to 20.5; the
	/// door of his demons is in the right wall at the ledge's height. The boss stands frozen at the
	/// left until his intro ends; the hero starts at the right.
	/// </summary>
	public static class BossScene
	{
		public const int Rows = 20;
		public const int Columns = 25;
		public const float FloorTop = -18.5f;
		public const float LedgeTop = FloorTop + 3;

		public static Level Build(Level level)
		{
			level.boss = true;
			level.rows = Rows;
			level.columns = Columns;
			bool zombie = level.zoneNumber == 2;
			Transform arena = Kit.Make("Arena").transform;
			for (int x = 2; x < Columns - 1; x++) Kit.Block(arena, x, FloorTop - 0.5f);
			for (int row = 0; row < 10; row++)
			{
				float y = FloorTop + 0.5f + row;
				Kit.Block(arena, 2, y);
				if (!zombie || row < 3 || row > 4) Kit.Block(arena, 23, y);
				if (zombie && row < 3)
					for (int x = 3; x < 23; x++)
						if (x < 10 || x > 16 && row < 2) Kit.Block(arena, x, y);
			}
			if (zombie)
			{
				// The right ledge's top is one block: his mage and druid barrels land there at x 19.5, and
				// landing on the seam of two blocks would set down two barrels.
				GameObject top = Kit.Make("Block", arena, 19.5f, LedgeTop - 0.5f);
				top.tag = "block";
				top.layer = 16;
				Kit.Box<BoxCollider>(top, 1f, false).size = new Vector3(6, 1, 1);
			}
			if (zombie) Kit.Player(22, LedgeTop);
			else Kit.Player(21, FloorTop);
			Enemy boss = zombie ? ZombieChief(arena) : SkeletonKing(arena);
			level.bossMonster = boss;
			level.cutsceneEntity = boss.GetComponent<CutsceneEntity>();
			level.startCutscene = Intro(zombie ? "You come to my desert? You stay in my desert!" : "Kneel before the king of bones!");
			return level;
		}

		/// <summary>
		/// Fires bolts and swipes, charges from wall to wall, and summons archers and grunts in waves,
		/// the last of each dropping a change into the warrior, thief or mage. Only the warrior hurts him.
		/// </summary>
		static SkeletonBoss SkeletonKing(Transform arena)
		{
			SkeletonBoss king = Boss<SkeletonBoss>(arena, 6, FloorTop, 6, 150);
			king.weakness = CurrentWeakness.Level1;
			king.energyBolt = Kit.Shot("EnergyBolt", new Vector3(5, 0, 0), 0.5f, 4);
			king.spawnAnim = Kit.Shot("Summoning", Vector3.zero, 0, 1);
			Transform undead = Kit.Prefab("Undead").transform;
			king.skeletonArcher = Kit.Archer(undead, 0, 0, InitialFacing.LeftFacing);
			king.skeletonArcher.speed = 1;
			king.skeletonArcher.health = 1;
			king.skeletonArcher.attackRange = 6;
			king.skeletonArcher.spawnTime = 0.5f;
			king.skeletonGrunt = Kit.Enemy(undead, 0, 0, 5, InitialFacing.LeftFacing);
			king.skeletonGrunt.spawnTime = 0.5f;
			Transform changes = Kit.Prefab("Changes").transform;
			king.characterChangeList = new[]
			{
				Kit.CharacterChange(changes, 0, 0, CharacterClass.Warrior),
				Kit.CharacterChange(changes, 0, 0, CharacterClass.Thief),
				Kit.CharacterChange(changes, 0, 0, CharacterClass.Mage),
			};
			return king;
		}

		/// <summary>
		/// From his ledges he throws rocks and drops lines of barrels, while the pile in the pit rolls
		/// barrels; between them he hops through the pit; from the right one he opens the door for a
		/// boar that drops the change into the warrior. Below 100 health only the warrior hurts him,
		/// below 70 the mage and below 30 the druid, whose changes his last barrels then hold.
		/// </summary>
		static ZombieBoss ZombieChief(Transform arena)
		{
			ZombieBoss chief = Boss<ZombieBoss>(arena, 5, LedgeTop, 7, 120);
			chief.drop = DropType.UnlimitedDrop;
			EnemyJump jump = chief.gameObject.AddComponent<EnemyJump>();
			jump.automaticallyJump = false;
			jump.groundTime = 0.5f;
			jump.groundTimeRandom = 0;
			chief.rock.localPosition = new Vector3(0, 2.5f, 0);
			EnemyAttack rock = Kit.Shot("Rock", Vector3.zero, 0.8f, 2);
			rock.targetPlayer = true;
			rock.curveAttack = true;
			chief.rockToThrow = rock.transform;
			chief.barrelToDrop = Kit.Shot("FallingBarrel", new Vector3(0, -8, 0), 0.9f, 3);
			chief.mageBarrelAttack = BarrelDrop(CharacterClass.Mage);
			chief.druidBarrelAttack = BarrelDrop(CharacterClass.Druid);
			chief.door = Kit.Door(arena, 23, LedgeTop, false);
			Enemy boar = Kit.Boar(Kit.Prefab("DoorDemons").transform, 0, 0, InitialFacing.RightFacing).GetComponent<Enemy>();
			boar.health = 1;
			boar.lootOverride = Kit.CharacterChange(Kit.Prefab("Changes").transform, 0, 0, CharacterClass.Warrior).GetComponent<Loot>();
			Kit.Block(arena, 24, LedgeTop - 0.5f); // the floor behind the door
			chief.enemySpawner = Kit.Spawner<DoorSpawner>(arena, 24, LedgeTop, boar, 1, 1);
			chief.barrelSpawner = Kit.Spawner<BarrelSpawner>(arena, 10, FloorTop, Kit.RollingBarrel(InitialFacing.LeftFacing), 1, 1);
			chief.enemySpawner.spawnEnemiesConstantly = false;
			chief.barrelSpawner.spawnEnemiesConstantly = false;
			GameObject exploder = Kit.Make("BarrelExploder", arena, 12.5f, FloorTop);
			Kit.Box<BoxCollider>(exploder, 1f, true).center = new Vector3(0, 0.5f, 0);
			exploder.AddComponent<BarrelExploder>().explosion = Kit.Shot("Explosion", Vector3.zero, 0, 0.5f);
			return chief;
		}

		/// <summary>A boss standing at x, y facing the hero, frozen for his intro, with his weakness's icons.</summary>
		static T Boss<T>(Transform arena, float x, float y, int beast, int health) where T : Enemy
		{
			T boss = Kit.Enemy<T>(arena, x, y, beast, InitialFacing.LeftFacing);
			CharacterController controller = boss.GetComponent<CharacterController>();
			controller.center = new Vector3(0, 1, 0);
			controller.height = 2;
			controller.radius = 0.5f;
			boss.health = health;
			boss.speed = 0;
			boss.hasAnAttack = false;
			boss.canClimb = false;
			Kit.Fill(boss.gameObject.AddComponent<CutsceneEntity>()).entityName = boss.enemyData.enemyName;
			Weakness weakness = Kit.Add<Weakness>("weakness", boss.transform, 0, 2.5f);
			weakness.icons = new GameObject[6];
			for (int i = 1; i < weakness.icons.Length; i++) weakness.icons[i] = Kit.Make(((CharacterClass)i).ToString(), weakness.transform);
			boss.weaknesses = new[] { weakness };
			return boss;
		}

		/// <summary>A falling barrel that lands as a barrel holding the change into character.</summary>
		static EnemyAttack BarrelDrop(CharacterClass character)
		{
			GameObject go = Kit.Prefab(character + "Barrel");
			BarrelDropEnemyAttack drop = go.AddComponent<BarrelDropEnemyAttack>();
			drop.moveSpeed = new Vector3(0, -8, 0);
			drop.destoyTime = 3;
			drop.destroyWhenHitFloor = true;
			Kit.Box<BoxCollider>(go, 0.9f, true);
			GameObject barrel = Kit.Prefab("Barrel");
			barrel.tag = "interactiveobject";
			barrel.layer = 17;
			Kit.Box<BoxCollider>(barrel, 0.9f, true).center = new Vector3(0, 0.45f, 0);
			CharacterController controller = barrel.AddComponent<CharacterController>();
			controller.center = new Vector3(0, 0.45f, 0);
			controller.height = 0.9f;
			controller.radius = 0.45f;
			Barrel held = barrel.AddComponent<Barrel>();
			held.controller = controller;
			held.loot = Kit.CharacterChange(Kit.Prefab("Changes").transform, 0, 0, character).transform;
			drop.barrel = barrel.transform;
			return drop;
		}

		/// <summary>The boss's intro: he speaks his line, then the fight begins.</summary>
		static CutsceneObject Intro(string line)
		{
			CutsceneIngame intro = Kit.Prefab("BossIntro").AddComponent<CutsceneIngame>();
			intro.cutsceneText = new[] { line };
			intro.cutsceneActor = new[] { CutsceneActor.MainActor };
			intro.cutsceneAction = new[] { CutsceneAction.Roar };
			intro.cutsceneMovement = new[] { CutsceneMovement.None };
			intro.delay = new[] { 1.5f };
			intro.cameraPosition = new Vector3(12.5f, -18, 2.8f);
			return intro;
		}
	}
}
