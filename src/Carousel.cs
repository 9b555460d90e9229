/*
 * Drives a horizontal ScrollRect carousel. OnValueChanged takes the normalized scroll position,
 * maps it to a highlighted element, updates the name label, plays a click and raises ValueChanged.
 * Once TrySnap is called, it retries every frame until horizontal velocity falls below the
 * threshold, then tweens the position to an element stop. Start pushes the shared center, distance
 * and scale settings into each CarouselElement, which then scales itself each frame. Only one snap
 * tween id is tracked, and holding the mouse button cancels that tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Carousel : MonoBehaviour {

	public ScrollRect m_ScrollRect;
	public float MinimumVelocityBeforeSnapping;
	public Transform m_CarouselCenter;
	public float HighlightedScale = 1;
	public float NormalScale = .5f;
	public float MaxDistance = 10f;
	public float SnapDuration = .5f;
	public bool SnapToClosest;

	public Text m_ElementName;

	public System.Action ValueChanged;

	public List<CarouselElement> m_ElementsInCarousel = new List<CarouselElement>();

	/// <summary>
	/// TrySnap sets this flag and clears it once it snaps, so Update keeps retrying while the
	/// carousel still moves fast.
	/// </summary>
	private bool snappable;
	public int HighlightedElementIndex;
	public int lastHighlightedElementIndex;

	/// <summary>
	/// LeanTween id of the current snap tween; it is 0 before any snap.
	/// </summary>
	private int SnapLTid;

	void Start()
	{
		foreach (CarouselElement elem in m_ElementsInCarousel) {
			elem.m_CarouselCenter = m_CarouselCenter;
			elem.MaxDistance = MaxDistance;
			elem.NormalScale = NormalScale;
			elem.HighlightedScale = HighlightedScale;
		}

	}
	
	void Update () {
		// Holding the primary button cancels a running snap, so the tween does not fight the drag.
		if (Input.GetMouseButton (0))
			LeanTween.cancel (SnapLTid);

		// DEBUG
		if (Input.GetKeyDown (KeyCode.N)) {
			SnapToClosestValue ();
		}
		// DEBUG

		if (snappable)
			TrySnap ();
		
	}

	public void OnValueChanged(Vector2 normalizedPosition)
	{
		// Scales 0..1 to 0..Count-1 and rounds by adding .5 before truncating. With 5 elements, x
		// = 0.6 gives 0.6*4+.5 = 2.9, which becomes index 2. Clamp01 keeps overscroll from
		// producing an out-of-range index.
		HighlightedElementIndex = (int) (Mathf.Clamp01 (normalizedPosition.x) * (m_ElementsInCarousel.Count - 1) + .5f);
		// Only a change of index updates the label and sound and notifies listeners, so scrolling
		// within one element does nothing.
		if (HighlightedElementIndex != lastHighlightedElementIndex) {
			lastHighlightedElementIndex = HighlightedElementIndex;
			if (m_ElementName != null) {
				m_ElementName.text = m_ElementsInCarousel [HighlightedElementIndex].Name;
			}

			SoundManager.Instance.Play (SoundManager.Instance.CarouselClickSound);

			if(ValueChanged != null )
				ValueChanged ();
		}

	}

	public void SetCarouselState(bool enabled)
	{
		// Enabling activates every element and tweens it to its scale over .25s. Element
		// self-scaling is turned back on only when the highlighted element's tween completes, so
		// their Update does not overwrite the tweens.
		if (enabled) {
			for (int i = 0; i < m_ElementsInCarousel.Count; i++) {
				m_ElementsInCarousel [i].gameObject.SetActive (true);
				if (i != HighlightedElementIndex) {
					LeanTween.scale (m_ElementsInCarousel [i].gameObject, 
					                 new Vector3 (NormalScale, NormalScale, NormalScale), .25f);
				} else {
					LeanTween.scale (m_ElementsInCarousel [i].gameObject, 
					                 new Vector3 (HighlightedScale, HighlightedScale, HighlightedScale), .25f)
							.setOnComplete((object x) =>
							               {
												foreach(CarouselElement element in m_ElementsInCarousel)
												{
													element.enabled = true;
												}
											}
											);
				}
			}
		} else {
			// Disabling first stops each element's per-frame scaling, then shrinks every
			// non-highlighted element to zero. The highlighted element keeps its current scale,
			// and all objects stay active.
			for (int i = 0; i < m_ElementsInCarousel.Count; i++) {
				m_ElementsInCarousel[i].enabled = false;
				if (i != HighlightedElementIndex)
				{
					LeanTween.scale(m_ElementsInCarousel [i].gameObject, 
					                Vector3.zero, .25f);
				}
			}
		}
	}

	public void TrySnap()
	{
		snappable = true;

		// Only horizontal velocity is considered.
		float velocity = m_ScrollRect.velocity.x;
		if (Mathf.Abs (velocity) < MinimumVelocityBeforeSnapping) {
			SoundManager.Instance.Play (SoundManager.Instance.CarouselClickSound);
			snappable = false;
			// The click sound plays when the snap starts. Without SnapToClosest, a velocity of
			// zero or below snaps to the next stop and a positive one to the previous stop.
			if (SnapToClosest)
				SnapToClosestValue ();
			else if (velocity <= 0)
				SnapToNext ();
			else
				SnapToPrevious ();
		}
	}

	public void SnapToClosestValue()
	{
		LeanTween.cancel (SnapLTid);
		m_ScrollRect.velocity = Vector2.zero;
		float scrollPos = m_ScrollRect.horizontalNormalizedPosition;
		// Stops sit at multiples of 1/(Count-1); with 5 elements the step is 0.25.
		float step = 1f / (m_ElementsInCarousel.Count - 1);

		// Truncation gives the stop at or below the position. At 0.6 with step 0.25 the stops are
		// 0.5 and 0.75, at distances 0.1 and 0.15, so it snaps to 0.5. Ties go right.
		float stopIndex = (int)(scrollPos / step);
		float leftStop = stopIndex * step;
		float rightStop = (stopIndex + 1) * step;

		if ((scrollPos - leftStop) < (rightStop - scrollPos)) {
			SnapLTid = LeanTween.value (gameObject, setScroll, scrollPos, leftStop,SnapDuration).id;
		} else {
			SnapLTid = LeanTween.value (gameObject, setScroll, scrollPos, rightStop,SnapDuration).id;
		}
	}

	public void SnapToPrevious()
	{
		LeanTween.cancel (SnapLTid);
		m_ScrollRect.velocity = Vector2.zero;
		float scrollPos = m_ScrollRect.horizontalNormalizedPosition;
		float step = 1f / (m_ElementsInCarousel.Count - 1);

		// Uses the same floor stop as SnapToClosestValue, so a position already on a stop stays
		// there.
		float stopIndex = (int)(scrollPos / step);
		float leftStop = stopIndex * step;

		SnapLTid = LeanTween.value (gameObject, setScroll, scrollPos, leftStop,SnapDuration).id;
	}

	public void SnapToNext()
	{
		LeanTween.cancel (SnapLTid);
		m_ScrollRect.velocity = Vector2.zero;
		float scrollPos = m_ScrollRect.horizontalNormalizedPosition;
		float step = 1f / (m_ElementsInCarousel.Count - 1);

		float stopIndex = (int)(scrollPos / step);
		// The target is one step above the floor stop: 0.6 with step 0.25 goes to 0.75, and 0.5
		// goes to 0.75 as well.
		float rightStop = (stopIndex + 1) * step;

		SnapLTid = LeanTween.value (gameObject, setScroll, scrollPos, rightStop,SnapDuration).id;
	}

	/// <summary>
	/// Tween callback that writes the normalized position each step of the snap.
	/// </summary>
	public void setScroll(float position )
	{
		m_ScrollRect.horizontalNormalizedPosition = position;
	}

	/// <summary>
	/// Returns the element chosen by the last OnValueChanged; this is index 0 until then.
	/// </summary>
	public CarouselElement GetCurrentSelectedElement()
	{
		return m_ElementsInCarousel[HighlightedElementIndex];
	}

	public int GetNuberOfEmlements()
	{
		return m_ElementsInCarousel.Count;
	}
}
