/*
 * A DETECTED tracking event that stores the enemy's type under "enemy_type". GetEnemyType unboxes
 * that entry, so it throws when the entry was never set.
 */
using UnityEngine;

public class TE_DetectedEvent : TrackingEvent
{
    private string enemyTypeKey = "enemy_type";

    public TE_DetectedEvent() : base(EventType.DETECTED)
    {
    }

    public TE_DetectedEvent(EnemyType enemyType) : base(EventType.DETECTED)
    {
        Init(enemyType);
    }

    public void Init(EnemyType enemyType)
    {
        SetData(enemyTypeKey, enemyType);
    }

    public EnemyType GetEnemyType()
    {
        return (EnemyType)GetData(enemyTypeKey);
    }
}
