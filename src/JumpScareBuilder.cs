/*
 * Serializable set of scare images. MrShadowManagerScr picks one set at random and draws its
 * images full screen, one per frame, in list order.
 */
using UnityEngine;

[System.Serializable]
public class JumpScareBuilder
{
	public Texture2D[] ScareImages;
}
