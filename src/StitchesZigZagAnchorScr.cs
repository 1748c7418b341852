/*
 * Drives a chain of arm segments that stretch out from the boss, bounce and pull back. On enable
 * it takes the facing from the parent sprite's FlipX, resets every segment to Growing with that
 * facing and shows only the first one. Each frame it mirrors its own local x to that facing and
 * follows the first segment's state from Growing to Receding to Done. When a fist strikes a
 * surface, ActivateFistAt enables the next idle segment at the impact point; once every segment is
 * in use, the segment that struck is sent back instead.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class StitchesZigZagAnchorScr : MonoBehaviour
{
	public enum Staters
	{
		Growing,
		Receding,
		Done
	}

	public enum Arms
	{
		LeftArm,
		RightArm
	}

	public enum Directions
	{
		ToRight,
		ToLeft
	}

	public Vector3 Pooser;

	public StitchesZigZagArmScr[] ArmScrs;

	public Directions Direction;

	public Arms Arm;

	public Staters CurrState;

	private MrStitchesSackFigthScr Manager;

	private tk2dSprite MrSpritter;

	private GameObject PlayerS;

	private void OnEnable()
	{
		// The null checks make each lookup run once; the MrSpritter check also covers Manager, so
		// both are set together on the first enable.
		if (PlayerS == null)
		{
			PlayerS = GameObject.FindWithTag("Player");
		}
		if (MrSpritter == null)
		{
			Manager = GetComponentInParent<MrStitchesSackFigthScr>();
			MrSpritter = GetComponentInParent<tk2dSprite>();
		}
		if (!MrSpritter.FlipX)
		{
			Direction = Directions.ToRight;
		}
		else
		{
			Direction = Directions.ToLeft;
		}
		// Segments are reset before the anchor marks itself Growing, so GrowDetectM never sees a
		// Receding state left from the last attack.
		ArmInitializingM();
		CurrState = Staters.Growing;
	}

	private void ArmInitializingM()
	{
		// ArmScrs must be non-empty, since index 0 is always shown; the other segments wait for
		// ActivateFistAt.
		for (int i = 0; i < ArmScrs.Length; i++)
		{
			ArmScrs[i].CurrState = StitchesZigZagArmScr.Staters.Growing;
			ArmScrs[i].Direction = Direction;
		}
		ArmScrs[0].gameObject.SetActive(true);
	}

	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		PosMakerM();
		switch (CurrState)
		{
		case Staters.Growing:
			GrowDetectM();
			break;
		case Staters.Receding:
			RecedeDetectM();
			break;
		}
	}

	public void MakeRecedeM()
	{
		int NewestIndex = 0;
		// Segments are enabled in index order, so the highest active index is the newest segment.
		// If none is active, NewestIndex stays 0 and the root segment is told to recede.
		for (int i = 0; i < ArmScrs.Length; i++)
		{
			if (ArmScrs[i].gameObject.activeInHierarchy)
			{
				NewestIndex = i;
			}
		}
		ArmScrs[NewestIndex].CurrState = StitchesZigZagArmScr.Staters.Receding;
	}

	private void RecedeDetectM()
	{
		// Only the root is left enabled in Done once receding segments hand Receding back along
		// PreviousStrecht, so its Done marks the end of the whole arm.
		if (ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Done)
		{
			CurrState = Staters.Done;
		}
	}

	private void GrowDetectM()
	{
		if (ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Receding)
		{
			CurrState = Staters.Receding;
		}
	}

	private void PosMakerM()
	{
		// For example, Pooser.x of 1.5 becomes -1.5 when the boss sprite is flipped, while y keeps
		// its current value.
		if (!MrSpritter.FlipX)
		{
			transform.localPosition = new Vector3(Pooser.x, transform.localPosition.y, Pooser.z);
		}
		else
		{
			transform.localPosition = new Vector3(0f - Pooser.x, transform.localPosition.y, Pooser.z);
		}
	}

	public void ActivateFistAt(Vector3 Positioner, Vector3 Rotationer, StitchesZigZagArmScr CurrArm)
	{
		bool FoundFree = false;
		int FreeIndex = 0;
		for (int i = 0; i < ArmScrs.Length; i++)
		{
			if (!ArmScrs[i].gameObject.activeInHierarchy)
			{
				FoundFree = true;
				FreeIndex = i;
				// The break keeps the lowest free index, which preserves the order that
				// MakeRecedeM relies on.
				break;
			}
		}
		if (FoundFree)
		{
			// Up to 15 degrees of random z tilt either way, so no two bounce paths are identical.
			Rotationer = new Vector3(Rotationer.x, Rotationer.y, Rotationer.z + Random.Range(-15f, 15f));
			ArmScrs[FreeIndex].gameObject.transform.position = Positioner;
			ArmScrs[FreeIndex].gameObject.transform.rotation = Quaternion.Euler(Rotationer);
			ArmScrs[FreeIndex].gameObject.SetActive(true);
		}
		else
		{
			CurrArm.CurrState = StitchesZigZagArmScr.Staters.Receding;
		}
	}
}
