/*
 * Serializable bundle that ties a named text to its GUI style and drawing rectangle.
 */
using UnityEngine;

[System.Serializable]
public class TextAndRectBuilder
{
    public string ParamName;
    public string ParamText;
    public GUIStyle TextStyle;
    public Rect DrawRect;
}
