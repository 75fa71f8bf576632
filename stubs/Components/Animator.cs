// Part of a plain stand-in for the Unity engine (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
	}

	/// <summary>No controller plays: parameters and IK goals are only kept. A trigger reads back through GetBool.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;

		private Dictionary<string, bool> mBools = new Dictionary<string, bool>();
		private Dictionary<string, int> mInts = new Dictionary<string, int>();
		private Dictionary<string, float> mFloats = new Dictionary<string, float>();
		private Dictionary<AvatarIKGoal, Vector3> mIKPositions = new Dictionary<AvatarIKGoal, Vector3>();
		private Dictionary<AvatarIKGoal, Quaternion> mIKRotations = new Dictionary<AvatarIKGoal, Quaternion>();
		private Dictionary<AvatarIKGoal, float> mIKPositionWeights = new Dictionary<AvatarIKGoal, float>();
		private Dictionary<AvatarIKGoal, float> mIKRotationWeights = new Dictionary<AvatarIKGoal, float>();
		private Vector3 mLookAtPosition;
		private float mLookAtWeight;

		public void SetBool(string name, bool value) { mBools[name] = value; }
		public bool GetBool(string name) { bool v; mBools.TryGetValue(name, out v); return v; }
		public void SetTrigger(string name) { mBools[name] = true; }
		public void ResetTrigger(string name) { mBools[name] = false; }
		public void SetInteger(string name, int value) { mInts[name] = value; }
		public int GetInteger(string name) { int v; mInts.TryGetValue(name, out v); return v; }
		public void SetFloat(string name, float value) { mFloats[name] = value; }
		public float GetFloat(string name) { float v; mFloats.TryGetValue(name, out v); return v; }

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { mIKPositions[goal] = goalPosition; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; mIKPositions.TryGetValue(goal, out v); return v; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { mIKRotations[goal] = goalRotation; }
		public Quaternion GetIKRotation(AvatarIKGoal goal) { Quaternion q; return mIKRotations.TryGetValue(goal, out q) ? q : Quaternion.identity; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { mIKPositionWeights[goal] = value; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { float v; mIKPositionWeights.TryGetValue(goal, out v); return v; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { mIKRotationWeights[goal] = value; }
		public float GetIKRotationWeight(AvatarIKGoal goal) { float v; mIKRotationWeights.TryGetValue(goal, out v); return v; }
		public void SetLookAtPosition(Vector3 lookAtPosition) { mLookAtPosition = lookAtPosition; }
		public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f) { mLookAtWeight = weight; }
	}
}
