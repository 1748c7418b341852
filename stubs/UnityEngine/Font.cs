// Stand-in for Unity's Font: an asset with the material its glyphs would be drawn with (a blank
// texture); no glyphs, nothing is drawn.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Material material = new Material { mainTexture = new Texture2D() };
	}
}
