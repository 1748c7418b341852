/*
 * Serializable record holding a name, a texture and a rect, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class IconAndRectBuild {
    public string Name;
    public Texture2D Texturer;
    public Rect Recter;
}
