using UnityEngine;

/// <summary>
/// Scene singleton for medals (mission keys). Instance is set when the object wakes, so it is null
/// in a scene without one.
/// </summary>
public class MedalsManager : MonoBehaviour
{
	public static MedalsManager Instance;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Logs the keys the player holds when a game session starts.
	/// </summary>
	public void InitGameSessionMedals()
	{
		UserCollection.Init();
		Debug.Log("[MedalsManager] Session medals ready, keys held : " + UserCollection.Instance.CurrentKeys);
	}

	public void Ping()
	{
		Debug.Log("Hello from Medals Manager");
	}
}
