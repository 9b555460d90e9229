using UnityEngine;

/// <summary>
/// Background music: the Intro clip once, then the AudioSource's own clip in a loop. It follows the
/// ambient sound setting, as AmbiantSound does.
/// </summary>
public class BackgroundMusicManager : MonoBehaviour {

	public static BackgroundMusicManager Instance;

	public AudioClip Intro;

	private AudioSource m_AudioSource;
	private AudioClip m_Loop;
	private float m_Volume;
	private int ltid = -1;

	void Awake()
	{
		Instance = this;
		m_AudioSource = GetComponent<AudioSource>();
		m_Loop = m_AudioSource.clip;
		// The volume set on the source is the full volume that fades come back to.
		m_Volume = m_AudioSource.volume;
	}

	void Start()
	{
		CheckAmbientState();
	}

	/// <summary>
	/// Stops the music when the setting is off; starts it, intro first, when it is on and nothing
	/// plays, so repeat calls never restart it.
	/// </summary>
	public void CheckAmbientState()
	{
		if (!UserConfig.AmbiantSound)
		{
			CancelInvoke("PlayLoop");
			m_AudioSource.Stop();
			return;
		}

		if (!m_AudioSource.isPlaying)
		{
			if (Intro != null)
			{
				m_AudioSource.clip = Intro;
				m_AudioSource.loop = false;
				m_AudioSource.Play();
				Invoke("PlayLoop", Intro.length);
			}
			else
			{
				PlayLoop();
			}
		}
	}

	/// <summary>
	/// Goes straight to the loop, if the setting lets music play.
	/// </summary>
	public void SkipIntro()
	{
		CancelInvoke("PlayLoop");

		if (UserConfig.AmbiantSound)
			PlayLoop();
	}

	/// <summary>
	/// Fades from silence up to the full volume.
	/// </summary>
	public void FadeInVolume(float duration)
	{
		FadeVolume(0f, m_Volume, duration);
	}

	/// <summary>
	/// Fades from the current volume down to silence; the music keeps playing.
	/// </summary>
	public void FadeOutVolume(float duration)
	{
		FadeVolume(m_AudioSource.volume, 0f, duration);
	}

	/// <summary>
	/// A new fade cancels the one running, so they never fight over the volume.
	/// </summary>
	private void FadeVolume(float fromVolume, float toVolume, float duration)
	{
		if (ltid != -1)
			LeanTween.cancel(ltid);

		ltid = LeanTween.value(gameObject, updateVolume, fromVolume, toVolume, duration).id;
	}

	void updateVolume(float v)
	{
		m_AudioSource.volume = v;
	}

	private void PlayLoop()
	{
		m_AudioSource.clip = m_Loop;
		m_AudioSource.loop = true;
		m_AudioSource.Play();
	}
}
