using System;

/// <summary>
/// Base of every daily and weekly challenge. A new challenge starts listening to its events at
/// once (the constructor calls Init); a challenge read back from the save file is not
/// constructed, so ChallengesManager calls Init on it again.
/// The whole object is written to the challenges file with BinaryFormatter: no field may hold a
/// delegate or a Unity object.
/// </summary>
[Serializable]
public abstract class Challenge
{
	public ChallengeType type;

	public Reward reward;

	public DateTime ExpirationDate;

	public bool RewardCollected;

	/// <summary>
	/// Set by the first Win; saved, so a challenge re-armed after a load never completes twice.
	/// </summary>
	private bool m_Won;

	/// <summary>
	/// Raised once, when the challenge is won. Subscribers are UI objects, so the event is kept out
	/// of the save file.
	/// </summary>
	[field: NonSerialized]
	public event Action OnChallengeComplete;

	protected Challenge()
	{
		Init();
	}

	/// <summary>
	/// Sets the type and registers the event listeners.
	/// </summary>
	public abstract void Init();

	/// <summary>
	/// Clears the progress counters.
	/// </summary>
	protected abstract void Reset();

	public bool IsWon
	{
		get
		{
			return m_Won;
		}
	}

	/// <summary>
	/// Only the first call counts: the challenge stops listening and OnChallengeComplete is raised.
	/// Later calls (events counted after a reload) do nothing.
	/// </summary>
	protected void Win()
	{
		if (m_Won)
			return;

		m_Won = true;

		ChallengesManager.Instance.EndChallenge(this);

		if (OnChallengeComplete != null)
			OnChallengeComplete();
	}

	public Challenge AddReward(Reward r)
	{
		reward = r;

		return this; // for chaining calls
	}

	/// <summary>
	/// The challenge runs from start and expires at start + duration.
	/// </summary>
	public void SetDates(DateTime start, TimeSpan duration)
	{
		ExpirationDate = start + duration;
	}

	/// <summary>
	/// 0 to 1; challenges without a counter are either done or not.
	/// </summary>
	public virtual float GetProgression()
	{
		return m_Won ? 1.0f : 0.0f;
	}

	public virtual string Description
	{
		get
		{
			return type.ToString();
		}
	}

	/// <summary>
	/// The harder challenge that follows this one; null when there is none.
	/// </summary>
	public virtual Challenge GetLevelUpChallenge()
	{
		return null;
	}
}
