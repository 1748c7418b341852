// Stand-in for Unity's Random: Range and seed over a System.Random (real randomness, seeded from
// the clock until a script sets the seed).
namespace UnityEngine
{
	public static class Random
	{
		private static int currentSeed = System.Environment.TickCount;
		private static System.Random generator = new System.Random(currentSeed);

		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// Both ends included, as in Unity.
		public static float Range(float min, float max)
		{
			float t = (float)(generator.Next(0, 16777217) / 16777216.0);
			return min + (max - min) * t;
		}

		// The maximum is excluded; when it is below the minimum the range runs downwards.
		public static int Range(int min, int max)
		{
			if (max > min)
			{
				return min + generator.Next(max - min);
			}
			if (max < min)
			{
				return min - generator.Next(min - max);
			}
			return min;
		}
	}
}
