// Stand-in for Unity's SceneManager: the active scene is the one the stand-in's loop last built from the
// builders the host registered (StandIn.RegisterScene); a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeSceneName };
		}

		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName);
		}
	}
}
