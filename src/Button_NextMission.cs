/*
 * Launches the mission after the current one, or falls back to the mission select screen listing
 * all missions when none follows.
 */
using UnityEngine;

public class Button_NextMission : MonoBehaviour
{
    Mission NextMission;
    void Start()
    {
        
    }

    public void Action()
    {
        // The next mission is looked up at click time; when there is none this also hides the
        // button.
        UpdateDisplay();
        if (NextMission != null)
        {
            GameConstants.MissionToLaunch = NextMission;
            UIGameplayController.Instance.ShowScreen(UiScreenId.LOADING, loadlevel);
        }
        else
        {
            PanelMissionSelect.Instance.PackToDisplay = MapManager.Instance.AllMissionsPack;
            PanelMissionSelect.Instance.DisplayPackInformationsAndMissions();
            UIGameplayController.Instance.ShowScreen(UiScreenId.MISSION_SELECT_MENU);
        }
    }

    protected void loadlevel()
    {
        Application.LoadLevel("Gameplay_Mission");
    }

    public void UpdateDisplay()
    {
        NextMission = MapManager.Instance.GetNextMission(MapManager.Instance.CurrentMission);
        if(NextMission == null)
        {
            gameObject.SetActive(false);
        }
    }
}
