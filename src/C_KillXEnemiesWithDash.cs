/*
 * Listens to KILL_ENEMY and counts only the kills whose event reports the dashing flag, calling
 * Win when that count reaches the goal given to Config. Reset zeroes the count. GetProgression
 * divides the count by the goal, and Description puts the goal into the text for the current
 * language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class C_KillXEnemiesWithDash : Challenge
{
    // ---------- VARIABLES ----------
    int nbEnemiesToKillDashing;
    int enemyKilled;

    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Attack X enemies with Dash",
        "Attaque X ennemis avec le Dash",
        "Dash X enemigos ",
        "Dash X nemici",
        "Angriff X feinde mit Dash"
    );
    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.KillXEnemiesWithTheDash;
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    public Challenge Config(int nbEnemiesToKillDashing)
    {
        this.nbEnemiesToKillDashing = nbEnemiesToKillDashing;
        return this;
    }

    // Reset the challenge progression
    protected override void Reset()
    {
        enemyKilled = 0;
    }

    // check if the player has killed the X enemies while dashing.
    void OnEnemyKilled(TrackingEvent evt)
    {
        // The cast needs a TE_EnemyKilledEvent; any other event type throws InvalidCastException.
        TE_EnemyKilledEvent enemyKilledEvent = (TE_EnemyKilledEvent) evt;
        bool dashingStatus = enemyKilledEvent.GetDashingStatus();
        // A kill made without dashing leaves the count as it is, so progress already made is kept.
        if (dashingStatus)
        {
            enemyKilled++;
            if (enemyKilled >= nbEnemiesToKillDashing)
            {
                Win();
            }
        }
    }

    public override float GetProgression()
    {
        // A goal of 0 returns 1 before the division, so it never divides by zero.
        if (nbEnemiesToKillDashing == 0)
            return 1.0f;
        // For example, 3 dash kills out of 5 gives 0.6.
        return (float)enemyKilled / (float)nbEnemiesToKillDashing;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            return translation.Replace("X", nbEnemiesToKillDashing.ToString());
        }
    }
}
