/*
 * T-Bur's arrival in the final fight. StitchesFinalFightManager switches him on; he flies past the
 * player to FirstFlyPos (Flying1, the pass the camera picks up once he is left of the player), then
 * on to StandPos (Flying2), and rests there AtPos, which starts his dialog. Each move lerps the
 * fraction Values[0] of the remaining gap per frame and arrives within Values[1] on x and y.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalTBurScr : MonoBehaviour
{
	public enum Staters
	{
		Flying1,
		Flying2,
		AtPos
	}
	public Staters CurrState;

	public Vector3 FirstFlyPos;
	public Vector3 StandPos;
	/// <summary>
	/// Values used: 0 lerp fraction per frame, 1 arrival tolerance.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void OnEnable()
	{
		CurrState = Staters.Flying1;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Flying1:
				if (MovingToPosM(FirstFlyPos)) CurrState = Staters.Flying2;
				break;
			case Staters.Flying2:
				if (MovingToPosM(StandPos))
				{
					transform.position = StandPos;
					CurrState = Staters.AtPos;
				}
				break;
		}
	}

	bool MovingToPosM(Vector3 TargetPos)
	{
		Vector3 MoveVect = Vector3.Lerp(transform.position, TargetPos, Values[0].ParamValue);
		if (System.Math.Abs(MoveVect.x - TargetPos.x) <= Values[1].ParamValue && System.Math.Abs(MoveVect.y - TargetPos.y) <= Values[1].ParamValue)
		{
			return true;
		}
		transform.position = MoveVect;
		return false;
	}
}
