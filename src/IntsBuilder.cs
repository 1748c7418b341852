/*
 * A serializable pairing of a name with one integer value.
 */
using UnityEngine;

[System.Serializable]
public class IntsBuilder 
{
    public string Name;
    public int Value;
}
