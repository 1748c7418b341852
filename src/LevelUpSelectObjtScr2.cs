/*
 * Uses the same slot-following movement as the animated choice sprite, with no animation, and
 * anchors to AnchorObjt. The anchor can be assigned in the inspector and falls back to the
 * Player-tagged object only when empty. It spawns directly on its idle slot, so GoingToStart
 * switches to AtStart on the first Update. LevelUpTextAnchorScr drives CurrPosState for the text
 * items, and Quitted deactivates the object.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class LevelUpSelectObjtScr2 : MonoBehaviour
{
	public GameObject AnchorObjt;
	public Vector3 IdlePos;
	public Vector3 ChosenPos;
	Vector3 PlayerPos;
	public float MoveSpeed;
	public float OffscreenOffset;

	public PosStaters CurrPosState;

	void OnEnable ()
	{
		if(AnchorObjt == null)
		{
			AnchorObjt = GameObject.FindWithTag("Player");
		}

		PlayerPos = AnchorObjt.transform.position;
		// There is no offscreen offset here, so the item pops in at its slot rather than sliding
		// in from above.
		transform.position = PlayerPos + IdlePos;

		CurrPosState = PosStaters.GoingToStart;
	}

	void Update ()
	{
		PlayerPos = AnchorObjt.transform.position;
		switch(CurrPosState)
		{
			case PosStaters.GoingToStart:
				MoveToPosM(PlayerPos + IdlePos,PosStaters.AtStart);
			break;

			case PosStaters.AtStart:
				MoveToPosM(PlayerPos + IdlePos,PosStaters.AtStart);
			break;

			case PosStaters.ToChosen:
				MoveToPosM(PlayerPos + ChosenPos,PosStaters.AtChosen);
			break;

			case PosStaters.AtChosen:
				MoveToPosM(PlayerPos + ChosenPos,PosStaters.AtChosen);
			break;

			case PosStaters.LeavingFromStart:
				MoveToPosM(PlayerPos + IdlePos + (Vector3.up * OffscreenOffset),PosStaters.Quitted);
			break;

			case PosStaters.LeavingFromChosen:
				MoveToPosM(PlayerPos + ChosenPos + (Vector3.up * OffscreenOffset),PosStaters.Quitted);
			break;

			case PosStaters.Quitted:
				gameObject.SetActive(false);
			break;
		}
	}

	void MoveToPosM(Vector3 TargetPos, PosStaters StateToMake)
	{
		Vector3 Posit = transform.position;
		// Arrival uses a ±0.005 box on x and y only; until then the position moves a MoveSpeed
		// fraction of the remaining gap each frame.
		if(Posit.x >= TargetPos.x - 0.005f && Posit.x <= TargetPos.x + 0.005f && Posit.y >= TargetPos.y - 0.005f && Posit.y <= TargetPos.y + 0.005f)
		{
			CurrPosState = StateToMake;
		}

		else
		{
			transform.position = Vector3.Lerp(Posit, TargetPos, MoveSpeed);
		}
	}

	public enum PosStaters
	{
		GoingToStart,
		AtStart,
		ToChosen,
		AtChosen,
		LeavingFromStart,
		LeavingFromChosen,
		Quitted,
	}
}
