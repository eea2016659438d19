using System;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Cutscenes, tutorial triggers and houses, and the levels that hold them: zone 1 level 3
	/// opens with a cutscene over black and has a boar waiting past the pit; zone 1 level 4 has a
	/// row of houses on the way to the exit.
	/// </summary>
	public static partial class Kit
	{
		/// <summary>What the story adds to the plain level.</summary>
		public static void Story(Level level, Transform things)
		{
			if (level.zoneNumber != 1) return;
			if (level.levelNumber == 3)
			{
				level.startCutscene = BlackCutscene("Intro", 2f,
					("Long ago a staircase led down into the dark.", CutsceneObjects.Staircase, CutsceneObjects.None),
					("Nobody who went down came back.", CutsceneObjects.None, CutsceneObjects.Staircase));
				Boar(things);
			}
			if (level.levelNumber == 4) Houses(things);
		}

		/// <summary>
		/// Past the pit, a boar roars and runs off toward the exit; then the walking hint waits
		/// on the way.
		/// </summary>
		static void Boar(Transform parent)
		{
			float y = LevelScene.FloorTop;
			CutsceneEntity boar = Actor(Enemy(parent, 6, y, 2, InitialFacing.RightFacing));
			CutsceneIngame scene = Cutscene("BoarScene", new Vector3(6, -8, 0),
				(CutsceneActor.MainActor, CutsceneAction.Roar, CutsceneMovement.None, "Who goes there?", 1.5f),
				(CutsceneActor.MainActor, CutsceneAction.Move, CutsceneMovement.MoveRight, "Catch me if you can!", 0.5f),
				(CutsceneActor.MainActor, CutsceneAction.None, CutsceneMovement.None, "", 0.5f));
			CutsceneTrigger(parent, 9, y, scene, boar, TutorialTrigger(parent, 4, y, TutorialType.Movement, false));
		}

		/// <summary>A trigger one unit wide and two high, standing on the floor at x, y.</summary>
		static T Trigger<T>(string name, Transform parent, float x, float y) where T : GameTrigger
		{
			GameObject go = Make(name, parent, x, y);
			BoxCollider box = Box<BoxCollider>(go, 1f, true);
			box.size = new Vector3(1, 2, 1);
			box.center = new Vector3(0, 1, 0);
			return go.AddComponent<T>();
		}

		/// <summary>Makes an enemy a cutscene actor, frozen until its cutscene ends.</summary>
		public static CutsceneEntity Actor(Enemy enemy)
		{
			CutsceneEntity actor = enemy.gameObject.AddComponent<CutsceneEntity>();
			actor.entityName = enemy.enemyData.enemyName;
			return Fill(actor);
		}

		/// <summary>An in-level cutscene as a prefab, one step a line, the camera moved to camera.</summary>
		public static CutsceneIngame Cutscene(string name, Vector3 camera,
			params (CutsceneActor actor, CutsceneAction action, CutsceneMovement move, string text, float delay)[] steps)
		{
			CutsceneIngame scene = Prefab(name).AddComponent<CutsceneIngame>();
			scene.cameraPosition = camera;
			scene.cutsceneActor = Array.ConvertAll(steps, s => s.actor);
			scene.cutsceneAction = Array.ConvertAll(steps, s => s.action);
			scene.cutsceneMovement = Array.ConvertAll(steps, s => s.move);
			scene.cutsceneText = Array.ConvertAll(steps, s => s.text);
			scene.delay = Array.ConvertAll(steps, s => s.delay);
			return scene;
		}

		/// <summary>A cutscene over the black screen as a prefab: its lines, each showing and hiding a picture.</summary>
		public static CutsceneBlackBackground BlackCutscene(string name, float delay,
			params (string text, CutsceneObjects show, CutsceneObjects hide)[] steps)
		{
			CutsceneBlackBackground scene = Prefab(name).AddComponent<CutsceneBlackBackground>();
			scene.cutsceneText = Array.ConvertAll(steps, s => s.text);
			scene.objectToShow = Array.ConvertAll(steps, s => s.show);
			scene.objectToHide = Array.ConvertAll(steps, s => s.hide);
			scene.delay = Array.ConvertAll(steps, s => delay);
			return scene;
		}

		/// <summary>Plays cutscene once, with actor, when the player walks in; then turns tutorial on.</summary>
		public static CutsceneTrigger CutsceneTrigger(Transform parent, float x, float y, CutsceneObject cutscene,
			CutsceneEntity actor, TutorialTrigger tutorial = null)
		{
			CutsceneTrigger trigger = Trigger<CutsceneTrigger>("CutsceneTrigger", parent, x, y);
			trigger.destroyTriggerOnTouch = true;
			trigger.cutSceneObject = cutscene;
			trigger.cutsceneEntity = actor;
			trigger.tutorialTrigger = tutorial;
			return trigger;
		}

		public static TutorialTrigger TutorialTrigger(Transform parent, float x, float y, TutorialType type, bool on)
		{
			TutorialTrigger trigger = Trigger<TutorialTrigger>("TutorialTrigger", parent, x, y);
			trigger.tutorialType = type;
			trigger.gameObject.SetActive(on);
			return trigger;
		}

		/// <summary>
		/// A house that asks for a task (amount of it, or character) and says before, on and after;
		/// its reward appears above it once the task is met.
		/// </summary>
		public static HouseTrigger House(Transform parent, float x, float y, string name, TriggerType task, int amount,
			Transform reward, string before, string on, string after, CharacterClass character = CharacterClass.Hero)
		{
			HouseTrigger house = Trigger<HouseTrigger>(name, parent, x, y);
			HouseInfo info = house.gameObject.AddComponent<HouseInfo>();
			info.houseName = name;
			info.triggerType = task;
			info.triggerAmount = amount;
			info.characterTrigger = character;
			info.rewardObject = reward;
			info.preTriggerText = before;
			info.triggerText = on;
			info.postTriggerText = after;
			house.houseInfo = info;
			house.hudTextHolder = Make("hudTextHolder", house.transform, 0, 2.5f).transform;
			house.houseObjectHolder = Make("houseObjectHolder", house.transform, 0, 2.5f).transform;
			return house;
		}

		/// <summary>Five houses, one for each task, between the pit and the exit.</summary>
		static void Houses(Transform parent)
		{
			float y = LevelScene.FloorTop;
			House(parent, 8.5f, y, "Smithy", TriggerType.Character, 0, Gem(1), "Only a warrior can lift my anvil.",
				"Thank you, strong one!", "The anvil is back in place.", CharacterClass.Warrior);
			House(parent, 7, y, "Library", TriggerType.Secrets, 0, Gem(2), "Bring me the lost scroll.", "You found it!", "Happy reading.");
			House(parent, 5.5f, y, "Jeweller", TriggerType.Diamonds, 1, Gem(3), "Show me a gem.", "What a fine gem!", "Come again.");
			House(parent, 4, y, "Baker", TriggerType.Coins, 5, Health(false).transform, "Bread costs 5 coins.", "Here is your bread.", "Enjoy your bread.");
			House(parent, 2.5f, y, "Guard", TriggerType.MonstersKilled, 2, Health(false).transform, "Slay demons for me.", "The road is safer now.", "Thank you, hero.");
		}

		/// <summary>A gem as a prefab, for a house to give.</summary>
		static Transform Gem(int number)
		{
			CollectablePickup gem = Pickup<CollectablePickup>(Prefab("Gem" + number));
			gem.collectableNumber = number;
			gem.textColor = Gold;
			return gem.transform;
		}
	}
}
