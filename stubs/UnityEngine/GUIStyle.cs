// Stand-in for Unity's GUIStyle, GUIStyleState, TextAnchor and FontStyle: the style's settings as
// data; lineHeight is a plain estimate from the font size, as no font is measured.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyle
	{
		// Unity's size for a style whose fontSize is 0 (the font's own size).
		const int DefaultFontSize = 13;

		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool richText;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = new GUIStyleState();
			normal.textColor = other.normal.textColor;
			normal.background = other.normal.background;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			richText = other.richText;
		}

		public float lineHeight
		{
			get { return Mathf.Round((fontSize > 0 ? fontSize : DefaultFontSize) * 1.15f); }
		}
	}

	[Serializable]
	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5
	}

	public enum FontStyle
	{
		Normal = 0
	}
}
