/*
 * A serializable wrapper that lets a list of BaseRectsBuilder be nested and edited in the
 * inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RectListBuilder{
    public List<BaseRectsBuilder> RectsList = new List<BaseRectsBuilder>();
}
