// Stand-in for Unity's Color: four plain floats (r, g, b, a) with Unity's constants and Lerp.
using System;
using System.Globalization;

namespace UnityEngine
{
	public partial struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		/// <summary>
		/// Only some of Unity's named colours are here; blue, yellow and grey are among those left
		/// out.
		/// </summary>
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>
		/// Each channel must match exactly here, whereas Unity compares colours as Vector4s and
		/// counts very close values as equal.
		/// </summary>
		public static bool operator ==(Color lhs, Color rhs)
		{
			return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
		}

		public static bool operator !=(Color lhs, Color rhs)
		{
			return !(lhs == rhs);
		}

		public bool Equals(Color other)
		{
			return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
		}

		public override bool Equals(object other)
		{
			return other is Color && Equals((Color)other);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(r, g, b, a);
		}

		public override string ToString()
		{
			return "RGBA(" + Format(r) + ", " + Format(g) + ", " + Format(b) + ", " + Format(a) + ")";
		}

		private static string Format(float value)
		{
			return value.ToString("F3", CultureInfo.InvariantCulture);
		}
	}
}
