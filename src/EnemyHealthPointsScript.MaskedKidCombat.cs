/*
 * Drives the per-frame combat behaviour of three enemy kinds that share this component: the
 * MaskedKid, the Poladroid, and a capsule-collider resizer. MaskedKidPreppingM waits for the
 * deadline in Values[0]. Meanwhile, MaskedKidCombatDetectingM reads the player's weapon stance and
 * may randomly pick a CurrHideState and a response state. The awaiting methods then answer the
 * player's attack by parrying, blocking with the shield, punching back or jumping. A punch passes
 * through Hinting and Attacking, with animation-completed callbacks carrying it forward, and
 * MakeMaskedKidCombatPrepM closes most paths by drawing a new deadline. The Values array is shared
 * state whose slots mean different things per enemy kind, and stamina in Values[10] gates the
 * Tired state.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

#pragma warning disable 649

public partial class EnemyHealthPointsScript : MonoBehaviour
{
	/// <summary>
	/// Plays the stunned clip and leaves the way out of the state to HurtingRecoveryM;
	/// PoladroidHurtingM below does the same with the hurt clip.
	/// </summary>
	void PoladroidStunnedM()
	{
		Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
		HurtingRecoveryM();
	}
	void PoladroidHurtingM()
	{
		Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
		HurtingRecoveryM();
	}
	/// <summary>
	/// Pins the height to the ground Y that GroundCastingM recorded in Values[16]; until a cast has
	/// set CheckedGround, the position is left alone.
	/// </summary>
	void KeepMaskedKidAtCorrectY()
	{
		if (CheckedGround)
		{
			transform.position = new Vector3(transform.position.x, Values[16].ParamValue, transform.position.z);
		}
	}
	/// <summary>
	/// Runs a jump's fall. Landing is detected through LampBounds rather than by speed: the kid is
	/// snapped to the recorded ground Y plus the offset in Values[22], dust and the landing sound
	/// play, and the state returns to Prepping so this branch does not repeat.
	/// </summary>
	void MaskedKidJumpDescendM()
	{
		MaskedKidDescendSpeedM();
		if (LampBounds)
		{
			transform.position = new Vector3(transform.position.x, Values[16].ParamValue + Values[22].ParamValue, transform.position.z);
			GetComponentInChildren<EnemMkDusterScr>().SpawnDustersM(Explore_Movement.Dusters.Both, false);
			Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
			MakeMaskedKidCombatPrepM(true);
		}
		else if (Player.GetComponent<Explore_Movement>().InWater)
		{
			// In water, subtracting gravity.y scaled by the player's Values[62] works against the
			// fall; with the default downward gravity it adds upward speed each frame.
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y - Physics.gravity.y * Player.GetComponent<Explore_Movement>().Values[62].ParamValue * Time.deltaTime, GetComponent<Rigidbody>().velocity.z);
		}
		// Clip pairs in this file follow one pattern: the odd-numbered clip is chosen when
		// PlayerLeft, the even one otherwise, and a clip is only started when neither of the pair
		// is playing, so it is not restarted every frame.
		if (!EnemyAnimator.IsPlaying(Anims[8].Text) && !EnemyAnimator.IsPlaying(Anims[9].Text))
		{
			if (PlayerLeft)
			{
				EnemyAnimator.Play(Anims[9].Text);
			}
			else
			{
				EnemyAnimator.Play(Anims[8].Text);
			}
		}
	}
	/// <summary>
	/// Caps the fall speed at Values[15]. For example, with Values[15] = 5 and a vertical speed of
	/// -6, the velocity becomes (0, -5, 0), which also drops any sideways motion; otherwise gravity
	/// scaled by Values[14] is added for this frame.
	/// </summary>
	void MaskedKidDescendSpeedM()
	{
		if (GetComponent<Rigidbody>().velocity.y < -Values[15].ParamValue)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0, -Values[15].ParamValue, 0);
		}
		else
		{
			GetComponent<Rigidbody>().velocity += Physics.gravity * Values[14].ParamValue * Time.deltaTime;
		}
	}
	/// <summary>
	/// Runs a jump's rise; once MaskedKidAscendSpeedM has spent the upward speed, vertical speed is
	/// zero or below and the state changes to MovingIn.
	/// </summary>
	void MaskedKidJumpAscendM()
	{
		MaskedKidAscendSpeedM();
		if (GetComponent<Rigidbody>().velocity.y <= 0)
		{
			CurrCombatState = CombatStates.MovingIn;
		}
		else if (Player.GetComponent<Explore_Movement>().InWater)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y - Physics.gravity.y * Player.GetComponent<Explore_Movement>().Values[62].ParamValue * Time.deltaTime, GetComponent<Rigidbody>().velocity.z);
		}
		if (!EnemyAnimator.IsPlaying(Anims[6].Text) && !EnemyAnimator.IsPlaying(Anims[7].Text))
		{
			if (PlayerLeft)
			{
				EnemyAnimator.Play(Anims[7].Text);
			}
			else
			{
				EnemyAnimator.Play(Anims[6].Text);
			}
		}
	}
	/// <summary>
	/// While rising, adds gravity scaled by Values[14]; as soon as vertical speed is zero or below,
	/// the whole velocity is set to zero rather than being allowed to turn downward.
	/// </summary>
	void MaskedKidAscendSpeedM()
	{
		if (GetComponent<Rigidbody>().velocity.y > 0)
		{
			GetComponent<Rigidbody>().velocity += Physics.gravity * Values[14].ParamValue * Time.deltaTime;
		}
		else
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
	/// <summary>
	/// Keeps only vertical speed; z is cleared along with x.
	/// </summary>
	void FreezeMaskedKidVelocityX()
	{
		GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
	}
	void FreezeMaskedKidVelocity()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
	/// <summary>
	/// The shield is found by its instance name, the prefab name plus "(Clone)", so only the first
	/// object with that exact name is reached. It is told to show only while floating and not
	/// already showing.
	/// </summary>
	void MakeShieldUnhideM()
	{
		if (GameObject.Find(ShieldPrefab.name + "(Clone)") && GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>())
		{
			ShieldScript HerSheildy = GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>();
			if (HerSheildy.CurrState == ShieldScript.Staters.Floating && HerSheildy.HideState != ShieldScript.HideStaters.Showed)
			{
				HerSheildy.HideState = ShieldScript.HideStaters.Showed;
			}
		}
	}
	/// <summary>
	/// Does the opposite of MakeShieldUnhideM, but not while the player is in the OtherFigthing
	/// fight state.
	/// </summary>
	void MaskedKidShieldHiddingM()
	{
		if (Player.GetComponent<Explore_Movement>().Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
		{
			if (GameObject.Find(ShieldPrefab.name + "(Clone)") && GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>())
			{
				ShieldScript HerSheildy = GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>();
				if (HerSheildy.CurrState == ShieldScript.Staters.Floating && HerSheildy.HideState != ShieldScript.HideStaters.Hidden)
				{
					HerSheildy.HideState = ShieldScript.HideStaters.Hidden;
				}
			}
		}
	}
	/// <summary>
	/// Answers a hammer attack according to the hide state picked in MakeMaskedKidWaitAttackM:
	/// Outside parries once the player is actually attacking, Hidden keeps the shield shown until
	/// the player goes back to Selecting, and DecoySet punches back.
	/// </summary>
	void MaskedKidAwaitingHammerM()
	{
		MaskedKidIdleAnimsM();
		Explore_Movement PlayerStatus = Player.GetComponent<Explore_Movement>();
		switch (CurrHideState)
		{
			case HideStates.Outside:
				if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Attacking && PlayerStatus.IsAttacking)
				{
					MaskedKidParryM();
				}
			break;
			case HideStates.Hidden:
				MakeShieldUnhideM();
				if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Selecting)
				{
					MakeMaskedKidCombatPrepM(true);
				}
			break;
			case HideStates.DecoySet:
				// The counterpunch waits until the player's clip is half over, using integer
				// division: a 10-frame clip triggers at frame 5, and a 9-frame clip at frame 4.
				if (PlayerStatus.Animatrix.CurrentFrame >= PlayerStatus.Animatrix.CurrentClip.frames.Length/2 && PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Attacking)
				{
					MakeMaskedKidInmeadiatePunchM();
				}
			break;
		}
	}
	/// <summary>
	/// Stays ducked while a sling stone exists and has not yet passed the kid. For a player on the
	/// left, the stone's left edge must be more than 0.0025 beyond his right edge, mirrored for a
	/// player on the right. With no stone in the scene, he returns to Prepping at once.
	/// </summary>
	void MaskedKidDuckedM()
	{
		Explore_Movement PlayerStatus = Player.GetComponent<Explore_Movement>();
		GameObject ThePlayersStone = GameObject.Find(PlayerStatus.SlingStones.name + "(Clone)");
		if (ThePlayersStone)
		{
			if (PlayerLeft)
			{
				if (ThePlayersStone.GetComponent<Collider>().bounds.min.x > GetComponent<Collider>().bounds.max.x + 0.0025f)
				{
					MakeMaskedKidCombatPrepM(true);
				}
			}
			if (PlayerRight)
			{
				if (ThePlayersStone.GetComponent<Collider>().bounds.max.x < GetComponent<Collider>().bounds.min.x - 0.0025f)
				{
					MakeMaskedKidCombatPrepM(true);
				}
			}
		}
		else
		{
			MakeMaskedKidCombatPrepM(true);
		}
		if (!EnemyAnimator.IsPlaying(Anims[10].Text) && !EnemyAnimator.IsPlaying(Anims[11].Text))
		{
			if (PlayerLeft)
			{
				EnemyAnimator.Play(Anims[11].Text);
			}
			else
			{
				EnemyAnimator.Play(Anims[10].Text);
			}
			// The duck sound is tied to starting the clip, so it plays again each time the duck
			// animation has to be restarted.
			Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
		}
	}
	/// <summary>
	/// Gives the same answers as MaskedKidAwaitingHammerM, with a dodge added and no half-clip wait
	/// before the counterpunch.
	/// </summary>
	void MaskedKidAwaitingSwordM()
	{
		MaskedKidIdleAnimsM();
		Explore_Movement PlayerStatus = Player.GetComponent<Explore_Movement>();
		switch (CurrHideState)
		{
			case HideStates.Outside:
				if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Attacking && PlayerStatus.IsAttacking)
				{
					MaskedKidParryM();
				}
			break;
			case HideStates.Hidden:
				MakeShieldUnhideM();
				if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Selecting)
				{
					MakeMaskedKidCombatPrepM(true);
				}
			break;
			case HideStates.DecoySet:
				// Unlike the hammer case, this passes on any frame index of zero or more.
				if (PlayerStatus.Animatrix.CurrentFrame >= 0)
				{
					MakeMaskedKidInmeadiatePunchM();
				}
			break;
			// DecoyHide dodges by jumping as soon as the player enters the Attacking fight state.
			case HideStates.DecoyHide:
				if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Attacking)
				{
					MakeMaskedKidJumpM();
				}
			break;
		}
	}
	/// <summary>
	/// Launches straight up at Values[13] with no sideways speed and sets MovingOut;
	/// MaskedKidJumpAscendM later sets MovingIn when the rise ends.
	/// </summary>
	void MakeMaskedKidJumpM()
	{
		GetComponent<Rigidbody>().velocity = new Vector3(0, Values[13].ParamValue, 0);
		Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
		GetComponentInChildren<EnemMkDusterScr>().SpawnDustersM(Explore_Movement.Dusters.Both, false);
		CurrCombatState = CombatStates.MovingOut;
	}
	/// <summary>
	/// Against the sling there is no parry; DecoyHide only moves to SecondaryIdle once a stone
	/// clone appears in the scene.
	/// </summary>
	void MaskedKidAwaitingSlingM()
	{
		MaskedKidIdleAnimsM();
		Explore_Movement PlayerStatus = Player.GetComponent<Explore_Movement>();
		switch (CurrHideState)
		{
			case HideStates.Hidden:
				MakeShieldUnhideM();
				if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.Selecting)
				{
					MakeMaskedKidCombatPrepM(true);
				}
			break;
			case HideStates.DecoySet:
				if (PlayerStatus.Animatrix.CurrentFrame >= 0)
				{
					MakeMaskedKidInmeadiatePunchM();
				}
			break;
			case HideStates.DecoyHide:
				if (GameObject.Find(PlayerStatus.SlingStones.name + "(Clone)"))
				{
					CurrCombatState = CombatStates.SecondaryIdle;
				}
			break;
		}
	}
	/// <summary>
	/// Flashes, shows BadParry letters over the player and shows the shield. The hit particles are
	/// turned by 90 degrees about Y toward the player's side, then moved to the shield and 0.0025
	/// along -z. The kid gains Values[20] stamina, the player's MakeBloodSuckM runs, and the kid
	/// goes back to Prepping with a new deadline.
	/// </summary>
	void MaskedKidParryM()
	{
		Trackington.MakeWhiteFlash();
		Trackington.MakeLetters(Player, NumberersSpawnerScr.AdditActs.BadParry);
		MakeShieldUnhideM();
		if (PlayerLeft)
		{
			BlowParticles.transform.localRotation = Quaternion.Euler(0, -90, 0);
		}
		if (PlayerRight)
		{
			BlowParticles.transform.localRotation = Quaternion.Euler(0, 90, 0);
		}
		GameObject ShieldSpawn = GameObject.Find(ShieldPrefab.name + "(Clone)");
		if (ShieldSpawn)
		{
			BlowParticles.transform.position = ShieldSpawn.transform.position;
			BlowParticles.transform.position += new Vector3(0, 0, -0.0025f);
		}
		BlowParticles.GetComponent<Light>().intensity = Values[21].ParamValue;
		BlowParticles.GetComponent<ParticleSystem>().Play();
		// Nothing clamps the stamina here; MaskedKidTireDetectM trims anything above MaxStamina
		// when it next runs.
		Values[10].ParamValue += Values[20].ParamValue;
		Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);

		Player.GetComponent<Explore_Movement>().MakeBloodSuckM();
		MakeMaskedKidCombatPrepM(true);
	}
	/// <summary>
	/// In LampBounds, the kid is held at the ground-plus-offset height while the hurt clip plays;
	/// outside it, vertical speed is run through MaskedKidAscendSpeedM. Either way,
	/// HurtingRecoveryM decides when the state ends.
	/// </summary>
	void MaskedKidHurtingM()
	{
		if (LampBounds)
		{
			transform.position = new Vector3(transform.position.x, Values[16].ParamValue + Values[22].ParamValue, transform.position.z);
			if (!EnemyAnimator.IsPlaying(Anims[12].Text) && !EnemyAnimator.IsPlaying(Anims[13].Text))
			{
				if (PlayerLeft)
				{
					EnemyAnimator.Play(Anims[13].Text);
				}
				else
				{
					EnemyAnimator.Play(Anims[12].Text);
				}
			}
		}
		else
		{
			if (GetComponent<Rigidbody>().velocity.y > 0)
			{
				MaskedKidAscendSpeedM();
			}
			else
			{
				MaskedKidAscendSpeedM();
			}
			if (!EnemyAnimator.IsPlaying(Anims[12].Text) && !EnemyAnimator.IsPlaying(Anims[13].Text))
			{
				if (PlayerLeft)
				{
					EnemyAnimator.Play(Anims[13].Text);
				}
				else
				{
					EnemyAnimator.Play(Anims[12].Text);
				}
			}
		}
		HurtingRecoveryM();
	}
	/// <summary>
	/// Stays stunned until Values[0], the deadline MaskedKidPunchingM draws from StunTimes when a
	/// punch is countered.
	/// </summary>
	void MaskedKidStunnedM()
	{
		if (!EnemyAnimator.IsPlaying(Anims[16].Text) && !EnemyAnimator.IsPlaying(Anims[17].Text))
		{
			if (PlayerLeft)
			{
				EnemyAnimator.Play(Anims[17].Text);
			}
			else
			{
				EnemyAnimator.Play(Anims[16].Text);
			}
		}
		if (Time.time > Values[0].ParamValue)
		{
			MakeMaskedKidCombatPrepM(true);
		}
	}
	/// <summary>
	/// Only keeps the tired clip going; MaskedKidTireDetectM is what leaves this state.
	/// </summary>
	void MaskedKidTiredM()
	{
		if (!EnemyAnimator.IsPlaying(Anims[18].Text) && !EnemyAnimator.IsPlaying(Anims[19].Text))
		{
			if (PlayerLeft)
			{
				EnemyAnimator.Play(Anims[19].Text);
			}
			else
			{
				EnemyAnimator.Play(Anims[18].Text);
			}
		}
	}
	/// <summary>
	/// Stamina in Values[10] rises by Values[11] per call, not scaled by Time.deltaTime, except
	/// while Hinting or Attacking, and is clamped to MaxStamina. Values[19] is the tiredness
	/// threshold: a Prepping kid below it becomes Tired, and a Tired kid at or above it returns to
	/// Prepping. Example: with stamina 8, Values[11] = 0.5 and a threshold of 10, it takes four
	/// calls before he recovers.
	/// </summary>
	void MaskedKidTireDetectM()
	{
		// At the cap, the state checks below are skipped, so the switch from Tired to Prepping
		// only happens on a call where stamina was below MaxStamina.
		if (Values[10].ParamValue >= MaxStamina)
		{
			Values[10].ParamValue = MaxStamina;
		}
		else
		{
			if (CurrCombatState != CombatStates.Hinting && CurrCombatState != CombatStates.Attacking)
			{
				Values[10].ParamValue += Values[11].ParamValue;
			}
			if (CurrCombatState == CombatStates.Prepping)
			{
				if (Values[10].ParamValue < Values[19].ParamValue)
				{
					CurrCombatState = CombatStates.Tired;
				}
			}
			else if (CurrCombatState == CombatStates.Tired)
			{
				if (Values[10].ParamValue >= Values[19].ParamValue)
				{
					MakeMaskedKidCombatPrepM(true);
				}
			}
		}
	}
	/// <summary>
	/// Starts the punch. Setting AttackLimiter to 0 lets MaskedKidPunchingM resolve the hit once,
	/// the attack's stamina cost is paid up front, and the clip is chosen by side.
	/// </summary>
	void MakeMaskedKidInmeadiatePunchM()
	{
		AttackLimiter = 0;
		Values[10].ParamValue -= Attacks[0].StaminaConsume;
		if (PlayerLeft)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].AttackAnimLeft);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].AttackAnimRight);
		}
		Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[6].Clip);
		CurrCombatState = CombatStates.Attacking;
	}
	/// <summary>
	/// Waits for the damage frame, then resolves the hit once per punch by setting AttackLimiter to
	/// 1. The player is hit only if their CurrBattleState is one of the attack's AreasOfHit. A
	/// counter stuns the kid with a deadline drawn from StunTimes, no defence applies
	/// ComplexDamageM, and a defence damages the shield instead. A miss passes StaminaRegenOnMiss
	/// to AttackMissPlayerStaminaRegenM.
	/// </summary>
	void MaskedKidPunchingM()
	{
		if (AttackLimiter == 0)
		{
			AttackNumber = 0;
			if (EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame)
			{
				bool AreaOfHitted = false;
				Explore_Movement PlayerStatus = Player.GetComponent<Explore_Movement>();
				for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
				{
					if (PlayerStatus.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
					{
						AreaOfHitted = true;
						break;
					}
				}
				if (AreaOfHitted)
				{
					if (PlayerStatus.Countering)
					{
						Values[1].ParamValue = Time.time;
						Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);
						ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
						Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
						CurrCombatState = CombatStates.Stunned;
					}
					else if (!PlayerStatus.Defending)
					{
						ComplexDamageM();
						Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[6].Clip);
					}
					else
					{
						ShieldDamagingM(Attacks[AttackNumber].Damage);
						BeatableGhost = true;
					}
				}
				else
				{
					AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
				}
				AttackLimiter = 1;
			}
		}
		// The completion callback is assigned with "=", so it replaces any earlier handler; when
		// the clip ends, MaskedKidPunchingDelgator returns the kid to Prepping.
		EnemyAnimator.AnimationCompleted = MaskedKidPunchingDelgator;
	}
	void MaskedKidPunchingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		MakeMaskedKidCombatPrepM(true);
	}
	/// <summary>
	/// Hinting plays the pre-attack clip started by MaskedKidPreppingM; its end triggers the actual
	/// punch.
	/// </summary>
	void MaskedKidHintingM()
	{
		EnemyAnimator.AnimationCompleted = MaskedKidHintingDelgator;
	}
	void MaskedKidHintingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		MakeMaskedKidInmeadiatePunchM();
	}
	/// <summary>
	/// Once Time.time passes the deadline in Values[0], the pre-attack clip and sound play and the
	/// state becomes Hinting. Before that, the kid idles and may pick a defensive reaction instead.
	/// </summary>
	void MaskedKidPreppingM()
	{
		if (Time.time > Values[0].ParamValue)
		{
			if (PlayerLeft)
			{
				Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].PreAttackAnimLeft);
			}
			else
			{
				Trackington.MakeAnimPlay(EnemyAnimator, Attacks[0].PreAttackAnimRight);
			}
			Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[4].Clip);
			CurrCombatState = CombatStates.Hinting;
		}
		else
		{
			MaskedKidIdleAnimsM();
			MaskedKidCombatDetectingM();
		}
	}
	/// <summary>
	/// Rolls whether to switch to ToState and with which hide state. Each allowed reaction adds 100
	/// to MaxVal and adds a random weight from its Values pair to ProbVal. Example: all four
	/// allowed with weights of 10 each gives ProbVal 40 against MaxVal 500, so the test 4000 &gt;
	/// Random(0, 50000) passes about 8% of the time; then one listed hide state is picked
	/// uniformly.
	/// </summary>
	void MakeMaskedKidWaitAttackM(bool CanParry, bool CanBlock, bool CanInterrupt, bool CanDodge, CombatStates ToState)
	{
		List<HideStates> TheHiders = new List<HideStates>();
		float ProbVal = 0;
		float MaxVal = 100;
		if (CanParry)
		{
			TheHiders.Add(HideStates.Outside);
			ProbVal += UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue);
			MaxVal += 100;
		}
		if (CanBlock)
		{
			TheHiders.Add(HideStates.Hidden);
			ProbVal += UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
			MaxVal += 100;
		}
		if (CanInterrupt)
		{
			TheHiders.Add(HideStates.DecoySet);
			ProbVal += UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
			MaxVal += 100;
		}
		if (CanDodge)
		{
			TheHiders.Add(HideStates.DecoyHide);
			ProbVal += UnityEngine.Random.Range(Values[17].ParamValue, Values[18].ParamValue);
			MaxVal += 100;
		}
		// With no reaction allowed, ProbVal stays 0, the test can never pass, and the list is
		// never indexed while empty.
		if (ProbVal*100 > UnityEngine.Random.Range(0, MaxVal*100))
		{
			CurrHideState = TheHiders[UnityEngine.Random.Range(0, TheHiders.Count)];
			CurrCombatState = ToState;
		}
	}
	/// <summary>
	/// Maps the player's readied weapon to allowed reactions. Sword allows a dodge and answers with
	/// SecondResponding, hammer allows no dodge and answers with Responding, and sling allows only
	/// DecoySet and DecoyHide and answers with SecondMoveIn. A parry is allowed only while a shield
	/// clone exists with Hp above zero, and any other fight state changes nothing.
	/// </summary>
	bool MaskedKidCombatDetectingM()
	{
		bool MadeAttack = false;
		Explore_Movement PlayerStatus = Player.GetComponent<Explore_Movement>();
		if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.PreppingSword || PlayerStatus.Fight_States == Explore_Movement.Fighting_States.HoldingSword)
		{
			if (GameObject.Find(ShieldPrefab.name + "(Clone)"))
			{
				if (GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>().Hp > 0)
				{
					MakeMaskedKidWaitAttackM(true, true, true, true, CombatStates.SecondResponding);
				}
				else
				{
					MakeMaskedKidWaitAttackM(false, true, true, true, CombatStates.SecondResponding);
				}
			}
			else
			{
				MakeMaskedKidWaitAttackM(false, true, true, true, CombatStates.SecondResponding);
			}
		}
		else if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.PreppingHammer || PlayerStatus.Fight_States == Explore_Movement.Fighting_States.HoldingHammer)
		{
			if (GameObject.Find(ShieldPrefab.name + "(Clone)"))
			{
				if (GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>().Hp > 0)
				{
					MakeMaskedKidWaitAttackM(true, true, true, false, CombatStates.Responding);
				}
				else
				{
					MakeMaskedKidWaitAttackM(false, true, true, false, CombatStates.Responding);
				}
			}
			else
			{
				MakeMaskedKidWaitAttackM(false, true, true, false, CombatStates.Responding);
			}
		}
		else if (PlayerStatus.Fight_States == Explore_Movement.Fighting_States.PreppingSling || PlayerStatus.Fight_States == Explore_Movement.Fighting_States.HoldingSling)
		{
			MakeMaskedKidWaitAttackM(false, false, true, true, CombatStates.SecondMoveIn);
		}
		return MadeAttack;
	}
	/// <summary>
	/// Runs detection only while AttackLimiter is 0 and keeps the idle clip going.
	/// </summary>
	void FriendlyMaskedKidM()
	{
		if (AttackLimiter == 0)
		{
			if (MaskedKidCombatDetectingM())
			{
				AttackLimiter = 1;
			}
		}
		MaskedKidIdleAnimsM();
	}
	void MaskedKidIdleAnimsM()
	{
		if (!EnemyAnimator.IsPlaying(Anims[0].Text) && !EnemyAnimator.IsPlaying(Anims[1].Text))
		{
			if (PlayerLeft)
			{
				EnemyAnimator.Play(Anims[1].Text);
			}
			else
			{
				EnemyAnimator.Play(Anims[0].Text);
			}
		}
	}
	/// <summary>
	/// Faces the player with the idle clip and enters Prepping. With Resetti, Values[1] records the
	/// current time and Values[0] becomes that time plus a random value from the AttackTimes range;
	/// without it, the earlier deadline is kept.
	/// </summary>
	void MakeMaskedKidCombatPrepM(bool Resetti)
	{
		if (PlayerLeft)
        {
			EnemyAnimator.Play(Anims[1].Text);
        }
		if (PlayerRight)
        {
			EnemyAnimator.Play(Anims[0].Text);
        }
		if (Resetti)
		{
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);
		}
		CurrCombatState = CombatStates.Prepping;
	}
	/// <summary>
	/// Snaps to the ground when LampBounds is set: in Hurting, only the height is fixed to
	/// Values[16]; in MovingIn, it is the landing, so Prepping follows. Unlike
	/// MaskedKidJumpDescendM, no Values[22] offset is added here.
	/// </summary>
	void MkGroundStateSettingM()
	{
		if (LampBounds)
		{
			if (CurrCombatState == CombatStates.Hurting)
			{
				transform.position = new Vector3(transform.position.x, Values[16].ParamValue, transform.position.z);
			}
			else if (CurrCombatState == CombatStates.MovingIn)
			{
				transform.position = new Vector3(transform.position.x, Values[16].ParamValue, transform.position.z);
				MakeMaskedKidCombatPrepM(true);
			}
		}
	}
	/// <summary>
	/// Casts a ray of the given length, and only colliders tagged Floor, Platform, BackPlane or
	/// BackPlatform count as a hit. The result is kept in the hits field. For a MaskedKid, a hit
	/// records the current Y in Values[16] as ground height and sets CheckedGround, which the
	/// snapping methods rely on.
	/// </summary>
	bool GroundCastingM(float Distance, Vector3 Direction)
	{
		bool InSight = false;
		if (Physics.Raycast(transform.position, Direction, out hits, Distance))
		{
			if (hits.collider.tag == "Floor" || hits.collider.tag == "Platform" || hits.collider.tag == "BackPlane" || hits.collider.tag == "BackPlatform")
			{
				InSight = true;
			}
			else
			{
				InSight = false;
			}
		}
		else
		{
			InSight = false;
		}
		if (InSight && TypeOfEnemy == TypesOfEnemies.MaskedKid)
		{
			Values[16].ParamValue = transform.position.y;
			CheckedGround = true;
		}
		return InSight;
	}
	/// <summary>
	/// Resizes the capsule between a rest shape (height Values[14], centre Y Values[15]) and an
	/// attack shape (Values[16], Values[17]). MovingOut blends from rest to attack by clip
	/// progress, and MovingIn blends back. Example: frame 2 of an 8-frame clip gives 0.25, so with
	/// heights 1 and 2, MovingOut uses 1.25 and MovingIn 1.75.
	/// </summary>
	void VolcanoidCapsManagerM()
	{
		if (CurrCombatState != CombatStates.MovingOut && CurrCombatState != CombatStates.MovingIn && CurrCombatState != CombatStates.OtherAttacking)
		{
			MakeVolkerCapM(Values[14].ParamValue, Values[15].ParamValue);
		}
		else
		{
			float TimeToReach = 0;
			switch(CurrCombatState)
			{
				case CombatStates.MovingOut:
					TimeToReach = Mathf.InverseLerp(0, EnemyAnimator.CurrentClip.frames.Length, EnemyAnimator.CurrentFrame);
					MakeVolkerCapM(Mathf.Lerp(Values[14].ParamValue, Values[16].ParamValue, TimeToReach), Mathf.Lerp(Values[15].ParamValue, Values[17].ParamValue, TimeToReach));
				break;
				case CombatStates.OtherAttacking:
					MakeVolkerCapM(Values[16].ParamValue, Values[17].ParamValue);
				break;
				case CombatStates.MovingIn:
					TimeToReach = 1 - Mathf.InverseLerp(0, EnemyAnimator.CurrentClip.frames.Length, EnemyAnimator.CurrentFrame);
					MakeVolkerCapM(Mathf.Lerp(Values[14].ParamValue, Values[16].ParamValue, TimeToReach), Mathf.Lerp(Values[15].ParamValue, Values[17].ParamValue, TimeToReach));
				break;
			}
		}
	}
	/// <summary>
	/// Writes only when the height differs, so the centre is updated just together with a new
	/// height.
	/// </summary>
	void MakeVolkerCapM(float Sizter, float Hister)
	{
		if (CapsCap.height != Sizter)
		{
			CapsCap.center = new Vector3(CapsCap.center.x, Hister, CapsCap.center.z);
			CapsCap.height = Sizter;
		}
	}
	/// <summary>
	/// Keeps the flash callback set; if the projectile clone has gone, it returns to prep without
	/// waiting for the clip.
	/// </summary>
	void PoladroidFlashingM()
	{
		EnemyAnimator.AnimationCompleted = PoladroidFlashingDelgator;
		if (!GameObject.Find(ProjectilePrefab.name + "(Clone)"))
		{
			MakeCombatPoladroidPrepM(true);
		}
	}
	/// <summary>
	/// At the end of the flash clip, a pooled secondary projectile spawns at the Poladroid and a
	/// bomb deadline is set.
	/// </summary>
	void PoladroidFlashingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		ObjectPool.Spawn(SecondaryProjectileFab, transform.position);
		Trackington.PlayOneShotOnSecondary(Sounds[2].Clip);
		MakePoladroidAwaitBombM();
	}
	/// <summary>
	/// While Charging, it falls straight back to prep. Without a projectile clone it also returns
	/// to prep, but the deadline check below still runs that frame and can override this with
	/// MovingOut once Values[2] passes Values[14].
	/// </summary>
	void PoladroidBombingM()
	{
		if (Charging)
		{
			MakeCombatPoladroidPrepM(true);
			return;
		}
		else if (!GameObject.Find(ProjectilePrefab.name + "(Clone)"))
		{
			MakeCombatPoladroidPrepM(true);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
		}
		if (Values[2].ParamValue > Values[14].ParamValue)
		{
			Trackington.PlayOneShotOnSecondary(Sounds[1].Clip);
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
			CurrCombatState = CombatStates.MovingOut;
		}
	}
	/// <summary>
	/// Picks an attack once Values[2] passes the deadline in Values[0].
	/// </summary>
	void PoladroidPreppingM()
	{
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			MakePoladroidChooseM();
		}
	}
	/// <summary>
	/// Plays the laser sound on this enemy's own AudioSource rather than through the secondary
	/// player.
	/// </summary>
	public void PlayPoladroidShootingLaserSound()
	{
		Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[4].Clip);
	}
	/// <summary>
	/// With a projectile already present, the laser is used. Otherwise RandomizerMethod(2) picks
	/// between the laser (0) and launching a new projectile from BlowParticles' position (1), which
	/// clears Charging and enters OtherAttacking.
	/// </summary>
	void MakePoladroidChooseM()
	{
		if (GameObject.Find(ProjectilePrefab.name + "(Clone)"))
		{
			BlowParticles.GetComponent<PoladroidLaserPointScr>().StartItM();
			Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[3].Clip);
			CurrCombatState = CombatStates.Hinting;
		}
		else
		{
			switch (Trackington.RandomizerMethod(2))
			{
				case 0:
				BlowParticles.GetComponent<PoladroidLaserPointScr>().StartItM();
				Trackington.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[3].Clip);
				CurrCombatState = CombatStates.Hinting;
				break;
				case 1:
				Charging = false;
				ObjectPool.Spawn(ProjectilePrefab, BlowParticles.transform.position);
				Trackington.PlayOneShotOnSecondary(Sounds[5].Clip);
				CurrCombatState = CombatStates.OtherAttacking;
				break;
			}
		}
	}
	/// <summary>
	/// Sets the bomb deadline that PoladroidBombingM checks: with Values[2] at 5 and a range of 2
	/// to 4, Values[14] lands between 7 and 9.
	/// </summary>
	public void MakePoladroidAwaitBombM()
	{
		Values[14].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
		CurrCombatState = CombatStates.MovingIn;
	}
}
