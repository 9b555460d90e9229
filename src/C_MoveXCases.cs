/*
 * Counts MOVE events toward the goal set by Config and calls Win when the count reaches it. Every
 * move counts, whatever kind of cell it goes to. Reset zeroes the count, GetProgression reports
 * the fraction done capped at 1, and Description puts the goal into the localized text.
 */
using System;
using UnityEngine;

[Serializable]
public class C_MoveXCases : Challenge
{
    // ---------- VARIABLES ----------
    int objective;
    int current;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Move X times",
        "Avance X fois",
        "Mover X veces",
        "Spostare X volte",
        "Bewegen X mal"
    );

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.MoveXCases;
        ChallengesManager.Instance.Listen(this, EventType.MOVE, OnUpdateEvent);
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
        // The test is >=, so a goal of 0 or 1 is met on the first move.
        if (current >= objective)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // Handles a goal of 0 without dividing, and stops the result at 1 once the goal is passed.
        if (objective == 0 || current >= objective)
            return 1.0f;
        // For example, 7 moves out of 20 gives 0.35.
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
