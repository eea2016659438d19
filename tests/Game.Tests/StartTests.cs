/*
 * Checks a run's first steps: a boot onto the start screen with first-launch save data, then Start
 * into the menu, the zone's level list in order, a level loading with its HUD, and the shell's
 * replies to taps on nothing and to unknown commands.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void BootShowsTheStartScreenAndKeepsItsFirstSaveData()
	{
		// Booting on a path with no file takes the first-launch route, which writes a nonzero
		// CustomID and SetUp 1.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Shell.Boot(prefs);
		Assert.True(UI.startUI.panel.gameObject.activeSelf);
		Assert.True(UI.startUI.background.gameObject.activeSelf);
		Assert.False(UI.menuUI.panel.gameObject.activeSelf);
		Assert.False(UI.coreUI.panel.gameObject.activeSelf);
		Assert.StartsWith("screens: StartUI\n", Do("look"));
		int id = PlayerPrefs.GetInt("CustomID");
		Assert.NotEqual(0, id);
		Assert.Equal(1, PlayerPrefs.GetInt("SetUp"));
		PlayerPrefs.SetInt("music", 0);

		// A second boot on the same file keeps the id and the music choice, while sound keeps its
		// first-launch 1.
		Shell.Boot(prefs);
		Assert.Equal(id, PlayerPrefs.GetInt("CustomID"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		File.Delete(prefs);
	}

	[Fact]
	public void StartShowsTheMenuWithTheSavedCoins()
	{
		PlayerPrefs.SetInt("totalcoins", 1234);
		Do("tap Start", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("coinLabel: 1,234", Do("look"));
		Assert.True(UI.menuUI.mainMenu.gameObject.activeSelf);
	}

	[Fact]
	public void ZoneMenuOpensLevelsInOrder()
	{
		Do("tap Start", "wait 1", "tap MenuZone1", "wait 1.5");
		string look = Do("look");
		Assert.Contains("zoneTitle: Grasslands of Doubt", look);
		// There are twelve buttons, and only the first is enabled before any level is done; a
		// disabled button answers a tap with a message instead of loading.
		Assert.Equal(12, UI.menuUI.menu1List.Count);
		Assert.True(UI.menuUI.menu1List[0].levelButton.isEnabled);
		Assert.False(UI.menuUI.menu1List[1].levelButton.isEnabled);
		Assert.Equal("2 is disabled", Do("tap 2"));

		Levels.CompleteLevel(1, 1);
		Do("tap Menu", "wait 1", "tap MenuZone1", "wait 1.5");
		Assert.True(UI.menuUI.menu1List[1].levelButton.isEnabled);
	}

	[Fact]
	public void LevelButtonLoadsTheLevelWithItsHud()
	{
		Do("tap Start", "wait 1", "tap MenuZone1", "wait 1.5", "tap 1", "wait 0.1");
		// The loading panel is up 0.1 s after the tap, and 1.4 s later the level is in.
		Assert.True(UI.loadingUI.panel.gameObject.activeSelf);
		Do("wait 1.4");
		Assert.Equal("Zone1Level1", Application.loadedLevelName);
		Assert.True(Game.IsGameActive());
		Assert.True(UI.coreUI.panel.gameObject.activeSelf);
		Assert.Contains("coinsLabel: 0", Do("look"));
		Assert.Equal(3, Hero.GetHealth());
		// With three hearts, index 2 is lit and the fourth slot, index 3, is hidden.
		Assert.Equal(UI.activeMaterial, UI.coreUI.hearts[2].GetComponent<Renderer>().sharedMaterial);
		Assert.False(UI.coreUI.hearts[3].gameObject.activeSelf);
	}

	[Fact]
	public void TapOnNothingSaysSoAndTheGameGoesOn()
	{
		Assert.Equal("nothing active here is called Shop", Do("tap Shop"));
		// Neither reply throws, so Start still works afterwards and Dispose finds no errors.
		Assert.Equal("unknown command: dance", Do("dance"));
		Do("tap Start", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
