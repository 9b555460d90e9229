/*
 * Plays or stops an ambient AudioSource according to UserConfig.AmbiantSound, and fades its volume
 * with LeanTween. Awake publishes the static Instance. Only one fade runs at a time, because each
 * new fade cancels the previous one by its stored id.
 */
using UnityEngine;

public class AmbiantSound : MonoBehaviour {
	public static AmbiantSound Instance;

	private AudioSource m_AudioSource;
	/// <summary>
	/// A value of -1 means no fade has been started yet.
	/// </summary>
	private int ltid = -1;

	void Awake()
	{
		Instance = this;
		m_AudioSource = GetComponent<AudioSource> ();
	}

	void Start()
	{
		CheckAmbientState ();
	}

	public void CheckAmbientState()
	{
		if (!UserConfig.AmbiantSound)
		{
			m_AudioSource.Stop ();
			return;
		}

		if (!m_AudioSource.isPlaying)
		{
			m_AudioSource.Play ();
			return;
		}
	}

	public void FadeInVolume(float duration)
	{
		// Tweens up from silence to the source's current volume, so that volume is the target.
		FadeVolume (0f, m_AudioSource.volume, duration);
	}

	public void FadeVolume(float fromVolume, float toVolume, float duration)
	{
		if (ltid != -1)
			LeanTween.cancel (ltid);

		ltid = LeanTween.value (gameObject, updateVolume, fromVolume, toVolume, duration).id;
	}

	void updateVolume(float v)
	{
		m_AudioSource.volume = v;
	}
}
