/*
 * Per-panel data: money widget flags and an optional swipe-in sound.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    public bool ShowMoneyWidget;
    public bool OffsetMoneyWidget;
    public AudioClip OverrideSwipeInSound;
}
