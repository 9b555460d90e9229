/// <summary>
/// The scene "Gameplay_Seamless" (endless mode). Empty for now.
/// </summary>
public static class GameplaySeamless
{
	public static void Build()
	{
	}
}
