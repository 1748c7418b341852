/*
 * One pref entry: key, value as text, and the type to parse it as.
 */
using UnityEngine;

[System.Serializable]
public class PrefTestSetterBuilder
{
    public string Pref;
    public string Value;
    public enum Typers { Int, Float, String }
    public Typers Typer;
}
