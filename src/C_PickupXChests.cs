/*
 * Counts PICKUP_CHEST events and calls Win once the count reaches the goal given to Config. Reset
 * zeroes the count. GetProgression turns the count into a fraction capped at 1, and Description
 * puts the goal into the text for the current language.
 */
using System;

[Serializable]
public class C_PickupXChests : Challenge
{
    // ---------- VARIABLES ----------
    int objective;
    int current;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Find X chests",
        "Trouve X coffres",
        "Encuentra X cofres",
        "Trovare X baule",
        "Finden X truhen"
    );
    // ---------- ---------- ----------
	
    public override void Init()
    {
        type = ChallengeType.PickupXChests;
        ChallengesManager.Instance.Listen(this, EventType.PICKUP_CHEST, OnUpdateEvent);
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
        // With >=, a goal of 0 or 1 is met by the first chest.
        if (current >= objective)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // A goal of 0 counts as complete, which also keeps the division below from dividing by
        // zero.
        if (objective == 0 || current >= objective)
            return 1.0f;
        // For example, 1 chest out of a goal of 4 gives 0.25.
        return (float) current / (float) objective;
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
