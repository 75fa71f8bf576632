// Part of a plain stand-in for the Unity engine (not Unity's code): the frame loop, messages, Time, Input, Debug, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the stand-in (not a Unity API): frames, clearing the scene, prefabs, key presses.</summary>
	public static class EngineHost
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static double clock;
		internal static int frame;
		internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
		private static string sPendingScene;
		private static string sPrefsFolder;
		private static Dictionary<(Type, string, bool), MethodInfo> sMethods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>The active scene's name; a host may set the starting scene's name.</summary>
		public static string SceneName { get; set; } = "Game";

		/// <summary>Folder of the PlayerPrefs file; null keeps them in memory only.</summary>
		public static string PrefsFolder
		{
			get { return sPrefsFolder; }
			set { sPrefsFolder = value; PlayerPrefs.Load(); }
		}

		/// <summary>One frame: Start, Update, coroutines and Invoke, LateUpdate, engine components, destroys, scene load.</summary>
		public static void Step(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)clock;
			keysNow = keysNext;
			keysNext = new HashSet<KeyCode>();

			List<MonoBehaviour> scripts = LiveScripts();
			foreach (MonoBehaviour mb in scripts)
			{
				if (!mb.started && mb.awoken && mb.mEnabled && mb.go.live && !mb.destroyed)
				{
					mb.started = true;
					IEnumerator routine = Send(mb, "Start") as IEnumerator;
					if (routine != null)
						mb.StartCoroutine(routine);
				}
			}
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.mEnabled && mb.go.live && !mb.destroyed)
					Send(mb, "Update");

			foreach (MonoBehaviour mb in LiveScripts())
			{
				foreach (Coroutine co in mb.coroutines.ToArray())
				{
					if (co.done || co.lastFrame >= frame || clock + 1e-5 < co.resumeAt || !mb.go.live || mb.destroyed)
						continue;
					co.Advance();
					if (co.done)
						mb.coroutines.Remove(co);
				}
			}
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.target.destroyed)
					invokes.Remove(inv);
				else if (clock + 1e-5 >= inv.due && inv.target.go.live)
				{
					invokes.Remove(inv);
					MethodInfo m = FindMethod(inv.target.GetType(), inv.method, false);
					if (m == null)
						Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
					else
						Call(inv.target, m, null);
				}
			}

			foreach (MonoBehaviour mb in scripts)
				if (mb.started && mb.mEnabled && mb.go.live && !mb.destroyed)
					Send(mb, "LateUpdate");

			foreach (GameObject go in LiveObjects())
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (go.live && !c.destroyed && (b == null || b.mEnabled))
						c.EngineUpdate();
				}
			}

			for (int guard = 0; guard < 100; guard++)
			{
				List<KeyValuePair<Object, double>> due = pendingDestroys.FindAll(p => p.Value <= clock + 1e-5);
				if (due.Count == 0)
					break;
				pendingDestroys.RemoveAll(p => p.Value <= clock + 1e-5);
				foreach (KeyValuePair<Object, double> p in due)
					DestroyNow(p.Key);
			}
			keysNow.Clear();

			if (sPendingScene != null)
			{
				string scene = sPendingScene;
				sPendingScene = null;
				DestroyAll(true);
				SceneName = scene;
			}
		}

		/// <summary>Steps frames of deltaTime until that many seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < frames; i++)
				Step(deltaTime);
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too), sets Time.time to 0, forgets key presses.</summary>
		public static void Clear()
		{
			DestroyAll(false);
			objects.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			sPendingScene = null;
			keysNext.Clear();
			keysNow.Clear();
			clock = 0d;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Random.rng = new System.Random(0);
		}

		/// <summary>An object outside the scene: not found, no messages; what is put under it belongs to it.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name, false);
			go.prefab = true;
			objects.Remove(go);
			return go;
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		internal static void LoadScene(string name) { sPendingScene = name; }

		internal static List<GameObject> LiveObjects()
		{
			return objects.FindAll(go => go.live);
		}

		private static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.live)
					foreach (Component c in go.components)
						if (c is MonoBehaviour)
							list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>Sends Awake/OnEnable or OnDisable to the tree below go where its active state in the scene changed.</summary>
		internal static void Refresh(GameObject go)
		{
			bool now = !go.destroyed && go.activeInHierarchy && !go.IsPrefab;
			if (now != go.live)
			{
				go.live = now;
				foreach (Component c in go.components.ToArray())
				{
					if (go.live != now || c.destroyed)
						continue;
					if (now)
						Activate(c);
					else
						Deactivate(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.mEnabled && !mb.enableSent && mb.go.live && !mb.destroyed)
			{
				mb.enableSent = true;
				Send(mb, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableSent)
				return;
			mb.enableSent = false;
			Send(mb, "OnDisable");
		}

		private static void Deactivate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			Disable(mb);
			foreach (Coroutine co in mb.coroutines)
				co.done = true;
			mb.coroutines.Clear();
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyTree(go);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				go.transform.parentT = null;
				return;
			}
			Component c = obj as Component;
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (c == null)
			{
				obj.destroyed = true;
				return;
			}
			if (c.go.live)
				Deactivate(c);
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		private static void DestroyTree(GameObject go)
		{
			if (go.live)
			{
				go.live = false;
				foreach (Component c in go.components.ToArray())
					Deactivate(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Every scene object, but for DontDestroyOnLoad ones when loading a scene.</summary>
		private static void DestroyAll(bool keepMarked)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !(keepMarked && go.keepOnLoad))
					DestroyNow(go);
		}

		/// <summary>The method of that name on the type or a base type, any access level; with an argument a one-parameter method comes first.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			(Type, string, bool) key = (type, name, withArgument);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found))
				return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && (none == null || one == null); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null)
						none = m;
					else if (n == 1 && one == null)
						one = m;
				}
			}
			found = withArgument ? one ?? none : none ?? one;
			sMethods[key] = found;
			return found;
		}

		private static object Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, false);
			return m == null || m.GetParameters().Length != 0 ? null : Call(mb, m, null);
		}

		/// <summary>Calls the method; an exception it throws is logged and the frame goes on, as in Unity.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Space = 32
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysNow.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get { return EngineHost.SceneName; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(); }

		/// <summary>At the end of the frame everything but DontDestroyOnLoad objects goes and the scene takes the new name.</summary>
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
	}
}
