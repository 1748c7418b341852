// Stand-in for Unity's RectTransform: a Transform that also holds its UI size and anchored position;
// no layout is computed.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition { get; set; }
	}
}
