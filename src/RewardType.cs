/// <summary>
/// The kind of a lottery reward; UNDEFINED until one is drawn.
/// </summary>
public enum RewardType
{
	UNDEFINED
}
