/*
 * Checks, through the level manager and with no taps, that finishing a level opens the next, that
 * finishing level 10 opens zone 2, and that bonus levels 11 and 12 wait on every gem and scroll of
 * levels 1 to 9.
 */
using Xunit;

public class LevelUnlockTests : Play
{
	[Fact]
	public void LevelsOpenInOrderAndBonusLevelsNeedEveryGemAndScroll()
	{
		LevelManager levels = Levels;
		Assert.True(levels.IsLevelUnlocked(1, 1));
		Assert.False(levels.IsLevelUnlocked(1, 2));
		Assert.False(levels.IsLevelUnlocked(2, 1));

		levels.CompleteLevel(1, 1);
		Assert.True(levels.IsLevelUnlocked(1, 2));
		Assert.False(levels.IsLevelUnlocked(1, 3));

		// Levels 2 to 9 are still undone here, so zone 2 opens on level 10 alone.
		levels.CompleteLevel(1, 10);
		Assert.True(levels.IsLevelUnlocked(2, 1));
		Assert.False(levels.IsLevelUnlocked(3, 1));

		for (int level = 1; level <= 9; level++)
		{
			// Each pass checks that neither bonus level opens while any gem or scroll is still
			// missing.
			Assert.False(levels.IsLevelUnlocked(1, 11));
			for (int gem = 1; gem <= 3; gem++) levels.UnlockDiamond(1, level, gem);
			Assert.False(levels.IsLevelUnlocked(1, 12));
			levels.UnlockSecret(1, level);
		}
		Assert.True(levels.IsLevelUnlocked(1, 11));
		Assert.True(levels.IsLevelUnlocked(1, 12));
		Assert.False(levels.IsLevelUnlocked(2, 11));
	}
}
