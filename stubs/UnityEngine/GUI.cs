// Stand-in for Unity's immediate-mode GUI (GUI, ScaleMode): nothing is drawn; each call is kept in
// the frame's list (StandIn.Gui.Drawn) with its rect, text or texture, colour, matrix and depth.
namespace UnityEngine
{
	public static class GUI
	{
		static Color colorValue = Color.white;
		static Matrix4x4 matrixValue = Matrix4x4.identity;

		public static Color color
		{
			get { return colorValue; }
			set { colorValue = value; }
		}

		public static int depth { get; set; }

		public static Matrix4x4 matrix
		{
			get { return matrixValue; }
			set { matrixValue = value; }
		}

		public static GUISkin skin { get; set; }

		public static void DrawTexture(Rect position, Texture image)
		{
			DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image, scaleMode, true, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			if (image == null)
			{
				return;
			}
			StandIn.Gui.Record(StandIn.GuiKind.Texture, position, null, image, null);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			StandIn.Gui.Record(StandIn.GuiKind.Label, position, text, null, style);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			StandIn.Gui.Record(StandIn.GuiKind.Box, position, text, null, style);
		}

		// True on the frame the host clicks a button of this text (StandIn.Gui.Click).
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			StandIn.Gui.Record(StandIn.GuiKind.Button, position, text, null, style);
			return StandIn.Gui.TakeClick(text);
		}

		// Nothing is typed into the field: it returns the text it was given.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			StandIn.Gui.Record(StandIn.GuiKind.TextField, position, text, null, style);
			return text;
		}

		// Unity's GUI state at the start of an OnGUI pass.
		internal static void ResetState()
		{
			colorValue = Color.white;
			matrixValue = Matrix4x4.identity;
			depth = 0;
			skin = null;
		}
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}
}
