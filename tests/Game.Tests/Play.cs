using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests that play the game through the host as a player would: each starts a fresh
/// game, and ends by checking that nothing the game ran threw.
/// </summary>
public abstract class Play : IDisposable
{
	protected Play()
	{
		Shell.Boot();
	}

	/// <summary>Runs the commands, one a line, and returns what they print.</summary>
	protected static string Do(params string[] commands) =>
		string.Join("\n", commands.Select(Shell.Do).Where(s => s != ""));

	protected static GameManager Game => GameManager.gameManager;
	protected static LevelManager Levels => Game.levelManager;
	protected static UIManager UI => Game.uiManager;
	protected static Player Hero => Game.activePlayer;
	protected static float X => Hero.transform.position.x;
	protected static float Y => Hero.transform.position.y;

	/// <summary>From the start screen into a level of zone 1, the level before it done, its HUD showing.</summary>
	protected static void EnterLevel(int level)
	{
		if (level > 1) Levels.CompleteLevel(1, level - 1);
		Do("tap Start", "wait 1", "tap MenuZone1", "wait 1.5", "tap " + level, "wait 1.5");
		Assert.True(Game.IsGameActive());
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Errors.Select(e => e.ToString()));
	}
}
