/*
 * Per-frame helpers for an enemy component. They loop idle or chase clips on the object's
 * AudioSource and play one-shot sounds on a chosen animation frame. They pass health lost during a
 * hurt phase to the player's burst-energy manager, steer and turn the ItzySpider type, and drive
 * the DavidBlowie blow particles and collider trigger flags. They also track which side the player
 * is on and start each enemy type's combat prep. The helpers share HP/BurstHp,
 * PlayerLeft/PlayerRight, CurrCombatState, FirstAttack and entries of the Values array, which
 * serve as tunable parameters and as timers.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
	/// <summary>
	/// Chooses between IdleSound and ChaseSound from the Patrols and CanChase flags. When both
	/// flags are set, no branch runs and whatever is playing is left as it is.
	/// </summary>
	private void NormalNonCombatSoundsM()
	{
		if (!Patrols && !CanChase)
		{
			MakeIdleSoundPlayerM(IdleSound);
			return;
		}
		if (!Patrols && CanChase)
		{
			if (!PlayerInBounds)
			{
				MakeIdleSoundPlayerM(IdleSound);
				return;
			}
			MakeIdleSoundPlayerM(ChaseSound);
			return;
		}
		if (Patrols && !CanChase)
		{
			if (EnemyAhead)
			{
				MakeIdleSoundPlayerM(IdleSound);
				return;
			}
			// A patrolling enemy that cannot chase uses ChaseSound only while it is still short of
			// MaxXChase going right, or above MinXChase going left. Past those limits it falls
			// back to IdleSound.
			if (GoingRight && base.transform.position.x < MaxXChase)
			{
				MakeIdleSoundPlayerM(ChaseSound);
				return;
			}
			if (!GoingRight && base.transform.position.x > MinXChase)
			{
				MakeIdleSoundPlayerM(ChaseSound);
				return;
			}
			MakeIdleSoundPlayerM(IdleSound);
		}
	}

	/// <summary>
	/// Stops the source only when it is playing this exact clip, so any other sound on the same
	/// source keeps going. A null clip does nothing.
	/// </summary>
	private void StopTheSourceIfPlaying(AudioClip Sounder)
	{
		if (Sounder != null && GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip == Sounder)
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Starts Sound looping when the source is silent, and swaps it in when a different looped clip
	/// is playing. A non-looping sound, such as one from PlaySingleRandomSoundAt, is left to finish
	/// and is replaced on a later call. A null Sound stops whatever is playing, one-shots included.
	/// </summary>
	private void MakeIdleSoundPlayerM(AudioClip Sound)
	{
		if (Sound != null)
		{
			if (!GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().clip = Sound;
				GetComponent<AudioSource>().Play();
			}
			else if (GetComponent<AudioSource>().loop && GetComponent<AudioSource>().clip != Sound)
			{
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().clip = Sound;
				GetComponent<AudioSource>().Play();
			}
		}
		else if (GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Returns true only on the call where the animator is on Frame. Clearing loop first keeps
	/// MakeIdleSoundPlayerM from swapping this clip out while it plays.
	/// </summary>
	private bool PlaySingleRandomSoundAt(int Frame, AudioClip[] AuSoundst)
	{
		bool PlayedSound = false;
		if (EnemyAnimator.CurrentFrame == Frame)
		{
			GetComponent<AudioSource>().loop = false;
			Trackington.Testtem(GetComponent<AudioSource>(), AuSoundst[UnityEngine.Random.Range(0, AuSoundst.Length)]);
			PlayedSound = true;
		}
		return PlayedSound;
	}

	/// <summary>
	/// BurstHp trails HP. While the enemy is in its damage phase (the Aminowana damage animations,
	/// or the Hurting state for other types), each drop is sent with MaxHp and then synced. For
	/// example, BurstHp 50 and HP 42 send 8. Outside that phase, changes are absorbed without
	/// reward once the player is back in Selecting.
	/// </summary>
	private void DamageBurstTrackerM()
	{
		if (TypeOfEnemy == TypesOfEnemies.Aminowanas)
		{
			if (EnemyAnimator.IsPlaying("Aminowana L Damage") || EnemyAnimator.IsPlaying("Aminowana R Damage"))
			{
				if (BurstHp != HP)
				{
					Player.GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(BurstHp - HP, MaxHp);
					BurstHp = HP;
				}
			}
			else if (BurstHp != HP && Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Selecting)
			{
				BurstHp = HP;
			}
		}
		else if (CurrCombatState == CombatStates.Hurting)
		{
			if (BurstHp != HP)
			{
				Player.GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(BurstHp - HP, MaxHp);
				BurstHp = HP;
			}
		}
		else if (BurstHp != HP && Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			BurstHp = HP;
		}
	}

	public void ItzyRotterM()
	{
		if (Player == null)
		{
			Trackington.PlayerFindingMethod2(ref Player);
			return;
		}
		Vector3 PlayerPos = Player.transform.position;
		// Values[17] is the horizontal half-width of the aiming zone. A player within that many
		// units of the enemy's x is aimed at; otherwise the enemy turns back to zero rotation.
		if (PlayerPos.x >= base.transform.position.x - Values[17].ParamValue && PlayerPos.x <= base.transform.position.x + Values[17].ParamValue)
		{
			float XDiffer = PlayerPos.x - base.transform.position.x;
			// Rad2Deg converts radians to degrees. Negative results are wrapped into 0..360,
			// and 90 is then added, so a player straight to the right gives 90 and a player
			// straight above gives 180.
			float AimAngle = Mathf.Atan2(PlayerPos.y - base.transform.position.y, XDiffer) * Mathf.Rad2Deg;
			if (AimAngle < 0f)
			{
				AimAngle += 360f;
			}
			AimAngle += 90f;
			ItzyRottToVectM(new Vector3(0f, 0f, AimAngle));
		}
		else
		{
			ItzyRottToVectM(Vector3.zero);
		}
	}

	private void ItzyRottToVectM(Vector3 ToRott)
	{
		// Values[18] is used as a fixed Lerp fraction per call, not scaled by deltaTime. With 0.1,
		// each call closes 10% of the remaining angle.
		base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.Euler(ToRott), Values[18].ParamValue);
	}

	/// <summary>
	/// Values[2] is the current speed and Values[1] the Time.time at which it is re-rolled.
	/// Values[12]/[13] bound the speed and Values[14]/[15] the delay to the next roll. Nothing
	/// moves once HP is 0 or below.
	/// </summary>
	private void ItzyMoverM()
	{
		if (HP > 0)
		{
			if (!InCombat)
			{
				// Translate moves along MothLaunchVect in the object's local space, scaled by
				// deltaTime so speed is per second.
				base.transform.Translate(MothLaunchVect * Values[2].ParamValue * Time.deltaTime);
				if (Time.time > Values[1].ParamValue)
				{
					Values[2].ParamValue = UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);
					// Values[1] stores an absolute deadline. With Time.time 10, Values[14] 1 and
					// Values[15] 3, the next roll falls between 11 and 13 s.
					Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[14].ParamValue, Values[15].ParamValue);
				}
			}
			else
			{
				// In combat the speed follows the state: the rolled Values[2] while prepping,
				// hinting or attacking; Values[16] while hurting; Values[19] while responding; and
				// zero in any other state.
				if (CurrCombatState == CombatStates.Prepping || CombatStates.Hinting == CurrCombatState || CombatStates.Attacking == CurrCombatState)
				{
					ItzyActMoverAndManagerM(Values[2].ParamValue);
				}
				else if (CurrCombatState == CombatStates.Hurting)
				{
					ItzyActMoverAndManagerM(Values[16].ParamValue);
				}
				else if (CurrCombatState == CombatStates.Responding)
				{
					ItzyActMoverAndManagerM(Values[19].ParamValue);
				}
				else if (CurrCombatState == CombatStates.Stunned)
				{
					ItzyActMoverAndManagerM(0f);
				}
				else
				{
					ItzyActMoverAndManagerM(0f);
				}
				// Re-rolling is held off during Responding, so Values[2] and the deadline stay
				// frozen until that state ends.
				if (Time.time > Values[1].ParamValue && CurrCombatState != CombatStates.Responding)
				{
					Values[2].ParamValue = UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);
					Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[14].ParamValue, Values[15].ParamValue);
				}
			}
		}
	}

	private void ItzyPosFixerM(Collider CurrColl, Vector3 CurrPooser)
	{
	}

	/// <summary>
	/// Out of combat this updates the side flags and shows the blow particles only on frame 6 or 7
	/// of the blow animation for the player's side. In combat only the OtherAttacking state drives
	/// the particles; every other combat state hides them.
	/// </summary>
	private void BlowieHelperMethod()
	{
		if (!InCombat)
		{
			if (Player.transform.position.x > base.transform.position.x)
			{
				PlayerRight = true;
				PlayerLeft = false;
				if (Blowing && (Spritter.CurrentSprite.name == "Blowie R Blow 6" || Spritter.CurrentSprite.name == "Blowie R Blow 7"))
				{
					// The particles sit 0.056 to the player's side of the enemy and slightly up.
					// On the left side the x rotation is flipped by 180 to mirror them.
					BlowParticles.transform.position = new Vector3(base.transform.position.x + 0.056f, base.transform.position.y + 0.007f, base.transform.position.z - 0.002f);
					BlowParticles.transform.rotation = Quaternion.Euler(0f, 90f, 270f);
					if (!BlowParticles.activeInHierarchy)
					{
						BlowParticles.SetActive(true);
					}
					// The attack sound is kept looping for as long as the blow frames show, and is
					// stopped in the same step that hides the particles.
					Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
				}
				else if (BlowParticles.activeInHierarchy)
				{
					BlowParticles.SetActive(false);
					Trackington.AuSourceStopper(GetComponent<AudioSource>());
				}
			}
			else if (Player.transform.position.x < base.transform.position.x)
			{
				PlayerLeft = true;
				PlayerRight = false;
				if (Blowing && (Spritter.CurrentSprite.name == "Blowie L Blow 6" || Spritter.CurrentSprite.name == "Blowie L Blow 7"))
				{
					BlowParticles.transform.position = new Vector3(base.transform.position.x - 0.056f, base.transform.position.y + 0.007f, base.transform.position.z - 0.002f);
					BlowParticles.transform.rotation = Quaternion.Euler(180f, 90f, 270f);
					if (!BlowParticles.activeInHierarchy)
					{
						BlowParticles.SetActive(true);
					}
					Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
				}
				else if (BlowParticles.activeInHierarchy)
				{
					BlowParticles.SetActive(false);
					Trackington.AuSourceStopper(GetComponent<AudioSource>());
				}
			}
			// The ghost check runs before BeatableGhost is read. Beatable makes both colliders
			// solid; otherwise both become triggers. Only the capsule's flag is tested, so the box
			// collider is expected to match it.
			GhostCheckForHandyInCombat();
			if (BeatableGhost)
			{
				if (GetComponent<CapsuleCollider>().isTrigger)
				{
					GetComponent<CapsuleCollider>().isTrigger = false;
					GetComponent<BoxCollider>().isTrigger = false;
				}
			}
			else if (!GetComponent<CapsuleCollider>().isTrigger)
			{
				GetComponent<CapsuleCollider>().isTrigger = true;
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		else
		{
			if (CurrCombatState == CombatStates.OtherAttacking)
			{
				if (Player.transform.position.x > base.transform.position.x)
				{
					if (Blowing && (Spritter.CurrentSprite.name == "Blowie R Blow 6" || Spritter.CurrentSprite.name == "Blowie R Blow 7"))
					{
						BlowParticles.transform.position = new Vector3(base.transform.position.x + 0.056f, base.transform.position.y + 0.007f, base.transform.position.z - 0.002f);
						BlowParticles.transform.rotation = Quaternion.Euler(0f, 90f, 270f);
						if (!BlowParticles.activeInHierarchy)
						{
							BlowParticles.SetActive(true);
						}
						Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
					}
					else if (BlowParticles.activeInHierarchy)
					{
						BlowParticles.SetActive(false);
						Trackington.AuSourceStopper(GetComponent<AudioSource>());
					}
				}
				else if (Player.transform.position.x < base.transform.position.x)
				{
					if (Blowing && (Spritter.CurrentSprite.name == "Blowie L Blow 6" || Spritter.CurrentSprite.name == "Blowie L Blow 7"))
					{
						BlowParticles.transform.position = new Vector3(base.transform.position.x - 0.056f, base.transform.position.y + 0.007f, base.transform.position.z - 0.002f);
						BlowParticles.transform.rotation = Quaternion.Euler(180f, 90f, 270f);
						if (!BlowParticles.activeInHierarchy)
						{
							BlowParticles.SetActive(true);
						}
						Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
					}
					else if (BlowParticles.activeInHierarchy)
					{
						BlowParticles.SetActive(false);
						Trackington.AuSourceStopper(GetComponent<AudioSource>());
					}
				}
				GhostCheckForHandyInCombat();
				return;
			}
			// Audio is stopped only when the particles were showing, so other sounds on the source
			// are not cut every frame.
			if (BlowParticles.activeInHierarchy)
			{
				Trackington.AuSourceStopper(GetComponent<AudioSource>());
			}
			BlowParticles.SetActive(false);
		}
	}

	private void PlayerPerfectPosMoverM()
	{
	}

	private void LefterRighterDetectM()
	{
		if (TypeOfEnemy == TypesOfEnemies.Volcarilla)
		{
			// Volcarilla gets a 0.075 dead zone that counts as left. With the enemy at x 1.0, a
			// player at 1.05 is treated as left, and one at 1.1 as right.
			if (Player.transform.position.x < base.transform.position.x - 0.075f)
			{
				PlayerRight = false;
				PlayerLeft = true;
			}
			else if (Player.transform.position.x > base.transform.position.x + 0.075f)
			{
				PlayerLeft = false;
				PlayerRight = true;
			}
			else
			{
				PlayerLeft = true;
				PlayerRight = false;
			}
		}
		else
		{
			// Other types use strict comparisons, so an exact x match leaves both flags unchanged.
			if (Player.transform.position.x < base.transform.position.x)
			{
				PlayerRight = false;
				PlayerLeft = true;
			}
			if (Player.transform.position.x > base.transform.position.x)
			{
				PlayerLeft = false;
				PlayerRight = true;
			}
		}
	}

	private void MakeAttackReadyM()
	{
		// For Aminowanas, Mothys and AntRovers, FirstAttack is cleared here once their start
		// succeeds. For every other type it is left set, so this setup runs again on each call
		// while the state stays Friendly, unless the type's own prep method clears it.
		if (FirstAttack && CurrCombatState == CombatStates.Friendly)
		{
			bool ClearFirstAttack = false;
			switch (TypeOfEnemy)
			{
			case TypesOfEnemies.Aminowanas:
				CanTalk = false;
				AttackLimiter = 1;
				StartCoroutine(AttackFirstHelper());
				// The state is set to Prepping before AttackerRutine starts, because
				// StartCoroutine runs the routine up to its first yield immediately and it must
				// see Prepping there.
				CurrCombatState = CombatStates.Prepping;
				StartCoroutine(AttackerRutine);
				ClearFirstAttack = true;
				break;
			case TypesOfEnemies.Mothys:
				// Until SettedPlayerStartPos is true, Mothys do nothing, and the check repeats on
				// later calls.
				if (SettedPlayerStartPos)
				{
					MakeCombatMothyPrepM();
					ClearFirstAttack = true;
				}
				break;
			case TypesOfEnemies.AntRovers:
				MakeAntRoverCombatPrepM(true);
				ClearFirstAttack = true;
				break;
			case TypesOfEnemies.PvtSalty:
				MakeSaltyPrepM();
				break;
			case TypesOfEnemies.ItzySpider:
				MakeCombatItzyPrepM(true);
				break;
			case TypesOfEnemies.Battys:
				MakeCombatBattyPrepM(true);
				break;
			case TypesOfEnemies.PartyGhost:
				MakePartyGhostPrepM(true);
				break;
			case TypesOfEnemies.DavidBlowie:
				MakeCombatBlowiePrepM(true);
				break;
			case TypesOfEnemies.Zompos:
				MakeCombatZompoQuickPrepM(true);
				break;
			case TypesOfEnemies.Volcarilla:
				MakeCombatVolcarillaPrepM(true);
				break;
			case TypesOfEnemies.Monkan:
				MakeCombatMonkanPrepM(true);
				break;
			case TypesOfEnemies.ElDuro:
				MakeCombatElDuroPrepM(true, false);
				break;
			case TypesOfEnemies.Volcanoid:
				MakeCombatVolcanoidPrepM(true);
				break;
			case TypesOfEnemies.Monitor:
				MakeItormonCombatPrepM();
				break;
			case TypesOfEnemies.PolaDroid:
				MakeCombatPoladroidPrepM(true);
				break;
			}
			if (ClearFirstAttack)
			{
				FirstAttack = false;
			}
		}
	}
}
