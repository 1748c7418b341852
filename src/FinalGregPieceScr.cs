/*
 * Controls one boss limb. In Idle it trails HeadObjt with a flip-dependent offset, at a random
 * lerp speed rerolled on a random timer. MakeAttackPreppingM swings it over a random time to
 * StitchDirOffset times Values[9] from MrStitches while rotating it toward Values[10] degrees. It
 * then waits in AttackHolding until MakeAttackingM. The attack drives it along StitchDirOffset,
 * hits MrStitches within Values[13], and returns it to Idle beyond Values[9]. Values[0] is a
 * deadline reused by every phase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalGregPieceScr : MonoBehaviour
{
	public List<StringsBuilder> UnflippedAnims = new List<StringsBuilder>();
	public List<StringsBuilder> FlippedAnims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	public GameObject MrStitches;
	public GameObject Trailert;
	public GameObject HeadObjt;
	tk2dSprite HeadSpritter;
	public Vector3 UnflippedFollowingOffset;
	public Vector3 FlippedFollowingOffset;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	GameObject PlayerS;
	int PlayingAnim;    
	public bool BackAtUnflipped;
	public Vector3 StitchDirOffset;
	Vector3 StartPrepPos;
	public enum Staters
	{
		Idle,AttackPrepping,AttackHolding,Attacking
	}
	public bool IsTorso;
	public Staters CurrState;
	/// <summary>
	/// Set on the first hit and cleared nowhere in this class, so later attacks skip the hit and
	/// only check the return distance.
	/// </summary>
	public bool Hitted; 

	void Start()
	{
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		// The collider stays off until MakeAttackingM enables it as a trigger.
		GetComponent<Collider>().enabled = false;        
		transform.position = HeadObjt.transform.position + UnflippedFollowingOffset;
		HeadSpritter = HeadObjt.GetComponent<tk2dSprite>();
		PlayingAnim = 0;
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		Trackingtong.ObjectCheckDisabler(Trailert);
		// Values[2] is the Idle follow fraction, drawn between Values[3] and Values[4]; Values[0]
		// holds when it is rerolled next.
		Values[2].ParamValue = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		Values[0].ParamValue = Time.time + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
	}

	void Update()
	{
		// Animation is chosen before the state step, so this frame's clip uses last frame's flip
		// and PlayingAnim.
		SpritterAndAnimManagerM();

		switch (CurrState)
		{
			case Staters.Idle: HeadFollowingM(); break;
			case Staters.AttackPrepping: AttackPreppingM(); break;
			case Staters.Attacking: AttackingM(); break;
			case Staters.AttackHolding: break;
		}
	}

	void AttackingM()
	{        
		// For Values[12] seconds after launch the piece backs away at half speed, then lunges
		// along StitchDirOffset at the full Values[11].
		if (Time.time > Values[0].ParamValue)
		{
			transform.Translate(StitchDirOffset * Values[11].ParamValue * Time.deltaTime, Space.World);
		}
		else
		{
			transform.Translate(-StitchDirOffset * (Values[11].ParamValue*0.5f) * Time.deltaTime, Space.World);
		}
		
		float DistEvaluee=0.0f;

		// Distance ignores z, so depth layering does not affect hits or the return.
		DistEvaluee=Vector3.Distance(new Vector3(transform.position.x,transform.position.y,0.0f), new Vector3(MrStitches.transform.position.x,MrStitches.transform.position.y,0.0f));

		if (!Hitted)
		{
			DistEvaluee=Vector3.Distance(new Vector3(transform.position.x,transform.position.y,0.0f), new Vector3(MrStitches.transform.position.x,MrStitches.transform.position.y,0.0f));

			// A hit switches MrStitches to BeingPushed and turns the player's renderer back on if
			// it was hidden.
			if (DistEvaluee <= Values[13].ParamValue && !Hitted)
			{
				Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
				Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position - Vector3.forward*0.01f);
				if (MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState != MrStitchesSackFigthScr.Staters.BeingPushed)
				{
					MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
				}

				if (!PlayerS.GetComponent<Renderer>().enabled)
				{
					PlayerS.GetComponent<Renderer>().enabled = true;
				}

				MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
				Hitted = true;
			}
		}
		else
		{
			// The piece keeps lunging past MrStitches until it is farther than Values[9], the prep
			// distance, then resets its rotation and animation.
			if (DistEvaluee > Values[9].ParamValue)
			{
				PlayingAnim = 0;
				transform.rotation = Quaternion.Euler(Vector3.zero);
				Trackingtong.ObjectCheckDisabler(Trailert);
				CurrState = Staters.Idle;
			}
		}
	}

	public void MakeAttackingM()
	{        
		Trackingtong.ObjectCheckEnabler(Trailert);
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
		// Negating turns the prep direction into the lunge toward and through MrStitches. The sign
		// persists, so a later prep would target the opposite side.
		StitchDirOffset *= -1;
		PlayingAnim = 1;
		GetComponent<Collider>().isTrigger=true;
		GetComponent<Collider>().enabled=true;

		Values[0].ParamValue = Time.time + Values[12].ParamValue;

		CurrState = Staters.Attacking;
	}

	void AttackPreppingM()
	{
		float ChargeUpTime = Time.time;

		if (ChargeUpTime > Values[0].ParamValue)
		{
			CurrState = Staters.AttackHolding;
		}
		else
		{
			// Progress is the elapsed share of the random prep time. Example: prep from t=5 to 7,
			// at t=6 the piece is halfway from StartPrepPos and half-rotated.
			float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue,  ChargeUpTime);
			// Recomputed every frame, so the goal follows MrStitches if it moves.
			Vector3 LerperGoal = MrStitches.transform.position + StitchDirOffset * Values[9].ParamValue;
			transform.rotation = Quaternion.Euler(
				Vector3.Lerp(Vector3.zero, new Vector3(0.0f, 0.0f, Values[10].ParamValue), Lerper)
				);
			transform.position = Vector3.Lerp(StartPrepPos, LerperGoal, Lerper);

			if (LerperGoal.x > MrStitches.transform.position.x) Spritter.FlipX = false;
			else Spritter.FlipX = true;
		}
	}

	public void MakeAttackPreppingM(GameObject MrStitchers)
	{
		MrStitches = MrStitchers;    
		// The swing starts from wherever the Idle follow left the piece.
		StartPrepPos = transform.position;
		Values[1].ParamValue = Time.time;
		// These slots are shared with the Idle speed timer. After the attack Values[0] holds a
		// past time, so the speed is rerolled on the first Idle frame.
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);

		CurrState = Staters.AttackPrepping;
	}

	void HeadFollowingM()
	{
		bool True = true;
		SpeedChangerM();
		Vector3 FollowVect = HeadObjt.transform.position;
		Vector3 LocalFollowVect = FollowVect;

		// x and y come from the offset that matches the current facing.
		if (!Spritter.FlipX) LocalFollowVect += new Vector3(UnflippedFollowingOffset.x, UnflippedFollowingOffset.y, 0.0f);

		else LocalFollowVect += new Vector3(FlippedFollowingOffset.x, FlippedFollowingOffset.y, 0.0f);

		// BackAtUnflipped picks which facing adds and which subtracts UnflippedFollowingOffset.z
		// from the head's z; the offset for flipped facing is never used on z.
		if (BackAtUnflipped == true)
		{
			if (BackAtUnflipped == True)
			{
				if (!Spritter.FlipX) LocalFollowVect = new Vector3(LocalFollowVect.x, LocalFollowVect.y, FollowVect.z + UnflippedFollowingOffset.z);
				else LocalFollowVect = new Vector3(LocalFollowVect.x, LocalFollowVect.y, FollowVect.z - UnflippedFollowingOffset.z);
			}
		}
		else
		{
			if (!Spritter.FlipX) LocalFollowVect = new Vector3(LocalFollowVect.x, LocalFollowVect.y, FollowVect.z - UnflippedFollowingOffset.z);
			else LocalFollowVect = new Vector3(LocalFollowVect.x, LocalFollowVect.y, FollowVect.z + UnflippedFollowingOffset.z);
		}
		// The torso instead always sits at the head's z plus 0.05.
		if (IsTorso) LocalFollowVect = new Vector3(LocalFollowVect.x, LocalFollowVect.y, FollowVect.z + 0.05f);

		// Each frame covers Values[2] of the remaining gap, which makes the piece lag behind the
		// head.
		LocalFollowVect = Vector3.Lerp(transform.position, LocalFollowVect, Values[2].ParamValue);
		transform.position = LocalFollowVect;
	}

	void SpeedChangerM()
	{
		if (Time.time > Values[0].ParamValue)
		{
			Values[2].ParamValue = Random.Range(Values[3].ParamValue, Values[4].ParamValue);

			Values[0].ParamValue = Time.time + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		}
	}

	void SpritterAndAnimManagerM()
	{
		bool True = true;

		// Only Idle copies the head's flip; other states keep the flip set during prepping.
		if (CurrState == Staters.Idle) Spritter.FlipX = HeadSpritter.FlipX;        

		bool FlippedStuff = Spritter.FlipX;

		// PlayingAnim is 0 in Idle and 1 while attacking, so both lists need at least two entries.
		if (!FlippedStuff) Trackingtong.MakeAnimPlay(Minator, UnflippedAnims[PlayingAnim].Text);

		else if (FlippedStuff == True) Trackingtong.MakeAnimPlay(Minator, FlippedAnims[PlayingAnim].Text);
	}
}
