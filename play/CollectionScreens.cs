/// <summary>
/// TODO
/// </summary>
public static class CollectionScreens
{
	public static void Build()
	{
	}
}
