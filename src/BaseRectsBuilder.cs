/*
 * Serializable holder for a single Rect, so Unity can store it as a nested field.
 */
using UnityEngine;

[System.Serializable]
public class BaseRectsBuilder  {
    public Rect IndiRects;
}
