/*
 * Serializable holder for a word, its upper and lower texture arrays and a size rectangle.
 */
using UnityEngine;

[System.Serializable]
public class Textures2DListBuilder
{
    public string Words;
    public Texture2D[] UpperTextures;
    public Texture2D[] LowerTextures;
    public Rect WordSizeRect;
}
