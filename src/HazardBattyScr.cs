/*
 * Moves a bat hazard back and forth along a horizontal span, swooping through the player's
 * position. Start sets the span from the placed position and the Values entries. Each frame UberM
 * waits until a player is found, then runs an Idle, Holding, Attacking cycle. Idle starts a
 * delayed coroutine when the player is inside the detection box, and Holding waits for it to
 * finish. The attack records a start point, the player's position and a far-end point, then lerps
 * along a curved two-leg path. Reaching the far end flips AtPos, so the next swoop goes back the
 * other way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HazardBattyScr : MonoBehaviour
{

	/// <summary>
	/// Tuning values are read by index: 0 start-height jitter, 1 span width, 2 and 3 detection
	/// margins, 4 lerp speed, 5 curve amplitude, 6 and 7 wait range, 8 to 10 timing, 11 vertical
	/// offset. Every index used must exist, or the access throws.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	private tk2dSpriteAnimator Minator;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Vector3 VelocityCameraSmooth = Vector3.zero;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public bool RandomStartY;
	private float MinX;
	private float MaxX;
	private float MinY;
	private float MaxY;
	private Vector3 StartPos;
	private Vector3 TargetPos;
	private Vector3 BullsEye;
	public RandomBatty BattyType;
	public Staters CurrState;
	public Poosers AtPos;
	public AnimationCurve ModderCurve;
	public enum Staters { Idle, Attacking, Holding }
	public enum RandomBatty { RandomBatty, NormalBatty }
	public enum Poosers { AtLeft, AtRight }

	void Start()
	{
		Minator = GetComponent <tk2dSpriteAnimator>();
		MinY = transform.position.y;
		// MaxY also takes the placed y, so the vertical bounds used for targeting and
		// detection follow the height at which the bat was placed.
		MaxY = transform.position.y;
		switch (BattyType)
		{
			case RandomBatty.RandomBatty:
			if (RandomStartY)
			{
					// The jitter runs after MinY and MaxY are stored, so it moves the bat but not
					// the detection band.
					transform.position = new Vector3(transform.position.x, Random.Range(transform.position.y - Values[0].ParamValue, transform.position.y + Values[0].ParamValue), transform.position.z);
			}
			// AtLeft puts the bat at the left end of the span. Placed at x 10 with Values[1] 6, it
			// gets MinX 10 and MaxX 16; AtRight would give 4 to 10.
			switch (AtPos)
			{
				case Poosers.AtLeft:
					MinX = transform.position.x;
					MaxX = transform.position.x + Values[1].ParamValue;
					break;
				case Poosers.AtRight:
					MinX = transform.position.x - Values[1].ParamValue;
					MaxX = transform.position.x;
					break;
			}
			break;
			case RandomBatty.NormalBatty:
			StartPos = transform.position;
			switch (AtPos)
			{
				case Poosers.AtLeft:
					MinX = transform.position.x;
					MaxX = transform.position.x + Values[1].ParamValue;
					break;
				case Poosers.AtRight:
					MinX = transform.position.x - Values[1].ParamValue;
					MaxX = transform.position.x;
					break;
			}
			break;
		}
	}
	void Update()
	{
		UberM();
	}
	void UberM()
	{
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			if (Explorer == null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			switch (CurrState)
			{
				case Staters.Idle:
					IdleM();
					break;
				case Staters.Attacking:
					AttackingM();
					break;
				// Holding does nothing here, because the WaitToAttack coroutine moves the state
				// on.
				case Staters.Holding:
					break;
			}
		}
	}
	void AttackingM()
	{
		switch (AtPos)
		{
			case Poosers.AtLeft:
				if (transform.position.x < TargetPos.x)
				{
					// On the first leg, until the bat passes the player's recorded x, the height
					// goes from the start y toward the player's y.
					if (transform.position.x < BullsEye.x)
					{
						MovingLerperM(new Vector3(TargetPos.x, FloatYValM(StartPos.y, BullsEye.y, StartPos.x, BullsEye.x), transform.position.z));
					}
					else
					{
						// The second leg goes from the player's y to the target y. The extra 0.1
						// puts the lerp goal past TargetPos.x, because a lerp only approaches its
						// goal and the x test would otherwise never fail.
						MovingLerperM(new Vector3(TargetPos.x + 0.1f, FloatYValM(BullsEye.y, TargetPos.y, BullsEye.x, TargetPos.x), transform.position.z));
					}
				}
				else
				{
					MakeIdleM();
				}
				break;
			case Poosers.AtRight:
				if (transform.position.x > TargetPos.x)
				{
					if (transform.position.x > BullsEye.x)
					{
						MovingLerperM(new Vector3(TargetPos.x, FloatYValM(StartPos.y, BullsEye.y, StartPos.x, BullsEye.x), transform.position.z));
					}
					else
					{
						MovingLerperM(new Vector3(TargetPos.x - 0.1f, FloatYValM(BullsEye.y, TargetPos.y, BullsEye.x, TargetPos.x), transform.position.z));
					}
				}
				else
				{
					MakeIdleM();
				}
				break;
		}
	}
	void MovingLerperM(Vector3 TargetPos)
	{
		// Each frame the bat covers Values[4] times deltaTime of the remaining distance, so it
		// slows near the goal. A fraction above 1 is clamped and lands exactly on the goal.
		transform.position = Vector3.Lerp(transform.position, TargetPos, Values[4].ParamValue * Time.deltaTime);
	}
	float FloatYValM(float FromY, float ToY, float MinyX, float MaxyX)
	{
		float Y = 0;
		switch (AtPos)
		{
			case Poosers.AtLeft:
				// Height is interpolated by how far x lies between the two ends of the leg. For
				// example, from y 0 to -2 over x 10 to 14, x 12 gives -1.
				Y = Mathf.Lerp(FromY, ToY, Mathf.InverseLerp(MinyX, MaxyX, transform.position.x));
				Y += Values[5].ParamValue * ModderCurve.Evaluate(Mathf.InverseLerp(MinX, MaxX, transform.position.x));
				break;
			case Poosers.AtRight:
				Y = Mathf.Lerp(FromY, ToY, Mathf.InverseLerp(MinyX, MaxyX, transform.position.x));
				// The reversed bounds make the curve's progress run from 0 at MaxX to 1 at MinX.
				// This way the curve is sampled in the direction of travel on both sides.
				Y += Values[5].ParamValue * ModderCurve.Evaluate(Mathf.InverseLerp(MaxX, MinX, transform.position.x));
				break;
		}
		Y -= Values[11].ParamValue;
		return Y;
	}
	void LerpFromToWhere(float FromX, float ToX, float FromY, float ToY)
	{
		transform.position = new Vector3(Mathf.Lerp(FromX, ToX, Mathf.InverseLerp(Values[8].ParamValue, Values[9].ParamValue, Time.time)), Mathf.Lerp(FromY, ToY, Mathf.InverseLerp(Values[8].ParamValue, Values[9].ParamValue, Time.time)) + Values[5].ParamValue * ModderCurve.Evaluate(Mathf.InverseLerp(Values[8].ParamValue, Values[9].ParamValue, Time.time)), transform.position.z);
	}
	void MakeIdleM()
	{
		// The bat has reached the opposite end, so flipping AtPos makes the next attack travel
		// back.
		switch (AtPos)
		{
			case Poosers.AtLeft:
				AtPos = Poosers.AtRight;
				break;
			case Poosers.AtRight:
				AtPos = Poosers.AtLeft;
				break;
		}
		CurrState = Staters.Idle;
	}
	void MakeAttackM()
	{
		StartPos = transform.position;
		switch (BattyType)
		{
			case RandomBatty.RandomBatty:
				switch (AtPos)
				{
					case Poosers.AtLeft:
						TargetPos = new Vector3(MaxX, Random.Range(MinY, MaxY), transform.position.z);
						break;
					case Poosers.AtRight:
						TargetPos = new Vector3(MinX, Random.Range(MinY, MaxY), transform.position.z);
						break;
				}
				break;
			case RandomBatty.NormalBatty:
				switch (AtPos)
				{
					case Poosers.AtLeft:
						TargetPos = new Vector3(MaxX, StartPos.y, transform.position.z);
						break;
					case Poosers.AtRight:
						TargetPos = new Vector3(MinX, StartPos.y, transform.position.z);
						break;
				}
				break;
		}
		// The player's position is recorded once, here. The swoop aims at where the player was,
		// not where they move afterward.
		BullsEye = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, transform.position.z);
		Values[8].ParamValue = Time.time;
		Values[9].ParamValue = Values[8].ParamValue + Values[10].ParamValue;
		CurrState = Staters.Attacking;
	}
	void IdleM()
	{
		if (CheckIfPlayerInBounds())
		{
			StartCoroutine(WaitToAttack());
			// Switching to Holding stops IdleM from starting a second coroutine on later frames.
			CurrState = Staters.Holding;
		}
	}
	IEnumerator WaitToAttack()
	{
		yield return new WaitForSeconds(Random.Range(Values[6].ParamValue, Values[7].ParamValue));
		// The bounds are checked again after the random delay. If the player has left, the bat
		// returns to Idle.
		if (CheckIfPlayerInBounds())
		{
			MakeAttackM();
		}
		else
		{
			CurrState = Staters.Idle;
		}
	}
	bool CheckIfPlayerInBounds()
	{
		// The x range shrinks by Values[2] on each side and the y range widens by Values[3]. With
		// MinX 10, MaxX 16 and Values[2] 1, the player's x must be between 11 and 15.
		if (PlayerS.transform.position.x >= MinX + Values[2].ParamValue && PlayerS.transform.position.x <= MaxX - Values[2].ParamValue && PlayerS.transform.position.y >= MinY - Values[3].ParamValue && PlayerS.transform.position.y <= MaxY + Values[3].ParamValue)
		{
			return true;
		}
		return false;
	}
}
