/*
 * Extends one segment of the zigzag arm by widening its tk2d tiled sprite while sliding its local
 * position along a diagonal, and keeps the fist at its leading edge. Growing moves at
 * NormalGrowSpeed; MakeAfterGrowM starts AfterGrow, which eases toward AfterGrowSpeed until
 * AfterTime has passed; Receding runs backwards at twice the normal speed. When a chained segment
 * gets back to its start it hands Receding to PreviousStrecht and disables itself, so the chain
 * unwinds from tip to root. The root has no PreviousStrecht, so it stays enabled and Done. Holding
 * is set by the fist on impact and freezes the segment.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class StitchesZigZagArmScr : MonoBehaviour
{
	public enum Staters
	{
		Growing,
		AfterGrow,
		Receding,
		Done,
		Holding
	}

	public GameObject Fist;

	public GameObject PreviousStrecht;

	public float PunchOffsetX;

	public float PunchOffsetY;

	public float MinScaleX;

	public float StartingOffsetX;

	public float NormalGrowSpeed;

	public float AfterGrowSpeed;

	private float ActSpeed;

	public float SpriteCompensator;

	private float OffsetHolder;

	private Vector3 StartPos;

	public Vector3 DirerVect;

	public float AfterTime;

	private float MaxTimeHolder;

	private tk2dTiledSprite TiledSpritter;

	public Staters CurrState;

	public StitchesZigZagAnchorScr.Directions Direction;

	private void OnEnable()
	{
		// OffsetHolder is cleared so that growth is measured from the new start. A chained segment
		// starts with zero width where ActivateFistAt placed it; the root snaps to StartingOffsetX
		// on the facing side at MinScaleX width and shows the fist.
		OffsetHolder = 0f;
		ActSpeed = NormalGrowSpeed;
		if (TiledSpritter == null)
		{
			TiledSpritter = GetComponent<tk2dTiledSprite>();
		}
		if (PreviousStrecht == null)
		{
			switch (Direction)
			{
			case StitchesZigZagAnchorScr.Directions.ToRight:
				transform.localPosition = new Vector3(StartingOffsetX, 0f, 0f);
				break;
			case StitchesZigZagAnchorScr.Directions.ToLeft:
				transform.localPosition = new Vector3(0f - StartingOffsetX, 0f, 0f);
				break;
			}
			TiledSpritter.dimensions = new Vector2(MinScaleX, TiledSpritter.dimensions.y);
			Fist.SetActive(true);
		}
		else
		{
			TiledSpritter.dimensions = new Vector2(0f, TiledSpritter.dimensions.y);
		}
		// StartPos is read after placement; GrowPosHandlerM sets every later position as StartPos
		// plus an offset.
		StartPos = transform.localPosition;
	}

	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		PunchPlacingM();
		// Holding has no case, so a segment that has struck a surface keeps its length, and
		// PunchPlacingM skips it too.
		switch (CurrState)
		{
		case Staters.Growing:
			GrowingM();
			break;
		case Staters.AfterGrow:
			AfterGrowingM();
			break;
		case Staters.Receding:
			ShrinkingM();
			break;
		case Staters.Done:
			DoneM();
			break;
		}
	}

	private void PunchPlacingM()
	{
		if (CurrState != Staters.Holding && CurrState != Staters.Done)
		{
			StitchesZigZagFistScr FistScr = Fist.GetComponent<StitchesZigZagFistScr>();
			if (FistScr.ArmScr != this)
			{
				// Pointing the fist's ArmScr at this segment makes its impacts change this
				// segment's state.
				FistScr.ArmScr = this;
			}
			Bounds ArmBounds = TiledSpritter.GetComponent<Collider>().bounds;
			Vector3 FistPos = Fist.transform.position;
			switch (Direction)
			{
			case StitchesZigZagAnchorScr.Directions.ToRight:
				FistPos = new Vector3(ArmBounds.max.x + PunchOffsetX, FistPos.y, FistPos.z);
				break;
			case StitchesZigZagAnchorScr.Directions.ToLeft:
				FistPos = new Vector3(ArmBounds.min.x - PunchOffsetX, FistPos.y, FistPos.z);
				break;
			}
			// The fist goes just past the collider's far x edge; if the segment's pivot is above
			// the fist, the fist sits on the lower edge, otherwise on the upper edge, pulled
			// inward by PunchOffsetY.
			if (transform.position.y > FistPos.y)
			{
				FistPos = new Vector3(FistPos.x, ArmBounds.min.y + PunchOffsetY, FistPos.z);
			}
			else
			{
				FistPos = new Vector3(FistPos.x, ArmBounds.max.y - PunchOffsetY, FistPos.z);
			}
			Fist.transform.rotation = transform.rotation;
			Fist.transform.position = FistPos;
		}
	}

	private void DoneM()
	{
		// Each frame this holds the root collapsed at MinScaleX and at its starting offset.
		TiledSpritter.dimensions = new Vector2(MinScaleX, TiledSpritter.dimensions.y);
		switch (Direction)
		{
		case StitchesZigZagAnchorScr.Directions.ToRight:
			transform.localPosition = new Vector3(StartingOffsetX, 0f, 0f);
			break;
		case StitchesZigZagAnchorScr.Directions.ToLeft:
			transform.localPosition = new Vector3(0f - StartingOffsetX, 0f, 0f);
			break;
		}
	}

	private void ShrinkingM()
	{
		// Position and width both shrink at twice NormalGrowSpeed, so receding takes about half as
		// long as growing.
		GrowPosHandlerM((0f - NormalGrowSpeed) * 2f);
		SpriteSizeHandler((0f - NormalGrowSpeed) * 2f);
		switch (Direction)
		{
		case StitchesZigZagAnchorScr.Directions.ToRight:
			if (transform.localPosition.x <= StartingOffsetX)
			{
				// A chained segment passes Receding to its predecessor and disables itself; the
				// root skips this and stays enabled, so DoneM can reset it.
				CurrState = Staters.Done;
				if (PreviousStrecht != null)
				{
					PreviousStrecht.GetComponent<StitchesZigZagArmScr>().CurrState = Staters.Receding;
					gameObject.SetActive(false);
				}
			}
			break;
		case StitchesZigZagAnchorScr.Directions.ToLeft:
			if (transform.localPosition.x >= 0f - StartingOffsetX)
			{
				CurrState = Staters.Done;
				if (PreviousStrecht != null)
				{
					PreviousStrecht.GetComponent<StitchesZigZagArmScr>().CurrState = Staters.Receding;
					gameObject.SetActive(false);
				}
			}
			break;
		}
	}

	private void AfterGrowingM()
	{
		// This eases speed by 10% of the gap each frame; for example, ActSpeed 10 toward 2 gives
		// 9.2, then 8.48.
		ActSpeed = Mathf.Lerp(ActSpeed, AfterGrowSpeed, 0.1f);
		GrowPosHandlerM(ActSpeed);
		SpriteSizeHandler(ActSpeed);
		if (Time.time > MaxTimeHolder)
		{
			CurrState = Staters.Receding;
		}
	}

	public void MakeAfterGrowM()
	{
		// This stores the deadline that AfterGrowingM compares against Time.time.
		MaxTimeHolder = Time.time + AfterTime;
		CurrState = Staters.AfterGrow;
	}

	private void GrowingM()
	{
		GrowPosHandlerM(NormalGrowSpeed);
		SpriteSizeHandler(NormalGrowSpeed);
	}

	private void SpriteSizeHandler(float SizerSpeed)
	{
		Vector2 CurrDims = TiledSpritter.dimensions;
		// Width changes by SizerSpeed times SpriteCompensator per second, which ties the sprite
		// length to the distance moved.
		TiledSpritter.dimensions = new Vector2(CurrDims.x + SizerSpeed * SpriteCompensator * Time.deltaTime, CurrDims.y);
	}

	private void GrowPosHandlerM(float GrowSpeed)
	{
		// This is the signed distance travelled from StartPos; receding subtracts from it.
		OffsetHolder += GrowSpeed * Time.deltaTime;
		float ParentAngle = transform.parent.localRotation.eulerAngles.z;
		Vector3 Offsetter = default(Vector3);
		// The quadrant of the parent's z angle sets the signs of DirerVect: unchanged for 0 to 90,
		// x flipped for 90 to 180, both flipped for 180 to 270, and y flipped for 270 to 360. For
		// example, 135 with (1,1,0) gives (-1,1,0).
		if (ParentAngle >= 0f && ParentAngle < 90f)
		{
			Offsetter = new Vector3(DirerVect.x, DirerVect.y, DirerVect.z);
		}
		else if (ParentAngle >= 90f && ParentAngle < 180f)
		{
			Offsetter = new Vector3(0f - DirerVect.x, DirerVect.y, DirerVect.z);
		}
		else if (ParentAngle >= 180f && ParentAngle < 270f)
		{
			Offsetter = new Vector3(0f - DirerVect.x, 0f - DirerVect.y, DirerVect.z);
		}
		else if (ParentAngle >= 270f && ParentAngle < 360f)
		{
			Offsetter = new Vector3(DirerVect.x, 0f - DirerVect.y, DirerVect.z);
		}
		Vector3 Diagonal = (transform.parent.transform.right + transform.parent.transform.up).normalized;
		// Offsetter is scaled component by component by the parent's normalized right plus up.
		// With an unrotated parent this is (0.707,0.707,0), so (1,1,0) becomes (0.707,0.707,0).
		Offsetter = new Vector3(Offsetter.x * Diagonal.x, Offsetter.y * Diagonal.y, Offsetter.z * Diagonal.z);
		Debug.Log(Offsetter);
		// The position is rebuilt from StartPos each frame rather than stepped, so rounding errors
		// don't build up over frames.
		Offsetter *= OffsetHolder;
		transform.localPosition = StartPos + Offsetter;
	}
}
