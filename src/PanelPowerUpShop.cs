/*
 * Opens the special power-up offer screen. It first sets the offer's type and whether it is free
 * for watching an ad, then has the offer button refresh before the screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PanelPowerUpShop : Panel {

    public static PanelPowerUpShop Instance;

    private void Awake() {
        Instance = this;
    }

    public void OpenPowerUpShopPanel(int percentage, int type){
        // Free with an ad only when the percentage is below the game constant and an ad is ready
        // to play; otherwise the offer is paid.
        if (percentage < GameConstants.PowerUpFreeWithAdPercentage && Advertisement.IsReady()) {
            Button_SpecialOfferPowerUp.FreeWithAd = true;
        }
        else {
            Button_SpecialOfferPowerUp.FreeWithAd = false;
        }

        // These are static fields, so they must be set before UpdateOffer reads them.
        Button_SpecialOfferPowerUp.OfferPowerUpType = type;
        Button_SpecialOfferPowerUp.Instance.UpdateOffer();

        UIGameplayController.Instance.ShowScreen(UiScreenId.SPECIALOFFER_POWERUP);

        
    }
    
}
