/*
 * Makes the companion drift around its start position and face the way it moves. Update runs
 * WanderTime-long cycles, passing the elapsed fraction through CurveX and CurveY and scaling the
 * results by OffsetX and OffsetY. LateUpdate compares x with the value saved before the move and
 * flips the sprite, candle and fire to match. Setting Wander to false freezes both the drift and
 * the flipping.
 */
using UnityEngine;

public class HandyWanderScr : MonoBehaviour 
{
	public bool Wander;

	public tk2dSprite Candle;

	public GameObject Fire;

	public float OffsetX;
	public AnimationCurve CurveX;
	public float OffsetY;
	public AnimationCurve CurveY;
	public float WanderTime;
	float StartTime;
	float MaxTime;

	tk2dSprite Spritter;
	Vector3 IniPos;

	float PreX;

	// Use this for initialization
	void Start () 
	{
		IniPos = transform.position;
		Spritter = GetComponent<tk2dSprite>();
		Wander = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Wander == true)
		{
			PreX = transform.position.x;

			float CurrTime = Time.time;

			// Also true on the first frame because MaxTime starts at 0, so each cycle opens with
			// one frame that does not move. Example: WanderTime 4 starting at time 10 gives Ratio
			// 0.5 at time 12.
			if(CurrTime > MaxTime)
			{
				StartTime = CurrTime;
				MaxTime = StartTime + WanderTime;
			}
			else
			{
				float Ratio = Mathf.InverseLerp(StartTime, MaxTime, CurrTime);

				float Hmm = CurveX.Evaluate(Ratio);
				float Int = CurveY.Evaluate(Ratio);
				transform.position = new Vector3(IniPos.x + OffsetX * Hmm, IniPos.y + OffsetY * Int, IniPos.z);
			}
		}
	}

	void LateUpdate()
	{
		if(Wander == true)
		{
			if(transform.position.x < PreX)
			{
				if(Spritter.FlipX == false)
				{
					FlipLeft();
				}
			}
			else if(transform.position.x > PreX)
			{
				if(Spritter.FlipX == true)
				{
					FlipRight();
				}
			}
		}
	}

	public void FlipRight()
	{
		Spritter.FlipX = false;
		Candle.FlipX = false;
		// Mirrors Fire only when it sits on the wrong side, so repeated calls never flip it back.
		if(Fire.transform.localPosition.x < 0)
		{
			Fire.transform.localPosition = new Vector3(-Fire.transform.localPosition.x, Fire.transform.localPosition.y, Fire.transform.localPosition.z);
		}
	}

	public void FlipLeft()
	{
		Spritter.FlipX = true;
		Candle.FlipX = true;
		if(Fire.transform.localPosition.x > 0)
		{
			Fire.transform.localPosition = new Vector3(-Fire.transform.localPosition.x, Fire.transform.localPosition.y, Fire.transform.localPosition.z);
		}
	}
}
