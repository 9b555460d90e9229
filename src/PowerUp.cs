using UnityEngine;

/// <summary>
/// A power-up: picked up from its placeholder in the map or bought in a shop, kept in the
/// PowerUpManager slot, then triggered from the HUD button.
/// </summary>
public abstract class PowerUp : MonoBehaviour {

	/// <summary>
	/// Length of the effect of a timed power-up, counted as each type counts it (moves for the
	/// camouflage and speed, seconds for the clone); instant ones ignore it.
	/// </summary>
	public int Duration;

	/// <summary>
	/// The placeholder in the map that shows this power-up; null for one bought in a shop.
	/// </summary>
	public PowerUpPlaceHolder Appearance;

	private bool m_PickedUp;

	public abstract PowerUpType Type { get; }

	/// <summary>
	/// Whether the power-up can be used right now.
	/// </summary>
	public virtual bool IsReadyNow
	{
		get
		{
			return true;
		}
	}

	public abstract void TriggerPowerUp();

	/// <summary>
	/// The player touching the placeholder picks the power-up up, once.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (Appearance != null && !m_PickedUp && other.CompareTag("Player"))
		{
			m_PickedUp = true;
			Appearance.TriggerPickUp(this);
		}
	}
}
