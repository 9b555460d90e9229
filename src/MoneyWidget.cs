/*
 * Shows the player's money. On each MONEY event it pulses to 1.2 scale, writes UserCollection's
 * current money at the peak, then shrinks back to 1. Only the widget flagged mainWidget becomes
 * the static Instance. WorldPosition gives the world-space center of its rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyWidget : MonoBehaviour {

	public static MoneyWidget Instance;

	public Text m_MoneyCount;
	public bool mainWidget;
	private Vector3 m_WorldPosition;
	private bool wp_cached;
	public Vector3 WorldPosition
	{
		get
		{
			// The world point is computed on first read and reused, so it does not follow the
			// widget if it moves later.
			if (!wp_cached) {
				Vector3 worldPos = GetComponent<RectTransform> ().TransformPoint (GetComponent<RectTransform> ().rect.center);
				m_WorldPosition = worldPos;
				wp_cached = true;
			}
			return m_WorldPosition;
		}
	}
	void Awake()
	{
		if (mainWidget)
			Instance = this;
	}

	void Start()
	{
		EventManager.Instance.Listen (EventType.MONEY, OnMoneyUpdateEvent);
		UpdateWidget ();
	}
	public void OnMoneyUpdateEvent (TrackingEvent evt)
	{
		UpdateWidget ();
	}

	public void UpdateWidget()
	{
		LeanTween.scale (gameObject, new Vector3 (1.2f, 1.2f, 1.2f), .1f)
			.setOnComplete(
				(object w) => 
				{
					// Money is read when the grow tween ends, so the text shows the value at that
					// moment.
					m_MoneyCount.text = UserCollection.Instance.CurrentMoney.ToString ();
					LeanTween.scale (gameObject, new Vector3 (1f, 1f, 1f), .1f);
				}
			);
	}
}
