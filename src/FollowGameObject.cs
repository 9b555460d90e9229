/*
 * Moves this object after a MovableObject. StartFollowingMovable records the offset between the
 * movable and this object, drops any earlier subscription, and subscribes SetTarget to the
 * movable's OnMovableAboutToMove; Start does this for PlayerControl.Instance. SetTarget tweens
 * toward the destination minus the offset on each enabled axis, and SetTargetInstantly jumps
 * there. X is clamped to FollowXBoundaries both here and when the offset is taken.
 */
using UnityEngine;

public class FollowGameObject : MonoBehaviour
{
    public static FollowGameObject Instance;
    public float CameraFollowDuration = 0.25f;
    public float CameraFollowFrequency = 0.25f;
    public float FollowDurationMultiplier = 2f;
    public float FollowRunningCatchupMultiplier = 1.5f;
    public bool FollowX;
    public bool FollowY;
    public bool FollowZ;

    public Vector2 FollowXBoundaries = Vector2.one;
    public LeanTweenType FollowEase;

    /// <summary>
    /// The movable's position, with x clamped, minus this object's position at the moment following
    /// starts. It is subtracted from each destination so the two keep the same relative placement.
    /// </summary>
    private Vector3 Offset;

    private Transform m_SelfTransform;
    /// <summary>
    /// Id of the running follow tween, or -1 before the first one.
    /// </summary>
    private int selfTweenId = -1;

    private Vector3 newPos;

    public MovableObject CurrentlyFollowedMovable;

    private void Awake()
    {
        Instance = this;
        m_SelfTransform = transform;
    }

    private void Start()
    {
        StartFollowingMovable(PlayerControl.Instance);
    }

    public void SetTarget(Vector3 realWorldDestination, float duration)
    {
        // Starting from the current position leaves the axes that are not followed unchanged.
        newPos = m_SelfTransform.position;
        if (FollowX)
            newPos.x = Mathf.Clamp(realWorldDestination.x, FollowXBoundaries.x, FollowXBoundaries.y) - Offset.x;
        if (FollowY)
            newPos.y = realWorldDestination.y - Offset.y;
        if (FollowZ)
            newPos.z = realWorldDestination.z - Offset.z;
        // A tween still running is cancelled and the new tween is stretched by the catch-up
        // factor; with the defaults, a 0.25 s move gives 0.25 × 2 × 1.5 = 0.75 s.
        if (LeanTween.isTweening(selfTweenId))
        {
            LeanTween.cancel(selfTweenId);
            selfTweenId = LeanTween.move(gameObject, newPos, duration * FollowDurationMultiplier * FollowRunningCatchupMultiplier).setEase(FollowEase).id;

        }
        else
            selfTweenId = LeanTween.move(gameObject, newPos, duration * FollowDurationMultiplier).setEase(FollowEase).id;
    }

    public void SetTargetInstantly(Vector3 realWorldDestination)
    {
        newPos = m_SelfTransform.position;

        if (FollowX)
            newPos.x = Mathf.Clamp(realWorldDestination.x, FollowXBoundaries.x, FollowXBoundaries.y) - Offset.x;
        if (FollowY)
            newPos.y = realWorldDestination.y - Offset.y;
        if (FollowZ)
            newPos.z = realWorldDestination.z - Offset.z;
        transform.position = newPos;

    }

    public void StartFollowingMovable(MovableObject movable)
    {
        if (CurrentlyFollowedMovable != null)
            CurrentlyFollowedMovable.OnMovableAboutToMove -= SetTarget;

        Vector3 pos = movable.transform.position;
        pos.x = Mathf.Clamp(pos.x, FollowXBoundaries.x, FollowXBoundaries.y);
        // With boundaries (0, 10) and the movable at x 12, x clamps to 10; with this object at x
        // 4, Offset.x is 6, and a later destination x of 3 gives newPos.x -3.
        Offset = pos - transform.position;
        movable.OnMovableAboutToMove += SetTarget;
        CurrentlyFollowedMovable = movable;
    }
}
