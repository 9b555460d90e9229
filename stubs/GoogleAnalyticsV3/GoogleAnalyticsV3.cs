// Stand-in for the Google Analytics Plugin for Unity (GoogleAnalyticsV3): the scene's instance; each event printed as one log line.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public static GoogleAnalyticsV3 instance;

	void Awake()
	{
		instance = this;
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("GoogleAnalytics: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
	}
}
