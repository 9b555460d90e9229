/*
 * Seeds the player's collection when the scene starts. Awake initialises the shared UserCollection
 * so it exists before any Start runs. Start then optionally resets the collection in debug or
 * editor builds, moves a legacy "Money" preference into it, unlocks the configured items (first by
 * reference, then by name, under one shared count limit), saves once, and can remove this
 * component.
 */
using UnityEngine;
using System.Collections.Generic;




/// <summary>
/// Class that will pin Unity references (sprites, masks, costumes, fonts, music...) to items in the collection
/// </summary>
public class CollectionLoader : MonoBehaviour {

    [Header("Check to reset user Collection (isDebugBuild secured)")]
    public bool resetCollection;

    [Header("Check load only the firsts elements")]
    public bool partialLoad;

    [Header("if partialLoad nb elements to load")]
    public int nbToLoad;

    public bool destroyAfterLoading;

    [Header("Will be added to user collection if not already unlocked")]
    public List<Unlockable> addToUnlocked;

    public List<string> addToUnlockedByName;







    private void Awake()
    {
        UserCollection.Init();
    }


    private	void Start()
    {

        if (Debug.isDebugBuild || Application.isEditor) {
            if (resetCollection) {
                Debug.LogError("Resetting collection");
                UserCollection.Instance.Reset();
            }
        }


        // This counter is shared by both loops. With partialLoad on and nbToLoad 3, two items from
        // addToUnlocked leave room for only one name from addToUnlockedByName.
        int nbItemUnlocked = 0;

        // A stored 0 (or a missing key) is left alone. A non-zero amount is added once, copied to
        // a backup key, and then the key is deleted so later runs do not add it again.
        int currentMoney = PlayerPrefs.GetInt("Money", 0);
        if (currentMoney != 0) {
            UserCollection.Instance.AddMoney(currentMoney);

            PlayerPrefs.SetInt("backup_Money", currentMoney);
            PlayerPrefs.SetInt("Money", 0);
            PlayerPrefs.DeleteKey("Money");
        }

        if (addToUnlocked != null) {
            // The warning fires as soon as more than one item is listed.
            if (addToUnlocked.Count > 1) {
                Debug.LogError("A LOT OF UNLOCKABLES BY DEFAULT !!! MAKE SURE YOU'RE NOT BUILDING FOR RELEASE !!!!");
            }

            foreach (Unlockable u in addToUnlocked) {
                if (partialLoad && nbItemUnlocked >= nbToLoad) {
                    break;
                }

                UserCollection.Instance.AddItemToCollection(u.ItemRealId, true);

                nbItemUnlocked++;
            }
        }


        if (addToUnlocked != null) {
            foreach (string unlockableName in addToUnlockedByName) {
                if (partialLoad && nbItemUnlocked >= nbToLoad) {
                    break;
                }

                UserCollection.Instance.AddItemToCollection(unlockableName, true);

                nbItemUnlocked++;
            }
        }


        UserCollection.Instance.Save();

        if (destroyAfterLoading)
            Destroy(this);
	}
}
