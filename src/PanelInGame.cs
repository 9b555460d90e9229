/*
 * Slides a challenge widget across the in-game screen when a daily or weekly challenge completes.
 * Start registers the completion handlers at once if challenges are ready, or else waits for the
 * CHALLENGES_READY event. Each handler sets which challenge to show and slides the widget in,
 * shows progress, then hides it on a timer that TryOpenReward can override.
 */
using UnityEngine;

public class PanelInGame : Panel {

    public static PanelInGame Instance;

    public ChallengeDisplayer m_ChallengeDisplayer;

    public AudioClip WidgetSlideInSound;
    public AudioClip WidgetSlideOutSound;

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        HideWidgetInstantly();

        if(ChallengesManager.Instance.ChallengesAreReady) {
            // The event argument is not used by RegisterListeners, so null is passed when
            // challenges are already ready.
            RegisterListeners(null);
        } else {
            EventManager.Instance.Listen(EventType.CHALLENGES_READY, RegisterListeners);
        }
    }

    public void RegisterListeners(TrackingEvent t) {
        // Each missing challenge is logged and skipped, so the other challenges are still listened
        // to.
        if(ChallengesManager.Instance.Daily1 != null) {
            ChallengesManager.Instance.Daily1.OnChallengeComplete += DisplayWidget1;
        } else {
            Debug.LogError("No Daily 1 to listen to.");
        }
        if(ChallengesManager.Instance.Daily2 != null) {
            ChallengesManager.Instance.Daily2.OnChallengeComplete += DisplayWidget2;
        } else {
            Debug.LogError("No Daily 2 to listen to.");
        }
        if(ChallengesManager.Instance.Weekly != null) {
            ChallengesManager.Instance.Weekly.OnChallengeComplete += DisplayWidget3;
        } else {
            Debug.LogError("No Weekly to listen to.");
        }
    }

    public void HideWidgetInstantly() {
        m_ChallengeDisplayer.ChestGO.SetActive(false);
        // Puts the widget one canvas width to the left, off screen. In this class only Start does
        // this; HideChallenge leaves it off the right edge instead.
        m_ChallengeDisplayer.transform.localPosition = new Vector3(-UIGameplayController.UICanvasWidth, m_ChallengeDisplayer.transform.localPosition.y, m_ChallengeDisplayer.transform.localPosition.z);
    }

    public void DisplayWidget1() {
        m_ChallengeDisplayer.ChestGO.SetActive(true);
        m_ChallengeDisplayer.RunningChallengeIndex = 1;
        DisplayWidget();
    }

    public void DisplayWidget2() {
        m_ChallengeDisplayer.ChestGO.SetActive(true);
        m_ChallengeDisplayer.RunningChallengeIndex = 2;
        DisplayWidget();
    }

    public void DisplayWidget3() {
        m_ChallengeDisplayer.ChestGO.SetActive(true);
        m_ChallengeDisplayer.RunningChallengeIndex = 3;
        DisplayWidget();
    }

    public void DisplayWidget() {
        SoundManager.Instance.Play(WidgetSlideInSound);
        m_ChallengeDisplayer.DisplayInformations();
        LeanTween.moveLocalX(m_ChallengeDisplayer.gameObject, 0, 0.5f).setEase(LeanTweenType.easeOutBounce).setOnComplete(delegate() {
            m_ChallengeDisplayer.DisplayProgression();
            // The widget stays on screen for three times the length of the fill sound before
            // HideChallenge slides it out to the right.
            Invoke("HideChallenge", m_ChallengeDisplayer.FillSound.length * 3);
        });

    }

    public void HideChallenge() {
        SoundManager.Instance.Play(WidgetSlideOutSound);
        LeanTween.moveLocalX(m_ChallengeDisplayer.gameObject, UIGameplayController.UICanvasWidth, 0.5f);
    }

    public void TryOpenReward() {
        // Cancels the pending hide so the widget stays until the reward attempt runs, then slides
        // it quickly back to the centre in 0.15 s and hides it 2 s later.
        CancelInvoke("HideChallenge");
        LeanTween.moveLocalX(m_ChallengeDisplayer.gameObject, 0, 0.15f).setOnComplete(delegate() {
            m_ChallengeDisplayer.TryObtainReward();
            Invoke("HideChallenge", 2);
        });
    }
}
