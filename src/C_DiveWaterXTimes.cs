/*
 * Tracks a diving challenge. Init subscribes OnUnderwater to UNDERWATER events. Config sets the
 * number of dives required. Each event adds one and triggers Win when the count reaches the
 * target, while progression and description derive from the same target.
 */
using UnityEngine;
using System;

[Serializable]
public class C_DiveWaterXTimes : Challenge
{
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        en: "Dive X times",
        fr: "Plonge X fois",
        sp: "Bucear X veces",
        it: "Immergersi X volte",
        de: "Tauchen X mal");
	
	int nbDivesToWin;
	int nbTimeDive;

	public C_DiveWaterXTimes()
	{
		
	}

	public override void Init()
	{
		type = ChallengeType.DiveIntoWaterXTimes;

		ChallengesManager.Instance.Listen(this, EventType.UNDERWATER, OnUnderwater);
	}

	public Challenge Config(int nbDivesToWin)
	{
		this.nbDivesToWin = nbDivesToWin;

		return this; // for chaining calls
	}

	protected override void Reset()
	{
		nbTimeDive = 0;
	}

	void OnUnderwater(TrackingEvent evt)
	{
		nbTimeDive ++;

		// With >=, any dive after the target still meets the condition, and a target of 0 wins
		// immediately.
		if(nbTimeDive >= nbDivesToWin)
		{
			Win();
		}
	}

	public override float GetProgression()
	{
		// Zero target or completed count yields 1; otherwise, for example, 4 of 10 dives yields
		// 0.4.
		if(nbDivesToWin == 0 || nbTimeDive >= nbDivesToWin)
			return 1.0f;

		return ((float)nbTimeDive) / ((float)nbDivesToWin);
	}

	public override string Description
	{
		get
		{
			string desc = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
			// Inserts the target wherever a capital X appears in the localized text.
			return desc.Replace("X", nbDivesToWin.ToString());
		}
	}
}
