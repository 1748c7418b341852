// Stand-in for Unity's Time: the values the stand-in's loop sets each frame from the step it is given
// (scaled by timeScale); inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.
namespace UnityEngine
{
	public static class Time
	{
		internal static float frameTime;
		internal static float frameDeltaTime;
		internal static float fixedTimeValue;
		static float unscaledValue;
		static float scale = 1f;

		public static float time
		{
			get { return Engine.inFixedUpdate ? fixedTimeValue : frameTime; }
		}

		public static float deltaTime
		{
			get { return Engine.inFixedUpdate ? fixedDeltaTime : frameDeltaTime; }
		}

		// Time since the start, not slowed or stopped by timeScale.
		public static float unscaledTime
		{
			get { return unscaledValue; }
		}

		// Unity's default fixed step.
		internal const float fixedDeltaTime = 0.02f;

		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set
			{
				if (value < 0f)
				{
					Debug.LogError("Time.timeScale is out of range.");
					return;
				}
				scale = value;
			}
		}

		internal static void Advance(float delta)
		{
			frameDeltaTime = delta * scale;
			frameTime += frameDeltaTime;
			unscaledValue += delta;
			frameCount++;
		}

		internal static void Reset()
		{
			frameTime = 0f;
			frameDeltaTime = 0f;
			fixedTimeValue = 0f;
			unscaledValue = 0f;
			frameCount = 0;
			scale = 1f;
		}
	}
}
