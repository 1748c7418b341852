// Stand-in for Unity UI's Graphic, Text, Image and RawImage: each holds what the scripts set
// (colour, text and font settings, fill amount, texture); nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public FontStyle fontStyle { get; set; }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public TextAnchor alignment { get; set; }
	}

	public class Image : Graphic
	{
		float fill = 1f;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}
}
