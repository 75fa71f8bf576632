// Part of a plain stand-in for the Unity engine (not Unity's code).
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}
