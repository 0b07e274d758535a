/*
 * Drives the game through text commands to check four native-service paths: an alert popup and its
 * two buttons, an incoming dynamic link, the internet check that feeds the ad analytics, and the
 * SDK example menus. Every test first points the game's services at a LoopbackServer through
 * Configure and starts the game with StartLogged. Run returns the output of its commands,
 * RunLogged also collects log lines, and Screen maps object paths to their shown texts.
 */
using System.Net;
using EngineStandIn;
using Xunit;

/// <summary>J28 native alert, J29 dynamic link, J30 network check, J31 the Facebook example menus.</summary>
public class NativeServicesTests : ServiceTestGame
{
    /// <summary>
    /// The path carries its own quotes so it reaches the tap command as one argument, the way the
    /// (Clone) paths in these tests are passed.
    /// </summary>
    private const string Alerts = "\"GlobalInitializer/NativeAlerts(Clone)\"";

    [Fact]
    public void NativeAlertIsShownAndItsButtonsCallBack()
    {
        // No answer is checked in this test, so every request gets a 404.
        using var server = new LoopbackServer(_ => (404, ""));
        Configure(server);
        StartLogged();
        // The alert method takes the message and the button text as two arguments, and the quotes
        // keep the message's space inside one argument.
        Run("tap " + Alerts + " ShowNativeAlert \"No connection\" Retry");
        var screen = Screen();
        Assert.Equal("No connection", screen["NativeAlert/Message"]);
        Assert.Equal("Retry", screen["NativeAlert/Button"]);
        // Tapping the button logs "clicked", and afterwards the alert object no longer exists, so
        // the second alert below starts from none.
        Assert.Contains("[log] clicked", RunLogged("tap NativeAlert/Button"));
        Assert.Null(Engine.Find("NativeAlert"));

        // This alert is dismissed with its negative button, which logs its own line and also
        // removes the alert.
        Run("tap " + Alerts + " ShowNativeAlert \"Try later\" OK");
        Assert.Contains("[log]  neg clicked", RunLogged("tap NativeAlert/NegativeButton"));
        Assert.Null(Engine.Find("NativeAlert"));
    }

    [Fact]
    public void DynamicLinkIsLogged()
    {
        using var server = new LoopbackServer(_ => (404, ""));
        Configure(server);
        StartLogged();
        // The received link comes back in one log line together with its source tag, after the
        // ";;;" separator.
        Assert.Contains("Received dynamic link https://idle.test/start?utm_source=mail ;;; Firebase.DynamicLinks",
            RunLogged("link https://idle.test/start?utm_source=mail"));
    }

    [Fact]
    public void NetworkFlagFollowsTheCheckAndTheAdLogsUseIt()
    {
        // Every request is answered 200 here, yet the flag is still false after start, so the
        // first check did not reach this server before the proxy below was set.
        using var server = new LoopbackServer(_ => (200, "ok"));
        Configure(server);
        StartLogged();
        // These two commands open the world-reset confirmation with a video and confirm it, which
        // logs a ShowVideo event whose eValue carries the network flag: 0 offline, 1 online.
        string video = "tap PopUps TryDisplayWorldResetConfirmationPopUp true";
        string watch = "tap PopUps/WorldResetConfirmation OnYesUpButtonClicked";
        Assert.False(NetworkChecker.Instance.p_isConnectedToInternet);
        // The welcome popup has to be closed first; while offline the event reports eValue 0.
        Assert.Contains("ca3_labelName=ShowVideo ca4_eValue=0", Run("tap PopUps/Welcome OnBeginButtonClick", video, watch));

        // the check comes again after 45 s offline; now its request is answered (through the loopback server as proxy)
        WebRequest.DefaultWebProxy = new WebProxy(server.Url);
        // Stalling 46 s passes the 45 s after which the offline check repeats.
        Engine.Stall(46);
        Assert.True(RunUntil(() => NetworkChecker.Instance.p_isConnectedToInternet));
        // Exactly one request to the check's address went through the proxy, so the check ran once
        // more.
        Assert.Equal(1, server.Count("http://www.google.com"));
        // With the flag now set, the same two commands log eValue 1.
        Assert.Contains("ca3_labelName=ShowVideo ca4_eValue=1", Run(video, watch));
    }

    [Fact]
    public void FacebookExampleMenusRefreshTheTokenAndLogAnAppEvent()
    {
        using var server = new LoopbackServer(_ => (404, ""));
        Configure(server);
        StartLogged();
        // The load command opens the example scene, and the gui commands press its buttons by
        // their labels.
        Run("load FacebookExample");
        string output = Run("gui \"Refresh Access Token\"");
        Assert.Contains("[facebook] refresh access token", output);
        // With every request answered 404, the token refresh logs an error response; only the
        // start of its text is checked.
        Assert.Contains("[facebook] log Error Response: ", output);
        output = Run("gui \"Log FB App Event\"");
        Assert.Contains("[facebook] status Logged FB.AppEvent", output);
        // The app event also reaches analytics as an achievement_unlocked event that carries the
        // button's description.
        Assert.Contains("[analytics] facebook achievement_unlocked description=Clicked 'Log AppEvent' button", output);
        Assert.Contains("[facebook] log You may see results showing up at https://www.facebook.com/analytics/", output);
    }
}
