/*
 * Serializable group of text lines for one slide.
 */
using UnityEngine;

[System.Serializable]
public class PrologueSliderTextBuilder
{
    public string[] TextLines;
}
