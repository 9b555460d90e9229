/*
 * Builds the level as a chain of MapSection objects laid end to end along z, and answers grid
 * queries by global z. Each query finds the covering section from the running sum of section
 * lengths, then subtracts that section's GlobalMapOffset to get a section-local z. Awake registers
 * the sections already in the scene, and Start then calls InitMap. In mission mode, InitMap
 * appends a mission's sections and sets theme and decor. Otherwise it spawns sections from a
 * collection and keeps appending them while the player nears the end. Every added section's moving
 * objects join one shared list that backs the occupant lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class MapManager : MonoBehaviour {

	/// <summary>
	/// Static singleton assigned in Awake; GetMovablesOnTrajectory and other callers reach the map
	/// through it.
	/// </summary>
	public static MapManager Instance;

	public Mission CurrentMission;

	/// <summary>
	/// Selects which branch InitMap takes and which theme Start shows.
	/// </summary>
	public bool MISSION_MODE = false;
	public MovableObject DEBUG_ControlThisInsteadOfPlayer;

	/// <summary>
	/// Spawn margin in cases: SpawnSectionIfNeeded adds a section once the player is within three
	/// times this (90 at the default 30) of the map end.
	/// </summary>
	public static int MAXIMUM_DEPTH_OF_FIELD_CASES = 30;

	// Current map params
	private Transform SECTIONS;
	private Transform BACKGROUND;

	/// <summary>
	/// Sections present in the scene, registered by Awake in list order before any mission or
	/// spawned section, so the first one gets offset 0.
	/// </summary>
	public List<MapSection> FirstSections = new List<MapSection>();
	/// <summary>
	/// Kept parallel to MapSectionLengths: entry i of each describes the same section, and
	/// GetMapSectionForZ relies on both being appended together by AddSectionToMap.
	/// </summary>
	public List<MapSection> EntireMap = new List<MapSection>();
	public List<int> MapSectionLengths = new List<int>();

	public GameObject MissionDecorTutoGO;

	public GameObject MissionDecorDayGO;
	public GameObject MissionDecorNightGO;
	public GameObject MissionDecorSnowGO;

	MapThemes missionTheme;

	public MapSectionCollection m_CollectionOfSections;

	/// <summary>
	/// Recomputed on every read; it is the global z where the next section will start, e.g. lengths
	/// 20 and 30 give 50.
	/// </summary>
	public int CurrentMapLength { get {
			int currentLength = 0;
			for (int i = 0; i < MapSectionLengths.Count; i++) {
				currentLength += MapSectionLengths[i];
			}
			return currentLength;
		} }

	public int FreeFallHeight = 270;
	void Awake() {

		// Only the first instance becomes the singleton.
		if(Instance == null) {
			Instance = this;
		} else {
			Destroy(this);
		}
		if(AllMissionsPack == null) {
			Debug.LogError("ERROR : All Mission Pack not set!!!");
		}
		if(m_CollectionOfSections == null) {
			Debug.LogError("ERROR : Map Section Collection not set !!!");
		}

		// Lists are emptied before registering FirstSections so offsets start from 0 even if
		// serialized entries were present.
		EntireMap.Clear();
		MapSectionLengths.Clear();
		CurrentActiveMovingObjects.Clear();

		for (int i = 0; i < FirstSections.Count; i++) {
			AddSectionToMap(FirstSections[i]);
		}
	}

	// The list of all AI thats are currently active
	public List<Interactable> CurrentActiveMovingObjects = new List<Interactable>();
	public MissionPack AllMissionsPack;

	/// <summary>
	/// Float coordinates are truncated toward zero by the int casts, so 3.9 reads case 3.
	/// </summary>
	public float GetCaseHeight(Vector3 t) {
		return GetCaseHeight((int)t.x, (int)t.y, (int)t.z);
	}

	public float GetCaseHeight(int x, int y, int z) {
		MapSection section = GetMapSectionForZ(z);
		
		if(section != null) {
			// Example with lengths 20 and 30: z=25 falls in the second section, which is queried
			// at local z 5.
			return section.GetCaseHeight(x,y,z-section.GlobalMapOffset);
		}
		
		// Height reported when no section covers z, e.g. z at or beyond CurrentMapLength.
		return 500;
	}

	public CaseType GetCaseType(Vector3 t) {
		return GetCaseType((int)t.x, (int)t.y, (int)t.z);
	}

	public CaseType GetCaseType(int x, int y, int z) {
		MapSection section = GetMapSectionForZ(z);
		
		if(section != null) {
			return section.GetCaseType(x,y,z-section.GlobalMapOffset);
		}

		// Cases past the end of the map read as obstacles.
		return CaseType.OBSTACLE;
	}

	/// <summary>
	/// Scans one case at a time from start toward end along x if the x difference is nonzero,
	/// otherwise along z; start is included and end excluded, e.g. x from 2 to 5 checks 2, 3 and 4.
	/// The differences are truncated to ints, and each case adds at most its first occupant.
	/// </summary>
	public List<Interactable> GetMovablesOnTrajectory(Vector3 start, Vector3 end) {

		List<Interactable> movables = new List<Interactable>();

		Vector3 pos = start;

		int diffX = (int)(end - start).x;
		int diffZ = (int)(end - start).z;

		if(diffX != 0) {
			// The step is +1 or -1, the sign of diffX.
			for (int i = 0; i != diffX; i += diffX / Mathf.Abs(diffX)) {
				Vector3 posTemp = pos + new Vector3(i,0,0);
				Interactable movable = MapManager.Instance.GetMovableOnCase(posTemp);
				if(movable != null) {
					movables.Add(movable);
				}
			}
		} else if(diffZ != 0) {
			for (int i = 0; i != diffZ; i += diffZ / Mathf.Abs(diffZ)) {
				Vector3 posTemp = pos + new Vector3(0,0,i);
				Interactable movable = MapManager.Instance.GetMovableOnCase(posTemp);
				if(movable != null) {
					movables.Add(movable);
				}
			}
		}

		return movables;
	}
	public Interactable GetMovableOnCase(Vector3 t) {
		return GetMovableOnCase((int)t.x, (int)t.y, (int)t.z, false);
	}
	public Interactable GetMovableOnCase(Vector3 t, bool includePlayer) {
		return GetMovableOnCase((int)t.x, (int)t.y, (int)t.z, includePlayer);
	}
	public Interactable GetMovableOnCase(int x, int y, int z) {
		return GetMovableOnCase(x, y, z, false);
	}
	public Interactable GetMovableOnCase(int x, int y, int z, bool includePlayer) {

		// Matching uses x and z only; the player is tested before the AI list, so it wins when it
		// shares a case with one.
		if(includePlayer && PlayerControl.CachedGridCase.x == x && PlayerControl.CachedGridCase.z == z) {
			return PlayerControl.Instance;
		}

		foreach(Interactable mov in CurrentActiveMovingObjects) {
			// Null entries, such as destroyed objects, are skipped.
			if(mov != null && mov.CurrentGridCase.x == x && mov.CurrentGridCase.z == z) {
				return mov;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first section whose cumulative end exceeds z; with lengths 20 and 30, z=19 gives
	/// section 0, z=20 gives section 1, and z=50 gives null.
	/// </summary>
	public MapSection GetMapSectionForZ(int z) {

		int mapLength = 0;

		for (int i = 0; i < MapSectionLengths.Count; i++) {
			mapLength += MapSectionLengths[i];
			if(z < mapLength) {
				return EntireMap[i];
			}
		}

		return null;
	}

	public int AddSectionToMap(MapSection section) {
		// The section's offset is the map length before it is added, so sections must be added in
		// their spatial order.
		int currMapLength = CurrentMapLength;
		section.GlobalMapOffset = currMapLength;

		EntireMap.Add(section);

		MapSectionLengths.Add(section.SectionLength);

		// Add MovingObjects
		CurrentActiveMovingObjects.AddRange(section.ActiveMovingObjects);

		// Returns the new total length, e.g. 50 existing plus a 30-case section gives offset 50
		// and returns 80.
		return currMapLength + section.SectionLength;
	}
	
	// Use this for initialization
	public void InitMap () {
		// Check if we need to spawn the map or the mission
		if(MISSION_MODE) {

			// All decor is hidden first so that at most one is enabled after the theme switch
			// below.
			MissionDecorTutoGO.SetActive(false);
			MissionDecorDayGO.SetActive(false);
			MissionDecorNightGO.SetActive(false);
			MissionDecorSnowGO.SetActive(false);

			AudioClip startSound = SoundManager.Instance.MissionStartSound;
			BackgroundMusicManager.Instance.SkipIntro();
			// Music fades in over the length of the mission start sound.
			BackgroundMusicManager.Instance.FadeInVolume(startSound.length);

			// With no mission queued this is the tutorial path, and CurrentMission keeps the value
			// set in the scene.
			if(GameConstants.MissionToLaunch != null) {
				CurrentMission = GameConstants.MissionToLaunch;
							FXManager.Instance.PlayFeedbackText("MISSION " + CurrentMission.MissionNumber ,startSound);

				if (GoogleAnalyticsV3.instance != null) {
					GoogleAnalyticsV3.instance.LogEvent ("Menu", "Start Mission", "MISSION " + CurrentMission.MissionNumber, 1);
				}

				Analytics.CustomEvent("Start mission", new Dictionary<string, object>
				                      {
					{ "MissionId", CurrentMission.MissionUniqueID },
					{ "MissionNumber", CurrentMission.MissionNumber }
				});

			} else {

				// An active tutorial decor makes every case of the theme switch below skip its
				// decor.
				MissionDecorTutoGO.SetActive(true);

				FXManager.Instance.PlayFeedbackText("HOW TO PLAY" ,startSound);
			}
			m_CollectionOfSections.InitSpawnPattern();

			// The mission copy is placed at the current map end in world units (length times
			// CaseScale.z), so its sections follow FirstSections.
			GameObject missionGO = (GameObject)Instantiate(CurrentMission.gameObject, new Vector3(0,0, CurrentMapLength*GridElement.CaseScale.z), Quaternion.identity);
			Mission mission = missionGO.GetComponent<Mission>();
			missionGO.transform.parent = transform;

			for (int i = 0; i < mission.SectionsInMission.Count; i++) {
				AddSectionToMap(mission.SectionsInMission[i]);
			}

			// The theme comes from the first mission section, so a mission needs at least one
			// section; FirstSections take that theme and rebuild their ground to match.
			missionTheme = mission.SectionsInMission[0].m_SectionTheme;
			foreach (MapSection section in FirstSections) {
				section.m_SectionTheme = missionTheme;
				section.BuildGroundFromGroundLayout();
			}

			// MYSTIC reuses the night decor, and unlisted themes use the day decor.
			switch(missionTheme) {
			case MapThemes.NORMAL:
				if(!MissionDecorTutoGO.activeSelf) MissionDecorDayGO.SetActive(true);
				break;
			case MapThemes.NIGHT:
				if(!MissionDecorTutoGO.activeSelf) MissionDecorNightGO.SetActive(true);
				break;
			case MapThemes.SNOW:
				if(!MissionDecorTutoGO.activeSelf) MissionDecorSnowGO.SetActive(true);
				break;
			case MapThemes.MYSTIC:
				if(!MissionDecorTutoGO.activeSelf) MissionDecorNightGO.SetActive(true);
				break;
			default:
				if(!MissionDecorTutoGO.activeSelf) MissionDecorDayGO.SetActive(true);
				break;
			}
		} else {
			if(m_CollectionOfSections == null) {
				Debug.LogError("COLLECTION OF SECTION IS NOT SET!!");
				return;
			}
			m_CollectionOfSections.InitSpawnPattern();

			// Five sections are spawned up front; after 3 s, SpawnSectionIfNeeded runs every 0.1 s
			// and adds at most one section per call.
			for (int i = 0; i < 5; i++) {
				SpawnNewSection();
			}
			
			InvokeRepeating("SpawnSectionIfNeeded", 3, 0.1f);
		}

	}

	void Start () {
	
		// InitMap runs here rather than in Awake, after Awake has registered FirstSections.
		InitMap();

		if(MISSION_MODE) {
			ThemeManager.Instance.ShowThemeInstantly(missionTheme);
		} else {
			ThemeManager.Instance.ShowThemeInstantly(MapThemes.NORMAL);
		}

	}

	public void SpawnMultipleSections() {
		// Spawns the easy and medium counts plus five extra sections.
		int numSections = GameConstants.SectionCountEASY + GameConstants.SectionCountMEDIUM + 5;
			
		for (int i = 0; i < numSections; i++) {
			SpawnNewSection();
		}
	}

	public void SpawnSectionIfNeeded() {
		// Example: map length 200 and margin 90 trigger a spawn once the player's z exceeds 110.
		if(PlayerControl.CachedGridCase.z > CurrentMapLength - MAXIMUM_DEPTH_OF_FIELD_CASES* 3) {
			SpawnNewSection();
		}
	}

	public void FreeCase(Vector3 t) {
		FreeCase((int)t.x, (int)t.y, (int)t.z);
	}

	public void FreeCase(int x, int y, int z) {
		// A z outside every section leaves the map untouched.
		MapSection section = GetMapSectionForZ(z);
		
		if(section != null) {
			section.FreeCase(x,y,z-section.GlobalMapOffset);
		}
	}

	public Mission GetNextMission(Mission m) {
		if(m == null) {
			return null;
		}
		if(AllMissionsPack == null) {
			Debug.LogError("ERROR : All Mission Pack not set!!!");
		}
		// The loop stops before the last entry, so i+1 stays in range; the last mission or an
		// unknown ID yields null.
		for (int i = 0; i < AllMissionsPack.MissionsInPack.Count-1; i++) {
			if(m.MissionUniqueID.Equals(AllMissionsPack.MissionsInPack[i].MissionUniqueID)) {
				return AllMissionsPack.MissionsInPack[i+1];
			}
		}

		return null;
	}

	// This is the simple Spawn mode
	public void SpawnNewSection() {

			if(m_CollectionOfSections == null) {
				Debug.LogError("COLLECTION OF SECTION IS NOT SET!!");
				return;
			}

			Vector3 position;
			string requiredResourceName;
			// With an empty map the world position is zero, which equals CurrentMapLength times
			// the scale at length 0.
			if (EntireMap.Count == 0) {
				requiredResourceName = m_CollectionOfSections.GetCompatibleSectionName();
				position = Vector3.zero;
			} else {
				requiredResourceName = m_CollectionOfSections.GetCompatibleSectionName();
				
				position = new Vector3(0, 0, CurrentMapLength*GridElement.CaseScale.z);
			}

			// A missing resource returns before anything is instantiated or added to the map.
			if(Resources.Load(requiredResourceName) == null) {
				return;
			}

			GameObject newSectionGO = (GameObject)Instantiate(Resources.Load(requiredResourceName), position, Quaternion.identity);
			MapSection newSection = newSectionGO.GetComponent<MapSection>();

			// Parents the section under the direct child named SECTIONS.
			newSectionGO.transform.parent = transform.Find("SECTIONS");

			// Draw a background Case
				if(Random.Range(0,100) < 50) {
				// Reached on about half the calls (an integer from 0 to 99 below 50); the
				// decoration goes left of the track, with x from -75 to -56 and z within 20 of the
				// section start.
				requiredResourceName = m_CollectionOfSections.GetBackgroundDecorationName();
				position.x = Random.Range(-75,-55);
				position.y = Random.Range(-30f,40f);
				position.z = position.z + Random.Range(-20f,20f);

				float radomScale = Random.Range(0.5f,2f);

				GameObject bgGO = (GameObject)Instantiate(Resources.Load(requiredResourceName), position, Quaternion.identity);
				
				bgGO.transform.localScale = new Vector3(radomScale, radomScale, radomScale);
				
				// Decorations are parented to their section.
				bgGO.transform.parent = newSectionGO.transform;
				}
				
				// 40% chance for Background From RIGHT
				if(Random.Range(0,100) < 40) {
				requiredResourceName = m_CollectionOfSections.GetBackgroundDecorationName();
				// Right-side decoration on 40% of calls; its z offset adds to any left-side offset
				// already applied to position.z.
				position.x = Random.Range(55,75);
				position.y = Random.Range(-30f,-50f);
				position.z = position.z + Random.Range(-20f,20f);
				float radomScale = Random.Range(1f,2f);
				
				GameObject bgGO = (GameObject)Instantiate(Resources.Load(requiredResourceName), position, Quaternion.identity);
				
				bgGO.transform.localScale = new Vector3(radomScale, radomScale, radomScale);
				
				bgGO.transform.parent = newSectionGO.transform;
			}

			// Registered last, so its GlobalMapOffset equals the z used for position above.
			AddSectionToMap(newSection);
	}

	public void BuildGroundForAllSections() {
		// Replace All Ground With the GroundLayout
		MapSection[] allSections = GetComponentsInChildren<MapSection>();
		foreach (MapSection ms in allSections) {
			ms.BuildGroundFromGroundLayout();
		}
	}
}
