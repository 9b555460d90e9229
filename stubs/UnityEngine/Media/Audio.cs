// Stand-in for UnityEngine.AudioClip and UnityEngine.AudioSource: plain data, no sound is played.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float pitch { get; set; } = 1f;
		public float spatialBlend { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when a non-looping
		/// clip ends. PlayOneShot does nothing.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
