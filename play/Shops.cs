/// <summary>
/// TODO
/// </summary>
public static class Shops
{
	public static void RegisterPrefabs()
	{
	}

	public static void Build()
	{
	}
}
