/*
 * Serializable data pairing a target name with a help icon rectangle and letter sounds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DiagsHelpBuilder
{
    public string TargetName;
    public Rect HelpIconRect;
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();
}
