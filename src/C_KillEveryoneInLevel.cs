/*
 * Wins when the number of KILL_ENEMY events in one level reaches the enemy count that the
 * LEVEL_START event reports. LEVEL_END calls Reset, so kills never carry over from one level into
 * the next.
 */
using System;
using UnityEngine;

[Serializable]
public class C_KillEveryoneInLevel : Challenge
{
    // ---------- VARIABLES ----------
    int nbEnemiesInLevel;
    int nbKilledEnemy;

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.KillEveryoneInOneEntireLevel;
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_START, OnStartLevel);
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    protected override void Reset()
    {
        nbKilledEnemy = 0;
    }

    void OnStartLevel(TrackingEvent evt)
    {
        // The cast expects LEVEL_START to deliver a TE_LevelStartEvent; any other event type
        // throws InvalidCastException.
        TE_LevelStartEvent level = (TE_LevelStartEvent) evt;
        nbEnemiesInLevel = level.GetEnemyNumber();
    }

    void OnFinishLevel(TrackingEvent evt)
    {
        Reset();
    }

    void OnEnemyKilled(TrackingEvent evt)
    {
        nbKilledEnemy++;
        // Example: with 6 enemies reported, the sixth kill in the level calls Win.
        if (nbKilledEnemy >= nbEnemiesInLevel)
        {
            Win();
        }
    }
}
