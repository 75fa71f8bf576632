// Part of a plain stand-in for the Unity engine (not Unity's code): Transform, world and local pose through the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>
	/// Unlike Unity's Transform, this one is not enumerable, so a foreach over a transform's
	/// children does not compile; children are reached only through childCount and GetChild.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>The scales multiplied down the chain (rotation ignored).</summary>
		internal Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>With worldPositionStays the world position, rotation and scale are kept.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null)
				parentT.children.Remove(this);
			parentT = parent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.Refresh(gameObject);
		}

		private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>A child by name, or a path of names split by '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, position);
			return parentT == null ? p : parentT.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = parentT == null ? position : parentT.InverseTransformPoint(position);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		/// <summary>Self turns about the object's own axes, World about the world's.</summary>
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
	}
}
