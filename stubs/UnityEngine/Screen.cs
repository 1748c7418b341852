// Stand-in for Unity's Screen, Resolution and FullScreenMode: a window of 1024 x 768 at first, resized by
// SetResolution; the display's modes are StandIn.ScreenResolutions (the host may set them). Nothing is shown.
using System;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;

		public override string ToString()
		{
			return width + " x " + height + " @ " + refreshRate + "Hz";
		}
	}

	public enum FullScreenMode
	{
		ExclusiveFullScreen,
		FullScreenWindow,
		MaximizedWindow,
		Windowed
	}

	public static class Screen
	{
		static Resolution current;
		static bool full;

		static Screen()
		{
			Clear();
			StandIn.Resetting += Clear;
		}

		static void Clear()
		{
			current = new Resolution { width = 1024, height = 768, refreshRate = 60 };
			full = false;
		}

		public static int width
		{
			get { return current.width; }
		}

		public static int height
		{
			get { return current.height; }
		}

		public static bool fullScreen
		{
			get { return full; }
			set { full = value; }
		}

		public static Resolution currentResolution
		{
			// Unity returns the desktop's resolution in windowed mode; this stub returns the
			// window's size in every mode.
			get { return current; }
		}

		// The display's modes, smallest first, as in Unity.
		public static Resolution[] resolutions
		{
			get { return (Resolution[])StandIn.ScreenResolutions.Clone(); }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			SetResolution(width, height, fullscreen, 0);
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed, preferredRefreshRate);
		}

		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
		{
			SetResolution(width, height, fullscreenMode, 0);
		}

		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
		{
			if (width <= 0 || height <= 0)
			{
				return;
			}
			// The new size applies at once here; Unity switches when the current frame ends.
			current = new Resolution
			{
				width = width,
				height = height,
				refreshRate = preferredRefreshRate > 0 ? preferredRefreshRate : current.refreshRate
			};
			full = fullscreenMode != FullScreenMode.Windowed;
		}
	}
}
