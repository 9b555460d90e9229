/// <summary>
/// TODO
/// </summary>
public static class RunEnd
{
	public static void Build()
	{
	}
}
