/*
 * Listens to MOVE events and counts only the moves that end on a water cell, calling Win when that
 * count reaches the goal given to Config. Reset zeroes the count. GetProgression gives the
 * fraction of the goal reached, and Description puts the goal into the text for the current
 * language.
 */
using System;
using UnityEngine;

[Serializable]
public class C_RunXCasesOnWater : Challenge
{
    // ---------- VARIABLES ----------
    int nbCasesOnWaterToWin;
    int nbCasesOnWater;
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Run X steps on water",
        "Cours X pas sur l'eau",
        "Correr X pasos sobre el agua",
        "Eseguire X passaggi su acqua",
        "Fuhren X schritte auf dem wasser"
    );
    // ---------- ---------- ----------
    public override void Init()
    {
        type = ChallengeType.RunXCasesOnWater;
        ChallengesManager.Instance.Listen(this, EventType.MOVE, OnMove);
    }

    public Challenge Config(int nbCasesOnWaterToWin)
    {
        this.nbCasesOnWaterToWin = nbCasesOnWaterToWin;
        return this;
    }

    protected override void Reset()
    {
        nbCasesOnWater = 0;
    }

    /// <summary>
    /// Called when MOVE event is fired.
    /// </summary>
    /// <param name="evt">The event parameters infos.</param>
    void OnMove(TrackingEvent evt)
    {
        // The cast expects MOVE to carry a TE_PlayerMovesEvent; any other type throws
        // InvalidCastException.
        TE_PlayerMovesEvent playerMoveEvent = (TE_PlayerMovesEvent) evt;
        CaseType playerMoveDestination = playerMoveEvent.GetDestinationCaseType();
        // Both plain water and a water hiding spot count as a water step; moves to other cell
        // types leave the count as it is.
        if (playerMoveDestination == CaseType.WATER || playerMoveDestination == CaseType.WATER_HIDING_SPOT)
        {
            nbCasesOnWater++;
            // For example, with a goal of 5 the fifth water step calls Win.
            if (nbCasesOnWater >= nbCasesOnWaterToWin)
            {
                Win();
            }
        }
    }

    public override float GetProgression()
    {
        // The test uses > rather than >=, but when the count equals the goal the division below
        // gives exactly 1, so the result is the same. A goal of 0 is handled here without
        // dividing.
        if (nbCasesOnWaterToWin == 0 || nbCasesOnWater > nbCasesOnWaterToWin)
            return 1.0f;
        // For example, 3 water steps out of 12 gives 0.25.
        return (float)nbCasesOnWater / (float)nbCasesOnWaterToWin;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            return translation.Replace("X", nbCasesOnWaterToWin.ToString());
        }
    }
}
