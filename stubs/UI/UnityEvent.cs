// Part of a plain stand-in for the Unity engine (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Runtime listeners only, called in the order they were added.</summary>
	[Serializable]
	public class UnityEvent
	{
		private List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			mListeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in mListeners.ToArray())
				call();
		}
	}
}
