/*
 * Carousel entry for one mission: it shows the mission number, the best time and the earned
 * medals, and launches that mission through the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CI_Mission : CarouselElement
{
    public Text MissionNumber;
    public Text MissionTimer;
    public GameObject CompletedMedal;
    public GameObject PerfectTimeMedal;
    public GameObject NoKillMedal;

    public Mission MissionToDisplay;

    /// <summary>
    /// Medals are cleared first so nothing from an earlier mission remains; with a null mission
    /// only the number changes and the previous MissionToDisplay is kept.
    /// </summary>
    public void SetMissionAndDisplayissionInformations(int missionNumber, Mission m)
    {
        MissionNumber.text = missionNumber.ToString();

        CompletedMedal.SetActive(false);
        PerfectTimeMedal.SetActive(false);
        NoKillMedal.SetActive(false);

        if (m != null)
        {
            MissionToDisplay = m;
            MissionToDisplay.ForceResultUpdate();
            // A completion time of -1 is shown as dashes instead of a formatted time.
            if(m.Result.CompletionTime == -1)
            {
                MissionTimer.text = "--:--";
            }
            else
            {
                MissionTimer.text = Toolbox.GetStringFromTime(m.Result.CompletionTime);
            }
            if (m.Completed)
            {
                CompletedMedal.SetActive(true);
            }
            if (m.PerfectTime)
            {
                PerfectTimeMedal.SetActive(true);
            }
            if (m.CompletedNoKill)
            {
                NoKillMedal.SetActive(true);
            }
        }
    }

    public void StartMissionNow()
    {
        GameConstants.MissionToLaunch = MissionToDisplay;
        UIGameplayController.Instance.ShowScreen(UiScreenId.LOADING, loadlevel);
    }

    protected void loadlevel()
    {
        Application.LoadLevel("Gameplay_Mission");
    }
}
