// Stand-in for Unity's colliders: they hold their shape and flags and report their world bounds
// (an axis-aligned box from the transform). Physics queries and the physics step (PhysicsStep.cs) test them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		// Every collider made since the last reset; destroyed ones are dropped as queries meet them.
		internal static readonly List<Collider> all = new List<Collider>();

		private bool m_Enabled = true;

		static Collider()
		{
			StandIn.Resetting += ClearRegistry;
		}

		public Collider()
		{
			all.Add(this);
		}

		private static void ClearRegistry()
		{
			all.Clear();
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger { get; set; }

		public PhysicMaterial material { get; set; }

		// The world box of the shape: its local box, scaled, turned and moved by the transform.
		public Bounds bounds
		{
			get
			{
				Vector3 localCenter;
				Vector3 localExtents;
				GetLocalBox(out localCenter, out localExtents);
				Transform t = transform;
				Vector3 scale = t.lossyScale;
				Quaternion rotation = t.rotation;
				Vector3 center = t.position + rotation * new Vector3(localCenter.x * scale.x, localCenter.y * scale.y, localCenter.z * scale.z);
				Vector3 half = new Vector3(Math.Abs(localExtents.x * scale.x), Math.Abs(localExtents.y * scale.y), Math.Abs(localExtents.z * scale.z));
				Vector3 axisX = rotation * new Vector3(half.x, 0f, 0f);
				Vector3 axisY = rotation * new Vector3(0f, half.y, 0f);
				Vector3 axisZ = rotation * new Vector3(0f, 0f, half.z);
				Vector3 extents = new Vector3(
					Math.Abs(axisX.x) + Math.Abs(axisY.x) + Math.Abs(axisZ.x),
					Math.Abs(axisX.y) + Math.Abs(axisY.y) + Math.Abs(axisZ.y),
					Math.Abs(axisX.z) + Math.Abs(axisY.z) + Math.Abs(axisZ.z));
				return new Bounds(center, extents * 2f);
			}
		}

		// The shape's box in local space, before the transform's scale (a point for a bare collider).
		internal virtual void GetLocalBox(out Vector3 center, out Vector3 extents)
		{
			center = Vector3.zero;
			extents = Vector3.zero;
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds box = bounds;
			Vector3 min = box.min;
			Vector3 max = box.max;
			return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;

		internal override void GetLocalBox(out Vector3 center, out Vector3 extents)
		{
			center = this.center;
			extents = size * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }

		public float radius { get; set; } = 0.5f;

		internal override void GetLocalBox(out Vector3 center, out Vector3 extents)
		{
			center = this.center;
			// A sphere stays round: its radius grows with the largest scale axis.
			Vector3 scale = transform.lossyScale;
			float largest = Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
			float r = Math.Abs(radius) * largest;
			extents = new Vector3(SafeDivide(r, scale.x), SafeDivide(r, scale.y), SafeDivide(r, scale.z));
		}

		internal static float SafeDivide(float value, float scale)
		{
			return scale == 0f ? 0f : value / Math.Abs(scale);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }

		public float radius { get; set; } = 0.5f;

		public float height { get; set; } = 2f;

		// The axis of the capsule: 0 is X, 1 is Y, 2 is Z.
		public int direction { get; set; } = 1;

		internal override void GetLocalBox(out Vector3 center, out Vector3 extents)
		{
			center = this.center;
			// The radius grows with the larger of the two cross axes' scales, the length with its own.
			Vector3 scale = transform.lossyScale;
			float[] axes = { Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z) };
			int along = Mathf.Clamp(direction, 0, 2);
			float cross = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (i != along)
				{
					cross = Math.Max(cross, axes[i]);
				}
			}
			float r = Math.Abs(radius) * cross;
			float halfLength = Math.Max(Math.Abs(height) * 0.5f * axes[along], r);
			float[] half = new float[3];
			for (int i = 0; i < 3; i++)
			{
				half[i] = SphereCollider.SafeDivide(i == along ? halfLength : r, axes[i]);
			}
			extents = new Vector3(half[0], half[1], half[2]);
		}
	}
}
