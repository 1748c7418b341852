// Stand-in for Unity's Rigidbody: holds the body's state; forces change its velocity at once (as
// one physics step of 0.02 s would, mass and inertia of 1); the physics step (PhysicsStep.cs) moves it.
using System;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		// Unity's default fixed time step: what a continuous force acts over in one step.
		private const float FixedStep = 0.02f;

		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public bool useGravity { get; set; } = true;

		public bool isKinematic { get; set; }

		public float drag { get; set; }

		public RigidbodyConstraints constraints { get; set; }

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set
			{
				if (value)
				{
					constraints |= RigidbodyConstraints.FreezeRotation;
				}
				else
				{
					constraints &= ~RigidbodyConstraints.FreezeRotation;
				}
			}
		}

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			Vector3 change = Change(force, mode);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
			{
				change.x = 0f;
			}
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0)
			{
				change.y = 0f;
			}
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
			{
				change.z = 0f;
			}
			velocity += change;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			// The position is ignored here, so no torque results, unlike Unity, which also spins
			// the body when the point is off its centre of mass.
			AddForce(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			Vector3 change = Change(torque, mode);
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0)
			{
				change.x = 0f;
			}
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0)
			{
				change.y = 0f;
			}
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0)
			{
				change.z = 0f;
			}
			angularVelocity += change;
		}

		// A push away from the explosion point, fading to nothing at its radius (no radius: no fading).
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 position = transform.position;
			float distance = Vector3.Distance(position, explosionPosition);
			if (explosionRadius > 0f && distance > explosionRadius)
			{
				return;
			}
			Vector3 direction = (position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			float strength = explosionRadius > 0f ? explosionForce * (1f - distance / explosionRadius) : explosionForce;
			AddForce(direction * strength, mode);
		}

		private static Vector3 Change(Vector3 amount, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force:
				case ForceMode.Acceleration:
					// The step is fixed here, unlike Unity, which scales by Time.fixedDeltaTime,
					// so a changed fixed step does not change these amounts.
					return amount * FixedStep;
				default:
					return amount;
			}
		}
	}
}
