// Stand-in for 2D Toolkit's tile map: only its list of layers, each the object that would hold the layer's tiles;
// no tiles are built or drawn.
using UnityEngine;
using tk2dRuntime.TileMap;

public class tk2dTileMap : MonoBehaviour
{
	public Layer[] Layers;
}

namespace tk2dRuntime.TileMap
{
	// Stand-in for a tile map layer: the game object of the layer, which scripts switch on and off.
	public class Layer
	{
		public GameObject gameObject;
	}
}
