/*
 * Moves an object out of the scene once OverStates is Leaving. It first slides horizontally to x
 * 38.5 at its current height, then drops to y -8, and then deactivates itself. Both legs use
 * MoveToPosM, which takes its speed from Values[0] and its arrival tolerance from Values[1].
 */
using UnityEngine;
using System.Collections.Generic;

public class HallwayPuzzleManScr : MonoBehaviour 
{
	public enum OverStaters {Inactive, Leaving}; public OverStaters OverStates;
	public enum LeaveStaters { GoingToHole, DownTheHole}; public LeaveStaters LeaveState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(OverStates)
		{
			case OverStaters.Leaving:
				switch(LeaveState)
				{
					case LeaveStaters.GoingToHole:
						if(MoveToPosM(new Vector3(38.5f, transform.position.y, 0)) == true)
						{
							LeaveState = LeaveStaters.DownTheHole;
						}
					break;

					case LeaveStaters.DownTheHole:
						if(MoveToPosM(new Vector3(38.5f, -8, 0)) == true)
						{
							gameObject.SetActive(false);
						}
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Returns true once the position is strictly inside a cube of half-width Values[1] around
	/// ToPos. Otherwise it steps toward ToPos at Values[0] units per second and returns false.
	/// Values needs at least two entries. Example: with a tolerance of 0.1, x 38.45 counts as
	/// arrived, while x 38.4 keeps moving.
	/// </summary>
	bool MoveToPosM(Vector3 ToPos)
	{
		bool Success = false;

		Vector3 CurrPos = transform.position;

		if(CurrPos.x > ToPos.x - Values[1].ParamValue && CurrPos.x < ToPos.x + Values[1].ParamValue && CurrPos.y > ToPos.y - Values[1].ParamValue && CurrPos.y < ToPos.y + Values[1].ParamValue && CurrPos.z > ToPos.z - Values[1].ParamValue && CurrPos.z < ToPos.z + Values[1].ParamValue)
		{
			Success = true;
		}
		else
		{
			transform.Translate((ToPos - CurrPos).normalized * Values[0].ParamValue * Time.deltaTime);
		}

		return Success;
	}
}
