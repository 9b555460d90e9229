/*
 * Wins when a level ends with no enemy killed since it started. LEVEL_START clears the flag
 * through Reset, any KILL_ENEMY event sets it, and LEVEL_END calls Win only if the flag is still
 * clear.
 */
using UnityEngine;
using System;

[Serializable]
public class C_FinishLevelWithoutKill : Challenge
{
	bool enemyKilled;

	public C_FinishLevelWithoutKill()
	{
		
	}

	public override void Init()
	{
		type = ChallengeType.GoThroughXLevelsWithoutKillingAnyone;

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
		// A single kill anywhere between start and end is enough to forfeit that level.
		if(!enemyKilled)
			Win();
	}

	void OnEnemyKilled(TrackingEvent evt)
	{
		enemyKilled = true;
	}
}
