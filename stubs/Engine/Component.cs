// Part of a plain stand-in for the Unity engine (not Unity's code): Component, Behaviour, MonoBehaviour, coroutines, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string tag) { return go.tag == tag; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		/// <summary>Called once a frame, after LateUpdate, while the object is active (and a Behaviour enabled).</summary>
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (value == mEnabled)
					return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && go.live)
				{
					if (value)
						EngineHost.Activate(mb);
					else
						EngineHost.Disable(mb);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enableSent, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs the routine up to its first yield at once; stops when the object is destroyed or deactivated.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(routine);
			coroutines.Add(co);
			co.Advance();
			if (co.done)
				coroutines.Remove(co);
			return co;
		}

		/// <summary>Stops the coroutine running this very enumerator.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.routine == routine)
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		/// <summary>Stops the coroutine that StartCoroutine returned.</summary>
		public void StopCoroutine(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		/// <summary>Calls the method (any access level) once time seconds have passed, on a frame the object is active.</summary>
		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = EngineHost.clock + time });
		}

		/// <summary>Whether a call of that method is waiting.</summary>
		public bool IsInvoking(string methodName)
		{
			return EngineHost.invokes.Exists(i => i.target == this && i.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal bool done;
		internal double resumeAt;
		internal int lastFrame;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		/// <summary>One step: yield null waits a frame, WaitForSeconds until Time.time has moved on that far; an exception is logged and ends the coroutine.</summary>
		internal void Advance()
		{
			lastFrame = EngineHost.frame;
			bool more = false;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (!more)
			{
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? EngineHost.clock + wait.seconds : 0d;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute() { }
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}
}
