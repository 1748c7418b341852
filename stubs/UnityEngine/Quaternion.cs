// Stand-in for Unity's Quaternion: a unit quaternion with Unity's conventions (Euler angles in
// degrees applied Z, then X, then Y; eulerAngles in 0..360), computed in plain floats.
using System;

namespace UnityEngine
{
	public partial struct Quaternion : IEquatable<Quaternion>
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get
			{
				// The rows of the rotation matrix that the Z-X-Y order reads its angles from.
				float m02 = 2f * (x * z + w * y);
				float m12 = 2f * (y * z - w * x);
				float m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z);
				float m11 = 1f - 2f * (x * x + z * z);
				float m00 = 1f - 2f * (y * y + z * z);
				float m20 = 2f * (x * z - w * y);
				float sinX = Mathf.Clamp(-m12, -1f, 1f);
				float angleX = (float)Math.Asin(sinX);
				float angleY;
				float angleZ;
				if (Math.Abs(sinX) < 0.9999f)
				{
					angleY = (float)Math.Atan2(m02, m22);
					angleZ = (float)Math.Atan2(m10, m11);
				}
				else
				{
					angleY = (float)Math.Atan2(-m20, m00);
					angleZ = 0f;
				}
				return new Vector3(WrapDegrees(angleX * Mathf.Rad2Deg), WrapDegrees(angleY * Mathf.Rad2Deg), WrapDegrees(angleZ * Mathf.Rad2Deg));
			}
		}

		private static float WrapDegrees(float angle)
		{
			angle %= 360f;
			if (angle < 0f)
			{
				angle += 360f;
			}
			if (angle >= 360f || angle == 0f)
			{
				// Also turns -0 into 0.
				angle = 0f;
			}
			return angle;
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			float halfX = x * Mathf.Deg2Rad * 0.5f;
			float halfY = y * Mathf.Deg2Rad * 0.5f;
			float halfZ = z * Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion((float)Math.Sin(halfX), 0f, 0f, (float)Math.Cos(halfX));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(halfY), 0f, (float)Math.Cos(halfY));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(halfZ), (float)Math.Cos(halfZ));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		private static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// Unity's Lerp: t clamped, the shorter way round, normalized.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float sign = Dot(a, b) < 0f ? -1f : 1f;
			Quaternion result = new Quaternion(
				a.x + (sign * b.x - a.x) * t,
				a.y + (sign * b.y - a.y) * t,
				a.z + (sign * b.z - a.z) * t,
				a.w + (sign * b.w - a.w) * t);
			return Normalize(result);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			// A zero forward vector gives identity silently in this stub; Unity also returns
			// identity but logs that the look rotation viewing vector is zero.
			if (f.sqrMagnitude == 0f)
			{
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1E-12f)
			{
				// Looking along the up vector: any right vector square to it will do.
				r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		// The rotation whose matrix has the columns r, u, f.
		private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			else if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			else if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
			}
			return Normalize(q);
		}

		private static Quaternion Normalize(Quaternion q)
		{
			float length = (float)Math.Sqrt(Dot(q, q));
			if (length < 1E-15f)
			{
				return identity;
			}
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 t = 2f * Vector3.Cross(axis, point);
			return point + rotation.w * t + Vector3.Cross(axis, t);
		}

		// Unity's rule: equal when the dot product is within 1e-6 of one.
		public static bool operator ==(Quaternion lhs, Quaternion rhs)
		{
			return Dot(lhs, rhs) > 0.999999f;
		}

		public static bool operator !=(Quaternion lhs, Quaternion rhs)
		{
			return !(lhs == rhs);
		}

		public bool Equals(Quaternion other)
		{
			return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
		}

		public override bool Equals(object other)
		{
			return other is Quaternion && Equals((Quaternion)other);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z, w);
		}

		public override string ToString()
		{
			return "(" + Vector2.Format(x) + ", " + Vector2.Format(y) + ", " + Vector2.Format(z) + ", " + Vector2.Format(w) + ")";
		}
	}
}
