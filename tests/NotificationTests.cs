/*
 * Checks local notifications from end to end. Their texts are fetched from a LoopbackServer into a
 * folder named by the current notification data, then stored, then scheduled when the game pauses.
 * The delay of the first notification follows the wait for the next purchase. Tests play through
 * popups with tap commands, then read the stored LocalNotificationData or the notification log
 * lines. Pausing schedules the notifications, resuming clears the scheduled list, and a later
 * start without the server still schedules from the kept texts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EngineStandIn;
using Xunit;

/// <summary>J20: local notifications, their texts downloaded from a loopback server.</summary>
public class NotificationTests : ServiceTestGame
{
    private const string Building = "Screens/Buildings/waterfall/BuildingItem(Clone)";
    /// <summary>
    /// One notification with a title and a message; each scheduled log line shows them as "title /
    /// message".
    /// </summary>
    private const string Texts = "{\"notifications\":[{\"title\":\"Balloons wait\",\"message\":\"Come and collect\"}]}";

    [Fact]
    public void NotificationsAreScheduledWithTheDownloadedTextsOnPause()
    {
        // Only paths under /notifications/ get the texts, and anything else gets a 404.
        using var server = new LoopbackServer(r => r.Target.StartsWith("/notifications/") ? (200, Texts) : (404, ""));
        // The two fixed offsets, 3600 and 7200 s, come after the computed first delay, which gives
        // the three scheduled notifications checked below.
        Configure(server, "LocalNotificationSeconds", "3600;7200");
        StartLogged();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap \"" + Building + "\" OnUpgradeButtonClick");
        // The expected folder is read from the running controller, so the test does not depend on
        // which folder the data picks.
        string folder = Engine.Find("Core").GetComponent<LocalNotificationController>().CurrentNotificationData.FolderName;
        // The download finishes later than the purchase, so RunUntil keeps the game running until
        // the folder is recorded as the last one downloaded.
        Assert.True(RunUntil(() => DeviceData.NotifLastDownloadedFolder == folder));
        // Single also proves that exactly one notification download was made.
        Assert.Equal("/notifications/" + folder + "/notifications.json", server.Requests.Single(r => r.Target.StartsWith("/notifications/")).Target);

        string output = Run("pause");
        // Worked: the first delay is at most 300 s and the ranges allow up to ten seconds already
        // gone, then 300 + 3600 = 3900 and 300 + 7200 = 7500 for the other two.
        Assert.Matches(new Regex(@"\[notification\] scheduled 1 in (29\d|300)s: Balloons wait / Come and collect"), output);
        Assert.Matches(new Regex(@"\[notification\] scheduled 2 in 3(89\d|900)s: Balloons wait / Come and collect"), output);
        Assert.Matches(new Regex(@"\[notification\] scheduled 3 in 7(49\d|500)s: Balloons wait / Come and collect"), output);
        Run("resume");
        // After resume, nothing stays scheduled.
        Assert.Empty(SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduledNotifications);

        // the texts are kept: the next start schedules them with the server gone
        Run("quit");
        server.Dispose();
        // The texts were stored, so scheduling on pause still works with no server to ask.
        StartLogged();
        output = Run("pause");
        Assert.Contains("scheduled 1 in ", output);
        Assert.Contains("Balloons wait / Come and collect", output);
    }

    [Fact]
    public void NotificationTimeIsTheWaitForTheNextBuildingOrWorldAtLeastFiveMinutes()
    {
        using var server = new LoopbackServer(_ => (404, ""));
        // With this experiment off, the data's folder is "old_notifications", as checked below.
        Configure(server, "NotificationVisualisationExperimentEnabled", "false");
        StartLogged();
        Run("tap PopUps/Welcome OnBeginButtonClick");
        // Nothing is stored until a building is bought.
        Assert.Null(StoredDataHelper.GetLocalNotificationData());

        // building 1 costs 60: 20 more at 2 a second is 10 s, raised to 5 minutes
        Run("tap \"" + Building + "\" OnUpgradeButtonClick", "tap PopUps/GameStory OnIgnoreButtonClick");
        LocalNotificationData data = StoredDataHelper.GetLocalNotificationData();
        Assert.Equal(300f, data.TimeToNotificationInSeconds);
        Assert.Equal("old_notifications", data.FolderName);

        // with buildings 0-5 the wait is for building 6, not for the next world (100 K)
        AddCash("94 K");
        // Later building items are addressed by their clone index, #1 to #5, in the waterfall
        // list.
        Run(Enumerable.Range(1, 5).Select(i => "tap \"" + Building + "#" + i + "\" OnUpgradeButtonClick").ToArray());
        data = StoredDataHelper.GetLocalNotificationData();
        // The expected wait is the missing coins for building 6 divided by the total income; for
        // example, a 1000 shortfall at 2 a second gives 500 s.
        double wait = (IdleCoreManager.UIReader.GetBuildingUpgradeCost(6).Coins - Cash()) / IdleCoreManager.UIReader.GetTotalIncomes(false).Coins;
        Assert.True(wait > 300);
        // Half a second of tolerance covers income earned between the purchase and this read.
        Assert.Equal(wait, data.TimeToNotificationInSeconds, 0.5);

        // all bought: the next world, whose cost is in hand, so 5 minutes
        Run("tap PopUps/GameStory OnIgnoreButtonClick");
        AddCash("121 M");
        Run(Enumerable.Range(6, 4).Select(i => "tap \"" + Building + "#" + i + "\" OnUpgradeButtonClick").ToArray());
        // Item #9 showing level 1 confirms that the last building was bought.
        Assert.Equal("1", Screen()[Building + "#9/levelText"]);
        data = StoredDataHelper.GetLocalNotificationData();
        Assert.Equal(300f, data.TimeToNotificationInSeconds);
        Assert.Equal("old_notifications", data.FolderName);
    }

    /// <summary>
    /// Opens the debug popup, types the amount in the game's suffixed notation, applies it and
    /// closes the popup again.
    /// </summary>
    private static void AddCash(string amount)
    {
        Run("tap PopUps TryDisplayDebugPopUp", "type PopUps/Debug/AddCash " + amount, "tap PopUps/Debug/AddCash OnClick",
            "tap PopUps/Debug OnIgnoreButtonClick");
    }
}
