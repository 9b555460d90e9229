/*
 * Shows a flag for the current language, and when pressed switches the language, updates the flag
 * and refreshes the pause menu's challenge texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ToggleLanguage : MonoBehaviour {

    public Image FlagImage;
    public List<Sprite> Flags = new List<Sprite>();
    // Use this for initialization
    void Start () {
        DisplayCurrentLanguage();
    }
	
    public void Action()
    {
        LanguageManager.Instance.SwitchLanguage();
        DisplayCurrentLanguage();
        PanelPauseMenu.Instance.UpdateChallengeDisplayersInformation();
    }

    public void DisplayCurrentLanguage()
    {
        // CurrentLanguage is used as an index, so Flags needs one sprite per language in the same
        // order.
        FlagImage.sprite = Flags[LanguageManager.CurrentLanguage];
    }
}
