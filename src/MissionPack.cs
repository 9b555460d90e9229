using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A set of missions shown together, unlocked once the player holds KeysToUnlock keys (mission
/// medals) across the mission packs of the map.
/// </summary>
public class MissionPack : ScriptableObject
{
	public string PackUniqueId;
	public string PackName;
	public Sprite PackArtwork;

	public int KeysToUnlock;

	public List<Mission> MissionsInPack = new List<Mission>();

	/// <summary>
	/// Counted like the remaining keys shown on a locked pack; a pack needing no key is always
	/// open.
	/// </summary>
	public bool IsUnlocked
	{
		get
		{
			if (KeysToUnlock <= 0)
				return true;

			return MapManager.Instance.m_CollectionOfSections.GetTotalKeys() >= KeysToUnlock;
		}
	}

	/// <summary>
	/// A mission without an id is given its own name, so its id (and its stored result) does not
	/// depend on the pack it is listed in.
	/// </summary>
	public void AttributeIds()
	{
		foreach (Mission m in MissionsInPack)
		{
			if (string.IsNullOrEmpty(m.MissionUniqueID))
				m.MissionUniqueID = m.name;
		}
	}

	public void ForceUpdateResultForAllMissions()
	{
		foreach (Mission m in MissionsInPack)
		{
			m.ForceResultUpdate();
		}
	}

	public int GetTotalKeysEarned()
	{
		int keys = 0;

		foreach (Mission m in MissionsInPack)
		{
			keys += m.KeysEarned;
		}

		return keys;
	}

	/// <summary>
	/// Three keys per mission.
	/// </summary>
	public int GetTotalKeys()
	{
		return MissionsInPack.Count * 3;
	}
}
