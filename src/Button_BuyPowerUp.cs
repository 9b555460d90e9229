/*
 * Buys a power-up of type puType for Price money. With enough money it deducts the price and
 * creates a new GameObject carrying the matching PowerUp component. It then closes the last
 * entered shop, stores the power-up with PowerUpManager, returns to the previous screen, and
 * reports the purchase to the event manager and to analytics. Without enough money it shakes the
 * money widget instead. Start writes the price into the label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
public class Button_BuyPowerUp : MonoBehaviour
{
    public Text m_PriceText;
    public PowerUpType puType;
    public int Price;

    private void Start()
    {
        m_PriceText.text = Price.ToString();
    }

    public void TryBuyPowerUp()
    {
        if (UserCollection.Instance.CurrentMoney >= Price)
        {
            UserCollection.Instance.RemoveMoney(Price, "bought_power_up");

            GameObject newGo = new GameObject();
            PowerUp pu = null;
            switch (puType)
            {
                case PowerUpType.PU_CAMO:
                    pu = newGo.AddComponent<PU_Camo>();
                    // Only camo, clone and speed are given GameConstants.PowerUpDuration; orb rain
                    // and pow keep the component's own Duration.
                    pu.Duration = GameConstants.PowerUpDuration;
                    break;
                case PowerUpType.PU_CLONE:
                    pu = newGo.AddComponent<PU_Clone>();
                    pu.Duration = GameConstants.PowerUpDuration;
                    break;
                case PowerUpType.PU_MAKE_IT_RAIN:
                    pu = newGo.AddComponent<PU_OrbRain>();
                    break;
                case PowerUpType.PU_POW:
                    pu = newGo.AddComponent<PU_Pow>();
                    break;
                case PowerUpType.PU_SPEED:
                    pu = newGo.AddComponent<PU_Speed>();
                    pu.Duration = GameConstants.PowerUpDuration;
                    break;
                default:
                    Debug.LogError("ERROR WITH TYPE OF POWER UP");
                    break;
            }

            // The shop closes whether or not a component was created.
            ShopEntrancePlaceHolder.LastEnteredShop.Close();
            if (pu != null)
            {
                SoundManager.Instance.Play(SoundManager.Instance.PowerUpSound);
                PowerUpManager.Instance.StorePowerUp(pu);
                UIGameplayController.Instance.ShowPreviousScreen();
                EventManager.Instance.FireEvent(EventType.BUY_POWER_UP, new Hashtable() { { "type", puType }, { "price", Price } });
                // The Google Analytics event is logged only when that instance exists, while the
                // Unity Analytics event below is always sent.
                if (GoogleAnalyticsV3.instance != null)
                    GoogleAnalyticsV3.instance.LogEvent("Orb Flow", "Bought Power Up", puType.ToString(), Price);

                Analytics.CustomEvent("Bought Power Up", new System.Collections.Generic.Dictionary<string, object>()
                {
                    {
                        "Type", puType.ToString()

                    },
                      {
                        "Price", Price

                    }
                });
            }
        }
        else
            OverlayMoneyWidget.Instance.ShakeMoneyWidget();
    }
}
