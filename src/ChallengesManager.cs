/*
 * Singleton MonoBehaviour that owns the player's challenges: two daily slots, one weekly slot, and
 * running and finished lists used by FillChallengeList and EndChallenge. On Start it loads the
 * saved slots through ChallengeLoader, drops expired ones, generates replacements through
 * ChallengeFactory and saves again before announcing CHALLENGES_READY. Challenges subscribe to
 * gameplay events through Listen, which also records each subscription so Forget can detach them
 * later. Random generation draws from the fixed pool of types built in Awake.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class ChallengesManager : MonoBehaviour
{
	public static ChallengesManager _instance;

	public List<Challenge> runningChallenges;

    // NEW SYSTEM
	private Challenge m_Daily1;
	private Challenge m_Daily2;
	private Challenge m_Weekly;

	/// <summary>
	/// An empty slot yields null with an error log rather than an exception.
	/// </summary>
	public Challenge Daily1
	{
		get
		{
			if (m_Daily1 != null)
				return m_Daily1;

			Debug.LogError("No Daily 1 Challenge.");

			return null;
		}
	}

	public Challenge Daily2
	{
		get
		{
			if (m_Daily2 != null)
				return m_Daily2;

			Debug.LogError("No Daily 2 Challenge.");

			return null;
		}
	}

	public Challenge Weekly
	{
		get
		{
			if (m_Weekly != null)
				return m_Weekly;

			Debug.LogError("No Weekly Challenge.");

			return null;
		}
	}
    // END NEW SYSTEM


	public List<Challenge> finishedChallenges;

	/// <summary>
	/// Target size of runningChallenges for FillChallengeList.
	/// </summary>
	public int nbSimultaneousChallenge;

	// This dictionary manage Listeners attached to every challenges
	private Dictionary<Challenge, List<KeyValuePair<EventType, EventAction>>> challengesListeners;

	// This dictionary memorize all informations about Challenges (Already finished, last dates, nb start, etc.)
	// A Dictionary is instanciated with all possible ChallengeTypes
	private Dictionary<ChallengeType, ChallengeInfo> challengeMemory;
	/// <summary>
	/// Pool of types that random generation and the memory table draw from.
	/// </summary>
	private List<ChallengeType> challengeTypeList;


	/// <summary>
	/// Becomes true only at the end of Start, after the slots are loaded, refilled and saved.
	/// </summary>
	public bool ChallengesAreReady = false;


	private static object _lock = new object();

	/// <summary>
	/// Lazily finds or creates the single manager under a lock. If several exist in the scene it
	/// logs an error and returns the first one found. If none exists it creates a GameObject with
	/// the component, whose Awake runs immediately on AddComponent, and keeps it across scene
	/// loads.
	/// </summary>
	public static ChallengesManager Instance
	{
		get
		{
			lock(_lock)
			{
				if(_instance == null)
				{
					_instance = (ChallengesManager)FindObjectOfType(typeof(ChallengesManager));

					if(FindObjectsOfType(typeof(ChallengesManager)).Length > 1)
					{
						Debug.LogError("[Singleton] Something went really wrong  - there should never be more than 1 singleton! Reopenning the scene might fix it.");
						return _instance;
					}

					if(_instance == null)
					{
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<ChallengesManager>();
						singleton.name = "(singleton) " + typeof(ChallengesManager).ToString();

						DontDestroyOnLoad(singleton);

						Debug.Log("[Singleton] An instance of " + typeof(ChallengesManager) + 
							" is needed in the scene, so '" + singleton + 
							"' was created with DontDestroyOnLoad.");
					}
				}

				return _instance;
			}
		}
	}


	/// <summary>
	/// challengeMemory is not built here; LoadChallengeMemory creates it on demand.
	/// </summary>
	void Awake()
	{
		runningChallenges = new List<Challenge>();
		finishedChallenges = new List<Challenge>();
		challengesListeners = new Dictionary<Challenge, List<KeyValuePair<EventType, EventAction>>>();

		challengeTypeList = new List<ChallengeType>();

		PopulateChallengeTypeList();
	}

	/// <summary>
	/// The order matters: expired slots must be emptied before FillChallenges replaces only the
	/// null ones, and saving afterwards writes the refreshed slots.
	/// </summary>
	void Start()
	{
		LoadAllChallenges();
		DeleteExpiredChallenges();
		FillChallenges();
		SaveAllChallenges();

		ChallengesAreReady = true;
		EventManager.Instance.FireEvent(EventType.CHALLENGES_READY, new System.Collections.Hashtable());
	}

	public void DeleteExpiredChallenges()
	{
		// Expiration is compared with local time; an expired slot is unsubscribed from its events
		// and emptied so FillChallenges regenerates it.
		if (m_Daily1 != null && m_Daily1.ExpirationDate < DateTime.Now)
		{
			Forget(m_Daily1);
			m_Daily1 = null;
		}
		if (m_Daily2 != null && m_Daily2.ExpirationDate < DateTime.Now)
		{
			Forget(m_Daily2);
			m_Daily2 = null;
		}
		if (m_Weekly != null && m_Weekly.ExpirationDate < DateTime.Now)
		{
			Forget(m_Weekly);
			m_Weekly = null;
		}
	}

	public void FillChallenges()
	{
        DateTime now = DateTime.Now;
		
        // Daily 1
		if (m_Daily1 == null)
		{
			// Random.Range with ints excludes the maximum, so daily levels run from 0 to 6.
			m_Daily1 = GenerateNewDailyChallenge(UnityEngine.Random.Range(0, 7));
            int currentHour = now.Hour;
            // Integer division snaps to the start of a 4 hour block; for example, hour 14 gives 14
            // / 4 × 4 = 12, so the challenge starts at 12:00 and spans 4 hours.
            int currentHourToCompareWith = currentHour / 4 * 4;
            DateTime firstChallengeDate = new DateTime(now.Year, now.Month, now.Day, currentHourToCompareWith, 0, 0);

            m_Daily1.SetDates(firstChallengeDate, TimeSpan.FromHours(4));
		}
        // Daily 2
		if (m_Daily2 == null)
		{
            // Rerolls away from Daily1's type, so Daily1 must already be set at this point.
            m_Daily2 = GenerateDifferentDailyChallenge(m_Daily1.type, UnityEngine.Random.Range(0, 7));
            int currentHour = now.Hour;
            int currentHourToCompareWith = currentHour / 4 * 4;
            DateTime firstChallengeDate = new DateTime(now.Year, now.Month, now.Day, currentHourToCompareWith, 0, 0);
            m_Daily2.SetDates(firstChallengeDate, TimeSpan.FromHours(4));
		}

        // Weekly
        // Always start from the last Monday at midnight
        int daysSinceMonday = (((int)now.DayOfWeek) - 1);
        if (daysSinceMonday < 0)
        {
            daysSinceMonday = 6;
        }
        // Today's date at midnight minus that day count; for example, Wednesday at 15:00 gives
        // Monday at 00:00 of the same week.
        DateTime nextWeekStartTime = new DateTime(now.Year, now.Month, now.Day) - TimeSpan.FromDays(daysSinceMonday);
		
        if (m_Weekly == null)
		{
			// Weekly levels come from 7 to 10, the top rows of the factory table, and the type
			// avoids both daily types.
			m_Weekly = GenerateDifferentDailyChallenge(m_Daily1.type, m_Daily2.type, UnityEngine.Random.Range(7, 11));
			m_Weekly.SetDates(nextWeekStartTime, TimeSpan.FromDays(7));
		}
	}


	public void AddChallenge(Challenge challenge)
	{
		runningChallenges.Add(challenge);
	}


	/// <summary>
	/// Subscribes the action on the EventManager and keeps the type and action pair under the
	/// challenge so Forget can undo exactly these subscriptions.
	/// </summary>
	public void Listen(Challenge challenge, EventType type, EventAction action)
	{
		EventManager.Instance.Listen(type, action);

		if(!challengesListeners.ContainsKey(challenge))
		{
			challengesListeners.Add(challenge, new List<KeyValuePair<EventType, EventAction>>());
		}

		challengesListeners[challenge].Add(new KeyValuePair<EventType, EventAction>(type, action));
	}


	/// <summary>
	/// Does nothing for a challenge that never called Listen; the recorded pairs themselves stay in
	/// the dictionary.
	/// </summary>
	public void Forget(Challenge challenge)
	{
		if(!challengesListeners.ContainsKey(challenge))
			return;

		foreach(KeyValuePair<EventType, EventAction> p in challengesListeners[challenge])
		{
			EventManager.Instance.Forget(p.Key, p.Value);
		}
	}

	/// <summary>
	/// Replaces the list built in Awake with the eight types eligible for random daily and weekly
	/// generation.
	/// </summary>
	public void PopulateChallengeTypeList()
	{
		challengeTypeList = new List<ChallengeType>()
		{
			ChallengeType.PickUpXPreciousItems,
			ChallengeType.KnockOutXEnemies,
			ChallengeType.DiveIntoWaterXTimes,
			ChallengeType.BlinkXTimes,
			ChallengeType.RunXCasesOnWater,
			ChallengeType.CollectXOrbs,
			ChallengeType.RetryXTimes,
			ChallengeType.ScoreX
		};
	}

	/// <summary>
	/// Gives every pool type an empty ChallengeInfo, so lookups by those types succeed.
	/// </summary>
	public void CreateNewChallengeMemory()
	{
		challengeMemory = new Dictionary<ChallengeType, ChallengeInfo>();

		foreach(ChallengeType t in challengeTypeList)
		{
			challengeMemory[t] = new ChallengeInfo(t);
		}
	}

	public Challenge GenerateNewDailyChallenge()
	{
		return GenerateNewDailyChallenge(0);
	}

	/// <summary>
	/// Each pool type has equal odds, since the int Range excludes Count.
	/// </summary>
	public Challenge GenerateNewDailyChallenge(int level)
	{
		// random 1 challenge
		int i = UnityEngine.Random.Range(0, challengeTypeList.Count);

		ChallengeType cT = challengeTypeList[i];

		// create it
		return ChallengeFactory.CreateNewChallenge(cT, level);
	}

    /// <summary>
    /// Generates Challenge that is not equal to challenges of given type. It changes them till it finds non-equal or till Challenges variety runs out
    /// </summary>
    /// <param name="t1">Challenge type for which we must avoid equality</param>
    public Challenge GenerateDifferentDailyChallenge(ChallengeType t1, int level)
    {
        return GenerateDifferentDailyChallenge(t1, t1, level);
    }

	public Challenge GenerateDifferentDailyChallenge(ChallengeType t1, ChallengeType t2, int level)
	{
		Challenge challenge = GenerateNewDailyChallenge(level);
		// Rerolls up to 100 times while the type matches t1 or t2; if every attempt matches, the
		// last one is returned even though it is a duplicate.
		for (int i = 0; i < 100 && (challenge.type == t1 || challenge.type == t2); ++i, challenge = GenerateNewDailyChallenge(level))
			;

		return challenge;
	}

	public void EndChallenge(Challenge challenge)
	{
		runningChallenges.Remove(challenge);
		finishedChallenges.Add(challenge);

		Forget(challenge);
	}

	/// <summary>
	/// Records each finished challenge as its type's latest success. challengeMemory must exist and
	/// contain the type, otherwise the indexer throws KeyNotFoundException.
	/// </summary>
	public List<Challenge> GetFinishedChallenges()
	{
		// adding in memory the last success for each type
		foreach(Challenge c in finishedChallenges)
		{
			if(c.type != ChallengeType.UNDEFINED)
			{
				challengeMemory[c.type].UpdateLastSuccessChallenge(c);
			}
		}

		return finishedChallenges;
	}


	#region Overall Management

	public void FillChallengeList()
	{
		// Flush outdated challenges
		FlushChallenges();

		// compute number of challenge to add
		int toAdd = nbSimultaneousChallenge - runningChallenges.Count;

		// For example, with 3 allowed and 1 running, toAdd is 2; when more are running than
		// allowed, toAdd is negative, the error is logged and the loop adds nothing.
		if(toAdd < 0 || toAdd > nbSimultaneousChallenge)
		{
			Debug.LogError("[ChallengeManager] Error in number of challenges to add:\n" +
			               "Running: " + runningChallenges.Count + ", simultaneous allowed: " + nbSimultaneousChallenge + ", nb to add: " + toAdd );
		}

		// add remaning challenges
		for(int i = 0 ; i < toAdd ; i++)
		{
			Challenge c = GenerateNewDailyChallenge();

			if(c != null)
			{
				this.AddChallenge(c);
			}
			else
			{
				Debug.LogError("[ChallengeManager] Error while generating new Challenge");
			}
		}
	}

	public void FlushChallenges()
	{
		Debug.LogWarning("FlushChallenges - Not yet implemented");
	}

	#endregion


	#region Save & Load

	/// <summary>
	/// Each call builds a fresh ChallengeLoader bound to this manager; the loader keeps no state
	/// between calls.
	/// </summary>
	public void SaveAllChallenges()
	{
		ChallengeLoader loader = new ChallengeLoader(this);
		loader.SaveAllChallenges();
	}

	public void LoadAllChallenges()
	{
		ChallengeLoader loader = new ChallengeLoader(this);
		loader.LoadAllChallenges();
	}

	/// <summary>
	/// The manager's listener table is not part of the saved state, so Init must run on each
	/// restored challenge to subscribe its events again.
	/// </summary>
	public void RestoreAllChallenges(ChallengeState challengeState)
	{
		foreach(Challenge c in challengeState.challenges)
		{
			this.AddChallenge(c);
			c.Init();
		}

		// Override Challenges if there is saved ones
		// A null slot (a save written before the slots) stays empty for FillChallenges.
		m_Daily1 = challengeState.Daily1;
		if (m_Daily1 != null)
			m_Daily1.Init();
		m_Daily2 = challengeState.Daily2;
		if (m_Daily2 != null)
			m_Daily2.Init();
		m_Weekly = challengeState.Weekly;
		if (m_Weekly != null)
			m_Weekly.Init();
	}

	#endregion


	#region  ChallengeMemory

	public void SaveChallengeMemory()
	{

	}

	/// <summary>
	/// The loader's call only logs, so memory is created fresh whenever it is still null.
	/// </summary>
	public void LoadChallengeMemory()
	{
		ChallengeLoader loader = new ChallengeLoader(this);
		loader.LoadChallengeMemory();

		if(challengeMemory == null)
		{
			CreateNewChallengeMemory();
		}
	}

	#endregion

	#region Debug

	public void Ping()
	{
		Debug.Log("Hello from Challenge Manager");
	}

	#endregion
}
