using UnityEngine;

/// <summary>
/// The run continues only after the ad callback fires.
/// </summary>
public class Button_WatchAdForRetry : MonoBehaviour
{
    public void Action()
    {
        SEC_AdManager.Instance.ShowAdForAction(Continue);
    }

    public void Continue()
    {
        // The countdown stops; GameManager.Continue goes back to the run.
        PanelContinue.Instance.IsActive = false;
        GameManager.Instance.Continue();
    }

}
