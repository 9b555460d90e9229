using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one running challenge (RunningChallengeIndex 1 = Daily1, 2 = Daily2, 3 = Weekly): its
/// text, reward, time left and a progress bar, and hands out its reward once it is won.
/// </summary>
public class ChallengeDisplayer : MonoBehaviour
{
	public int RunningChallengeIndex = 1;

	public GameObject ChestGO;
	public AudioClip FillSound;

	public Text m_Description;
	public Text m_Reward;
	public Text m_TimeLeft;

	/// <summary>
	/// Scaled on x from 0 (no progress) to 1 (done).
	/// </summary>
	public Transform m_ProgressBar;

	private int m_FillTweenId = -1;

	private Challenge RunningChallenge
	{
		get
		{
			switch (RunningChallengeIndex)
			{
			case 1:
				return ChallengesManager.Instance.Daily1;
			case 2:
				return ChallengesManager.Instance.Daily2;
			case 3:
				return ChallengesManager.Instance.Weekly;
			}

			Debug.LogError("[ChallengeDisplayer] Unknown challenge index : " + RunningChallengeIndex);
			return null;
		}
	}

	public void DisplayInformations()
	{
		Challenge c = RunningChallenge;
		if (c == null)
			return;

		m_Description.text = c.Description;
		m_Reward.text = c.reward != null ? c.reward.money.ToString() : "0";
		m_TimeLeft.text = GetTimeLeftString(c.ExpirationDate - DateTime.Now);
	}

	public void DisplayProgression()
	{
		DisplayProgression(false);
	}

	/// <summary>
	/// Fills the bar up to the current progression, with the fill sound; in silence the bar is set
	/// at once.
	/// </summary>
	public void DisplayProgression(bool inSilence)
	{
		Challenge c = RunningChallenge;
		if (c == null)
			return;

		float progression = c.IsWon ? 1.0f : Mathf.Clamp01(c.GetProgression());

		if (m_FillTweenId != -1)
			LeanTween.cancel(m_FillTweenId);
		m_FillTweenId = -1;

		if (inSilence)
		{
			Vector3 scale = m_ProgressBar.localScale;
			m_ProgressBar.localScale = new Vector3(progression, scale.y, scale.z);
		}
		else
		{
			SoundManager.Instance.Play(FillSound);
			m_FillTweenId = LeanTween.scaleX(m_ProgressBar.gameObject, progression, FillSound.length).id;
		}
	}

	/// <summary>
	/// Gives the reward of a won challenge whose reward was not collected yet, then saves the
	/// challenges. Anything else does nothing.
	/// </summary>
	public void TryObtainReward()
	{
		Challenge c = RunningChallenge;
		if (c == null || !c.IsWon || c.RewardCollected)
			return;

		c.RewardCollected = true;

		if (c.reward != null)
		{
			if (c.reward.money != 0)
				UserCollection.Instance.AddMoney(c.reward.money);
			if (c.reward.unlockable != null)
				UserCollection.Instance.AddItemToCollection(c.reward.unlockable);
		}

		ChallengesManager.Instance.SaveAllChallenges();
	}

	/// <summary>
	/// "2d 05h" past a day, else "hh:mm:ss"; an expired challenge shows "00:00:00".
	/// </summary>
	private string GetTimeLeftString(TimeSpan left)
	{
		if (left < TimeSpan.Zero)
			left = TimeSpan.Zero;

		if (left.TotalDays >= 1)
			return string.Format("{0}d {1:D2}h", left.Days, left.Hours);

		return string.Format("{0:D2}:{1:D2}:{2:D2}", left.Hours, left.Minutes, left.Seconds);
	}
}
