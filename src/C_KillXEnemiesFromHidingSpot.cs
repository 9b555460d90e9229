/*
 * Counts only the KILL_ENEMY events whose event says the player was hidden, and calls Win when
 * that count reaches the goal given to Config. Reset zeroes the count. GetProgression gives the
 * fraction done, capped at 1. Description puts the goal into the localized text.
 */
using System;
using UnityEngine;

[Serializable]
public class C_KillXEnemiesFromHidingSpot : Challenge
{
    // ---------- VARIABLES ----------
    int nbEnemiesToKillHiding;
    int enemyKilled;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Attack X enemies from bushes",
        "Attaque X ennemis depuis les buissons",
        "atacar X enemigos de arbustos",
        "Attaccare X nemici da cespugli",
        "Angriff X feinde von buschen"
    );

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.KillXEnemiesFromHidingSpot;
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    public Challenge Config(int nbEnemiesToKillHiding)
    {
        this.nbEnemiesToKillHiding = nbEnemiesToKillHiding;
        return this;
    }

    protected override void Reset()
    {
        enemyKilled = 0;
    }

    public override float GetProgression()
    {
        // A goal of 0 returns 1 here, so the division never divides by zero.
        if (nbEnemiesToKillHiding == 0 || enemyKilled >= nbEnemiesToKillHiding)
            return 1.0f;
        // For example, 2 hidden kills out of 8 gives 0.25.
        return (float)enemyKilled / (float)nbEnemiesToKillHiding;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            return translation.Replace("X", nbEnemiesToKillHiding.ToString());
        }
    }

    void OnEnemyKilled(TrackingEvent evt)
    {
        // The cast expects KILL_ENEMY to carry a TE_EnemyKilledEvent; any other type throws
        // InvalidCastException.
        TE_EnemyKilledEvent enemyKilledEvent = (TE_EnemyKilledEvent)evt;
        bool hidingStatus = enemyKilledEvent.GetHiddenStatus();
        // A kill made while not hidden leaves the count as it is; it neither adds to it nor resets
        // it.
        if (hidingStatus)
        {
            enemyKilled++;
            if (enemyKilled >= nbEnemiesToKillHiding)
            {
                Win();
            }

        }
    }
}
