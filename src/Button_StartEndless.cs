/*
 * Starts endless play, returning to the previous screen if that scene is already loaded and
 * otherwise loading it behind the loading screen.
 */
using UnityEngine;

public class Button_StartEndless : MonoBehaviour
{
    public void Action()
    {
        if(Application.loadedLevelName.Equals("Gameplay_Seamless"))
        {
            UIGameplayController.Instance.ShowPreviousScreen();
        }
        else
        {
            UIGameplayController.Instance.ShowScreen(UiScreenId.LOADING, loadlevel);
        }
    }

    protected void loadlevel()
    {
        Application.LoadLevel("Gameplay_Seamless");
    }
}
