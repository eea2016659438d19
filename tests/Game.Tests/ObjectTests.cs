using Host;
using UnityEngine;
using Xunit;

/// <summary>The level's objects and the heroes' specials, used through the Special button.</summary>
public class ObjectTests : Fight
{
	const float Floor = LevelScene.FloorTop;
	static string Label => UI.coreUI.specialText.text;
	static bool SpecialShown => UI.coreUI.specialButton.gameObject.activeSelf;

	[Fact]
	public void SpecialButtonNamesWhatTheHeroCanDoAndDoesIt()
	{
		EnterLevel(1);
		Assert.Equal("None", Label);
		Assert.False(SpecialShown);
		Assert.Equal("nothing active here is called Special", Do("tap Special"));

		// Over the key up to the locked door.
		Do("hold Left", "wait 1.2", "release Left", "wait 0.2");
		Assert.Equal("Open", Label);
		Assert.True(SpecialShown);
		Door door = Shell.Find("Door").GetComponent<Door>();
		Do("tap Special", "wait 1");
		Assert.True(door.unlocked);
		Assert.False(Levels.DoesPlayerHaveKey());
		Assert.Equal("None", Label);
		Assert.False(SpecialShown);
	}

	[Fact]
	public void KeyOpensALockedDoorThatElseShowsItsLook()
	{
		EnterLevel(1);
		Door door = null;
		Engine.Build(() =>
		{
			door = Kit.Door(null, 13, Floor, true);
			door.doorDirection = DoorDirection.Right;
		});
		Do("hold Right", "wait 0.5", "release Right", "wait 0.2");
		Assert.Equal("Look", Label);
		Do("tap Special", "wait 0.1");
		Assert.Contains("itemName: Locked Door\n  itemDesc: It needs a key.", Do("look"));
		Do("tap Resume", "wait 0.1");
		Assert.False(door.unlocked);

		Engine.Build(() => Kit.Key(null, X, Y));
		Do("wait 0.2", "tap Special", "wait 1");
		Assert.True(door.unlocked);
		Assert.Equal(13 - 2.98f, door.transform.position.x, 3);
		Assert.Equal(Floor, door.transform.position.y, 3);
	}

	[Fact]
	public void LeverButtonAndTimerSwitchTheirDoors()
	{
		EnterAndChange(2, CharacterClass.Warrior);
		Door[] doors = Shell.Find("Things").GetComponentsInChildren<Door>(false);
		Door pen = doors[1], way = doors[2], button = doors[3], timed = doors[4];
		Lever lever = Shell.Find("Lever").GetComponent<Lever>();

		// The lever behind the locked door set its doors as the level began: the pen open, the way shut.
		Assert.True(pen.unlocked && !way.unlocked);
		Assert.Equal(Floor + 2.98f, pen.transform.position.y, 3);
		Assert.True(lever.lever2.gameObject.activeSelf && !lever.lever1.gameObject.activeSelf);
		Do("hold Left", "wait 1.2", "release Left", "tap Special", "wait 1", "hold Left", "wait 0.7", "release Left", "wait 0.2");
		Assert.Equal("Use", Label);
		Do("tap Special", "wait 1");
		Assert.True(!pen.unlocked && way.unlocked);
		Assert.True(lever.lever1.gameObject.activeSelf && !lever.lever2.gameObject.activeSelf);
		Assert.Equal(Floor, pen.transform.position.y, 3);
		Assert.Equal(Floor + 2.98f, way.transform.position.y, 3);

		// A barrel set on the drop-off point stands on it; set on the button it opens a door, and
		// lifted off, the door shuts.
		Do("hold Left", "wait 0.5", "release Left", "wait 0.2", "tap Special", "wait 1.1");
		Barrel barrel = ((Warrior)Hero.GetActiveCharacter()).AttachedBarrel();
		Do("hold Left", "wait 0.3", "release Left", "wait 0.2");
		Assert.Equal("Drop", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(22.5f, barrel.transform.position.x, 3);
		Do("tap Special", "wait 1.1", "hold Left", "wait 0.5", "release Left", "wait 0.2");
		Assert.Equal("Drop", Label);
		Do("tap Special", "wait 1");
		Assert.True(button.unlocked);
		Assert.Equal("Pick Up", Label);
		Do("tap Special", "wait 1.1");
		Assert.False(button.unlocked);

		// The timed doors open and shut every 2 s.
		Assert.True(WaitUntil(() => timed.unlocked, 2.1f));
		Do("wait 1.9");
		Assert.True(timed.unlocked);
		Do("wait 0.2");
		Assert.False(timed.unlocked);
	}

	[Fact]
	public void ChestGivesTheLevelsRewardOnceAndStaysOpenAfterTheLevel()
	{
		EnterLevel(1);
		Do("hold Left", "wait 1.2", "release Left", "tap Special", "wait 1", "hold Left", "wait 0.6", "release Left", "wait 0.2");
		Assert.Equal("Open", Label);
		Do("tap Special", "wait 0.5");
		string look = Do("look");
		Assert.StartsWith("screens: ChestUI\n", look);
		Assert.Contains("itemName: Heart Charm\n  itemDesc: Demons drop more hearts.", look);
		Assert.Equal(0, Time.timeScale);
		Transform demon = Shell.Find("Skeleton").transform;
		Vector3 frozen = demon.position;
		Do("wait 0.5");
		Assert.Equal(frozen, demon.position);
		Assert.True(Levels.WasChestFoundInThisLevel());
		Assert.Equal(UI.activeMaterial, UI.coreUI.chest.GetComponent<Renderer>().sharedMaterial);
		Do("tap Resume", "wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(frozen, demon.position);
		Do("tap Special", "wait 0.2");
		Assert.False(UI.chestUI.panel.gameObject.activeSelf);

		// Out through the door to the exit, past the gap.
		Do("hold Right", "wait 2.1", "tap Jump", "wait 3.5");
		Assert.True(UI.deathUI.panel.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ShopHeartCharm"));

		// The finger still on Right lifts as the next run begins.
		Do("tap CompleteMenu", "wait 1.5", "tap 1", "wait 1.5", "release Right");
		Assert.False(Levels.WasChestFoundInThisLevel());
		Assert.Contains("Open", Shell.Find("Chest").GetComponent<Chest>().animator.triggers);
	}

	[Fact]
	public void LookShowsEachObjectsNameAndDescriptionUntilResume()
	{
		EnterLevel(2);
		// From the start the barrel; hopping it, the exploder; over the pit, the shut door.
		var ways = new (string[] moves, int entry)[]
		{
			(new string[0], 0),
			(new[] { "hold Right", "tap Jump", "wait 0.6", "release Right", "wait 0.5" }, 5),
			(new[] { "hold Right", "tap Jump", "wait 0.25", "tap Jump", "wait 2.5", "release Right" }, 1),
		};
		foreach (var (moves, entry) in ways)
		{
			Do(moves);
			Do("wait 0.2");
			Assert.Equal("Look", Label);
			Do("tap Special", "wait 0.1");
			string look = Do("look");
			Assert.StartsWith("screens: LookUI\n", look);
			Assert.Contains("itemName: " + UI.lookUI.lookNames[entry] + "\n  itemDesc: " + UI.lookUI.lookDescs[entry], look);
			Assert.True(UI.lookUI.lookObjects[entry].gameObject.activeSelf);
			Assert.Equal(0, Time.timeScale);
			Do("tap Resume", "wait 0.1");
			Assert.False(UI.lookUI.panel.gameObject.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	}

	/// <summary>Into the level, a step back over its change into a hero, and a step forward again.</summary>
	static void EnterAndChange(int level, CharacterClass character)
	{
		EnterLevel(level);
		Do("hold Left", "wait 0.3", "release Left", "hold Right", "wait 0.35", "release Right", "wait 0.2");
		Assert.Equal(character, Hero.GetActiveCharacter().characterClass);
	}

	[Fact]
	public void WarriorCarriesABarrelAndSetsItDownWhereAnExploderBlowsItUp()
	{
		EnterAndChange(2, CharacterClass.Warrior);
		Barrel barrel = Shell.Find("Barrel").GetComponent<Barrel>();
		Assert.Equal("Pick Up", Label);
		Do("tap Special", "wait 1.1");
		Assert.True(Hero.IsCarryingBarrel());
		Assert.Equal("Drop", Label);
		Assert.False(UI.coreUI.attackButton.gameObject.activeSelf);
		Do("tap Jump", "wait 0.1");
		Assert.InRange(Y, Floor + 0.1f, Floor + 0.21f);
		Do("hold Left", "wait 0.3", "release Left", "wait 0.3");
		Assert.Equal(X, barrel.transform.position.x, 0);

		// Set down on the ground in front of him, it stays.
		Do("tap Special", "wait 1");
		Assert.False(Hero.IsCarryingBarrel());
		Assert.Equal(X + 0.75f, barrel.transform.position.x, 3);
		Assert.Equal(Floor, barrel.transform.position.y, 3);
		Assert.True(UI.coreUI.attackButton.gameObject.activeSelf);

		// Set down on the exploder, it blows up and leaves its loot.
		Do("tap Special", "wait 1.1", "hold Right", "wait 0.8", "release Right", "wait 0.1");
		Assert.Equal("Drop", Label);
		int coins = Levels.GetCoins();
		Do("tap Special", "wait 0.1");
		Assert.Equal(13, X, 3);
		Assert.True(barrel != null);
		Do("wait 0.2");
		Assert.True(barrel == null);
		Assert.NotNull(Shell.Find("Explosion(Clone)"));
		Do("wait 0.5", "hold Right", "wait 0.3", "release Right");
		Assert.Equal(coins + 10, Levels.GetCoins());
	}

	[Fact]
	public void MageLevitatesAndTeleportsHimselfAndBarrels()
	{
		EnterAndChange(6, CharacterClass.Mage);
		Assert.Contains("hud: Mage", Do("look"));
		Assert.True(Hero.characters[3].gameObject.activeSelf && !Hero.characters[0].gameObject.activeSelf);
		Teleporter[] pads = Shell.Find("Things").GetComponentsInChildren<Teleporter>(false);
		Barrel barrel = pads[0].attachedBarrel;
		Do("wait 0.5");
		Assert.Equal("Levitate", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(Floor + 2, Y, 1);
		Assert.Equal("Fall", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(Floor, Y, 3);

		// From the pad under the barrel, the barrel goes to the pad's other end.
		Do("hold Right", "wait 0.2", "release Right", "wait 0.2");
		Assert.Equal("Teleport", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(6, barrel.transform.position.x, 3);
		Assert.True(pads[1].attachedBarrel == barrel && pads[0].attachedBarrel == null);

		// With the barrel on the far side he can't go there: the look tells why.
		Do("hold Right", "wait 0.2", "release Right", "wait 0.2");
		Assert.Equal("Look", Label);
		Do("tap Special", "wait 0.1");
		Assert.Contains("itemDesc: Something already stands on the other side.", Do("look"));
		Do("tap Resume", "hold Left", "wait 0.9", "release Left", "wait 0.2");
		Assert.Equal("Teleport", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(3, X, 3);
		Assert.Equal(Floor, Y, 3);
	}

	[Fact]
	public void ThiefSneaksIntoRogueModeAndLeavesItWhenHeAttacks()
	{
		EnterAndChange(7, CharacterClass.Thief);
		float x = X;
		Do("hold Right", "wait 0.4", "release Right");
		float walked = x - X;

		// At the lever only a rogue can pull, he stands still until he can sneak.
		Door door = Shell.Find("Things").GetComponentsInChildren<Door>(false)[1];
		Assert.Equal("None", Label);
		Do("wait 0.6");
		Assert.Equal("Sneak", Label);
		Do("tap Special", "wait 1.1");
		Assert.True(Hero.IsInRogueMode());
		Assert.Equal("Use", Label);
		Do("tap Special", "wait 0.6");
		Assert.True(door.unlocked);

		x = X;
		Do("hold Left", "wait 0.4", "release Left");
		Assert.True(X - x > walked, "rogue " + (X - x) + ", plain " + walked);

		// Over the pit, the plain lever is not for a rogue; attacking ends rogue mode.
		Do("hold Right", "wait 0.5", "tap Jump");
		Assert.True(WaitUntil(() => X < 8.2f, 2));
		Do("release Right", "wait 0.3");
		Assert.Equal("None", Label);
		Do("tap Attack", "wait 0.6");
		Assert.False(Hero.IsInRogueMode());
		Assert.Equal("Use", Label);
	}

	[Fact]
	public void DruidGlidesAsAnOwlAndSummonsTheImpAtACircle()
	{
		EnterAndChange(8, CharacterClass.Druid);
		Druid druid = (Druid)Hero.GetActiveCharacter();
		Do("hold Right", "wait 0.1", "tap Jump", "wait 0.25", "tap Jump");
		Assert.True(WaitUntil(() => X < 12.2f, 1));
		Do("release Right", "wait 1");
		Assert.Equal(Floor + 2, Y, 3);

		// Jumping off the ledge over the pit, he turns into the owl and glides down across it.
		Do("hold Right", "wait 0.1", "tap Jump");
		Assert.True(WaitUntil(() => Label == "Turn to Owl", 1));
		Do("tap Special");
		Assert.True(druid.owl.gameObject.activeSelf && !druid.characterRenderer.gameObject.activeSelf);
		float x = X, y = Y;
		Do("wait 0.5");
		Assert.Equal(x - 2.5f, X, 1);
		Assert.Equal(y - 1, Y, 1);
		Assert.True(WaitUntil(() => Y == Floor, 1.5f));
		Do("wait 0.1");
		Assert.True(!druid.owl.gameObject.activeSelf && druid.characterRenderer.gameObject.activeSelf);

		// At one circle he summons the imp, which walks back to the other to return to the druid.
		Assert.True(WaitUntil(() => Label == "Summon Doubtling", 1));
		Do("release Right", "tap Special", "wait 0.7");
		Assert.Equal(5, Hero.activeCharacter);
		Assert.False(UI.coreUI.jumpButton.gameObject.activeSelf || UI.coreUI.attackButton.gameObject.activeSelf);
		Do("hold Left");
		Assert.True(WaitUntil(() => X > 6.8f, 4));
		Do("release Left", "wait 0.1");
		Assert.Equal("Return to Druid", Label);
		Do("tap Special", "wait 0.7");
		Assert.Equal(4, Hero.activeCharacter);
	}

	[Fact]
	public void SpikesAndDemonsTakeHeartsUntilTheHeroDiesAndTheLevelLoadsAgain()
	{
		EnterLevel(9);
		Renderer body = Hero.GetActiveCharacter().characterRenderer;
		Do("hold Left", "wait 0.25", "release Left");
		Assert.Equal(2, Hero.GetHealth());
		Assert.Equal(Game.damagedColor, body.material.color);
		Do("wait 0.2");
		Assert.Equal(Game.normalColor, body.material.color);
		Do("wait 0.3");
		Assert.Equal(2, Hero.GetHealth());

		// Off the spikes; once he is no longer safe a demon's swipe takes a heart, and walking
		// away into another demon the touch takes the last.
		Do("hold Left", "wait 0.3", "release Left", "wait 0.6");
		Engine.Build(() =>
		{
			Kit.Enemy(null, X - 1.2f, Floor, 0, InitialFacing.LeftFacing).speed = 0;
			Enemy harmless = Kit.Enemy(null, 17, Floor, 0, InitialFacing.LeftFacing);
			harmless.speed = 0;
			harmless.hasAnAttack = false;
		});
		Do("wait 1");
		Assert.Equal(1, Hero.GetHealth());
		Player first = Hero;
		Do("hold Left", "wait 0.5", "release Left");
		for (int i = 0; i < 60 && Hero.GetHealth() > 0; i++) Do("wait 0.02");
		Assert.Equal(0, Hero.GetHealth());
		Assert.False(Game.IsGameActive());
		Do("wait 0.95");
		Assert.False(UI.loadingUI.panel.gameObject.activeSelf);
		Do("wait 0.1");
		Assert.True(UI.loadingUI.panel.gameObject.activeSelf);
		Do("wait 0.2");
		Assert.True(first == null);
		Assert.Equal("Zone1Level9", Application.loadedLevelName);
		Do("wait 1");
		Assert.True(Game.IsGameActive());
		Assert.Equal(3, Hero.GetHealth());
	}

	[Fact]
	public void StandingInASecretPassageShowsTheSecretAndFadesTheFakeBlocks()
	{
		EnterLevel(9);
		Level level = Levels.GetActiveLevel();
		Renderer block = Shell.Find("FakePassage").GetComponent<FakePassage>().passageRender;
		Do("hold Left", "wait 1.2", "release Left", "tap Special", "wait 1");
		Assert.False(level.secret.activeSelf);
		Assert.Equal(1, block.material.color.a);

		Do("hold Left", "wait 0.8", "release Left", "wait 0.2");
		Assert.True(level.secret.activeSelf);
		Assert.Equal(0, block.material.color.a);
		Do("hold Right", "wait 0.8", "release Right", "wait 0.2");
		Assert.False(level.secret.activeSelf);
		Assert.Equal(1, block.material.color.a);
	}

	/// <summary>The camera root eases toward its place: near enough after one and a half seconds.</summary>
	static void CameraAt(float x, float y, float z)
	{
		Do("wait 1.5");
		Vector3 at = Game.cameraController.cameraRoot.position;
		Assert.True((at - new Vector3(x, y, z)).magnitude < 0.05f, "camera at " + at);
	}

	[Fact]
	public void CameraFollowsTheHeroZoomsOutInATriggerAndStaysStillOnBossLevels()
	{
		// Its height stays in the level's bounds: for 12 rows no lower than -7.
		EnterLevel(9);
		Assert.Equal(new Vector3(LevelScene.Start, -7, 0), Game.cameraController.cameraRoot.position);
		Do("hold Left", "wait 0.1", "release Left");
		CameraAt(X, -7, 0);

		// Before the pit it zooms out.
		Do("hold Right", "wait 0.4", "release Right");
		CameraAt(X, -7, 5);
		Do("hold Left", "wait 0.3", "release Left");
		CameraAt(X, -7, 0);

		// On a boss level it stays put, wherever the hero goes.
		Level level = Levels.GetActiveLevel();
		Engine.Build(() => level.bossMonster = Kit.Enemy(null, 25, Floor, 6, InitialFacing.LeftFacing));
		level.boss = true;
		Do("hold Right", "wait 0.3", "release Right");
		Assert.Equal(new Vector3(12.5f, -18, 2.8f), Game.cameraController.cameraRoot.position);
	}
}
