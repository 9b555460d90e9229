/// <summary>
/// Kind of enemy; NORMAL is a plain guard, ARMORED survives attacks other than bombs, CROW is a
/// bird.
/// </summary>
public enum EnemyType
{
	NORMAL,
	ARMORED,
	CROW
}
