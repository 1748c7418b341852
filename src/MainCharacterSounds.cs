using System;
using UnityEngine;

/// <summary>
/// Class containing a main characters sound.
/// </summary>
[Serializable]
public class MainCharacterSounds
{
    /// <summary>
    /// Name used to look up this clip among the character's sounds.
    /// </summary>
    public string ClipName;
    public AudioClip Clip;
}
