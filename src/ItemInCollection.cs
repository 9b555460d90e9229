using System;

/// <summary>
/// An item owned by the user, saved with the user collection.
/// </summary>
[Serializable]
public class ItemInCollection
{
	public string UniqueId;
	public int Quantity;
}
