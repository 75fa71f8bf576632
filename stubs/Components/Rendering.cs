// Part of a plain stand-in for the Unity engine (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Shader properties are only kept; nothing renders.</summary>
	public class Material : Object
	{
		internal Renderer owner;
		private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		private Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mColors = new Dictionary<string, Color>(source.mColors);
			mOffsets = new Dictionary<string, Vector2>(source.mOffsets);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetColor(string name, Color value) { mColors[name] = value; }
		public Color GetColor(string name) { Color c; mColors.TryGetValue(name, out c); return c; }
		public void SetTextureOffset(string name, Vector2 value) { mOffsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; mOffsets.TryGetValue(name, out v); return v; }
	}

	/// <summary>Reading material first gives the renderer its own copy of sharedMaterial; a clone of the renderer makes its own again.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.owner != this)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				if (value != null)
					value.owner = this;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	/// <summary>A blank placeholder image.</summary>
	public class Sprite : Object
	{
	}

	/// <summary>Camera.main is the first enabled camera on an active object tagged "MainCamera".</summary>
	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get
			{
				foreach (Camera cam in Object.FindObjectsOfType<Camera>())
				{
					if (cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera")
						return cam;
				}
				return null;
			}
		}
	}

	/// <summary>Draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
