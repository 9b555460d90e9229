/*
 * Shakes the money widget to signal too little money, then by default opens the orb purchase
 * screen once the shake ends.
 */
using UnityEngine;

public class OverlayMoneyWidget : Overlay {

    public static OverlayMoneyWidget Instance;
    public GameObject MoneyWidgetGO;
    int tweenshake = 0;
    public float ShakeDuration = 0.05f;

    void Awake()
    {
        Instance = this;
    }

    public void ShakeMoneyWidget()
    {
        ShakeMoneyWidget(false);
    }

    public void ShakeMoneyWidget(bool skipMoneyScreen)    {
        SoundManager.Instance.Play(SoundManager.Instance.ShakeSound);
        // A new shake starts only after the previous tween finishes, so repeated taps replay the
        // sound without stacking shakes.
        if (!LeanTween.isTweening(tweenshake))
        {
            tweenshake = LeanTween.moveLocalX(MoneyWidgetGO, MoneyWidgetGO.transform.localPosition.x + 5, ShakeDuration).setLoopPingPong(3).setOnComplete((object w) =>
            {
                if (!skipMoneyScreen)
                {
                    UIGameplayController.Instance.ShowScreen(UiScreenId.BUY_ORBS);
                }
            }).id;
        }
    }
}
