/*
 * Runs the game against a LoopbackServer, whose handler gives each request's status and body, then
 * checks the logged analytics lines and the JSON packs posted to /events. The first test backdates
 * the install and retention times across a quit and restart. The restarted run must then report
 * three retention days, must not repeat AppStarted, and must keep the same userId. The second test
 * makes the first POST fail with 500 and checks that the same pack is sent after the next pause.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>J21: analytics events, MicroAnalytics packs posted to a loopback server, milestones, retention and sessions.</summary>
public class AnalyticsTests : ServiceTestGame
{
    /// <summary>
    /// A recorded body that is not valid JSON makes JsonNode.Parse throw, which fails the test.
    /// </summary>
    private static JsonNode Pack(LoopbackServer.Request request) => JsonNode.Parse(request.Body);

    [Fact]
    public void EventsAreLoggedOncePerMilestoneAndPacksArriveWithAStableUserId()
    {
        using var server = new LoopbackServer(_ => (200, ""));
        Configure(server, "MA_SendTimeSpan", "1");
        string log = StartLogged();
        Assert.Contains("[facebook] activate app", log);
        Assert.Contains("[analytics] firebase crimsonEvent ca1_categoryName=Onboarding ca2_actionName=Milestones ca3_labelName=AppStarted", log);
        Assert.Contains("[analytics] facebook Onboarding ca2_actionName=Milestones ca3_labelName=AppStarted", log);
        Assert.Contains("ca1_categoryName=PlayerInfo ca2_actionName=Retention ca3_labelName=0:00", log);
        Assert.True(RunUntil(() => server.Count("/events") == 1));
        // Single throws unless exactly one POST has been recorded by now.
        JsonNode pack = Pack(server.Requests.Single(r => r.Method == "POST"));
        string userId = (string)pack["userId"];
        Assert.Contains(pack["eventPack"]["events"].AsArray(), e => (string)e["category"] == "RVAnalytics" && (string)e["label"] == "Fetched");

        // three days later: no milestone again, the retention days since the install, the same user;
        // a session after two minutes away
        Run("quit");
        DeviceData.InstallTime = DateTime.Now.AddDays(-3);
        // This is written after quit and before the restart, so the new run reads it. The value is
        // DateTime.ToString in the current culture.
        PlayerPrefs.SetString("TIME_COUNTER_LAST_TIME_REPORTED_RETENTION", DateTime.Now.AddDays(-3).ToString());
        // The restart's log and the logs of the wait and the pause are joined, so each check below
        // may match any of the three.
        log = StartLogged() + RunLogged("wait 1.1", "pause");
        Assert.DoesNotContain("AppStarted", log);
        Assert.DoesNotContain("ca3_labelName=0:00", log);
        Assert.Contains("ca2_actionName=Retention ca3_labelName=3:00", log);
        // the seconds played on the install day are reported once that day is over
        Assert.Matches("ca2_actionName=Engagement ca3_labelName=Separate. Day-00 ca4_eValue=[1-9]", log);
        Assert.True(RunUntil(() => server.Count("/events") >= 2));
        Assert.Equal(userId, (string)Pack(server.Requests.Last()).AsObject()["userId"]);
        // This is set while paused, so the resume that follows sees the player away for three
        // minutes.
        PlayerPrefs.SetString("TIME_COUNTER_LAST_TIME_ONLINE", DateTime.Now.AddMinutes(-3).ToString());
        Assert.Contains("ca1_categoryName=PlayerInfo ca2_actionName=Gameplay ca3_labelName=Average", Run("resume"));
    }

    [Fact]
    public void APackIsKeptWhenItsPostFailsAndSentNextTime()
    {
        int posts = 0;
        // The && short-circuits, so only POSTs bump the counter. The first POST gets 500 and every
        // other request gets 200.
        using var server = new LoopbackServer(r => (r.Method == "POST" && ++posts == 1 ? 500 : 200, ""));
        Configure(server);
        StartLogged();
        Assert.Contains("[microanalytics] upload to " + server.Url + "/events failed, kept 1 pack(s)", Run("pause"));
        Run("resume");
        Assert.Contains("[microanalytics] sent 1 pack(s)", Run("pause"));
        var bodies = server.Requests.Where(r => r.Method == "POST").Select(r => (string)Pack(r)["eventPackId"]).ToList();
        Assert.Equal(2, bodies.Count);
        // Both POSTs carry one eventPackId, so the retry resent the kept pack rather than a new
        // one.
        Assert.Equal(bodies[0], bodies[1]);
    }
}
