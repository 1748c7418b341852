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
		if ((Object)(object)TiledSpritter == (Object)null)
		{
			TiledSpritter = ((Component)this).GetComponent<tk2dTiledSprite>();
		}
		if ((Object)(object)PreviousStrecht == (Object)null)
		{
			switch (Direction)
			{
			case StitchesZigZagAnchorScr.Directions.ToRight:
				((Component)this).transform.localPosition = new Vector3(StartingOffsetX, 0f, 0f);
				break;
			case StitchesZigZagAnchorScr.Directions.ToLeft:
				((Component)this).transform.localPosition = new Vector3(0f - StartingOffsetX, 0f, 0f);
				break;
			}
			Vector2 dimensions = TiledSpritter.dimensions;
			TiledSpritter.dimensions = new Vector2(MinScaleX, dimensions.y);
			Fist.SetActive(true);
		}
		else
		{
			Vector2 dimensions2 = TiledSpritter.dimensions;
			TiledSpritter.dimensions = new Vector2(0f, dimensions2.y);
		}
		// StartPos is read after placement; GrowPosHandlerM sets every later position as StartPos
		// plus an offset.
		StartPos = ((Component)this).transform.localPosition;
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
			StitchesZigZagFistScr component = Fist.GetComponent<StitchesZigZagFistScr>();
			if ((Object)(object)component.ArmScr != (Object)(object)this)
			{
				// Pointing the fist's ArmScr at this segment makes its impacts change this
				// segment's state.
				component.ArmScr = this;
			}
			Bounds bounds = ((Component)TiledSpritter).GetComponent<Collider>().bounds;
			Vector3 position = Fist.transform.position;
			switch (Direction)
			{
			case StitchesZigZagAnchorScr.Directions.ToRight:
				position = new Vector3(bounds.max.x + PunchOffsetX, position.y, position.z);
				break;
			case StitchesZigZagAnchorScr.Directions.ToLeft:
				position = new Vector3(bounds.min.x - PunchOffsetX, position.y, position.z);
				break;
			}
			// The fist goes just past the collider's far x edge; if the segment's pivot is above
			// the fist, the fist sits on the lower edge, otherwise on the upper edge, pulled
			// inward by PunchOffsetY.
			if (((Component)this).transform.position.y > position.y)
			{
				position = new Vector3(position.x, bounds.min.y + PunchOffsetY, position.z);
			}
			else
			{
				position = new Vector3(position.x, bounds.max.y - PunchOffsetY, position.z);
			}
			Fist.transform.rotation = ((Component)this).transform.rotation;
			Fist.transform.position = position;
		}
	}

	private void DoneM()
	{
		// Each frame this holds the root collapsed at MinScaleX and at its starting offset.
		Vector2 dimensions = TiledSpritter.dimensions;
		TiledSpritter.dimensions = new Vector2(MinScaleX, dimensions.y);
		switch (Direction)
		{
		case StitchesZigZagAnchorScr.Directions.ToRight:
			((Component)this).transform.localPosition = new Vector3(StartingOffsetX, 0f, 0f);
			break;
		case StitchesZigZagAnchorScr.Directions.ToLeft:
			((Component)this).transform.localPosition = new Vector3(0f - StartingOffsetX, 0f, 0f);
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
			if (((Component)this).transform.localPosition.x <= StartingOffsetX)
			{
				// A chained segment passes Receding to its predecessor and disables itself; the
				// root skips this and stays enabled, so DoneM can reset it.
				CurrState = Staters.Done;
				if ((Object)(object)PreviousStrecht != (Object)null)
				{
					PreviousStrecht.GetComponent<StitchesZigZagArmScr>().CurrState = Staters.Receding;
					((Component)this).gameObject.SetActive(false);
				}
			}
			break;
		case StitchesZigZagAnchorScr.Directions.ToLeft:
			if (((Component)this).transform.localPosition.x >= 0f - StartingOffsetX)
			{
				CurrState = Staters.Done;
				if ((Object)(object)PreviousStrecht != (Object)null)
				{
					PreviousStrecht.GetComponent<StitchesZigZagArmScr>().CurrState = Staters.Receding;
					((Component)this).gameObject.SetActive(false);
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
		Vector2 dimensions = TiledSpritter.dimensions;
		// Width changes by SizerSpeed times SpriteCompensator per second, which ties the sprite
		// length to the distance moved.
		TiledSpritter.dimensions = new Vector2(dimensions.x + SizerSpeed * SpriteCompensator * Time.deltaTime, dimensions.y);
	}

	private void GrowPosHandlerM(float GrowSpeed)
	{
		// This is the signed distance travelled from StartPos; receding subtracts from it.
		OffsetHolder += GrowSpeed * Time.deltaTime;
		float z = ((Component)this).transform.parent.localRotation.eulerAngles.z;
		Vector3 vector = default(Vector3);
		// The quadrant of the parent's z angle sets the signs of DirerVect: unchanged for 0 to 90,
		// x flipped for 90 to 180, both flipped for 180 to 270, and y flipped for 270 to 360. For
		// example, 135 with (1,1,0) gives (-1,1,0).
		if (z >= 0f && z < 90f)
		{
			vector = new Vector3(DirerVect.x, DirerVect.y, DirerVect.z);
		}
		else if (z >= 90f && z < 180f)
		{
			vector = new Vector3(0f - DirerVect.x, DirerVect.y, DirerVect.z);
		}
		else if (z >= 180f && z < 270f)
		{
			vector = new Vector3(0f - DirerVect.x, 0f - DirerVect.y, DirerVect.z);
		}
		else if (z >= 270f && z < 360f)
		{
			vector = new Vector3(DirerVect.x, 0f - DirerVect.y, DirerVect.z);
		}
		Vector3 normalized = (((Component)((Component)this).transform.parent).transform.right + ((Component)((Component)this).transform.parent).transform.up).normalized;
		// The vector is scaled component by component by the parent's normalized right plus up.
		// With an unrotated parent this is (0.707,0.707,0), so (1,1,0) becomes (0.707,0.707,0).
		vector = new Vector3(vector.x * normalized.x, vector.y * normalized.y, vector.z * normalized.z);
		Debug.Log((object)vector);
		// The position is rebuilt from StartPos each frame rather than stepped, so rounding errors
		// don't build up over frames.
		vector *= OffsetHolder;
		((Component)this).transform.localPosition = StartPos + vector;
	}
}
