using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of the game, built in code and registered with the host by name.
/// </summary>
public static class Scenes
{
	public const string Entry = "Entry";

	public static void Register()
	{
		Host.RegisterScene(Entry, BuildEntry);
		Host.RegisterScene("Gameplay_Mission", GameplayMission.Build);
		Host.RegisterScene("Gameplay_Seamless", GameplaySeamless.Build);
		GameplayScene.RegisterPrefabs();
	}

	/// <summary>
	/// The entry scene: the loader that routes the launch, and the Text it shows progress in.
	/// </summary>
	static void BuildEntry()
	{
		Text progress = new GameObject("Loading Progress").AddComponent<Text>();
		BackgroundSceneLoader loader = new GameObject("Background Scene Loader").AddComponent<BackgroundSceneLoader>();
		loader.m_ProgressDisplayer = progress;
	}
}
