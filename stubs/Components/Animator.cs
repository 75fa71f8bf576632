// Part of a plain stand-in for the Unity engine (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
	}

	/// <summary>No controller plays: parameters are only kept, IK calls accepted. A trigger reads back through GetBool.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;

		private Dictionary<string, bool> mBools = new Dictionary<string, bool>();
		private Dictionary<string, int> mInts = new Dictionary<string, int>();
		private Dictionary<string, float> mFloats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { mBools[name] = value; }
		/// <summary>
		/// A name never set reads as false here (0 for GetInteger and GetFloat), while Unity also
		/// logs a warning that the parameter does not exist.
		/// </summary>
		public bool GetBool(string name) { bool v; mBools.TryGetValue(name, out v); return v; }
		public void SetTrigger(string name) { mBools[name] = true; }
		public void SetInteger(string name, int value) { mInts[name] = value; }
		public int GetInteger(string name) { int v; mInts.TryGetValue(name, out v); return v; }
		public void SetFloat(string name, float value) { mFloats[name] = value; }
		public float GetFloat(string name) { float v; mFloats.TryGetValue(name, out v); return v; }

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f) { }
	}
}
