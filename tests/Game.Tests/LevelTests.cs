using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Playing the plain level of zone 1 with the HUD's touch buttons.</summary>
public class LevelTests : Play
{

	static bool Lit(Transform icon) => icon.GetComponent<Renderer>().sharedMaterial == UI.activeMaterial;

	[Fact]
	public void HoldingLeftOrRightWalksThatWayUntilReleasedOrAWallStopsHim()
	{
		EnterLevel(1);
		Do("hold Right", "wait 0.2");
		Assert.True(X < LevelScene.Start - 0.5f);
		Do("release Right");
		float stopped = X;
		Do("wait 0.5");
		Assert.Equal(stopped, X);

		// A held button that the pause screen hides lets go.
		Do("hold Right", "tap Pause", "tap Resume", "wait 0.3");
		Assert.Equal(stopped, X);

		// Left walks the other way, over the key, up to the locked door at x = 18.
		Do("hold Left", "wait 2");
		Assert.Equal(18 - 0.5f - 0.3f, X, 2);
		Assert.Equal(LevelScene.FloorTop, Y, 2);
	}

	[Fact]
	public void JumpRisesAndLandsAndJumpsOnceMoreInTheAir()
	{
		EnterLevel(1);
		Do("tap Jump", "wait 0.3");
		float first = Y;
		Assert.True(first > LevelScene.FloorTop + 1.5f);
		Do("tap Jump", "wait 0.3");
		Assert.True(Y > first + 1f);
		float second = Y;
		Do("tap Jump", "wait 0.3");
		Assert.True(Y < second);
		Do("wait 2");
		Assert.Equal(LevelScene.FloorTop, Y, 2);
		Do("tap Jump", "wait 0.3");
		Assert.True(Y > LevelScene.FloorTop + 1.5f);
	}

	[Fact]
	public void AttacksWearAnEnemyDownAndItsDeathCountsAndDropsLoot()
	{
		EnterLevel(1);
		Enemy enemy = null;
		Engine.Build(() =>
		{
			enemy = Kit.Enemy(null, LevelScene.Start - 1, LevelScene.FloorTop, 0, InitialFacing.LeftFacing);
			enemy.speed = 0;
		});
		int total = PlayerPrefs.GetInt("TotalMonsters");
		Do("tap Attack", "wait 0.6");
		Assert.Equal(2, enemy.GetHealth());
		Do("tap Attack", "wait 0.6");
		Assert.Equal(1, enemy.GetHealth());
		Do("tap Attack", "wait 0.6");
		Assert.True(enemy.IsDead());
		Assert.Equal(1, Levels.GetMonstersKilled());
		Assert.Equal(total + 1, PlayerPrefs.GetInt("TotalMonsters"));
		Assert.Contains(Engine.Roots, go => go.GetComponent<Loot>() != null);
		Do("wait 1");
		Assert.True(enemy == null);
	}

	[Fact]
	public void PickupsAddCoinsHeartsKeyGemAndScrollToTheHud()
	{
		EnterLevel(1);
		Assert.False(Lit(UI.coreUI.key));
		Do("hold Left", "wait 1.2", "release Left");
		Assert.True(Levels.DoesPlayerHaveKey());
		Assert.True(Lit(UI.coreUI.key));

		// As the Warrior (four hearts) he has three, so a heart adds one and a second adds none.
		Engine.Build(() =>
		{
			Kit.CharacterChange(null, 16.2f, LevelScene.FloorTop, CharacterClass.Warrior);
			Kit.Heart(null, 15.4f, LevelScene.FloorTop);
			Kit.Heart(null, 14.6f, LevelScene.FloorTop);
			Kit.Collectable(null, 13.8f, LevelScene.FloorTop, 2);
			Kit.Collectable(null, 11.9f, LevelScene.FloorTop, 0);
		});
		Do("hold Right", "wait 0.3");
		Assert.Equal(3, Hero.GetHealth());
		Do("wait 0.3");
		Assert.Equal(4, Hero.GetHealth());
		Assert.True(UI.coreUI.hearts[3].gameObject.activeSelf && Lit(UI.coreUI.hearts[3]));
		Do("wait 0.3");
		Assert.Equal(4, Hero.GetHealth());
		Do("wait 0.5");
		Assert.True(Lit(UI.coreUI.diamond2) && !Lit(UI.coreUI.diamond1));
		Assert.False(Lit(UI.coreUI.scroll));
		string look = Do("look");
		Assert.Contains("coinsLabel: 6", look);
		Assert.Contains("+1, +5", look);
		Do("wait 0.3", "release Right");
		Assert.True(Lit(UI.coreUI.scroll));
		Assert.Equal(6, Levels.GetCoins());
	}

	[Fact]
	public void CharacterChangePickupChangesTheHeroAndSaysSo()
	{
		EnterLevel(1);
		Engine.Build(() => Kit.CharacterChange(null, X - 1, Y, CharacterClass.Mage));
		Do("hold Right", "wait 0.3", "release Right");
		Assert.Equal(CharacterClass.Mage, Hero.GetActiveCharacter().characterClass);
		Assert.Contains("hud: +1, Mage", Do("look"));
		Assert.True(Hero.characters[3].gameObject.activeSelf);
		Assert.False(Hero.characters[0].gameObject.activeSelf);
	}

	[Fact]
	public void FallingIntoThePitLoadsTheLevelAgain()
	{
		EnterLevel(1);
		Player first = Hero;
		Do("hold Right", "wait 1", "release Right", "wait 1");
		Assert.True(first == null);
		Do("wait 1");
		Assert.Equal("Zone1Level1", Application.loadedLevelName);
		Assert.Equal(LevelScene.Start, X);
		Assert.True(Game.IsGameActive());
		Assert.Equal(0, Levels.GetCoins());
	}

	[Fact]
	public void TheExitShowsTheLevelCompleteScreenAndSavesTheRun()
	{
		EnterLevel(1);
		Engine.Build(() =>
		{
			Kit.Collectable(null, 7, LevelScene.FloorTop, 1);
			Kit.Collectable(null, 5, LevelScene.FloorTop, 0);
		});
		Do("hold Right", "wait 0.6", "tap Jump", "wait 3.5", "release Right");
		Assert.True(UI.deathUI.panel.gameObject.activeSelf);
		Assert.False(Game.IsGameActive());
		Assert.Contains("coinsLabel: 6", Do("look"));
		Assert.True(Lit(UI.deathUI.diamond1) && !Lit(UI.deathUI.diamond2) && Lit(UI.deathUI.secret1));
		Assert.Equal(1, PlayerPrefs.GetInt("zone1level1completed"));
		Assert.Equal(1, PlayerPrefs.GetInt("zone1level1diamond1"));
		Assert.Equal(0, PlayerPrefs.GetInt("zone1level1diamond2"));
		Assert.Equal(1, PlayerPrefs.GetInt("zone1level1secret"));
		Assert.Equal(6, PlayerPrefs.GetInt("totalcoins"));

		Do("tap CompleteMenu", "wait 1.5");
		Assert.True(UI.menuUI.menu1.gameObject.activeSelf);
		Assert.True(UI.menuUI.menu1List[1].levelButton.isEnabled);
	}
}
