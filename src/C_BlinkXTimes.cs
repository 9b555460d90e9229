/*
 * Tracks a dash-count challenge. Init tags the type and subscribes OnDash to DASH events through
 * the manager. Config sets the target and returns the instance so AddReward can be chained. Each
 * dash increments the counter until it reaches the target and calls Win. Progression and the
 * localized description are both derived from that target.
 */
using UnityEngine;
using System;

[Serializable]
public class C_BlinkXTimes : Challenge
{
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        en: "Dash X times",
        fr: "Dash X fois",
        sp: "Dash X veces",
        it: "Dash X volte",
        de: "Dash X mal");
	
	int nbDashToWin;
	int nbDashed;

	public C_BlinkXTimes()
	{
		
	}

	public override void Init()
	{
		type = ChallengeType.BlinkXTimes;

		ChallengesManager.Instance.Listen(this, EventType.DASH, OnDash);
	}

	public Challenge Config(int nbDashToWin)
	{
		this.nbDashToWin = nbDashToWin;

		return this; // for chaining calls
	}

	protected override void Reset()
	{
		nbDashed = 0;
	}

	void OnDash(TrackingEvent evt)
	{
		nbDashed ++;

		// Uses >= rather than ==, so extra dashes past the target still count as a win, and a
		// target of 0 wins on the first dash.
		if(nbDashed >= nbDashToWin)
		{
			Win();
		}
	}

	public override Challenge GetLevelUpChallenge()
	{
		// Builds the next tier as a fresh instance needing one more dash and paying 5 more money
		// than the current reward; for example, 10 dashes for 50 becomes 11 dashes for 55.
		return new C_BlinkXTimes().Config(nbDashToWin+1).AddReward(new Reward(reward.money + 5));
	}

	public override float GetProgression()
	{
		// Guards the division against a zero target and caps the value at 1; for example, 3 of 10
		// dashes gives 0.3.
		if(nbDashToWin == 0 || nbDashed >= nbDashToWin)
			return 1.0f;

		return ((float)nbDashed) / ((float)nbDashToWin);
	}

	public override string Description
	{
		get
		{
			string desc = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
			// Substitutes the target into every capital X of the current language's text, so "Dash
			// X times" with a target of 12 reads "Dash 12 times".
			return desc.Replace("X", nbDashToWin.ToString());
		}
	}
}
