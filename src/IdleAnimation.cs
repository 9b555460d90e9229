/*
 * Plays a looping idle squash: after a random 0.1–2 s delay, and then every 2–3 s (the interval is
 * picked once per StartIdle), the y scale eases to 0.9 over 1 s and back to 1 over 1 s.
 */
using UnityEngine;

public class IdleAnimation : MonoBehaviour
{
    private int ltIdleAnim = -1;
    // Use this for initialization

    void Start()
    {
        StartIdle();
    }

    public void StartIdle()
    {
        // Cancelling first lets StartIdle be called again without stacking repeats.
        CancelInvoke("IdleAnim");
        CancelInvoke("IdleDeath");
        InvokeRepeating("IdleAnim", Random.Range(0.1f, 2f), Random.Range(2f, 3f));
	}

    public void IdleAnim()
    {
        if (ltIdleAnim != -1) LeanTween.cancel(ltIdleAnim);
        ltIdleAnim = LeanTween.scaleY(gameObject, 0.9f, 1).setEase(LeanTweenType.easeInOutCubic).setOnComplete(
            (w) =>
            {
                ltIdleAnim = LeanTween.scaleY(gameObject, 1, 1).setEase(LeanTweenType.easeInOutCubic).id;
            }
            ).id;
    }

}
