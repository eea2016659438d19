using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scene "MainCutscene": the story told after levels 5 and 10, with the hero and a demon as
	/// its actors, near where GameManager puts the camera for it.
	/// </summary>
	public static class CutsceneScene
	{
		public static void Build()
		{
			MainCutscene main = Kit.Add<MainCutscene>("MainCutscene");
			main.cutsceneEntity = Actor("Hero", 29, -10);
			main.secondaryEntity = Actor("Demon", 33, -10);
			main.startCutscenes = new CutsceneObject[]
			{
				Story("Zone1Level5", "The stairs lead down into the dark.", "Who dares come down here?"),
				Story("Zone1Level10", "The Skeleton King is no more.", "The desert will finish you."),
				Story("Zone2Level5", "The sand hides the way on.", "Turn back, little hero."),
				Story("Zone2Level10", "The Zombie Chief falls.", "Mount Gloom awaits you."),
			};
		}

		static CutsceneEntity Actor(string name, float x, float y)
		{
			CutsceneEntity actor = Kit.Add<CutsceneEntity>(name, null, x, y);
			actor.entityName = name;
			actor.freezeOnStart = false;
			return Kit.Fill(actor);
		}

		/// <summary>A main cutscene: the hero speaks, walks, then the demon answers with a roar.</summary>
		static CutsceneIngame Story(string name, string heroLine, string demonLine)
		{
			CutsceneIngame story = Kit.Prefab(name).AddComponent<CutsceneIngame>();
			story.mainCutscene = true;
			story.cutsceneText = new[] { heroLine, demonLine };
			story.cutsceneActor = new[] { CutsceneActor.MainActor, CutsceneActor.SecondaryActor };
			story.cutsceneAction = new[] { CutsceneAction.Move, CutsceneAction.Roar };
			story.cutsceneMovement = new[] { CutsceneMovement.MoveLeft, CutsceneMovement.None };
			story.delay = new[] { 2f, 2f };
			return story;
		}
	}
}
