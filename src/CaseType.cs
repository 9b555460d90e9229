/// <summary>
/// What a grid case holds, as cached by MapSection; FREE is the default of every case.
/// </summary>
public enum CaseType
{
	FREE,
	OBSTACLE,
	LOW_OBSTACLE,
	HIDING_SPOT,
	WATER,
	WATER_HIDING_SPOT,
	BREAKABLE,
	FLOOR
}
