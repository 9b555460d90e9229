/// <summary>
/// Make-it-rain power-up: shows feedback text and calls MakeItRain on the map section at the
/// player's cached z case.
/// </summary>
public class PU_OrbRain : PowerUp {

    public override PowerUpType Type
    {
        get
        {
            return PowerUpType.PU_MAKE_IT_RAIN;
        }
    }

    public override void TriggerPowerUp()
    {
        FXManager.Instance.PlayFeedbackText("Make it rain!");
        
        MapManager.Instance.GetMapSectionForZ( (int)PlayerControl.CachedGridCase.z  ).MakeItRain();
    }

}
