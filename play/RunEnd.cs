using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The end of a run and the pause: the game-over, continue, pause and tutorial-failed screens, the HUD's pause
/// button and the reward button of its challenge widget, the game manager's banners, and the challenges and ads managers.
/// </summary>
public static class RunEnd
{
	public static void Build()
	{
		UIGameplayController ui = GameplayScene.UI;
		GameManager game = World.Game;
		Kit.Add<ChallengesManager>("Challenges Manager", null);
		Kit.Add<SEC_AdManager>("Ad Manager", null);

		// In the run: the pause button, and the reward button on the chest of the challenge widget.
		Button pauseButton = Wired<Button_PauseInGame>("Button_Pause", World.InGame.transform, c => c.Action).GetComponent<Button>();
		Kit.Button("Button_RunReward", World.InGame.m_ChallengeDisplayer.ChestGO.transform, World.InGame.TryOpenReward);

		// Continue: a countdown, an ad for a second chance, or no thanks.
		PanelContinue cont = Kit.Screen<PanelContinue>(ui, UiScreenId.CONTINUE, "Panel Continue");
		cont.CountdownText = Kit.Text("Countdown", cont.transform);
		cont.NormalTickSound = Kit.Clip();
		cont.UrgentTickSound = Kit.Clip();
		Kit.Button("Button_WatchAdForRetry", cont.transform, cont.TryContinue);
		Kit.Button("Button_NoThanks", cont.transform, cont.CancelContinue);

		// Game over: the banners, the three challenge widgets, the screenshot frame, another run.
		PanelGameOver over = Kit.Screen<PanelGameOver>(ui, UiScreenId.GAMEOVER, "Panel Game Over");
		game.HighScoreBannerGO = Kit.Text("New Best", over.transform, "NEW BEST!").gameObject;
		game.NoHighScoreBannerGO = Kit.Object("Best Banner", over.transform);
		game.highScoreText = Kit.Text("Best", game.NoHighScoreBannerGO.transform);
		game.ScreenShotFrameGO = Kit.Object("Screenshot Frame", over.transform);
		game.GameOverSound = Kit.Clip();
		game.ContinueSound = Kit.Clip();
		game.HighScoreSound = Kit.Clip();
		over.m_ChallengeDisplayer1 = Widget(over.transform, 1);
		over.m_ChallengeDisplayer2 = Widget(over.transform, 2);
		over.m_ChallengeDisplayer3 = Widget(over.transform, 3);
		over.Button_Leaderboard = Wired<Button_ShowLeaderboard>("Button_Leaderboard", over.transform, c => c.Action);
		over.Button_Menu = Wired<Button_StartEndless>("Button_Menu", over.transform, c => c.Action);
		Wired<DEBUG_ButtonRetry>("Button_Retry", over.transform, c => c.Action);

		// Pause: the three challenges, their progress shown by the pause button, and the way back.
		PanelPauseMenu pause = Kit.Screen<PanelPauseMenu>(ui, UiScreenId.PAUSE, "Panel Pause");
		for (int i = 1; i <= 3; i++)
			pause.ChallengeDisplayers.Add(Displayer("Pause Challenge " + i, pause.transform, i));
		pauseButton.onClick.AddListener(pause.UpdateChallengeDisplayers);
		Kit.Button("Button_Resume", pause.transform, game.Resume);

		// Caught in the tutorial: try again.
		Panel tuto = Kit.Screen<Panel>(ui, UiScreenId.TUTO_GAMEOVER, "Panel Tuto Game Over");
		Kit.Text("Tuto Caught", tuto.transform, "CAUGHT!");
		Wired<DEBUG_ButtonRetry>("Button_TryAgain", tuto.transform, c => c.Action);
	}

	/// <summary>
	/// A button whose component of type T holds the method its click calls.
	/// </summary>
	static GameObject Wired<T>(string name, Transform parent, System.Func<T, UnityAction> action) where T : Component
	{
		Button b = Kit.Button(name, parent, null);
		b.onClick.AddListener(action(b.gameObject.AddComponent<T>()));
		return b.gameObject;
	}

	/// <summary>
	/// A game-over widget: the displayer slid in and out, with the reward button on its chest.
	/// </summary>
	static MobileChallengeDisplayer Widget(Transform parent, int index)
	{
		MobileChallengeDisplayer widget = Kit.Add<MobileChallengeDisplayer>("Game Over Widget " + index, parent);
		widget.WidgetSlideInSound = Kit.Clip();
		widget.WidgetSlideOutSound = Kit.Clip();
		widget.m_ChallengeDisplayer = Displayer("Game Over Challenge " + index, widget.transform, index);
		widget.m_ChallengeDisplayer.ChestGO = Kit.Object("Game Over Chest " + index, widget.m_ChallengeDisplayer.transform);
		Kit.Button("Button_Reward" + index, widget.m_ChallengeDisplayer.ChestGO.transform, widget.TryOpenReward);
		return widget;
	}

	static ChallengeDisplayer Displayer(string name, Transform parent, int index)
	{
		ChallengeDisplayer d = Kit.Add<ChallengeDisplayer>(name, parent);
		d.RunningChallengeIndex = index;
		d.FillSound = Kit.Clip();
		d.m_Description = Kit.Text(name, d.transform);
		d.m_Reward = Kit.Text(name + " Reward", d.transform);
		d.m_TimeLeft = Kit.Text(name + " Time Left", d.transform);
		d.m_ProgressBar = Kit.Object(name + " Progress", d.transform).transform;
		return d;
	}
}
