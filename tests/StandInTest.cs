// Each test starts from a fresh stand-in engine, with PlayerPrefs kept in memory only.
using System;
using UnityEngine;
using UnityEngine.InputSystem;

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

	// A scene root, kept switched off until Wake, so that its scripts wake with their fields set, as a loaded scene's do.
	protected static GameObject Root(string Name, string Tag = "Untagged")
	{
		GameObject Objt = new GameObject(Name);
		Objt.SetActive(false);
		Objt.tag = Tag;
		return Objt;
	}

	protected static GameObject Child(GameObject Parent, string Name)
	{
		GameObject Objt = new GameObject(Name);
		Objt.transform.SetParent(Parent.transform);
		return Objt;
	}

	protected static void Wake(params GameObject[] Roots)
	{
		foreach (GameObject Objt in Roots)
		{
			Objt.SetActive(true);
		}
	}

	// Down for one frame, up the next.
	protected static void Press(Key Pressed)
	{
		StandIn.Keys.Press(Pressed);
		StandIn.Step(1f / 60f);
		StandIn.Keys.Release(Pressed);
		StandIn.Step(1f / 60f);
	}

	// Runs frames until Done holds or the time is up; whether Done holds.
	protected static bool RunUntil(Func<bool> Done, float Seconds)
	{
		for (float t = 0f; t < Seconds && !Done(); t += 1f / 60f)
		{
			StandIn.Step(1f / 60f);
		}
		return Done();
	}
}
