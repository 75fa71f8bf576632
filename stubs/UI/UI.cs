// Part of a plain stand-in for the Unity engine (not Unity's code).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>Draws nothing; the values are only kept.</summary>
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	/// <summary>Nothing clicks it: a click is onClick.Invoke().</summary>
	public class Button : Behaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public bool interactable = true;

		private ButtonClickedEvent mOnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return mOnClick; }
			set { mOnClick = value; }
		}
	}
}
