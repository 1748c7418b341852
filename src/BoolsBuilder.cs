/*
 * Serializable pair of a name and a boolean, so named flags can be edited in inspector lists.
 */
using UnityEngine;


[System.Serializable]
public class BoolsBuilder
{
    public string BoolName;
    public bool Booler;
}
