// Stand-in for Unity's Physics and RaycastHit: ray, line and sphere queries test the live, enabled
// colliders' world bounds (axis-aligned boxes), nearest first, under the layer mask. The simulation
// is the physics step's (PhysicsStep.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public float distance { get { return m_Distance; } }
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
	}

	public static class Physics
	{
		// Every layer but "Ignore Raycast" (layer 2), as in Unity.
		private const int DefaultRaycastLayers = ~(1 << 2);
		private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
		private const int DefaultSolverIterations = 6;

		private static Vector3 s_Gravity = DefaultGravity;
		private static int s_SolverIterations = DefaultSolverIterations;

		static Physics()
		{
			StandIn.Resetting += ResetSettings;
		}

		private static void ResetSettings()
		{
			s_Gravity = DefaultGravity;
			s_SolverIterations = DefaultSolverIterations;
		}

		// Added to the bodies that use gravity by the physics step.
		public static Vector3 gravity
		{
			get { return s_Gravity; }
			set { s_Gravity = value; }
		}

		public static int defaultSolverIterations
		{
			get { return s_SolverIterations; }
			set { s_SolverIterations = value; }
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, maxDistance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hitInfo;
			return Linecast(start, end, out hitInfo, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			Vector3 line = end - start;
			return Cast(start, line, line.magnitude, layerMask, out hitInfo);
		}

		// The colliders whose bounds reach into the sphere, nearest first.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<KeyValuePair<float, Collider>> found = new List<KeyValuePair<float, Collider>>();
			foreach (Collider collider in LiveColliders(layerMask))
			{
				Bounds box = collider.bounds;
				Vector3 min = box.min;
				Vector3 max = box.max;
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				float distance = Vector3.Distance(closest, position);
				if (distance <= radius)
				{
					found.Add(new KeyValuePair<float, Collider>(distance, collider));
				}
			}
			found.Sort((a, b) => a.Key.CompareTo(b.Key));
			Collider[] result = new Collider[found.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = found[i].Value;
			}
			return result;
		}

		// The nearest box the ray enters within maxDistance. A ray starting inside a box does not
		// hit it, as in Unity (so a script casting from its own collider does not find itself).
		private static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float length = direction.magnitude;
			if (length < 1E-12f)
			{
				return false;
			}
			Vector3 dir = direction / length;
			bool found = false;
			float nearest = maxDistance;
			foreach (Collider collider in LiveColliders(layerMask))
			{
				float entry;
				Vector3 normal;
				if (EnterBox(origin, dir, collider.bounds, out entry, out normal) && entry <= nearest)
				{
					nearest = entry;
					found = true;
					hitInfo.m_Point = origin + dir * entry;
					hitInfo.m_Normal = normal;
					hitInfo.m_Distance = entry;
					hitInfo.m_Collider = collider;
				}
			}
			return found;
		}

		// Slab test: the distance along the ray at which it enters the box, and the face it enters by.
		private static bool EnterBox(Vector3 origin, Vector3 dir, Bounds box, out float entry, out Vector3 normal)
		{
			entry = float.NegativeInfinity;
			normal = Vector3.zero;
			float exit = float.PositiveInfinity;
			Vector3 min = box.min;
			Vector3 max = box.max;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
				float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
				float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1E-12f)
				{
					if (o < lo || o > hi)
					{
						return false;
					}
					continue;
				}
				float near = (lo - o) / d;
				float far = (hi - o) / d;
				float side = -1f;
				if (near > far)
				{
					float swap = near;
					near = far;
					far = swap;
					side = 1f;
				}
				if (near > entry)
				{
					entry = near;
					normal = new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
				}
				exit = Math.Min(exit, far);
				if (entry > exit)
				{
					return false;
				}
			}
			return entry >= 0f;
		}

		// The registered colliders that can be hit: not destroyed, enabled, on an active scene object and
		// on a layer of the mask. Destroyed ones leave the registry here. Triggers are hit too, as
		// with Unity's default (queries hit triggers).
		internal static List<Collider> LiveColliders(int layerMask)
		{
			List<Collider> live = new List<Collider>();
			Collider.all.RemoveAll(collider => collider == null);
			foreach (Collider collider in Collider.all)
			{
				GameObject owner = collider.gameObject;
				if (collider.enabled && owner != null && !owner.isAsset && owner.activeInHierarchy && (layerMask & (1 << owner.layer)) != 0)
				{
					live.Add(collider);
				}
			}
			return live;
		}
	}
}
