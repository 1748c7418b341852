// Stand-in for Unity's TextMesh: holds its text, colour and anchor; no glyphs are laid out or drawn.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public TextAnchor anchor = TextAnchor.UpperLeft;
	}
}
