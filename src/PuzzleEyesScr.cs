/*
 * Moves one eye sprite within its socket. Each frame DetectionM sets the state from whether the
 * animator is playing TrackingAnim. When Following, the eye is offset from CenterPos toward the
 * player or the camera, measured from the parent's world position and optionally limited to one
 * axis. The offset is capped at FollowRadius, and a capped offset is then mirrored or shifted to
 * match the head's current facing in PuzzleHeadFightScr. When Centered, the eye eases back to
 * HoldPos.
 */
using UnityEngine;

public class PuzzleEyesScr: MonoBehaviour
{
	//Local scripts and sprite animator
	private PuzzleHeadFightScr HeadScr;
	private tk2dSpriteAnimator Minator;

	//The name of the animation to pick up on to start tracking
	public string TrackingAnim;

	//Where in local terms the center of the eyes should be
	public Vector3 CenterPos;
	/// <summary>
	/// HoldPos is the rest position the eye returns to when not tracking.
	/// </summary>
	public Vector3 HoldPos;

	//The radius in which to track the player
	public float FollowRadius;

	//How fast the eyes recenter on facing away
	public float CenteringSpeed;

	//What the eyes are tracking
	private GameObject TrackObjt;
	public enum Followers
	{
		TracksPlayer,
		TracksCamera
	}
	public Followers ToTrack;
	//What to track off of
	public enum TrackModes
	{
		FullCircle,
		JustY,
		JustX
	}
	public TrackModes TrackMode;

	//What the eyes are doing
	public enum Staters
	{
		Centered,
		Following
	}
	public Staters CurrState;
	
	//When spawn localizes variables
	private void Start()
	{
		Minator = GetComponent<tk2dSpriteAnimator>();
		//The faceholder
		HeadScr = GetComponentInParent<PuzzleHeadFightScr>();
	}

	//The general loop function
	private void Update()
	{
		UberM();
	}

	//Administrative function
	private void UberM()
	{
		DetectionM();
		switch (CurrState)
		{
			case Staters.Centered:
				CenteringM();
				break;
			case Staters.Following:
				FollowingM();
				break;
		}
	}

	//Detects if the focus animation is playing
	private void DetectionM()
	{
		// The state is rebuilt every frame, so the eye starts or stops tracking on the same frame
		// the animation starts or stops.
		if(Minator.IsPlaying(TrackingAnim))
		{
			CurrState = Staters.Following;
		}
		else
		{
			CurrState = Staters.Centered;
		}
	}

	//Lerps tracking off the closest player
	private void FollowingM()
	{
		//Assigns the object to track
		if(TrackObjt == null)
		{
			// The first Following frame only finds the target by tag; the eye first moves on the
			// next frame. If no object has the tag, it searches again every frame.
			switch (ToTrack)
			{
				case Followers.TracksPlayer:
					TrackObjt = GameObject.FindGameObjectWithTag("Player");
					break;
				case Followers.TracksCamera:
					TrackObjt = GameObject.FindGameObjectWithTag("MainCamera");
					break;
			}
		}
		else//The lerping of the eyes
		{
			//Our own position preset
			Vector3 OurPos = transform.parent.transform.position;
			//Position getter based on logic (via Enums)
			switch (TrackMode)
			{
				case TrackModes.FullCircle:
					OurPos = TrackObjt.transform.position - OurPos;
					break;
				case TrackModes.JustY:
					// JustY and JustX keep only the difference along one axis, so the eye slides
					// only up and down, or only sideways.
					OurPos = new Vector3(OurPos.x, TrackObjt.transform.position.y, OurPos.z) - OurPos;
					break;
				case TrackModes.JustX:
					OurPos = new Vector3(TrackObjt.transform.position.x, OurPos.y, OurPos.z) - OurPos;
					break;
			}
			//Holdpost
			float MagHolder = OurPos.magnitude;
			Vector3 Poster = new Vector3();
			//Test for bounds violation so that the eyes can be bound to their sockets
			if (MagHolder > FollowRadius)
			{
				// The offset is clamped to FollowRadius. With radius 1 and an offset of (3,4,0),
				// magnitude 5, the eye goes to CenterPos plus (0.6,0.8,0).
				Poster = CenterPos + (OurPos / MagHolder * FollowRadius);
				RefHoldistModderM(ref Poster);
			}
			else
			{
				// Inside the radius the offset is used as-is with z set to 0, and the facing
				// adjustment is not applied.
				Poster = new Vector3(CenterPos.x + OurPos.x, CenterPos.y + OurPos.y, 0.0f);
			}
			//Set final state
			transform.localPosition = Poster;
		}
	}

	//Makes the eyes refract in turn with the mask
	private void RefHoldistModderM(ref Vector3 ToMod)
	{
		// Uses the head's current position: Back180 mirrors x, Back90 adds 6 to x, and Back270
		// does both; each case also sets z to 0.
		switch (HeadScr.PooserState)
		{
			case PuzzleFightManagerScr.PuzzlePositions.Back0:
				ToMod = new Vector3(ToMod.x, ToMod.y, 0.0f);
				break;
			case PuzzleFightManagerScr.PuzzlePositions.Back180:
				ToMod = new Vector3(-ToMod.x, ToMod.y, 0.0f);
				break;
			case PuzzleFightManagerScr.PuzzlePositions.Back90:
				ToMod = new Vector3(ToMod.x + 6.0f, ToMod.y, 0.0f);
				break;
			case PuzzleFightManagerScr.PuzzlePositions.Back270:
				ToMod = new Vector3(-ToMod.x + 6.0f, ToMod.y, 0.0f);
				break;
		}
	}

	//Provides a smooth lerping back to the home position given to by HoldPos
	private void CenteringM()
	{
		// Moves a fraction of the way to HoldPos each frame, so the eye slows as it nears rest and
		// the fraction grows with frame time.
		transform.localPosition = Vector3.Lerp(transform.localPosition, HoldPos, CenteringSpeed * Time.deltaTime);
	}
}
