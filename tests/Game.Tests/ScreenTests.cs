/*
 * Drives the menu screens by tapping named controls through the shell: shop, heroes, bestiary,
 * stats, options, pause, credits. It reads back the game's state, its save data and the text dump
 * from the look command. Save data is written with PlayerPrefs before the first tap, on top of the
 * fresh boot each test gets from its Play base, so each screen shows it when first opened. Small
 * helpers chain a player's taps. OpenShop and Equip work the shop, and Play1 and EquipAndReplay
 * run zone 1 level 1 again with an item. Walk and Drops measure a run so it can be compared with a
 * plain one.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
	/// <summary>
	/// This begins by tapping Start, so it only works from the start screen; from the main menu,
	/// tap Shop directly, as EquipAndReplay does.
	/// </summary>
	static void OpenShop() => Do("tap Start", "wait 1", "tap Shop", "wait 0.5");

	/// <summary>In the shop: an owned item into a slot.</summary>
	static void Equip(int slot, string item) => Do("tap SlotButton" + slot, "tap " + item, "tap MainShopButton");

	/// <summary>From the main menu into zone 1 level 1.</summary>
	static void Play1() => Do("tap MenuZone1", "wait 1.5", "tap 1", "wait 1.5");

	/// <summary>
	/// This uses activeInHierarchy, so a control counts as hidden when it or any parent is off.
	/// </summary>
	static bool Showing(Component c) => c.gameObject.activeInHierarchy;

	/// <summary>Asserts that the screen shows each of these lines.</summary>
	static void Sees(params string[] lines)
	{
		// Each line is matched as a substring of the whole dump, so order and other lines don't
		// matter.
		string look = Do("look");
		foreach (string line in lines) Assert.Contains(line, look);
	}

	[Fact]
	public void ShopShowsEachItemInARowAndTheTappedOnesDetails()
	{
		// The boots are owned before the shop opens, so their panel shows the owned mark on first
		// draw.
		PlayerPrefs.SetInt("ShopBoots", 1);
		OpenShop();
		ShopUI shop = UI.shopUI;
		Assert.Equal(shop.shopObjects.Length, shop.shopPanels.Count);
		// One panel per shop object, laid out in list order 220 units apart from -220.
		Assert.Equal(new float[] { -220, 0, 220, 440, 660 }, shop.shopPanels.Select(p => p.transform.localPosition.x));
		// The coming-soon panel shows its own text and hides the locked one, which only the heart
		// panel shows.
		ShopPanel boots = shop.shopPanels[1], heart = shop.shopPanels[3], lantern = shop.shopPanels[4];
		Assert.True(Showing(boots.shopOwned));
		Assert.True(Showing(heart.shopLockedText) && !Showing(heart.shopOwned));
		Assert.True(Showing(lantern.shopComingSoonText) && !Showing(lantern.shopLockedText));

		Do("tap Gem Charm");
		Sees("activeItemName: Gem Charm",
			"activeItemDesc: Demons drop better gems.",
			"activeUIIcon sprite: ShopGemCharmIcon",
			"activeCost: 300");
	}

	[Fact]
	public void MainShopButtonBuysOnlyWhatTheCoinsCover()
	{
		PlayerPrefs.SetInt("totalcoins", 250);
		OpenShop();
		Do("tap Swift Boots", "tap MainShopButton");
		Assert.Equal(1, PlayerPrefs.GetInt("ShopBoots"));
		// 250 coins before and 50 after, so Swift Boots cost 200.
		Assert.Equal(50, Game.GetTotalCoins());
		Sees("coinAmount: 50");
		Assert.True(Showing(UI.shopUI.shopPanels[1].shopOwned));

		// Coin Purse costs more than the 50 left, so the buy button is disabled: the tap only
		// reports this, and neither prefs nor coins change.
		Do("tap Coin Purse");
		Assert.True(Showing(UI.shopUI.tooExpensiveText));
		Assert.Equal("MainShopButton is disabled", Do("tap MainShopButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShopCoinPurse"));
		Assert.Equal(50, Game.GetTotalCoins());
	}

	[Fact]
	public void SlotButtonThenMainShopButtonEquipsAndTheNextBootRestoresIt()
	{
		// This is a fresh path whose file is deleted, so the first boot finds no save file; the
		// second boot on the same path reads back what this one saved.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Shell.Boot(prefs);
		PlayerPrefs.SetInt("ShopCoinPurse", 1);
		PlayerPrefs.SetInt("ShopBoots", 1);
		OpenShop();
		Equip(1, "Coin Purse");
		Equip(2, "Swift Boots");
		Assert.Equal("ShopCoinPurse", PlayerPrefs.GetString("slot1Object"));
		Assert.Equal("ShopBoots", PlayerPrefs.GetString("slot2Object"));
		Sees("slot2Icon sprite: ShopBootsIcon");

		// The slot choices must come back as the ids of the game's slot objects; the file is
		// removed at once so no later test sees it.
		Shell.Boot(prefs);
		File.Delete(prefs);
		Assert.Equal("ShopCoinPurse", Game.slot1Object.id);
		Assert.Equal("ShopBoots", Game.slot2Object.id);
		OpenShop();
		Sees("slot1Icon sprite: ShopCoinPurseIcon");
	}

	[Fact]
	public void CoinPurseKeepsTheLevelsCoinsOnRestartAndMenuFromGame()
	{
		PlayerPrefs.SetInt("ShopCoinPurse", 1);
		OpenShop();
		Equip(1, "Coin Purse");
		Do("tap Menu", "wait 1");
		Play1();
		Do("hold Right", "wait 0.3", "release Right");
		// Walking right for 0.3 s in zone 1 level 1 picks up 6 coins.
		Assert.Equal(6, Levels.GetCoins());
		// With the Coin Purse equipped, Restart banks the level's 6 coins into the total and
		// starts the level count again from 0.
		Do("tap Pause", "tap Restart", "wait 2");
		Assert.Equal(6, Game.GetTotalCoins());
		Assert.Equal(0, Levels.GetCoins());

		Do("hold Right", "wait 0.3", "release Right", "tap Pause", "tap MenuFromGame", "wait 2");
		// Leaving through Menu From Game banks the second run's 6 coins too: 6 + 6 = 12.
		Assert.Equal(12, Game.GetTotalCoins());
	}

	/// <summary>Tenths of a unit the hero walks in half a second.</summary>
	static int Walk()
	{
		float x = Hero.transform.position.x;
		Do("hold Left", "wait 0.5", "release Left");
		// Rounding to whole tenths lets two runs be compared without float noise.
		return (int)Math.Round((Hero.transform.position.x - x) * 10);
	}

	/// <summary>From the running level through the shop, item in slot 1, into the level again.</summary>
	static void EquipAndReplay(string item)
	{
		// The main menu is reached from the pause screen, so Shop is tapped without passing the
		// start screen.
		Do("tap Pause", "tap MenuFromGame", "wait 2", "tap Shop");
		Equip(1, item);
		Do("tap Menu", "wait 1");
		Play1();
	}

	[Fact]
	public void BootsShowInTheHeroesSpeedAndMakeTheHeroWalkFaster()
	{
		PlayerPrefs.SetInt("ShopBoots", 1);
		Do("tap Start", "wait 1");
		Play1();
		int slow = Walk();
		EquipAndReplay("Swift Boots");
		int fast = Walk();
		Assert.True(fast > slow, "with boots " + fast + ", without " + slow);
		Do("tap Pause", "tap MenuFromGame", "wait 2", "tap HeroUI");
		// Speed is 2 without boots; with them it shows 3, followed by a tagged +1.
		Sees("speed: Speed: 3[00FF00] (+1)");
	}

	/// <summary>Of 200 drops in the running level: hearts, and the best gems.</summary>
	static (int hearts, int bigGems) Drops()
	{
		int hearts = 0, bigGems = 0;
		// 200 draws from GetLoot(0) keep the ratio checks steady; each draw is compared by
		// reference with the heart loot and the third gem.
		for (int i = 0; i < 200; i++)
		{
			Loot loot = Game.lootManager.GetLoot(0);
			if (loot == Game.lootManager.health) hearts++;
			if (loot == Game.lootManager.gems[2]) bigGems++;
		}
		return (hearts, bigGems);
	}

	[Fact]
	public void CharmsRaiseTheHeartAndGemDrops()
	{
		PlayerPrefs.SetInt("ShopGemCharm", 1);
		PlayerPrefs.SetInt("ShopHeartCharm", 1); // zone 1 level 1's chest, opened
		Do("tap Start", "wait 1");
		Play1();
		var plain = Drops();
		EquipAndReplay("Heart Charm");
		// A charm must more than quadruple the hearts, or more than double the third gem; if the
		// plain run drew none, a single draw is enough.
		Assert.True(Drops().hearts > 4 * plain.hearts);
		EquipAndReplay("Gem Charm");
		Assert.True(Drops().bigGems > 2 * plain.bigGems);
	}

	[Fact]
	public void BestiaryBrowsesBothWaysAndNamesOnlyFoundBeasts()
	{
		// Only the skeleton is marked found, so only it shows its name and abilities.
		PlayerPrefs.SetInt("skeletonFound", 1);
		Do("tap Start", "wait 1", "tap Beastery");
		Sees("title: Skeleton",
			"desc: Rattling bones that guard the Grasslands.",
			"ability: Abilities: Sword swipe");

		// Left from the first beast wraps to the last, and two rights go on through index 0 to
		// index 1, an unfound beast.
		Do("tap BeasteryLeft");
		Assert.Equal(UI.beasteryUI.beasts.Length - 1, UI.beasteryUI.currentBeast);
		Sees("title: ???");
		Do("tap BeasteryRight", "tap BeasteryRight");
		Assert.Equal(1, UI.beasteryUI.currentBeast);
		Sees("ability: Abilities: Unknown");
	}

	[Fact]
	public void HeroesBrowseBothWaysWithDamageHealthAndSpeed()
	{
		Do("tap Start", "wait 1", "tap HeroUI");
		Sees("playerName: Hero",
			"damage: Damage: 1",
			"health: Health: 3",
			"speed: Speed: 2");
		// Left from Hero shows Doubtling, and two rights from there reach Warrior, so the row runs
		// Doubtling, Hero, Warrior.
		Do("tap HeroUILeft");
		Sees("playerName: Doubtling");
		Do("tap HeroUIRight", "tap HeroUIRight");
		Sees("playerName: Warrior",
			"health: Health: 4");
	}

	[Fact]
	public void StatsCountWhatTheSaveDataHolds()
	{
		PlayerPrefs.SetInt("TotalMonsters", 1234);
		PlayerPrefs.SetInt("skeletonFound", 1);
		PlayerPrefs.SetInt("ShopBoots", 1);
		Levels.CompleteLevel(1, 1);
		Levels.CompleteLevel(1, 2);
		Levels.UnlockDiamond(1, 1, 1);
		Levels.UnlockDiamond(1, 2, 3);
		Levels.UnlockSecret(1, 1);
		Do("tap Start", "wait 1", "tap Stats");
		// The totals after each slash are fixed; two diamonds from different levels count 2, the
		// owned boots count as one item, and 1234 shows with a group separator.
		Sees("monstersKilledLabel: Demons Killed: 1,234",
			"levelsCompletedLabel: Levels Completed: 2/24",
			"diamondsLabel: Diamonds: 2/54",
			"scrollsLabel: Scrolls: 1/18",
			"itemsUnlockedLabel: Items Unlocked: 1/15",
			"demonsFoundLabel: Demons Found: 1/12");
	}

	[Fact]
	public void MusicAndSoundToggleTheSavedValuesSpritesAndVolume()
	{
		AudioSource music = Game.soundManager.GetComponent<AudioSource>();
		Do("tap Start", "wait 1", "tap Options");
		// The Android options holder is the one shown, so its Music and Sound buttons are the ones
		// tapped.
		Assert.True(Showing(UI.optionsUI.optionsHolderAndroid));
		Do("tap Music", "tap Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		// Music off sets the audio source's volume to 0; switched on again from the pause screen,
		// it goes back to 0.6.
		Assert.Equal(0f, music.volume);
		Sees("Music sprite: MusicOff\n  Sound sprite: SoundOff");
		// The pause screen already shows the sound choice made in the options screen.
		Assert.Equal("SoundOff", UI.pauseUI.soundButton.spriteName);

		Do("tap Menu", "wait 1");
		Play1();
		Do("tap Pause", "tap Music");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(0.6f, music.volume);
		// A toggle in the pause screen also updates the options screen's Android button.
		Assert.Equal("MusicOn", UI.optionsUI.musicButtonAndroid.spriteName);
		Sees("Music sprite: MusicOn");
	}

	[Fact]
	public void PauseFreezesTheLevelAndResumeGoesOn()
	{
		Do("tap Start", "wait 1");
		Play1();
		Transform demon = Shell.Find("Skeleton").transform;
		Do("tap Pause");
		Assert.Equal(0f, Time.timeScale);
		Vector3 at = demon.position;
		Do("wait 1");
		Assert.Equal(at, demon.position);
		// While paused, the movement controls are inactive, so Left can't be held.
		Assert.Equal("nothing active here is called Left", Do("hold Left"));

		Do("tap Resume", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(at, demon.position);
	}

	[Fact]
	public void RestartLoadsTheLevelAgainAndMenuFromGameGoesToTheMainMenu()
	{
		Do("tap Start", "wait 1");
		Play1();
		Do("hold Right", "wait 0.3", "release Right");
		Assert.Equal(6, Levels.GetCoins());
		Do("tap Pause", "tap Restart", "wait 2");
		Assert.Equal("Zone1Level1", Application.loadedLevelName);
		Assert.True(Game.IsGameActive());
		// Restart puts the hero back at x 14; without the Coin Purse the 6 coins are lost, not
		// banked.
		Assert.Equal(14f, Hero.transform.position.x);
		Assert.Equal(0, Levels.GetCoins());
		Assert.Equal(0, Game.GetTotalCoins());

		Do("tap Pause", "tap MenuFromGame", "wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Showing(UI.menuUI.mainMenu));
		Assert.StartsWith("screens: MenuUI\n", Do("look"));
	}

	[Fact]
	public void CreditsAndLinksOpenWhatTheyName()
	{
		Do("tap CreditsUI");
		Assert.StartsWith("screens: CreditsUI\n", Do("look"));
		Do("tap StartUI");
		// Link taps print to standard output; the console is captured and restored in finally even
		// if a tap throws.
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { Do("tap Twitter", "tap Facebook", "tap MoreGames", "tap GameCenter"); }
		finally { Console.SetOut(console); }
		Assert.Equal(new[]
		{
			"open URL: http://twitter.com/ExampleStudioGame",
			"open URL: https://www.facebook.com/pages/Example-Studio/000000000000000",
			"open URL: itms://itunes.com/apps/examplestudio",
			"achievements: no achievements service here",
		}, printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(s => s.TrimEnd('\r')));

		// Rate sits in the main menu, hidden on Android.
		Do("tap Start", "wait 1");
		// Rate is hidden on Android, so the shell finds nothing active by that name.
		Assert.Equal("nothing active here is called Rate", Do("tap Rate"));
	}
}
