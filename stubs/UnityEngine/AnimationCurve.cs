// Stand-in for Unity's AnimationCurve and Keyframe: keys with tangents; Evaluate interpolates
// between the keys as a cubic Hermite curve and holds the end values outside them.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		private Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
			Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
		}

		public AnimationCurve()
		{
			m_Keys = new Keyframe[0];
		}

		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0)
			{
				return 0f;
			}
			Keyframe first = m_Keys[0];
			Keyframe last = m_Keys[m_Keys.Length - 1];
			// Outside the keys the end values are always held here; Unity does this by default,
			// but a curve's wrap modes can also make it loop or ping-pong, and this stub has no
			// wrap modes.
			if (time <= first.time)
			{
				return first.value;
			}
			if (time >= last.time)
			{
				return last.value;
			}
			int next = 1;
			while (m_Keys[next].time < time)
			{
				next++;
			}
			Keyframe from = m_Keys[next - 1];
			Keyframe to = m_Keys[next];
			float span = to.time - from.time;
			if (span <= 0f)
			{
				return to.value;
			}
			if (float.IsInfinity(from.outTangent) || float.IsInfinity(to.inTangent))
			{
				// A stepped key holds its value until the next one.
				return from.value;
			}
			float t = (time - from.time) / span;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * from.value + h10 * span * from.outTangent + h01 * to.value + h11 * span * to.inTangent;
		}
	}
}
