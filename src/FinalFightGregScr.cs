/*
 * Drives the boss body through a per-frame state machine. After a delay it lerps up to
 * StartRisePos and puts all four limb pieces into their prep phase. Once every piece is holding,
 * it fires one random holding piece at a time at MrStitches while the player is fighting or
 * interacting. When all four pieces are back in Idle it activates the lance and waits for the
 * lance to disable itself. It then lerps to BackIdlingPos and keeps facing MrStitches. Values[0]
 * is a shared deadline used for both the rise delay and the gap between strikes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalFightGregScr : MonoBehaviour
{
	public GameObject MrStitches;

	public enum Staters
	{
		StartRising, StartAwaiting, AttackPrepping, AttackHolding, Attacking,
		LancePushing, MovingToBack, BackIdling
	}
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	GameObject PlayerS;
	Explore_Movement Explorer;
	public GameObject LeftArm; public FinalGregPieceScr LeftArmScr;
	public GameObject RightArm; public FinalGregPieceScr RightArmScr;
	public GameObject LeftLeg; public FinalGregPieceScr LeftLegScr;
	public GameObject RightLeg; public FinalGregPieceScr RightLegScr;
	public GameObject TheLance;
	public Vector3 StartRisePos;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public Vector3 BackIdlingPos;
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// When true, the rise still ends in AttackPrepping but the limbs are never told to prep, so
	/// the boss stays there until every piece reports AttackHolding some other way.
	/// </summary>
	public bool MockGreg;    
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	void OnEnable()
	{
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);    
		// Example: enabled at time 10 with Values[4] = 2, the rise starts on the first frame after
		// time 12.
		Values[0].ParamValue = Time.time + Values[4].ParamValue;
		CurrState = Staters.StartAwaiting;

		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();

		// PlayerS is filled through ref; Explorer is read later to allow strikes only in certain
		// player states.
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();

		LeftArmScr = LeftArm.GetComponent<FinalGregPieceScr>();
		RightArmScr = RightArm.GetComponent<FinalGregPieceScr>();
		LeftLegScr = LeftLeg.GetComponent<FinalGregPieceScr>();
		RightLegScr = RightLeg.GetComponent<FinalGregPieceScr>();
	}

	void Update() {UberM();}

	void UberM()
	{
		// Attacking has no branch, so a frame in that state does nothing here; the limbs carry the
		// attack.
		switch (CurrState)
		{
			case Staters.StartRising: StartRisingM(); break;
			case Staters.StartAwaiting: RisingWaitingM(); break;
			case Staters.AttackPrepping: AttackPreppingM(); break;
			case Staters.AttackHolding: AttackHoldingM(); break;
			case Staters.LancePushing: LancePushingM(); break;
			case Staters.MovingToBack: MovingToBackM(); break;
			case Staters.BackIdling: BackIdlingM(); break;
		}
	}

	void BackIdlingM()
	{
		if (Spritter == null)
		{
			Spritter = GetComponent<tk2dSprite>();
			return;
		}

		// Flipped when MrStitches stands to the right of the boss.
		if (MrStitches.transform.position.x > transform.position.x) Spritter.FlipX = true;
		else Spritter.FlipX = false;
	}

	void MovingToBackM()
	{
		if (MovingToPosM(BackIdlingPos,Values[2].ParamValue)) CurrState = Staters.BackIdling;        
	}

	void LancePushingM()
	{
		// The lance disables itself after carrying MrStitches past its last x threshold, and that
		// is the only signal to retreat.
		if (!TheLance.activeInHierarchy) CurrState = Staters.MovingToBack;        
	}

	void AttackPreppingM()
	{
		// A single piece that has not reached AttackHolding keeps the boss in this state.
		if (LeftArmScr.CurrState == FinalGregPieceScr.Staters.AttackHolding &&
			RightArmScr.CurrState == FinalGregPieceScr.Staters.AttackHolding &&
			LeftLegScr.CurrState == FinalGregPieceScr.Staters.AttackHolding &&
			RightLegScr.CurrState == FinalGregPieceScr.Staters.AttackHolding)
		{        
			CurrState = Staters.AttackHolding;
		}
	}

	void AttackHoldingM()
	{
		// Each launch moves Values[0] Values[5] seconds ahead, so at most one piece starts per
		// interval.
		if (Time.time > Values[0].ParamValue)
		{        
			if (Explorer.Over_State == Explore_Movement.Player_States.Fighting ||
				Explorer.Over_State == Explore_Movement.Player_States.Interacting)
			{                            
				// Only results 0 to 3 pick a piece. Any other result skips the frame, so a launch
				// comes at a random frame after the deadline.
				switch (Trackingtong.RandomizerMethod(4, 0, 8000))
				{
					case 0: CheckToMakeAttacking(LeftArmScr); break;
					case 1: CheckToMakeAttacking(RightArmScr); break;
					case 2: CheckToMakeAttacking(LeftLegScr); break;
					case 3: CheckToMakeAttacking(RightLegScr); break;
				}        
			}            
		}

		// A piece returns to Idle only after its attack ends, so this fires once all four have
		// struck. It is checked every frame, even before the deadline.
		if (LeftArmScr.CurrState == FinalGregPieceScr.Staters.Idle &&
			RightArmScr.CurrState == FinalGregPieceScr.Staters.Idle &&
			LeftLegScr.CurrState == FinalGregPieceScr.Staters.Idle &&
			RightLegScr.CurrState == FinalGregPieceScr.Staters.Idle)
		{
			// MrStitches is set before activation because the lance's Start positions itself
			// relative to it.
			TheLance.GetComponent<FinalGregLanceScr>().MrStitches = MrStitches;
			TheLance.SetActive(true);
			Trackingtong.PlayLoopedOnSpecific(TheLance.GetComponent<AudioSource>(), Sounds[2].Clip);
			CurrState = Staters.LancePushing;
		}
	}

	void CheckToMakeAttacking(FinalGregPieceScr PieceScr)
	{
		// Pieces that are attacking or Idle are ignored, so each piece strikes once per prep. The
		// deadline moves only when a strike really starts.
		if (PieceScr.CurrState == FinalGregPieceScr.Staters.AttackHolding)
		{
			Trackingtong.TrySinglePlayOnObjtOrSecond(PieceScr.gameObject, Sounds[1].Clip);
			PieceScr.MakeAttackingM();         
			Values[0].ParamValue = Time.time + Values[5].ParamValue;
		}        
	}

	void RisingWaitingM()
	{
		if (Time.time > Values[0].ParamValue)
			CurrState = Staters.StartRising;
	}

	void StartRisingM()
	{        
		if (MovingToPosM(StartRisePos,Values[2].ParamValue))
		{
			if (!MockGreg)
			{
				LeftArmScr.MakeAttackPreppingM(MrStitches);
				RightArmScr.MakeAttackPreppingM(MrStitches);
				LeftLegScr.MakeAttackPreppingM(MrStitches);
				RightLegScr.MakeAttackPreppingM(MrStitches);
			}

			CurrState = Staters.AttackPrepping;
		}
	}

	/// <summary>
	/// Each frame lerps a fixed fraction of the remaining gap, so steps shrink and arrival is
	/// declared within Values[3] on x and y only. Example: y from 0 toward 10 at Speed 0.1 gives 1,
	/// 1.9, 2.71 and so on, and with tolerance 0.5 the move ends once a lerped y passes 9.5. The
	/// arriving frame does not write the position.
	/// </summary>
	bool MovingToPosM(Vector3 TargetPos, float Speed)
	{
		bool Done = false;
		Vector3 RiseVect = transform.position;
		RiseVect = Vector3.Lerp(RiseVect, TargetPos, Speed);

		if (RiseVect.x >= TargetPos.x - Values[3].ParamValue && RiseVect.x <= TargetPos.x + Values[3].ParamValue &&
			RiseVect.y >= TargetPos.y - Values[3].ParamValue && RiseVect.y <= TargetPos.y + Values[3].ParamValue)
		{        
			Done = true;
		}
		else
		{
			transform.position = RiseVect;
		}

		return Done;
	}
}
