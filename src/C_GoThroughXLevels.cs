using System;

/// <summary>
/// Counts every LEVEL_END, with no further condition.
/// </summary>
[Serializable]
public class C_GoThroughXLevels : Challenge
{
    // ---------- VARIABLES ----------
    int nblevelsToWin;
    int nbLevelSuccess;

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.GoThroughXLevels;
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);
    }

    public Challenge Config(int nblevelsToWin)
    {
        this.nblevelsToWin = nblevelsToWin;
        return this;
    }

    /// <summary>
    /// Reset the challenge progression
    /// </summary>
    protected override void Reset()
    {
        nbLevelSuccess = 0;
    }

    /// <summary>
    /// Check if the player has completed X levels.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnFinishLevel(TrackingEvent evt)
    {
        nbLevelSuccess++;
        // With nblevelsToWin left at 0, the first finished level gives the win.
        if (nbLevelSuccess >= nblevelsToWin)
        {
            Win();
        }
    }

}
