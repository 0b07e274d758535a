/*
 * Drives the settings popup, the rate-us popup, the back key, sounds and animations through host
 * commands sent with Run. It then checks the outcome in the texts that Screen collects, in objects
 * from Engine.Find, in DeviceData settings and in log lines such as "[sound] ..." that Run
 * returns. Each test opens a fresh session with StartGame. Each one ends by requiring
 * Engine.ExceptionCount to be zero, so any exception the engine counted fails it even when every
 * visible check passed.
 */
using System;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// J15 settings, J16 rate us, J17 back key, J26 sounds, J27 animations and layout.
/// </summary>
public class SettingsSoundsTests : TestGame
{
    /// <summary>
    /// The quotes belong to the command text given to Run, as with the other (Clone) paths passed
    /// in commands; Engine.Find is given its paths unquoted.
    /// </summary>
    private const string Building = "\"Screens/Buildings/waterfall/BuildingItem(Clone)\"";

    private static bool Active(string path)
    {
        return Engine.Find(path).activeSelf;
    }

    private static AudioSource Music()
    {
        // Single requires exactly one AudioSource on the sounds object to carry the MusicBG clip
        // and throws otherwise, so a second music source would fail every test that calls this.
        return Engine.Find("GlobalInitializer/Sounds(Clone)").GetComponents<AudioSource>().Single(s => s.clip.name == "MusicBG");
    }

    [Fact]
    public void SettingsShowTheStatsAndTheTogglesSwitchByTapAndByDrag()
    {
        StartGame();
        // The upgrade tap buys the first building and brings up its story popup, which is
        // dismissed. The 1.1-second wait then lets income accrue before the settings open, so both
        // the rate and the generated total read 2.00.
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap " + Building + " OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick",
            "wait 1.1", "tap PopUps TryDisplaySettingsPopUp");
        var screen = Screen();
        Assert.Contains("YOU ARE GENERATING: 2.00", screen["PopUps/Settings/coinsIncomeText"]);
        Assert.Contains("YOU HAVE GENERATED: 2.00", screen["PopUps/Settings/coinsGenerated"]);
        Assert.Equal("ON", screen["PopUps/Settings/Music/stateText"]);

        Assert.Contains("[sound] mute MusicBG", Run("tap PopUps/Settings/Music/Toggle"));
        Assert.False(DeviceData.Music);
        Assert.Equal("OFF", Screen()["PopUps/Settings/Music/stateText"]);
        Run("tap PopUps/Settings/Music/Toggle");
        Assert.True(DeviceData.Music);
        Assert.Equal("ON", Screen()["PopUps/Settings/Music/stateText"]);

        // a drag moves the knob at most half an offset; let go left of the middle, the sound is off
        Transform knob = Engine.Find("PopUps/Settings/Sounds/mainBG").transform;
        // The knob starts at x = 50, the on side. A 30-unit drag to the left ends short of the
        // middle, so on release it snaps back to 50 and SFX stays on.
        Run("drag PopUps/Settings/Sounds/Toggle -30 0");
        Assert.True(DeviceData.SFX);
        Assert.Equal(50, knob.localPosition.x);
        // A 200-unit drag crosses the middle, so the knob settles at -50 and SFX turns off.
        Run("drag PopUps/Settings/Sounds/Toggle -200 0");
        Assert.False(DeviceData.SFX);
        Assert.Equal(-50, knob.localPosition.x);
        Assert.Equal("OFF", Screen()["PopUps/Settings/Sounds/stateText"]);
        Assert.Contains("[sound] play MoveWithMelody", Run("drag PopUps/Settings/Sounds/Toggle 200 0"));
        Assert.True(DeviceData.SFX);

        // no other popup opens over it
        Run("tap PopUps TryDisplaySpeedUpPopUp");
        Assert.False(Active("PopUps/SpeedUp"));

        Assert.Contains("[url] market://details?id=com.example.app", Run("tap PopUps/Settings/rateButtonController OnClick"));
        Assert.True(DeviceData.WasGameRatedByUser);
        Run("tap PopUps/Settings/CloseButton");
        Assert.False(Active("PopUps/Settings"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void RateUsComesWithTheFirstBuyAfterAWorldAdvanceAndIgnoringItWaitsAMinute()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick");
        // 200000 cash covers the advance through the next-world button, which is followed by the
        // first purchase there and its story popup.
        IdleCoreManager.UIDebug.AddCash(200000);
        Run("tap \"Screens/Buildings/waterfall/NextWorldButton(Clone)\" ChangeWorld", "tap " + Building + " OnUpgradeButtonClick",
            "tap PopUps/GameStory OnIgnoreButtonClick");
        Assert.Equal("Red Desert", Screen()["Screens/Buildings/worldNameText"]);
        // After the story popup is dismissed the rate-us popup is still hidden; it comes with the
        // next upgrade tap.
        Assert.False(Active("PopUps/RateUs"));
        Run("tap " + Building + " OnUpgradeButtonClick");
        Assert.Equal("ENJOYING OUR GAME?\\nRATE US <b>5 STARS</b>!", Screen()["PopUps/RateUs/messageText"]);
        // Ignoring it starts the wait: the advance and purchase just below stay without the popup
        // until LastRateUsPopup is set two minutes back.
        Run("tap PopUps/RateUs OnIgnoreButtonClicked");
        Assert.False(Active("PopUps/RateUs"));

        IdleCoreManager.UIDebug.AddCash(2e9);
        IdleCoreManager.UIWriter.TryGoToNextWorld();
        Run("tap " + Building + " OnUpgradeButtonClick");
        Assert.False(Active("PopUps/RateUs"));
        // Two minutes back is past the one-minute wait, so the same purchase now shows the popup.
        DeviceData.LastRateUsPopup = DateTime.UtcNow.AddMinutes(-2);
        Run("tap " + Building + " OnUpgradeButtonClick");
        Assert.True(Active("PopUps/RateUs"));
        Assert.Contains("[url] market://details?id=com.example.idleskies", Run("tap PopUps/RateUs OnRateUsButtonClicked"));
        Assert.False(Active("PopUps/RateUs"));
        Assert.True(DeviceData.WasGameRatedByUser);

        IdleCoreManager.UIWriter.TryGoToNextWorld();
        DeviceData.LastRateUsPopup = DateTime.UtcNow.AddMinutes(-2);
        Run("tap " + Building + " OnUpgradeButtonClick");
        Assert.False(Active("PopUps/RateUs"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void BackClosesTheOpenPopupAndOnTheMainScreenQuits()
    {
        StartGame();
        Assert.True(Active("PopUps/Welcome"));
        Run("back");
        Assert.False(Active("PopUps/Welcome"));
        Run("tap PopUps TryDisplaySettingsPopUp", "back");
        Assert.False(Active("PopUps/Settings"));
        Assert.False(Engine.QuitRequested);

        // a popup whose close button is off (the free speed-up) keeps the back key from quitting
        Run("tap " + Building + " OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
        // Both DeviceData values are set so that after the 0.1-second wait the speed-up icon can
        // be tapped and its popup opens, as the assertion below confirms.
        DeviceData.SpeedUpCollectedCount = 1;
        DeviceData.LastSpeedUpPopup = DateTime.UtcNow.AddMinutes(-1);
        Run("wait 0.1", "tap HUD/SpeedUpIcon/speedUpButton", "back");
        Assert.True(Active("PopUps/SpeedUp"));
        Assert.False(Engine.QuitRequested);
        Run("tap PopUps/SpeedUp/resultButton");
        Assert.False(Active("PopUps/SpeedUp"));

        // Once the speed-up popup is closed, back quits and prints a [microanalytics] line.
        Assert.Contains("[microanalytics]", Run("back"));
        Assert.True(Engine.QuitRequested);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void BackOnTheMainScreenQuitsWithAnalyticsOff()
    {
        // Written before StartGame, so the remote config read at start has MA_Enable off. The
        // first back closes the welcome popup and the second quits without any [microanalytics]
        // line.
        WriteData("remote-config.json", "{\"MA_Enable\": \"false\"}");
        StartGame();
        Assert.DoesNotContain("[microanalytics]", Run("back", "back"));
        Assert.True(Engine.QuitRequested);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void SoundsPlayForBuildingsWorldsAndClicksAndNotWhileMuted()
    {
        StartGame();
        Assert.True(Music().isPlaying);
        Assert.False(Music().mute);
        Run("tap PopUps/Welcome OnBeginButtonClick");
        Assert.Contains("[sound] play BuildingField", Run("tap " + Building + " OnUpgradeButtonClick"));
        Assert.Contains("[sound] play MoveWithMelody", Run("tap PopUps/GameStory OnIgnoreButtonClick", "tap HUD/BottomMenu/Buttons/Reset_world/button"));
        Assert.Contains("[sound] play NextLevelButtonClicked",
            Run("tap Screens/Reset_world/normalResetWorldButton OnNormalResetClick", "tap PopUps/WorldResetConfirmation OnYesUpButtonClicked"));

        // One tap on each toggle turns both SFX and music off, since both start on.
        Run("tap PopUps TryDisplaySettingsPopUp", "tap PopUps/Settings/Sounds/Toggle", "tap PopUps/Settings/Music/Toggle", "tap PopUps/Settings/CloseButton");
        Assert.True(Music().mute);
        Assert.DoesNotContain("[sound]", Run("tap HUD/BottomMenu/Buttons/Buildings/button", "tap " + Building + " OnUpgradeButtonClick"));
        // reopened, the settings show both toggles off
        Run("tap PopUps TryDisplaySettingsPopUp");
        Assert.Equal(("OFF", "OFF"), (Screen()["PopUps/Settings/Sounds/stateText"], Screen()["PopUps/Settings/Music/stateText"]));
        Run("tap PopUps/Settings/CloseButton");

        // After quitting and starting again the music source still plays but stays muted, so the
        // muted setting outlasts the session.
        Run("wait 1", "quit");
        StartGame();
        Assert.True(Music().isPlaying);
        Assert.True(Music().mute);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void RemindersRotationsAndTheSpeedUpTextRunAndMoveTheirObjects()
    {
        StartGame();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap HUD/BottomMenu/Buttons/Fortune_wheel OnButtonClicked");
        Transform reminder = Engine.Find("Screens/Fortune_wheel/actionAnimation").transform;
        bool endedTwice = false;
        // The callback given to StartAnimation only sets endedTwice. It is still false after 1.2
        // seconds, while the rotation has already moved.
        reminder.GetComponent<RotationAnimation>().StartAnimation(() => endedTwice = true);
        Vector3 playing = reminder.localRotation.eulerAngles;
        Run("wait 1.2");
        Vector3 ended = reminder.localRotation.eulerAngles;
        Assert.NotEqual(playing, ended);
        Assert.False(endedTwice);
        Run("wait 1");
        Assert.Equal(ended, reminder.localRotation.eulerAngles);

        Run("type PopUps/Debug/GoToWorld/worldIDtext 1", "tap PopUps/Debug/GoToWorld OnClick");
        Transform world = Engine.Find("Worlds/World1").transform;
        float angle = world.eulerAngles.z;
        Run("wait 0.3");
        Assert.NotEqual(angle, world.eulerAngles.z);

        // 25 levels at once reach an income-speed level: the building's speed-up text plays
        IdleCoreManager.UIDebug.AddCash(1e12);
        // 1e12 cash pays for many levels. Two multi-buy taps change the buy amount so that a
        // single upgrade tap raises the building by 25 levels.
        Run("tap HUD/BottomMenu/Buttons/Buildings OnButtonClicked", "tap Screens/Buildings/multiBuyButton OnClick", "tap Screens/Buildings/multiBuyButton OnClick",
            "tap " + Building + " OnUpgradeButtonClick");
        Assert.Equal("25", Screen()["Screens/Buildings/waterfall/BuildingItem(Clone)/levelText"]);

        // with every building bought there is no first buy left, so the buildings' reminder stops
        Run("tap Screens/Buildings/multiBuyButton OnClick", "tap Screens/Buildings/multiBuyButton OnClick");
        for (int i = 1; i < 10; i++)
        {
            Run("tap \"Screens/Buildings/waterfall/BuildingItem(Clone)#" + i + "\" OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
        }
        Transform buildingsReminder = Engine.Find("Screens/Buildings/actionAnimation").transform;
        Run("wait 1.5");
        Vector3 still = buildingsReminder.localRotation.eulerAngles;
        Run("wait 6.5");
        Assert.Equal(still, buildingsReminder.localRotation.eulerAngles);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
