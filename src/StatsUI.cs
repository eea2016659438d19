/*
 * Fills the stats labels from the game, level and UI managers, each shown against a fixed total.
 */
using UnityEngine;

public class StatsUI : UIMaster {

    public UILabel monstersKilledLabel;
    public UILabel levelsCompletedLabel;
    public UILabel diamondsLabel;
    public UILabel scrollsLabel;
    public UILabel itemsUnlockedLabel;
    public UILabel demonsFoundLabel;

    public override void UpdatePanel()
    {
        // "N0" adds group separators and no decimals, e.g. 12345 shows as 12,345 under an English
        // culture.
        monstersKilledLabel.text = "Demons Killed: " + GetGameManager().GetTotalMonstersKilled().ToString("N0");

        levelsCompletedLabel.text = "Levels Completed: " + GetLevelManager().NumberOfLevelsCompleted() + "/24";

        // Diamonds and scrolls sum zones 1 and 2 only.
        diamondsLabel.text = "Diamonds: " + (GetLevelManager().GetNumberOfDiamondsInZone(1) +
            GetLevelManager().GetNumberOfDiamondsInZone(2)) + "/54";

        scrollsLabel.text = "Scrolls: " + (GetLevelManager().GetNumberOfScrollsInZone(1) +
            GetLevelManager().GetNumberOfScrollsInZone(2)) + "/18";

        itemsUnlockedLabel.text = "Items Unlocked: " + GetUIManager().shopUI.NumberOfShopObjectsUnlocked() + "/15";

        demonsFoundLabel.text = "Demons Found: " + GetUIManager().beasteryUI.GetNumberOfMonsters() + "/12";
    }
}
