/*
 * Quits the running application when Action is invoked.
 */
using UnityEngine;

public class Button_ExitApp : MonoBehaviour
{
    public void Action()
    {
        Application.Quit();
    }
}
