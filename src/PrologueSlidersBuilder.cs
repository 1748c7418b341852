/*
 * One slide: a background texture plus its list of text groups.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrologueSlidersBuilder
{
    public Texture2D BgTexture;
    public List<PrologueSliderTextBuilder> Texters = new List<PrologueSliderTextBuilder>();
}
