// Part of a plain stand-in for the Unity engine (not Unity's code).
namespace UnityEngine
{
	/// <summary>No physics engine: the host sends OnTriggerEnter messages with a collider itself.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
