using System;

/// <summary>
/// Reference to an unlockable item of the user collection by its unique id. Serializable because
/// a Reward holding one is written with the challenges.
/// </summary>
[Serializable]
public class UnlockableInCollection
{
	public string unlockableUniqueId;

	public UnlockableInCollection(string uniqueId)
	{
		unlockableUniqueId = uniqueId;
	}
}
