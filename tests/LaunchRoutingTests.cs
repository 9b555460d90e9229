using UnityEngine;
using Xunit;

/// <summary>
/// Job 1: the entry scene sends a first launch to the tutorial mission, later launches to the endless mode.
/// </summary>
public class LaunchRoutingTests : GameTest
{
	[Fact]
	public void FirstLaunchStartsTheTutorialMission()
	{
		GameConstants.InTutorial = false; // statics outlive Host.Reset; a new process starts with false
		Launch();
		Assert.Contains("scene: Gameplay_Mission\n", Do("wait 1", "look"));
		Assert.True(GameConstants.InTutorial);
	}

	[Fact]
	public void LaunchAfterTheTutorialGoesToEndless()
	{
		PlayerPrefs.SetInt("TutoDone", 1);
		PlayerPrefs.Save();
		Restart();
		GameConstants.InTutorial = true;
		Launch();
		Assert.Contains("scene: Gameplay_Seamless\n", Do("wait 1", "look"));
		Assert.False(GameConstants.InTutorial);
	}
}
