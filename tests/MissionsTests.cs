/*
 * Tests of the tutorial and the mission mode, driven through clicks and swipes, with results read
 * from the "look" output, PlayerPrefs and the user collection. Up and Then build the long command
 * lists these runs need, and LaunchEndless skips the tutorial by saving TutoDone first. One test
 * restarts on the same data folder to check that medals, keys and pack unlocks were written.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 15 (missions: packs, select, finish with medals, next mission) and 16 (the tutorial), and the branches they rest on.
/// </summary>
public class MissionsTests : GameTest
{
	/// <summary>
	/// n moves up, each let finish.
	/// </summary>
	static string[] Up(int n)
	{
		// Up(3) gives six commands: "swipe up", "wait 0.2", repeated three times.
		return Enumerable.Range(0, n).SelectMany(i => new[] { "swipe up", "wait 0.2" }).ToArray();
	}

	/// <summary>
	/// Flattens strings and string arrays into one command list in order. Any other argument type
	/// throws at the cast.
	/// </summary>
	static string[] Then(params object[] parts)
	{
		List<string> commands = new List<string>();
		foreach (object p in parts)
		{
			if (p is string s)
				commands.Add(s);
			else
				commands.AddRange((string[])p);
		}
		return commands.ToArray();
	}

	void LaunchEndless()
	{
		ReturningPlayer();
		Launch();
	}

	[Fact]
	public void TutorialEndPaysOrbsSetsTutoDoneAndLoadsEndless()
	{
		// There is no ReturningPlayer call, so the first launch is routed to the tutorial mission.
		Launch();
		Assert.Contains("feedbackText: HOW TO PLAY\n", Do("wait 1", "look"));
		// Past the guard looking away at (0, 14), along x 1, to the end zone on row 20.
		string seen = Do(Then("click Play", "wait 1", "swipe right", "wait 0.3", Up(17), "wait 2", "look"));
		Assert.Contains("scene: Gameplay_Seamless\n", seen);
		Assert.Contains("Money: 500\n", seen);
		// The end of the tutorial pays 500 money and saves TutoDone.
		Assert.Equal(1, PlayerPrefs.GetInt("TutoDone"));
	}

	[Fact]
	public void TutorialEndPaysNothingOnceTutoDone()
	{
		Launch();
		Assert.Contains("feedbackText: HOW TO PLAY\n", Do("wait 1", "look")); // routed to the tutorial before TutoDone is set
		// TutoDone is set only after routing, while the tutorial is running, so the same tutorial
		// end now pays nothing.
		PlayerPrefs.SetInt("TutoDone", 1);
		string seen = Do(Then("click Play", "wait 1", "swipe right", "wait 0.3", Up(17), "wait 2", "look"));
		Assert.Contains("scene: Gameplay_Seamless\n", seen);
		Assert.Contains("Money: 0\n", seen);
	}

	[Fact]
	public void CaughtInTheTutorialShowsTheTutorialFailedScreen()
	{
		Launch();
		// Up along x 1 to row 15, then left into the guard's sight.
		string seen = Do(Then("wait 1", "click Play", "wait 1", "swipe right", "wait 0.3", Up(12), "swipe left", "wait 2", "look"));
		// Being caught in the tutorial shows TUTO_GAMEOVER and not the endless game-over screen.
		Assert.Contains("screen: " + UiScreenId.TUTO_GAMEOVER + "\n", seen);
	}

	[Fact]
	public void MissionSelectedAndFinishedShowsMedalsSavesResultAndUnlocksPack()
	{
		LaunchEndless();
		string menu = Do("wait 1", "click Button_Missions", "wait 1", "look");
		Assert.Contains("Pack 1 Keys: 0/6\n", menu);
		Assert.Contains("Pack 2 Keys Needed: 3\n", menu);

		// Sixteen quick moves finish mission 1 fast and without a kill, which earns all three
		// medals.
		string end = Do(Then("click Button_PlayMission1", "wait 2", "look", "click Play", "wait 1", Up(16), "wait 3", "look"));
		Assert.Contains("scene: Gameplay_Mission\nscreen: 0\nfeedbackText: MISSION 1\n", end);
		Assert.Contains("screen: " + UiScreenId.PSM_MISSION_COMPLETED + "\n", end);
		Assert.Contains("Medal Completed: COMPLETED\n", end);
		Assert.Contains("Medal No Kill: NO KILL\n", end);
		Assert.Contains("Medal Perfect Time: PERFECT TIME\n", end);
		Assert.Contains("feedbackText: MISSION 2\n", Do("click Button_NextMission", "wait 2", "look"));

		// Restart rereads PlayerPrefs from the data folder, so the checks below pass only if the
		// mission result was written to disk when the mission ended.
		Restart();
		Launch();
		string after = Do("wait 1", "click Button_Missions", "wait 1", "look");
		Assert.DoesNotContain("Mission 1 Best: --:--", after);
		Assert.Contains("Mission 1 Perfect Time: PERFECT TIME\n", after);
		// Three medals give three keys. That meets pack 2's need of 3, so its "Keys Needed" line
		// becomes a key count.
		Assert.Contains("Pack 1 Keys: 3/6\n", after);
		Assert.Contains("Pack 2 Keys: 0/3\n", after);
	}

	[Fact]
	public void KillingAGuardAndASlowFinishEarnOnlyCompleted()
	{
		LaunchEndless();
		// Mission 2 (night): straight up through the guard looking away (the kill takes a move), slowly.
		string end = Do(Then("wait 1", "click Button_Missions", "wait 1", "click Button_PlayMission2", "wait 2", "click Play", "wait 4", Up(18), "wait 3", "look"));
		Assert.True(World.Map.MissionDecorNightGO.activeSelf);
		Assert.Contains("Medal Completed: COMPLETED\n", end);
		Assert.DoesNotContain("Medal No Kill", end);
		Assert.DoesNotContain("Medal Perfect Time", end);
		// One medal, so one key.
		Assert.Equal(1, UserCollection.Instance.CurrentKeys);
	}

	[Fact]
	public void NextMissionAfterTheLastShowsMissionSelect()
	{
		LaunchEndless();
		// Mission 3 is the last of the pack, so Next Mission returns to the mission select menu.
		string seen = Do(Then("wait 1", "click Button_Missions", "wait 1", "click Button_PlayMission3", "wait 2", "click Play", "wait 1", Up(11), "wait 3", "click Button_NextMission", "wait 1", "look"));
		Assert.Contains("scene: Gameplay_Mission\nscreen: " + UiScreenId.MISSION_SELECT_MENU + "\n", seen);
		Assert.Contains("Pack 1 Name: THE GARDENS\n", seen);
	}

	[Fact]
	public void LockedPackDoesNotOpen()
	{
		LaunchEndless();
		// Clicking the locked pack 2 does not switch packs, so the open pack's mission entries are
		// still shown.
		Assert.Contains("Mission 3 Number: 3\n", Do("wait 1", "click Button_Missions", "wait 1", "click Button_Pack2", "wait 1", "look"));
	}
}
