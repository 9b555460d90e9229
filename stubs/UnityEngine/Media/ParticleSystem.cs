// Stand-in for UnityEngine.ParticleSystem: plain play state and emission flag, no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
		}

		bool emissionEnabled = true;
		bool playing;

		public Color startColor { get; set; } = Color.white;
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
