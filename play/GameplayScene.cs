/// <summary>
/// What the two gameplay scenes hold, built in code: each part of the game adds its objects.
/// </summary>
public static class GameplayScene
{
	public static bool MissionMode;

	/// <summary>
	/// The UI controller of the scene: every screen is a Panel under it, put in its Screens slot (Kit.Screen).
	/// </summary>
	public static UIGameplayController UI;

	/// <summary>
	/// Prefabs and assets (Resources, section prefabs, the section collection): built once, they survive scene loads.
	/// </summary>
	public static void RegisterPrefabs()
	{
		World.RegisterPrefabs();
		Dangers.RegisterPrefabs();
		Shops.RegisterPrefabs();
		Missions.RegisterPrefabs();
	}

	public static void Build(bool missionMode)
	{
		MissionMode = missionMode;
		UI = Kit.Add<UIGameplayController>("UI", null);
		World.Build();
		Dangers.Build();
		Shops.Build();
		RunEnd.Build();
		CollectionScreens.Build();
		Missions.Build();
		Options.Build();
		DebugTools.Build();
	}
}
