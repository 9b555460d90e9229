using System;
using UnityEngine;

/// <summary>
/// Counts finished levels in a row with no enemy killed; any kill drops the streak back to zero.
/// </summary>
[Serializable]
public class C_FinishXLevelsWithoutKill : Challenge
{
    // ---------- VARIABLES ----------
    private bool enemyKilled;
    private int nbLevelSuccess;
    /// <summary>
    /// Defaults to one level until Config sets another goal.
    /// </summary>
    private int nblevelsToWin = 1;
    // ---------- ---------- ----------
    public override void Init()
    {
        type = ChallengeType.GoThroughXLevelsWithoutKillingAnyone;
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_START, OnStartLevel);
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    public Challenge Config(int nblevelsToWin)
    {
        this.nblevelsToWin = nblevelsToWin;
        return this;
    }

    /// <summary>
    /// All the cases where the Win condition from this challenge is broken
    /// In this example : everytimey an enemy is killed we cancel the challenge progression.
    /// </summary>
    protected override void Reset()
    {
        enemyKilled = false;
        nbLevelSuccess = 0;
    }

    /// <summary>
    /// Called when LEVEL_START event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnStartLevel(TrackingEvent evt)
    {
        Debug.Log("   [Challenge] Level started");
        enemyKilled = false;
    }

    /// <summary>
    /// Called when LEVEL_END event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnFinishLevel(TrackingEvent evt)
    {
        // A kill during the level voids that level and clears the streak, so only unbroken runs of
        // clean levels count.
        if (enemyKilled)
        {
            Reset();
        }
        else
        {
            nbLevelSuccess++;
            if (nbLevelSuccess >= nblevelsToWin)
            {
                Win();
            }
        }
    }

    /// <summary>
    /// Called when KILL_ENEMY event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnEnemyKilled(TrackingEvent evt)
    {
        // The counter is also cleared here, so a level with a kill never counts, even before
        // LEVEL_END arrives.
        enemyKilled = true;
        nbLevelSuccess = 0;
    }

}
