/*
 * Serializable snapshot written and read by ChallengeLoader: a general challenge list plus the two
 * daily slots and the weekly slot, which the manager copies back on restore.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ChallengeState
{
	/// <summary>
	/// Created empty in the constructor so AddChallenge and RestoreAllChallenges's loop can use it
	/// without a null check.
	/// </summary>
	public List<Challenge> challenges;

	public Challenge Daily1;
	public Challenge Daily2;
	public Challenge Weekly;

	public ChallengeState()
	{
		challenges = new List<Challenge>();
	}

	public void AddChallenge(Challenge challenge)
	{
		challenges.Add(challenge);
	}
}
