/// <summary>
/// The scene "Gameplay_Seamless": the endless mode.
/// </summary>
public static class GameplaySeamless
{
	public static void Build()
	{
		GameplayScene.Build(false);
	}
}
