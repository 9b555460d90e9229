/*
 * Plays an ad and, on its callback, closes the current screen and continues the game.
 */
using UnityEngine;

public class Button_WatchAdForRetry : MonoBehaviour
{
    public void Action()
    {
        SEC_AdManager.Instance.ShowAdForAction(Continue);
    }

    public void Continue()
    {
        UIGameplayController.Instance.ShowPreviousScreen();
        GameManager.Instance.Continue();
    }

}
