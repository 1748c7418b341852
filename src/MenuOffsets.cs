/*
 * Serializable pair holding an offset name and its integer value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MenuOffsets
{
	public string Offset;
	public int Value;

	private void ValueFiller(string name, int number)
	{
		Offset = name;
		Value = number;
	}
}
