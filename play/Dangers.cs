/// <summary>
/// TODO
/// </summary>
public static class Dangers
{
	public static void RegisterPrefabs()
	{
	}

	public static void Build()
	{
	}
}
