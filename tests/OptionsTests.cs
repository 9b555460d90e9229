/*
 * Tests of the main-menu options of the endless scene, each started with Start, which saves
 * TutoDone, launches, and returns the first second of output. Tests that survive a new launch end
 * with "quit" or Exit so prefs reach the data folder before Restart rereads it. GameOver ends a
 * short run below half the best score and captures the log of the detection call, which runs
 * outside Do.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 23-30: settings, language, rating, sharing, leaderboard, remote config, usage metrics and quit, from the
/// main menu of the endless scene.
/// </summary>
public class OptionsTests : GameTest
{
	/// <summary>
	/// The returned output is the launch log, which the remote config and usage metrics tests read.
	/// </summary>
	string Start()
	{
		ReturningPlayer();
		Launch();
		return Do("wait 1");
	}

	[Fact]
	public void SettingsToggleAndPersist()
	{
		Start();
		// Each click flips one setting. Notifications ends true, so it starts false.
		Do("click Toggle Sound Effects", "click Toggle Ambient Sound", "click Toggle Notifications");
		Assert.False(UserConfig.SoundFX);
		Assert.True(UserConfig.Notifications);
		Assert.False(AmbiantSound.Instance.GetComponent<AudioSource>().isPlaying);
		Assert.False(BackgroundMusicManager.Instance.GetComponent<AudioSource>().isPlaying);
		// Quitting saves the prefs to the data folder, which Restart then reads back.
		Do("quit");
		Restart();
		Launch();
		// Only the ambient sound is toggled back. Sound effects stay off because the setting came
		// back from the saved prefs.
		Do("wait 1", "click Toggle Ambient Sound");
		Assert.False(UserConfig.SoundFX);
		Assert.True(AmbiantSound.Instance.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void LanguageChangesTextsAndChallenges()
	{
		Start();
		Text copy = new GameObject("Settings Copy").AddComponent<Text>();
		copy.text = "SETTINGS";
		LanguageManager.Instance.LocalizableTexts.Add(copy.gameObject.AddComponent<LocalizedText>());
		LanguageManager.Instance.AttributeAllIds(); // the copy shares the settings title's id
		// Read before the language changes, to compare with the translated challenge text.
		string english = PanelPauseMenu.Instance.ChallengeDisplayers[0].m_Description.text;
		string look = Do("click Toggle Language", "look");
		Assert.Contains("Settings Title: PARAMETRES\n", look);
		Assert.Contains("Settings Copy: PARAMETRES\n", look);
		Assert.NotEqual(english, PanelPauseMenu.Instance.ChallengeDisplayers[0].m_Description.text);
		// The first toggle selects language 1 and saves that index.
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLanguage"));
	}

	[Fact]
	public void GermanChallengeShowsItsNumberAndTheCycleWraps()
	{
		Start();
		// Four toggles reach German, where the challenge descriptions include their number; a
		// fifth wraps back to English.
		Do("click Toggle Language", "click Toggle Language", "click Toggle Language", "click Toggle Language");
		Assert.Equal("Angriff 3 feinde", new C_KnockOutXEnemies().Config(3).Description);
		Assert.Equal("erschrecken 4 vögel", new C_FrightenXBirds().Config(4).Description);
		Assert.Equal("Angriff 5 feinde von buschen", new C_KillXEnemiesFromHidingSpot().Config(5).Description);
		Assert.Contains("Settings Title: SETTINGS\n", Do("click Toggle Language", "look"));
	}

	[Theory]
	[InlineData(2, "Application.OpenURL: mailto:")]
	[InlineData(5, "Application.OpenURL: market://details")]
	public void RatingOpensMailOrStore(int stars, string url)
	{
		Start();
		// Screen 15 is the rating screen.
		Assert.Contains("screen: 15\n", Do("click Rate Game", "wait 0.5", "look"));
		string output = Do("click Star " + stars, "wait 0.5", "look");
		Assert.Contains(url, output);
		Assert.Contains("screen: 0\n", output);
		// With either choice, the screen returns to 0 and AlreadyRated is saved.
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
	}

	/// <summary>
	/// A run of one row, caught (what a guard calls) below half the best score: game over, no continue offer;
	/// then the wait given (by then the screenshot is taken).
	/// </summary>
	string GameOver(string wait = "wait 10")
	{
		// A best of 1000 puts the one-row run below half of it, so being caught ends the run
		// without a continue offer.
		PlayerPrefs.SetInt("HighScore", 1000);
		Start();
		Do("click Play", "wait 1", "swipe up", "wait 1");
		TextWriter console = System.Console.Out;
		StringWriter caught = new StringWriter();
		// Detected prints before Do is called, so its output is captured here and joined with the
		// output of the wait.
		System.Console.SetOut(caught);
		try { PlayerControl.Instance.Detected(); }
		finally { System.Console.SetOut(console); }
		return caught + Do(wait);
	}

	[Fact]
	public void ShareWritesTheScreenshotAndCallsTheShareIntent()
	{
		// Only one second passes, so the share button is not yet shown. It appears after the
		// remaining nine seconds, once the screenshot is taken.
		GameOver("wait 1");
		Assert.Contains("error: button Share Screenshot is not shown", Do("click Share Screenshot"));
		string output = Do("wait 9", "click Share Screenshot");
		Assert.Contains("Analytics: Share Screenshot", output);
		Assert.Contains("UnityPlayer.currentActivity.startActivity(android.content.Intent)", output);
		// The screenshot is written into the test's own data folder, which Dispose deletes.
		Assert.Single(Directory.GetFiles(DataPath, "*.png"));
	}

	[Fact]
	public void GameOverScoreIsReportedAndTheLeaderboardShown()
	{
		string output = GameOver();
		Assert.Contains("Social: ReportScore " + GameManager.Instance.CurrentScore + " to ", output);
		Assert.True(GameManager.Instance.CurrentScore > 0);
		// The -1 default tells a missing key apart from a stored 0. The stored 0 means nothing is
		// left to report.
		Assert.Equal(0, PlayerPrefs.GetInt("ScoreToReport", -1));
		Assert.Contains("Social: ShowLeaderboardUI", Do("click Button_Leaderboard"));
	}

	[Fact]
	public void RemoteConfigIsReadAndAMissingOrBadOneKeepsTheOld()
	{
		// The config file is written before Start, so the launch reads it.
		Directory.CreateDirectory(AWSManager.StorageFolder);
		string file = Path.Combine(AWSManager.StorageFolder, "config.json");
		File.WriteAllText(file, "{\"version\":\"1.2\",\"param_int\":7}");
		Assert.Contains("Remote config: {\"errorMessage\":null,\"version\":\"1.2\",\"param_int\":7", Start());
		File.Delete(file);
		string output = Do("click DEBUG Retry", "wait 1");
		Assert.Contains("Error: Error while fetching config file: Object config.json is missing from storage", output);
		// After the file is deleted, a retry logs the fetch error and keeps version 1.2 from
		// before.
		Assert.Contains("Remote config: {\"errorMessage\":null,\"version\":\"1.2\"", output);
		File.WriteAllText(file, "{bad");
		output = Do("click DEBUG Retry", "wait 1", "look");
		// Malformed JSON logs a JsonException, but the menu stays on screen 0.
		Assert.Contains("JsonException", output);
		Assert.Contains("screen: 0\n", output); // the game runs on
	}

	[Fact]
	public void UsageMetricsKeptAcrossLaunches()
	{
		Assert.Contains("Analytics: SetUserGender Unknown", Start());
		// Three seconds more before quitting, so the saved time is about four seconds: the one
		// second of Start plus these three.
		Do("wait 3", "quit");
		string first = PlayerPrefs.GetString("FirstSessionDateTime");
		Restart();
		Launch();
		Assert.Contains("[UserIntel] User is a returning user.", Do("wait 1"));
		// The second launch counts as session 2, and the first session's date is kept unchanged.
		Assert.Equal(2, PlayerPrefs.GetInt("NumberOfSessions"));
		Assert.Equal(first, PlayerPrefs.GetString("FirstSessionDateTime"));
		Assert.InRange(PlayerPrefs.GetFloat("TotalTimeSpent"), 3.9f, 4.2f);
	}

	[Fact]
	public void EscapeOpensTheQuitScreenAndExitSavesPrefs()
	{
		Start();
		Assert.Contains("Quit Title: QUIT THE GAME?\n", Do("click Toggle Notifications", "key Escape", "wait 0.5", "look"));
		// Exit saves the prefs, so the toggled notification setting is found in prefs.json.
		Assert.Contains("Application.Quit", Do("click Exit App"));
		Assert.Contains("UserConfig_Notifications", File.ReadAllText(Path.Combine(DataPath, "prefs.json")));
	}
}
