using UnityEngine;

/// <summary>
/// Something the player can own (a costume, a colour scheme). Copies shown in the UI get the id
/// "ui" + the real id, so ItemRealId drops that prefix to name the item of the collection.
/// </summary>
public class Unlockable : MonoBehaviour
{
	private const string UiCopyPrefix = "ui";

	public string ItemUniqueId;

	public string ItemRealId
	{
		get
		{
			if (ItemUniqueId != null && ItemUniqueId.StartsWith(UiCopyPrefix, System.StringComparison.Ordinal))
				return ItemUniqueId.Substring(UiCopyPrefix.Length);

			return ItemUniqueId;
		}
	}

	public bool IsUnlocked
	{
		get
		{
			return UserCollection.Instance.IsItemUnlocked(ItemRealId);
		}
	}
}
