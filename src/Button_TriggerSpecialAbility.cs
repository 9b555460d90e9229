/*
 * Forwards Action to the player's special ability trigger.
 */
using UnityEngine;

public class Button_TriggerSpecialAbility : MonoBehaviour
{
    public void Action()
    {
        PlayerControl.Instance.TriggerSpecialAbility();
    }
}
