using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public GameSession CurrentSession;
	public UserCollection CurrentCollection;

	public int CurrentScore
	{
		get { return CurrentSession.Score; }
	}
		
	public Text scoreText;
	public Text highScoreText;
	public GameObject HighScoreBannerGO;
	public GameObject NoHighScoreBannerGO;
	public ParticleSystem explosionScore;
	public AudioClip scoringSound;
	public AudioClip GameOverSound;
	public AudioClip ContinueSound;
	public AudioClip HighScoreSound;

	public bool GameIsOver = false;
	private float inGameTimeScale;

	public GameObject ScreenShotFrameGO;


	public bool IsContinuing;

	void Awake(){
		if ( GameManager.Instance == null) {
			GameManager.Instance = this;
		} else {
			Destroy (this.gameObject);
			Destroy (this);
		}

		LeanTween.init(1200);
	}

	void Start(){
		CurrentSession = new GameSession();
	}

	public void StartSession(){
		CurrentSession.StartSession();
		UIGameplayController.Instance.ShowScreen (UiScreenId.IN_GAME);
		EventManager.Instance.FireEvent(EventType.LEVEL_START);
	}

	public void AddScore(int scoreToAdd){
		CurrentSession.AddScore(scoreToAdd);
		EventManager.Instance.FireEvent (EventType.SCORE, new Hashtable () {
			{"point_scored", scoreToAdd},
			{"new_score", CurrentSession.Score},
		});
	}

	public void AddMoney(int n){
		AddMoney (n, false);
	}
	public void AddMoney(int moneyToAdd, bool effect){
		UserCollection.Instance.AddMoney(moneyToAdd);
		if (effect) {
			explosionScore.transform.position = new Vector3 (PlayerControl.Instance.transform.position.x, 15f, PlayerControl.Instance.transform.position.z);
			explosionScore.Play ();

			SoundManager.Instance.Play (scoringSound);
			FXManager.Instance.HeavyScreenShake ();
		}
	}

	public void Pause(){
		Debug.Log ("TODO : Pause");
		UIGameplayController.Instance.ShowScreen (UiScreenId.PAUSE);
		EventManager.Instance.FireEvent(EventType.PAUSE_GAME);
	}

	public void Resume(){
		UIGameplayController.Instance.ShowPreviousScreen ();
		Debug.Log ("TODO : Resume");
		EventManager.Instance.FireEvent(EventType.RESUME_GAME);
	}
		

	public void MissionSuccess(){

		if (GameIsOver) {
			return;
		}

		EventManager.Instance.FireEvent(EventType.PAUSE_GAME);
		PlayerControl.Instance.enabled = false;
		GameIsOver = true;

		CurrentSession.EndSession();

		bool completedNoKill = true;
		if (CurrentSession.EnemiesKilled > 0) {
			completedNoKill = false;
		}
			
		Mission currentMission = MapManager.Instance.CurrentMission; 
		MissionResult currentResult = new MissionResult (currentMission.MissionUniqueID);
		currentResult.Completed = true;
		currentResult.CompletedNoKill = completedNoKill;
		currentResult.CompletionTime = CurrentSession.TotalTime;

		UIGameplayController.Instance.ShowScreen (UiScreenId.PSM_MISSION_COMPLETED);
		PanelSuccessMission.Instance.SetMissionAndDisplayissionInformations (currentMission, currentResult);

		Debug.Log ("ABout to save score with missionId : " + currentResult.MissionUniqueId);
		MapManager.Instance.CurrentMission.SaveScore (currentResult);

		if (GoogleAnalyticsV3.instance != null) {
			GoogleAnalyticsV3.instance.LogEvent ("Mission", "Mission Success",  currentMission.MissionNumber.ToString(), (long)CurrentSession.TotalTime);
		}

		Analytics.CustomEvent("Mission Success", new Dictionary<string, object>
			{
				{ "MissionId", currentMission.MissionUniqueID },
				{ "Medal_Completed",  true},
				{ "Medal_NoKill",  completedNoKill}, 
				{ "CompletionTime",  CurrentSession.TotalTime},
				{ "Costume", PlayerControl.Instance.m_Costume.ItemRealId },
				{ "MissionNumber", currentMission.MissionNumber}
			});

	}
		
	public void GameOver(){
		GameOver (false);
	}

	public void GameOver(bool refusedContinue){

		if (GameIsOver) {
			return;
		}
			
		GameIsOver = true;
		TimeManager.Instance.DisableSlowMo ();

		EventManager.Instance.FireEvent(EventType.PAUSE_GAME);

		int previousHighScore = PlayerPrefs.GetInt ("HighScore", -1);

		ChallengesManager.Instance.SaveAllChallenges();

		if (!refusedContinue && !MapManager.Instance.MISSION_MODE) {

			SoundManager.Instance.Play (GameOverSound);

			//Chances d'avoir un continue gratuit avec la SUBTILITE :
			//L'utilisateur doit avoir fait au moins 250 points ou avoir battu la moitié de son highscore
			bool openForContinue = CurrentSession.Score >= 250 || CurrentSession.Score > (int)(previousHighScore * 0.5f);

			if (!IsContinuing && SEC_AdManager.Instance.AdAvailableContinue && openForContinue) {
				MapSection finalSection = MapManager.Instance.GetMapSectionForZ ((int)PlayerControl.CachedGridCase.z);
				// ON envoi l'evenement
				if (GoogleAnalyticsV3.instance != null) {
					GoogleAnalyticsV3.instance.LogEvent ("Endless", "Show Continue Screen",  finalSection.name, (long)CurrentSession.Score);
				}
				Analytics.CustomEvent("Show Continue Screen Endless", new Dictionary<string, object>
					{
						{ "SessionMoney", CurrentSession.Money },
						{ "SessionScore",  CurrentSession.Score},
						{ "Costume", PlayerControl.Instance.m_Costume.ItemRealId },
						{ "LastSection", finalSection.name}
					});

				UIGameplayController.Instance.ShowScreen (UiScreenId.CONTINUE);
				PanelContinue.Instance.StartCountDown ();
				Debug.LogError ("Showing continue");

				return;
			}

		}

		if (!GameConstants.InTutorial) {
			int endlessRunCount = PlayerPrefs.GetInt("EndlessRunCount", 0);
			PlayerPrefs.SetInt("EndlessRunCount", endlessRunCount + 1);

			HighScoreBannerGO.SetActive (false);
			NoHighScoreBannerGO.SetActive (false);

			if (previousHighScore < CurrentSession.Score) {
				PlayerPrefs.SetInt ("HighScore", CurrentSession.Score);
				HighScoreBannerGO.SetActive (true);
			} else {
				highScoreText.text = "BEST : " + previousHighScore.ToString();
				SoundManager.Instance.Play (HighScoreSound);
				NoHighScoreBannerGO.SetActive (true);
			}

			PlayerPrefs.SetInt("First_Game_Done", 1);
			UserCollection.Instance.Save();
			PlayerControl.Instance.enabled = false;
			GameIsOver = true;

			CurrentSession.EndSession();

			ScreenShotFrameGO.transform.localScale = Vector3.zero;

			UIGameplayController.Instance.ShowScreen (UiScreenId.GAMEOVER, displayFirstWidget);

			// Prepare for social score report.
			// Save session score as new record to report to leaderboard
			int scoreToReport = PlayerPrefs.GetInt ("ScoreToReport", 0);
			if (CurrentScore > scoreToReport) {
				PlayerPrefs.SetInt ("ScoreToReport", CurrentScore);
				scoreToReport = CurrentScore;
			}

			MapSection finalSection = MapManager.Instance.GetMapSectionForZ ((int)PlayerControl.CachedGridCase.z);

			if (GoogleAnalyticsV3.instance != null) {
				GoogleAnalyticsV3.instance.LogEvent ("Endless", "Game Over", finalSection.name, (long)CurrentSession.Score);
			}

			Analytics.CustomEvent("Game Over Endless", new Dictionary<string, object>
			{
				{ "SessionMoney", CurrentSession.Money },
				{ "SessionScore",  CurrentSession.Score},
				{ "UsedContinue",  IsContinuing},
				{ "RefusedContinue",  refusedContinue},
				{ "Costume", PlayerControl.Instance.m_Costume.ItemRealId },
				{ "LastSection", finalSection.name}
			});

			if (SocialManager.IsReady) {
				#if UNITY_ANDROID
				Social.ReportScore(scoreToReport, GameConstants.LeaderboardIdAndroid, OnScoreReported);
				#endif
			}
		} else {
			
			MapSection finalSection = MapManager.Instance.GetMapSectionForZ ((int)PlayerControl.CachedGridCase.z);

			if (GoogleAnalyticsV3.instance != null) {
				GoogleAnalyticsV3.instance.LogEvent ("Tutorial", "Game Over", finalSection.name, (long)CurrentSession.Score);
			}

			Analytics.CustomEvent("Game Over Tutorial", new Dictionary<string, object>
				{
					{ "LastSection", finalSection.name}
				});

			FXManager.Instance.HideFeedbackText ();
			UIGameplayController.Instance.ShowScreen (UiScreenId.TUTO_GAMEOVER);

		}

	}

	void OnScoreReported(bool success){
		if (!success) {
			Debug.Log ("Couldn't report score to leaderboard. Saving it for Later");
		} else {
			PlayerPrefs.SetInt ("ScoreToReport", 0);
		}
	}


	public void displayFirstWidget(){
		PanelGameOver.Instance.DisplayNextWidget ();
	}

	public void takeScreenShot(){

		//Un ptit screenshot avec son effet sonore + Burst du cadre photo + Sauvegarde de la donnée quelque part.

		if (ScreenshotManager.Instance != null){
			ScreenshotManager.Instance.TakeScreenshot (MapManager.Instance.GetMapSectionForZ ((int)PlayerControl.CachedGridCase.z).m_SectionType, CurrentScore);
		}

		SoundManager.Instance.Play (SoundManager.Instance.ScreenshotSound);
		ScreenShotFrameGO.transform.localScale = Vector3.zero;
		LeanTween.scale (ScreenShotFrameGO, new Vector3 (1.25f, 1.25f, 1.25f), 0.125f).setOnComplete (delegate(object w) {
			LeanTween.scale(ScreenShotFrameGO, Vector3.one, 0.125f);
		});
	}

	public void Continue(){

		if (IsContinuing) {
			Debug.LogError ("Can't continue twice in the same session!");
			return;
		}

		GameObject bombGO = (GameObject)Instantiate (Resources.Load("Bomb"), PlayerControl.Instance.transform.position, Quaternion.identity);
		LeanTween.scale (bombGO, new Vector3 (1.25f, 1.25f, 1.25f), 0.25f).setLoopOnce().setOnComplete (delegate(object t) {
			Debug.LogError("BOOM");
			bombGO.GetComponent<Bomb>().BlastRadius = 20;
			bombGO.GetComponent<Bomb>().Detonate();
		});
		// Camo
		GameObject camoGO = new GameObject ();
		PU_Camo camo = camoGO.AddComponent<PU_Camo> ();
		camo.Duration = GameConstants.PowerUpDuration;
		camo.TriggerPowerUp ();

		FXManager.Instance.PlayFeedbackText ("Second chance!");
		SoundManager.Instance.Play(ContinueSound);

		UserCollection.Instance.Save();
		PlayerControl.Instance.enabled = true;
		GameIsOver = false;

		CurrentSession.ResumeSession();

		FXManager.Instance.RemoveCage ();

		UIGameplayController.Instance.ShowPreviousScreen ();

		IsContinuing = true;

		EventManager.Instance.FireEvent(EventType.RESUME_GAME);
		MapSection finalSection = MapManager.Instance.GetMapSectionForZ ((int)PlayerControl.CachedGridCase.z);

		if (GoogleAnalyticsV3.instance != null)
		{
			GoogleAnalyticsV3.instance.LogEvent("Endless", "Continue", finalSection.name, (long)CurrentSession.Score);
		}

		Analytics.CustomEvent("Continue Endless", new Dictionary<string, object>
		{
			{ "SessionMoney", CurrentSession.Money },
			{ "SessionScore",  CurrentSession.Score},
			{ "Costume", PlayerControl.Instance.m_Costume.ItemRealId },
			{ "LastSection", finalSection.name}
		});

	}
}
