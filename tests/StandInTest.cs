// Each test starts from a fresh stand-in engine, with PlayerPrefs kept in memory only.
using UnityEngine;

public abstract class StandInTest
{
	protected StandInTest()
	{
		StandIn.PlayerPrefsPath = null;
		StandIn.Reset();
	}

	// Runs frames of a 60th of a second for the given game time.
	protected static void Run(float seconds)
	{
		for (float t = 0f; t < seconds; t += 1f / 60f)
		{
			StandIn.Step(1f / 60f);
		}
	}
}
