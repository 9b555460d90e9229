/*
 * Counts MISSION_SUCESS events toward a goal set by Config and calls Win once the count reaches
 * it. Init sets the challenge type and registers the handler, and Reset zeroes the count.
 * GetProgression reports the fraction done, capped at 1, and Description puts the goal into the
 * text for the current language.
 */
using System;
using UnityEngine;

[Serializable]
public class C_FinishXMissions : Challenge
{
    // ---------- VARIABLES ----------
    int objective;
    int current;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Finish X missions",
        "Finis X missions",
        "Finalizar X misiones",
        "Finire X missioni", 
        "Vollständige X missionen"
    );

    // ---------- ---------- ----------
	
    public override void Init()
    {
        type = ChallengeType.FinishXMissions;
        ChallengesManager.Instance.Listen(this, EventType.MISSION_SUCESS, OnUpdateEvent);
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
        // The test is >=, so a goal of 0 or 1 is met on the first mission event.
        if (current >= objective)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // Handling a goal of 0 here keeps the division below from dividing by zero.
        if (objective == 0 || current >= objective)
            return 1.0f;
        // For example, 2 missions out of a goal of 5 gives 2 / 5 = 0.4.
        return (float)current / (float)objective;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            // Every capital X in the translated text becomes the goal, so "Finish X missions" with
            // a goal of 3 reads "Finish 3 missions".
            return translation.Replace("X", objective.ToString());
        }
    }

}
