/*
 * Checks that progress survives a restart. One test plays, edits CommonVariables directly, waits
 * past a save, quits and starts again, then compares cash, levels, the upgrade, the boost and the
 * cached values. The other test writes a broken save into PlayerPrefs.json and expects a warning
 * and a fresh game. Values that keep changing while the game runs, such as cash, income progress
 * and bonus time, are compared within ranges.
 */
using System.IO;
using EngineStandIn;
using SpaceClicker_Core;
using Xunit;

/// <summary>J18: the player data saved each second and restored at the next start.</summary>
public class SaveResumeTests : TestGame
{
    [Fact]
    public void AQuitGameComesBackWithItsProgress()
    {
        StartGame();
        // Adds 2 M cash, buys the first building twice with the story popup closed between the two
        // purchases, buys the first upgrade and starts the speed-up bonus.
        Run("tap PopUps/Welcome OnBeginButtonClick", "type PopUps/Debug/AddCash \"2 M\"", "tap PopUps/Debug/AddCash OnClick",
            "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick",
            "tap \"Screens/Buildings/waterfall/BuildingItem(Clone)\" OnUpgradeButtonClick",
            "tap \"Screens/Upgrades/waterfall/UpgradeItem(Clone)\" OnBuyButtonClicked", "tap PopUps/Debug/Bonuses OnSpeedUpBonusClick");
        CommonVariables common = StoredData.CloudData.CommonVariables;
        // These fields are set in memory only and reach the save through the regular save, which
        // the wait below covers.
        common.Engineers = 12;
        common.PremiumCash = 34;
        common.PocketBoosterLevel = 2;
        common.ResetNumber = 3;
        // Moves to world 1 and waits more than a second so that a save runs.
        Run("type PopUps/Debug/GoToWorld 1", "tap PopUps/Debug/GoToWorld OnClick", "wait 1.2");
        double cash = Cash();
        double progress = StoredData.CloudData.BuildingsProgressData[0].IncomeProgress;
        double speedUpLeft = IdleCoreManager.UIReader.GetSpeedUpBonusTimeLeft();
        Run("quit");

        StartGame();
        common = StoredData.CloudData.CommonVariables;
        // Up to 10 coins of income may be earned around the restart.
        Assert.InRange(Cash(), cash, cash + 10);
        Assert.Equal((34, 12d, 1, 2, 3), (common.PremiumCash, common.Engineers, common.WorldID, common.PocketBoosterLevel, common.ResetNumber));
        Assert.Equal(2, StoredData.CloudData.BuildingsProgressData[0].Level);
        Assert.InRange(StoredData.CloudData.BuildingsProgressData[0].IncomeProgress, progress - 1, progress + 1);
        Assert.Equal(1, StoredData.CloudData.UpgradesProgressData[0].UpgradeLevel);
        Assert.True(StoredData.CloudData.CommonVariables.TemporaryBoostsData[1].IsActive);
        // Bonus time only decreases, and up to 10 s of it may pass during the restart.
        Assert.InRange(IdleCoreManager.UIReader.GetSpeedUpBonusTimeLeft(), speedUpLeft - 10, speedUpLeft);
        // The cached values are rebuilt from the loaded data.
        Assert.Equal((1, 12, 2), (CachedPlayerData.CachedWorldID, CachedPlayerData.CachedEngineersCount, CachedPlayerData.GetBuildingLevel(0)));
        Assert.Equal("Red Desert", Screen()["Screens/Buildings/worldNameText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AnUnparsableSaveStartsAFreshGameWithAWarning()
    {
        // The CLOUD_DATA string stops in the middle of its JSON, so it cannot be parsed.
        WriteData("PlayerPrefs.json", "{\"strings\": {\"CLOUD_DATA\": \"{\\\"COMMON_VARIABLES\\\": {\\\"CASH\\\": \\\"9\"}}");
        TextWriter error = System.Console.Error;
        var log = new StringWriter();
        // The warning goes to standard error, which is captured here and restored in finally.
        System.Console.SetError(log);
        try
        {
            StartGame();
        }
        finally
        {
            System.Console.SetError(error);
        }

        Assert.Contains("[warning] Cannot deserialize data", log.ToString());
        // Start cash, building level 0 and the shown welcome popup are the state of a new game.
        Assert.Equal(DBs.CommonSettings.StartCash, Cash());
        Assert.Equal(0, CachedPlayerData.GetBuildingLevel(0));
        Assert.True(Engine.Find("PopUps/Welcome").activeSelf);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
