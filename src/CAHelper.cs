/*
 * Tracks once-a-day and per-session reporting state in PlayerPrefs and throttles spent-dollar
 * reports. On Awake, CheckIfNextDay compares now with a stored timestamp and sets IsNextDay when a
 * day or more has passed; Start then calls TryReportOnceADay, which reads that flag. In
 * ReportDollarsSpent, the first ten dollars are counted at once, and a single coroutine drains the
 * rest.
 */
using System;
using UnityEngine;
using SelbeDor;
using System.Collections;

public class CAHelper : Singleton<CAHelper>
{
	public bool WasEverReported {
		get {
			return PlayerPrefs.HasKey(LAST_TIME_ONCE_DAY_REPORTED_KEY);
		}
	}
    public bool IsNextDay { get; set; }
	  
	private const string LAST_TIME_ONCE_DAY_REPORTED_KEY = "CA_HELPER_LAST_TIME_ONCE_DAY_REPORTED";
	private int dollarsSpentReported = 0;
	private int dollarsInQueue = 0; 
	private Coroutine dollarsQueueCor = null;

	/// <summary>
	/// When the key is absent, reading this stores the current time first. So on a first launch
	/// CheckIfNextDay sees a span near zero, IsNextDay stays false, and the key already exists by
	/// Start.
	/// </summary>
	DateTime lastTimeOnceDayReported {
		get {
			if (!PlayerPrefs.HasKey(LAST_TIME_ONCE_DAY_REPORTED_KEY)) {
				lastTimeOnceDayReported = DateTime.Now;
				return lastTimeOnceDayReported;
			}

			return DateTime.Parse(PlayerPrefs.GetString(LAST_TIME_ONCE_DAY_REPORTED_KEY));
		}
		set {
			PlayerPrefs.SetString(LAST_TIME_ONCE_DAY_REPORTED_KEY, value.ToString());
		}
	}

	protected override void Awakened()
	{
        CheckIfNextDay();
	}

	private void Start() {
		TryReportOnceADay();
	}
	  
	public void ReportRetention(int days)
	{
		var retentionDaysStr = string.Format("{0}:00", days);
		PlayerInfo.Retention.Days.LogEvent(retentionDaysStr); 
	}

	public void ReportOnceASession()
	{
        SelbeDor.PlayerInfo.Gameplay.SessionTime.LogAll(DeviceData.SessionTime);
        DeviceData.SessionTime = 0;
    }

    void CheckIfNextDay()
	{
		TimeSpan span = (DateTime.Now - lastTimeOnceDayReported);

		// Example: a stamp 25 hours old gives TotalDays of about 1.04, so the flag is set and the
		// stamp moves to now; 23 hours gives about 0.96 and changes nothing.
		if (span.TotalDays >= 1)
		{
            IsNextDay = true;
            lastTimeOnceDayReported = DateTime.Now;
        }
	}

	private void TryReportOnceADay()
	{
		if (!WasEverReported) {
			lastTimeOnceDayReported = DateTime.Now;
		}
        if (IsNextDay)
		    ReportOnceADay(); 
	}

    void ReportOnceADay()
    {
        
    }

	public static void TryReportOneTimeEvent(Action eventToCall, string eventLabelInPrefs)
	{
		if (!PlayerPrefs.HasKey (eventLabelInPrefs)) {
			eventToCall();
			PlayerPrefs.SetInt(eventLabelInPrefs, 1);
		}
	}

	public void ReportDollarsSpent(int amount)
	{  
		int dollarsToReport = amount;

		// The counter only grows, so only the first ten dollars are counted immediately. For
		// example, 15 with none counted yet counts 10 now and queues 5, which drain over about 7.5
		// seconds.
		while(dollarsSpentReported < 10 && dollarsToReport > 0)
		{
			ReportOneDollarSpent(); 
			dollarsToReport--;
		}

		if(dollarsToReport > 0)
		{
			dollarsInQueue += dollarsToReport;

			// Later amounts only add to dollarsInQueue while the running coroutine keeps draining
			// it.
			if(dollarsQueueCor == null)
			{
				dollarsQueueCor = StartCoroutine(ReportDollarsQueue());
			}
		}

	}

	private void ReportOneDollarSpent()
	{
		dollarsSpentReported++;
	}

	IEnumerator ReportDollarsQueue()
	{
		while(true)
		{
			yield return new WaitForSeconds(1.5f);

			if(dollarsInQueue > 0)
			{
				ReportOneDollarSpent(); 
				dollarsInQueue--;
			}
			else
			{
				dollarsQueueCor = null;
				break;
			}
		}
	}
}
