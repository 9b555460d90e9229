/// <summary>
/// Kind of special ability.
/// </summary>
public enum AbilityType
{
	TARGET
}
