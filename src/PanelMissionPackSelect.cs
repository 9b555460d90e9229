/*
 * Adds up earned and total keys across every displayed mission pack after each pack refreshes its
 * own card, shows the totals in the keys widget, then saves the user collection.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class PanelMissionPackSelect : MonoBehaviour
{
	public static PanelMissionPackSelect Instance;

	public KeysWidget		m_KeysWidget;
	public Carousel			MapPacksCarousel;
	
	public List<CI_MissionPack> PacksDisplayed = new List<CI_MissionPack>();
	

	private void Awake()
	{
		Instance = this;
	}

	public void DisplayPackInformations()
	{
		int keys = 0;
		int maxKeys = 0;

		foreach (CI_MissionPack pack in PacksDisplayed)
		{
			pack.DisplayPackInformations();
			keys += pack.MissionPack.GetTotalKeysEarned();
			maxKeys += pack.MissionPack.GetTotalKeys();
		}

		m_KeysWidget.DisplayKeysCount(keys, maxKeys);
		UserCollection.Instance.Save();
	}
	

}
