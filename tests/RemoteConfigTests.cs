/*
 * Checks remote values read from remote-config.json and their typed defaults when the file is
 * missing or not a JSON object. Configure's key/value pairs become the file's content, since
 * deleting that file brings the defaults back. Each test answers every request with an empty
 * object, starts the game logged and reads values through casts of RV.RV. The fetch and activate
 * steps each log an RVAnalytics event whose action and label tell which step failed. The last test
 * shows two remote values on the debug popup.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using EngineStandIn;
using Xunit;

/// <summary>J22 (remote config and RV) and J32 (the remote-value test on the debug popup).</summary>
public class RemoteConfigTests : ServiceTestGame
{
    // Every GET answers an empty object, so the eCPM download of the first run succeeds (undecoded)
    // and a later run of the day asks no default address.
    private static LoopbackServer EmptyAnswers() => new LoopbackServer(_ => (200, "{}"));

    [Fact]
    public void RemoteValuesComeFromTheFileAndDefaultsWithoutIt()
    {
        using LoopbackServer server = EmptyAnswers();
        // The arguments after the server alternate key and value.
        Configure(server, "DebugKey", "remote", "MA_SendTimeSpan", "15");
        string log = StartLogged();
        Assert.Contains("[remote-config] activated", log);
        Assert.Contains("ca1_categoryName=RVAnalytics ca2_actionName=Success ca3_labelName=Fetched", log);
        Assert.Equal("remote", (string)RV.RV.DebugTestValue1);
        Assert.Equal(15, (int)RV.RV.MicroAnalyticsSendTimeSpan);
        // No key sets this URL, so it comes from the server address Configure was given.
        Assert.Equal(server.Url + "/events", (string)RV.RV.MicroAnalyticsURL);
        // Waits for the two eCPM requests, one per ad type, so the download is done before the
        // restart.
        Assert.True(RunUntil(() => server.Count("/ecpm") == 2));

        Run("quit");
        // Without the file, activation reports nothing fetched, every value returns to its
        // default, and the game still reaches its buildings screen.
        File.Delete(Path.Combine(dataPath, "remote-config.json"));
        log = StartLogged();
        Assert.Contains("[remote-config] activate: nothing fetched", log);
        Assert.Contains("ca1_categoryName=RVAnalytics ca2_actionName=Failed ca3_labelName=FailedOnActivate", log);
        Assert.Equal("default", (string)RV.RV.DebugTestValue1);
        Assert.Equal(60, (int)RV.RV.MicroAnalyticsSendTimeSpan);
        Assert.True(Engine.Find("Screens/Buildings") != null);
    }

    [Fact]
    public void RemoteValuesParseOrFallBackToTheirDefaults()
    {
        using LoopbackServer server = EmptyAnswers();
        // Worked: "abc" is no integer, so 60 stays; "2.5" parses; "False" with a capital letter
        // reads as false; the list reads back as 100 and 200 only; an empty DebugKey leaves
        // "default".
        Configure(server, "MA_SendTimeSpan", "abc", "EcpmStaticGlobalModifier", "2.5", "EnableNotifications", "False",
            "LocalNotificationSeconds", "100;;200;x;300", "DebugKey", "");
        StartLogged();
        Assert.Equal(60, (int)RV.RV.MicroAnalyticsSendTimeSpan);
        Assert.Equal(2.5f, (float)RV.RV.EcpmStaticGlobalModifier);
        // a device whose decimal separator is a comma reads the same value
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(2.5f, (float)RV.RV.EcpmStaticGlobalModifier);
        }
        finally
        {
            // The culture is restored in finally so that a failed assert cannot leave it set.
            CultureInfo.CurrentCulture = culture;
        }
        Assert.False(RV.RV.EnableNotifications);
        Assert.Equal(new List<int> { 100, 200 }, RV.RV.LocalNotificationSeconds);
        Assert.Equal("default", (string)RV.RV.DebugTestValue1);
        Assert.True(RunUntil(() => server.Count("/ecpm") == 2));

        // a file that is no JSON object fails the fetch: defaults again
        Run("quit");
        // A JSON array instead of an object.
        WriteData("remote-config.json", "[\"DebugKey\", \"remote\"]");
        string log = StartLogged();
        Assert.Contains("ca1_categoryName=RVAnalytics ca2_actionName=Failed ca3_labelName=FailedOnFetch", log);
        Assert.Equal("default", (string)RV.RV.DebugTestValue1);
        // Every value from the earlier file is gone, the float and the bool included.
        Assert.Equal(1f, (float)RV.RV.EcpmStaticGlobalModifier);
        Assert.True(RV.RV.EnableNotifications);
    }

    [Fact]
    public void DebugPopupShowsTheRemoteTestValues()
    {
        using LoopbackServer server = EmptyAnswers();
        // These two keys feed text1 and text2 of the popup's RV test section.
        Configure(server, "DebugKey", "first remote", "NieMamTakiegoKlucza", "second remote");
        StartLogged();
        Run("tap PopUps/Welcome OnBeginButtonClick", "tap PopUps TryDisplayDebugPopUp");
        var screen = Screen();
        Assert.Equal("first remote", screen["PopUps/Debug/RVDataTest/text1"]);
        Assert.Equal("second remote", screen["PopUps/Debug/RVDataTest/text2"]);
    }
}
