/*
 * Tracks a wall-breaking challenge. Init subscribes OnBreak to BREAK events. Config sets how many
 * breaks are needed. Each event bumps the counter and calls Win once the target is reached, and
 * progression and description are both computed from that same target.
 */
using UnityEngine;
using System;

[Serializable]
public class C_BreakXWalls : Challenge
{
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        en: "Break X walls",
        fr: "Casse X murs",
        sp: "Romper X paredes",
        it: "Rompere X muri",
        de: "Brechen X mal");

    int nbBreakToWin;
	int nbBrake;

	public C_BreakXWalls()
	{
		
	}

	public override void Init()
	{
		type = ChallengeType.BreakXWalls;

		ChallengesManager.Instance.Listen(this, EventType.BREAK, OnBreak);
	}

	public Challenge Config(int nbBreakToWin)
	{
		this.nbBreakToWin = nbBreakToWin;

		return this; // for chaining calls
	}

	protected override void Reset()
	{
		nbBrake = 0;
	}

	void OnBreak(TrackingEvent evt)
	{
		nbBrake ++;

		// Compares with >=, so breaks after the target still satisfy it, and a zero target wins on
		// the first break.
		if(nbBrake >= nbBreakToWin)
		{
			Win();
		}
	}

	public override float GetProgression()
	{
		// A zero target reports full progress instead of dividing by zero; for example, 2 breaks
		// of 5 reads 0.4.
		if(nbBreakToWin == 0 || nbBrake >= nbBreakToWin)
			return 1.0f;

		return ((float)nbBrake) / ((float)nbBreakToWin);
	}

	public override string Description
	{
		get 
		{
			string desc = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
			// Every capital X in the localized text becomes the target count.
			return desc.Replace("X", nbBreakToWin.ToString());
		}
	}
}
