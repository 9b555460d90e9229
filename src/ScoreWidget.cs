/*
 * Shows the current score. On each SCORE event it pulses to 1.2 scale, writes GameManager's
 * current score at the peak, then returns to 1. Awake publishes the static Instance, and the
 * widget hides itself in mission mode. WorldPosition caches the world-space center of its rect on
 * first read.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreWidget : MonoBehaviour {

	public static ScoreWidget Instance;

	public Text m_ScoreCount;
	private Vector3 m_WorldPosition;
	private bool wp_cached;
	public Vector3 WorldPosition
	{
		get
		{
			// Computed once, so later movement of the widget is not reflected.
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
		Instance = this;
	}

	void Start()
	{
		EventManager.Instance.Listen (EventType.SCORE, OnScoreUpdateEvent);
		UpdateWidget ();
		// The listener and the first update are set up before this check, so the widget stays
		// registered even when hidden in mission mode.
		if (MapManager.Instance.MISSION_MODE)
			gameObject.SetActive (false);
	}
	public void OnScoreUpdateEvent (TrackingEvent evt)
	{
		UpdateWidget ();
	}

	public void UpdateWidget()
	{
		LeanTween.scale (gameObject, new Vector3 (1.2f, 1.2f, 1.2f), .1f)
			.setOnComplete(
				(object w) => 
				{
					// The score is read when the grow tween ends.
					m_ScoreCount.text = GameManager.Instance.CurrentScore.ToString ();
					LeanTween.scale (gameObject, new Vector3 (1f, 1f, 1f), .1f);
				}
			);
	}
}
