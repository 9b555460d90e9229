/// <summary>
/// TODO
/// </summary>
public static class Missions
{
	public static void RegisterPrefabs()
	{
	}

	public static void Build()
	{
	}
}
