// Stand-in for Unity's Cursor: holds whether the mouse cursor is shown (reset with the engine); nothing is shown.
namespace UnityEngine
{
	public static class Cursor
	{
		static bool shown;

		static Cursor()
		{
			Clear();
			StandIn.Resetting += Clear;
		}

		static void Clear()
		{
			shown = true;
		}

		public static bool visible
		{
			get { return shown; }
			set { shown = value; }
		}
	}
}
