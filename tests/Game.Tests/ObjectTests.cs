using Host;
using UnityEngine;
using Xunit;

/// <summary>The level's objects and the heroes' specials, used through the Special button.</summary>
public class ObjectTests : Play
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
		EnterLevel(1);
		Become(CharacterClass.Warrior);
		Door a = null, b = null, c = null;
		Lever lever = null;
		Engine.Build(() =>
		{
			a = Kit.Door(null, 5, Floor, false);
			b = Kit.Door(null, 6, Floor, false);
			c = Kit.Door(null, 7, Floor, false);
			lever = Kit.Lever(null, 15, Floor, new[] { a }, new[] { b });
			Kit.GameButton(null, 12.5f, Floor, null, new[] { c });
			Kit.Barrel(null, 13.2f, Floor);
		});

		// The lever behind him set its doors as the level began: a open, b shut.
		Do("wait 1");
		Assert.True(a.unlocked && !b.unlocked);
		Assert.Equal(Floor + 2.98f, a.transform.position.y, 3);
		Assert.True(lever.lever2.gameObject.activeSelf && !lever.lever1.gameObject.activeSelf);
		Do("hold Left", "wait 0.2", "release Left", "wait 0.2");
		Assert.Equal("Use", Label);
		Do("tap Special", "wait 1");
		Assert.True(!a.unlocked && b.unlocked);
		Assert.True(lever.lever1.gameObject.activeSelf && !lever.lever2.gameObject.activeSelf);
		Assert.Equal(Floor, a.transform.position.y, 3);
		Assert.Equal(Floor + 2.98f, b.transform.position.y, 3);

		// A barrel set on the button opens c; lifted off, c shuts.
		Do("hold Right", "wait 0.2", "release Right", "wait 0.2", "tap Special", "wait 1.1");
		Do("hold Right", "wait 0.3", "release Right", "wait 0.2");
		Assert.Equal("Drop", Label);
		Do("tap Special", "wait 1");
		Assert.True(c.unlocked);
		Do("hold Right", "wait 0.1", "release Right", "wait 0.2");
		Assert.Equal("Pick Up", Label);
		Do("tap Special", "wait 1.1");
		Assert.False(c.unlocked);

		// Timed doors switch 1 + 2 s after they are placed, then every 2 s: the first switch
		// turns off, which opens the doors for "off".
		Door timed = null;
		Engine.Build(() => Kit.MoveDoors(null, null, new[] { timed = Kit.Door(null, 3, Floor, false) }, 1, 2));
		Do("wait 2.9");
		Assert.False(timed.unlocked);
		Do("wait 0.2");
		Assert.True(timed.unlocked);
		Do("wait 2");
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
		EnterLevel(1);
		// Each with the entry of the look screen that tells of it.
		var objects = new (System.Func<Component> build, int entry)[]
		{
			(() => Kit.Barrel(null, 13.2f, Floor), 0),
			(() => Kit.Door(null, 13.3f, Floor, false), 1),
			(() => Kit.Door(null, 13.3f, Floor, true), 2),
			(() => Kit.Teleporters(null, 14, 5, Floor)[0], 4),
			(() => Kit.BarrelExploder(null, 14, Floor), 5),
			(() => Kit.GameButton(null, 14, Floor, null, null), 6),
			(() => Kit.SummonCircle(null, 13.5f, Floor), 7),
		};
		foreach (var (build, entry) in objects)
		{
			Component thing = null;
			Engine.Build(() => thing = build());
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
			Object.Destroy(thing.gameObject);
		}
	}

	[Fact]
	public void WarriorCarriesABarrelAndSetsItDownWhereAnExploderBlowsItUp()
	{
		EnterLevel(1);
		Become(CharacterClass.Warrior);
		Barrel barrel = null;
		Engine.Build(() => barrel = Kit.Barrel(null, 13.2f, Floor, Kit.Coin(10).transform));
		Do("wait 0.2");
		Assert.Equal("Pick Up", Label);
		Do("tap Special", "wait 1.1");
		Assert.True(Hero.IsCarryingBarrel());
		Assert.Equal("Drop", Label);
		Assert.False(UI.coreUI.attackButton.gameObject.activeSelf);
		Do("tap Jump", "wait 0.1");
		Assert.InRange(Y, Floor + 0.1f, Floor + 0.21f);
		Do("hold Right", "wait 0.3", "release Right", "wait 0.3");
		Assert.Equal(X, barrel.transform.position.x, 0);

		// Set down on the ground in front of him, it stays.
		Do("tap Special", "wait 1");
		Assert.False(Hero.IsCarryingBarrel());
		Assert.Equal(X - 0.75f, barrel.transform.position.x, 3);
		Assert.Equal(Floor, barrel.transform.position.y, 3);
		Assert.True(UI.coreUI.attackButton.gameObject.activeSelf);

		// Set down on an exploder, it blows up and leaves its loot.
		Engine.Build(() => Kit.BarrelExploder(null, 12, Floor));
		Do("tap Special", "wait 1.1", "hold Right", "wait 0.2", "release Right", "wait 0.1");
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
		EnterLevel(1);
		Become(CharacterClass.Mage);
		Teleporter[] barrelPair = null;
		Barrel barrel = null;
		Engine.Build(() =>
		{
			// A barrel stands on the first of a pair; the hero stands between two pairs.
			barrelPair = Kit.Teleporters(null, 12.8f, 6, Floor);
			barrel = Kit.Barrel(null, 12.8f, Floor);
			barrel.attachedBarrelDropOffPoint = barrelPair[0];
			barrelPair[0].attachedBarrel = barrel;
			Kit.Teleporters(null, 16, 3, Floor);
		});
		Do("wait 0.5");
		Assert.Equal("Levitate", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(Floor + 2, Y, 1);
		Assert.Equal("Fall", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(Floor, Y, 3);

		Do("hold Right", "wait 0.2", "release Right", "wait 0.2");
		Assert.Equal("Teleport", Label);
		Do("tap Special", "wait 1");
		Assert.Equal(6, barrel.transform.position.x, 3);
		Assert.True(barrelPair[1].attachedBarrel == barrel && barrelPair[0].attachedBarrel == null);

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
		EnterLevel(1);
		Become(CharacterClass.Thief);
		Do("hold Right", "wait 0.4", "release Right");
		float walked = LevelScene.Start - X;
		Assert.Equal("None", Label);

		// A lever only a rogue can pull stands before him.
		Door door = null;
		Engine.Build(() => Kit.Lever(null, X - 0.5f, Floor, null, new[] { door = Kit.Door(null, 3, Floor, false) }, true));
		Do("wait 0.6");
		Assert.Equal("Sneak", Label);
		Do("tap Special", "wait 1.1");
		Assert.True(Hero.IsInRogueMode());
		Assert.Equal("Use", Label);
		Do("tap Special", "wait 0.6");
		Assert.True(door.unlocked);

		float x = X;
		Do("hold Left", "wait 0.4", "release Left");
		Assert.True(X - x > walked, "rogue " + (X - x) + ", plain " + walked);
		Do("tap Attack", "wait 0.6");
		Assert.False(Hero.IsInRogueMode());
	}

	[Fact]
	public void DruidGlidesAsAnOwlAndSummonsTheImpAtACircle()
	{
		EnterLevel(1);
		Become(CharacterClass.Druid);
		Druid druid = (Druid)Hero.GetActiveCharacter();
		Do("tap Jump", "wait 0.3", "tap Jump", "wait 0.3");
		Assert.Equal("Turn to Owl", Label);
		Do("tap Special");
		Assert.True(druid.owl.gameObject.activeSelf && !druid.characterRenderer.gameObject.activeSelf);
		float x = X, y = Y;
		Do("wait 0.5");
		Assert.Equal(x - 2.5f, X, 1);
		Assert.Equal(y - 1, Y, 1);
		Do("wait 2");
		Assert.Equal(Floor, Y, 3);
		Assert.True(!druid.owl.gameObject.activeSelf && druid.characterRenderer.gameObject.activeSelf);

		Engine.Build(() => Kit.SummonCircle(null, X - 0.5f, Floor));
		Do("wait 0.2");
		Assert.Equal("Summon Doubtling", Label);
		Do("tap Special", "wait 0.7");
		Assert.Equal(5, Hero.activeCharacter);
		Assert.False(UI.coreUI.jumpButton.gameObject.activeSelf || UI.coreUI.attackButton.gameObject.activeSelf);
		Assert.Equal("Return to Druid", Label);
		Do("tap Special", "wait 0.7");
		Assert.Equal(4, Hero.activeCharacter);
	}

	[Fact]
	public void SpikesAndDemonsTakeHeartsUntilTheHeroDiesAndTheLevelLoadsAgain()
	{
		EnterLevel(1);
		Renderer body = Hero.GetActiveCharacter().characterRenderer;
		Engine.Build(() => Kit.Spikes(null, X, Floor, true));
		Do("wait 0.1");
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
		Assert.Equal(16.8f, X, 3);
		Do("wait 0.95");
		Assert.False(UI.loadingUI.panel.gameObject.activeSelf);
		Do("wait 0.1");
		Assert.True(UI.loadingUI.panel.gameObject.activeSelf);
		Do("wait 0.2");
		Assert.True(first == null);
		Assert.Equal("Zone1Level1", Application.loadedLevelName);
		Do("wait 1");
		Assert.True(Game.IsGameActive());
		Assert.Equal(3, Hero.GetHealth());
	}

	[Fact]
	public void StandingInASecretPassageShowsTheSecretAndFadesTheFakeBlocks()
	{
		EnterLevel(1);
		Level level = Levels.GetActiveLevel();
		FakePassage fake = null;
		Engine.Build(() =>
		{
			Kit.SecretPassage(level, 12.5f, Floor, 1);
			fake = Kit.FakePassage(null, 12, Floor + 1);
		});
		Renderer block = fake.passageRender;
		Do("wait 0.2");
		Assert.False(level.secret.activeSelf);
		Assert.Equal(1, block.material.color.a);

		Do("hold Right", "wait 0.3", "release Right", "wait 0.2");
		Assert.True(level.secret.activeSelf);
		Assert.Equal(0, block.material.color.a);
		Do("hold Left", "wait 0.3", "release Left", "wait 0.2");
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
		EnterLevel(1);
		Assert.Equal(new Vector3(LevelScene.Start, -7, 0), Game.cameraController.cameraRoot.position);
		Do("hold Left", "wait 0.5", "release Left");
		CameraAt(X, -7, 0);

		Engine.Build(() => Kit.ZoomoutTrigger(null, X, Floor, 2, 2));
		CameraAt(X, -7, 5);
		Do("hold Right", "wait 0.5", "release Right");
		CameraAt(X, -7, 0);

		// On a boss level it stays put, wherever the hero goes.
		Level level = Levels.GetActiveLevel();
		Engine.Build(() => level.bossMonster = Kit.Enemy(null, 25, Floor, 6, InitialFacing.LeftFacing));
		level.boss = true;
		Do("hold Right", "wait 0.3", "release Right");
		Assert.Equal(new Vector3(12.5f, -18, 2.8f), Game.cameraController.cameraRoot.position);
	}
}
