/*
 * Builds a configured challenge for a type and a difficulty level. The level selects a row of
 * objective and reward multipliers, clamped into the table. Each case scales its own base
 * objective and base reward by that row before chaining Config and AddReward on a new instance.
 * Types without a case, including UNDEFINED, log an error and return null.
 */
using System;
using UnityEngine;

public class ChallengeFactory
{
	/// <summary>
	/// One difficulty row: objectiveMultiplier scales the target count passed to Config, and
	/// rewardMultiplier scales the base money given to Reward.
	/// </summary>
	public struct LevelMultiplier
	{
		public float objectiveMultiplier;
		public float rewardMultiplier;
		public LevelMultiplier(float objectiveM, float rewardM)
		{
			objectiveMultiplier = objectiveM;
			rewardMultiplier = rewardM;
		}
	}

	// Factor growth of Challenges objectives & rewards per level
	public static LevelMultiplier[] Level_ObjectiveMultiplier = new LevelMultiplier[]
	{
		new LevelMultiplier (1.0f, 1.0f),
		new LevelMultiplier (1.25f, 1.5f),
		new LevelMultiplier (1.5f, 2.0f),
		new LevelMultiplier (2.0f, 2.5f),
		new LevelMultiplier (2.5f, 3.0f),
		new LevelMultiplier (3.0f, 4.0f),
		new LevelMultiplier (4.0f, 5.0f),
		new LevelMultiplier (7.0f, 8.5f),
		new LevelMultiplier (8.0f, 10.0f),
		new LevelMultiplier (10.0f, 15.0f),
		new LevelMultiplier (15.0f, 20.0f)
	};

	/// <summary>
	/// Level 0 uses the first row, (1, 1), so objectives and rewards keep their base values.
	/// </summary>
	public static Challenge CreateNewChallenge(ChallengeType type)
	{
		return CreateNewChallenge (type, 0);
	}


	/// <summary>
	/// Example: BlinkXTimes at level 3 takes row (2.0, 2.5), giving Config(20) and a reward of 125.
	/// </summary>
	public static Challenge CreateNewChallenge(ChallengeType type, int level)
	{
		LevelMultiplier objRewMultiplier = new LevelMultiplier(1, 1);

		// Out-of-range levels are clamped with an error log: level 20 uses the last row (15, 20),
		// and a negative level uses row 0.
		if (level >= Level_ObjectiveMultiplier.Length)
		{
			Debug.LogError ("Level too High");
			objRewMultiplier = Level_ObjectiveMultiplier [Level_ObjectiveMultiplier.Length - 1];
		}
		else if (level < 0)
		{
			Debug.LogError ("Level too low");
			objRewMultiplier = Level_ObjectiveMultiplier [0];
		}
		else
		{
			objRewMultiplier = Level_ObjectiveMultiplier [level];
		}

		switch (type) {
		case ChallengeType.GoThroughXLevels:
			// The int cast truncates, so level 1 gives 5 × 1.25 = 6.25, which becomes 6 levels,
			// with a reward of 50 × 1.5 = 75.
			return new C_GoThroughXLevels ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.PickUpXPreciousItems:
			return new C_PickupXChests ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.KnockOutXEnemies:
			return new C_KnockOutXEnemies ().Config ((int)(15.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (100.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.FrightenXBirds:
			return new C_FrightenXBirds ().Config ((int)(10.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.DiveIntoWaterXTimes:
			return new C_DiveWaterXTimes ().Config ((int)(10.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.BlinkXTimes:
			return new C_BlinkXTimes ().Config ((int)(10.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.GoThroughXLevelsWithoutKillingAnyone:
			return new C_FinishXLevelsWithoutKill ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (100.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.KillEveryoneInOneEntireLevel:
			// This case has no count to configure, so only the reward grows with the level.
			return new C_KillEveryoneInLevel ().AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.BreakXWalls:
			return new C_BreakXWalls ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.RunXCasesOnWater:
			return new C_RunXCasesOnWater ().Config ((int)(50.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.KillXEnemiesFromHidingSpot:
			return new C_KillXEnemiesFromHidingSpot ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.KillXEnemiesWithTheDash:
			return new C_KillXEnemiesWithDash ().Config ((int)(10.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.CollectXOrbs:
			return new C_CollectXOrbs ().Config ((int)(20.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.GoThroughALevelInLessThanXSeconds:
			// The 15 second limit is fixed; the level changes only the reward.
			return new C_FinishALevelInXSeconds ().Config (15).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.KillXEnemiesInLessThanTseconds:
			// The objective of 3 enemies within 5 seconds is fixed at every level; only the reward
			// is scaled.
			return new C_KillXEnnemiesInLessThanTSeconds ().Config (3, 5.0f).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.RetryXTimes:
			return new C_RetryXTimes ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.ScoreX:
			return new C_ScoreXPoints ().Config ((int)(50.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.UseXPowerUps:
			return new C_UseXPowerUps ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.MoveXCases:
			return new C_MoveXCases ().Config ((int)(100.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.PickupXChests:
			return new C_PickupXChests ().Config ((int)(5.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		case ChallengeType.FinishXMissions:
			// Truncation keeps small bases flat: levels 0 to 2 give 1 × 1.0, 1.25 or 1.5, which is
			// 1 mission each, and level 3 is the first to need 2.
			return new C_FinishXMissions ().Config ((int)(1.0f * objRewMultiplier.objectiveMultiplier)).AddReward (new Reward (50.0f * objRewMultiplier.rewardMultiplier));

		// UNDEFINED is handled like any unmapped type, with an error log and a null result.
		case ChallengeType.UNDEFINED:
			Debug.LogError ("[Challenge Factory] Cant find Challenge initialiser for type " + Enum.GetName (typeof(ChallengeType), type));
			return null;

		default:
			Debug.LogError ("[Challenge Factory] Cant find Challenge initialiser for type " + Enum.GetName (typeof(ChallengeType), type));
			return null;
		}
	}
}
