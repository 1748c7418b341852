/*
 * A serializable pairing of one integer with one flag.
 */
using UnityEngine;

[System.Serializable]
public class IntAndBoolsBuilder 
{
    public int NumberHolder;
    public bool Booler;
}
