/*
 * A named, serializable list of IntsBuilder name-value entries, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IntArraysBuilder
{
    public string ArrayName;
    public List<IntsBuilder> Array = new List<IntsBuilder>();
}
