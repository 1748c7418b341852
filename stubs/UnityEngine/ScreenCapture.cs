// Stand-in for Unity's ScreenCapture: nothing is drawn, so there is no screen to capture and no file is written.
namespace UnityEngine
{
	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename)
		{
		}
	}
}
