using System;
using UnityEngine;
using UnityEngine.UI;

// Don't forget to create an Initialization function (CheckInitialization, FindUi...) and to register the new challenge ty in ChallengesManager
[Serializable]
public class C_TemplateChallenge : Challenge
{
    // ---------- VARIABLES ----------
    private int objective;
    /// <summary>
    /// Counter of qualifying events toward objective.
    /// </summary>
    private int counter;
    /// <summary>
    /// Set by a kill; the next LEVEL_END clears the progress instead of counting.
    /// </summary>
    private bool failCondition;
    // ---------- ---------- ----------
    public override void Init()
    {
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    /// <summary>
    /// Unlike the real challenges, this returns void, so it cannot be chained.
    /// </summary>
    public void Config(int objective)
    {
        this.objective = objective;
    }

    /// <summary>
    /// All the cases where the Win condition from this challenge is broken
    /// In this example : everytimey an enemy is killed we cancel the challenge progression.
    /// </summary>
    protected override void Reset()
    {
        counter = 0;
        failCondition = false;
    }
    
    /// <summary>
    /// Called when LEVEL_END event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnFinishLevel(TrackingEvent evt)
    {
        if (failCondition) //check if a reset condition is met
        {
            Reset();
        }
        else //event you are listenning to 
        {
            counter++;
            if (counter >= objective) // win condition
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
        failCondition = true;
        counter = 0;
    }

}
