/*
 * Serializable record of a lava platform's offset from the lava and its state, using the same four
 * states.
 */
using System;
using UnityEngine;

[Serializable]
public class LavaPlatBehave
{
	public float OffsetFromSalsa;

	public LavaPlatBehave.LavaPlatStates CurrState;

	public enum LavaPlatStates
	{
		Floating,
		Grounded,
		Moving,
		WaitingFor
	}
}
