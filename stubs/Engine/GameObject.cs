// Part of a plain stand-in for the Unity engine (not Unity's code): GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool live;        // active in the scene, messages sent
		internal bool prefab;      // root of a prefab: it and its tree stay outside the scene
		internal bool keepOnLoad;  // DontDestroyOnLoad
		private bool mActiveSelf = true;
		private Transform mTransform;

		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when given a tag not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.go = this;
			components.Add(mTransform);
			this.live = live;
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mActiveSelf; } internal set { mActiveSelf = value; } }

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsPrefab { get { return mTransform.root.gameObject.prefab; } }

		public void SetActive(bool value)
		{
			if (value == mActiveSelf)
				return;
			mActiveSelf = value;
			EngineHost.Refresh(this);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		/// <summary>This object first, then its parents; only active objects are searched.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			if (c is MonoBehaviour)
				FillDefaults(c, typeof(T), 0);
			components.Add(c);
			if (live)
				EngineHost.Activate(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls the method on every script of an active object, any access level, the value converted to the parameter's type.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (live)
			{
				foreach (Component c in components.ToArray())
				{
					MethodInfo m = c is MonoBehaviour ? EngineHost.FindMethod(c.GetType(), methodName, value != null) : null;
					if (m == null)
						continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
					EngineHost.Call(c, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		private static object Convert(object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				return System.Convert.ChangeType(value, type);
			return value;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.LiveObjects())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.LiveObjects())
				if (go.tag == tag)
					found.Add(go);
			return found.ToArray();
		}
	}
}
