/*
 * Listens to SCORE events and calls Win when the running point total reaches the goal set by
 * Config. Reset zeroes the total. GetProgression turns the total into a fraction capped at 1.
 * Description puts the goal into the text for the current language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds up point_scored from every SCORE event until the total reaches the goal.
/// </summary>
[Serializable]
public class C_ScoreXPoints : Challenge
{
    // ---------- VARIABLES ----------
    int pointsToWin;
    int pointsScored;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Score X points",
        "Marque X points",
        "Conseguir X puntos",
        "Segnare X punti",
        "Score X punkte"
    );
    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.ScoreX;
        ChallengesManager.Instance.Listen(this, EventType.SCORE, OnScoreUpdate);
    }

    public Challenge Config(int _pointsToWin)
    {
        pointsToWin = _pointsToWin;
        return this;
    }

    protected override void Reset()
    {
        pointsScored = 0;
    }

    void OnScoreUpdate(TrackingEvent evt)
    {
        // The event carries its points under the key "point_scored", so a single event can add
        // many points and carry the total past the goal in one step.
        pointsScored += evt.GetData<int>("point_scored");
        if ( pointsScored >= pointsToWin )
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // A goal of 0 returns 1 without dividing; when the total equals the goal, the division
        // gives exactly 1 anyway.
        if (pointsToWin == 0 || pointsScored > pointsToWin)
            return 1.0f;
        // For example, 150 points out of a goal of 600 gives 0.25.
        return (float)pointsScored / (float)pointsToWin;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            return translation.Replace("X", pointsToWin.ToString());
        }
    }
}
