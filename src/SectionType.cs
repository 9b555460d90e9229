/// <summary>
/// Difficulty of a map section, in increasing order.
/// </summary>
public enum SectionType
{
	EASY,
	MEDIUM,
	HARD,
	EXTREME
}
