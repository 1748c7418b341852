/*
 * Turns floor-tagged trigger contacts at the arm's tip into zigzag bounces. While the current
 * segment is Growing or AfterGrow, a Floor contact counts only if the fist is on the side of the
 * anchor that its vertical sense allows. WallIMpactM then reverses that sense, freezes the segment
 * in Holding and asks the anchor for a new segment at the fist, tilted 45 or -45 degrees to the
 * right or 135 or 225 degrees to the left. Update finds the player lazily and then mirrors the
 * sprite to the arm's facing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class StitchesZigZagFistScr : MonoBehaviour
{
	public enum Dirers
	{
		Starting,
		Downing,
		Upping
	}

	public StitchesZigZagAnchorScr AnchorScr;

	public StitchesZigZagArmScr ArmScr;

	public Dirers Direction;

	private tk2dSprite Spritter;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private GameObject PlayerS;

	private Explore_Movement Explorer;

	private void OnTriggerEnter(Collider Detektor)
	{
		// ArmScr stays null until a segment's PunchPlacingM claims the fist.
		if (ArmScr == null)
		{
			return;
		}
		if (ArmScr.CurrState == StitchesZigZagArmScr.Staters.Growing)
		{
			if (Detektor.gameObject.tag == "Floor")
			{
				float AnchorY = AnchorScr.gameObject.transform.position.y;
				float FistY = transform.position.y;
				switch (Direction)
				{
				// The first contact always counts. After a bounce, Downing accepts a contact only
				// below the anchor and Upping only above it, so contact with the surface just left
				// is ignored.
				case Dirers.Starting:
					WallIMpactM();
					break;
				case Dirers.Downing:
					if (FistY < AnchorY)
					{
						WallIMpactM();
					}
					break;
				case Dirers.Upping:
					if (FistY > AnchorY)
					{
						WallIMpactM();
					}
					break;
				}
			}
		}
		else
		{
			if (ArmScr.CurrState != StitchesZigZagArmScr.Staters.AfterGrow || !(Detektor.gameObject.tag == "Floor"))
			{
				return;
			}
			float AnchorY = AnchorScr.gameObject.transform.position.y;
			float FistY = transform.position.y;
			switch (Direction)
			{
			case Dirers.Starting:
				WallIMpactM();
				break;
			case Dirers.Downing:
				if (FistY < AnchorY)
				{
					WallIMpactM();
				}
				break;
			case Dirers.Upping:
				if (FistY > AnchorY)
				{
					WallIMpactM();
				}
				break;
			}
		}
	}

	private void WallIMpactM()
	{
		float AnchorY = AnchorScr.gameObject.transform.position.y;
		// At or below the anchor's height, the next leg is marked as going up.
		if (transform.position.y <= AnchorY)
		{
			Direction = Dirers.Upping;
		}
		else
		{
			Direction = Dirers.Downing;
		}
		// Holding stops this segment growing and freezes its fist placement, and the new segment
		// takes over the fist.
		ArmScr.CurrState = StitchesZigZagArmScr.Staters.Holding;
		switch (ArmScr.Direction)
		{
		case StitchesZigZagAnchorScr.Directions.ToRight:
			// The fist's height against the segment's pivot picks the tilt: 45 when below and -45
			// otherwise on the right, or 135 and 225 on the left.
			if (transform.position.y < ArmScr.gameObject.transform.position.y)
			{
				AnchorScr.ActivateFistAt(transform.position, new Vector3(0f, 0f, 45f), ArmScr);
			}
			else
			{
				AnchorScr.ActivateFistAt(transform.position, new Vector3(0f, 0f, -45f), ArmScr);
			}
			break;
		case StitchesZigZagAnchorScr.Directions.ToLeft:
			if (transform.position.y < ArmScr.gameObject.transform.position.y)
			{
				AnchorScr.ActivateFistAt(transform.position, new Vector3(0f, 0f, 135f), ArmScr);
			}
			else
			{
				AnchorScr.ActivateFistAt(transform.position, new Vector3(0f, 0f, 225f), ArmScr);
			}
			break;
		}
	}

	private void OnEnable()
	{
		Direction = Dirers.Starting;
		if (Spritter == null)
		{
			AnchorScr = GetComponentInParent<StitchesZigZagAnchorScr>();
			Spritter = GetComponent<tk2dSprite>();
		}
	}

	private void Update()
	{
		UberM();
	}

	private void UberM()
	{
		// Setup takes several frames: the player is found first, Explore_Movement is read on a
		// later frame, and only after that does flipping run each frame.
		if (Explorer != null)
		{
			SpritterFlipperM();
		}
		else if (PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
	}

	private void PassedDetectionM()
	{
		// This moves the segment to AfterGrow once the fist reaches or passes the player's x in
		// the facing direction.
		if (ArmScr.CurrState == StitchesZigZagArmScr.Staters.Growing)
		{
			switch (ArmScr.Direction)
			{
			case StitchesZigZagAnchorScr.Directions.ToRight:
				if (transform.position.x >= PlayerS.transform.position.x)
				{
					ArmScr.MakeAfterGrowM();
				}
				break;
			case StitchesZigZagAnchorScr.Directions.ToLeft:
				if (transform.position.x <= PlayerS.transform.position.x)
				{
					ArmScr.MakeAfterGrowM();
				}
				break;
			}
		}
	}

	private void SpritterFlipperM()
	{
		switch (ArmScr.Direction)
		{
		case StitchesZigZagAnchorScr.Directions.ToRight:
			Spritter.FlipX = false;
			break;
		case StitchesZigZagAnchorScr.Directions.ToLeft:
			Spritter.FlipX = true;
			break;
		}
	}
}
