/*
 * Tracks an orb-collecting challenge. Init subscribes OnPickupItem to PICKUP_ITEM events. Config
 * sets the target, and every pickup event increments the counter until Win fires at the target.
 * Progression and the localized description, with X replaced by the target, come from the same
 * numbers.
 */
using UnityEngine;
using System;

[Serializable]
public class C_CollectXOrbs : Challenge
{
    [NonSerialized]
    static ChallengeLocalizedDescription m_DescriptionLocalized = new ChallengeLocalizedDescription(
        en: "Collect X orbs",
        fr: "Ramasse X diamants",
        sp: "Recoger X diamantes",
        it: "Raccogli X diamanti",
        de: "Sammeln X diamanten");

    int nbOrbsToWin;
    int nbOrbsPickedUp;

	public C_CollectXOrbs()
	{
		
	}

	public override void Init()
	{
		type = ChallengeType.CollectXOrbs;

		ChallengesManager.Instance.Listen(this, EventType.PICKUP_ITEM, OnPickupItem);
	}

	public Challenge Config(int nbOrbsToWin)
	{
		this.nbOrbsToWin = nbOrbsToWin;

		return this; // for chaining calls
	}

	protected override void Reset()
	{
		nbOrbsPickedUp = 0;
	}

	/// <summary>
	/// Counts every PICKUP_ITEM event without looking at evt, so each pickup counts as one orb.
	/// </summary>
	void OnPickupItem(TrackingEvent evt)
	{
		nbOrbsPickedUp ++;

		if(nbOrbsPickedUp >= nbOrbsToWin)
		{
			Win();
		}
	}

	public override float GetProgression()
	{
		// Full progress when the target is zero or reached; otherwise, for example, 15 of 20 orbs
		// gives 0.75.
		if(nbOrbsToWin == 0 || nbOrbsPickedUp >= nbOrbsToWin)
			return 1.0f;

		return ((float)nbOrbsPickedUp) / ((float)nbOrbsToWin);
	}

	public override string Description
	{
		get
		{
            string desc = m_DescriptionLocalized.Descriptions[LanguageManager.CurrentLanguage];
            // Replaces each capital X in the current language's string with the target.
            return desc.Replace("X", nbOrbsToWin.ToString());
		}
	}
}
