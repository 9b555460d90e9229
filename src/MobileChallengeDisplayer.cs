/*
 * Slides a challenge widget in and out horizontally with LeanTween, playing a sound on each slide.
 * Showing refreshes its text, slides it to x = 0 and then shows progression. Hiding sends it off
 * to the right, and the reward path re-centres it, attempts the reward and hides it again two
 * seconds later.
 */
using System;
using UnityEngine;

public class MobileChallengeDisplayer : MonoBehaviour
{
	public ChallengeDisplayer m_ChallengeDisplayer;

	public AudioClip WidgetSlideInSound;
	public AudioClip WidgetSlideOutSound;

	/// <summary>
	/// Id of the current slide tween, or -1 when none has been started; cancelling it first keeps
	/// two tweens from driving x at once.
	/// </summary>
	int ltid = -1;

	public void HideWidgetInstantly()
	{
		m_ChallengeDisplayer.ChestGO.SetActive(false);
		// Puts the widget one canvas width off to the left at once, so the next DisplayWidget
		// slides in from that side.
		m_ChallengeDisplayer.transform.localPosition = new Vector3(-UIGameplayController.UICanvasWidth, m_ChallengeDisplayer.transform.localPosition.y, m_ChallengeDisplayer.transform.localPosition.z);
	}
	public void DisplayWidget()
	{
		m_ChallengeDisplayer.ChestGO.SetActive(true);
		SoundManager.Instance.Play(WidgetSlideInSound);
		m_ChallengeDisplayer.DisplayInformations();

		if (ltid != -1)
			LeanTween.cancel(ltid);

		// Progression is shown only after the 0.5 second slide completes.
		ltid = LeanTween.moveLocalX(m_ChallengeDisplayer.gameObject, 0.0f, 0.5f).setEase(LeanTweenType.easeInOutCirc).setOnComplete((System.Object w) =>
		{
			m_ChallengeDisplayer.DisplayProgression();
		}).id;
	}

	public void HideWidget()
	{
		SoundManager.Instance.Play(WidgetSlideOutSound);
		
		if(ltid != -1)
			LeanTween.cancel(ltid);

		ltid = LeanTween.moveLocalX(m_ChallengeDisplayer.gameObject, UIGameplayController.UICanvasWidth, 0.25f).id;
	}

	public void TryOpenReward()
	{
		PanelGameOver.Instance.AddTimeBeforeNextWidget();

		// This tween's id is not stored in ltid, so HideWidget and DisplayWidget do not cancel it;
		// after 0.15 seconds it attempts the reward and schedules HideWidget 2 seconds later.
		LeanTween.moveLocalX(m_ChallengeDisplayer.gameObject, 0.0f, 0.15f).setOnComplete((System.Object w) =>
		{
			m_ChallengeDisplayer.TryObtainReward();
			Invoke("HideWidget", 2f);
		});
	}
}
