// Stand-in for Unity's RenderSettings and SortingLayer: the scene's fog and ambient colours and skybox
// material are held (reset with the engine); only the Default sorting layer exists. Nothing is drawn.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color fogColor;
		public static Color ambientLight;
		public static Material skybox;

		static RenderSettings()
		{
			Clear();
			StandIn.Resetting += Clear;
		}

		static void Clear()
		{
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			skybox = new Material();
		}
	}

	public struct SortingLayer
	{
		// The order of the layer with that id; the Default layer (id 0, the only one here) is 0, as is an unknown id.
		public static int GetLayerValueFromID(int id)
		{
			return 0;
		}
	}
}
