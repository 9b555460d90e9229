/// <summary>
/// Power-up kinds. The five real ones come first (0 to 4): spawn points roll them with
/// Random.Range on int and icon lists are indexed by the value. PU_UNDEFINED is last.
/// </summary>
public enum PowerUpType
{
	PU_CAMO,
	PU_CLONE,
	PU_MAKE_IT_RAIN,
	PU_POW,
	PU_SPEED,
	PU_UNDEFINED
}
