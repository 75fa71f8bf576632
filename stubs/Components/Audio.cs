// Part of a plain stand-in for the Unity engine (not Unity's code).
namespace UnityEngine
{
	/// <summary>A silent placeholder clip; name it to tell clips apart.</summary>
	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing. What it plays is kept; lastOneShot (not in Unity) is the last clip given to PlayOneShot.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
