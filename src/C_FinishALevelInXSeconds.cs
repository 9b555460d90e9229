/*
 * Timed challenge: LEVEL_START records a start time, and LEVEL_END measures the elapsed real time
 * against the configured limit. It wins when within the limit and otherwise resets the timing so a
 * later level can try again.
 */
using UnityEngine;
using System;

[Serializable]
public class C_FinishALevelInXSeconds : Challenge
{
	/// <summary>
	/// Whole seconds passed to Config, stored as a float for the comparison.
	/// </summary>
	float secondsMaxToWin;

	float startTime;
	float endTime;

	public C_FinishALevelInXSeconds()
	{
		
	}

	public override void Init()
	{
		type = ChallengeType.GoThroughALevelInLessThanXSeconds;

		ChallengesManager.Instance.Listen(this, EventType.LEVEL_START, OnStartLevel);
		ChallengesManager.Instance.Listen(this, EventType.LEVEL_END, OnFinishLevel);
	}

	public Challenge Config(int secondsMaxToWin)
	{
		this.secondsMaxToWin = secondsMaxToWin;

		return this; // for chaining calls
	}

	protected override void Reset()
	{
		startTime = 0;
		endTime = float.PositiveInfinity;
	}

	void OnStartLevel(TrackingEvent evt)
	{
		// realtimeSinceStartup is not scaled by Time.timeScale, so slowed or paused play still
		// counts toward the limit.
		startTime = Time.realtimeSinceStartup;
	}

	void OnFinishLevel(TrackingEvent evt)
	{
		endTime = Time.realtimeSinceStartup;

		// Example: start 100.0 and end 112.5 with a 15 second limit gives 12.5, which wins; if no
		// LEVEL_START arrived since Reset, startTime is 0 and the elapsed time is the whole time
		// since launch.
		if(endTime - startTime <= secondsMaxToWin)
		{
			Win();
		}
		else
		{
			Reset();
		}
	}
}
