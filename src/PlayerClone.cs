/*
 * Player clone driven by the same mobile controls as the player. Awake makes it
 * PlayerControl.Instance. Each move refreshes the shared cached grid case and replays the event
 * through SpoofPlayerControlEvents, the real player. Being detected ends the clone without moving
 * the player.
 */
using UnityEngine;

public class PlayerClone : PlayerControl {

	public GameObject m_Log;

	new public static event PlayerMovedEvent OnCloneMovement;

	public PlayerControl SpoofPlayerControlEvents;

	void Awake()
	{
		CacheCurrentGridCase();
        Instance = this;
		m_SelfGameObject = gameObject;
		m_Body.SetActive(true);
		
		if(TubaGO != null)
			TubaGO.SetActive(false);
		
	}

	void Start()
	{
		transform.position = new Vector3(transform.position.x,MapManager.Instance.GetCaseHeight(CurrentGridCase),transform.position.z);

		SetupAdvancedEvents();
        StartIdle();
	}

	void Update () {

	MobileControls();
	


	}

	public override void SendMovementEvent()
	{
		if(OnCloneMovement != null)
			OnCloneMovement();

		CacheCurrentGridCase();
		PlayerControl.CachedGridCase = CurrentGridCase;

		SpoofPlayerControlEvents.SpoofMovementEvent(CurrentGridCase);
	}

	public override void Detected()
	{
		PU_Clone.DestroyClone(false);
	}

}
