// Part of a plain stand-in for the Unity engine (not Unity's code).
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>No physics engine: a body that is not kinematic only drifts by its velocities.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// The velocity changes at once here, while Unity applies added forces at its next
			// physics step.
			if (!isKinematic)
				velocity = velocity + Change(force, mode);
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic)
				angularVelocity = angularVelocity + Change(torque, mode);
		}

		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddTorque(new Vector3(x, y, z), mode);
		}

		private Vector3 Change(Vector3 amount, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return amount * (Time.deltaTime / mass);
				case ForceMode.Acceleration: return amount * Time.deltaTime;
				case ForceMode.Impulse: return amount * (1f / mass);
				default: return amount;
			}
		}

		internal override void EngineUpdate()
		{
			if (isKinematic)
				return;
			// No gravity or drag acts here, unlike Unity, where a new body uses gravity by
			// default.
			transform.position = transform.position + velocity * Time.deltaTime;
			if (angularVelocity.x != 0f || angularVelocity.y != 0f || angularVelocity.z != 0f)
				transform.rotation = Quaternion.Euler(angularVelocity * (Time.deltaTime * 57.29578f)) * transform.rotation;
		}
	}
}
