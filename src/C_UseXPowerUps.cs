/*
 * Counts USE_POWER_UP events and calls Win when the count reaches the goal given to Config. Reset
 * zeroes the count. GetProgression reports the fraction done, capped at 1, and Description puts
 * the goal into the localized text.
 */
using System;

[Serializable]
public class C_UseXPowerUps : Challenge
{
    // ---------- VARIABLES ----------
    int objective;
    int current;
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Use X power ups",
        "Utilise X powerups",
        "Utilizar X powerups",
        "Uso X powerups",
        "Verwenden X powerups"
    );
    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.UseXPowerUps;
        ChallengesManager.Instance.Listen(this, EventType.USE_POWER_UP, OnUpdateEvent);
    }

    public Challenge Config(int objective)
    {
        this.objective = objective;
        return this;
    }

    protected override void Reset()
    {
        current = 0;
    }

    void OnUpdateEvent(TrackingEvent evt)
    {
        current++;
        // With >=, a goal of 0 or 1 is met by the first power-up used.
        if (current >= objective)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // A goal of 0 counts as complete, so the division below never divides by zero.
        if (objective == 0 || current >= objective)
            return 1.0f;
        // For example, 3 power-ups out of 6 gives 0.5.
        return (float)current / (float)objective;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            return translation.Replace("X", objective.ToString());
        }
    }

}
