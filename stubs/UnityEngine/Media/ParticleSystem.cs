// Stand-in for UnityEngine.ParticleSystem: no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			public bool enabled { set { } }
		}

		public Color startColor { get; set; } = Color.white;
		/// <summary>
		/// Setting emission.enabled, Play and Stop have no effect here, unlike Unity, where they
		/// control particle emission.
		/// </summary>
		public EmissionModule emission { get { return new EmissionModule(); } }

		public void Play() { }
		public void Stop() { }
	}
}
