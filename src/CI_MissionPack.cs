/*
 * Carousel entry for a mission pack. DisplayPackInformations refreshes the pack's results, then
 * shows either its name, key count and level count, or the number of keys still needed. Action
 * opens the pack's mission list when the pack is unlocked, and shakes the keys widget otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CI_MissionPack : CarouselElement {

    public MissionPack MissionPack;
    public GameObject m_UNLOCKED;
    public GameObject m_LOCKED;
    public UnityEngine.UI.Image Artwork;
    public UnityEngine.UI.Text PackName;
    public UnityEngine.UI.Text MedalCount;
    public UnityEngine.UI.Text MissionCount;
    public UnityEngine.UI.Text RemainingKeyCountToUnlockText;

    void Start()
    {
        // Ids are assigned at Start and again on each display, before the results are refreshed.
        MissionPack.AttributeIds();
    }

    public void DisplayPackInformations()
    {
        Debug.Log("Displaying Pack information for : " + name + " with id : " + MissionPack.PackUniqueId);
        if(MissionPack != null)
        {
            MissionPack.AttributeIds();
            MissionPack.ForceUpdateResultForAllMissions();
            Artwork.sprite = MissionPack.PackArtwork;
            if (MissionPack.IsUnlocked)
            {
                m_LOCKED.SetActive(false);
                m_UNLOCKED.SetActive(true);
                PackName.text = MissionPack.PackName;
                // Shown as earned over total, e.g. 7/15.
                MedalCount.text = MissionPack.GetTotalKeysEarned().ToString() + "/" + MissionPack.GetTotalKeys().ToString();
                MissionCount.text = MissionPack.MissionsInPack.Count.ToString() + " LEVELS";
            }
            else
            {
                m_LOCKED.SetActive(true);
                m_UNLOCKED.SetActive(false);
                // Keys needed to unlock, minus all keys earned across sections; e.g. 30 required
                // and 22 held shows 8.
                RemainingKeyCountToUnlockText.text = (MissionPack.KeysToUnlock - MapManager.Instance.m_CollectionOfSections.GetTotalKeys()).ToString();
            }
        }
        else
            Debug.LogError("ERROR : Pack is null on this Carousel Element");
    }

    public void Action()
    {
        if(MissionPack.IsUnlocked)
        {
            PanelMissionSelect.Instance.PackToDisplay = MissionPack;
            PanelMissionSelect.Instance.DisplayPackInformationsAndMissions();
            UIGameplayController.Instance.ShowScreen(UiScreenId.MISSION_SELECT_MENU);
        }
        else
        {
            // A locked pack opens nothing, and the shake is the only feedback.
            PanelMissionPackSelect.Instance.m_KeysWidget.Shake();
        }
    }
}
