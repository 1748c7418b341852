/*
 * Serializable pause screen entry: an icon with its rect, plus text lines and their base rect.
 */
using UnityEngine;
[System.Serializable]
public class PauseGUiBuilderScr
{
    public Texture2D DrawIcon;
    public Rect IconRect;
    public string[] Lines;
    public Rect LinesBaseRect;
}
