// Stand-in for Unity's QualitySettings: holds the vertical sync setting (reset with the engine); the
// stand-in's frames are stepped by the host, so it changes no timing.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int vSync;

		static QualitySettings()
		{
			Clear();
			StandIn.Resetting += Clear;
		}

		static void Clear()
		{
			vSync = 1;
		}

		public static int vSyncCount
		{
			get { return vSync; }
			set { vSync = Mathf.Clamp(value, 0, 4); }
		}
	}
}
