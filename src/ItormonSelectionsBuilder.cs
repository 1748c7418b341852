/*
 * Serializable record pairing a selection's name and enum value with sprite names.
 */
using UnityEngine;
[System.Serializable]
public class ItormonSelectionsBuilder  {
	public string SelectionName;
	public string[] SelectionSprites;
	public ItormonIconsManagerScr.SelectionsEnums Selection;

}
