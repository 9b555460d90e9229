/// <summary>
/// Speed: the player's moves take half as long for a number of moves.
/// </summary>
public class PU_Speed : PowerUp {

	/// <summary>
	/// Factor on the duration of the player's moves while it runs; below 1 is faster.
	/// </summary>
	private const float SpeedMultiplier = 0.5f;

	private MovementTimer m_Timer = new MovementTimer();

	public override PowerUpType Type
	{
		get
		{
			return PowerUpType.PU_SPEED;
		}
	}

	public override void TriggerPowerUp()
	{
		FXManager.Instance.PlayFeedbackText("Speed!");

		PlayerControl.Instance.PowerUpMultiplier = SpeedMultiplier;
		m_Timer.Init(Duration, CancelPowerUp);

		InvokeRepeating("UpdateTimerDisplay", 0f, .25f);
	}

	private void UpdateTimerDisplay()
	{
		// As for the camouflage, one less than the count, so the last move reads zero.
		PowerUpTimer.Instance.DisplayTime(m_Timer.RemainingMovements - 1, true);
	}

	private void CancelPowerUp()
	{
		CancelInvoke("UpdateTimerDisplay");
		PowerUpTimer.Instance.DisplayTime(0, true);

		PlayerControl.Instance.PowerUpMultiplier = 1f;
	}
}
