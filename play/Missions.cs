using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission mode and the tutorial: the mission prefabs and their packs (in the section collection and the map's
/// AllMissionsPack), the tutorial mission with its end zone, the mission-mode decor, the mission pack and mission
/// select screen, the success screen with the next-mission button, and the loading curtain.
/// </summary>
public static class Missions
{
	/// <summary>
	/// The mission the mission scene holds in MapManager.CurrentMission: played when no mission was chosen.
	/// </summary>
	public static Mission Tutorial;
	public static MissionPack AllMissions;

	public static void RegisterPrefabs()
	{
		Tutorial = MissionsContent.Tutorial();
		// Day, then night with Dangers' guard looking away at (0, 4) of the second section, then snow.
		Mission m1 = MissionsContent.Mission(1, 10f, 4, MissionsContent.Plain("Mission 1 A", SectionType.EASY, 5), MissionsContent.Plain("Mission 1 B", SectionType.EASY, 5));
		Mission m2 = MissionsContent.Mission(2, 10f, 7, MissionsContent.Plain("Mission 2 A", SectionType.MEDIUM, 3), Dangers.Dash);
		Mission m3 = MissionsContent.Mission(3, 10f, 4, MissionsContent.Plain("Mission 3 A", SectionType.HARD, 5));
		AllMissions = Pack("all", "ALL MISSIONS", 0, m1, m2, m3);
		World.Collection.MissionPacks.Add(Pack("pack_1", "THE GARDENS", 0, m1, m2));
		World.Collection.MissionPacks.Add(Pack("pack_2", "THE PEAKS", 3, m3));
	}

	static MissionPack Pack(string id, string name, int keysToUnlock, params Mission[] missions)
	{
		MissionPack pack = ScriptableObject.CreateInstance<MissionPack>();
		pack.name = name;
		pack.PackUniqueId = id;
		pack.PackName = name;
		pack.KeysToUnlock = keysToUnlock;
		pack.MissionsInPack.AddRange(missions);
		return pack;
	}

	public static void Build()
	{
		UIGameplayController ui = GameplayScene.UI;
		MapManager map = World.Map;
		map.AllMissionsPack = AllMissions;
		if (GameplayScene.MissionMode)
		{
			map.CurrentMission = Tutorial;
			map.MissionDecorTutoGO = Kit.Object("Decor Tuto", null);
			map.MissionDecorDayGO = Kit.Object("Decor Day", null);
			map.MissionDecorNightGO = Kit.Object("Decor Night", null);
			map.MissionDecorSnowGO = Kit.Object("Decor Snow", null);
		}

		// The loading curtain shown before a level loads.
		Panel loading = Kit.Screen<Panel>(ui, UiScreenId.LOADING, "Panel Loading");
		Kit.Text("Loading", loading.transform, "LOADING...");

		// Mission select: the packs (keys earned/total, or keys still needed) and the missions of the pack shown.
		PanelMissionSelect select = Kit.Screen<PanelMissionSelect>(ui, UiScreenId.MISSION_SELECT_MENU, "Panel Mission Select");
		select.m_KeysWidget = Keys("Mission Keys", select.transform);
		select.MissionCarousel = Carousel("Missions", select.transform);
		for (int i = 1; i <= AllMissions.MissionsInPack.Count; i++)
		{
			CI_Mission item = Kit.Add<CI_Mission>("Mission " + i, select.MissionCarousel.transform);
			item.MissionNumber = Kit.Text("Mission " + i + " Number", item.transform);
			item.MissionTimer = Kit.Text("Mission " + i + " Best", item.transform);
			item.CompletedMedal = Kit.Text("Mission " + i + " Completed", item.transform, "COMPLETED").gameObject;
			item.NoKillMedal = Kit.Text("Mission " + i + " No Kill", item.transform, "NO KILL").gameObject;
			item.PerfectTimeMedal = Kit.Text("Mission " + i + " Perfect Time", item.transform, "PERFECT TIME").gameObject;
			Kit.Button("Button_PlayMission" + i, item.transform, item.StartMissionNow);
			select.MissionCarousel.m_ElementsInCarousel.Add(item);
		}
		PanelMissionPackSelect packs = Kit.Add<PanelMissionPackSelect>("Mission Packs", select.transform);
		packs.m_KeysWidget = Keys("Pack Keys", packs.transform);
		packs.MapPacksCarousel = Carousel("Packs", packs.transform);
		List<MissionPack> missionPacks = World.Collection.MissionPacks;
		for (int i = 1; i <= missionPacks.Count; i++)
		{
			CI_MissionPack item = Kit.Add<CI_MissionPack>("Pack " + i, packs.MapPacksCarousel.transform);
			item.MissionPack = missionPacks[i - 1];
			item.Artwork = Kit.Add<Image>("Pack " + i + " Artwork", item.transform);
			item.m_UNLOCKED = Kit.Object("Pack " + i + " Unlocked", item.transform);
			item.PackName = Kit.Text("Pack " + i + " Name", item.m_UNLOCKED.transform);
			item.MedalCount = Kit.Text("Pack " + i + " Keys", item.m_UNLOCKED.transform);
			item.MissionCount = Kit.Text("Pack " + i + " Levels", item.m_UNLOCKED.transform);
			item.m_LOCKED = Kit.Object("Pack " + i + " Locked", item.transform);
			item.RemainingKeyCountToUnlockText = Kit.Text("Pack " + i + " Keys Needed", item.m_LOCKED.transform);
			Kit.Button("Button_Pack" + i, item.transform, item.Action);
			packs.MapPacksCarousel.m_ElementsInCarousel.Add(item);
			packs.PacksDisplayed.Add(item);
		}
		Kit.Button("Button_MissionSelectBack", select.transform, ui.ShowPreviousScreen);

		// The way in, on the main menu: the packs are refreshed, then every mission is listed.
		Button show = Kit.Button("Button_Missions", World.MainMenu.transform, packs.DisplayPackInformations);
		show.onClick.AddListener(show.gameObject.AddComponent<button_ShowMissionSelect>().Action);

		// Mission completed: the time against the best, the medals of this run, the next mission (or the packs, refreshed).
		PanelSuccessMission success = Kit.Screen<PanelSuccessMission>(ui, UiScreenId.PSM_MISSION_COMPLETED, "Panel Mission Success");
		Transform s = success.transform;
		success.NewHighScoreGO = Kit.Text("New Record", s, "NEW RECORD!").gameObject;
		success.OldRecord = Kit.Text("Old Record", s);
		success.SessionTime = Kit.Text("Session Time", s);
		success.OldCompletedMedal = Kit.Object("Old Completed", s);
		success.OldNoKillMedal = Kit.Object("Old No Kill", s);
		success.OldPerfectTimeMedal = Kit.Object("Old Perfect Time", s);
		success.CurrentSessionCompletedMedal = Kit.Text("Medal Completed", s, "COMPLETED").gameObject;
		success.CurrentSessionNoKillMedal = Kit.Text("Medal No Kill", s, "NO KILL").gameObject;
		success.CurrentSessionPerfectTimeMedal = Kit.Text("Medal Perfect Time", s, "PERFECT TIME").gameObject;
		success.SoundCompleted = Kit.Clip();
		success.SoundNoKill = Kit.Clip();
		success.SoundPerfectTime = Kit.Clip();
		success.MissingMedalSound = Kit.Clip();
		success.PerfectSound = Kit.Clip();
		success.WaitSound = Kit.Clip();
		success.NewRecord = Kit.Clip();
		Button next = Kit.Button("Button_NextMission", s, packs.DisplayPackInformations);
		next.onClick.AddListener(next.gameObject.AddComponent<Button_NextMission>().Action);
	}

	static KeysWidget Keys(string name, Transform parent)
	{
		KeysWidget keys = Kit.Add<KeysWidget>(name + " Widget", parent);
		keys.m_KeysCount = Kit.Text(name, keys.transform);
		return keys;
	}

	static Carousel Carousel(string name, Transform parent)
	{
		Carousel carousel = Kit.Add<Carousel>(name, parent);
		carousel.m_ScrollRect = carousel.gameObject.AddComponent<ScrollRect>();
		carousel.m_CarouselCenter = Kit.Object(name + " Centre", carousel.transform).transform;
		return carousel;
	}
}
