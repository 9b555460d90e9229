/*
 * Counts every KILL_ENEMY event and calls Win when the count reaches the goal given to Config.
 * Reset zeroes the count. GetProgression gives the ratio of kills to the goal, and Description
 * puts the goal into the localized text for the current language.
 */
using System;
using UnityEngine;

[Serializable]
public class C_KnockOutXEnemies : Challenge
{
    // ---------- VARIABLES ----------
    int nbEnemiesTokill;
    int nbKilledEnemy;
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Attack X enemies",
        "Attaque X ennemis",
        "atacar X enemigos",
        "Attaccare X nemici",
        "Angriff X feinde"
    );
    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.KnockOutXEnemies;
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
    }

    public Challenge Config(int nbEnemiesTokill)
    {
        this.nbEnemiesTokill = nbEnemiesTokill;
        return this;
    }


    protected override void Reset()
    {
        nbKilledEnemy = 0;
    }

    void OnEnemyKilled(TrackingEvent evt)
    {
        nbKilledEnemy++;
        // With >=, a goal of 0 wins on the first kill, and each kill after reaching the goal meets
        // the test again.
        if (nbKilledEnemy >= nbEnemiesTokill)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        // A goal of 0 returns 1, so the division below never divides by zero.
        if (nbEnemiesTokill == 0)
            return 1.0f;
        // For example, 4 kills out of a goal of 10 gives 0.4.
        return (float)nbKilledEnemy / (float)nbEnemiesTokill;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            // Each language marks the number with a capital X.
            return translation.Replace("X", nbEnemiesTokill.ToString());
        }
    }
}
