/*
 * Tests of how a run ends, of pause and resume, and of the daily and weekly challenges. Run sets
 * the best score before the launch, so the continue rule is decided by how a one-row run compares
 * with it, and Caught ends the run as a guard would. SaveWithDaily1 launches, swaps in a chosen
 * first daily, saves the challenges and restarts, so the next Launch reads that saved state.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 13, 14, 17: caught → continue or game over, pause and resume, the daily and weekly challenges.
/// The player is caught through the game's detection path (PlayerControl.Detected, what a guard calls).
/// </summary>
public class RunEndTests : GameTest
{
	void Run(int highScore)
	{
		// Set before ReturningPlayer saves the prefs, so the launch reads it as the best score.
		PlayerPrefs.SetInt("HighScore", highScore);
		ReturningPlayer();
		Launch();
		Do("wait 2", "click Play", "wait 1", "swipe up", "wait 1");
	}

	static void Caught()
	{
		PlayerControl.Instance.Detected();
	}

	static float WidgetX(int i)
	{
		return GameObject.Find("Game Over Challenge " + i).transform.localPosition.x;
	}

	/// <summary>
	/// The challenges saved as the game saves them, with Daily1 replaced: the next launch reads them.
	/// </summary>
	void SaveWithDaily1(Func<Challenge> daily1)
	{
		Launch();
		Do("wait 1");
		ChallengesManager m = ChallengesManager.Instance;
		// Daily2 and Weekly are kept as made, so only Daily1 differs in the save.
		m.RestoreAllChallenges(new ChallengeState { Daily1 = daily1(), Daily2 = m.Daily2, Weekly = m.Weekly });
		m.SaveAllChallenges();
		Restart();
	}

	[Fact]
	public void CaughtWithAnAdReadyContinuesOnce()
	{
		// With a best of -1 any score beats it, so the continue offer (screen 14) is shown.
		Run(-1);
		Caught();
		string offer = Do("wait 1", "look");
		Assert.Contains("screen: 14\n", offer);
		Assert.Contains("Countdown: 5\n", offer);
		string resumed = Do("click Button_WatchAdForRetry", "wait 7", "look");
		Assert.Contains("User Clicked Continue Endless", resumed);
		Assert.Contains("Advertisement: Show rewardedVideo -> Finished", resumed);
		Assert.Contains("screen: 1\n", resumed);
		Assert.Contains("feedbackText: Second chance!", resumed);
		Assert.False(GameManager.Instance.GameIsOver);
		Assert.True(PlayerControl.Instance.enabled);
		// A second catch goes straight to game over (screen 2): the continue is offered only once.
		Caught();
		string over = Do("wait 1", "look");
		Assert.Contains("screen: 2\n", over);
		Assert.Contains("New Best: NEW BEST!", over);
		Do("quit");
		Restart();
		// The continued run counts once, and its score of 1 became the new best.
		Assert.Equal(1, PlayerPrefs.GetInt("EndlessRunCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void BelowHalfTheBestTheRunEndsAndTheWidgetsFollowEachOther()
	{
		Run(1000);
		Caught();
		string over = Do("wait 1.5", "look");
		Assert.Contains("screen: 2\n", over);
		Assert.Contains("Best: BEST : 1000\n", over);
		Assert.DoesNotContain("New Best", over);
		// After 1.5 seconds the first challenge widget is in place and the second is still off to
		// the left. Two seconds later the first has moved on to the right and the second is in
		// place.
		Assert.Equal(0f, WidgetX(1), 1);
		Assert.True(WidgetX(2) < 0);
		Do("wait 2");
		Assert.True(WidgetX(1) > 0);
		Assert.Equal(0f, WidgetX(2), 1);
		Do("quit");
		Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("EndlessRunCount"));
		Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void PauseShowsTheChallengesAndResumeReturnsToTheRun()
	{
		ReturningPlayer();
		SaveWithDaily1(() => {
			// Two blinks needed and valid for an hour. One dash below gives a progress bar scaled
			// to 0.5.
			Challenge c = new C_BlinkXTimes().Config(2);
			c.SetDates(DateTime.Now, TimeSpan.FromHours(1));
			return c;
		});
		Launch();
		Do("wait 2", "click Play", "wait 1", "dash left", "wait 0.5");
		string paused = Do("click Button_Pause", "wait 1", "look");
		// Screen 10 is the pause screen.
		Assert.Contains("screen: 10\n", paused);
		Assert.Equal(0.5f, GameObject.Find("Pause Challenge 1 Progress").transform.localScale.x, 2);
		Assert.Contains("Pause Challenge 1: " + ChallengesManager.Instance.Daily1.Description + "\n", paused);
		Assert.Contains("Pause Challenge 2: " + ChallengesManager.Instance.Daily2.Description + "\n", paused);
		Assert.Contains("Pause Challenge 3: " + ChallengesManager.Instance.Weekly.Description + "\n", paused);
		Assert.Contains("screen: 1\n", Do("click Button_Resume", "wait 1", "look"));
		Vector3 before = PlayerControl.Instance.CurrentGridCase;
		Do("swipe up", "wait 1");
		// The move after Resume changes the grid case, so input works again.
		Assert.NotEqual(before, PlayerControl.Instance.CurrentGridCase);
	}

	[Fact]
	public void ACompletedChallengeSurvivesARestartAndPaysOnce()
	{
		PlayerPrefs.SetInt("HighScore", 1000);
		ReturningPlayer();
		SaveWithDaily1(() => {
			// One dash wins this challenge and its reward of 50.
			Challenge c = new C_BlinkXTimes().Config(1).AddReward(new Reward(50));
			c.SetDates(DateTime.Now, TimeSpan.FromHours(1));
			return c;
		});
		Launch();
		string run = Do("wait 2", "click Play", "wait 1", "dash left", "wait 0.5", "look");
		Assert.True(ChallengesManager.Instance.Daily1.IsWon);
		Assert.Contains("Challenge Description: Dash 1 times\n", run);
		Caught();
		Do("wait 1.5");
		int money = UserCollection.Instance.CurrentMoney;
		// The reward button is clicked twice, but the money grows by 50 only once.
		string claim = Do("click Button_Reward1", "wait 0.5", "click Button_Reward1", "wait 2");
		Assert.Equal(money + 50, UserCollection.Instance.CurrentMoney);
		Assert.DoesNotContain("couldn't be called", claim);
		Assert.True(WidgetX(1) > 0);
		Restart();
		Launch();
		Do("wait 1");
		Assert.Equal("Dash 1 times", ChallengesManager.Instance.Daily1.Description);
		// After a new launch the same challenge is back with its reward marked collected, so it
		// cannot pay again.
		Assert.True(ChallengesManager.Instance.Daily1.RewardCollected);
	}

	[Fact]
	public void TwoDailiesAndAWeeklyAreMadeSavedAndReadBack()
	{
		Launch();
		Do("wait 1");
		ChallengesManager m = ChallengesManager.Instance;
		Assert.True(File.Exists(Path.Combine(DataPath, "chlngs.sec")));
		// The three challenge types are all different.
		Assert.NotEqual(m.Daily1.type, m.Daily2.type);
		Assert.NotEqual(m.Daily1.type, m.Weekly.type);
		Assert.NotEqual(m.Daily2.type, m.Weekly.type);
		DateTime now = DateTime.Now;
		// Dailies expire at the next four-hour boundary: at 13:xx, 13 / 4 * 4 + 4 = 16, so 16:00.
		// At 22:xx it is 24, which is midnight.
		Assert.Equal(now.Date.AddHours(now.Hour / 4 * 4 + 4), m.Daily1.ExpirationDate);
		// The weekly expires on a Monday within a week from today.
		Assert.Equal(DayOfWeek.Monday, m.Weekly.ExpirationDate.DayOfWeek);
		Assert.InRange(m.Weekly.ExpirationDate, now, now.Date.AddDays(7));
		string saved = m.Daily1.Description + m.Daily2.Description + m.Weekly.Description + m.Weekly.ExpirationDate;
		Restart();
		Launch();
		Do("wait 1");
		m = ChallengesManager.Instance;
		Assert.Equal(saved, m.Daily1.Description + m.Daily2.Description + m.Weekly.Description + m.Weekly.ExpirationDate);
	}

	[Fact]
	public void AnExpiredDailyIsReplacedAndTheOthersKept()
	{
		string kept = null;
		SaveWithDaily1(() => {
			kept = ChallengesManager.Instance.Daily2.Description;
			Challenge c = new C_BlinkXTimes().Config(1);
			// Started five hours ago and lasting four, so it expired an hour ago and is replaced
			// on the next launch.
			c.SetDates(DateTime.Now.AddHours(-5), TimeSpan.FromHours(4));
			return c;
		});
		Launch();
		Do("wait 1");
		Assert.True(ChallengesManager.Instance.Daily1.ExpirationDate > DateTime.Now);
		Assert.Equal(kept, ChallengesManager.Instance.Daily2.Description);
	}

	[Fact]
	public void AnEmptySlotInTheSaveIsFilled()
	{
		Launch();
		Do("wait 1");
		ChallengesManager m = ChallengesManager.Instance;
		string kept = m.Daily2.Description;
		using (FileStream file = File.Create(Path.Combine(DataPath, "chlngs.sec")))
			new BinaryFormatter().Serialize(file, new ChallengeState { Daily2 = m.Daily2, Weekly = m.Weekly });
		Restart();
		Launch();
		Do("wait 1");
		Assert.True(ChallengesManager.Instance.ChallengesAreReady);
		Assert.True(ChallengesManager.Instance.Daily1.ExpirationDate > DateTime.Now);
		Assert.Equal(kept, ChallengesManager.Instance.Daily2.Description);
	}
}
