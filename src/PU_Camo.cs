/// <summary>
/// Camouflage power-up. Triggering it shows feedback, puts the player in enemy costume and starts
/// the shared static MovementTimer, which drops by one on each player move, and refreshes the
/// display every quarter second. When the count ends, CancelPowerUp stops the refresh, clears the
/// display, plays the end sound and removes the costume.
/// </summary>
public class PU_Camo : PowerUp {

    public static MovementTimer CurrentChrono = new MovementTimer();

    public override PowerUpType Type
    {
        get
        {
            return PowerUpType.PU_CAMO;
        }
    }

    public override void TriggerPowerUp()
    {
        FXManager.Instance.PlayFeedbackText("Camouflage",SoundManager.Instance.CamoStart);

        PlayerControl.Instance.StartEnemyCostume();
        CurrentChrono.Init(Duration,CancelPowerUp);

        // Repeats until CancelPowerUp, when the timer ends.
        InvokeRepeating("UpdateTimerDisplay",0f,.25f);

    }

    public void UpdateTimerDisplay()
    {
        PowerUpTimer.Instance.DisplayTime(CurrentChrono.RemainingMovements-1,true);
    }

    public void CancelPowerUp()
    {
        CancelInvoke("UpdateTimerDisplay");
        PowerUpTimer.Instance.DisplayTime(0, true);
        SoundManager.Instance.Play(SoundManager.Instance.CamoEnd);
        PlayerControl.Instance.StopEnemyCostume();
    }

}
