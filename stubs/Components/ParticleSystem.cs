// Part of a plain stand-in for the Unity engine (not Unity's code).
namespace UnityEngine
{
	/// <summary>Emits nothing; only whether it plays is kept.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
