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
			return level;
		}
	}
}
