/*
 * Runs the game-over screen. It shows the two daily challenge widgets and the weekly one in turn,
 * then takes a screenshot. DisplayNextWidget advances a counter and reschedules itself with
 * Invoke, and the mission-mode flag decides whether the leaderboard button or the menu button is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameOver : Panel {

    public static PanelGameOver Instance;

    public Text m_ScoreDisplayer, m_MoneyDisplayer;

    public MobileChallengeDisplayer m_ChallengeDisplayer1, m_ChallengeDisplayer2, m_ChallengeDisplayer3;

    /// <summary>
    /// Counts how far the sequence has got: 1 to 3 select a challenge widget, 4 finishes.
    /// </summary>
    private int displayedWidget;

	public GameObject Button_Leaderboard;
	public GameObject Button_Menu;
	

	private void Awake() {
        Instance = this;
    }

    private void Start() {
        m_ChallengeDisplayer1.HideWidgetInstantly();
        m_ChallengeDisplayer2.HideWidgetInstantly();
        m_ChallengeDisplayer3.HideWidgetInstantly();

		// We customize a bit the Game Over Panel for the mission mode
		if ( MapManager.Instance.MISSION_MODE ) {
			Button_Leaderboard.SetActive(false);
			Button_Menu.SetActive(true);
		}
		else {
			Button_Leaderboard.SetActive(true);
			Button_Menu.SetActive(false);
		}
	}

    public void DisplayNextWidget() {
        bool RewardToGet = false;
        displayedWidget++;
        if (displayedWidget == 1) {
            m_ChallengeDisplayer1.DisplayWidget();
            // A challenge counts as having a reward to collect only when its progression is
            // exactly 1.0 and its reward is not yet collected; that lengthens the pause before the
            // next widget.
            if (ChallengesManager.Instance.Daily1.GetProgression() == 1.0f && ChallengesManager.Instance.Daily1.RewardCollected == false) {
                RewardToGet = true;
            }
        } else if (displayedWidget == 2) {
            // Challenges are saved each time the sequence moves past a widget.
            ChallengesManager.Instance.SaveAllChallenges();
            m_ChallengeDisplayer1.HideWidget();
            m_ChallengeDisplayer2.DisplayWidget();
            if (ChallengesManager.Instance.Daily2.GetProgression() == 1.0f && ChallengesManager.Instance.Daily2.RewardCollected == false) {
                RewardToGet = true;
            }
        } else if (displayedWidget == 3) {
            ChallengesManager.Instance.SaveAllChallenges();
            m_ChallengeDisplayer2.HideWidget();
            m_ChallengeDisplayer3.DisplayWidget();
            if (ChallengesManager.Instance.Weekly.GetProgression() == 1.0f && ChallengesManager.Instance.Weekly.RewardCollected == false) {
                RewardToGet = true;
            }
        } else if (displayedWidget == 4) {
            ChallengesManager.Instance.SaveAllChallenges();
            m_ChallengeDisplayer3.HideWidget();
			GameManager.Instance.takeScreenShot();
		}

        // The pause is 5 s when a reward is waiting and 2 s otherwise, and no further call is
        // scheduled once the counter reaches 4.
        if (displayedWidget < 4) {
            CancelInvoke("DisplayNextWidget");
            if (RewardToGet) {
                Invoke("DisplayNextWidget", 5f);
            } else {
                Invoke("DisplayNextWidget", 2);
            }
        }
    }

    public void AddTimeBeforeNextWidget() {
        // Replaces any pending step with one 3 s away, giving the player more time on the current
        // widget.
        CancelInvoke("DisplayNextWidget");
        Invoke("DisplayNextWidget", 3);
           
    }
}
