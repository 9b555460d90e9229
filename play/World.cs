/// <summary>
/// TODO
/// </summary>
public static class World
{
	public static void RegisterPrefabs()
	{
	}

	public static void Build()
	{
	}
}
