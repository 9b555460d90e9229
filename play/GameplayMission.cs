/// <summary>
/// The scene "Gameplay_Mission": a mission, or the tutorial when no mission was chosen.
/// </summary>
public static class GameplayMission
{
	public static void Build()
	{
		GameplayScene.Build(true);
	}
}
