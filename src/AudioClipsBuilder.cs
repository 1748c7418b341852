/*
 * A serializable name and clip pair; the arena scripts pick entries by list index.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipsBuilder
{
    public string ClipName;
    public AudioClip Clip; 
}
