/*
 * Stores the pool of section prefabs plus the transition and shop sections, and hands out the
 * Resources path of the next section to spawn. InitSpawnPattern resets the counters and sorts
 * Sections by difficulty, so it has to run before GetCompatibleSectionName, which is then called
 * once per section. The count of sections spawned so far sets the difficulty, inserts a transition
 * at each difficulty boundary and picks the background theme. lastSpawned carries river counts, so
 * each new section starts with the rivers the previous one ended with.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MapSectionCollectionItem
{
	public SectionType Difficulty;

	public int RiverCountOnStart;
	public int RiverCountOnEnd;

	public string SectionName = "UNDEFINED";
}

[CreateAssetMenu]
public class MapSectionCollection : ScriptableObject
{
    private const string SectionPath = "SECTIONS/";
	private const string SpecialSectionPath = "SECTIONS/SPECIAL SECTIONS/";
	private const string BackgroundDecorationPath = "BACKGROUNDS/";

	/// <summary>
	/// Percent chances, compared against a 0-99 roll, that a river starts after a river-free
	/// section or continues after a river.
	/// </summary>
	public static float StartRiverPercentage = 10f;
	public static float ContinueRiverPercentage = 25f;


	public MapSection TransitionEASYtoMEDIUM;
    public MapSection TransitionMEDIUMtoHARD;
	public MapSection TransitionHARDtoEXTREME; 

	public MapSection ShopEASY;
	public MapSection ShopMEDIUM;
	public MapSection ShopHARD;
	public MapSection ShopEXTREME; 

	/// <summary>
	/// GetBackgroundDecorationName picks one of these and appends a theme suffix for every
	/// difficulty after EASY.
	/// </summary>
	public static string[] BackgroundDecorationNames = new string[]{ 	 "Flying Mountain 1", 
																		 "Flying Mountain 2",
																		 "Flying Mountain 3",
																		 "Flying Mountain 4",
																		 "Flying Mountain 5",
																		 "Flying Mountain 6",
																		 "Flying Mountain 7"
	};

	public List<MissionPack> MissionPacks = new List<MissionPack> ();

	/// <summary>
	/// Sums keys earned across every mission pack; 0 when there are none.
	/// </summary>
	public int GetTotalKeys()
	{
		int n = 0;
		foreach( MissionPack mp in MissionPacks )
		{
			n += mp.GetTotalKeysEarned ();
		}
		return n;
	}

	/// <summary>
	/// The theme follows the current difficulty; a MEDIUM stage could yield "BACKGROUNDS/Flying
	/// Mountain 3 NIGHT", while EASY keeps the bare name.
	/// </summary>
	public string GetBackgroundDecorationName()
	{
		SectionType difficulty = GetDifficultyForSection(spawnedSections);

		string res = BackgroundDecorationNames [Random.Range (0, BackgroundDecorationNames.Length)];

		switch (difficulty) {
		case SectionType.EASY :
			
			break;

		case SectionType.MEDIUM :
			res = res + " NIGHT";
			break;
		case SectionType.HARD :
			res = res + " SNOW";
			break;
		case SectionType.EXTREME :
			res = res + " MYSTIC";
			break;
		default :
			
			break;
		}
			
		return BackgroundDecorationPath + res;
	}

    public List<MapSection> Sections;






    /// <summary>
    /// Index of the next section; regular and transition picks advance it, but shops do not.
    /// </summary>
    private int spawnedSections;

    private MapSection lastSpawned;

    /// <summary>
    /// spawnedSections at the last shop; another shop needs more than 5 sections in between.
    /// </summary>
    private int lastShopSection;

    private List<MapSection> EASY = new List<MapSection>();
    private List<MapSection> MEDIUM = new List<MapSection>();
    private List<MapSection> HARD = new List<MapSection>();
    private List<MapSection> EXTREME = new List<MapSection>();

    /// <summary>
    /// Resets the counters and buckets sections by difficulty; null entries are skipped.
    /// </summary>
    public void InitSpawnPattern()
    {
        spawnedSections = 0;
        lastSpawned = null;
        lastShopSection = 0;
        EASY.Clear();
        MEDIUM.Clear();
        HARD.Clear();
        EXTREME.Clear();

        foreach (MapSection m in Sections)
        {
            if (m == null)
            {
                continue;
            }

            switch (m.m_SectionType)
            {
                case SectionType.EASY:
                    EASY.Add(m);
                    break;

                case SectionType.MEDIUM:
                    MEDIUM.Add(m);
                    break;

                case SectionType.HARD:
                    HARD.Add(m);
                    break;

                case SectionType.EXTREME:
                    EXTREME.Add(m);
                    break;

                default:
                    break;
            }
        }
    }

    public string GetCompatibleSectionName()
    {
        // Reseeds Unity's shared Random state on each call with the clock plus the counter, which
        // also affects every other user of Random.
        Random.InitState((int)System.DateTime.Now.Ticks + spawnedSections);

        #region CUSTOM SPAWN

        MapSection candidate = null;

        // Transitions take the first slot of each new difficulty, at spawnedSections equal to the
        // EASY, EASY+MEDIUM and EASY+MEDIUM+HARD counts. A null transition field falls through to
        // a normal pick.
        if (spawnedSections == GameConstants.SectionCountEASY)
        {
            candidate = TransitionEASYtoMEDIUM;
        }
        else if (spawnedSections == GameConstants.SectionCountEASY + GameConstants.SectionCountMEDIUM)
        {
            candidate = TransitionMEDIUMtoHARD;
        }
        else if (spawnedSections == GameConstants.SectionCountEASY + GameConstants.SectionCountMEDIUM + GameConstants.SectionCountHARD)
        {
			candidate = TransitionHARDtoEXTREME;
        }

        if (candidate != null)
        {
            spawnedSections++;
            // Recorded so the next pick chains from the transition's RiverCountOnEnd.
            lastSpawned = candidate;

			return SpecialSectionPath + candidate.name;
        }

        #endregion

        SectionType chosenDifficulty = SectionType.EASY;

        // Drawn once and shared by both river checks below.
        int r = Random.Range(0, 100);

        int riverOnStart = 0;
        int riverOnEnd = 0;

        chosenDifficulty = GetDifficultyForSection(spawnedSections);

		// Shops don't advance spawnedSections or lastSpawned, so the next call picks for the same
		// index and rivers chain past the shop. With the last shop at 12, the next one is possible
		// from 18.
		if( spawnedSections > lastShopSection + 5 && Random.Range(0,100) < GameConstants.ShopPercentage)
		{
			lastShopSection = spawnedSections;

			switch (chosenDifficulty) 
			{
			case SectionType.EASY:
				candidate = ShopEASY;
				break;
			case SectionType.MEDIUM:
				candidate = ShopMEDIUM;
				break;
			case SectionType.HARD:
				candidate = ShopHARD;
				break;
			case SectionType.EXTREME:
				candidate = ShopEXTREME;
				break;
			}

			return SpecialSectionPath + candidate.name;
		}

        if (lastSpawned != null)
        {
            riverOnStart = lastSpawned.RiverCountOnEnd;
        }

        // From 0 rivers, r 0-9 ends with one, a 10% chance; from 1 river, r 0-24 keeps it, a 25%
        // chance. Any other start count ends with 0.
        if (riverOnStart == 0 && r < StartRiverPercentage)
        {
            riverOnEnd = 1;
        }

        if (riverOnStart == 1 && r < ContinueRiverPercentage)
        {
            riverOnEnd = 1;
        }

        List<MapSection> sectionsOfDifficulty;

        switch (chosenDifficulty)
        {
            case SectionType.EASY:
                sectionsOfDifficulty = EASY;
                break;
            case SectionType.MEDIUM:
                sectionsOfDifficulty = MEDIUM;
                break;
            case SectionType.HARD:
                sectionsOfDifficulty = HARD;
                break;
            case SectionType.EXTREME:
                sectionsOfDifficulty = EXTREME;
                break;
            default:
                Debug.LogError("ERROR");
                return "UNDEFINED";
        }

        List<MapSection> candidates = new List<MapSection>();

        foreach (MapSection section in sectionsOfDifficulty)
        {
            // Both river counts must match exactly, so a pool lacking a needed combination yields
            // no candidate.
            if (section.RiverCountOnStart == riverOnStart && section.RiverCountOnEnd == riverOnEnd)
            {
                candidates.Add(section);
            }
        }

        if (candidates.Count > 0)
        {
            candidate = candidates[Random.Range(0, candidates.Count)];

            spawnedSections++;
            lastSpawned = candidate;

            return SectionPath + candidate.name;

        }

		// A failure leaves the counters untouched, so the next call retries this index with fresh
		// rolls.
		Debug.LogError("No candidate found with theses criterias : difficulty " + chosenDifficulty.ToString() + " riverOnStart " + riverOnStart + " riverOnEnd " + riverOnEnd);
        return "UNDEFINED";
    }

    /// <summary>
    /// The counts are cumulative: with 5 per difficulty, sections 0-4 are EASY, 5-9 MEDIUM, 10-14
    /// HARD and 15 onward EXTREME.
    /// </summary>
    protected SectionType GetDifficultyForSection(int sectionNumber)
    {
        int max = GameConstants.SectionCountEASY;
        if (sectionNumber < max)
        {
            return SectionType.EASY;
        }
        max += GameConstants.SectionCountMEDIUM;
        if (sectionNumber < max)
        {
            return SectionType.MEDIUM;
        }
        max += GameConstants.SectionCountHARD;
        if (sectionNumber < max)
        {
            return SectionType.HARD;
        }

        return SectionType.EXTREME;
    }
}
