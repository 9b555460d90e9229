/*
 * Sells a jump to a later difficulty section for in-game money. Only a HARD button can be locked,
 * through the Reached_Hard preference. TryBuyPowerUp checks the lock and the balance, charges, and
 * logs the purchase. TriggerTeleport freezes input and returns to the previous screen, whose
 * callback teleportInit plays effects. Half a second later a relocation method sets theme,
 * sections, score and position, then ending restores control.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Button_BuyTeleport : MonoBehaviour
{
    public Text m_PriceText;
    /// <summary>
    /// Set only for HARD in Start; buttons of every other type stay unlocked.
    /// </summary>
    bool locked;
    public GameObject LockedGO;
    public int Price;
    public SectionType TeleportToSectionType;

    void Start()
    {
        if (TeleportToSectionType == SectionType.HARD)
        {
            if (PlayerPrefs.GetInt("Reached_Hard", 0) == 0)
            {
                locked = true;
                LockedGO.SetActive(true);
                m_PriceText.gameObject.SetActive(false);
            }
            else
            {
                locked = false;
                LockedGO.SetActive(false);
                m_PriceText.gameObject.SetActive(true);
            }
        }
        m_PriceText.text = Price.ToString();
    }

    public void TryBuyPowerUp()
    {
        // A locked button and a short balance both fall through to the else branch.
        if (!locked && UserCollection.Instance.CurrentMoney >= Price)
        {
            bool wentOk = true;
            switch (TeleportToSectionType)
            {
                case SectionType.MEDIUM:
                    break;
                case SectionType.HARD:
                    break;
                case SectionType.EXTREME:
                    break;
                // Any other type logs an error and charges nothing.
                default:
                    Debug.LogError("ERROR WITH TYPE OF TELEPORT");
                    wentOk = false;
                    break;
            }
            if (wentOk)
            {
                // Money is removed before the teleport starts.
                UserCollection.Instance.RemoveMoney(Price, "bought_teleport");
                TriggerTeleport();
                EventManager.Instance.FireEvent(EventType.TELEPORT, new Hashtable{{"toDifficulty",TeleportToSectionType},{"price",Price}});

                if (GoogleAnalyticsV3.instance != null)
                {
					GoogleAnalyticsV3.instance.LogEvent("Orb Flow", "Bought Teleport", TeleportToSectionType.ToString(), Price);                  
                }

                string eventName = "Bought Teleport";

                Dictionary<string, object> parameters = new Dictionary<string, object>()
                {
                    { "Type", TeleportToSectionType },
                    { "Price", Price }
                };
                Analytics.CustomEvent(eventName, parameters);
            }
        }
        else
        {
            // When locked is true the shake skips opening the orb store, since more money would
            // not unlock the button.
            OverlayMoneyWidget.Instance.ShakeMoneyWidget(locked);
        }        
    }

    public void TriggerTeleport()
    {
        PlayerControl.Instance.enabled = false;        
        UIGameplayController.Instance.ShowPreviousScreen(teleportInit);
    }

    public void teleportInit()
    {
        SoundManager.Instance.Play(SoundManager.Instance.TeleportSound);
        FXManager.Instance.PlayTeleportStartParticles(PlayerControl.Instance.transform.position);
        if (TeleportToSectionType == SectionType.MEDIUM)
        {
            // Invoke finds the method by its name string, so renaming either teleport method
            // breaks this call without a compile error.
            Invoke("teleportplayerMEDIUM", 0.5f);
        }
        else
        {
            // Every type other than MEDIUM, including EXTREME, is sent to the HARD end point.
            Invoke("teleportplayerHARD", 0.5f);
        }
    }

    public void teleportplayerMEDIUM()
    {
        ThemeManager.Instance.ShowThemeInstantly(0);
        MapManager.Instance.SpawnMultipleSections();
        // The argument is the gap between the current score and ten points per easy section; e.g.
        // 20 easy sections and a score of 35 give 165.
        GameManager.Instance.AddScore((GameConstants.SectionCountEASY * 10) - GameManager.Instance.CurrentScore);

        PlayerControl.Instance.transform.position = TeleportEndPoint.InstanceMEDIUM.transform.position;
        // Runs after the move so the cached grid case and the camera both use the new position.
        PlayerControl.Instance.CacheCurrentGridCase();
        FollowGameObject.Instance.SetTargetInstantly(PlayerControl.Instance.transform.position);

        ending();
    }

    public void teleportplayerHARD()
    {
        ThemeManager.Instance.ShowThemeInstantly(1);
        MapManager.Instance.SpawnMultipleSections();
        GameManager.Instance.AddScore((GameConstants.SectionCountEASY * 10) + (GameConstants.SectionCountMEDIUM * 10) - GameManager.Instance.CurrentScore);

        PlayerControl.Instance.transform.position = TeleportEndPoint.InstanceHARD.transform.position;
        PlayerControl.Instance.CacheCurrentGridCase();
        FollowGameObject.Instance.SetTargetInstantly(PlayerControl.Instance.transform.position);

        ending();
    }

    public void ending()
    {
        // A zero-offset move is requested at the landing spot before input is turned back on.
        PlayerControl.Instance.TryMoveToCaseRelative(Vector3.zero);
        PlayerControl.Instance.enabled = true;
        FXManager.Instance.PlayTeleportEndParticles(PlayerControl.Instance.transform.position);
    }
}
