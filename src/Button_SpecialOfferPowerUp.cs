/*
 * Presents a single power-up offer, either discounted or funded by an ad, and grants it. The
 * static FreeWithAd and OfferPowerUpType fields select the offer. UpdateOffer shows its icon and
 * price, and TryUseOffer either plays an ad or charges half the regular price. UseOffer builds the
 * power-up, stores it, closes the shop and logs the use. UpdateOffer must run before a paid
 * TryUseOffer, because it alone sets rebatedPrice.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using System;

public class Button_SpecialOfferPowerUp : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Awake, so the instance that woke last is the one reachable here.
    /// </summary>
    public static Button_SpecialOfferPowerUp Instance;
    public UnityEngine.UI.Image m_PowerUpIcon;
    public static bool FreeWithAd;
    /// <summary>
    /// Index into both PowerUpIcons and PowerUpsToBuy, so the two lists must be in the same order.
    /// </summary>
    public static int OfferPowerUpType;
    bool Collected;

    GameObject CollectedGO;
    public List<Sprite> PowerUpIcons = new List<Sprite>();
    public List<Button_BuyPowerUp> PowerUpsToBuy = new List<Button_BuyPowerUp>();
    public GameObject AdGO;
    public GameObject RebateGO;
    public UnityEngine.UI.Text PriceText;
    /// <summary>
    /// Stays 0 until UpdateOffer runs with FreeWithAd false.
    /// </summary>
    int rebatedPrice;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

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
            // Integer division rounds down: a price of 75 gives 37.
            rebatedPrice = PowerUpsToBuy[OfferPowerUpType].Price / 2;
            PriceText.text = rebatedPrice.ToString();
        }
    }

    public void TryUseOffer()
    {
        if (FreeWithAd)
        {
            // The ad manager receives UseOffer as its callback; no money is charged on this path.
            SEC_AdManager.Instance.ShowAdForAction(UseOffer);
        }
        else
        {
            if (UserCollection.Instance.CurrentMoney >= rebatedPrice)
            {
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
        // A new empty GameObject hosts the power-up; CAMO, CLONE and SPEED also get the shared
        // duration, while orb rain and pow keep their own.
        GameObject PUHolder = new GameObject();
        PowerUp usedPU = null;
        switch (PowerUpsToBuy[OfferPowerUpType].puType)
        {
            case PowerUpType.PU_CAMO:
                usedPU = PUHolder.AddComponent<PU_Camo>();
                usedPU.Duration = GameConstants.PowerUpDuration;
                break;
            case PowerUpType.PU_CLONE:
                usedPU = PUHolder.AddComponent<PU_Clone>();
                usedPU.Duration = GameConstants.PowerUpDuration;
                break;
            case PowerUpType.PU_MAKE_IT_RAIN:
                usedPU = PUHolder.AddComponent<PU_OrbRain>();
                break;
            case PowerUpType.PU_POW:
                usedPU = PUHolder.AddComponent<PU_Pow>();
                break;
            case PowerUpType.PU_SPEED:
                usedPU = PUHolder.AddComponent<PU_Speed>();
                usedPU.Duration = GameConstants.PowerUpDuration;
                break;
            default:
                Debug.LogError("ERROR WITH TYPE OF POWER UP");
                break;
        }
        PowerUpManager.Instance.StorePowerUp(usedPU);
        SoundManager.Instance.Play(SoundManager.Instance.PowerUpSound);
        // The shop entered last is closed whichever screen is currently showing.
        ShopEntrancePlaceHolder.LastEnteredShop.Close();
        // This returns from the offer screen after the offer is collected.
        if(UIGameplayController.Instance.CurrentlyDisplayedScreen == UiScreenId.SPECIALOFFER_POWERUP)
        {
            UIGameplayController.Instance.ShowPreviousScreen();
        }

        if (GoogleAnalyticsV3.instance != null)
        {
			GoogleAnalyticsV3.instance.LogEvent("Orb Flow", "Special Offer Power Up", OfferPowerUpType.ToString(), 1);           
        }

        string eventName = "Used Special Offer Power Up";

        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
            { "Type", OfferPowerUpType },
            { "FreeWithAd", FreeWithAd }
        };
        Analytics.CustomEvent(eventName, parameters);
    }

}
