/// <summary>
/// The scene "Gameplay_Mission" (missions and the tutorial). Empty for now.
/// </summary>
public static class GameplayMission
{
	public static void Build()
	{
	}
}
