/*
 * Serializable wrapper around a list of name and integer pref pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrefBuilderListHolder
{
    public List<PrefsBuilderScript> Listt = new List<PrefsBuilderScript>();
}
