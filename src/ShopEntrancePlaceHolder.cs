using UnityEngine;

/// <summary>
/// Entrance of a power-up shop in the map: the player walking in opens the power-up offer, as
/// TeleportEntrancePlaceHolder does for teleports. Buying there closes the shop.
/// </summary>
public class ShopEntrancePlaceHolder : MonoBehaviour {

	/// <summary>
	/// The shop the player walked into last, closed by the shop buttons after a purchase.
	/// </summary>
	public static ShopEntrancePlaceHolder LastEnteredShop;

	int N_Seed = -1;
	int Type = -1;
	bool m_Closed;

	void OnTriggerEnter(Collider other)
	{
		if (m_Closed || !other.CompareTag("Player"))
			return;

		// Seed and type are drawn once and then kept, so re-entering shows the same offer; the
		// type is one of the five real power-ups.
		if (N_Seed == -1)
			N_Seed = Random.Range(0, 100);
		if (Type == -1)
			Type = Random.Range(0, (int)PowerUpType.PU_UNDEFINED);

		LastEnteredShop = this;
		PanelPowerUpShop.Instance.OpenPowerUpShopPanel(N_Seed, Type);
	}

	/// <summary>
	/// Walking in again no longer opens the shop.
	/// </summary>
	public void Close()
	{
		m_Closed = true;
	}
}
