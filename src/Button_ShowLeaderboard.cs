/*
 * Opens the platform leaderboard when the social layer is ready and logs the attempt either way,
 * with session money, session score and costume.
 */
using UnityEngine;
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Button_ShowLeaderboard : MonoBehaviour
{
    public void Action()
    {
        // When not ready no UI opens, but the events below still fire, so they count attempts
        // rather than views.
        if (SocialManager.IsReady)
        {
            Social.ShowLeaderboardUI();
        }

		if (GoogleAnalyticsV3.instance != null)
        {
			GoogleAnalyticsV3.instance.LogEvent("Social", "Try Show Leaderboard", "Score", GameManager.Instance.CurrentScore);
        }
        string eventName = "Try Show Leaderboard";

        Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "SessionMoney", GameManager.Instance.CurrentSession.Money },
                { "SessionScore", GameManager.Instance.CurrentSession.Score },     
                { "Costume", PlayerControl.Instance.m_Costume.ItemRealId }
            };             
        Analytics.CustomEvent(eventName, parameters);
    }
}
