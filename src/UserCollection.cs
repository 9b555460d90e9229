using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's inventory: money (orbs), keys (mission medals), unlocked items and the promo codes
/// already used. Saved as JSON in Application.persistentDataPath after every change, and read back
/// by Init. Item ids and codes compare without case, as the store sends ids lower-cased.
/// </summary>
[Serializable]
public class UserCollection
{
	public static UserCollection Instance;

	/// <summary>
	/// Raised when the items of the collection change.
	/// </summary>
	public static event Action OnCollectionUpdate;

	const string saveFilename = "usrcllctn.json";

	public int CurrentMoney;
	public int CurrentKeys;

	[SerializeField]
	private List<ItemInCollection> m_Items = new List<ItemInCollection>();

	[SerializeField]
	private List<string> m_UsedCodes = new List<string>();

	#region Init, Save & Load

	/// <summary>
	/// Loads the collection the first time; later calls keep the loaded one.
	/// </summary>
	public static void Init()
	{
		if (Instance != null)
			return;

		Instance = Load();
	}

	private static string GetSaveFilePath()
	{
		return Path.Combine(Application.persistentDataPath, saveFilename);
	}

	/// <summary>
	/// A missing or unreadable file gives an empty collection.
	/// </summary>
	private static UserCollection Load()
	{
		string path = GetSaveFilePath();

		if (File.Exists(path))
		{
			try
			{
				UserCollection collection = JsonUtility.FromJson<UserCollection>(File.ReadAllText(path));
				if (collection != null)
					return collection;
			}
			catch (Exception err)
			{
				Debug.LogError("Unable to load the user collection: " + err.ToString());
			}
		}

		return new UserCollection();
	}

	public void Save()
	{
		try
		{
			File.WriteAllText(GetSaveFilePath(), JsonUtility.ToJson(this));
		}
		catch (Exception err)
		{
			Debug.LogError("Unable to save the user collection: " + err.ToString());
		}
	}

	/// <summary>
	/// Empties the collection: no money, no keys, no items, no used codes.
	/// </summary>
	public void Reset()
	{
		int previousMoney = CurrentMoney;

		CurrentMoney = 0;
		CurrentKeys = 0;
		m_Items.Clear();
		m_UsedCodes.Clear();

		Save();

		FireMoneyEvent(-previousMoney, "reset");
		FireCollectionUpdate();
	}

	#endregion

	#region Money

	public void AddMoney(int amount)
	{
		CurrentMoney += amount;

		Save();

		FireMoneyEvent(amount, string.Empty);
	}

	/// <summary>
	/// Refused (false, nothing taken) when the player has less than amount.
	/// </summary>
	public bool RemoveMoney(int amount, string reason)
	{
		if (CurrentMoney < amount)
			return false;

		CurrentMoney -= amount;

		Save();

		FireMoneyEvent(-amount, reason);

		return true;
	}

	/// <summary>
	/// MONEY carries the change, its reason and the new total.
	/// </summary>
	private void FireMoneyEvent(int amount, string reason)
	{
		EventManager.Instance.FireEvent(EventType.MONEY, new Hashtable() { { "amount", amount }, { "reason", reason }, { "total", CurrentMoney } });
	}

	#endregion

	#region Items

	public void AddItemToCollection(UnlockableInCollection item)
	{
		AddItemToCollection(item.unlockableUniqueId);
	}

	public void AddItemToCollection(string uniqueId)
	{
		AddItemToCollection(uniqueId, false);
	}

	/// <summary>
	/// An item already owned is not added again. With delaySave the caller saves once after a
	/// batch of additions.
	/// </summary>
	public void AddItemToCollection(string uniqueId, bool delaySave)
	{
		if (IsItemUnlocked(uniqueId))
			return;

		m_Items.Add(new ItemInCollection() { UniqueId = uniqueId, Quantity = 1 });

		if (!delaySave)
			Save();

		FireCollectionUpdate();
	}

	public bool IsItemUnlocked(string uniqueId)
	{
		ItemInCollection item = GetItemInCollectionFromId(uniqueId);

		return item != null && item.Quantity > 0;
	}

	/// <summary>
	/// Null when the user does not own the item.
	/// </summary>
	public ItemInCollection GetItemInCollectionFromId(string uniqueId)
	{
		foreach (ItemInCollection item in m_Items)
		{
			if (string.Equals(item.UniqueId, uniqueId, StringComparison.OrdinalIgnoreCase))
				return item;
		}

		return null;
	}

	private void FireCollectionUpdate()
	{
		if (OnCollectionUpdate != null)
			OnCollectionUpdate();
	}

	#endregion

	#region Codes

	public bool HasCodeBeenUsed(string code)
	{
		foreach (string used in m_UsedCodes)
		{
			if (string.Equals(used, code, StringComparison.OrdinalIgnoreCase))
				return true;
		}

		return false;
	}

	public void CodeHasBeenUsed(string code)
	{
		if (HasCodeBeenUsed(code))
			return;

		m_UsedCodes.Add(code);

		Save();
	}

	#endregion
}
