/*
 * Presents a finished mission: it hides all medals, shows the best and session times, pops in the
 * new-record badge on a better time, then plays a medal sequence. The sequence is chained through
 * Invoke and tween callbacks: animPart1 runs 1.5 seconds later for the completion medal, its
 * finished tween calls animPart2 for the no-kill medal, which leads to animPart3 for the
 * perfect-time medal. A session that is not completed stops after animPart1 with the missing-medal
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSuccessMission : Panel 
{
	public static PanelSuccessMission Instance;

	public GameObject NewHighScoreGO;
	public Text       OldRecord;
	public Text       SessionTime;

	public GameObject OldCompletedMedal;
	public GameObject OldPerfectTimeMedal;
	public GameObject OldNoKillMedal;

	public GameObject CurrentSessionCompletedMedal;
	public GameObject CurrentSessionPerfectTimeMedal;
	public GameObject CurrentSessionNoKillMedal;

	public Mission MissionToDisplay;
	public MissionResult CurrentSessionResult;

	public AudioClip SoundCompleted;
	public AudioClip SoundNoKill;
	public AudioClip SoundPerfectTime;
	public AudioClip MissingMedalSound;
	public AudioClip PerfectSound;
	public AudioClip WaitSound;
	public AudioClip NewRecord;

	private void Awake()
	{
		PanelSuccessMission.Instance = this;
	}

	public void SetMissionAndDisplayissionInformations(Mission m, MissionResult sessionResult)
	{
		NewHighScoreGO.SetActive(false);
		OldCompletedMedal.SetActive(false);
		OldPerfectTimeMedal.SetActive(false);
		OldNoKillMedal.SetActive(false);
		CurrentSessionCompletedMedal.SetActive(false);
		CurrentSessionPerfectTimeMedal.SetActive(false);
		CurrentSessionNoKillMedal.SetActive(false);

		// With a null mission the previous MissionToDisplay is kept and the best-time text is left
		// as it was.
		if(m != null)
		{
			MissionToDisplay = m;

			// A CompletionTime of -1 means there is no recorded time yet.
			if(m.Result.CompletionTime == -1)
			{
				OldRecord.text = string.Empty;
			}
			else
			{
				OldRecord.text = "BEST : " + Toolbox.GetStringFromTime(m.Result.CompletionTime);
			}
		}

		SessionTime.text = Toolbox.GetStringFromTime(sessionResult.CompletionTime);
		CurrentSessionResult = sessionResult;

		float oldTime = MissionToDisplay.Result.CompletionTime;

		// The badge is activated at zero scale in every case, so it stays invisible unless the
		// record tween below grows it.
		NewHighScoreGO.SetActive(true);
		NewHighScoreGO.transform.localScale = Vector3.zero;

		// A lower time is better. Example: a best of 42.0 and a session of 38.5 pops the badge,
		// and so does any session when the best is -1.
		if(CurrentSessionResult.CompletionTime < oldTime || oldTime == -1)
		{
			LeanTween.scale(NewHighScoreGO, new Vector3 (1.5f, 1.5f, 1.5f), 0.2f).setOnComplete
			(
				delegate (System.Object x)
				{
					SoundManager.Instance.Play(NewRecord);
					LeanTween.scale(NewHighScoreGO, new Vector3 (1, 1, 1), 0.3f).setEase(LeanTweenType.easeInOutCubic);
				}
			);
		}

		SoundManager.Instance.Play(WaitSound);
		// Invoke finds the method by its name, so renaming animPart1 or animPart3 breaks the
		// chain.
		Invoke("animPart1", 1.5f);
	}

	public void animPart1()
	{
		if(CurrentSessionResult.Completed)
		{
			CurrentSessionCompletedMedal.SetActive(true);

			CurrentSessionCompletedMedal.transform.localScale = Vector3.zero;
			LeanTween.scale(CurrentSessionCompletedMedal, new Vector3 (1.5f, 1.5f, 1.5f), 0.2f).setOnComplete
			(
				delegate (System.Object x)
				{
					SoundManager.Instance.Play(SoundCompleted);
					LeanTween.scale(CurrentSessionCompletedMedal, new Vector3 (1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutCubic).setOnComplete
					(
						delegate (System.Object y)
						{
							animPart2();
						}
					);
				}
			);

		}
		else
		{
			SoundManager.Instance.Play(MissingMedalSound);
		}
	}

	public void animPart2()
	{
		if(CurrentSessionResult.CompletedNoKill)
		{
			SoundManager.Instance.Play(SoundNoKill);
			CurrentSessionNoKillMedal.SetActive(true);

			CurrentSessionNoKillMedal.transform.localScale = Vector3.zero;
			LeanTween.scale(CurrentSessionNoKillMedal, new Vector3 (1.5f, 1.5f, 1.5f), 0.2f).setOnComplete
			(
				delegate (System.Object x)
				{
					LeanTween.scale(CurrentSessionNoKillMedal, new Vector3 (1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutCubic).setOnComplete
					(
						delegate (System.Object y)
						{
							animPart3();
						}
					);
				}
			);
		}
		else
		{
			// Without a no-kill medal the sequence still moves on to the perfect-time check after
			// half a second.
			Invoke("animPart3", 0.5f);
			SoundManager.Instance.Play(MissingMedalSound);
		}
	}

	public void animPart3()
	{
		// The time must be strictly under TimeForPerfect; a time equal to it earns no medal.
		if(CurrentSessionResult.CompletionTime < MissionToDisplay.TimeForPerfect)
		{
			SoundManager.Instance.Play(SoundPerfectTime);
			CurrentSessionPerfectTimeMedal.SetActive(true);

			CurrentSessionPerfectTimeMedal.transform.localScale = Vector3.zero;
			LeanTween.scale(CurrentSessionPerfectTimeMedal, new Vector3 (1.5f, 1.5f, 1.5f), 0.2f).setOnComplete
			(
				delegate (System.Object x)
				{
					LeanTween.scale(CurrentSessionPerfectTimeMedal, new Vector3 (1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeInOutCubic).setOnComplete
					(
						delegate (System.Object y)
						{
							SoundManager.Instance.Play(PerfectSound);
						}
					);
				}
			);
		}
		else
		{
			SoundManager.Instance.Play(MissingMedalSound);
		}
	}
}
