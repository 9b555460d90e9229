using System;

/// <summary>
/// Wins at the end of any level finished with no kill. It never sets type, so type stays at
/// whatever value it already had.
/// </summary>
[Serializable]
public class C_PickpocketXGuards : Challenge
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
        // The kill flag is cleared at each level start, so a kill in one level does not spoil the
        // next.
        Reset();
    }

    /// <summary>
    /// Called when LEVEL_END event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnFinishLevel(TrackingEvent evt)
    {
        // One clean level is enough; there is no counter.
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
