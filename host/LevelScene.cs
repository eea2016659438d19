using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scene "Zone{z}Level{l}": one plain level for every zone and level. Rows run down from
	/// y = 0 and columns right from x = 0; the floor's top is at y = FloorTop. The player starts
	/// facing the exit, which LevelManager.CreateLevel puts at x = 0, past a gap over the pit. Behind
	/// him lie the key, the door it opens, the chest and a demon.
	/// </summary>
	public static class LevelScene
	{
		public const int Rows = 12;
		public const int Columns = 30;
		public const float FloorTop = -9.5f;
		public const float Start = 14f;
		public static readonly int[] Gap = { 10, 11 };

		public static void Register()
		{
			for (int zone = 1; zone <= 3; zone++)
				for (int level = 1; level <= 12; level++)
				{
					int z = zone, l = level;
					Engine.AddScene("Zone" + z + "Level" + l, () => Build(z, l));
				}
		}

		public static Level Build(int zone, int number)
		{
			Level level = Kit.Add<Level>("Level");
			level.zoneNumber = zone;
			level.levelNumber = number;
			level.rows = Rows;
			level.columns = Columns;
			if (GameManager.gameManager == null) return level;
			foreach (ShopObject item in GameManager.gameManager.uiManager.shopUI.shopObjects)
				if (item.zone == zone && item.level == number && !item.IsPurchasable()) level.levelChestReward = item;
			if (number == 10 && zone < 3) return BossScene.Build(level);

			Transform floor = Kit.Make("Floor").transform;
			for (int x = 0; x < Columns; x++)
				if (System.Array.IndexOf(Gap, x) < 0) Kit.Block(floor, x, FloorTop - 0.5f);

			Kit.Player(Start, FloorTop);
			Transform things = Kit.Make("Things").transform;
			Kit.Coin(things, 13, FloorTop, 1);
			Kit.Coin(things, 12.5f, FloorTop, 5);
			Kit.Key(things, 16, FloorTop);
			Kit.Door(things, 18, FloorTop, true);
			if (level.levelChestReward != null) Kit.Chest(things, 20, FloorTop);
			Kit.Enemy(things, 24, FloorTop, 0, InitialFacing.LeftFacing);
			Kit.Story(level, things);
			Objects(level, things);
			return level;
		}

		/// <summary>
		/// What levels 2 and 4 to 9 of zone 1 add to the plain level, the change into a hero a step
		/// behind the player: 2 the warrior's barrels, exploder, button, lever and doors; 4 what its
		/// houses ask for; 5 the demons and spawners; 6 the mage's teleporters; 7 the thief's levers;
		/// 8 the druid's ledge and circles; 9 spikes, pickups, a secret passage and a zoom-out trigger.
		/// </summary>
		static void Objects(Level level, Transform things)
		{
			if (level.zoneNumber != 1) return;
			float y = FloorTop;
			switch (level.levelNumber)
			{
				case 2:
					Kit.CharacterChange(things, 15, y, CharacterClass.Warrior);
					Kit.BarrelExploder(things, 12, y);
					Kit.Barrel(things, 13.2f, y, Kit.Coin(10).transform);
					Door pen = Kit.Door(things, 25.5f, y, false), way = Kit.Door(things, 6, y, false);
					Kit.Lever(things, 19.5f, y, new[] { pen }, new[] { way });
					Kit.Barrel(things, 21, y);
					Kit.DropOff<BarrelDropOffPoint>("DropOffPoint", things, 22.5f, y);
					Kit.GameButton(things, 24, y, null, new[] { Kit.Door(things, 5, y, false) });
					Kit.MoveDoors(things, null, new[] { Kit.Door(things, 3, y, false) }, 1, 2);
					break;
				case 4:
					Kit.CharacterChange(things, 15, y, CharacterClass.Warrior);
					Kit.Enemy(things, 21, y, 0, InitialFacing.RightFacing);
					Kit.Collectable(things, 27, y, 0);
					break;
				case 5:
					Enemy guard = Kit.Enemy(things, 11.9f, y, 0, InitialFacing.LeftFacing);
					guard.speed = 0;
					guard.health = 1;
					Kit.Opens(guard, Kit.Door(things, 8, y, false));
					Kit.Archer(things, 6, y, InitialFacing.LeftFacing);
					Kit.Bat(things, 13, y + 2.5f, InitialFacing.RightFacing);
					Kit.Slime(things, 27, y, InitialFacing.LeftFacing);
					Kit.Boar(things, 25, y, InitialFacing.LeftFacing);
					Enemy minion = Kit.Enemy(Kit.Prefab("Minions").transform, 0, 0, 0, InitialFacing.RightFacing);
					minion.health = 1;
					Kit.Spawner<EnemySpawner>(things, 1, y, minion, 2, 1);
					Kit.Spawner<BarrelSpawner>(things, 19, y, Kit.RollingBarrel(InitialFacing.LeftFacing), 3, 3);
					Enemy walker = Kit.Enemy(Kit.Prefab("Walkers").transform, 0, 0, 0, InitialFacing.RightFacing);
					walker.health = 1;
					Kit.Spawner<DoorSpawner>(things, 28.5f, y, walker, 2, 1);
					break;
				case 6:
					Kit.CharacterChange(things, 15, y, CharacterClass.Mage);
					Teleporter[] pair = Kit.Teleporters(things, 12.8f, 6, y);
					Barrel barrel = Kit.Barrel(things, 12.8f, y);
					barrel.attachedBarrelDropOffPoint = pair[0];
					pair[0].attachedBarrel = barrel;
					Kit.Teleporters(things, 16, 3, y);
					break;
				case 7:
					Kit.CharacterChange(things, 15, y, CharacterClass.Thief);
					Kit.Lever(things, 12.5f, y, null, new[] { Kit.Door(things, 4, y, false) }, true);
					Kit.Lever(things, 8, y, null, new[] { Kit.Door(things, 2, y, false) });
					break;
				case 8:
					Kit.CharacterChange(things, 15, y, CharacterClass.Druid);
					Kit.Block(things, 12, y + 0.5f);
					Kit.Block(things, 12, y + 1.5f);
					Kit.SummonCircle(things, 7, y);
					Kit.SummonCircle(things, 3, y);
					break;
				case 9:
					Kit.Spikes(things, 15, y, true);
					Kit.Heart(things, 12.2f, y);
					Kit.ZoomoutTrigger(things, 12.5f, y, 2, 3);
					Kit.Collectable(things, 7, y, 1);
					Kit.Collectable(things, 5, y, 0);
					Kit.SecretPassage(level, 21, y, 2);
					Kit.FakePassage(things, 20.5f, y + 1);
					Kit.FakePassage(things, 21.5f, y + 1);
					break;
			}
		}
	}
}
