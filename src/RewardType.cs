/// <summary>
/// What a reward gives: money (orbs) or an unlockable item.
/// </summary>
public enum RewardType
{
	UNDEFINED,
	MONEY,
	UNLOCKABLE
}
