/*
 * Tracks a boss's hit points and drives its reactions to damage, its special collisions and its
 * death. Each frame, Update compares CurrentHp with the cached CompareHp. On a change it shows
 * damage numbers, feeds the player's burst stamina and plays a boss-specific hurt reaction. It
 * then runs per-boss timers and, once HP is at or below zero, calls the matching death routine on
 * every later frame, so each routine guards its one-time work with YieldedXp or StartedBoom.
 * Knight deaths chain DeathBoomers coroutines through the pooled Booms explosion, then set
 * Delgates so an animation-complete callback recycles the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One component covers every boss; the Boss field selects which switch branches run in
/// KeepStunnedM, OnCollisionEnter, Update and the death dispatch.
/// </summary>
public class BossHealthPointsScript : MonoBehaviour
{
	/// <summary>
	/// Bosses without a case in a given switch get no special handling there; TiBurcio also gets no
	/// damage numbers or stamina gain.
	/// </summary>
	public enum TypesOfBosses
	{
		MothQueen,
		ZombieKnight,
		GhostKnight,
		KnightPiece,
		ElFuegoDragon,
		Abomination,
		TheBoss,
		TheEndsMan,
		GrayKid,
		TiBurcio
	}

	/// <summary>
	/// Added once to both LevelEXP and TotalEXP by the Moth Queen, Gray Kid and knight-piece death
	/// routines; the ghost knight death grants none.
	/// </summary>
	public int XpAmount;

	/// <summary>
	/// Played once, together with the "Death Boom2" clip, when the death explosion chain reaches
	/// its count.
	/// </summary>
	public AudioClip BoomSound;

	public AudioClip AuxSound;

	public int MaxHp;

	/// <summary>
	/// Reset to MaxHp in Start; Update reacts to any change and treats zero or below as death.
	/// </summary>
	public int CurrentHp;

	/// <summary>
	/// Last HP value Update has reacted to; the difference CompareHp - CurrentHp is the amount
	/// shown and passed on as stamina.
	/// </summary>
	public int CompareHp;

	public GameObject Numberer;

	public GameObject Sparks;

	/// <summary>
	/// Per-boss tuning slots, indexed by position. For the Moth Queen, [0] is the grounded
	/// duration, [1] the stomp damage, [2] the latest timestamp and [3] the take-off deadline. For
	/// knight deaths, [0] is the delay between booms, [1] the boom counter, [2] the boom count,
	/// [3]-[5] the spread on x, y and z, and [6] the rise speed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	private tk2dSpriteAnimator BossMaitor;

	public GameObject PlayerS;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Ensures XP is granted once even though death routines run every frame while HP stays at or
	/// below zero.
	/// </summary>
	private bool YieldedXp;

	/// <summary>
	/// True while the Moth Queen is grounded and Update is counting down to Values[3] for take-off.
	/// </summary>
	private bool HelperBool;

	public bool Defending;

	/// <summary>
	/// Set by DeathBoomers after the final boom; from then on the death routines install
	/// KnightPieceDelgator as the animation-complete callback.
	/// </summary>
	public bool Delgates;

	/// <summary>
	/// Guards against starting the DeathBoomers chain more than once.
	/// </summary>
	public bool StartedBoom;

	/// <summary>
	/// Explosion component spawned through ObjectPool during death; the pool exists only if this is
	/// assigned before Start.
	/// </summary>
	public Component Booms;

	public TypesOfBosses Boss;

	/// <summary>
	/// Started after a stomp tosses the player; returns the player to Exploring 0.3 s later so the
	/// knockback impulse can play out first.
	/// </summary>
	public IEnumerator PlayerRestore(GameObject Player)
	{
		yield return new WaitForSeconds(0.3f);
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}

	/// <summary>
	/// Prolongs the current stun for the selected boss. Most branches write a deadline of Time.time
	/// plus a duration into that boss's fight script's Values.
	/// </summary>
	public void KeepStunnedM()
	{
		switch (Boss)
		{
		case TypesOfBosses.MothQueen:
			// The take-off deadline becomes the latest timestamp plus a quarter of the grounded
			// duration; with Values[2] = 10 and Values[0] = 4, Values[3] = 11.
			Values[3].ParamValue = Values[2].ParamValue + Values[0].ParamValue / 4f;
			break;
		case TypesOfBosses.GrayKid:
		{
			GrayKidFightScript GrayKidScr = GetComponent<GrayKidFightScript>();
			// Copies slot 34 into 33, then sets 32 to that value plus slot 12; both writes go to
			// the Gray Kid fight script's Values, not this one.
			GrayKidScr.Values[33].ParamValue = GrayKidScr.Values[34].ParamValue;
			GrayKidScr.Values[32].ParamValue = GrayKidScr.Values[33].ParamValue + GrayKidScr.Values[12].ParamValue;
			break;
		}
		case TypesOfBosses.ZombieKnight:
		{
			ZombGregFightScript ZombGregScr = GetComponent<ZombGregFightScript>();
			ZombGregScr.Values[16].ParamValue = Time.time + ZombGregScr.Values[6].ParamValue;
			break;
		}
		case TypesOfBosses.GhostKnight:
		{
			GhostGregFightScript GhostGregScr = GetComponent<GhostGregFightScript>();
			GhostGregScr.Values[21].ParamValue = Time.time + GhostGregScr.Values[6].ParamValue;
			break;
		}
		case TypesOfBosses.KnightPiece:
			// Only the first of arm, leg, torso or lance found on this object is updated, each
			// with its own slot pair.
			if (GetComponent<GranGregArm>())
			{
				GranGregArm ArmScr = GetComponent<GranGregArm>();
				ArmScr.Values[15].ParamValue = Time.time + ArmScr.Values[16].ParamValue;
			}
			else if (GetComponent<GranGregLeg>())
			{
				GranGregLeg LegScr = GetComponent<GranGregLeg>();
				LegScr.Values[7].ParamValue = Time.time + LegScr.Values[8].ParamValue;
			}
			else if (GetComponent<GranGregTorso>())
			{
				GranGregTorso TorsoScr = GetComponent<GranGregTorso>();
				TorsoScr.Values[11].ParamValue = Time.time + TorsoScr.Values[8].ParamValue;
			}
			else if (GetComponent<GranGregLance>())
			{
				GranGregLance LanceScr = GetComponent<GranGregLance>();
				LanceScr.Values[7].ParamValue = Time.time + LanceScr.Values[8].ParamValue;
			}
			break;
		case TypesOfBosses.TheBoss:
		{
			MrStitchesSackFigthScr StitchesScr = GetComponent<MrStitchesSackFigthScr>();
			// Forces the combat-stunned state before resetting its end time in Values[0].
			if (StitchesScr.CurrState != MrStitchesSackFigthScr.Staters.CombatStunned)
			{
				StitchesScr.CurrState = MrStitchesSackFigthScr.Staters.CombatStunned;
			}
			StitchesScr.Values[0].ParamValue = Time.time + StitchesScr.Values[26].ParamValue;
			break;
		}
		case TypesOfBosses.TheEndsMan:
		{
			PuzzleHeadFightScr PuzzleHeadScr = GetComponent<PuzzleHeadFightScr>();
			// Drains memory by one GlitchRegenSpeed step, but only while it is at or above 75% of
			// MaxMemory; with MaxMemory 100, from 75 upward.
			if (PuzzleHeadScr.Manager.CurrMemory >= PuzzleHeadScr.Manager.MaxMemory * 0.75f)
			{
				PuzzleHeadScr.Manager.CurrMemory -= PuzzleHeadScr.Manager.GlitchRegenSpeed;
			}
			break;
		}
		}
	}

	/// <summary>
	/// Waits the grounded duration and then puts the Moth Queen back in flight, using the same
	/// steps as the take-off in Update except that the tired balloon is left as is.
	/// </summary>
	private IEnumerator MothQueenTakeOffTime(Explore_Movement Player)
	{
		yield return new WaitForSeconds(Values[0].ParamValue);
		GetComponent<Collider>().enabled = false;
		base.gameObject.tag = "Untagged";
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().GoMarkerClearer();
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().FlyingQueenShadow.SetActive(value: true);
		if (Player.Over_State == Explore_Movement.Player_States.Fighting)
		{
			Player.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}

	/// <summary>
	/// Bobs the camera's explore height up 0.1 and back five times, at 0.1 s steps (0.9 s in
	/// total). It ends on the height read at the start, overwriting any change made in between.
	/// </summary>
	private IEnumerator CameraShakeGroundingb()
	{
		Character_Follow CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		float NorHeigh = CameraMan.Heigh_for_Explore;
		float UpHeigh = NorHeigh + 0.1f;
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
	}

	/// <summary>
	/// Installed as AnimationCompleted every Moth Queen frame; after any clip ends while Defending,
	/// it plays the tired clip facing the player.
	/// </summary>
	private void MothQueenDamageDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		if (Defending && PlayerS.transform.position.x < base.transform.position.x)
		{
			BossMaitor.Play("Moth Queen L Tired");
		}
		else if (Defending)
		{
			BossMaitor.Play("Moth Queen R Tired");
		}
	}

	/// <summary>
	/// Handles boss-specific landings and player contact; other boss types ignore collisions here.
	/// </summary>
	private void OnCollisionEnter(Collision Bollision)
	{
		switch (Boss)
		{
		case TypesOfBosses.MothQueen:
		{
			MoothQueenFightManager QueenManager = GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>();
			// Any floor touch shows the tired balloon while alive, but only a landing during the
			// active stomp grounds the queen.
			if (Bollision.gameObject.tag == "Floor")
			{
				if (CurrentHp > 0)
				{
					QueenManager.TiredBallon.SetActive(value: true);
				}
				if (QueenManager.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping && QueenManager.CurrStomper == MoothQueenFightManager.StompingStates.Stomping)
				{
					QueenManager.FlyingQueenShadow.SetActive(value: false);
					Trackingtong.ShakeTheCamM();
					// Spawns the landing effect at the first contact point, pulled 0.1 toward the
					// camera on z.
					QueenManager.SpawnLandingFabAt(Bollision.contacts[0].point + Vector3.forward * -0.1f);
					QueenManager.FuzzyManager.ExplodeThemLarviesM();
					// Rumble is requested only when the ControllerVib preference is exactly 1; it
					// lasts 0.2.
					bool Vibrate = false;
					if (PlayerPrefs.GetInt("ControllerVib") == 1)
					{
						Vibrate = true;
					}
					PlayerS.GetComponent<Explore_Movement>().RumbleController(Vibrate, 0.2f);
					QueenManager.CurrentState = MoothQueenFightManager.MothQueenFightState.Grounded;
					base.gameObject.tag = "Enemy";
					// The facing test is strict on both sides, so with equal x neither tired clip
					// starts.
					if (PlayerS.transform.position.x < base.transform.position.x)
					{
						BossMaitor.Play("Moth Queen L Tired");
					}
					if (PlayerS.transform.position.x > base.transform.position.x)
					{
						BossMaitor.Play("Moth Queen R Tired");
					}
					// Starts the grounded timer: Values[3] becomes now plus Values[0], and
					// HelperBool lets Update check it.
					Values[2].ParamValue = Time.time;
					Values[3].ParamValue = Values[2].ParamValue + Values[0].ParamValue;
					HelperBool = true;
				}
			}
			if (Bollision.gameObject.tag == "Player")
			{
				GameObject Player = Bollision.gameObject;
				if (QueenManager.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping && QueenManager.CurrStomper == MoothQueenFightManager.StompingStates.Stomping)
				{
					// Stomp damage is Values[1] rounded to an int, so 2.5 rounds to 2 under
					// Unity's banker's rounding.
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[1].ParamValue);
					if (Player.GetComponent<DialogScript>().enabled)
					{
						Player.GetComponent<DialogIconScript>().enabled = false;
						Player.GetComponent<DialogBoxScript>().enabled = false;
						Player.GetComponent<DialogScript>().enabled = false;
					}
					// The <= and > tests split every position, so exactly one knockback direction
					// applies.
					if (Player.transform.position.x <= base.transform.position.x)
					{
						Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
						Player.GetComponent<Rigidbody>().AddForce(Vector3.left * 8f, ForceMode.Impulse);
						StartCoroutine(PlayerRestore(Player));
					}
					if (Player.transform.position.x > base.transform.position.x)
					{
						Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
						Player.GetComponent<Rigidbody>().AddForce(Vector3.right * 8f, ForceMode.Impulse);
						StartCoroutine(PlayerRestore(Player));
					}
				}
				// Touching the player during any state restarts the grounded timer and calls
				// PlatsKillerM.
				Values[2].ParamValue = Time.time;
				Values[3].ParamValue = Values[2].ParamValue + Values[0].ParamValue;
				QueenManager.PlatsKillerM();
				HelperBool = true;
			}
			break;
		}
		case TypesOfBosses.TheEndsMan:
			if (Bollision.gameObject.tag == "Player")
			{
				Explore_Movement Explorer = Bollision.gameObject.GetComponent<Explore_Movement>();
				PuzzleHeadFightScr PuzzleHeadScr = GetComponent<PuzzleHeadFightScr>();
				// Marks the player's enemy side from the way the head faces; other facing values
				// leave the flags unchanged.
				switch (PuzzleHeadScr.FacingDirection)
				{
				case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
					Explorer.EnemyLeft = false;
					Explorer.EnemyRight = true;
					break;
				case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
					Explorer.EnemyLeft = true;
					Explorer.EnemyRight = false;
					break;
				}
				PuzzleHeadScr.CurrState = PuzzleHeadFightScr.Staters.InCombatIdle;
			}
			break;
		}
	}

	/// <summary>
	/// CompareHp starts equal to CurrentHp so the first Update sees no damage.
	/// </summary>
	private void Start()
	{
		BossMaitor = GetComponent<tk2dSpriteAnimator>();
		HelperBool = false;
		YieldedXp = false;
		Delgates = false;
		CurrentHp = MaxHp;
		CompareHp = MaxHp;
		// Creates the pool only when an explosion is assigned, and DeathBoomers spawns from that
		// pool.
		if (Booms != null)
		{
			ObjectPool.CreatePool(Booms);
			StartedBoom = false;
		}
	}

	private void Update()
	{
		// Looks up the player by its spawned object name until one is found.
		if (PlayerS == null)
		{
			PlayerS = GameObject.Find("Main Character(Clone)");
		}
		// Runs on any HP change, including increases. Numbers appear only for decreases, but
		// stamina and the hurt reaction also fire on gains.
		if (CompareHp != CurrentHp)
		{
			if (Boss != TypesOfBosses.TiBurcio)
			{
				if (CompareHp > CurrentHp)
				{
					if (Boss != TypesOfBosses.TheBoss)
					{
						// Shows the lost amount as text; from CompareHp 50 to CurrentHp 42 it
						// shows "8".
						Trackingtong.MakeDamageNumbers(base.gameObject, (CompareHp - CurrentHp).ToString());
					}
					else if (Defending && GetComponent<MrStitchesSackFigthScr>().Phase == MrStitchesSackFigthScr.Phases.FirstPhase)
					{
						// The first-phase sack boss while defending shows shield numbers instead
						// of damage numbers.
						Trackingtong.MakeShieldNumbers(base.gameObject, (CompareHp - CurrentHp).ToString());
					}
					else
					{
						Trackingtong.MakeDamageNumbers(base.gameObject, (CompareHp - CurrentHp).ToString());
					}
				}
				// Passes the signed HP delta and MaxHp to the player's burst energy manager; a
				// heal passes a negative amount.
				Trackingtong.PlayerFindingMethod3().GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(CompareHp - CurrentHp, MaxHp);
				CompareHp = CurrentHp;
			}
			// This runs even for TiBurcio, whose CompareHp is not updated above.
			switch (Boss)
			{
			case TypesOfBosses.MothQueen:
				if (PlayerS.transform.position.x < base.transform.position.x)
				{
					BossMaitor.Play("Moth Queen L Damage");
				}
				if (PlayerS.transform.position.x > base.transform.position.x)
				{
					BossMaitor.Play("Moth Queen R Damage");
				}
				break;
			case TypesOfBosses.ElFuegoDragon:
				Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Damage");
				break;
			case TypesOfBosses.TheBoss:
				if (GetComponent<MrStitchesSackFigthScr>())
				{
					MrStitchesSackFigthScr StitchesScr = GetComponent<MrStitchesSackFigthScr>();
					if (StitchesScr.Phase == MrStitchesSackFigthScr.Phases.FirstPhase && StitchesScr.CurrAttackState == MrStitchesSackFigthScr.AttackStaters.Vulnerable)
					{
						StitchesScr.PlayDamageDroppingSoundM();
						StitchesScr.CurrAttackState = MrStitchesSackFigthScr.AttackStaters.Damaged;
					}
					if (StitchesScr.DamageColorScr != null)
					{
						StitchesScr.DamageColorScr.MakeChangeM();
					}
				}
				break;
			case TypesOfBosses.TheEndsMan:
			{
				PuzzleHeadFightScr PuzzleHeadScr = GetComponent<PuzzleHeadFightScr>();
				if (PuzzleHeadScr.CurrState != PuzzleHeadFightScr.Staters.Hurting)
				{
					PuzzleHeadScr.CurrState = PuzzleHeadFightScr.Staters.Hurting;
				}
				break;
			}
			}
		}
		switch (Boss)
		{
		case TypesOfBosses.MothQueen:
			// Reassigned every frame, so any other callback set on this animator is replaced while
			// the boss is the Moth Queen.
			BossMaitor.AnimationCompleted = MothQueenDamageDelegate;
			// Refreshes Values[2] to the current time each frame, so KeepStunnedM bases its
			// extension on now.
			if (HelperBool && CurrentHp > 0)
			{
				Values[2].ParamValue = Time.time;
				// On expiry, the queen takes off: collider off, untagged, markers cleared, flying
				// state, shadow shown, balloon hidden, and a fighting player released to
				// exploring.
				if (Values[2].ParamValue > Values[3].ParamValue)
				{
					GetComponent<Collider>().enabled = false;
					base.gameObject.tag = "Untagged";
					GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().GoMarkerClearer();
					GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
					GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().FlyingQueenShadow.SetActive(value: true);
					GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().TiredBallon.SetActive(value: false);
					if (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
					{
						Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
					}
					HelperBool = false;
				}
			}
			break;
		case TypesOfBosses.ElFuegoDragon:
			// While defending, the hurt clip is requested every frame.
			if (Defending)
			{
				Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Damage");
			}
			else if (PlayerS.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
			{
				Explore_Movement Explorer = PlayerS.GetComponent<Explore_Movement>();
				if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)
				{
					if (Explorer.IsAttacking)
					{
						Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Damage");
					}
				}
				else
				{
					// Outside an attack, the next clip completion returns the appendage to its
					// idle clip through AppendAageDelgatorM.
					BossMaitor.AnimationCompleted = AppendAageDelgatorM;
				}
			}
			else
			{
				BossMaitor.AnimationCompleted = AppendAageDelgatorM;
			}
			break;
		}
		// Checked every frame, so the called death routine repeats until the object is disabled or
		// recycled; the listed no-op cases and TiBurcio do nothing here.
		if (CurrentHp <= 0)
		{
			switch (Boss)
			{
			case TypesOfBosses.MothQueen:
				MothQueenDeath();
				break;
			case TypesOfBosses.GrayKid:
				GrayKidDeath();
				break;
			case TypesOfBosses.KnightPiece:
				KnightPieceDeath();
				break;
			case TypesOfBosses.GhostKnight:
				GhostKnightDeath();
				break;
			case TypesOfBosses.ZombieKnight:
			case TypesOfBosses.TheBoss:
			case TypesOfBosses.TheEndsMan:
			case TypesOfBosses.ElFuegoDragon:
			case TypesOfBosses.Abomination:
				break;
			}
		}
	}

	/// <summary>
	/// Stops physics and the fight script and disables all colliders, then starts the explosion
	/// chain once. No XP is granted on this path.
	/// </summary>
	private void GhostKnightDeath()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		// Constraints are cleared before the rotation is reset and then frozen again.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		base.transform.rotation = Quaternion.Euler(Vector3.zero);
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		GhostGregFightScript GhostGregScr = GetComponent<GhostGregFightScript>();
		GhostGregScr.StopAllCoroutines();
		GhostGregScr.enabled = false;
		foreach (Collider Coll in GetComponents<Collider>())
		{
			Coll.enabled = false;
		}
		// Values[1] is reset because DeathBoomers uses it as the boom counter.
		if (!StartedBoom)
		{
			Values[1].ParamValue = 0f;
			GetComponent<AudioSource>().Stop();
			// Pushes the body to a fixed z of -0.093 for the explosions.
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.093f);
			// Argument order maps Values to DeathBoomers' parameters: [2] count, [0] delay, [6]
			// rise, [3]-[5] spread.
			StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
			StartedBoom = true;
		}
		// Only after the chain finishes does the next completed clip call KnightPieceDelgator.
		if (Delgates)
		{
			BossMaitor.AnimationCompleted = KnightPieceDelgator;
		}
	}

	/// <summary>
	/// Picks the piece type by component, checked in the order torso, arm, leg, lance, head. The
	/// death clip is replayed through MakeAnimPlay each frame.
	/// </summary>
	private void KnightPieceDeath()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		base.transform.rotation = Quaternion.Euler(Vector3.zero);
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		if (GetComponent<GranGregTorso>())
		{
			GetComponent<GranGregTorso>().AllStopper();
			GetComponent<GranGregTorso>().enabled = false;
			foreach (Collider Coll in GetComponents<Collider>())
			{
				Coll.enabled = false;
			}
			if (!StartedBoom)
			{
				Values[1].ParamValue = 0f;
				GetComponent<AudioSource>().Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}
			Trackingtong.MakeAnimPlay(BossMaitor, GetComponent<GranGregTorso>().Anims[4].Text);
		}
		else if (GetComponent<GranGregArm>())
		{
			GetComponent<GranGregArm>().AllStopper();
			GetComponent<GranGregArm>().enabled = false;
			foreach (Collider Coll in GetComponents<Collider>())
			{
				Coll.enabled = false;
			}
			if (!StartedBoom)
			{
				Values[1].ParamValue = 0f;
				GetComponent<AudioSource>().Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}
			// Left and right arms and legs are told apart by " L " in the object name.
			if (base.gameObject.name.Contains(" L "))
			{
				Trackingtong.MakeAnimPlay(BossMaitor, GetComponent<GranGregArm>().Anims[12].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay(BossMaitor, GetComponent<GranGregArm>().Anims[13].Text);
			}
		}
		else if (GetComponent<GranGregLeg>())
		{
			GetComponent<GranGregLeg>().AllStopper();
			GetComponent<GranGregLeg>().enabled = false;
			foreach (Collider Coll in GetComponents<Collider>())
			{
				Coll.enabled = false;
			}
			if (!StartedBoom)
			{
				Values[1].ParamValue = 0f;
				GetComponent<AudioSource>().Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}
			if (base.gameObject.name.Contains(" L "))
			{
				Trackingtong.MakeAnimPlay(BossMaitor, GetComponent<GranGregLeg>().Anims[6].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay(BossMaitor, GetComponent<GranGregLeg>().Anims[7].Text);
			}
		}
		else if (GetComponent<GranGregLance>())
		{
			GetComponent<GranGregLance>().AllStopper();
			GetComponent<GranGregLance>().enabled = false;
			foreach (Collider Coll in GetComponents<Collider>())
			{
				Coll.enabled = false;
			}
			if (!StartedBoom)
			{
				Values[1].ParamValue = 0f;
				GetComponent<AudioSource>().Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}
			Trackingtong.MakeAnimPlay(BossMaitor, GetComponent<GranGregLance>().Anims[3].Text);
		}
		else if (GetComponent<GranGregHead>())
		{
			// The head only disables itself and its colliders and untags; it starts no booms, so
			// Delgates stays false and the recycle callback is not installed from here.
			GetComponent<GranGregHead>().enabled = false;
			foreach (Collider Coll in GetComponents<Collider>())
			{
				Coll.enabled = false;
			}
			base.gameObject.tag = "Untagged";
		}
		// Adds XpAmount to both level and total XP and marks it Retained, once.
		if (!YieldedXp)
		{
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			int levelEXP = PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP;
			int xpAmount = XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP = levelEXP + xpAmount;
			int totalEXP = PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP;
			xpAmount = XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP = totalEXP + xpAmount;
			YieldedXp = true;
		}
		if (Delgates)
		{
			BossMaitor.AnimationCompleted = KnightPieceDelgator;
		}
	}

	/// <summary>
	/// Each call is one step of a recursive chain. It rises by Upper times one frame's deltaTime,
	/// waits Timer, then either finishes or spawns one boom and starts the next step.
	/// </summary>
	private IEnumerator DeathBoomers(float Maxer, float Timer, float Upper, float DiffX, float DiffY, float DiffZ)
	{
		base.transform.Translate(Vector3.up * Upper * Time.deltaTime);
		yield return new WaitForSeconds(Timer);
		// Finishes once the counter reaches Maxer. Because the counter is incremented right after
		// the next step yields, Maxer 3 gives three booms and then "Death Boom2".
		if (!(Values[1].ParamValue < Maxer))
		{
			Delgates = true;
			BossMaitor.Play("Death Boom2");
			GetComponent<AudioSource>().PlayOneShot(BoomSound);
			yield break;
		}
		// Spawns at a random offset within ±DiffX and ±DiffY, and from 1e-6 to DiffZ toward the
		// camera on z.
		ObjectPool.Spawn(Booms, new Vector3(base.transform.position.x + Random.Range(0f - DiffX, DiffX), base.transform.position.y + Random.Range(0f - DiffY, DiffY), base.transform.position.z - Random.Range(1E-06f, DiffZ)));
		// The next step reads Values again, so edits to them take effect on the following boom.
		StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
		Values[1].ParamValue += 1f;
	}

	/// <summary>
	/// Runs after any completed clip once installed. It sets the grand knight manager, found
	/// directly or through the baron manager, to all-idle and moving, then returns this component
	/// to the pool.
	/// </summary>
	private void KnightPieceDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if (GameObject.Find("Super Gregory Manager"))
		{
			GrandGregFightScript GrandGregScr = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
			GrandGregScr.CurrIdle = GrandGregFightScript.IdleStates.Moving;
			GrandGregScr.CurrState = GrandGregFightScript.ManagerStates.AllIdle;
		}
		else if (GameObject.Find("Baron Fight Manager"))
		{
			GrandGregFightScript GrandGregScr = GameObject.Find("Baron Fight Manager").GetComponent<VonGregFightManager>().GrandGreg.GetComponent<GrandGregFightScript>();
			GrandGregScr.CurrIdle = GrandGregFightScript.IdleStates.Moving;
			GrandGregScr.CurrState = GrandGregFightScript.ManagerStates.AllIdle;
		}
		ObjectPool.Recycle(this);
	}

	/// <summary>
	/// Marks the fight defeated only while the player is fighting and selecting; being called every
	/// frame, it takes effect as soon as that holds.
	/// </summary>
	private void MothQueenDeath()
	{
		if (PlayerS.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting && PlayerS.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().CurrentState = MoothQueenFightManager.MothQueenFightState.Defeated;
		}
		if (!YieldedXp)
		{
			GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().TiredBallon.SetActive(value: false);
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			int levelEXP = PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP;
			int xpAmount = XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP = levelEXP + xpAmount;
			int totalEXP = PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP;
			xpAmount = XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP = totalEXP + xpAmount;
			YieldedXp = true;
		}
	}

	/// <summary>
	/// Stops motion and freezes only z rotation.
	/// </summary>
	private void GrayKidDeath()
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
		// The whole takedown runs once: XP is granted, the player is set to interacting, the fight
		// script and colliders are disabled, and the first clip plays with its flip chosen from
		// the boss and player x positions.
		if (!YieldedXp)
		{
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			int levelEXP = PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP;
			int xpAmount = XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP = levelEXP + xpAmount;
			int totalEXP = PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP;
			xpAmount = XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP = totalEXP + xpAmount;
			YieldedXp = true;
			PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			GrayKidFightScript GrayKidScr = GetComponent<GrayKidFightScript>();
			GrayKidScr.StopEverything();
			GrayKidScr.enabled = false;
			GrayKidScr.NonCaps.enabled = false;
			GrayKidScr.CapsColl.enabled = false;
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<tk2dSprite>().FlipX = (Trackingtong.SpriteHorizontalFlip(base.transform.position.x, PlayerS.transform.position.x, false) ? true : false);
			GetComponent<tk2dSpriteAnimator>().Play(GrayKidScr.Anims[0].Text);
			PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		}
	}

	/// <summary>
	/// Installed as the completion callback so that after a hurt clip the appendage returns to
	/// idle.
	/// </summary>
	private void AppendAageDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Idle");
	}
}
