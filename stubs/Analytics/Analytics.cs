// Stand-in for Unity Analytics (UnityEngine.Analytics): each event printed as one log line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public enum Gender { Unknown }

	public static class Analytics
	{
		/// <summary>
		/// Only logs the event and always returns Ok, where Unity Analytics sends it and can return
		/// other results.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder line = new StringBuilder("Analytics: ").Append(customEventName).Append(" {");
			bool first = true;
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> pair in eventData)
				{
					if (!first)
						line.Append(',');
					line.Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
					first = false;
				}
			}
			Debug.Log(line.Append('}').ToString());
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserGender(Gender gender)
		{
			Debug.Log("Analytics: SetUserGender " + gender);
			return AnalyticsResult.Ok;
		}
	}
}
