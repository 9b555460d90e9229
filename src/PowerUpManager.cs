using UnityEngine;

/// <summary>
/// Holds the one power-up the player keeps in reserve.
/// </summary>
public class PowerUpManager : MonoBehaviour {

	public static PowerUpManager Instance;

	/// <summary>
	/// Raised whenever the slot changes: a power-up stored, replaced or used.
	/// </summary>
	public static event System.Action OnPowerUpChange;

	public PowerUp AvailablePowerUp;

	void Awake()
	{
		Instance = this;

		// Drops listeners left from a previous scene; this scene's button subscribes in its Start.
		OnPowerUpChange = null;
	}

	/// <summary>
	/// Puts pu in the slot in place of what was there; null empties it.
	/// </summary>
	public void StorePowerUp(PowerUp pu)
	{
		AvailablePowerUp = pu;

		if (OnPowerUpChange != null)
			OnPowerUpChange();
	}

	/// <summary>
	/// Triggers the stored power-up if it is ready, empties the slot and fires USE_POWER_UP. A
	/// power-up that is not ready stays stored and the button shakes.
	/// </summary>
	public bool TryUseAvailablePowerUp()
	{
		if (AvailablePowerUp == null)
			return false;

		if (!AvailablePowerUp.IsReadyNow)
		{
			Button_AvailablePowerUp.Instance.Shake();
			return false;
		}

		PowerUp pu = AvailablePowerUp;
		AvailablePowerUp = null;

		pu.TriggerPowerUp();
		EventManager.Instance.FireEvent(EventType.USE_POWER_UP);

		if (OnPowerUpChange != null)
			OnPowerUpChange();

		return true;
	}
}
