/*
 * Serializable holders for the four text lines of a pickup message, either tagged with an item
 * name in a list, or built from a list of strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class PickUpLinesBuilder
{
    public string Item;
    public string Liner1;
    public string Liner2;
    public string Liner3;
    public string Liner4;
}
public class PickUpLinersHolderScr : MonoBehaviour
{
    public List <PickUpLinesBuilder> Lines = new List<PickUpLinesBuilder> ();
}
[Serializable]
public class PickUpLinesHolderBuilder
{
    public string Liner1;
    public string Liner2;
    public string Liner3;
    public string Liner4;
    /// <summary>
    /// Reads indices 0 to 3, so the list needs four entries; null entries become empty strings.
    /// </summary>
    public PickUpLinesHolderBuilder(List <string> Liners)
    {
        Liner1 = Liners[0]??"";
        Liner2 = Liners[1]??"";
        Liner3 = Liners[2] ??"";
        Liner4 = Liners[3] ?? "";
    }

}
