/*
 * Builds the Start scene's object tree: one GameManager root with its colors set, and each manager
 * made as a child object and stored in a GameManager field. Screens.Build runs last, after the
 * level, loot, sound, camera and game center objects are in place.
 */
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The "Start" scene: the game manager, kept through scene loads, with its managers, the camera
	/// and every screen as its children.
	/// </summary>
	public static class StartScene
	{
		public static void Build()
		{
			GameObject root = Kit.Make("GameManager");
			root.AddComponent<AudioSource>();
			GameManager game = root.AddComponent<GameManager>();
			game.normalColor = Color.white;
			game.damagedColor = Color.red;
			game.protectedColor = new Color(0.3f, 0.5f, 1f);

			game.levelManager = Levels(root.transform);
			game.lootManager = Loot(root.transform);
			game.soundManager = Kit.Fill(Kit.Add<SoundManager>("SoundManager", root.transform));
			// The sound manager's AudioSource is added after Kit.Fill has run on it.
			game.soundManager.gameObject.AddComponent<AudioSource>();
			game.cameraController = Camera(root.transform);
			game.gameCenter = Kit.Add<GameCenter>("GameCenter", root.transform);
			game.uiManager = Screens.Build(root.transform);
		}

		static LevelManager Levels(Transform root)
		{
			LevelManager levels = Kit.Add<LevelManager>("LevelManager", root);

			// The hit area, pit and level-complete prefabs pass true to Kit.Box, while the wall
			// passes false.
			GameObject hitArea = Kit.Prefab("EnemyHitArea");
			hitArea.AddComponent<EnemyHitArea>();
			Kit.Box<CapsuleCollider>(hitArea, 1f, true);
			levels.enemyHitArea = hitArea.transform;

			GameObject wall = Kit.Prefab("Wall");
			wall.tag = "block";
			wall.layer = 16;
			Kit.Box<BoxCollider>(wall, 1f, false);
			levels.wall = wall.transform;

			GameObject pit = Kit.Prefab("Pit");
			pit.AddComponent<Pit>();
			Kit.Box<BoxCollider>(pit, 1f, true);
			levels.pit = pit.transform;

			GameObject complete = Kit.Prefab("LevelComplete");
			complete.AddComponent<LevelCompleteTrigger>();
			Kit.Box<BoxCollider>(complete, 1f, true);
			levels.levelComplete = complete.transform;

			return Kit.Fill(levels);
		}

		static LootManager Loot(Transform root)
		{
			LootManager loot = Kit.Add<LootManager>("LootManager", root);
			// gems and gemChance are parallel arrays with three entries each: Kit.Coin(1) pairs
			// with 0, Kit.Coin(5) with 60, and Kit.Coin(10) with 90.
			loot.gems = new[] { Kit.Coin(1).GetComponent<Loot>(), Kit.Coin(5).GetComponent<Loot>(), Kit.Coin(10).GetComponent<Loot>() };
			loot.gemChance = new[] { 0, 60, 90 };
			loot.health = Kit.Health(false).GetComponent<Loot>();
			loot.healthSuper = Kit.Health(true).GetComponent<Loot>();
			return loot;
		}

		static CameraController Camera(Transform root)
		{
			CameraController cameraController = Kit.Add<CameraController>("CameraController", root);
			cameraController.cameraRoot = Kit.Make("CameraRoot", cameraController.transform).transform;
			cameraController.mainCamera = Kit.Add<UnityEngine.Camera>("MainCamera", cameraController.cameraRoot);
			// The AudioListenerFollow object sits under the root, beside the camera controller
			// rather than under the camera.
			Kit.Add<AudioListenerFollow>("AudioListener", root);
			return cameraController;
		}
	}
}
