using System;
using UnityEngine;

/// <summary>
/// Same logic as C_PickpocketXGuards: win at the end of any level with no kill; type is not set.
/// </summary>
[Serializable]
public class NOPE_C_PickpocketXGuards : Challenge
{
    // ---------- VARIABLES ----------
    private bool enemyKilled;

    // ---------- ---------- ----------
    public override void Init()
    {
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_START, OnStartLevel);
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    /// <summary>
    /// All the cases where the Win condition from this challenge is broken
    /// In this example : everytimey an enemy is killed we cancel the challenge progression.
    /// </summary>
    protected override void Reset()
    {
        enemyKilled = false;
    }
    
    /// <summary>
    /// Called when LEVEL_START event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnStartLevel(TrackingEvent evt)
    {
        // Clears the kill flag so each level is judged on its own.
        Reset();
    }

    /// <summary>
    /// Called when LEVEL_END event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnFinishLevel(TrackingEvent evt)
    {
        // The win depends only on the flag; no count is kept.
        if (!enemyKilled)
        {
            Win();
        }
    }
    
    /// <summary>
    /// Called when KILL_ENEMY event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnEnemyKilled(TrackingEvent evt)
    {
        enemyKilled = true;
    }

}
