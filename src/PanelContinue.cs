/*
 * Shows a five-second continue countdown after a run ends. DecreaseCountdown reschedules itself
 * once per second through Invoke until either the time runs out and CancelContinue ends the game,
 * or TryContinue stops it and continues through an ad. IsActive is the flag both paths clear to
 * stop a pending tick.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Analytics;

using System.Collections.Generic;

public class PanelContinue : Panel {

    public static PanelContinue Instance;

    public Text CountdownText;
    private GameObject m_CountdownGO;

    public AudioClip NormalTickSound;
    public AudioClip UrgentTickSound;

    public bool IsActive = false;
    public int RemainingSeconds = -1;

    private int ltid = -1;

    private void Awake() {
        Instance = this;

        m_CountdownGO = CountdownText.gameObject;
    }

    public void StartCountDown() {
        IsActive = true;
        // Starts at 5, then ticks 4, 3, 2, 1, 0; the tick after 0 drops to -1 and cancels, so the
        // player gets about six seconds.
        RemainingSeconds = 5;

        CountdownText.text = RemainingSeconds.ToString();
        Invoke("DecreaseCountdown", 1);
    }

    public void DecreaseCountdown() {
        // Cancelling first keeps more than one tick from being queued if this method is called
        // from elsewhere as well.
        CancelInvoke("DecreaseCountdown");

        if(!IsActive) {
            return;
        }

        RemainingSeconds--;
        if (RemainingSeconds < 0) {
            CancelContinue();
        } else {
            Invoke("DecreaseCountdown", 1);

            // The new number is written at the peak of a 0.125 s grow to 1.25 scale, and the text
            // shrinks back in the next 0.125 s; 4 plays the normal tick, 3 and below the urgent
            // one.
            ltid = LeanTween.scale(m_CountdownGO, new Vector3(1.25f, 1.25f, 1.25f), 0.125f).setOnComplete(delegate() {
                CountdownText.text = RemainingSeconds.ToString();
                if(RemainingSeconds > 3) {
                    SoundManager.Instance.Play(NormalTickSound);
                } else {
                    SoundManager.Instance.Play(UrgentTickSound);
                }
                
                ltid = LeanTween.scale(m_CountdownGO, Vector3.one, 0.125f).id;
            }).id;
        }
    }

    public void TryContinue() {
        // The countdown is stopped before the ad runs, so a late tick cannot end the game while
        // the player is continuing.
        CancelInvoke("DecreaseCountdown");
        IsActive = false;

        MapSection currentSection = MapManager.Instance.GetMapSectionForZ((int)PlayerControl.CachedGridCase.z);

		if (GoogleAnalyticsV3.instance != null)
		{
			GoogleAnalyticsV3.instance.LogEvent("Endless", "User Clicked Continue", currentSection.name, GameManager.Instance.CurrentSession.Score);
		}
		Analytics.CustomEvent("User Clicked Continue Endless",
			new Dictionary<string, object>() {
				{"SessionMoney", GameManager.Instance.CurrentSession.Money},
				{"SessionScore", GameManager.Instance.CurrentSession.Score},
				{"Costume", PlayerControl.Instance.m_Costume.ItemRealId},
				{"LastSection", currentSection.name}

			});

        // if ad avail

        if(SEC_AdManager.Instance.AdAvailableContinue)
        {
            // we pass "continue" as a delegate to the ad system. it will be executed after an ad has been shown (or directly depending on channel)
            SEC_AdManager.Instance.ShowAdForAction(Continue);
        }
        else
        {
            // With no continue ad available, the click ends the run the same way a timeout does.
            CancelContinue();
        }
    }

    public void CancelContinue()
    {
        IsActive = false;
        GameManager.Instance.GameIsOver = false;

        GameManager.Instance.GameOver(true); // true : reset data
    }

    public void Continue() {
        GameManager.Instance.Continue();
    }
}
