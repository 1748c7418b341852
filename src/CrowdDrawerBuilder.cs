/*
 * Serializable pair of a texture and a rectangle, for inspector editing.
 */
using UnityEngine;

[System.Serializable]
public class CrowdDrawerBuilder {
	public Texture2D Spritter;
	public Rect DrawRect;
}
