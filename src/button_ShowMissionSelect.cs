using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class button_ShowMissionSelect : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Ids are assigned at start so the pack is ready before the mission panel reads it.
		MapManager.Instance.AllMissionsPack.AttributeIds();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Logs the event to both analytics services, then fills the mission panel with the full pack
	/// before showing the mission select screen.
	/// </summary>
	public void Action()
	{
		// Google Analytics may be absent; the event is skipped rather than failing.
		if(GoogleAnalyticsV3.instance != null)
		{
			GoogleAnalyticsV3.instance.LogEvent("Menu", "Show Missions", string.Empty, 1);
		}

		Analytics.CustomEvent("Show Missions", new Dictionary<string, object>
			{
				{"Screen", "BeforeGame"}
			});

		PanelMissionSelect.Instance.PackToDisplay = MapManager.Instance.AllMissionsPack;
		PanelMissionSelect.Instance.DisplayPackInformationsAndMissions();

		UIGameplayController.Instance.ShowScreen(UiScreenId.MISSION_SELECT_MENU);
	}
}
