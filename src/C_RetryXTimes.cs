/*
 * Counts every LEVEL_START event as a session and calls Win once the count reaches the goal given
 * to Config. Reset zeroes the count. GetProgression divides the count by the goal, and Description
 * puts the goal into the localized text.
 */
using System;

[Serializable]
public class C_RetryXTimes : Challenge
{
    // ---------- VARIABLES ----------
    int nbRetriesToWin;
    int nbRetries;
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Play X sessions",
        "Joue X parties",
        "Juega X sesiones",
        "Giocare X sedute", 
        "spielen X sitzungen"
    );

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.RetryXTimes;
        // LEVEL_START fires when any level starts, so the first play counts as a session just as
        // much as a retry does.
        ChallengesManager.Instance.Listen(this, EventType.LEVEL_START, OnRetry);
    }

    public Challenge Config(int nbRetriesToWin)
    {
        this.nbRetriesToWin = nbRetriesToWin;
        return this;
    }

    protected override void Reset()
    {
        nbRetries = 0;
    }

    /// <summary>
    /// Called when LEVEL_START event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnRetry(TrackingEvent evt)
    {
        nbRetries++;
        // For example, with a goal of 3 the third level start calls Win.
        if (nbRetries >= nbRetriesToWin)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // A goal of 0 returns 1 before the division is reached, so it never divides by zero.
        if (nbRetriesToWin == 0)
            return 1.0f;
        // For example, 1 session out of a goal of 4 gives 0.25.
        return (float)nbRetries / (float)nbRetriesToWin;
    }
    
    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            return translation.Replace("X", nbRetriesToWin.ToString());
        }
    }
}
