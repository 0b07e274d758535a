/*
 * Add stores each value as a JSON string, booleans as "true" or "false", and returns the object
 * for chaining.
 */
using SimpleJSON;

namespace SelbeDor.MicroAnalytics
{
	class Variant : JSONClass
	{
		public Variant()
		{
		}

		public Variant Add(string key, object value)
		{
			if (value.GetType() == typeof(bool))
			{
				this[key] = (bool)value ? "true" : "false";
			}
			else
			{
				this[key] = value.ToString();
			}
			return this;
		}
	}
}
