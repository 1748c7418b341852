using System;
using UnityEngine;
//used for passing doubles and integers to the score HUD
//meant for input UI values for the hud rather than the other techniques.
[Serializable]
public class ScoresBuilder
{
    /// <summary>
    /// Serializable so a HUD can expose these entries in the inspector.
    /// </summary>
    public GameObject TextObject;
    public TextMesh Texters;
    public string TextFill;
    public float ValueHolder;
}
