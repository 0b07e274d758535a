/*
 * Tracks play time and install-relative day milestones in PlayerPrefs and DeviceData, and reports
 * them to analytics. Start counts the run, fixes the install time, starts a once-per-second
 * counter and reports any retention milestones reached since the last report. The counter
 * refreshes LastTimeOnline, adds one second to the session, total and per-day totals, and reports
 * engagement for days that have ended. OnApplicationFocus uses LastTimeOnline to report a new
 * session after two minutes away.
 */
using System;
using System.Collections;
using static SelbeDor.Onboarding;
using UnityEngine;

public class TimeCounterAndRetentionReporter : MonoBehaviour
{
    private const string TIME_COUNTER_LAST_TIME_ONLINE = "TIME_COUNTER_LAST_TIME_ONLINE";
    private const string TIME_COUNTER_LAST_TIME_REPORTED_RETENTION = "TIME_COUNTER_LAST_TIME_REPORTED_RETENTION";
    private const string SECONDS_SPENT_IN_GAME_IN_DAY = "SECONDS_SPENT_IN_GAME_IN_DAY";
    private const int TIMEOUT_SESSION = 2; // minutes
    private const int RETENTION_ENGAGEMENT_STOP_MAX_VALUE = 30;
    private System.DateTime LastTimeOnline
    {
        // Dates are saved and parsed in the current culture's format, and a missing key reads as
        // now.
        get { return DateTime.Parse(PlayerPrefs.GetString(TIME_COUNTER_LAST_TIME_ONLINE, DateTime.Now.ToString())); }
        set { PlayerPrefs.SetString(TIME_COUNTER_LAST_TIME_ONLINE, value.ToString()); }
    }

    private System.DateTime LastTimeReportedRetention
    {
        // With no stored value, the fixed fallback date gives a negative span on a first run, so
        // day 0 counts as reached.
        get { return DateTime.Parse(PlayerPrefs.GetString(TIME_COUNTER_LAST_TIME_REPORTED_RETENTION, new DateTime(2016, 1, 1).ToString())); }
        set { PlayerPrefs.SetString(TIME_COUNTER_LAST_TIME_REPORTED_RETENTION, value.ToString()); }
    }

    private void Start()
    {
        DeviceData.TotalAppRunTimes++;
        DeviceData.InstallTime = DeviceData.InstallTime; // stores the first start's time, read as now until stored
        StartCoroutine(CounterCoroutine());
        ReportRetention();
        CAHelper.TryReportOneTimeEvent(
            () =>
            {
                Milestones.AppStarted.LogEvent();
            },
            "AppStarted"
        );
    }

    private void OnApplicationFocus(bool focused)
    {
        if (focused)
        {
            // The counter refreshes LastTimeOnline every second while it runs, so this gap is
            // roughly the time spent away; a return after 2 or more minutes counts as a new
            // session.
            if ((DateTime.Now - LastTimeOnline).TotalMinutes >= TIMEOUT_SESSION)
            {
                LastTimeOnline = DateTime.Now;
                CAHelper.Instance.ReportOnceASession();
            }
        }
    }

    /// <summary>
    /// Reports retention on start for every milestone day reached since retention was reported last time.
    /// </summary>
    private void ReportRetention()
    {
        TimeSpan lastRetentionReportedTS = LastTimeReportedRetention - DeviceData.InstallTime;
        TimeSpan nowTS = DateTime.Now - DeviceData.InstallTime;

        int[] retentionDays = { 0, 1, 2, 3, 5, 7, 10, 14 };

        foreach (var day in retentionDays)
        {
            // A milestone is reported when it lies after the last report and at or before today;
            // for example, a last report on day 1 and now day 6 reports days 2, 3 and 5.
            if (lastRetentionReportedTS.Days < day && nowTS.Days >= day)
            {
                CAHelper.Instance.ReportRetention(day);
            }
        }

        LastTimeReportedRetention = DateTime.Now;
    }

    private IEnumerator CounterCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            LastTimeOnline = DateTime.Now;
            int retentionDay = GetRetentionDay();
            DeviceData.SessionTime++;
            DeviceData.TotalTimeInApp += TimeSpan.FromSeconds(1d);
            AddSecondsSpentInGameInDay(retentionDay, 1);

            if (retentionDay > DeviceData.MaxRetentionDay)
            {
                // Every day from the previous maximum up to yesterday gets its engagement
                // reported, but only days up to 30; for example, maximum 2 and now day 5 reports
                // days 2, 3 and 4.
                for (int i = DeviceData.MaxRetentionDay; i < retentionDay; i++)
                {
                    if (i <= RETENTION_ENGAGEMENT_STOP_MAX_VALUE)
                    {
                        ReportSecondsSpentInGameInDay(i);
                    }
                }
                DeviceData.MaxRetentionDay = retentionDay;
            }
        }
    }

    private void ReportSecondsSpentInGameInDay(int day)
    {
        SelbeDor.PlayerInfo.Engagement.Separate.LogEvent(
            day,
            GetSecondsSpentInGameInDay(day) // separate
        );
        SelbeDor.PlayerInfo.Engagement.Cumulative.LogEvent(
            day,
            GetSumSecondsSpentInGameInAllDays(day)
        );
    }

    // return sum of seconds spent in game in all days
    private int GetSumSecondsSpentInGameInAllDays(int maxDay)
    {
        int answer = 0;
        // The sum includes maxDay itself, so the cumulative figure for day 2 adds days 0, 1 and 2.
        for (int day = 0; day <= maxDay; day++)
            answer += GetSecondsSpentInGameInDay(day);
        return answer;
    }

    private int GetRetentionDay()
    {
        return (DateTime.Now - DeviceData.InstallTime).Days;
    }

    /*==========USE WITH CARE==========*/
    private void AddSecondsSpentInGameInDay(int day, int seconds)
    {
        // Each day keeps its own key, with the day number appended after a hyphen.
        PlayerPrefs.SetInt(SECONDS_SPENT_IN_GAME_IN_DAY + "-" + day, GetSecondsSpentInGameInDay(day) + seconds);
    }

    private int GetSecondsSpentInGameInDay(int day)
    {
        return PlayerPrefs.GetInt(SECONDS_SPENT_IN_GAME_IN_DAY + "-" + day, 0);
    }
}
