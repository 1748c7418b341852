/*
 * Serializable group that pairs a layer name with a list of lights and their stored maximum
 * intensities.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

[System.Serializable]
public class LightAndIntentsBuilderHolder
{
	public string LayerName;
	public List<LightIntentBuilder> Lightts = new List<LightIntentBuilder>();
}
