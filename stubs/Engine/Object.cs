// Part of a plain stand-in for the Unity engine (not Unity's code): Object, with destroying, cloning and finding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string mName = "";

		public virtual string name { get { return mName; } set { mName = value; } }

		/// <summary>Destroyed at the end of the frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if ((object)obj != null && !obj.destroyed)
				EngineHost.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, EngineHost.clock + t));
		}

		/// <summary>
		/// Here the root of a child object is marked and nothing is logged. Unity honours
		/// DontDestroyOnLoad only for root GameObjects or components on them, and warns when it is
		/// given anything else.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>What lies on active scene objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.LiveObjects())
			{
				if (go is T)
					found.Add(go as T);
				foreach (Component c in go.components)
					if (c is T)
						found.Add(c as T);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}

		/// <summary>Clones the whole tree of a GameObject (or of a component's object) into the scene.</summary>
		private static Object Clone(Object original, KeyValuePair<Vector3, Quaternion>? pose)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
			copy.transform.position = pose.HasValue ? pose.Value.Key : source.transform.position;
			copy.transform.rotation = pose.HasValue ? pose.Value.Value : source.transform.rotation;
			EngineHost.Refresh(copy);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			Transform from = source.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in from.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentT = to;
				to.children.Add(childCopy.transform);
			}
			return copy;
		}

		/// <summary>Scripts copy their serialized fields; engine components all but the engine's bookkeeping.</summary>
		private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || Serialized(f))
						f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
			}
			if (from is Behaviour)
				((Behaviour)to).mEnabled = ((Behaviour)from).mEnabled;
		}

		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		/// <summary>References into the cloned tree lead to the clones; containers and serializable classes are copied.</summary>
		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			Object uo = value as Object;
			if ((object)uo != null)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(CopyValue(item, map, depth));
				return list;
			}
			// A Dictionary field is copied into the clone here. Unity's serializer does not
			// serialize dictionaries, so in Unity a cloned script keeps such a field as its own
			// constructor and field initializers left it.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)value)
					dict[e.Key] = CopyValue(e.Value, map, depth);
				return dict;
			}
			if (SerializableClass(type) && depth < 10)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map, depth + 1);
				return copy;
			}
			return value;
		}

		internal static bool SerializableClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
				&& type.Assembly != typeof(object).Assembly && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		/// <summary>As the editor's serializer leaves them: null serialized fields become empty arrays, lists, strings or new serializable objects.</summary>
		internal static void FillDefaults(object target, Type type, int depth)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f))
						continue;
					Type ft = f.FieldType;
					object v = f.GetValue(target);
					if (v == null)
					{
						if (ft == typeof(string))
							v = "";
						else if (ft.IsArray && ft.GetArrayRank() == 1)
							v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
							v = Activator.CreateInstance(ft);
						else if (SerializableClass(ft) && depth < 10)
							v = Activator.CreateInstance(ft, true);
						f.SetValue(target, v);
					}
					if (v != null && SerializableClass(v.GetType()) && depth < 10)
						FillDefaults(v, v.GetType(), depth + 1);
				}
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
