using UnityEngine;

[System.Serializable]
public class MovementTimer {

	public int RemainingMovements;
	private System.Action m_CallbackOnEnd;

	/// <summary>
	/// A null action keeps any callback set by an earlier Init.
	/// </summary>
	public void Init(int duration, System.Action actionOnEnd)
	{
		if(actionOnEnd != null)
			m_CallbackOnEnd = actionOnEnd;
		RemainingMovements = duration;
		// A subscription left by an earlier Init that has not ended is dropped first, so each
		// move is counted once.
		PlayerControl.Instance.OnMovableAboutToMove -= PlayerControl_Instance_OnMovableAboutToMove;
		PlayerControl.Instance.OnMovableAboutToMove += PlayerControl_Instance_OnMovableAboutToMove;
	}

	void PlayerControl_Instance_OnMovableAboutToMove (Vector3 destinationRealWorld, float duration)
	{
        CheckTimer();
	}

    public void CheckTimer()
    {
        // A duration of 1 ends on the first move; a duration of 0 or less also ends on the first
        // move.
        RemainingMovements--;
		if(RemainingMovements <= 0)
		{
			if(m_CallbackOnEnd != null)
				m_CallbackOnEnd();

			// Unsubscribes so the callback fires once per Init.
			PlayerControl.Instance.OnMovableAboutToMove -= PlayerControl_Instance_OnMovableAboutToMove;
		}
    }
}
