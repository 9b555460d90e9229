/*
 * Shows one orb pack from the store: its orb count from GameConstants and its localized price,
 * with "BUY" when the store returns no price. The price is filled in during Start if the store is
 * ready, otherwise when STORE_READY fires. Action buys the pack by its consumable id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_BuyOrbPack : MonoBehaviour
{
    public int PackId;
    public Text OrbCount;
    public Text BuyText;
    private string itemId;

    // Use this for initialization
    void Start()
    {
        // Clamped against IAP_ConsumableIds only, so IAP_OrbPackContent must be at least as long
        // for UpdateInfos to index it.
        PackId = Mathf.Clamp(PackId, 0, GameConstants.IAP_ConsumableIds.Length - 1);
        UpdateInfos();

        if (StoreManager.Instance.IsReady)
            UpdatePrice(null);
        else
            EventManager.Instance.Listen(EventType.STORE_READY, UpdatePrice);
    }

    public void UpdateInfos()
    {
        OrbCount.text = "+" + GameConstants.IAP_OrbPackContent[PackId].ToString();
    }

    public void UpdatePrice(TrackingEvent t)
    {
        string price = StoreManager.Instance.GetProductLocalizedPrice(GameConstants.IAP_ConsumableIds[PackId]);
        if (string.IsNullOrEmpty(price))
            BuyText.text = "BUY";
        else
            BuyText.text = price;
    }
    
    public void Action()
    {
        StoreManager.Instance.BuyConsumable(GameConstants.IAP_ConsumableIds[PackId]);
    }
}
