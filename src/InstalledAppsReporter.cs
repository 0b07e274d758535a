/*
 * Keeps a list of app package names set in the Inspector. On the first run of the app, it copies
 * the list's length into ammountToCheck. Report removes a fixed package prefix and accepts only a
 * fixed set of app names, logging an error for any other name.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using SelbeDor;
using Firebase.Analytics;

public class InstalledAppsReporter : MonoBehaviour
{
	private string prefsKey = "INSTALLED_APPS_REPORTER_WAS_RUNNED";
	public string[] appPackages;
	private bool anyAppInstalled;

	private int ammountToCheck = 999999;

	void Awake()
	{
		// The PlayerPrefs flag limits this branch to one run per install; on later runs
		// ammountToCheck keeps its 999999 default.
		if (!PlayerPrefs.HasKey(prefsKey))
		{
			ammountToCheck = appPackages.Length;

			PlayerPrefs.SetInt(prefsKey, 1);
		}
	}

	private void Report(string packageName)
	{
        string appName = TrimStart(packageName, "com.telrenex.");

        if (appName == "geometryrace" || appName == "followtheline2" || appName == "jumpbuddies" || appName == "driftychase" || appName == "mascotdunks" || appName == "sheepfrenzy2" || appName == "splashydots")
            return;

        Debug.LogError("InstalledAppsReported - package name not found ! Failed report.");
    }

	string TrimStart(string value, string toTrim)
	{
		if (value.StartsWith(toTrim))
		{
			int removeCount = toTrim.Length;
			return value.Substring(removeCount);
		}
		return value;
	}
}
