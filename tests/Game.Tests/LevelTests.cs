/*
 * Plays zone 1 levels through scripted touch commands sent with Do, then checks the hero's
 * position, health, pickups, enemy deaths and what the HUD and PlayerPrefs hold afterwards. Each
 * test calls EnterLevel first, then issues hold, tap, wait and release steps and reads X, Y, Hero,
 * Levels, Game and UI. Lit treats a HUD icon as earned by its material.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Playing the plain level of zone 1 with the HUD's touch buttons.</summary>
public class LevelTests : Play
{

	/// <summary>
	/// An icon counts as lit only when its renderer uses the very UI.activeMaterial object, not
	/// some other material.
	/// </summary>
	static bool Lit(Transform icon) => icon.GetComponent<Renderer>().sharedMaterial == UI.activeMaterial;

	[Fact]
	public void HoldingLeftOrRightWalksThatWayUntilReleasedOrAWallStopsHim()
	{
		EnterLevel(1);
		Do("hold Right", "wait 0.2");
		// Holding Right moves the hero toward smaller x, so after 0.2 s X must lie at least half a
		// unit below LevelScene.Start.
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
		// Expected stop is 17.2: the door at x = 18, less 0.5 and 0.3.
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
		// The second tap, made in the air, must lift him over a unit higher; the third gives no
		// more lift, so he is already falling.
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
		// The enemy starts with 3 health and each attack takes one: 3, 2, 1, then dead.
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
		EnterLevel(9);
		Assert.False(Lit(UI.coreUI.key));
		Do("hold Left", "wait 1.2", "release Left");
		Assert.True(Levels.DoesPlayerHaveKey());
		Assert.True(Lit(UI.coreUI.key));
		Assert.Equal(2, Hero.GetHealth());
		Assert.False(Lit(UI.coreUI.hearts[2]));

		// Back over the spikes, the heart before the pit makes up the one they took.
		Do("hold Right", "tap Jump", "wait 0.25", "tap Jump", "wait 1");
		// The spikes left him at 2, so the heart brings him back to 3 and relights the third heart
		// icon.
		Assert.Equal(3, Hero.GetHealth());
		Assert.True(Lit(UI.coreUI.hearts[2]));
		string look = Do("look");
		Assert.Contains("coinsLabel: 6", look);
		Assert.Contains("+1, +5", look);
		Do("tap Jump", "wait 0.25", "tap Jump", "wait 1.4");
		Assert.True(Lit(UI.coreUI.diamond1) && !Lit(UI.coreUI.diamond2));
		Assert.False(Lit(UI.coreUI.scroll));
		Do("wait 0.6", "release Right");
		Assert.True(Lit(UI.coreUI.scroll));
	}

	[Fact]
	public void FallingIntoThePitLoadsTheLevelAgain()
	{
		EnterLevel(1);
		Player first = Hero;
		Do("hold Right", "wait 1", "release Right", "wait 1");
		// The hero object that fell is destroyed; a second later the same scene is loaded again
		// with a new hero at Start and coins reset to 0.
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
		EnterLevel(9);
		Do("hold Right", "wait 0.6", "tap Jump", "wait 3.5", "release Right");
		Assert.True(UI.deathUI.panel.gameObject.activeSelf);
		Assert.False(Game.IsGameActive());
		Assert.Contains("coinsLabel: 6", Do("look"));
		Assert.True(Lit(UI.deathUI.diamond1) && !Lit(UI.deathUI.diamond2) && Lit(UI.deathUI.secret1));
		// Each saved key is "zone1level9" plus a suffix; diamond2 stays 0 because only the first
		// diamond was taken.
		Assert.Equal(1, PlayerPrefs.GetInt("zone1level9completed"));
		Assert.Equal(1, PlayerPrefs.GetInt("zone1level9diamond1"));
		Assert.Equal(0, PlayerPrefs.GetInt("zone1level9diamond2"));
		Assert.Equal(1, PlayerPrefs.GetInt("zohq2dtpot3nleohe"));
		Assert.Equal(6, PlayerPrefs.GetInt("totalcoins"));

		Do("tap CompleteMenu", "wait 1.5");
		Assert.True(UI.menuUI.menu1.gameObject.activeSelf);
		Assert.True(UI.menuUI.menu1List[9].levelButton.isEnabled);
	}
}
