// Stand-in for Unity's Matrix4x4: a plain 4x4 float matrix (column vectors, as in Unity) made by TRS and
// compared; nothing multiplies it (the GUI stand-in only keeps GUI.matrix).
using System;

namespace UnityEngine
{
	public struct Matrix4x4 : IEquatable<Matrix4x4>
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		// Translation, then rotation, then scale: M = T * R * S.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 right = q * new Vector3(s.x, 0f, 0f);
			Vector3 up = q * new Vector3(0f, s.y, 0f);
			Vector3 forward = q * new Vector3(0f, 0f, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = right.x;
			m.m10 = right.y;
			m.m20 = right.z;
			m.m01 = up.x;
			m.m11 = up.y;
			m.m21 = up.z;
			m.m02 = forward.x;
			m.m12 = forward.y;
			m.m22 = forward.z;
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		private float Get(int row, int column)
		{
			switch (row + column * 4)
			{
				case 0: return m00;
				case 1: return m10;
				case 2: return m20;
				case 3: return m30;
				case 4: return m01;
				case 5: return m11;
				case 6: return m21;
				case 7: return m31;
				case 8: return m02;
				case 9: return m12;
				case 10: return m22;
				case 11: return m32;
				case 12: return m03;
				case 13: return m13;
				case 14: return m23;
				case 15: return m33;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
			}
		}

		/// <summary>
		/// In this stub the comparison is exact, field by field. Unity's == compares the four
		/// columns with Vector4's ==, which lets a tiny difference count as equal.
		/// </summary>
		public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			return lhs.Equals(rhs);
		}

		public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			return !lhs.Equals(rhs);
		}

		public bool Equals(Matrix4x4 other)
		{
			for (int i = 0; i < 16; i++)
			{
				if (!Get(i % 4, i / 4).Equals(other.Get(i % 4, i / 4)))
				{
					return false;
				}
			}
			return true;
		}

		public override bool Equals(object other)
		{
			return other is Matrix4x4 && Equals((Matrix4x4)other);
		}

		public override int GetHashCode()
		{
			HashCode hash = new HashCode();
			for (int i = 0; i < 16; i++)
			{
				hash.Add(Get(i % 4, i / 4));
			}
			return hash.ToHashCode();
		}
	}
}
