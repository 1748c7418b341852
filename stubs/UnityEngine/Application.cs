// Stand-in for Unity's Application: scene loading goes to the stand-in's loop (at the end of the frame),
// paths and the network state come from StandIn, Quit only raises StandIn.QuitRequested.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName
		{
			get { return Engine.activeSceneName; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		public static string dataPath
		{
			get { return StandIn.DataPath; }
		}

		public static string persistentDataPath
		{
			get { return StandIn.PersistentDataPath; }
		}

		public static NetworkReachability internetReachability
		{
			get { return StandIn.InternetReachability; }
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return Engine.sceneNames.Contains(levelName);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			StandIn.QuitRequested = true;
		}
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}
}
