/*
 * Follows the same level-without-kill logic: LEVEL_START clears the kill flag, KILL_ENEMY sets it,
 * and LEVEL_END calls Win only when no enemy was killed since that level began.
 */
using UnityEngine;
using System;

[Serializable]
public class C_FinishXLevelsWithNCharacters : Challenge
{
	bool enemyKilled;

	public C_FinishXLevelsWithNCharacters()
	{
		
	}

	public override void Init()
	{
		Debug.Log("C_FinishXLevelsWithNCharacters - MISSING TYPE !!!");

		ChallengesManager.Instance.Listen(this, EventType.LEVEL_START, OnStartLevel);
		ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);

		ChallengesManager.Instance.Listen(this, EventType.KILL_ENEMY, OnEnemyKilled);
	}

	protected override void Reset()
	{
		enemyKilled = false;
	}

	void OnStartLevel(TrackingEvent evt)
	{
		Reset();
	}

	void OnFinishLevel(TrackingEvent evt)
	{
		// Any kill after the last LEVEL_START blocks the win for this level.
		if(!enemyKilled)
			Win();
	}

	void OnEnemyKilled(TrackingEvent evt)
	{
		enemyKilled = true;
	}
}
