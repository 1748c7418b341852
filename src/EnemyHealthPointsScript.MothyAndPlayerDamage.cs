/*
 * Runs the combat behaviour of several enemy kinds (Mothys, Battys, Aminowanas, Pvt. Salty) and
 * applies their hits to the player's health, shield, status and stamina. Timed states follow one
 * pattern: a "Make" method plays a side-specific animation, stores Time.time in Values[1] and a
 * random deadline in Values[0], and sets CurrCombatState. Per-frame state methods then compare
 * Time.time with Values[0] to move on, for Mothys from Prepping to Hinting to Attacking or
 * OtherAttacking, then back to Prepping or to Tired. AttackLimiter is the shared gate: it is
 * cleared to 0 when an attack starts and set to 1 once a gated effect lands, so shield wear,
 * ComplexDamageM and the miss rewards apply once per attack. AttackerRutine and StunnerRutine are
 * stopped before being replaced, so only one timer of each kind runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour {

	#region Mothy
	/// <summary>
	/// Starts the Tired state. The deadline is drawn between TiredTimes[0] and TiredTimes[1]
	/// seconds ahead; for example, at Time.time 10 with TiredTimes 2 and 4 it lands between 12 and
	/// 14, and MothyTiredM reads it back from Values[0].
	/// </summary>
	void MakeMothyTiredM () {
		// When PlayerLeft and PlayerRight are both true, the second Play wins; when neither is
		// true, the current animation keeps running.
		if (PlayerLeft)
			EnemyAnimator.Play(Anims[13].Text);
		if (PlayerRight)
			EnemyAnimator.Play(Anims[12].Text);
		
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(TiredTimes[0], TiredTimes[1]);

		CurrCombatState = CombatStates.Tired;
	}
	/// <summary>
	/// Each frame while tired, this either ends the rest (full stamina, back to prepping) or keeps
	/// the moth bobbing beside the player.
	/// </summary>
	void MothyTiredM () {
		if (Time.time > Values[0].ParamValue) {
			CurrStamina = MaxStamina;
			MakeCombatMothyPrepM ();
			return;
		}

		Vector3 MathVect = new Vector3();
		switch (CurrUpDowPos)
		{
		// Values[5] is a vertical offset that ping-pongs between Values[6] and Values[7]. It moves
		// half the step that MothyNonTacklePosHandlerM uses, so with step 0.02 a tired moth moves
		// 0.01 per frame. The bound is checked before adding, so the offset can pass a bound by up
		// to one step before turning.
		case UpperDownerPos.Top:
			if (Values[5].ParamValue < Values[7].ParamValue)
				Values[5].ParamValue += Values[8].ParamValue * 0.5f;
			else
				CurrUpDowPos = UpperDownerPos.Bottom;
			break;
		case UpperDownerPos.Bottom:
			if (Values[5].ParamValue > Values[6].ParamValue)
				Values[5].ParamValue -= Values[8].ParamValue * 0.5f;
			else
				CurrUpDowPos = UpperDownerPos.Top;
			break;
		default:
			break;
		}

		MathVect = new Vector3();
		// This follows the player's live position, while the non-tackle handlers use the fixed
		// PlayerStartCombatPos. Values[9] pushes the moth to the far side from the player's facing
		// and Values[10] lifts it.
		Vector3 PlayerPos = Player.transform.position;
		if (PlayerLeft)
			MathVect = new Vector3(PlayerPos.x + Values[9].ParamValue, PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue, PlayerPos.z + 0.0005f);
		if (PlayerRight)
			MathVect = new Vector3(PlayerPos.x - Values[9].ParamValue, PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue, PlayerPos.z + 0.0005f);

		MothyMoveToPos(Values[4].ParamValue, MathVect);
	}

	/// <summary>
	/// Before the deadline, this keeps the particles playing and the attack sound looping. After
	/// the deadline, it stops emission and waits until no particles are alive, then settles the
	/// attack. Meanwhile it replays the prep animation and stops the audio on every frame.
	/// </summary>
	void MothyPolleingM () {
		if (Time.time > Values[0].ParamValue) {
			BlowParticles.GetComponent<ParticleSystem>().Stop ();
			if (!BlowParticles.GetComponent<ParticleSystem>().IsAlive ()) {
				// AttackLimiter is still 0 only if the player never entered Hurting during the
				// blow, so this counts as a miss and pays Values[14] as stamina.
				if (AttackLimiter == 0)
					AttackMissPlayerStaminaRegenM(Values[14].ParamValue);

				if (CurrStamina <= 0)
					MakeMothyTiredM ();
				else
					MakeCombatMothyPrepM ();
			} else {
				if (PlayerLeft)
					EnemyAnimator.Play(Anims[1].Text);
				if (PlayerRight)
					EnemyAnimator.Play(Anims[0].Text);
				Trackington.AuSourceStopper (GetComponent<AudioSource> ());
			}
		} else {
			if (!BlowParticles.GetComponent<ParticleSystem>().isPlaying)
				BlowParticles.GetComponent<ParticleSystem>().Play ();

			// Marking the attack as landed here is what suppresses the miss reward above.
			if (Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Hurting
				&& AttackLimiter == 0)
				AttackLimiter = 1;

			Trackington.PlayLoopedOnSpecific (GetComponent<AudioSource>(), Attacks[AttackNumber].AttackSound);
		}
	}

	void MothyHintingM () {
		// This is plain assignment, not +=, so calling it every frame keeps exactly one handler.
		// The real attack begins when the current hint clip completes.
		EnemyAnimator.AnimationCompleted = MothyHintingDelgatorM;
	}

	/// <summary>
	/// The two parameters come from the animator callback signature and are not read here.
	/// </summary>
	void MothyHintingDelgatorM (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
		if (PlayerLeft)
			EnemyAnimator.Play (Attacks[AttackNumber].AttackAnimLeft);
		if (PlayerRight)
			EnemyAnimator.Play (Attacks[AttackNumber].AttackAnimRight);
		// Only attack 0 plays its sound once here; the looping sound of attack 1 comes from
		// MothyPolleingM.
		if (AttackNumber == 0)
			Trackington.PlayOneShotOnSecondary (Attacks[AttackNumber].AttackSound);
		CurrStamina -= Attacks[AttackNumber].StaminaConsume;

		switch (AttackNumber) {
		case 0:
			// The collider becomes a trigger for the tackle. The position handlers here make it
			// solid again only at Values[31] or more from PlayerStartCombatPos.
			GetComponent<Collider> ().isTrigger = true;
			// This aims at the player's current x and z but at the height they had when combat
			// started. For example, a moth at (5,2,0) with the player at (1,3.5,0) and start y 0
			// gets (-4,-2,0).
			MothLaunchVect = new Vector3 (Player.transform.position.x, PlayerStartCombatPos.y, Player.transform.position.z) - transform.position;
			Explore_Movement Explor = Player.GetComponent <Explore_Movement> ();
			// Each launch rewrites the first two hit areas, so AreasOfHit must hold at least two
			// entries. With Grounded and Ducking, PlayerDamagingDamager misses only a player in
			// some other state, such as Airborne.
			Attacks [AttackNumber].AreasOfHit [0] = Explore_Movement.PlayerBattleStates.Grounded;
			Attacks [AttackNumber].AreasOfHit [1] = Explore_Movement.PlayerBattleStates.Ducking;
			AttackLimiter = 0;
			CurrCombatState = CombatStates.Attacking;
			break;

		case 1:
			// Attack 1 is timed instead of animation-driven. Its deadline, between Values[11] and
			// Values[12] seconds ahead, is the one MothyPolleingM checks.
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue);
			AttackLimiter = 0;
			CurrCombatState = CombatStates.OtherAttacking;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The Batty hover target is PlayerStartCombatPos offset by Values[7] sideways and Values[8]
	/// up, plus a random jitter. These indices mean something different than in the Mothy methods
	/// above.
	/// </summary>
	void BattyNonTacklePosHandlerM () {
		if (SettedPlayerStartPos) {
			// While CanTalk is set, the enemy glides back to CombatStartPos instead of hovering.
			if (!CanTalk) {
				Vector3 MathVect = new Vector3 ();
				Vector3 PlayerPos = PlayerStartCombatPos;
				if (PlayerLeft)
					MathVect = new Vector3 (PlayerPos.x + Values[7].ParamValue, PlayerPos.y + Values[8].ParamValue, PlayerPos.z + 0.0005f);
				if (PlayerRight)
					MathVect = new Vector3 (PlayerPos.x - Values[7].ParamValue, PlayerPos.y + Values[8].ParamValue, PlayerPos.z + 0.0005f);

				float Timer = Time.time;
				if (Timer > Values[2].ParamValue) {
					// The jitter is re-rolled only once Time.time passes Values[2]. It stays
					// within ±Values[11] horizontally and ±Values[12] vertically; for example,
					// Values[11] of 0.3 gives an x offset between -0.3 and 0.3. The next re-roll
					// comes Values[4] to Values[5] seconds later.
					Values[9].ParamValue = UnityEngine.Random.Range (-Values[11].ParamValue, Values[11].ParamValue);
					Values[10].ParamValue = UnityEngine.Random.Range (-Values[12].ParamValue, Values[12].ParamValue);

					Values[3].ParamValue = Timer;
					Values[2].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range (Values[4].ParamValue, Values[5].ParamValue);
				}
				MathVect += (new Vector3 (Values[9].ParamValue, Values[10].ParamValue, 0));

				MothyMoveToPos (Values[6].ParamValue, MathVect);

				// The collider stays a trigger while the enemy is near the player's start position
				// and turns solid once it is Values[31] away.
				if (Vector3.Distance (transform.position, PlayerPos) >= Values[31].ParamValue) {
					if (GetComponent<Collider> ().isTrigger)
						GetComponent<Collider> ().isTrigger = false;
				}
			} else
				MothyMoveToPos (Values[6].ParamValue, CombatStartPos);
		}
	}

	/// <summary>
	/// This is the tired Batty version. It moves at speed Values[32] and waits longer between
	/// jitter re-rolls: with Values[4] 0.5 and Values[5] 1, the wait is 0.5 to 2 seconds instead of
	/// 0.5 to 1.
	/// </summary>
	void BattyNonTackleTiredPosHandlerM () {
		if (SettedPlayerStartPos) {
			if (!CanTalk) {
				Vector3 MathVect = new Vector3 ();
				Vector3 PlayerPos = PlayerStartCombatPos;
				if (PlayerLeft)
					MathVect = new Vector3 (PlayerPos.x + Values[7].ParamValue, PlayerPos.y + Values[8].ParamValue, PlayerPos.z + 0.0005f);
				if (PlayerRight)
					MathVect = new Vector3 (PlayerPos.x - Values[7].ParamValue, PlayerPos.y + Values[8].ParamValue, PlayerPos.z + 0.0005f);

				float Timer = Time.time;
				if (Timer > Values[2].ParamValue) {
					Values[9].ParamValue = UnityEngine.Random.Range (-Values[11].ParamValue, Values[11].ParamValue);
					Values[10].ParamValue = UnityEngine.Random.Range (-Values[12].ParamValue, Values[12].ParamValue);

					Values[3].ParamValue = Timer;
					Values[2].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range (Values[4].ParamValue, Values[5].ParamValue * 2);
				}
				MathVect += (new Vector3 (Values[9].ParamValue, Values[10].ParamValue, 0));

				MothyMoveToPos (Values[32].ParamValue, MathVect);

				if (Vector3.Distance (transform.position, PlayerPos) >= Values[31].ParamValue) {
					if (GetComponent<Collider> ().isTrigger)
						GetComponent<Collider> ().isTrigger = false;
				}
			} else
				MothyMoveToPos (Values[6].ParamValue, CombatStartPos);
		}
	}

	/// <summary>
	/// This uses the same bobbing as MothyTiredM but with the full Values[8] step, around the fixed
	/// start position instead of the moving player.
	/// </summary>
	void MothyNonTacklePosHandlerM () {
		if (SettedPlayerStartPos) {
			if (!CanTalk) {
				Vector3 MathVect = new Vector3 ();
				switch (CurrUpDowPos) {
				case UpperDownerPos.Top:
					if (Values[5].ParamValue < Values[7].ParamValue)
						Values[5].ParamValue += Values[8].ParamValue;
					else
						CurrUpDowPos = UpperDownerPos.Bottom;
					break;
				case UpperDownerPos.Bottom:
					if (Values[5].ParamValue > Values[6].ParamValue)
						Values[5].ParamValue -= Values[8].ParamValue;
					else
						CurrUpDowPos = UpperDownerPos.Top;
					break;
				default:
					break;
				}

				MathVect = new Vector3 ();
				Vector3 PlayerPos = PlayerStartCombatPos;
				if (PlayerLeft)
					MathVect = new Vector3 (PlayerPos.x + Values[9].ParamValue, PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue, PlayerPos.z + 0.0005f);
				if (PlayerRight)
					MathVect = new Vector3 (PlayerPos.x - Values[9].ParamValue, PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue, PlayerPos.z + 0.0005f);

				MothyMoveToPos (Values[4].ParamValue, MathVect);
			} else
				MothyMoveToPos (Values[4].ParamValue, CombatStartPos);
		}
	}

	void MothyPreppingM () {
		if (Time.time > Values[0].ParamValue) {
			// Once the prep deadline passes, an attack index is chosen through
			// Trackington.RandomizerMethod, and that index selects every Attacks entry used until
			// the next prep.
			AttackNumber = Trackington.RandomizerMethod (Attacks.Count, 0, Attacks.Count * 1000, 0);

			if (PlayerLeft)
				EnemyAnimator.Play (Attacks[AttackNumber].PreAttackAnimLeft);
			if (PlayerRight)
				EnemyAnimator.Play (Attacks[AttackNumber].PreAttackAnimRight);
			
			Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].HintSound);
			// Hinting hands control to MothyHintingM, which waits for this pre-attack clip to
			// finish.
			CurrCombatState = CombatStates.Hinting;
		}
	}

	/// <summary>
	/// Speed is the Lerp fraction applied on every call, clamped to 0..1. This gives a
	/// frame-rate-dependent ease-in: with 0.1 and a target 10 units away, the gap is 9 after one
	/// call and 8.1 after two. The target is reached exactly only with Speed 1.
	/// </summary>
	void MothyMoveToPos (float Speed, Vector3 TargetPos) {
		transform.position = Vector3.Lerp (transform.position, TargetPos, Speed);
	}
	#endregion
		
	void BattyAttackDetectingM () {
		// Any player attack ends the talking phase and starts prepping with a fresh deadline.
		if (Player.GetComponent <Explore_Movement> ().IsAttacking) {
			CanTalk = false;
			MakeCombatBattyPrepM (true);
		}
	}
	/// <summary>
	/// With Resetter false, the deadline already in Values[0] is kept; with true, a new one is
	/// drawn from AttackTimes. Rotation is always reset to identity.
	/// </summary>
	public void MakeCombatBattyPrepM (bool Resetter) {
		EnemyAnimator.Play(Anims[0].Text);
		if (Resetter) {
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range (AttackTimes[0], AttackTimes[1]);
		}
		transform.rotation = Quaternion.Euler (Vector3.zero);
		CurrCombatState = CombatStates.Prepping;
	}

	void MothyAttackDetectingM () {
		if (Player.GetComponent <Explore_Movement> ().IsAttacking) {
			CanTalk = false;
			MakeCombatMothyPrepM ();
		}
	}
	/// <summary>
	/// Unlike the Batty version, this always redraws the deadline, from Values[2] to Values[3]
	/// seconds ahead.
	/// </summary>
	public void MakeCombatMothyPrepM () {
		if (PlayerLeft)
			EnemyAnimator.Play(Anims[1].Text);
		if (PlayerRight)
			EnemyAnimator.Play(Anims[0].Text);
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range (Values[2].ParamValue, Values[3].ParamValue);
		CurrCombatState = CombatStates.Prepping;
	}

	//Very specific method that makes the enemy move on specific Z coordinates depending on its combat state
	void NormalEnemyZHandlerM () {
		// Only z changes. The enemy sits 0.002 below the player's z while Responding or Attacking
		// and 0.0025 above it otherwise, which flips its depth relative to the player between
		// those states.
		Vector3 MothVecter = transform.position;
		if (CurrCombatState == CombatStates.Responding || CurrCombatState == CombatStates.Attacking)
			MothVecter = new Vector3 (MothVecter.x, MothVecter.y, Player.transform.position.z - 0.002f);
		else
			MothVecter = new Vector3 (MothVecter.x, MothVecter.y, Player.transform.position.z + 0.0025f);

		transform.position = MothVecter;
	}
		
	// Special enemy character move that allows him launch a charge when the player attacks
	void ChargeInKind () {
		// Charging makes this fire once until it is cleared elsewhere. AttackLimiter is set to 1
		// for the charge, and the previous AttackerRutine is stopped before ChargeTimer replaces
		// it.
		if (Player.GetComponent <Explore_Movement> ().IsAttacking && !Charging) {
			Charging = true;
			if (PlayerLeft)
				EnemyAnimator.Play(Anims[7].Text);
			if (PlayerRight)
				EnemyAnimator.Play(Anims[6].Text);
			AttackLimiter = 1;

			StopCoroutine (AttackerRutine);
			AttackerRutine = ChargeTimer(AccelTimeReducerM(ChargeTime));
			StartCoroutine(AttackerRutine);
		}
	}
		
	// The collider callers
	public void MakeAminoPrepM () {
		// Comparing the casts is the same as comparing the enum values. If the enemy is outside
		// Prepping, it answers the hit once with uncounterable AttackPower damage and halts its
		// timer. If it is Prepping, it was struck first: it locks AttackLimiter, unlocks it after
		// 0.8 seconds, and restarts AttackWaitingTimer.
		if ((int)CurrCombatState != (int)EnemyHealthPointsScript.CombatStates.Prepping) {
			if (AttackLimiter < 1) {
				AttackLimiter = 1;
				if (PlayerLeft)
					EnemyAnimator.Play (Anims[3].Text);
				if (PlayerRight)
					EnemyAnimator.Play (Anims[2].Text);

				if (AttackSound != null)
					GetComponent <AudioSource> ().PlayOneShot (AttackSound);
					
				CurrCombatState = CombatStates.Responding;
				PlayerDamagingM (AttackPower, false);
				StopCoroutine (AttackerRutine);
			}
		} else {
			CanTalk = false;
			AttackLimiter = 1;
			StartCoroutine (AttackFirstHelper ());

			CurrCombatState = CombatStates.Prepping;
			StopCoroutine (AttackerRutine);
			AttackerRutine = AttackWaitingTimer ();
			StartCoroutine (AttackerRutine);
		}
	}
		
	// The collider callers
	public void RespondInKindM () {
		// This does the same as MakeAminoPrepM but reacts only while the player is attacking.
		if (Player.GetComponent <Explore_Movement> ().IsAttacking) {
			if ((int)CurrCombatState != (int)EnemyHealthPointsScript.CombatStates.Prepping) {
				if (AttackLimiter < 1) {
					AttackLimiter = 1;
					if (PlayerLeft)
						EnemyAnimator.Play (Anims[3].Text);
					if (PlayerRight)
						EnemyAnimator.Play (Anims[2].Text);

					if (AttackSound != null)
						GetComponent <AudioSource> ().PlayOneShot (AttackSound);
					
					CurrCombatState = CombatStates.Responding;
					PlayerDamagingM (AttackPower, false);
					StopCoroutine (AttackerRutine);
				}
			} else {
				CanTalk = false;
				AttackLimiter = 1;
				StartCoroutine (AttackFirstHelper ());
				
				CurrCombatState = CombatStates.Prepping;
				StopCoroutine (AttackerRutine);
				AttackerRutine = AttackWaitingTimer ();
				StartCoroutine (AttackerRutine);
			}
		}
	}

	/// <summary>
	/// This coroutine is not stored, so the StopCoroutine calls on AttackerRutine do not cancel it;
	/// AttackLimiter returns to 0 after 0.8 seconds regardless.
	/// </summary>
	IEnumerator AttackFirstHelper () {
		yield return new WaitForSeconds (0.8f);
		AttackLimiter = 0;
		yield break;
	}			

	// These ones damage the player and sublifed methods are only used in Battys
	void PlayerDamagingM2 () {
		Explore_Movement Explor = Player.GetComponent <Explore_Movement> ();
		// This acts only while the animator shows the attack's AnimDamageFrame, and only
		// NormalAttack is handled. A counter stuns, an undefended player gets a hit test, and a
		// defended player takes shield wear once.
		if (EnemyAnimator.CurrentFrame == Attacks[AttackNumber].AnimDamageFrame) {
			switch (Attacks[AttackNumber].TypeOfAttack) {
			case EnemyAttacksBuilder.TypesOfAttack.NormalAttack:
				if (Explor.Countering) {
					ShieldCounterPartsM (Attacks[AttackNumber].StaminaRegenOnMiss);
					// The stun deadline is written into Values[0], between StunTimes[0] and
					// StunTimes[1] seconds ahead.
					Values[0].ParamValue = Time.time + UnityEngine.Random.Range (StunTimes[0], StunTimes[1]);

					Trackington.TrySinglePlayOnObjtOrSecond (gameObject, Attacks[AttackNumber].AttackSound);
					Trackington.PlayOneShotOnSecondary (Player.GetComponent<Explore_Movement> ().CharacterSounds[11].Clip); // Sound of shield counter
                    CurrCombatState = CombatStates.Stunned;
				} else if (!Explor.Defending) {
					PlayerDamagingDamager ();
				} else if (Explor.Defending){
					if (AttackLimiter == 0) {
						ShieldDamagingM (Attacks[AttackNumber].Damage);
						Trackington.PlayOneShotOnSecondary (Attacks[AttackNumber].AttackSound);
						AttackLimiter = 1;
					}
				}
				break;
			
			default:
					break;
			}
		}
	}

	// Called when this enemies ar playing something that the player attack sends him off when it hits him
	void AttackOverpoweredM (Explore_Movement Explor) {
		// A player whose selected HUD attack is listed in NegatingAttacks stuns the enemy. The
		// loop does not break, so a duplicate entry stops the stun timer just started and starts a
		// fresh one.
		if (Attacks[AttackNumber].NegatingAttacks.Length != 0) {
			for (int t = 0; t < Attacks[AttackNumber].NegatingAttacks.Length; ++t) {
				if (Explor.Attack_HUD_Select == Attacks[AttackNumber].NegatingAttacks[t]) {
					CurrCombatState = CombatStates.Stunned;

					// The old StunnerWaiter is stopped before the reference is replaced; otherwise
					// it would keep running and trigger a second recovery.
					StopCoroutine (StunnerRutine);
					StunnerRutine = StunnerWaiter ();

					StopCoroutine (AttackerRutine);
					Trackington.PlayOneShotOnSecondary (Player.GetComponent<Explore_Movement> ().CharacterSounds[11].Clip);
					CurrCombatState = CombatStates.Stunned;
					StartCoroutine (StunnerRutine);
				}
			}
		}
	}

	/// <summary>
	/// Health loss here is not gated by AttackLimiter, so callers must gate it; shield damage goes
	/// through ShieldDamagingM, which is gated. For example, Damage 3 against an undefended player
	/// lowers CurrentHealth by 3 on each call.
	/// </summary>
	void PlayerDamagingM (int Damage, bool CanBeCountered) {
		bool CountingBool = true;
		if (!CanBeCountered) {
			if (!Player.GetComponent<Explore_Movement> ().Defending) {
				Player.GetComponent <PlayerHeatlhScript> ().CurrentHealth -= Damage;
			} else
				ShieldDamagingM (Damage);
		} else if (CanBeCountered == CountingBool) {
			if (Player.GetComponent<Explore_Movement> ().Countering) {
				CurrCombatState = CombatStates.Stunned;

				StopCoroutine (StunnerRutine);
				StunnerRutine = StunnerWaiter ();

				StopCoroutine (AttackerRutine);
				// This is because some new enemies doesn't need this
				if (Attacks.Count > 0)
					ShieldCounterPartsM (Attacks[0].StaminaRegenOnMiss);
				else
					ShieldCounterPartsM ();

				Trackington.PlayOneShotOnSecondary (Player.GetComponent<Explore_Movement> ().CharacterSounds[11].Clip);
				CurrCombatState = CombatStates.Stunned;
				StartCoroutine (StunnerRutine);

			} else if (!Player.GetComponent<Explore_Movement> ().Defending) {
				Player.GetComponent <PlayerHeatlhScript> ().CurrentHealth -= Damage;
			} else
				ShieldDamagingM (Damage);
		}
	}

	void PorFaltaERespetoM () {
		// When the player attacks, the enemy immediately launches its already chosen attack. It
		// spends that attack's stamina and halts the attack timer; Mothys also stop the delayed
		// secondary sound.
		if (Player.GetComponent <Explore_Movement> ().IsAttacking) {
			AttackLimiter = 0;

			CurrStamina -= Attacks[AttackNumber].StaminaConsume;
			if (PlayerLeft)
				EnemyAnimator.Play (Attacks[AttackNumber].AttackAnimLeft);
			if (PlayerRight)
				EnemyAnimator.Play (Attacks[AttackNumber].AttackAnimRight);

			switch (TypeOfEnemy) {
			case TypesOfEnemies.Mothys:
				Trackington.StopDelayedSecondary ();
				break;
			default:
				break;
			}

			CurrCombatState = CombatStates.Attacking;
			StopCoroutine (AttackerRutine);
		}
	}

	// Called when the attacking player hits the attacked enemy
	void PlayerDamagingDamager () {
		Explore_Movement Explor = Player.GetComponent <Explore_Movement> ();
		bool Bingo = false;
		// An entry with numeric value 0 hits a player whose state value is 0. A Ducking entry hits
		// state 0 or Ducking, and an Airborne entry hits only Airborne; other entries never match.
		// For example, AreasOfHit {Ducking} against an Airborne player misses and pays the stamina
		// reward instead.
		for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; ++i) {
			if ( (int)Attacks[AttackNumber].AreasOfHit[i] == 0 && (int)Explor.CurrBattleState == 0) {
				Bingo = true;
				break;
			} else if (Attacks[AttackNumber].AreasOfHit[i] == Explore_Movement.PlayerBattleStates.Ducking && (int)Explor.CurrBattleState == 0) {
				Bingo = true;
				break;
			} else if (Attacks[AttackNumber].AreasOfHit[i] == Explore_Movement.PlayerBattleStates.Ducking && Explor.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking) {
				Bingo = true;
				break;
			} else if (Attacks[AttackNumber].AreasOfHit[i] == Explore_Movement.PlayerBattleStates.Airborne && Explor.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne) {
				Bingo = true;
				break;
			}
		}

		if (Bingo) {
			ComplexDamageM ();
		} else
			AttackMissPlayerStaminaRegenM ();
	}

	/// <summary>
	/// This version is not gated by AttackLimiter and always adds the given amount.
	/// </summary>
	public void PublicAttackMissPlayerStaminaRegenM(float RegenAmount) {
		Player.GetComponent <PlayerStaminaManagerScr> ().MakeChunkAddingM (RegenAmount);
	}

	/// <summary>
	/// This variant uses MakeChunkAddingNoLettersM. For Battys it pays even when AttackLimiter is
	/// already 1; other kinds are paid once per attack.
	/// </summary>
	void AttackMissPlayerStaminaRegen2M (float RegenAmount) {
		if (AttackLimiter == 0) {
			switch (TypeOfEnemy) {
			case TypesOfEnemies.Mothys:
				AddOneAccelM ();
				// The Mothynias play this sounds by themselves
				Trackington.PlayOneShotOnSecondary (Attacks[AttackNumber].AttackSound);
				break;
			default:
				break;
			}
			AttackLimiter = 1;
			Player.GetComponent <PlayerStaminaManagerScr> ().MakeChunkAddingNoLettersM (RegenAmount);
		} else {
			if (TypeOfEnemy == TypesOfEnemies.Battys)
				Player.GetComponent <PlayerStaminaManagerScr> ().MakeChunkAddingNoLettersM (RegenAmount);
		}
	}

	/// <summary>
	/// The reward is paid once per attack; Mothys also gain one acceleration step and play the
	/// attack sound.
	/// </summary>
	void AttackMissPlayerStaminaRegenM (float RegenAmount) {
		if (AttackLimiter == 0) {
			switch (TypeOfEnemy) {
			case TypesOfEnemies.Mothys:
				AddOneAccelM ();
				// The Mothynias play this sounds by themselves
				Trackington.PlayOneShotOnSecondary (Attacks[AttackNumber].AttackSound);
				break;
			default:
				break;
			}
			AttackLimiter = 1;
			Player.GetComponent <PlayerStaminaManagerScr> ().MakeChunkAddingM (RegenAmount);
		}
	}

	/// <summary>
	/// The amount comes from the current attack's StaminaRegenOnMiss.
	/// </summary>
	void AttackMissPlayerStaminaRegenM () {
		if (AttackLimiter == 0) {
			switch (TypeOfEnemy) {
			case TypesOfEnemies.Mothys:
				AddOneAccelM ();
				// The Mothynias play this sounds by themselves
				Trackington.PlayOneShotOnSecondary (Attacks[AttackNumber].AttackSound);
				break;
			default:
				break;
			}
			AttackLimiter = 1;
			Player.GetComponent <PlayerStaminaManagerScr> ().MakeChunkAddingM (Attacks[AttackNumber].StaminaRegenOnMiss);
		}
	}

	void ComplexDamageM () {
		// Damage, status roll and hurt state are applied once per attack, behind AttackLimiter.
		if (AttackLimiter == 0) {
			Trackington.PlayOneShotOnSecondary (Attacks[AttackNumber].AttackSound);
			AttackLimiter = 1;
			PlayerHeatlhScript Stater = Player.GetComponent <PlayerHeatlhScript> ();
			Stater.CurrentHealth -= Attacks[AttackNumber].Damage;
			if (Attacks[AttackNumber].AttackType != PlayerHeatlhScript.Statuses.Normal) {
				// Range(0, 100) with ints returns 0–99, so a StatusChance of N applies the status
				// N% of the time and 100 or more always does.
				if (UnityEngine.Random.Range (0, 100) < Attacks[AttackNumber].StatusChance)
					Stater.CurrStatus = Attacks[AttackNumber].AttackType;
			}

			Explore_Movement Explor = Player.GetComponent <Explore_Movement> ();
			// A player already Damaged keeps their current Fight_States.
			if (Explor.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
				Explor.Fight_States = Explore_Movement.Fighting_States.Hurting;
				Explor.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
		}
	}

	/// <summary>
	/// Ungated variant with no sound and no state change, so every call deals the full Damage
	/// again.
	/// </summary>
	void ComplexDamageM2 () {
		PlayerHeatlhScript Stater = Player.GetComponent <PlayerHeatlhScript> ();
		Stater.CurrentHealth -= Attacks[AttackNumber].Damage;
		if (Attacks[AttackNumber].AttackType != PlayerHeatlhScript.Statuses.Normal) {
			if (UnityEngine.Random.Range (0, 100) < Attacks[AttackNumber].StatusChance)
				Stater.CurrStatus = Attacks[AttackNumber].AttackType;
		}
	}

	// Called on Battys. Used when the player counters successfully
	public void ShieldCounterPartsM (float StaminaRegenAmount) {
		// The amount is floored, halved and raised to at least 1. For example, 7.8 gives 7 then
		// 3.5, and 1.5 gives 1 then 0.5, raised to 1. The halved value is not rounded.
		float StamRegAmount = Mathf.Floor (StaminaRegenAmount);
		StamRegAmount /= 2;
		if (StamRegAmount < 1)
			StamRegAmount = 1;
		
		AttackMissPlayerStaminaRegen2M (StamRegAmount);
		Player.GetComponent <Explore_Movement> ().PlayerShield.GetComponent<PlayerShieldScr> ().MakeCounterEffects ();
	}
	/// <summary>
	/// This overload shows the counter effects and grants no stamina.
	/// </summary>
	void ShieldCounterPartsM () {
		Player.GetComponent <Explore_Movement> ().PlayerShield.GetComponent<PlayerShieldScr> ().MakeCounterEffects ();
	}

	void ShieldDamagingM (int Damager) {
		if (AttackLimiter == 0) {
			// Durability drops once per attack. For example, durability 10 with Damager 4 becomes
			// 6, and later calls do nothing until AttackLimiter is cleared.
			Player.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr> ().ShieldDuability -= Damager;
			AttackLimiter = 1;
		}
	}

	// Animation delegator for Aminowanas, Pvt. Saltys and Battys.
	void HintingAnimDelgator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
		// AttackLimiter is cleared first, so the "< 1" check below always passes. Enemies without
		// Attacks therefore deal PlayerDamagingM on every call.
		AttackLimiter = 0;
		if (Attacks.Count > 0) {
			CurrStamina -= Attacks[AttackNumber].StaminaConsume;
			if (PlayerLeft)
				EnemyAnimator.Play (Attacks[AttackNumber].AttackAnimLeft);
			if (PlayerRight)
				EnemyAnimator.Play (Attacks[AttackNumber].AttackAnimRight);
		} else {
			if (AttackLimiter < 1) {
				AttackLimiter = 1;
				if (PlayerLeft)
					EnemyAnimator.Play (Anims[3].Text);
				if (PlayerRight)
					EnemyAnimator.Play (Anims[2].Text);

				PlayerDamagingM(AttackPower, true);
			}
		}

		// Here comes the attack sound effect
		if (AttackSound != null)
			GetComponent <AudioSource> ().PlayOneShot (AttackSound);
		
		// Whichever branch ran, the enemy ends in Attacking with its attack timer halted.
		CurrCombatState = CombatStates.Attacking;
		StopCoroutine (AttackerRutine);
	}

	IEnumerator StunnerWaiter () {
		// After a random stun time, the enemy returns to its prep animation. Aminowanas regain
		// full stamina and restart the waiting timer, and Pvt. Salty goes straight into a charge.
		// Other kinds only change animation and stay Stunned.
		yield return new WaitForSeconds (UnityEngine.Random.Range (StunTimes [0], StunTimes [1]));
		if (PlayerLeft)
			EnemyAnimator.Play(Anims[1].Text);
		else if (PlayerRight)
			EnemyAnimator.Play(Anims[0].Text);

		switch (TypeOfEnemy)
		{
		case TypesOfEnemies.Aminowanas:
			AttackLimiter = 0;
			CurrStamina = MaxStamina;
			StopCoroutine (AttackerRutine);

			AttackerRutine = AttackWaitingTimer();
			StartCoroutine (AttackerRutine);
			CurrCombatState = CombatStates.Prepping;
			break;

		case TypesOfEnemies.PvtSalty:
			AttackLimiter = 1;
			if (PlayerLeft)
				EnemyAnimator.Play(Anims[7].Text);
			if (PlayerRight)
				EnemyAnimator.Play(Anims[6].Text);
			StopCoroutine (AttackerRutine);

			AttackerRutine = ChargeTimer (AccelTimeReducerM (ChargeTime));
			StartCoroutine(AttackerRutine);
			Charging = true;
			CurrCombatState = CombatStates.Prepping;
			break;

		default:
			break;
		}
	}

	IEnumerator PatrolTurner () {
		// With MaxPatrolTurnTime 0, the wait falls back to 0.1 to 1.2 seconds.
		if (MaxPatrolTurnTime == 0)
			yield return new WaitForSeconds (UnityEngine.Random.Range (0.1f, 1.2f));
		else
			yield return new WaitForSeconds (UnityEngine.Random.Range (MinPatrolTurnTime, MaxPatrolTurnTime));
		
		// The direction flips to ChaseSpeed the other way, and the enemy is nudged 0.001 along the
		// new direction. Clearing WaiterTer afterwards marks the turn as done.
		if (!GoingRight) {
			MovementVector.x = ChaseSpeed;
			transform.position = new Vector3 (transform.position.x + 0.001f, transform.position.y, transform.position.z);
		} else {
			MovementVector.x = -ChaseSpeed;
			transform.position = new Vector3 (transform.position.x - 0.001f, transform.position.y, transform.position.z);
		}
		GoingRight = !GoingRight;
		WaiterTer = false;
	}
}
