/*
 * Draws a button that logs an achievement-unlocked Facebook app event with a description parameter
 * and no value to sum. It then sets the status text and adds a line to the log view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
	internal class AppEvents : MenuBase
	{
		protected override void GetGui()
		{
			if (Button("Log FB App Event"))
			{
				Status = "Logged FB.AppEvent";
				string logEvent = AppEventName.AchievementUnlocked;
				// Null means the event is logged without a numeric value.
				float? valueToSum = null;
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add(AppEventParameterName.Description, "Clicked 'Log AppEvent' button");
				FB.LogAppEvent(logEvent, valueToSum, parameters);

				LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
			}
		}
	}
}
