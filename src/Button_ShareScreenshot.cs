/*
 * Shares a screenshot together with the current score, first logging the share to two analytics
 * services; nothing happens without a screenshot manager.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System;

public class Button_ShareScreenshot : MonoBehaviour
{
    public void Action()
    {
        if(ScreenshotManager.Instance != null)
        {
            if (GoogleAnalyticsV3.instance != null)
            {
                GoogleAnalyticsV3.instance.LogEvent("Social", "Share Screenshot", PlayerControl.Instance.m_Costume.ItemRealId, GameManager.Instance.CurrentScore);
            }
            string eventName = "Share Screenshot";
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "CostumeID", PlayerControl.Instance.m_Costume.ItemRealId },
                { "CurrentMoney", UserCollection.Instance.CurrentMoney },
                { "CurrentScore", GameManager.Instance.CurrentScore }
             };
            Analytics.CustomEvent(eventName, parameters);
            // The texture is captured only after both events are logged, then handed with the
            // score to the share call.
            Texture2D tex = ScreenshotManager.Instance.GetTextureFromScreenshot();
            ShareImage.Instance.shareImage(tex, GameManager.Instance.CurrentScore);
        }
    }
}
