// Stand-in for Unity's Rect: a plain rectangle (x, y, width, height) in GUI space, y down.
using System;

namespace UnityEngine
{
	public partial struct Rect : IEquatable<Rect>
	{
		/// <summary>
		/// Plain fields here, where Unity's Rect exposes x, y, width and height as properties over
		/// private fields.
		/// </summary>
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect lhs, Rect rhs)
		{
			return lhs.x == rhs.x && lhs.y == rhs.y && lhs.width == rhs.width && lhs.height == rhs.height;
		}

		public static bool operator !=(Rect lhs, Rect rhs)
		{
			return !(lhs == rhs);
		}

		public bool Equals(Rect other)
		{
			return this == other;
		}

		public override bool Equals(object other)
		{
			return other is Rect && Equals((Rect)other);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, width, height);
		}

		public override string ToString()
		{
			return "(x:" + Vector2.Format(x) + ", y:" + Vector2.Format(y) + ", width:" + Vector2.Format(width) + ", height:" + Vector2.Format(height) + ")";
		}
	}
}
