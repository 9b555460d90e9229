/*
 * Pauses the game through the game manager when Action is called.
 */
using UnityEngine;

public class Button_PauseInGame : MonoBehaviour
{
    public void Action()
    {
        GameManager.Instance.Pause();
    }
}
