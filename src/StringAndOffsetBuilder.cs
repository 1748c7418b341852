/*
 * Serializable inspector record that pairs a text string with a Vector3 offset and a boolean flag.
 */
using UnityEngine;

[System.Serializable ]
public class StringAndOffsetBuilder
{
    public string Texter;
    public Vector3 Offset;
    public bool Booler;
}
