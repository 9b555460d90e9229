using System;

/// <summary>
/// A reward of money (orbs) or of an unlockable item. Saved with the challenges, so it stays
/// Serializable.
/// </summary>
[Serializable]
public class Reward
{
	public int money;
	public UnlockableInCollection unlockable;

	/// <summary>
	/// The amount is truncated to whole orbs.
	/// </summary>
	public Reward(float money)
	{
		this.money = (int)money;
		this.unlockable = null;
	}

	public Reward(UnlockableInCollection unlockable)
	{
		this.money = 0;
		this.unlockable = unlockable;
	}
}
