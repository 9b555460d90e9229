using UnityEngine;
using Xunit;

/// <summary>
/// Job 31: the debug tools of the endless scene: FPS label, grid information (Shift + arrows, L), keyboard
/// shortcuts, the TEST harness with the medals manager, the theme enforcer, the look-at camera and retry.
/// </summary>
public class DebugToolsTests : GameTest
{
	[Fact]
	public void DebugToolsWorkInTheScene()
	{
		ReturningPlayer();
		Launch();
		Do("wait 0.03");
		Object.FindObjectOfType<DEBUG_ThemeEnforcer>().Theme = 2;
		string output = Do("wait 1");
		Assert.Contains("Hello from Medals Manager\n", output);
		Assert.Contains("[MedalsManager] Session medals ready, keys held : 0\n", output);
		Assert.Equal(0f, ThemeManager.Instance.m_Suns[0].intensity);
		Assert.Equal(Color.white, ThemeManager.Instance.m_BackgroundMaterials[2].color);
		Assert.Contains(" fps)", string.Join("|", GUI.LastLabels));
		Assert.Contains("DEBUG Block Position: (0.0, 0.0, 3.0) (index: 31)\n", Do("look"));
		Assert.Contains("MAKING SOUND from (0.0, 0.0, 4.0)\n", Do("key LeftShift UpArrow L"));
		Assert.Contains("CURRENT TWEENS : ", Do("key L"));
		Assert.Contains("Push Key 5\n", Do("key Keypad5"));
		Transform cam = Object.FindObjectOfType<DEBUG_MainCamLookAt>().transform;
		Assert.True(cam.forward == (World.Player.transform.position - cam.position).normalized);
		Assert.Contains("Hello from Medals Manager\n", Do("click DEBUG Retry", "wait 1"));
	}
}
