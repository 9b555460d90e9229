/// <summary>
/// Kinds of challenges. Saved challenges store this value as a number, so new values go at the
/// end and the order must not change.
/// </summary>
public enum ChallengeType
{
	UNDEFINED,
	GoThroughXLevels,
	PickUpXPreciousItems,
	KnockOutXEnemies,
	FrightenXBirds,
	DiveIntoWaterXTimes,
	BlinkXTimes,
	GoThroughXLevelsWithoutKillingAnyone,
	KillEveryoneInOneEntireLevel,
	BreakXWalls,
	RunXCasesOnWater,
	KillXEnemiesFromHidingSpot,
	KillXEnemiesWithTheDash,
	CollectXOrbs,
	GoThroughALevelInLessThanXSeconds,
	KillXEnemiesInLessThanTseconds,
	RetryXTimes,
	ScoreX,
	UseXPowerUps,
	MoveXCases,
	PickupXChests,
	FinishXMissions
}
