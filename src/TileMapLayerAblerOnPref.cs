/*
 * At Start, finds the object named TileMap and turns each listed layer of its tk2dTileMap on or
 * off according to Modo, once.
 */
using UnityEngine;

public class TileMapLayerAblerOnPref : MonoBehaviour {

	public int[] Layers;

	public enum LayerModes{
		Enables,
		Disables
	}
	public LayerModes Modo;
	// Use this for initialization
	void Start () {
		tk2dTileMap TileMapometer = GameObject.Find("TileMap").GetComponent<tk2dTileMap>();
		switch(Modo){
		case LayerModes.Enables:
			for(int i=0; i<Layers.Length; i++)
			{
				// Every entry of Layers is used as an index into the tile map's layer list, so it
				// must be within that list's range.
				TileMapometer.Layers[Layers[i]].gameObject.SetActive(true);
			}
			break;
		case LayerModes.Disables:
			for(int i=0; i<Layers.Length; i++)
			{
				TileMapometer.Layers[Layers[i]].gameObject.SetActive(false);
			}
			break;
		}
	}
}
