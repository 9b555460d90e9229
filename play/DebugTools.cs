/// <summary>
/// TODO
/// </summary>
public static class DebugTools
{
	public static void Build()
	{
	}
}
