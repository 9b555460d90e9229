/*
 * Keeps a sliding time window of kill timestamps and wins when the kills inside the last
 * timeOffset seconds reach the goal. Config must run first because it creates the queue that
 * Reset, AddKill and CheckScore use. OnKill records the kill through AddKill, and CheckScore then
 * drops expired timestamps before the count is compared. GetProgression also prunes first, so old
 * kills drop out of the fraction even when no new kill arrives.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class C_KillXEnnemiesInLessThanTSeconds : Challenge
{
    // ---------- VARIABLES ----------
    int nbEnemiesToKillToWin;
    float timeOffset;
    /// <summary>
    /// Holds the same number as killingWindow.Count, because every Enqueue increments it and every
    /// Dequeue decrements it.
    /// </summary>
    int sum;
    Queue<float> killingWindow;
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        "Attack X enemies in Y seconds",
        "Attaque X ennemis en Y secondes",
        "atacar X enemigos en Y segundos",
        "Attaccare X nemici in Y secondi",
        "Angriff X feinde in Y sekunden"
    );

    // ---------- ---------- ----------

    public override void Init()
    {
        type = ChallengeType.KillXEnemiesInLessThanTseconds;
        ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnKill);
    }

    public Challenge Config(int nbEnemiesToKillToWin, float timeOffset)
    {
        this.killingWindow = new Queue<float>();
        this.nbEnemiesToKillToWin = nbEnemiesToKillToWin;
        this.timeOffset = timeOffset;
        return this;
    }

    protected override void Reset()
    {
        killingWindow.Clear();
        sum = 0;
    }

    public void AddKill()
    {
        // realtimeSinceStartup is unscaled real time, so pausing or slowing the game with
        // Time.timeScale does not stretch the window.
        float currentTime = Time.realtimeSinceStartup;
        killingWindow.Enqueue(currentTime);
        sum++;
        CheckScore(currentTime);
    }

    // this method removes killings performed longer than the amount of time given.
    public void CheckScore(float currentTime)
    {
        // Timestamps go in as time moves forward, so the oldest one is always at the front and the
        // loop can stop at the first one still inside the window. Example: with timeOffset 5 and
        // kills at 0, 2 and 6, the kill at 6 removes the entry at 0 (6 - 0 > 5), which leaves sum
        // at 2.
        while (killingWindow.Count > 0 && currentTime - killingWindow.Peek() > timeOffset)
        {
            sum--;
            killingWindow.Dequeue();
        }
    }

    public void OnKill(TrackingEvent evt)
    {
        AddKill();
        // The comparison uses sum after pruning, so only the kills inside the window count toward
        // the win.
        if (sum >= nbEnemiesToKillToWin)
        {
            Win();
        }
    }

    public override float GetProgression()
    {
        CheckScore(Time.realtimeSinceStartup);
        if (nbEnemiesToKillToWin == 0)
            return 1.0f;
        return (float)sum / (float)nbEnemiesToKillToWin;
    }

    override public string Description
    {
        get
        {
            string translation = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            translation = translation.Replace("X", nbEnemiesToKillToWin.ToString());
            // Y is replaced after X, and each one takes its own value, so "Attack X enemies in Y
            // seconds" with 3 and 10 reads "Attack 3 enemies in 10 seconds".
            translation = translation.Replace("Y", timeOffset.ToString());
            return translation;
        }
    }
}
