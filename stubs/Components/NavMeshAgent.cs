// Part of a plain stand-in for the Unity engine (not Unity's code).
namespace UnityEngine.AI
{
	/// <summary>Walks straight to its destination; there is no navigation mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8f;
		public float stoppingDistance;

		private Vector3 mDestination;
		private bool mHasDestination;
		private bool mStopped;
		private bool mPending;

		public Vector3 destination
		{
			get { return mDestination; }
			set { mDestination = value; mHasDestination = true; mPending = true; }
		}

		/// <summary>True from a new destination until the agent's next update has worked out its way there.</summary>
		public bool pathPending
		{
			get { return mPending; }
		}

		public float remainingDistance
		{
			get { return mHasDestination ? (mDestination - transform.position).magnitude : 0f; }
		}

		public void Stop()
		{
			mStopped = true;
		}

		public void Resume()
		{
			mStopped = false;
		}

		internal override void EngineUpdate()
		{
			mPending = false;
			if (!mHasDestination || mStopped)
				return;
			Vector3 toGo = mDestination - transform.position;
			float distance = toGo.magnitude;
			float step = speed * Time.deltaTime;
			if (distance <= 0f || step <= 0f)
				return;
			transform.position = step >= distance ? mDestination : transform.position + toGo * (step / distance);
			Vector3 flat = new Vector3(toGo.x, 0f, toGo.z);
			if (flat.x != 0f || flat.z != 0f)
				transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
