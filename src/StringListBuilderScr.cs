/*
 * Serializable named list of StringsBuilder title and text pairs; the list starts empty rather
 * than null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StringListBuilderSCr 
{
    public string ListName;
    public List<StringsBuilder> Listt = new List<StringsBuilder>();
}
