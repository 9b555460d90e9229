/*
 * Fills the mission carousel from PackToDisplay: one element per mission, numbered from 1 and each
 * worth up to three keys, and turns off unused elements. The carousel needs at least as many
 * elements as the pack has missions.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMissionSelect : Panel
{
	public static PanelMissionSelect Instance;

	public Carousel			MissionCarousel;
	public MissionPack		PackToDisplay;
	public RectTransform	ViewerToResize;
	public KeysWidget		m_KeysWidget;
	public GridLayoutGroup  m_Grid;


	private void Awake()
	{
		Instance = this;
	}
	
	public void DisplayPackInformationsAndMissions()
	{
		if (PackToDisplay == null)
		{
			Debug.LogError("ERROR : Pack to display is null.");
			return;
		}
		
		int keys = 0;
		int maxKeys = 0;
		
		int i;
		// A pack of 4 missions fills elements 0 to 3 with numbers 1 to 4 and gives a maximum of 12
		// keys.
		for (i = 0 ; i < PackToDisplay.MissionsInPack.Count ; i++)
		{
			MissionCarousel.m_ElementsInCarousel[i].gameObject.SetActive(true);
			CI_Mission mission = MissionCarousel.m_ElementsInCarousel[i].GetComponent<CI_Mission>();
			mission.SetMissionAndDisplayissionInformations(i + 1, PackToDisplay.MissionsInPack[i]);
			
			keys		+= mission.MissionToDisplay.KeysEarned;
			maxKeys		+= 3;
		}
		
		// i carries on from the first loop, so only the elements past the last mission are turned
		// off.
		for (; i < MissionCarousel.m_ElementsInCarousel.Count ; i++)
		{
			MissionCarousel.m_ElementsInCarousel[i].gameObject.SetActive(false);
		}
		
		m_KeysWidget.DisplayKeysCount(keys, maxKeys);
		
		// Scrolls the carousel back to its start on each display.
		MissionCarousel.m_ScrollRect.horizontalNormalizedPosition = 0;
	}
}
