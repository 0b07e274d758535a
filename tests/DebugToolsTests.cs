/*
 * Drives the debug popup's tools through host commands and checks their effects on cash, world,
 * bonuses, skipped time and a prefs reset. StartWithFirstBuilding brings every test to the same
 * point: the welcome popup is dismissed, the first building is bought and the story popup is
 * closed. AddCash measures cash before and after the typed command. Frames also run during the
 * command and bring in some income, so every cash check uses a range with room for about ten coins
 * instead of an exact value.
 */
using System;
using EngineStandIn;
using Xunit;

/// <summary>J25: the debug popup's tools.</summary>
public class DebugToolsTests : TestGame
{
    private const string Building0 = "Screens/Buildings/waterfall/BuildingItem(Clone)";

    /// <summary>
    /// After this helper runs, the debug button is visible and the first building earns income each
    /// frame.
    /// </summary>
    private static void StartWithFirstBuilding()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"" + Building0 + "\" OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
    }

    /// <summary>
    /// Returns the change in cash across the type-and-tap commands, which includes any income
    /// earned during those frames.
    /// </summary>
    private static double AddCash(string typed)
    {
        double cash = Cash();
        // Typed values that contain a space, or that are empty, are passed in quotes so they reach
        // the field as one value.
        Run("type PopUps/Debug/AddCash " + typed, "tap PopUps/Debug/AddCash OnClick");
        return Cash() - cash;
    }

    [Fact]
    public void TheDebugPopupAddsCashGoesToAWorldShowsLeaderboardsAndCloses()
    {
        StartWithFirstBuilding();
        Assert.True(Engine.Find("HUD/DebugButton/body").activeSelf);

        Run("tap PopUps TryDisplayDebugPopUp");
        Assert.True(Engine.Find("PopUps/Debug").activeSelf);
        Assert.InRange(AddCash("\"5 K\""), 5000, 5010);
        // The test expects a typed world of 7 to leave the world ID at 1, with the Red Desert name
        // still shown.
        Run("type PopUps/Debug/GoToWorld 7", "tap PopUps/Debug/GoToWorld OnClick");
        Assert.Equal(1, StoredData.CloudData.CommonVariables.WorldID);
        Assert.Equal("Red Desert", Screen()["Screens/Buildings/worldNameText"]);
        Assert.Contains("[leaderboard] shown", Run("tap PopUps/Debug ShowLeaderboards"));

        Run("tap PopUps/Debug OnIgnoreButtonClick");
        Assert.False(Engine.Find("PopUps/Debug").activeSelf);
        Assert.False(PopUPManager.Instance.IsAnyPopUpActive);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheMoneyParserSkippedTimeAndBonusTogglesChangeTheGameAsNamed()
    {
        StartWithFirstBuilding();
        // Suffixes parse with or without a space and in either case: "2 M" adds 2,000,000 and "3k"
        // adds 3,000, while an empty value adds nothing.
        Assert.InRange(AddCash("\"2 M\""), 2e6, 2e6 + 10);
        Assert.InRange(AddCash("3k"), 3000, 3010);
        Assert.InRange(AddCash("\"\""), 0, 10);
        Assert.InRange(AddCash("500"), 500, 510);
        double sessionIncome = IdleCoreManager.UIReader.GetCurrentSessionIncome().Coins;
        // AA stands for 1e15 here, the same thousands power the money formatter names Quadrillion,
        // and the added cash also counts toward session income.
        Assert.InRange(AddCash("\"5 AA\""), 5e15, 5e15 + 10);
        Assert.InRange(IdleCoreManager.UIReader.GetCurrentSessionIncome().Coins - sessionIncome, 5e15, 5e15 + 10);

        var skipTime = Engine.Find("PopUps/Debug/SkipTime").GetComponent<SkipTimeButtonsController>();
        skipTime.OnClick1();
        // OnClick1 and OnClick6 add one and six hours, so the skip totals 7 × 3600 = 25,200
        // seconds.
        skipTime.OnClick6();
        Assert.Equal(7 * 3600, DeviceData.SkipTime);
        double cash = Cash();
        Run("wait 0.1");
        // One frame uses up the whole skip at this state's rate of 2 coins per second, which gives
        // 2 × 25,200 = 50,400 coins, and then clears SkipTime.
        Assert.InRange(Cash() - cash, 2 * 7 * 3600, 2 * 7 * 3600 + 10);
        Assert.Equal(0, DeviceData.SkipTime);

        Run("tap PopUps/Debug/Bonuses OnSpeedUpBonusClick", "tap PopUps/Debug/Bonuses OnSpinnerBonusClick");
        Assert.True(DebugMethods.IsSpeedUpBonusActive() && DebugMethods.IsFortuneWheelBonusActive());
        Assert.InRange(DebugMethods.GetSpeedUpBonusTimeLeft(), 59, 60);
        Assert.Equal(FortuneWheelBonus.X4, DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier);
        // A second tap on the speed-up toggles it off and clears its remaining time.
        Run("tap PopUps/Debug/Bonuses OnSpeedUpBonusClick");
        Assert.False(DebugMethods.IsSpeedUpBonusActive());
        Assert.Equal(0, DebugMethods.GetSpeedUpBonusTimeLeft());
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void PrefsResetWipesThePrefsAndRebuildsAWorkingGame()
    {
        StartWithFirstBuilding();
        // The old game runs one more frame after the wipe, with its cached levels wiped too; a save
        // falling in that frame would hand its data to the new game, so the reset follows a save.
        DateTime lastSave = PlayerDataSaver.Instance.LastSaveTime;
        // Runs frames until LastSaveTime changes, so the reset lands just after a save and not in
        // a frame where one is due.
        while (PlayerDataSaver.Instance.LastSaveTime == lastSave)
        {
            Engine.Frame();
        }
        Run("tap PopUps/Debug/PrefsReset OnClick", "wait 0.5");

        Assert.True(Engine.Find("PopUps/Welcome").activeSelf);
        // A fresh game shows the welcome popup again, has StartCash and owns no building.
        Assert.Equal(DBs.CommonSettings.StartCash, Cash());
        Assert.Equal(0, CachedPlayerData.GetBuildingLevel(0));
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"" + Building0 + "\" OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick",
            "tap \"" + Building0 + "\" OnUpgradeButtonClick", "wait 1.2");
        Assert.Equal("2", Screen()[Building0 + "/levelText"]);
        // The first two levels cost 10 and 15 from the table, so any cash above StartCash − 25
        // shows the rebuilt game is earning.
        Assert.True(Cash() > DBs.CommonSettings.StartCash - 25);
        Assert.Equal(0, Engine.ExceptionCount);

        Run("quit");
        StartGame();
        // After a quit and restart, level 2 and the skipped welcome popup show that the rebuilt
        // game's save persisted.
        Assert.Equal("2", Screen()[Building0 + "/levelText"]);
        Assert.False(Engine.Find("PopUps/Welcome").activeSelf);
    }
}
