// Stand-in for 2D Toolkit's tk2dTiledSprite: a sprite that also holds the size of its tiled area; no tiles are built.
using UnityEngine;

public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions;

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}
