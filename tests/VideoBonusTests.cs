/*
 * Checks the rewarded-video bonuses end to end: comeback earnings, speed-up, fortune wheel,
 * special shop items and the video world reset. Each offer is tried with the video watched and
 * after closevideo, which makes the next video close before its reward and the result popup read
 * OOOPS!. Offline time is simulated by quitting, moving LAST_INCOME_TIME back in the saved
 * CLOUD_DATA and starting again. Bonuses are read as ratios of Income.
 */
using System;
using System.Globalization;
using System.Text.Json.Nodes;
using EngineStandIn;
using JalvoVio;
using JalvoVio.Internal.Ads;
using UnityEngine;
using Xunit;

/// <summary>
/// J7 (video reset), J8 offline earnings, J9 speed-up, J10 fortune wheel, J12 special shop videos, J24 ads:
/// each rewarded video once watched and once closed early ("closevideo").
/// </summary>
public class VideoBonusTests : TestGame
{
    private const string Building = "\"Screens/Buildings/waterfall/BuildingItem(Clone)\"";

    private static void BeginWithFirstBuilding()
    {
        // The first upgrade tap buys the building and opens its story popup, which the last tap
        // dismisses. This leaves an income whose ten-minute total below is 1200, that is 2 for
        // each of 600 seconds.
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap " + Building + " OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
    }

    // The saved game was last calculated that long ago; then the game starts again.
    private static void StartAfter(TimeSpan away)
    {
        // Needs a saved game in CLOUD_DATA, so each call here comes after a quit. Only
        // LAST_INCOME_TIME is changed, and the rest of the save is written back as parsed.
        JsonNode save = JsonNode.Parse(PlayerPrefs.GetString("CLOUD_DATA"));
        save["COMMON_VARIABLES"]["LAST_INCOME_TIME"] = DateTime.UtcNow.Subtract(away).ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("CLOUD_DATA", save.ToJsonString());
        StartGame();
        // The 0.3-second wait gives the started game time to credit the earnings and show the
        // comeback popup.
        Run("wait 0.3");
    }

    private static bool Active(string path)
    {
        return Engine.Find(path).activeSelf;
    }

    private static double Income()
    {
        // Tests divide this value after a bonus by its value before, so 31 means the base plus
        // thirty times it.
        return IdleCoreManager.UIReader.GetTotalIncomes().Coins;
    }

    [Fact]
    public void ComingBackAfterTenMinutesCreditsTheEarningsAndAWatchedVideoDoublesThem()
    {
        StartGame();
        Assert.NotNull(Engine.Find("GlobalInitializer/Ads(Clone)").GetComponent<IronSourceRewardAd>());
        Assert.False(AdAdapter.Instance.IsInterstitialReady());
        BeginWithFirstBuilding();
        Run("wait 1", "quit");
        double cash = Cash();
        // Ten minutes at 2 per second come to 600 × 2 = 1200, shown as 1.20 K and credited at
        // once, before any choice in the popup.
        StartAfter(TimeSpan.FromMinutes(10));
        Assert.StartsWith("YOU WERE AWAY FOR 10m AND EARNED\\n <b>1.20 K", Screen()["PopUps/Comeback/messageText"]);
        Assert.InRange(Cash() - cash, 1195, 1210);

        // With the video closed early, the result button adds only the few coins earned meanwhile,
        // 0 to 5, and no second 1200.
        string log = Run("closevideo", "tap PopUps/Comeback OnDoubleUpButtonClicked", "wait 1.2");
        Assert.Contains("[ads] rewarded video closed before its reward", log);
        Assert.Equal("OOOPS!", Screen()["PopUps/Comeback/titleText"]);
        cash = Cash();
        Run("tap PopUps/Comeback/resultButton");
        Assert.False(Active("PopUps/Comeback"));
        Assert.InRange(Cash() - cash, 0, 5);

        Run("wait 1", "quit");
        StartAfter(TimeSpan.FromMinutes(10));
        // the input blocker stands while the video runs
        Engine.Find("PopUps/Comeback").GetComponent<ComebackPopUpItem>().OnDoubleUpButtonClicked();
        Assert.NotNull(Engine.Find("InputBlocker(Clone)"));
        Run("wait 0.2");
        Assert.Null(Engine.Find("InputBlocker(Clone)"));
        Assert.Equal("CONGRATULATIONS!", Screen()["PopUps/Comeback/titleText"]);
        cash = Cash();
        Run("tap PopUps/Comeback/resultButton");
        // The watched video credits a second 1200 on top of the 1200 already added at start,
        // doubling the earnings.
        Assert.InRange(Cash() - cash, 1200, 1210);
        Assert.False(Active("PopUps/Comeback"));

        // a second comeback in the same session offers the video again and its close button works
        Run("pause");
        // Set in memory between pause and resume, so the comeback comes from the resume itself,
        // with no restart.
        StoredData.CloudData.CommonVariables.LastIncomeTime = DateTime.UtcNow.AddMinutes(-10);
        Run("resume", "wait 0.3");
        Assert.True(Active("PopUps/Comeback/doubleUpButton") && Active("PopUps/Comeback/noThanksButton"));
        Assert.False(Active("PopUps/Comeback/resultButton"));
        Run("back");
        Assert.False(Active("PopUps/Comeback"));

        // under five minutes away the earnings come without the popup
        Run("wait 1", "quit");
        cash = Cash();
        // Four minutes give 240 × 2 = 480, credited within 475 to 490.
        StartAfter(TimeSpan.FromMinutes(4));
        Assert.InRange(Cash() - cash, 475, 490);
        Assert.False(Active("PopUps/Comeback"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheFreeSpeedUpOfTheFirstWorldGivesThirtyTimesTheIncomeForAMinute()
    {
        StartGame();
        BeginWithFirstBuilding();
        GameObject icon = Engine.Find("HUD/SpeedUpIcon");
        // Thirty seconds since the last speed-up popup leave the icon hidden; it appears once the
        // item suffixed #3 is bought with the added 5000 cash.
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow.AddSeconds(-30);
        Run("wait 0.1");
        Assert.False(icon.activeSelf);
        IdleCoreManager.UIDebug.AddCash(5000);
        Run("tap \"Screens/Buildings/waterfall/BuildingItem(Clone)#3\" OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
        Assert.True(icon.activeSelf);

        double income = Income();
        Run("tap HUD/SpeedUpIcon/speedUpButton");
        Assert.Equal("CLAIM", Screen()["PopUps/SpeedUp/resultButtonText"]);
        Run("tap PopUps/SpeedUp/resultButton");
        Assert.False(Active("PopUps/SpeedUp"));
        // The ratio 31 is the base income plus the thirtyfold bonus. The bonus lasts 60 seconds,
        // read as 59 to 60 left.
        Assert.Equal(31, Income() / income, 6);
        Assert.InRange(IdleCoreManager.UIReader.GetSpeedUpBonusTimeLeft(), 59, 60);
        Assert.True(icon.GetComponent<SpeedUpVisualManager>().IsAnimating);

        // the icon hidden and shown again while the bonus runs: its animation goes on to the end
        icon.SetActive(false);
        Run("wait 0.1");
        icon.SetActive(true);
        // With the bonus cut to 0.2 seconds, the 0.5-second wait outlasts it: the income returns
        // to its base, the animation ends and the icon is hidden.
        IdleCoreManager.UIDebug.SetSpeedUpBonustimeLeft(0.2);
        Run("wait 0.5");
        Assert.Equal(income, Income(), 6);
        Assert.False(icon.GetComponent<SpeedUpVisualManager>().IsAnimating);
        Assert.False(icon.activeSelf);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void InLaterWorldsTheSpeedUpIconWaitsLongerAndTheBonusNeedsAWatchedVideo()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "type PopUps/Debug/GoToWorld/worldIDtext 1", "tap PopUps/Debug/GoToWorld OnClick");
        IdleCoreManager.UIDebug.AddCash(20000);
        Run("tap " + Building + " OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
        GameObject icon = Engine.Find("HUD/SpeedUpIcon");
        // 25 seconds since the last popup keep the icon hidden and 35 show it, so in this world
        // the wait lies between the two.
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow.AddSeconds(-25);
        Run("wait 0.1");
        Assert.False(icon.activeSelf);
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow.AddSeconds(-35);
        Run("wait 0.1");
        Assert.True(icon.activeSelf);

        Run("tap HUD/SpeedUpIcon/speedUpButton");
        Assert.StartsWith("WATCH A VIDEO AND GET", Screen()["PopUps/SpeedUp/messageText"]);
        // A closed video leaves no bonus and hides the icon, so a new icon needs the timestamp
        // backdated again.
        Run("closevideo", "tap PopUps/SpeedUp OnSpeedUpButtonClicked", "wait 1.2");
        Assert.Equal("OOOPS!", Screen()["PopUps/SpeedUp/titleText"]);
        Run("tap PopUps/SpeedUp/resultButton");
        Assert.False(Active("PopUps/SpeedUp"));
        Assert.False(IdleCoreManager.UIDebug.IsSpeedUpBonusActive());
        Assert.False(icon.activeSelf);

        DeviceData.LastSpeedUpPopup = DateTime.UtcNow.AddSeconds(-35);
        // A watched video turns the result button into ACTIVATE, and the bonus is active once it
        // is tapped.
        Run("wait 0.1", "tap HUD/SpeedUpIcon/speedUpButton", "tap PopUps/SpeedUp OnSpeedUpButtonClicked");
        Assert.Equal("ACTIVATE", Screen()["PopUps/SpeedUp/resultButtonText"]);
        Run("tap PopUps/SpeedUp/resultButton");
        Assert.False(Active("PopUps/SpeedUp"));
        Assert.True(IdleCoreManager.UIDebug.IsSpeedUpBonusActive());
        Assert.True(icon.GetComponent<SpeedUpVisualManager>().IsAnimating);

        Run("tap PopUps TryDisplaySpeedUpPopUp", "tap PopUps/SpeedUp OnIgnoreButtonClicked");
        Assert.False(Active("PopUps/SpeedUp"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheFirstWheelSpinIsFreeAndLandsOnX4AndLaterSpinsNeedAWatchedVideo()
    {
        StartGame();
        BeginWithFirstBuilding();
        Run("tap HUD/BottomMenu/Buttons/Fortune_wheel OnButtonClicked");
        Assert.Equal("SPIN", Screen()["Screens/Fortune_wheel/Wheel/spinButtonText"]);
        double income = Income();
        Run("tap Screens/Fortune_wheel/Wheel OnSpinButtonClicked", "wait 5.3");
        Assert.Contains("4x", Screen()["PopUps/FortuneWheel/messageText"]);
        Run("tap PopUps/FortuneWheel/resultButton");
        var screen = Screen();
        // The claim starts a two-hour timer, 7200 seconds, shown as 1H 59M once a little of it has
        // passed. The income ratio becomes 1 + 4 = 5.
        Assert.Equal("1H 59M", screen["HUD/BottomMenu/Buttons/Fortune_wheel/timeLeft"]);
        Assert.Equal("X4", screen["HUD/BottomMenu/Buttons/Fortune_wheel/currentBonus"]);
        Assert.Equal("ACTIVE BONUS: X4", screen["Screens/Fortune_wheel/Wheel/bonusText"]);
        Assert.Equal(5, Income() / income, 6);
        Assert.InRange(IdleCoreManager.UIReader.GetFortuneWheelBonusTimeleft(), 7190, 7200);

        Assert.StartsWith("SPIN <sprite", screen["Screens/Fortune_wheel/Wheel/spinButtonText"]);
        Run("closevideo", "tap Screens/Fortune_wheel/Wheel OnSpinButtonClicked", "wait 1.2");
        Assert.Equal("OOOPS!", Screen()["PopUps/FortuneWheel/titleText"]);
        // Shortened to 100 seconds before the failed spin's popup closes. The close then keeps the
        // running X4 bonus and its clock: the ratio is still 5, with 95 to 100 seconds left.
        IdleCoreManager.UIDebug.SetFortuneWheelBonusTimeLeft(100);
        Run("tap PopUps/FortuneWheel/resultButton");
        Assert.False(Active("PopUps/FortuneWheel"));
        Assert.Equal(5, Income() / income, 6);
        Assert.InRange(IdleCoreManager.UIReader.GetFortuneWheelBonusTimeleft(), 95, 100);

        // a watched video spins again; the claimed bonus multiplies the income by the piece it shows
        Run("tap Screens/Fortune_wheel/Wheel OnSpinButtonClicked", "wait 5.3");
        // The shown bonus is one higher than CurrentFortuneWheelBonusMultiplier, and the income
        // ratio is 1 plus that, as 4x gave 5 above.
        int multiplier = (int)DBs.CommonSettings.CurrentFortuneWheelBonusMultiplier + 1;
        Assert.Contains(multiplier + "x", Screen()["PopUps/FortuneWheel/messageText"]);
        Run("tap PopUps/FortuneWheel/resultButton");
        Assert.Equal(1 + multiplier, Income() / income, 6);
        Assert.Equal("X" + multiplier, Screen()["HUD/BottomMenu/Buttons/Fortune_wheel/currentBonus"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AWheelBonusClaimedBeforeAnyBuildingIsBoughtClosesItsPopup()
    {
        StartGame();
        // The spin and the claim run with no building owned; the popup must still close and the
        // bonus must be active.
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap HUD/BottomMenu/Buttons/Fortune_wheel OnButtonClicked",
            "tap Screens/Fortune_wheel/Wheel OnSpinButtonClicked", "wait 5.3",
            "tap PopUps/FortuneWheel/resultButton");

        Assert.False(Active("PopUps/FortuneWheel"));
        Assert.True(IdleCoreManager.UIReader.IsFortuneWheelBonusAvtive());
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void SpecialShopVideosAccelerateTheClockAndAddGems()
    {
        StartGame();
        BeginWithFirstBuilding();
        Run("tap HUD/BottomMenu/Buttons/Shop OnButtonClicked");
        double cash = Cash();
        // The first special item asks for confirmation, and its result button adds the accelerated
        // time's earnings, checked as 3600 to 3630 coins.
        Run("tap \"Screens/Shop/waterfall/SpecialItem(Clone)\" OnGetButtonClicked");
        Assert.Equal("YOU ARE ABOUT TO ACCELERATE YOUR CLOCK!", Screen()["PopUps/SpecialShopProduct/messageText"]);
        Run("tap PopUps/SpecialShopProduct/resultButton");
        Assert.False(Active("PopUps/SpecialShopProduct"));
        Assert.InRange(Cash() - cash, 3600, 3630);

        // The second item, suffixed #1, pays gems. With its video closed none are added; watched,
        // it adds 10, which also shows in the shop's gem counter.
        Run("closevideo", "tap \"Screens/Shop/waterfall/SpecialItem(Clone)#1\" OnGetButtonClicked", "wait 1.2");
        Assert.Equal("OOOPS!", Screen()["PopUps/SpecialShopProduct/titleText"]);
        Run("tap PopUps/SpecialShopProduct/resultButton");
        Assert.Equal(0, IdleCoreManager.UIReader.GetCurrentPremiumCash());

        Run("tap \"Screens/Shop/waterfall/SpecialItem(Clone)#1\" OnGetButtonClicked");
        Assert.Equal("YOU HAVE EARN 10 GEMS!", Screen()["PopUps/SpecialShopProduct/messageText"]);
        Run("tap PopUps/SpecialShopProduct/resultButton");
        Assert.Equal(10, IdleCoreManager.UIReader.GetCurrentPremiumCash());
        Assert.EndsWith(" 10", Screen()["Screens/Shop/premiumCashAmountText"]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AVideoResetAddsTwentyPercentMoreEngineersAndAClosedVideoResetsWithoutThem()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap HUD/BottomMenu/Buttons/Reset_world OnButtonClicked");
        IdleCoreManager.UIDebug.AddCash(1e13);
        double engineers = IdleCoreManager.UIReader.GetEngineersCountAfterReset();
        Assert.True(engineers > 100);
        Run("tap Screens/Reset_world/videoResetWorldButton OnVideoResetClick");
        // The confirmation offers the count times 1.2, rounded, for the video reset.
        Assert.Contains("GET " + Math.Round(engineers * 1.2) + "  ENGINEERS", Screen()["PopUps/WorldResetConfirmation/messageText"]);
        // Even with the video closed the reset goes through and plays its sound. It keeps the
        // plain count and brings the cash back to the starting 50.
        string log = Run("closevideo", "tap PopUps/WorldResetConfirmation OnYesUpButtonClicked", "wait 1.2");
        Assert.Contains("[sound] play NextLevelButtonClicked", log);
        Assert.Equal("OOOPS!", Screen()["PopUps/WorldResetConfirmation/titleText"]);
        Run("tap PopUps/WorldResetConfirmation/resultButton");
        Assert.Equal(engineers, CachedPlayerData.CachedEngineersCount);
        Assert.Equal(50, Cash(), 0);

        IdleCoreManager.UIDebug.AddCash(1e13);
        double more = IdleCoreManager.UIReader.GetEngineersCountAfterReset();
        Run("tap Screens/Reset_world/videoResetWorldButton OnVideoResetClick", "tap PopUps/WorldResetConfirmation OnYesUpButtonClicked");
        // With more = 150, for example, the message reads floor(180) - 150 = 30 MORE ENGINEERS,
        // and the total becomes floor(engineers + 180) with the world back at 0.
        Assert.Contains(Math.Floor(more * 1.2) - more + " MORE ENGINEERS", Screen()["PopUps/WorldResetConfirmation/messageText"]);
        Run("tap PopUps/WorldResetConfirmation/resultButton");
        Assert.False(Active("PopUps/WorldResetConfirmation"));
        Assert.Equal(Math.Floor(engineers + more * 1.2), CachedPlayerData.CachedEngineersCount);
        Assert.Equal(0, CachedPlayerData.CachedWorldID);

        // shown again after the watched video, its close button closes it
        Run("tap Screens/Reset_world/normalResetWorldButton OnNormalResetClick", "back");
        Assert.False(Active("PopUps/WorldResetConfirmation"));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
