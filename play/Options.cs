using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings, language, rating, sharing, leaderboard, remote config, usage metrics and quit:
/// a settings area and a rate button on the main menu, the rate screen (15), the quit screen (16), the share button
/// on the game over screen, and the managers kept across loads (made once, at the first load).
/// </summary>
public static class Options
{
	// The language files as LanguageManager loads them: one string for each LocalizedText id.
	static string Language(string settings, string rate, string quit)
	{
		return "{\"LocalizedItems\":[{\"UniqueId\":\"settings\",\"Value\":\"" + settings + "\"},{\"UniqueId\":\"rate\",\"Value\":\"" + rate
			+ "\"},{\"UniqueId\":\"quit\",\"Value\":\"" + quit + "\"}]}";
	}

	public static void Build()
	{
		UIGameplayController ui = GameplayScene.UI;

		// Sign-in and usage metrics live across loads (DontDestroyOnLoad): made at the first gameplay load only.
		if (Object.FindObjectOfType<SocialManager>() == null)
		{
			Kit.Add<SocialManager>("Social Manager", null);
			Kit.Add<UserIntel>("User Intel", null);
		}
		Kit.Add<GoogleAnalyticsV3>("Google Analytics", null);
		// Nothing in the game fetches the remote config: the host does, at each gameplay load (ConfigManager keeps the last good one);
		// an exception is logged and the load goes on, as a script's would.
		try
		{
			ConfigManager.Instance.FetchConfigFile(c => Debug.Log("Remote config: " + (c == null ? "none" : c.SaveToJsonString())));
		}
		catch (System.Exception e)
		{
			Debug.LogException(e, "the remote config fetch");
		}

		LanguageManager language = Kit.Add<LanguageManager>("Language Manager", null);
		language.JSON_EN = Language("SETTINGS", "RATE THIS GAME", "QUIT THE GAME?");
		language.JSON_FR = Language("PARAMETRES", "NOTEZ LE JEU", "QUITTER LE JEU ?");
		language.JSON_ES = Language("AJUSTES", "VALORA EL JUEGO", "SALIR DEL JUEGO?");
		language.JSON_IT = Language("IMPOSTAZIONI", "VALUTA IL GIOCO", "USCIRE DAL GIOCO?");
		language.JSON_DE = Language("EINSTELLUNGEN", "BEWERTE DAS SPIEL", "SPIEL BEENDEN?");

		// Main menu: the settings area and the rate button; drifting clouds behind.
		Transform menu = World.MainMenu.transform;
		Transform settings = Kit.Object("Settings", menu).transform;
		language.LocalizableTexts.Add(Localized(Kit.Text("Settings Title", settings, "SETTINGS"), "settings"));
		Toggle<ToggleSoundEffects>("Toggle Sound Effects", settings).ConfirmationSound = Kit.Clip();
		Toggle<ToggleAmbiantSound>("Toggle Ambient Sound", settings);
		Toggle<ToggleNotification>("Toggle Notifications", settings);
		ToggleLanguage flag = Kit.Add<ToggleLanguage>("Toggle Language", settings);
		flag.FlagImage = flag.gameObject.AddComponent<Image>();
		foreach (string code in new[] { "EN", "FR", "ES", "IT", "DE" })
			flag.Flags.Add(new Sprite { name = "Flag " + code });
		flag.gameObject.AddComponent<Button>().onClick.AddListener(flag.Action);
		Kit.Button("Rate Game", menu, () => ui.ShowScreen(UiScreenId.PARCHMENT_AFTER_RATING_CONFIRMED));
		Kit.Add<TranslationScript>("Clouds", menu).MovementSpeed = new Vector3(0.5f, 0, 0);

		// Rate this game: five stars, never, later.
		PanelRateThisGame rate = Kit.Screen<PanelRateThisGame>(ui, UiScreenId.PARCHMENT_AFTER_RATING_CONFIRMED, "Rate Screen");
		language.LocalizableTexts.Add(Localized(Kit.Text("Rate Title", rate.transform, "RATE THIS GAME"), "rate"));
		for (int i = 1; i <= 5; i++)
		{
			int stars = i;
			Kit.Button("Star " + i, rate.transform, () => rate.Vote(stars));
		}
		Kit.Button("Never Ask Again", rate.transform, rate.NeverAskAgain);
		Kit.Button("Ask Me Later", rate.transform, rate.AskMeLater);

		// Quit screen (Escape opens it: DEBUG_KeyboardShortcuts).
		Panel quit = Kit.Screen<Panel>(ui, UiScreenId.QUIT, "Quit Screen");
		language.LocalizableTexts.Add(Localized(Kit.Text("Quit Title", quit.transform, "QUIT THE GAME?"), "quit"));
		Button exit = Kit.Button("Exit App", quit.transform, null);
		exit.onClick.AddListener(exit.gameObject.AddComponent<Button_ExitApp>().Action);
		Kit.Button("Stay", quit.transform, ui.ShowPreviousScreen);

		// Game over screen: share the end-of-run screenshot, from its frame (shown once the picture is taken).
		Kit.Add<ScreenshotManager>("Screenshot Manager", null);
		Kit.Add<ShareImage>("Share Image", null);
		Button share = Kit.Button("Share Screenshot", World.Game.ScreenShotFrameGO.transform, null);
		share.onClick.AddListener(share.gameObject.AddComponent<Button_ShareScreenshot>().Action);
	}

	static T Toggle<T>(string name, Transform parent) where T : ToggleButton
	{
		T toggle = Kit.Add<T>(name, parent);
		toggle.gameObject.AddComponent<Image>();
		toggle.gameObject.AddComponent<Button>().onClick.AddListener(toggle.OnClick);
		return toggle;
	}

	static LocalizedText Localized(Text text, string id)
	{
		LocalizedText localized = text.gameObject.AddComponent<LocalizedText>();
		localized.UniqueId = id;
		return localized;
	}
}
