/*
 * Each frame, scales itself, and optionally sets its local Y, from its horizontal world distance
 * to the carousel center. Carousel supplies the center, distance and scale values.
 */
using UnityEngine;

public class CarouselElement : MonoBehaviour {
	[HideInInspector]
	public Transform m_CarouselCenter;
	[HideInInspector]
	public float MaxDistance = 10f;
	[HideInInspector]
	public float HighlightedScale = 1;
	[HideInInspector]
	public float NormalScale = .5f;

	public string Name;
	public bool UpdateLocalY;
	protected bool currentHighlightState;
	public float HighlightedY = -1.8f;



	void Update()
	{
		// The distance is divided by MaxDistance and capped at 1, then that fraction times
		// NormalScale is subtracted from HighlightedScale. With 1, .5 and 10: centered gives 1, 5
		// units away gives 0.75, and 10 or more gives 0.5.
		float scaleFactor = HighlightedScale - Mathf.Min (Mathf.Abs (transform.position.x - m_CarouselCenter.position.x) / MaxDistance, 1f) * NormalScale;
		transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);

		if (UpdateLocalY) {
			// Y rises linearly from HighlightedY at the center to HighlightedY + 1 at MaxDistance
			// or beyond, for example -1.8 to -0.8.
			float goTo = Mathf.Min (Mathf.Abs (transform.position.x - m_CarouselCenter.position.x) / MaxDistance, 1f) * 1 + HighlightedY;
			transform.localPosition = new Vector3 (transform.localPosition.x, goTo, transform.localPosition.z);
		}

	}
}
