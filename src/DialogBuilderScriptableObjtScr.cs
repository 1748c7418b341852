/*
 * Serializable data containers: an asset listing dialog entries, where each entry pairs a plain
 * text string with a list of DialogBuilder lines, plus a pairing of a letter string with an audio
 * clip.
 */
using System.Collections.Generic;
using UnityEngine;

///Scriptable object holding a list of scriptable dialogs
public class BaseDialogScrObjtBuilder : ScriptableObject
{
    public List<ScriptableDialogBuilderScr> Dialogs = new List<ScriptableDialogBuilderScr>();
}

///Scriptable version of DialogFormatBuilder as to not have to create a new script, literally for dialog lines
[System.Serializable]
public class ScriptableDialogBuilderScr
{
    public string StraightText;
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
}

///Class that holds a specific sound clip based on special Cool Letters used to make the game
[System.Serializable]
public class AbcSoundArray
{
    public string Letter;
    public AudioClip Sound;
}
