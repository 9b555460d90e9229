using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one screen at a time. A screen is the Panel at its id (a UiScreenId value) in Screens; an
/// empty slot means the scene has no panel for it. ShowScreen pushes the current screen on the
/// back stack and ShowPreviousScreen pops it. The new panel slides in from one side while the old
/// one slides out the other way; callbacks run once that transition has ended, and the old panel
/// is then hidden.
/// </summary>
public class UIGameplayController : MonoBehaviour {

	public static UIGameplayController Instance;

	/// <summary>
	/// Width of the UI canvas in canvas units; elements slid out of view move by this much.
	/// </summary>
	public static float UICanvasWidth = 1080f;

	/// <summary>
	/// Panels by screen id: Screens[UiScreenId.PAUSE] is the pause panel. Panels rest at local x
	/// 0 and are left active in the scene, so they wake up; all but the first screen are hidden at
	/// Start.
	/// </summary>
	public List<Panel> Screens = new List<Panel>();

	public float AnimationDuration = 0.25f;

	/// <summary>
	/// Swipe sounds, one picked at random for each transition unless the panel has its own.
	/// </summary>
	public List<AudioClip> TransitionSoundFX = new List<AudioClip>();

	/// <summary>
	/// The screen shown; the scene opens on this one.
	/// </summary>
	public int CurrentlyDisplayedScreen = UiScreenId.MAIN_MENU;

	/// <summary>
	/// The back stack, oldest first: the screens that ShowPreviousScreen returns to.
	/// </summary>
	public List<int> LastDisplayedScreens = new List<int>();

	/// <summary>
	/// True while a screen other than the in-run HUD is up, or during a transition.
	/// </summary>
	public bool BlockMobileControls = true;

	private bool m_InTransition;
	private int m_TransitionTweenId = -1;
	private Panel m_OutgoingPanel;
	private System.Action m_OnShown;

	void Awake()
	{
		Instance = this;
		BlockMobileControls = (CurrentlyDisplayedScreen != UiScreenId.IN_GAME);
	}

	void Start()
	{
		Panel current = GetPanel(CurrentlyDisplayedScreen);

		foreach (Panel p in Screens)
		{
			if (p != null && p != current)
				p.gameObject.SetActive(false);
		}

		if (current != null)
		{
			current.gameObject.SetActive(true);
			ShowMoneyWidgetFor(current);
		}
	}

	public void ShowScreen(int screenId)
	{
		ShowScreen(screenId, null);
	}

	/// <summary>
	/// Asking for the screen already shown pushes nothing.
	/// </summary>
	public void ShowScreen(int screenId, System.Action onShown)
	{
		if (screenId != CurrentlyDisplayedScreen)
			LastDisplayedScreens.Add(CurrentlyDisplayedScreen);

		DisplayScreen(screenId, false, onShown);
	}

	public void ShowPreviousScreen()
	{
		ShowPreviousScreen(1, null);
	}

	public void ShowPreviousScreen(System.Action onShown)
	{
		ShowPreviousScreen(1, onShown);
	}

	/// <summary>
	/// Goes back depth screens: 2 skips the screen before the previous one.
	/// </summary>
	public void ShowPreviousScreen(int depth)
	{
		ShowPreviousScreen(depth, null);
	}

	/// <summary>
	/// With an empty back stack the current screen stays, and onShown still runs.
	/// </summary>
	private void ShowPreviousScreen(int depth, System.Action onShown)
	{
		int screenId = CurrentlyDisplayedScreen;

		for (int i = 0; i < depth && LastDisplayedScreens.Count > 0; i++)
		{
			screenId = LastDisplayedScreens[LastDisplayedScreens.Count - 1];
			LastDisplayedScreens.RemoveAt(LastDisplayedScreens.Count - 1);
		}

		DisplayScreen(screenId, true, onShown);
	}

	private void DisplayScreen(int screenId, bool backwards, System.Action onShown)
	{
		// A transition still running is ended first, its callback included.
		if (m_InTransition)
		{
			LeanTween.cancel(m_TransitionTweenId);
			EndTransition();
		}

		Panel previous = GetPanel(CurrentlyDisplayedScreen);
		Panel next = GetPanel(screenId);

		CurrentlyDisplayedScreen = screenId;
		BlockMobileControls = true;

		m_InTransition = true;
		m_OutgoingPanel = previous;
		m_OnShown = onShown;

		if (next == previous)
		{
			EndTransition();
			return;
		}

		if (next == null)
		{
			Debug.LogWarning("No panel for screen " + screenId);
		}
		else
		{
			next.gameObject.SetActive(true);
			ShowMoneyWidgetFor(next);
		}

		if (next != null && next.OverrideSwipeInSound != null)
			SoundManager.Instance.Play(next.OverrideSwipeInSound);
		else if (TransitionSoundFX.Count > 0)
			SoundManager.Instance.Play(TransitionSoundFX[Random.Range(0, TransitionSoundFX.Count)]);

		// Forward, the new panel comes in from the right and the old one leaves to the left; back,
		// the other way round.
		float side = backwards ? -UICanvasWidth : UICanvasWidth;

		m_TransitionTweenId = LeanTween.value(gameObject, (float t) => {
			if (next != null)
				SetLocalX(next, Mathf.Lerp(side, 0f, t));
			if (previous != null)
				SetLocalX(previous, Mathf.Lerp(0f, -side, t));
		}, 0f, 1f, AnimationDuration).setOnComplete(EndTransition).id;
	}

	private void EndTransition()
	{
		Panel current = GetPanel(CurrentlyDisplayedScreen);

		if (m_OutgoingPanel != null && m_OutgoingPanel != current)
		{
			m_OutgoingPanel.gameObject.SetActive(false);
			SetLocalX(m_OutgoingPanel, 0f);
		}
		if (current != null)
			SetLocalX(current, 0f);

		BlockMobileControls = (CurrentlyDisplayedScreen != UiScreenId.IN_GAME);

		System.Action onShown = m_OnShown;
		m_InTransition = false;
		m_OutgoingPanel = null;
		m_OnShown = null;

		if (onShown != null)
			onShown();
	}

	private Panel GetPanel(int screenId)
	{
		if (screenId < 0 || screenId >= Screens.Count)
			return null;

		return Screens[screenId];
	}

	private void ShowMoneyWidgetFor(Panel panel)
	{
		if (OverlayMoneyWidget.Instance != null)
			OverlayMoneyWidget.Instance.MoneyWidgetGO.SetActive(panel.ShowMoneyWidget);
	}

	private static void SetLocalX(Panel panel, float x)
	{
		Vector3 position = panel.transform.localPosition;
		position.x = x;
		panel.transform.localPosition = position;
	}
}
