/// <summary>
/// TODO
/// </summary>
public static class Options
{
	public static void Build()
	{
	}
}
