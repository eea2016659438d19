/*
 * Builds the six playable characters, the player, blocks, pickups, doors, chests and bestiary
 * demons for the level scenes. Characters makes each hero as a prefab, sharing one attack box and
 * one splat effect. Player then places a copy of each character from the hero screen under a new
 * player object. Every pickup goes through Pickup, and Enemy takes its name and data from the
 * bestiary, so GameManager.gameManager and its UI lists must be set before Player or Enemy runs.
 * Each builder ends with Fill, which gives any field still empty a blank placeholder.
 */
using UnityEngine;

namespace Host
{
	/// <summary>The heroes, the player and the things a level is built from.</summary>
	public static partial class Kit
	{
		public static readonly Color Gold = new Color(1f, 0.85f, 0.1f);

		/// <summary>The six characters as prefabs, in CharacterClass order.</summary>
		public static PlayerCharacter[] Characters()
		{
			// One trigger box, lasting 0.3 seconds, is shared by every character except the
			// impling, which is given no attack.
			GameObject attack = Prefab("HeroAttack");
			PlayerAttack hit = attack.AddComponent<PlayerAttack>();
			hit.destoyTime = 0.3f;
			hit.destroyOnImpact = false;
			Box<BoxCollider>(attack, 1f, true);
			// One splat prefab serves as the mage's teleport effect and as the druid's and
			// impling's summon effect.
			PlayerAttack splat = Effect("Splat");

			PlayerCharacter hero = Character<PlayerCharacter>(CharacterClass.Hero, "Hero", "Sword", 3, 2, 1, 2f, attack);
			Warrior warrior = Character<Warrior>(CharacterClass.Warrior, "Warrior", "Carries barrels", 4, 1, 2, 1.8f, attack);
			Thief thief = Character<Thief>(CharacterClass.Thief, "Thief", "Sneaks past demons", 3, 2, 1, 2.2f, attack);
			Mage mage = Character<Mage>(CharacterClass.Mage, "Mage", "Levitates and teleports", 3, 2, 2, 2f, attack);
			mage.teleportExplosion = splat;
			Druid druid = Character<Druid>(CharacterClass.Druid, "Druid", "Turns into an owl and summons", 3, 2, 1, 2f, attack);
			druid.summonExplosion = splat;
			Impling imp = Character<Impling>(CharacterClass.Impling, "Doubtling", "Returns to the druid", 2, 3, 0, 1.5f, null);
			imp.summonExplosion = splat;
			PlayerCharacter[] all = { hero, warrior, thief, mage, druid, imp };
			// Skipping "attack" keeps the impling's attack null; otherwise Fill would give it a
			// blank Transform.
			foreach (PlayerCharacter c in all) Fill(c, "attack");
			// These lines come after Fill so that any blank Fill made for the shield or the owl is
			// the one that starts hidden.
			mage.shield.gameObject.SetActive(false);
			druid.owl.gameObject.SetActive(false);
			return all;
		}

		static T Character<T>(CharacterClass type, string name, string abilities, int health, float speed, int damage, float jump, GameObject attack) where T : PlayerCharacter
		{
			T c = Prefab(name).AddComponent<T>();
			c.characterClass = type;
			c.characterName = name;
			// For example, CharacterClass.Warrior becomes the ID "warrior".
			c.characterID = type.ToString().ToLower();
			c.abilities = abilities;
			c.health = health;
			c.speed = speed;
			c.damage = damage;
			c.jumpHeight = jump;
			c.attackOffset = new Vector3(0.6f, 0.75f, 0);
			c.attack = attack != null ? attack.transform : null;
			return c;
		}

		/// <summary>A harmless effect that shows for a moment.</summary>
		public static PlayerAttack Effect(string name)
		{
			PlayerAttack effect = Prefab(name).AddComponent<PlayerAttack>();
			effect.destoyTime = 0.3f;
			effect.damageOnImpact = false;
			return effect;
		}

		/// <summary>The player, standing at x, y, with the six characters of the hero screen.</summary>
		public static Player Player(float x, float y)
		{
			GameObject go = Make("Player", null, x, y);
			go.tag = "player";
			go.layer = 12;
			go.AddComponent<AudioSource>();
			Player player = go.AddComponent<Player>();
			// The controller is looked up rather than added, so it must already be on the object
			// once Player is added.
			CharacterController controller = go.GetComponent<CharacterController>();
			controller.center = new Vector3(0, 0.75f, 0);
			controller.height = 1.5f;
			controller.radius = 0.3f;
			player.gravity = 10;
			player.damageCoolDown = 1;
			// Each hero from the hero screen is instantiated, so the player gets its own copies,
			// in the same order, instead of sharing the screen's prefabs.
			PlayerCharacter[] heroes = GameManager.gameManager.uiManager.heroUI.heros;
			player.characters = new PlayerCharacter[heroes.Length];
			for (int i = 0; i < heroes.Length; i++)
			{
				player.characters[i] = Object.Instantiate(heroes[i]);
				player.characters[i].transform.parent = go.transform;
				player.characters[i].transform.localPosition = Vector3.zero;
			}
			player.hudTextHolder = Make("hudTextHolder", go.transform, 0, 2).transform;
			// Skipping "renders" leaves that field as Player set it, without blanks.
			return Fill(player, "renders");
		}

		public static GameObject Block(Transform parent, float x, float y)
		{
			// The block is a unit cube centred on x, y, so callers pass a centre half a block
			// below the surface. For example, LevelScene's FloorTop of -9.5 gives a centre of -10.
			GameObject block = Make("Block", parent, x, y);
			block.tag = "block";
			block.layer = 16;
			Box<BoxCollider>(block, 1f, false);
			block.AddComponent<Renderer>();
			block.AddComponent<Block>();
			return block;
		}

		/// <summary>A pickup's trigger sphere, half a unit up, and the model it hides when taken.</summary>
		static T Pickup<T>(GameObject go) where T : PickUp
		{
			T pickup = go.AddComponent<T>();
			// A size of 0.8 gives a radius of 0.4, and the centre sits 0.5 up, so the sphere spans
			// 0.1 to 0.9 above the pickup's foot.
			pickup.sphereCollider = Box<SphereCollider>(go, 0.8f, true);
			pickup.sphereCollider.center = new Vector3(0, 0.5f, 0);
			return Fill(pickup, "impact");
		}

		/// <summary>A coin worth value, as a prefab that LootManager drops.</summary>
		public static GameObject Coin(int value) => CoinAt(Prefab("Coin" + value), value);

		/// <summary>
		/// This coin is placed in the scene, while the one-argument overload makes a "Coin"+value
		/// prefab for drops.
		/// </summary>
		public static GameObject Coin(Transform parent, float x, float y, int value) => CoinAt(Make("Coin", parent, x, y), value);

		static GameObject CoinAt(GameObject go, int value)
		{
			go.AddComponent<Loot>();
			Pickup<CoinPickUp>(go).coinValue = value;
			return go;
		}

		/// <summary>A heart, or the max-hearts pickup, as a prefab that LootManager drops.</summary>
		public static GameObject Health(bool max)
		{
			GameObject go = Prefab(max ? "HealthSuper" : "Health");
			go.AddComponent<Loot>();
			Pickup<HealthPickUp>(go).max = max;
			return go;
		}

		public static HealthPickUp Heart(Transform parent, float x, float y) => Pickup<HealthPickUp>(Make("Heart", parent, x, y));

		public static KeyPickUp Key(Transform parent, float x, float y)
		{
			KeyPickUp key = Pickup<KeyPickUp>(Make("Key", parent, x, y));
			key.textColor = Gold;
			return key;
		}

		/// <summary>A gem (diamond 1 to 3) or, with number 0, the level's scroll.</summary>
		public static CollectablePickup Collectable(Transform parent, float x, float y, int number)
		{
			// A number of 0 makes a "Scroll" of type Secret; a number of 2 makes "Gem2", a
			// Diamond.
			CollectablePickup collectable = Pickup<CollectablePickup>(Make(number > 0 ? "Gem" + number : "Scroll", parent, x, y));
			collectable.collectableType = number > 0 ? CollectableType.Diamond : CollectableType.Secret;
			collectable.collectableNumber = number;
			collectable.textColor = Gold;
			return collectable;
		}

		public static CharacterChangePickUp CharacterChange(Transform parent, float x, float y, CharacterClass character)
		{
			CharacterChangePickUp change = Pickup<CharacterChangePickUp>(Make(character + "Change", parent, x, y));
			change.characterClass = character;
			change.textColor = Gold;
			// The Loot component lets a change act as an enemy's drop; BossScene reads it for the
			// boar's lootOverride.
			change.gameObject.AddComponent<Loot>();
			return change;
		}

		/// <summary>A door two blocks high standing on the floor at x, y; it slides up when opened.</summary>
		public static Door Door(Transform parent, float x, float y, bool keyLocked)
		{
			GameObject go = Make("Door", parent, x, y);
			go.tag = "block";
			go.layer = 16;
			BoxCollider box = Box<BoxCollider>(go, 1f, false);
			// The collider is one wide and two high, centred a unit up, so it spans y to y + 2
			// from the floor.
			box.size = new Vector3(1, 2, 1);
			box.center = new Vector3(0, 1, 0);
			Door door = go.AddComponent<Door>();
			door.keyLocked = keyLocked;
			door.doorDirection = DoorDirection.Upwards;
			return Fill(door);
		}

		public static Chest Chest(Transform parent, float x, float y)
		{
			GameObject go = Make("Chest", parent, x, y);
			go.layer = 17;
			Box<BoxCollider>(go, 1f, true).center = new Vector3(0, 0.5f, 0);
			return Fill(go.AddComponent<Chest>());
		}

		/// <summary>A walking demon with a sword swipe, shown in the bestiary as beast.</summary>
		public static Enemy Enemy(Transform parent, float x, float y, int beast, InitialFacing facing) =>
			Enemy<Enemy>(parent, x, y, beast, facing);

		public static T Enemy<T>(Transform parent, float x, float y, int beast, InitialFacing facing) where T : Enemy
		{
			// The beast index picks a bestiary entry for both the object's name and enemyData. An
			// index outside the beasts array throws.
			GameObject go = Make(GameManager.gameManager.uiManager.beasteryUI.beasts[beast].enemyName, parent, x, y);
			go.tag = "enemy";
			go.layer = 13;
			go.AddComponent<AudioSource>();
			T enemy = go.AddComponent<T>();
			CharacterController controller = go.GetComponent<CharacterController>();
			controller.center = new Vector3(0, 0.5f, 0);
			controller.height = 1f;
			controller.radius = 0.4f;
			enemy.enemyData = GameManager.gameManager.uiManager.beasteryUI.beasts[beast];
			// These are defaults that callers override after the call, as Archer does with speed 0
			// and Boss does with health.
			enemy.health = 3;
			enemy.speed = 1;
			enemy.damageCoolDown = 0.3f;
			enemy.initialFacing = facing;
			enemy.attackRange = 1;
			// Each enemy gets its own swipe prefab; ranged builders replace it with a Shot.
			enemy.enemyAttack = EnemySwipe();
			// Fill only fills fields that are still empty, so nothing set above is overwritten.
			return Fill(enemy);
		}

		/// <summary>A short swipe in front of an enemy that takes a heart from the player it touches.</summary>
		public static EnemyAttack EnemySwipe()
		{
			GameObject go = Prefab("EnemySwipe");
			EnemyAttack attack = go.AddComponent<EnemyAttack>();
			attack.destoyTime = 0.3f;
			Box<BoxCollider>(go, 1f, true);
			return attack;
		}
	}
}
