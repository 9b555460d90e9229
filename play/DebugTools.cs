using UnityEngine;

/// <summary>
/// The debug tools the gameplay scenes hold: a debug overlay on the canvas (FPS label, grid information
/// texts, a retry button, keyboard shortcuts), the theme enforcer, a look-at camera, and the TEST harness with the
/// medals manager.
/// </summary>
public static class DebugTools
{
	public static void Build()
	{
		Transform overlay = Kit.Object("DEBUG", GameplayScene.UI.transform).transform;
		overlay.gameObject.AddComponent<DEBUG_FPSWidget>();
		overlay.gameObject.AddComponent<DEBUG_KeyboardShortcuts>();
		DEBUG_GridInformation grid = overlay.gameObject.AddComponent<DEBUG_GridInformation>();
		grid.DEBUG_ShowDebugInfo = true;
		grid.m_SectionName = Kit.Text("DEBUG Section", overlay);
		grid.m_BlockGridPosition = Kit.Text("DEBUG Block Position", overlay);
		grid.m_BlockType = Kit.Text("DEBUG Block Type", overlay);
		grid.m_BlockHeight = Kit.Text("DEBUG Block Height", overlay);
		UnityEngine.UI.Button retry = Kit.Button("DEBUG Retry", overlay, null);
		retry.onClick.AddListener(retry.gameObject.AddComponent<DEBUG_ButtonRetry>().Action);

		if (!GameplayScene.MissionMode)
			Kit.Add<DEBUG_ThemeEnforcer>("DEBUG Theme Enforcer", null); // theme 0, the endless map's first; missions keep theirs
		Kit.Add<DEBUG_MainCamLookAt>("DEBUG Look-At Camera", null).gameObject.AddComponent<Camera>();
		Kit.Add<MedalsManager>("Medals Manager", null);
		Kit.Add<TEST>("TEST", null);
	}
}
