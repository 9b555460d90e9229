/*
 * Shows the player's key count on a UI text and gives feedback on it: a scale pop that refreshes
 * the count from the user collection, and a small horizontal shake with a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeysWidget : MonoBehaviour 
{
	public static KeysWidget Instance;

	private Vector3 m_WorldPosition;
	public Vector3 WorldPosition
	{
		get
		{
			// Computed once from the rect center and then cached, so later moves or layout changes
			// of the widget are not reflected.
			if (!wp_cached)
			{
				Vector3 pos = gameObject.GetComponent<RectTransform>().TransformPoint(gameObject.GetComponent<RectTransform>().rect.center);
				m_WorldPosition = pos;
				wp_cached = true;
			}

			return m_WorldPosition;
		}
	}
	private bool wp_cached;

	public Text m_KeysCount;

	private void Awake()
	{
		
	}

	private void Start()
	{

	}

	public void DisplayKeysCount(int earned, int total)
	{
		m_KeysCount.text = earned.ToString() + "/" + total;
	}
		
	public void UpdateWidget(TrackingEvent evt)
	{
		LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.1f).setOnComplete
		(
			delegate (System.Object w)
			{
				m_KeysCount.text = UserCollection.Instance.CurrentKeys.ToString();
				LeanTween.scale(gameObject, Vector3.one, 0.1f);
			}
		);
	}

	public float ShakeDuration = 0.05f;
	private int tweenshake;

	public void Shake()
	{
		SoundManager.Instance.Play(SoundManager.Instance.ShakeSound);

		// The sound plays on every call, but a new shake starts only once the previous tween has
		// ended, so rapid calls do not stack offsets.
		if(!LeanTween.isTweening(tweenshake))
		{
			tweenshake = LeanTween.moveLocalX(gameObject, transform.localPosition.x + 5f, ShakeDuration).setLoopPingPong(3).id;
		}
	}
}
