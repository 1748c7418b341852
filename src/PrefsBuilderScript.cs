/*
 * Serializable pair of a pref name and an integer value.
 */
using UnityEngine;

[System.Serializable]
public class PrefsBuilderScript
{
    public string PrefName;
    public int PrefValue;  
    public PrefsBuilderScript(string Name,int Value)
    {
        PrefName = Name;
        PrefValue = Value;
    }
    /// <summary>
    /// Copies both fields from another entry, giving an independent pair to change.
    /// </summary>
    public PrefsBuilderScript(PrefsBuilderScript Builder)
    {
        PrefName = Builder.PrefName;
        PrefValue = Builder.PrefValue;
    }
    /// <summary>
    /// The parameterless form yields an empty name and zero.
    /// </summary>
    public PrefsBuilderScript()
    {
        PrefName = "";
        PrefValue = 0;
    }
}
