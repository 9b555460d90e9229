/*
 * Switches the UI to the orb purchase screen when Action is called.
 */
using UnityEngine;

public class Button_ShowPanelBuyOrbs : MonoBehaviour
{
    public void Action()
    {
        UIGameplayController.Instance.ShowScreen(UiScreenId.BUY_ORBS);
    }	
}
