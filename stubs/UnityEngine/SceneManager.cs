// Stand-in for Unity's SceneManager: the active scene is the one the stand-in's loop last built from the
// builders the host registered (StandIn.RegisterScene); a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		internal bool valid;

		// A scene object's scene is valid; a prefab's or other asset's is not.
		public bool IsValid()
		{
			return valid;
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeSceneName, valid = true };
		}

		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName);
		}
	}
}
