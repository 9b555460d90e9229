using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The world of a gameplay scene: the managers, the EventSystem, the player, the camera, the map
/// with its section collection and plain sections, the theme, the in-game screen and the main menu.
/// Other parts add their sections with Section/Special and place objects with On, Orb and Chest.
/// </summary>
public static class World
{
	/// <summary>
	/// The section collection asset (a ScriptableObject: its spawn counters survive scene loads, as in Unity).
	/// </summary>
	public static MapSectionCollection Collection;

	/// <summary>
	/// The section the map opens with (MapManager.FirstSections): the player stands on its case (0, 3).
	/// </summary>
	public static MapSection StartSection;

	/// <summary>
	/// The Start Section of the scene being built (an instance of StartSection, first in MapManager.FirstSections).
	/// </summary>
	public static MapSection Start;

	public const int SectionLength = 10;
	public const string Plain = "GGGGGGGGG";

	// Objects of the scene being built (set by Build).
	public static GameManager Game;
	public static MapManager Map;
	public static PlayerControl Player;
	public static FXManager FX;
	public static Panel MainMenu;
	public static PanelInGame InGame;
	public static MoneyWidget Money;

	public static void RegisterPrefabs()
	{
		Collection = ScriptableObject.CreateInstance<MapSectionCollection>();
		Collection.name = "Map Section Collection";
		Collection.Sections = new System.Collections.Generic.List<MapSection>();

		// Blank blocks and decorations under the Resources paths the map loads.
		string[] grounds = { "Simple", "Night", "Snow", "Volcanic" };
		foreach (string g in grounds)
		{
			Blank("GROUND BLOCKS/Ground Block " + g + " 1x1x1");
			Blank("GROUND BLOCKS/Ground Block " + g + " 1x1x1 Dark");
		}
		Blank("GROUND BLOCKS/Water Block Simple 1x1x1").AddComponent<WaterCase>();
		Blank("GROUND BLOCKS/Ground Block 1x3x1").AddComponent<SpecialHeightBlock>().AdditionalHeight = 2 * GridElement.CaseScale.y;
		Blank("GROUND BLOCKS/Cascade Block Begin").AddComponent<Cascade>();
		Blank("GROUND BLOCKS/Cascade Block End").AddComponent<Cascade>();
		for (int i = 1; i <= 6; i++)
			foreach (string suffix in new[] { "", " Dark", " Snow" })
				Blank("UNDEGROUND/Undeground 1x1 " + i + suffix).AddComponent<UndegroundCliff>();
		for (int i = 1; i <= 7; i++)
			foreach (string suffix in new[] { "", " NIGHT", " SNOW", " MYSTIC" })
				Blank("BACKGROUNDS/Flying Mountain " + i + suffix);

		Pickable orb = Host.Asset(() => Pickup<Pickable>("Orb Score"));
		Host.RegisterPrefab("PICKABLES/Orb Score", orb.gameObject);

		string[] flat = Rows(Plain, SectionLength);
		string[] river = Rows("GGGGGWGGG", SectionLength);
		string[] riverStart = Concat(Rows(Plain, 5), Rows("GGGGGWGGG", 5));
		string[] riverEnd = Concat(Rows("GGGGGWGGG", 5), Rows(Plain, 5));
		StartSection = Special("Start Section", SectionType.EASY, s => { Orb(s, -2, 6); Chest(s, -2, 8); }, Concat(Rows(Plain, 3), new[] { "GGGGGGHGG" }, Rows(Plain, 6)));

		// Four river variants a difficulty, so the collection always finds a candidate (MapSectionCollection:240-277).
		foreach (SectionType d in new[] { SectionType.EASY, SectionType.MEDIUM, SectionType.HARD, SectionType.EXTREME })
		{
			string n = d.ToString();
			Section(n + " Plain", d, s => Orb(s, -2, 5), flat);
			Section(n + " River Start", d, s => Chest(s, -3, 7), riverStart).RiverCountOnEnd = 1;
			MapSection r = Section(n + " River", d, s => Orb(s, 0, 4), river);
			r.RiverCountOnStart = r.RiverCountOnEnd = 1;
			Section(n + " River End", d, null, riverEnd).RiverCountOnStart = 1;
		}
		Collection.TransitionEASYtoMEDIUM = Transition(SectionType.MEDIUM, 0, 1);
		Collection.TransitionMEDIUMtoHARD = Transition(SectionType.HARD, 1, 2);
		Collection.TransitionHARDtoEXTREME = Transition(SectionType.EXTREME, 2, 1);
		Collection.ShopEASY = Special("Shop EASY", SectionType.EASY, null, flat);
		Collection.ShopMEDIUM = Special("Shop MEDIUM", SectionType.MEDIUM, null, flat);
		Collection.ShopHARD = Special("Shop HARD", SectionType.HARD, null, flat);
		Collection.ShopEXTREME = Special("Shop EXTREME", SectionType.EXTREME, null, flat);
	}

	/// <summary>
	/// A section prefab the collection draws by difficulty ("SECTIONS/name", added to Collection.Sections).
	/// rows: one string a row of cases, from z 0 on, nine letters for x -4..4 (GroundType: G ground, X hole,
	/// W water, H tall block, B/E cascade begin/end). content adds the section's objects (World.On) before the bake.
	/// </summary>
	public static MapSection Section(string name, SectionType difficulty, Action<MapSection> content, params string[] rows)
	{
		MapSection s = Prefab("SECTIONS/", name, difficulty, content, rows);
		Collection.Sections.Add(s);
		return s;
	}

	/// <summary>
	/// A section prefab under "SECTIONS/SPECIAL SECTIONS/name" (transitions, shops): not drawn by difficulty.
	/// </summary>
	public static MapSection Special(string name, SectionType difficulty, Action<MapSection> content, params string[] rows)
	{
		return Prefab("SECTIONS/SPECIAL SECTIONS/", name, difficulty, content, rows);
	}

	/// <summary>
	/// Puts go on the case (x, z) of the section (x -4..4, z from 0; the ground top is y 0).
	/// </summary>
	public static GameObject On(MapSection s, GameObject go, int x, int z)
	{
		go.transform.SetParent(s.transform, false);
		go.transform.localPosition = new Vector3(x, 0, z) * GridElement.CaseScale.x;
		return go;
	}

	/// <summary>
	/// A score orb (the "PICKABLES/Orb Score" prefab) on a case, under the section's PICKABLES.
	/// </summary>
	public static Pickable Orb(MapSection s, int x, int z)
	{
		Pickable orb = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("PICKABLES/Orb Score"))).GetComponent<Pickable>();
		orb.name = "Orb Score";
		On(s, orb.gameObject, x, z).transform.SetParent(Pickables(s), true);
		return orb;
	}

	/// <summary>
	/// A chest on a case, under the section's PICKABLES (it stays with the game's chance, ChestApparitionPercentage).
	/// </summary>
	public static Pickable_Chest Chest(MapSection s, int x, int z)
	{
		Pickable_Chest chest = Pickup<Pickable_Chest>("Chest");
		chest.ScoreAddedOnPickup = 0;
		chest.TopLidGO = Kit.Object("Lid", chest.transform);
		chest.LensFlare = Kit.Add<LensFlare>("Flare", chest.transform);
		chest.OrbMeshGO = Kit.Object("Orbs", chest.transform);
		On(s, chest.gameObject, x, z).transform.SetParent(Pickables(s), true);
		return chest;
	}

	public static string[] Rows(string row, int count)
	{
		string[] rows = new string[count];
		for (int i = 0; i < count; i++)
			rows[i] = row;
		return rows;
	}

	static string[] Concat(params string[][] parts)
	{
		return parts.SelectMany(p => p).ToArray();
	}

	static GameObject Blank(string path)
	{
		GameObject go = Host.Asset(() => new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
		Host.RegisterPrefab(path, go);
		return go;
	}

	static T Pickup<T>(string name) where T : Pickable
	{
		T p = Kit.Add<T>(name, null);
		p.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		p.explosionScore = Kit.Add<ParticleSystem>("Explosion", p.transform);
		p.PickUpSound = Kit.Clip();
		p.ScoringSound = Kit.Clip();
		return p;
	}

	static Transform Pickables(MapSection s)
	{
		Transform t = s.transform.Find("PICKABLES");
		return t != null ? t : Kit.Object("PICKABLES", s.transform).transform;
	}

	static MapSection Transition(SectionType to, int themeStart, int themeEnd)
	{
		return Special("Transition to " + to, to, s => {
			ThemeTransition t = On(s, new GameObject("Theme Transition"), 0, 0).AddComponent<ThemeTransition>();
			t.ThemeStart = themeStart;
			t.ThemeEnd = themeEnd;
			if (to == SectionType.MEDIUM)
				Chest(s, -2, 5);
		}, Rows(Plain, SectionLength));
	}

	static MapSection Prefab(string path, string name, SectionType difficulty, Action<MapSection> content, string[] rows)
	{
		MapSection s = Host.Asset(() => {
			MapSection m = Kit.Add<MapSection>(name, null);
			m.m_SectionType = difficulty;
			m.m_SectionTheme = (MapThemes)(int)difficulty; // EASY NORMAL, MEDIUM NIGHT, HARD SNOW, EXTREME MYSTIC
			m.GROUND = Kit.Object("GROUND", m.transform).transform;
			m.m_GroundLayoutToBuild = new GroundLayout();
			m.m_GroundLayoutToBuild.rows = new GroundLayout.rowData[MapSection.AmplitudeX];
			for (int x = 0; x < MapSection.AmplitudeX; x++)
			{
				m.m_GroundLayoutToBuild.rows[x].cells = new GroundType[rows.Length];
				for (int z = 0; z < rows.Length; z++)
					m.m_GroundLayoutToBuild.rows[x].cells[z] = Cell(rows[z][x]);
			}
			if (content != null)
				content(m);
			// The editor's tool: builds the ground and bakes the height map, case types and movables.
			Editor(m.BuildGroundFromGroundLayout);
			return m;
		});
		Host.RegisterPrefab(path + name, s.gameObject);
		return s;
	}

	/// <summary>
	/// Bakes a section again (heights, case types, movables) after objects were added to it, e.g. to World.Start in a Build().
	/// </summary>
	public static void Bake(MapSection s)
	{
		Editor(s.InitializeHeightMapAndStaticMapAndActiveMovables);
	}

	/// <summary>
	/// Runs an editor tool of the game: its log is the editor's console, not the game's.
	/// </summary>
	static void Editor(Action tool)
	{
		TextWriter log = Console.Out;
		Console.SetOut(TextWriter.Null);
		try { tool(); }
		finally { Console.SetOut(log); }
	}

	static GroundType Cell(char c)
	{
		switch (c)
		{
		case 'X': return GroundType.X;
		case 'W': return GroundType.W;
		case 'H': return GroundType.H;
		case 'B': return GroundType.CB;
		case 'E': return GroundType.CE;
		default: return GroundType.G;
		}
	}

	/// <summary>
	/// The player's body, costume and the effects its moves play (the player and its clone alike).
	/// </summary>
	public static T Body<T>(T player) where T : PlayerControl
	{
		Transform t = player.transform;
		player.m_Body = Kit.Object("Body", t);
		player.m_Costume = Kit.Add<CharacterCostume>("Costume", player.m_Body.transform);
		player.m_Detected = Kit.Object("Detected", t);
		player.m_EnemyCostumeGO = Kit.Object("Enemy Costume", t);
		player.m_EnemyCostumeGO.SetActive(false);
		player.DashPreapareParticleSystem = Kit.Add<ParticleSystem>("Dash Prepare", t);
		player.DashReadyParticleSystem = Kit.Add<ParticleSystem>("Dash Ready", t);
		player.DashReadyEffects = Kit.Object("Dash Ready Effects", t);
		player.DashReadyEffects.SetActive(false);
		player.m_DashPrepareSource = player.gameObject.AddComponent<AudioSource>();
		player.GroundWalkingParticleSystem = Kit.Add<ParticleSystem>("Ground Steps", t);
		player.WaterWalkingParticleSystem = Kit.Add<ParticleSystem>("Water Steps", t);
		return player;
	}

	public static void Build()
	{
		Kit.Add<EventManager>("Event Manager", null);
		Kit.Add<EventSystem>("Event System", null);
		Kit.Add<DataManager>("Data Manager", null);

		Game = Kit.Add<GameManager>("Game Manager", null);
		Game.explosionScore = Kit.Add<ParticleSystem>("Score Explosion", Game.transform);
		Game.scoringSound = Kit.Clip();

		Map = Kit.Add<MapManager>("Map Manager", null);
		Map.MISSION_MODE = GameplayScene.MissionMode;
		Map.m_CollectionOfSections = Collection;
		Transform sections = Kit.Object("SECTIONS", Map.transform).transform;
		Start = UnityEngine.Object.Instantiate(StartSection);
		Start.name = StartSection.name;
		Start.transform.SetParent(sections, false);
		Map.FirstSections.Add(Start);

		ThemeManager theme = Kit.Add<ThemeManager>("Theme Manager", null);
		foreach (string t in new[] { "Day", "Night", "Snow" })
		{
			theme.m_Suns.Add(Kit.Add<Light>("Sun " + t, theme.transform));
			theme.m_BackgroundMaterials.Add(new Material());
			theme.m_ParticleSystems.Add(Kit.Add<ParticleSystem>("Particles " + t, theme.transform));
		}

		GameObject p = Kit.Object("Player", null);
		p.tag = "Player";
		p.transform.position = new Vector3(0, 0, 3) * GridElement.CaseScale.z;
		p.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		Player = Body(p.AddComponent<PlayerControl>());

		GameObject cam = Kit.Object("Main Camera", null);
		cam.tag = "MainCamera";
		cam.transform.position = p.transform.position + new Vector3(0, 90, -60);
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		Camera camera = cam.AddComponent<Camera>();
		FollowGameObject follow = cam.AddComponent<FollowGameObject>();
		follow.FollowX = true;
		follow.FollowZ = true;
		follow.FollowXBoundaries = new Vector2(-18, 18);

		TimeManager time = Kit.Add<TimeManager>("Time Manager", null);
		time.m_AccelerateSoundEffect = Kit.Clip();
		time.m_SlowMoSoundEffects.Add(Kit.Clip());

		FX = Kit.Add<FXManager>("FX Manager", null);
		FX.GameCamera = camera;
		Placeholders(FX);
		FX.cage.SetActive(false);
		FX.alarmPanel.AddComponent<RectTransform>();

		SoundManager sound = Kit.Add<AudioSource>("Sound Manager", null).gameObject.AddComponent<SoundManager>();
		sound.MissionStartSounds.Add(Kit.Clip(2f));
		Placeholders(sound);
		Kit.Add<AudioSource>("Ambiant Sound", null).gameObject.AddComponent<AmbiantSound>();
		AudioSource music = Kit.Add<AudioSource>("Background Music", null);
		music.clip = Kit.Clip(60f);
		music.gameObject.AddComponent<BackgroundMusicManager>().Intro = Kit.Clip(4f);

		// The screens: the menu the player leaves to begin a run, and the in-game HUD.
		UIGameplayController ui = GameplayScene.UI;
		ui.TransitionSoundFX.Add(Kit.Clip());
		MainMenu = Kit.Screen<Panel>(ui, UiScreenId.MAIN_MENU, "Main Menu");
		MainMenu.ShowMoneyWidget = true;
		Kit.Button("Play", MainMenu.transform, Game.StartSession);
		InGame = Kit.Screen<PanelInGame>(ui, UiScreenId.IN_GAME, "In Game");
		InGame.ShowMoneyWidget = true;
		ScoreWidget score = Kit.Add<ScoreWidget>("Score Widget", InGame.transform);
		score.gameObject.AddComponent<RectTransform>();
		score.m_ScoreCount = Kit.Text("Score", score.transform, "0");
		ChallengeDisplayer challenge = Kit.Add<ChallengeDisplayer>("In Game Challenge", InGame.transform);
		challenge.ChestGO = Kit.Object("Challenge Chest", challenge.transform);
		challenge.FillSound = Kit.Clip();
		challenge.m_Description = Kit.Text("Challenge Description", challenge.transform);
		challenge.m_Reward = Kit.Text("Challenge Reward", challenge.transform);
		challenge.m_TimeLeft = Kit.Text("Challenge Time Left", challenge.transform);
		challenge.m_ProgressBar = Kit.Object("Challenge Progress", challenge.transform).transform;
		InGame.m_ChallengeDisplayer = challenge;
		InGame.WidgetSlideInSound = Kit.Clip();
		InGame.WidgetSlideOutSound = Kit.Clip();
		Kit.Text("Orb Reward", InGame.transform).gameObject.AddComponent<OrbRewardWidget>();
		// The money count sits over the screens (UI root), shown by the panels that ask for it.
		Money = Kit.Add<MoneyWidget>("Money Widget", ui.transform);
		Money.gameObject.AddComponent<RectTransform>();
		Money.mainWidget = true;
		Money.m_MoneyCount = Kit.Text("Money", Money.transform, "0");
	}

	/// <summary>
	/// Blank objects for the effect references of c (objects, particles, texts, images, sources, animations).
	/// </summary>
	static void Placeholders(Component c)
	{
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
		{
			if (f.GetValue(c) != null)
				continue;
			if (f.FieldType == typeof(GameObject))
				f.SetValue(c, Kit.Object(f.Name, c.transform));
			else if (f.FieldType == typeof(ParticleSystem[]))
				f.SetValue(c, new[] { 0, 1, 2, 3 }.Select(i => Kit.Add<ParticleSystem>(f.Name + " " + i, c.transform)).ToArray());
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(c, Kit.Object(f.Name, c.transform).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, Kit.Clip());
		}
	}
}
