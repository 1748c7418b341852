// Stand-in only (no Unity counterpart): the entry the host and the tests use in place of Unity's player,
// to reset the engine, step frames, register scenes and resources, and read what the game asked of it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class StandIn
	{
		// Raised at the start of each frame, before the scripts' messages.
		public static event Action FrameStarting;

		// Raised at the end of each frame (per-frame input and drawing can be cleared here).
		public static event Action FrameEnded;

		// Raised just before the frame's OnGUI calls.
		public static event Action GuiPass;

		// Raised by Reset: each area clears its static state.
		public static event Action Resetting;

		// The file PlayerPrefs are saved to and read from (none: kept in memory only).
		public static string PlayerPrefsPath;

		public static string PersistentDataPath = Directory.GetCurrentDirectory();

		public static string DataPath = Directory.GetCurrentDirectory();

		public static NetworkReachability InternetReachability = NetworkReachability.NotReachable;

		// Set by Application.Quit.
		public static bool QuitRequested;

		// Where Debug writes (none: quiet).
		public static TextWriter LogWriter;

		// Every error and exception logged since the last Reset (exceptions in scripts' messages included).
		public static readonly List<string> Errors = new List<string>();

		// A fresh engine: every object gone, no scenes or resources, PlayerPrefs read again, time at zero.
		public static void Reset()
		{
			Engine.Clear();
			Resources.Clear();
			PlayerPrefs.Clear();
			Time.Reset();
			QuitRequested = false;
			Errors.Clear();
			Application.targetFrameRate = -1;
			Application.backgroundLoadingPriority = ThreadPriority.BelowNormal;
			Resetting?.Invoke();
		}

		// Runs one frame of deltaTime seconds (unscaled).
		public static void Step(float deltaTime)
		{
			Engine.Step(deltaTime);
		}

		// A scene the game can load by name (or by index, in the order registered); build makes its objects.
		public static void RegisterScene(string name, Action build)
		{
			if (!Engine.sceneNames.Contains(name))
			{
				Engine.sceneNames.Add(name);
			}
			Engine.sceneBuilders[name] = build;
		}

		// What a scene with no builder of its own gets (none: it loads with no objects).
		public static void RegisterEmptyScene(Action build)
		{
			Engine.emptySceneBuilder = build;
		}

		// What Resources.Load returns for the path (a path under Resources, without extension).
		public static void RegisterResource(string path, Object asset)
		{
			Resources.Register(path, asset);
		}

		// A prefab: a GameObject outside the scene, never sent messages, for Instantiate and Resources.
		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name, true);
		}

		internal static void RaiseFrameStarting()
		{
			FrameStarting?.Invoke();
		}

		internal static void RaiseFrameEnded()
		{
			FrameEnded?.Invoke();
		}

		internal static void RaiseGuiPass()
		{
			GuiPass?.Invoke();
		}
	}
}
