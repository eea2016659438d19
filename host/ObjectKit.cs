using UnityEngine;

namespace Host
{
	/// <summary>
	/// The level objects that the heroes' specials work on: levers, barrels and the points they
	/// are set down on, summon circles, spikes, secret passages and camera triggers.
	/// </summary>
	public static partial class Kit
	{
		/// <summary>A trigger box on a layer, its bottom on the floor at x, y.</summary>
		static GameObject Zone(string name, Transform parent, float x, float y, int layer, float width = 1, float height = 1)
		{
			GameObject go = Make(name, parent, x, y);
			go.layer = layer;
			BoxCollider box = Box<BoxCollider>(go, 1f, true);
			box.size = new Vector3(width, height, 1);
			box.center = new Vector3(0, height / 2, 0);
			return go;
		}

		/// <summary>What switches doors: those of whenOn open while it is on, those of whenOff while it is off.</summary>
		static UnlockDoor Switch(GameObject go, Door[] whenOn, Door[] whenOff)
		{
			UnlockDoor unlock = go.AddComponent<UnlockDoor>();
			unlock.doorsToUnlockWhenOn = whenOn ?? new Door[0];
			unlock.doorsToUnlockWhenOff = whenOff ?? new Door[0];
			return unlock;
		}

		/// <summary>A lever with its two poses; a rogue lever only answers a thief in rogue mode.</summary>
		public static Lever Lever(Transform parent, float x, float y, Door[] whenOn, Door[] whenOff, bool rogue = false)
		{
			GameObject go = Zone("Lever", parent, x, y, 17);
			Switch(go, whenOn, whenOff);
			Fill(go.AddComponent<RogueObject>()).isRogueMode = rogue;
			return Fill(go.AddComponent<Lever>());
		}

		/// <summary>Doors that open and close by themselves, every normalDelay after initialDelay.</summary>
		public static MoveDoors MoveDoors(Transform parent, Door[] whenOn, Door[] whenOff, float initialDelay, float normalDelay)
		{
			GameObject go = Make("MoveDoors", parent);
			Switch(go, whenOn, whenOff);
			MoveDoors move = go.AddComponent<MoveDoors>();
			move.initialDelay = initialDelay;
			move.normalDelay = normalDelay;
			return move;
		}

		/// <summary>A solid barrel a unit wide that falls until it stands; it may hold loot.</summary>
		public static Barrel Barrel(Transform parent, float x, float y, Transform loot = null)
		{
			GameObject go = Make("Barrel", parent, x, y);
			go.tag = "interactiveobject";
			go.layer = 17;
			Barrel barrel = go.AddComponent<Barrel>();
			barrel.controller = go.AddComponent<CharacterController>();
			barrel.controller.center = new Vector3(0, 0.5f, 0);
			barrel.controller.height = 1;
			Box<BoxCollider>(go, 1f, false).center = new Vector3(0, 0.5f, 0);
			barrel.loot = loot;
			return Fill(barrel, "loot");
		}

		public static T DropOff<T>(string name, Transform parent, float x, float y, int layer = 0) where T : BarrelDropOffPoint =>
			Fill(Zone(name, parent, x, y, layer).AddComponent<T>());

		/// <summary>Two teleporters on the floor at x1 and x2, each leading to the other.</summary>
		public static Teleporter[] Teleporters(Transform parent, float x1, float x2, float y)
		{
			Teleporter a = DropOff<Teleporter>("Teleporter", parent, x1, y);
			Teleporter b = DropOff<Teleporter>("Teleporter", parent, x2, y);
			a.attachedTeleporter = b;
			b.attachedTeleporter = a;
			return new[] { a, b };
		}

		/// <summary>A button that switches doors when a barrel is set on it or lifted off.</summary>
		public static GameButton GameButton(Transform parent, float x, float y, Door[] whenOn, Door[] whenOff)
		{
			GameObject go = Zone("GameButton", parent, x, y, 0);
			Switch(go, whenOn, whenOff);
			return Fill(go.AddComponent<GameButton>());
		}

		/// <summary>A point that blows up a barrel with loot set on it.</summary>
		public static BarrelExploder BarrelExploder(Transform parent, float x, float y)
		{
			BarrelExploder exploder = DropOff<BarrelExploder>("BarrelExploder", parent, x, y);
			GameObject blast = Prefab("Explosion");
			exploder.explosion = blast.AddComponent<EnemyAttack>();
			exploder.explosion.destoyTime = 0.3f;
			Box<BoxCollider>(blast, 1f, true);
			return exploder;
		}

		public static SummonCircle SummonCircle(Transform parent, float x, float y) =>
			DropOff<SummonCircle>("SummonCircle", parent, x, y, 17);

		public static Spikes Spikes(Transform parent, float x, float y, bool ground)
		{
			Spikes spikes = Zone("Spikes", parent, x, y, 0, 1, 0.5f).AddComponent<Spikes>();
			spikes.ground = ground;
			return spikes;
		}

		/// <summary>A block that looks solid but fades while the hero stands in a secret passage.</summary>
		public static FakePassage FakePassage(Transform parent, float x, float y)
		{
			FakePassage fake = Add<FakePassage>("FakePassage", parent, x, y);
			Renderer block = Add<Renderer>("block", fake.transform);
			fake.passageBlock = block.transform;
			fake.passageRender = block;
			return Fill(fake);
		}

		/// <summary>
		/// A passage (layer 10) from x, y, width wide; the level's secret, hidden until the hero
		/// stands in one, is made if the level has none.
		/// </summary>
		public static GameObject SecretPassage(Level level, float x, float y, float width)
		{
			if (level.secret == null)
			{
				level.secret = Make("Secret");
				level.secret.SetActive(false);
			}
			return Zone("SecretPassage", null, x, y, 10, width);
		}

		public static ZoomoutTrigger ZoomoutTrigger(Transform parent, float x, float y, float width, float height) =>
			Zone("ZoomoutTrigger", parent, x, y, 0, width, height).AddComponent<ZoomoutTrigger>();
	}
}
