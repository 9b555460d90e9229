/*
 * Follows the same offer flow as the power-up offer but grants a teleport. UpdateOffer shows the
 * icon and half price of the chosen Button_BuyTeleport, and TryUseOffer plays an ad or charges
 * that price. UseOffer then calls that button's TriggerTeleport and logs the use.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using System;

public class Button_SpecialOfferTeleport : MonoBehaviour
{
    public static Button_SpecialOfferTeleport Instance;
    public UnityEngine.UI.Image m_PowerUpIcon;
    public static bool FreeWithAd;
    /// <summary>
    /// Indexes the teleport buttons in PowerUpsToBuy and the sprites in PowerUpIcons.
    /// </summary>
    public static int OfferPowerUpType;
    bool Collected;

    GameObject CollectedGO;
    public List<Sprite> PowerUpIcons = new List<Sprite>();
    public List<Button_BuyTeleport> PowerUpsToBuy = new List<Button_BuyTeleport>();
    public GameObject AdGO;
    public GameObject RebateGO;
    public UnityEngine.UI.Text PriceText;
    int rebatedPrice;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    public void UpdateOffer()
    {
        m_PowerUpIcon.sprite = PowerUpIcons[OfferPowerUpType];
        if (FreeWithAd)
        {
            AdGO.SetActive(true);
            RebateGO.SetActive(false);
            PriceText.text = "0";
        }
        else
        {
            AdGO.SetActive(false);
            RebateGO.SetActive(true);
            rebatedPrice = PowerUpsToBuy[OfferPowerUpType].Price / 2;
            PriceText.text = rebatedPrice.ToString();
        }
    }

    public void TryUseOffer()
    {
        if (FreeWithAd)
        {
            SEC_AdManager.Instance.ShowAdForAction(UseOffer);
        }
        else
        {
            if (UserCollection.Instance.CurrentMoney >= rebatedPrice)
            {
                // Logged under the same reason string as the power-up offer.
                UserCollection.Instance.RemoveMoney(rebatedPrice, "bought_power_up_offer");
                UseOffer();
            }
            else
            {
                OverlayMoneyWidget.Instance.ShakeMoneyWidget();
            }
        }
    }

    public void UseOffer()
    {
        // TriggerTeleport bypasses the buy button's lock and price checks, so the offer works even
        // for a locked destination.
        PowerUpsToBuy[OfferPowerUpType].TriggerTeleport();
        
		if (GoogleAnalyticsV3.instance != null)
        {
			GoogleAnalyticsV3.instance.LogEvent("Orb Flow", "Special Offer Power Up", OfferPowerUpType.ToString(), 1);           
        }

        string eventName = "Used Special Offer Power Up";

        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
            { "Type", OfferPowerUpType.ToString() },
            { "FreeWithAd", FreeWithAd }
        };
        Analytics.CustomEvent(eventName, parameters);
    }

}
