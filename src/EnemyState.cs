/// <summary>
/// Awareness of an enemy; NORMAL is the default, DEAD once killed.
/// </summary>
public enum EnemyState
{
	NORMAL,
	SUSPICIOUS,
	ALERTED,
	DEAD
}
