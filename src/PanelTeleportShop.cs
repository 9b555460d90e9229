using UnityEngine;
using UnityEngine.Advertisements;

public class PanelTeleportShop : Panel 
{
	public static PanelTeleportShop Instance;

	private void Awake()
	{
		PanelTeleportShop.Instance = this;
	}

	/// <summary>
	/// percentage is a roll, so values below the threshold make the teleport
	/// offer free when an ad is ready.
	/// </summary>
	public void OpenPowerUpShopPanel(int percentage, int type)
	{
		if(percentage < GameConstants.TeleportFreeWithAdPercentage && Advertisement.IsReady())
		{
			Button_SpecialOfferTeleport.FreeWithAd = true;
		}
		else
		{
			Button_SpecialOfferTeleport.FreeWithAd = false;
		}

		// The offered power-up type is capped by progress: 0 before Hard is reached, 1 before
		// Extreme, otherwise up to 2.
		int max = 2;

		if(PlayerPrefs.GetInt("Reached_Extreme", 0) == 0)
		{
			max = 1;
		}

		// Checked last so that missing Hard forces 0 even when Extreme is flagged.
		if(PlayerPrefs.GetInt("Reached_Hard", 0) == 0)
		{
			max = 0;
		}

		Button_SpecialOfferTeleport.OfferPowerUpType = Mathf.Min(type, max);
		Button_SpecialOfferTeleport.Instance.UpdateOffer();
		UIGameplayController.Instance.ShowScreen(UiScreenId.SPECIALOFFER_TELEPORT);
	}
}
