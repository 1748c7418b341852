/*
 * Slides an NPC from HidePos out to OutsidePos in local space while its dialog is enabled, and
 * back while the dialog is disabled.
 */
using UnityEngine;

public class HiddenStitchesNpcScr : MonoBehaviour
{
	public Vector2 HidePos;
	public Vector2 OutsidePos;

	public DialogScript Dialogger;

	public float Speed;
	public float Offset;
	public Staters CurrState;
	public enum Staters { Hidden, Hidding, Unhidding, Outside }
	void Start()
	{
		transform.localPosition = new Vector3(HidePos.x, HidePos.y, transform.localPosition.z);
		CurrState = Staters.Hidden;
	}

	void Update()
	{
		UberM();
	}
	void UberM()
	{
		// DetectM runs first, so a dialog opening or closing changes the slide's direction in the
		// same frame.
		DetectM();
		switch (CurrState)
		{
			case Staters.Hidden:
				break;
			case Staters.Hidding:
				LerpToM(HidePos, Staters.Hidden);
				break;
			case Staters.Unhidding:
				LerpToM(OutsidePos, Staters.Outside);
				break;
			case Staters.Outside:
				break;
		}
	}
	void LerpToM(Vector2 TargetPos, Staters ToState)
	{
		Vector3 Pos = transform.localPosition;
		Vector3 TargetV3 = new Vector3(TargetPos.x, TargetPos.y, Pos.z);

		// Arrival is a square box of half-width Offset around the target. The position is not
		// snapped to the target, so it stays where it entered the box. With Offset 0 the box is
		// empty and the state never changes.
		if (Pos.x > TargetPos.x - Offset && Pos.x < TargetPos.x + Offset && Pos.y > TargetPos.y - Offset && Pos.y < TargetPos.y + Offset)
		{
			CurrState = ToState;
		}
		else
		{
			Pos = Vector3.Lerp(Pos, TargetV3, Speed * Time.deltaTime);
		}
		transform.localPosition = Pos;
	}
	void DetectM()
	{

		if (Dialogger.enabled)
		{
			if (CurrState != Staters.Unhidding && CurrState != Staters.Outside)
			{
				CurrState = Staters.Unhidding;
			}
		}
		else
		{
			if (CurrState != Staters.Hidden && CurrState != Staters.Hidding)
			{
				CurrState = Staters.Hidding;
			}
		}
	}
}
