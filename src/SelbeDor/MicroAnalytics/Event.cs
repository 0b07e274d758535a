/*
 * Builds one analytics event as a JSON object stamped with its UTC creation time. Add stores every
 * value as a string and returns the event so calls can be chained.
 */
using System;
using SimpleJSON;

namespace SelbeDor.MicroAnalytics
{
    class Event : SimpleJSON.JSONClass
    {
		public Event()
		{
			this["eventTime"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");
		}

		public Event Add(string key, object value)
		{
			if (value.GetType() == typeof(bool))
			{
				this[key] = ((bool)value) ? "true" : "false"; // true.ToString() return True
			}
			else
			{
				this[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			return this;
		}
	}
}
