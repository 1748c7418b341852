/*
 * Inspector-editable data pairing platform objects with a float LavaHeigh.
 */
using UnityEngine;

[System.Serializable]
public class SalsaLevelsScr 
{
	public GameObject[] Platforms;
	public float LavaHeigh;
}
