/*
 * Tests level completion, cutscenes, tutorial triggers and house tasks through the shared Fight
 * base. Each test enters or sets up a level and feeds scripted taps, holds and waits through Do.
 * It then checks the loaded scene, which UI panels are active, PlayerPrefs values and the text
 * returned by "look". CompleteLevel and Touch place objects onto the hero through Engine.Build, so
 * the game's own trigger handling runs. The wait lengths decide which step of a timed sequence
 * each assertion lands in.
 */
using Host;
using UnityEngine;
using Xunit;

public class StoryTests : Fight
{
	/// <summary>
	/// Floor height of the level scene, used as the y when the tests place the hero.
	/// </summary>
	const float Floor = LevelScene.FloorTop;

	static CoreUI Core => UI.coreUI;

	/// <summary>
	/// Uses activeSelf, so a panel counts as shown even when a parent of it is inactive.
	/// </summary>
	static bool Shows(UIMaster screen) => screen.panel.gameObject.activeSelf;

	/// <summary>Puts the level's exit next to the hero, as a scene would, and waits for its screen.</summary>
	static void CompleteLevel()
	{
		// The exit is created on the hero so they overlap at once; after 0.1 seconds the death UI
		// must be up, since it serves as the completion screen tapped below.
		Engine.Build(() => Object.Instantiate(Levels.levelComplete, Hero.transform.position, Quaternion.identity));
		Do("wait 0.1");
		Assert.True(Shows(UI.deathUI));
	}

	/// <summary>Puts something next to the hero, as a scene would, and lets the hero touch it.</summary>
	static void Touch(System.Func<Component> thing)
	{
		// The component the factory returns is moved onto the hero inside Engine.Build, and 0.3
		// seconds gives the touch time to register.
		Engine.Build(() => thing().transform.position = Hero.transform.position);
		Do("wait 0.3");
	}

	[Fact]
	public void NextLevelLoadsTheNextLevel()
	{
		EnterLevel(1);
		CompleteLevel();
		// From level 1, NextLevel must load Zone1Level2 with the game active and the HUD shown
		// again.
		Do("tap NextLevel", "wait 1.5");
		Assert.Equal("Zone1Level2", Application.loadedLevelName);
		Assert.True(Game.IsGameActive());
		Assert.True(Shows(Core));
	}

	[Fact]
	public void CompleteMenuGoesToTheZonesLevelList()
	{
		EnterLevel(1);
		CompleteLevel();
		Do("tap CompleteMenu", "wait 1.5");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(UI.menuUI.menu1.gameObject.activeInHierarchy);
		// The menu opens on its first page for the zone just played, whose title look reports.
		Assert.Contains("zoneTitle: Grasslands of Doubt", Do("look"));
	}

	[Fact]
	public void ShopFromCompleteOpensTheShopOnceTheLoadingScreenIsGone()
	{
		EnterLevel(1);
		CompleteLevel();
		// At 0.6 seconds the menu scene is loaded but the loading screen still covers it and the
		// shop is hidden; 0.5 seconds later the order has flipped.
		Do("tap ShopFromComplete", "wait 0.6");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shows(UI.loadingUI));
		Assert.False(Shows(UI.shopUI));
		Do("wait 0.5");
		Assert.False(Shows(UI.loadingUI));
		Assert.True(Shows(UI.shopUI));
	}

	[Fact]
	public void AfterLevel5TheMainCutsceneTellsTheStoryStepByStepAndEndsInTheMenu()
	{
		// Played to the exit: the guard struck between his swings, the pit double-jumped, then a
		// run over the archer's arrow and the archer and past the minions.
		EnterLevel(5);
		Do("wait 0.8", "hold Right", "wait 0.2", "release Right", "tap Attack", "wait 0.95", "hold Right", "tap Jump",
			"wait 0.3", "tap Jump", "wait 1", "tap Jump", "wait 0.4", "tap Jump", "wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("zone1level5completed"));
		Assert.Equal(2, Hero.GetHealth());
		// After level 5 there is no next-level button, and CompleteMenu leads into the
		// MainCutscene scene instead of the menu.
		Assert.False(UI.deathUI.nextLevelButton.gameObject.activeSelf);
		Do("tap CompleteMenu", "wait 2");
		Assert.Equal("MainCutscene", Application.loadedLevelName);
		Assert.False(Shows(Core));
		Assert.Contains("cutsceneTitleText: Hero\n  cutsceneChatText: The stairs lead down into the dark.", Do("look"));
		MainCutscene main = Shell.Find("MainCutscene").GetComponent<MainCutscene>();
		// By the first line the hero entity has already walked past x 29.5.
		Assert.True(main.cutsceneEntity.transform.position.x > 29.5f);

		Do("wait 2.5");
		Assert.Contains("cutsceneTitleText: Demon\n  cutsceneChatText: Who dares come down here?", Do("look"));
		Assert.Contains("Roar", main.secondaryEntity.animator.triggers);
		// The hero's x is recorded at the demon's line and must be unchanged a second later, which
		// shows the walk has stopped.
		float heroStopped = main.cutsceneEntity.transform.position.x;
		Do("wait 1");
		Assert.Equal(heroStopped, main.cutsceneEntity.transform.position.x);

		// With no input, the cutscene ends on its own and returns to the menu's first page.
		Do("wait 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shows(UI.menuUI));
		Assert.True(UI.menuUI.menu1.gameObject.activeInHierarchy);
	}

	[Fact]
	public void CloseEndsTheCutsceneAtOnceAndAfterZone2Level10ComesTheComingUpScreen()
	{
		// Progress is saved directly so the menu path below can reach zone 2's Boss level without
		// playing the zone.
		Levels.CompleteLevel(1, 10);
		Levels.CompleteLevel(2, 9);
		Do("tap Start", "wait 1", "tap MenuZone2", "wait 1.5", "tap Boss", "wait 1.5");
		CompleteLevel();
		Do("tap CompleteMenu", "wait 2");
		Assert.Contains("cutsceneChatText: The Zombie Chief falls.", Do("look"));

		// CloseCutscene hides the holder with no wait at all, and a second later CominUpUI is
		// first in the look output.
		Do("tap CloseCutscene");
		Assert.False(Core.cutsceneHolder.gameObject.activeSelf);
		Assert.True(Shows(UI.comingUpUI));
		Do("wait 1");
		Assert.StartsWith("screens: CominUpUI\n", Do("look"));
	}

	[Fact]
	public void CutsceneTriggerPlaysItsStepsOverTheHudThenSavesTheDemonFoundAndTurnsOnItsTutorial()
	{
		EnterLevel(3);
		// The level's opening cutscene is closed first so that the trigger's own cutscene is the
		// one being checked.
		Do("tap CloseCutscene", "wait 1.5");
		Enemy boar = Shell.Find("Boar").GetComponent<Enemy>();
		// Passing true includes inactive children; the tutorial trigger starts off and is switched
		// on only when the cutscene ends.
		GameObject tutorial = Shell.Find("Things").GetComponentsInChildren<TutorialTrigger>(true)[0].gameObject;
		Assert.False(tutorial.activeSelf);
		// x 9 lies inside the cutscene trigger, so 0.1 seconds later the cutscene is on and the
		// HUD is hidden.
		Hero.transform.position = new Vector3(9, Floor, 0);
		Do("wait 0.1");
		Assert.True(Levels.IsCutsceneOn());
		Assert.False(Shows(Core));
		Assert.True(Core.cutsceneHolder.gameObject.activeSelf);

		Do("wait 1.6");
		Assert.Contains("cutsceneTitleText: Boar\n  cutsceneChatText: Who goes there?", Do("look"));
		Assert.Contains("Roar", boar.GetCutsceneEntity().animator.triggers);
		Do("wait 2");
		Assert.Contains("cutsceneChatText: Catch me if you can!", Do("look"));
		Do("wait 1.2");
		// The boar has run back to about x 1, compared to one decimal place.
		Assert.Equal(1f, boar.transform.position.x, 1);
		Assert.DoesNotContain("cutsceneChatText", Do("look"));
		// boarFound is still 0 here; it is saved only when the cutscene finishes after the next
		// 1.5 seconds.
		Assert.Equal(0, PlayerPrefs.GetInt("boarFound"));

		Do("wait 1.5");
		Assert.False(Levels.IsCutsceneOn());
		Assert.True(Shows(Core));
		Assert.False(Core.cutsceneHolder.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("boarFound"));
		Assert.True(tutorial.activeSelf);
	}

	[Fact]
	public void StartCutsceneOverBlackShowsItsLinesAndPictures()
	{
		EnterLevel(3);
		// The cutscene pictures are indexed by CutsceneObjects values.
		GameObject staircase = Core.cutsceneObjects[(int)CutsceneObjects.Staircase];
		Assert.True(Levels.IsCutsceneOn());
		// The opening cutscene starts over full black (alpha 1) and has faded to 0 by the end.
		Assert.Equal(1f, Core.cutsceneBlack.alpha);
		Assert.Contains("cutsceneMainText: Long ago a staircase led down into the dark.", Do("look"));
		Assert.True(staircase.activeSelf);

		Do("wait 2.5");
		Assert.Contains("cutsceneMainText: Nobody who went down came back.", Do("look"));
		Assert.False(staircase.activeSelf);

		Do("wait 4");
		Assert.False(Levels.IsCutsceneOn());
		Assert.True(Shows(Core));
		Assert.Equal(0f, Core.cutsceneBlack.alpha);
	}

	[Fact]
	public void TutorialTriggerShowsItsMessage()
	{
		EnterLevel(1);
		Assert.DoesNotContain("Hold left or right to walk.", Do("look"));
		Touch(() => Kit.TutorialTrigger(null, 0, 0, TutorialType.Movement, true));
		Assert.Contains("TutorialUI:\n  text: Hold left or right to walk.", Do("look"));
	}

	[Fact]
	public void HousesSayTheirTextBeforeOnAndAfterTheirTasksShowTheirRewardsAndTheBakerTakesItsCoins()
	{
		EnterLevel(4);
		// Passing false skips inactive children; the five houses must come back in the same order
		// as the before, on and after arrays.
		HouseTrigger[] houses = Shell.Find("Things").GetComponentsInChildren<HouseTrigger>(false);
		string Visit(int house)
		{
			// Visit moves the hero onto a house and returns look output after 0.3 seconds.
			Hero.transform.position = houses[house].transform.position;
			return Do("wait 0.3", "look");
		}

		string[] before = { "Smithy: Only a warrior can lift my anvil.", "Library: Bring me the lost scroll.",
			"Jeweller: Show me a gem.", "Baker: Bread costs 5 coins.", "Guard: Slay demons for me. (0/2)" };
		for (int i = 0; i < houses.Length; i++)
		{
			Assert.Contains(before[i], Visit(i));
			Assert.False(houses[i].houseObjectHolder.gameObject.activeSelf);
		}

		// Back at the start: the change into the warrior, the key, and past the door two demons
		// and the scroll; then the coins before the pit.
		Hero.transform.position = new Vector3(LevelScene.Start, Floor, 0);
		Do("hold Left", "wait 1.2", "release Left", "tap Special", "wait 1");
		Assert.Equal(CharacterClass.Warrior, Hero.GetActiveCharacter().characterClass);
		Enemy[] demons = Shell.Find("Things").GetComponentsInChildren<Enemy>(false);
		// The guard's counter is read between the two kills, then the hero goes back to the fight
		// spot.
		Slay(demons[1]);
		Vector3 fight = Hero.transform.position;
		Assert.Contains("Guard: Slay demons for me. (1/2)", Visit(4));
		Hero.transform.position = fight;
		Slay(demons[0]);
		Take(Shell.Find("Scroll").transform);
		int coins = Levels.GetCoins();
		Do("hold Right");
		// Walking right until x drops under 12.5, within 6 seconds, collects 6 coins on the way.
		Assert.True(WaitUntil(() => X < 12.5f, 6));
		Do("release Right");
		Assert.Equal(coins + 6, Levels.GetCoins());

		string[] on = { "Smithy: Thank you, strong one!", "Library: You found it!", "Jeweller: What a fine gem!",
			"Baker: Here is your bread.", "Guard: The road is safer now." };
		string[] after = { "Smithy: The anvil is back in place.", "Library: Happy reading.", "Jeweller: Come again.",
			"Baker: Enjoy your bread.", "Guard: Thank you, hero." };
		for (int i = 0; i < houses.Length; i++)
		{
			Assert.Contains(on[i], Visit(i));
			Assert.True(houses[i].houseObjectHolder.gameObject.activeSelf);
			// Each finished task puts exactly one reward object in its house holder.
			Assert.Equal(1, houses[i].houseObjectHolder.childCount);
			if (i == 0) Do("tap Jump", "wait 1"); // the smithy's gem, for the jeweller
			if (i == 3) Assert.Contains("-5", Hero.playerHudText.Showing);
		}
		// The count is coins + 6 − 5 = coins + 1, because the baker took 5.
		Assert.Equal(coins + 1, Levels.GetCoins());
		for (int i = 0; i < houses.Length; i++) Assert.Contains(after[i], Visit(i));
		// Visiting the baker again after the task does not charge again.
		Assert.Equal(coins + 1, Levels.GetCoins());
	}
}
