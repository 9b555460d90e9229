using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mission prefab: the map sections it is made of and the best result the player got on it.
/// Results are kept in PlayerPrefs under the mission id, so the same mission shares one record
/// whatever pack it is shown in.
/// Medals (keys): completed, completed without a kill, and best time under TimeForPerfect.
/// </summary>
public class Mission : MonoBehaviour
{
	public string MissionUniqueID;
	public int MissionNumber;

	public List<MapSection> SectionsInMission = new List<MapSection>();

	/// <summary>
	/// Seconds; a completion strictly faster than this earns the perfect time medal.
	/// </summary>
	public float TimeForPerfect;

	private MissionResult m_Result;

	/// <summary>
	/// The best result stored for this mission, read on first use.
	/// </summary>
	public MissionResult Result
	{
		get
		{
			if (m_Result == null)
				ForceResultUpdate();

			return m_Result;
		}
	}

	public bool Completed
	{
		get
		{
			return Result.Completed;
		}
	}

	public bool CompletedNoKill
	{
		get
		{
			return Result.CompletedNoKill;
		}
	}

	public bool PerfectTime
	{
		get
		{
			return Result.CompletionTime != -1 && Result.CompletionTime < TimeForPerfect;
		}
	}

	/// <summary>
	/// One key per medal, 0 to 3.
	/// </summary>
	public int KeysEarned
	{
		get
		{
			int keys = 0;

			if (Completed)
				keys++;
			if (CompletedNoKill)
				keys++;
			if (PerfectTime)
				keys++;

			return keys;
		}
	}

	/// <summary>
	/// Reads the stored result again.
	/// </summary>
	public void ForceResultUpdate()
	{
		m_Result = LoadResult(MissionUniqueID);
	}

	/// <summary>
	/// Keeps the best of the stored result and this one: a medal once won stays won, and the time
	/// is replaced only by a faster one. The keys gained are added to the user collection.
	/// </summary>
	public void SaveScore(MissionResult result)
	{
		UserCollection.Init();

		int keysBefore = KeysEarned;

		MissionResult best = LoadResult(result.MissionUniqueId);

		best.Completed = best.Completed || result.Completed;
		best.CompletedNoKill = best.CompletedNoKill || result.CompletedNoKill;

		if (result.CompletionTime != -1 && (best.CompletionTime == -1 || result.CompletionTime < best.CompletionTime))
			best.CompletionTime = result.CompletionTime;

		string key = GetResultKey(result.MissionUniqueId);
		PlayerPrefs.SetInt(key + "_Completed", best.Completed ? 1 : 0);
		PlayerPrefs.SetInt(key + "_CompletedNoKill", best.CompletedNoKill ? 1 : 0);
		PlayerPrefs.SetFloat(key + "_CompletionTime", best.CompletionTime);
		PlayerPrefs.Save();

		ForceResultUpdate();

		int keysGained = KeysEarned - keysBefore;
		if (keysGained > 0)
		{
			UserCollection.Instance.CurrentKeys += keysGained;
			UserCollection.Instance.Save();
		}
	}

	private static string GetResultKey(string missionUniqueId)
	{
		return "MissionResult_" + missionUniqueId;
	}

	private static MissionResult LoadResult(string missionUniqueId)
	{
		string key = GetResultKey(missionUniqueId);

		MissionResult result = new MissionResult(missionUniqueId);
		result.Completed = PlayerPrefs.GetInt(key + "_Completed", 0) == 1;
		result.CompletedNoKill = PlayerPrefs.GetInt(key + "_CompletedNoKill", 0) == 1;
		result.CompletionTime = PlayerPrefs.GetFloat(key + "_CompletionTime", -1);

		return result;
	}
}
