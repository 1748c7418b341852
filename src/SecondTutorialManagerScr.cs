/*
 * Runs a one-time scripted tutorial inside the battle against TutorialEnemy. It works as a state
 * machine that Update steps once per frame. After it finds the player and the enemy enters combat,
 * it alternates dialogs with waits for the player to use talk, a potion and a bribe. Most states
 * move on when the shared DialogScript disables itself, when the limiters manager or the bribe GUI
 * reaches StandBy, or when a tk2d animation-completed callback fires. The PlayerPrefs key named by
 * EnablingPref must be 1 at Start. Both finishing and skipping set it to 0 and deactivate this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class SecondTutorialManagerScr : MonoBehaviour {


	/// <summary>
	/// Unity stores CurrState by its number, so these values must stay fixed even though they do
	/// not follow play order (AfterEnemyDialog is 17 and the bribe states are 18 to 22); the actual
	/// order comes from the transitions in the state methods.
	/// </summary>
	public enum Staters { FindingPlayer = 0, AwaitingCombat = 1, AwaitingInCombat = 2, IntroductionDialog = 3,
		TalkAppearing = 4, TalkInputting = 5, EnemyDialog = 6, AfterEnemyDialog = 17, PotionAppearing = 7, ProvocationDialog = 8,
		AminowanaHinting1 = 9, AminowanaAttacking = 10, PlayerHurting = 11, PotionDialog = 12, PotionInputting = 13, Healing = 14,
		FinalDialog = 15, DialogoDeMierda = 16, BribeIntroDialog = 18, BribeAppearing = 19, BribeDialog = 20, BribeInputting = 21,
		Bribbing = 22
	}

    /// <summary>
    /// The states read entries 0 to 7 of this list, so it needs at least eight entries.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Only entries 2 to 5 are used, as the hurt-pause timer: 2 is the start time, 5 is the length,
    /// 3 is the end time and 4 is the current time.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public string EnablingPref;
	GameObject PlayerS;
	Explore_Movement Explorer;
	tk2dSpriteAnimator PlayerMinator;
	public GameObject TutorialEnemy;
	EnemyHealthPointsScript EnemScr;
	tk2dSpriteAnimator EnemMinator;
	public GameObject AnchorObjt;
	Character_Follow CameraMan;
	public GameObject DialogObjt;
	DialogScript Dialogger;
	public GameObject PointAtBribeObjt;
	public CombatLimitersManagerScr LimitersManager;
	/// <summary>
	/// Entry 0 offsets the arrow at the talk button and entry 1 offsets it at the potion button.
	/// </summary>
	public Vector2[] ArrowPosOffsets;



	public Staters CurrState;

	// Use this for initialization
	void Start () {

		// PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial only runs when the key
		// has been set to 1.
		if (PlayerPrefs.GetInt(EnablingPref) == 1) {

			UnUsedBootM ();

		} else {

			UsedBootM ();
		}

	}

	/// <summary>
	/// This is the enemy-to-player distance, in world units, used by DialogDisablerCheckM to mute
	/// and restore player dialog.
	/// </summary>
	float DisterFromEnem = 0.9f;
	/// <summary>
	/// Limiter makes the attack's damage apply once per attack; only the potion and bribe input
	/// states reset it.
	/// </summary>
	private bool Limiter = false;
	// Update is called once per frame
	void Update () {

		UberM ();

	}

	/// <summary>
	/// SkipTutM runs after the state step on every frame, so a completed skip overrides whatever
	/// the current state just did.
	/// </summary>
	void UberM()
	{
		switch (CurrState) {

		case Staters.FindingPlayer:

			FindingPlayerM ();
			break;

		case Staters.AwaitingCombat:

			AwaitingCombatM ();
			break;

		case Staters.AwaitingInCombat:

			AwaitingInCombatM ();
			break;

		case Staters.IntroductionDialog:

			FirstTalkingM ();

			break;

		case Staters.TalkAppearing:

			TalkAppearingM ();
			break;

		case Staters.DialogoDeMierda:

			MierdaTalkingM ();
			break;

		case Staters.TalkInputting:

			TalkInputtingM ();

			break;

		case Staters.EnemyDialog:


			EnemyTalkingM ();

			break;

		case Staters.AfterEnemyDialog:


			AfterEnemTalkM ();

			break;

		case Staters.PotionAppearing:

		


			PotionAppearingM ();

			break;

		case Staters.ProvocationDialog:

			ProvocationTalkingM ();
			break;

		case Staters.AminowanaHinting1:

			AttackHintingM ();
			break;

		case Staters.AminowanaAttacking:

			AminoAttacking ();
			break;

		case Staters.PlayerHurting:

			PlayerHurtingM ();
			break;

		case Staters.PotionDialog:

			PotionTalkingM ();
			break;

		case Staters.PotionInputting:

			PotionPressM ();
			break;

		case Staters.Healing:

			HealingM ();
			break;

		case Staters.BribeIntroDialog:

			BribeIntroTalkingM ();
			break;

		case Staters.BribeAppearing:

			BribeAppearingM ();

			break;

		case Staters.BribeDialog:

			BribeTalkingM ();
			break;

		case Staters.BribeInputting:

			BribeInputtingM ();

			break;

		case Staters.Bribbing:

			BribbingM ();
			break;

		case Staters.FinalDialog:

			FinalTalkingM ();
			break;




		}

		SkipTutM ();
	}
	bool MutedPlayer = false;
	/// <summary>
	/// MutedPlayer records that a mute is in effect, so the restore call happens only once, on the
	/// first frame the player is farther than DisterFromEnem.
	/// </summary>
	void DialogDisablerCheckM()
	{
		if (!MutedPlayer) {
			if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM (EnemScr.gameObject.transform.position, DisterFromEnem)) {
				MutedPlayer = true;
			}
		} else {

			if (Vector3.Distance(EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem) {
				Trackingtong.RestorePlayerDialogAndLizaM ();
				MutedPlayer = false;
			}
		
		}
	}


	private float SkipTime = 3f;

	float SkipTimeHolder;
	bool PressedSkip = false;
	/// <summary>
	/// The state tests come before any Explorer access, and Explorer is only non-null after
	/// FindingPlayer, so short-circuiting avoids a null reference. The first frame of holding the
	/// input sets a deadline SkipTime ahead, and releasing clears it. For example, holding from
	/// t=10 skips on the first frame after t=13.
	/// </summary>
	private void SkipTutM()
	{

		if (CurrState != Staters.AwaitingCombat &&
			CurrState != Staters.AwaitingCombat &&
			CurrState != Staters.FindingPlayer &&
			Explorer.Over_State == Explore_Movement.Player_States.Fighting &&
			EnemScr.InCombat) {



			switch (Explorer.CurrentInput) {

			case Explore_Movement.InputType.MouseAndKey:


				// isPressed is true on every frame the key is held, which is what makes holding
				// count; a key-down check would only fire once.
				if (Keyboard.current.escapeKey.isPressed || Keyboard.current.enterKey.isPressed) {
					if (!PressedSkip) {


						SkipTimeHolder = Time.time + SkipTime;

						PressedSkip = true;
					}

				} else {

					if (PressedSkip) {
						PressedSkip = false;
					}
				
				}


				break;

			case Explore_Movement.InputType.PcController:

				if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7")) {
					if (!PressedSkip) {


						SkipTimeHolder = Time.time + SkipTime;

						PressedSkip = true;
					}

				} else {

					if (PressedSkip) {

						PressedSkip = false;
					}

				}


				break;



			}

			if (PressedSkip) {

				if (Time.time > SkipTimeHolder) {
					SkipItM ();
				}

			}
		}
	}
	/// <summary>
	/// Unlocks bribe, potion and talk for good and shows their buttons, then applies the same
	/// ending as FinalTalkingM except for MakeAminoPrepM. Deactivating the object stops Update, so
	/// no later state runs.
	/// </summary>
	private void SkipItM()
	{
		PlayerPrefs.SetInt ("CanUseBribe", 1);
		PlayerS.GetComponent<BribeGuiManagerScr> ().CurrState = BribeGuiManagerScr.Staters.StandByFadeIn;
		LimitersManager.ActivateOne (LimitersManager.PotionAbler,0);
		LimitersManager.ActivateOne (LimitersManager.TalkAbler,1);

		Explorer.CanTalkUse = true;
		Explorer.CanPotionUse = true;
		Explorer.CanBribeUse = true;

		PlayerPrefs.SetInt (EnablingPref, 0);
		Dialogger.MakeDialogLeaveEnd ();

		Trackingtong.TutArrowStopperAtM ();
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
		Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
		Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
		gameObject.SetActive (false);
	}



	/// <summary>
	/// Runs once the last dialog closes. It clears the enabling pref so the tutorial will not run
	/// again, hands the camera back to the player, and returns both fighters to normal combat.
	/// </summary>
	private void FinalTalkingM()
	{
		if (!Dialogger.enabled) {

			PlayerPrefs.SetInt (EnablingPref, 0);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
			EnemScr.MakeAminoPrepM();
			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

			gameObject.SetActive (false);

		}
	}

	/// <summary>
	/// Waits until the enemy records any bribe amount, then starts Dialogs[4]. The handler is
	/// assigned every frame with =, which replaces any other AnimationCompleted handler on the
	/// player animator.
	/// </summary>
	private void BribbingM()
	{
		if (TutorialEnemy.GetComponent<EnemyBribeScr> ().BribeSoFar > 0f) {

			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.FinalDialog;

		}



		PlayerMinator.AnimationCompleted = BribbingDelgator;
	}

	/// <summary>
	/// When the player's bribe animation ends, this keeps the player under manual control and
	/// returns both fighters to their Anims[1] animation.
	/// </summary>
	private void BribbingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper)
	{
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);


		PlayerMinator.Play (Explorer.Anims [1].Text);
		EnemMinator.Play (EnemScr.Anims [1].Text);

	}
	/// <summary>
	/// Both input types check the same button-down, so the bribe action starts on the frame the
	/// button is first pressed.
	/// </summary>
	private void BribeInputtingM()
	{
		Limiter = false;

		bool FinalPress = false;
		switch (Explorer.CurrentInput) {

		case Explore_Movement.InputType.MouseAndKey:


			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6")) {

				FinalPress = true;


			}
			break;
		case Explore_Movement.InputType.PcController:

			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6")) {

				FinalPress = true;


			}

			break;



		}



		if (FinalPress ) {

			Trackingtong.TutArrowStopperAtM ();
			Explorer.PublicCombatBribeInputPressM ();

			CurrState = Staters.Bribbing;

		}



	}
	private void BribeTalkingM()
	{

		if (!Dialogger.enabled) {

			

			CurrState = Staters.BribeInputting;

		}
	}
	/// <summary>
	/// BribeIntroTalkingM started the bribe GUI fading in, and this state waits for it to settle at
	/// StandBy. Only then is the arrow placed on PointAtBribeObjt, so the arrow meets a visible
	/// button.
	/// </summary>
	private void BribeAppearingM()
	{
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);





		if (PlayerS.GetComponent<BribeGuiManagerScr> ().CurrState == BribeGuiManagerScr.Staters.StandBy) {

            Trackingtong.TutArrowPointAtM(PointAtBribeObjt, BribePointOffset);
			Dialogger.Dialogs = Dialogs[7].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.BribeDialog;

		}



	}

	public Vector2 BribePointOffset = Vector2.zero;

	/// <summary>
	/// Once the intro dialog closes, this sets the CanUseBribe pref, starts the bribe GUI fade-in,
	/// and calls CombatUseRefreshM so the player's combat options include the bribe.
	/// </summary>
	private void BribeIntroTalkingM()
	{
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);



		if (!Dialogger.enabled) {

			PlayerPrefs.SetInt ("CanUseBribe", 1);
			PlayerS.GetComponent<BribeGuiManagerScr> ().CurrState = BribeGuiManagerScr.Staters.StandByFadeIn;

			Explorer.CombatUseRefreshM ();
			CurrState = Staters.BribeAppearing;

		}


	}

	/// <summary>
	/// Waits for the player's potion animation, started by CombatPotionMethod2, to finish.
	/// </summary>
	private void HealingM()
	{
		PlayerMinator.AnimationCompleted = HealingDelgator;
	}
	/// <summary>
	/// Moves the dialog box to the player and starts Dialogs[6], the bribe introduction.
	/// </summary>
	private void HealingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper)
	{
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
		


		PlayerMinator.Play (Explorer.Anims [1].Text);
		EnemMinator.Play (EnemScr.Anims [1].Text);


		DialogObjt.transform.position = PlayerS.transform.position;
		Dialogger.Dialogs = Dialogs[6].Dialogs;
		Dialogger.enabled = true;
		CurrState = Staters.BribeIntroDialog;
	}
	/// <summary>
	/// The same button index is checked for both input types. On press, the arrow is removed and
	/// the potion action starts, and healing waits for its animation.
	/// </summary>
	private void PotionPressM()
	{
		Limiter = false;

		bool FinalPress = false;
		switch (Explorer.CurrentInput) {

		case Explore_Movement.InputType.MouseAndKey:


			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(22)) {

				FinalPress = true;


			}
			break;
		case Explore_Movement.InputType.PcController:

			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(22)) {

				FinalPress = true;


			}

			break;



		}



		if (FinalPress ) {

			Trackingtong.TutArrowStopperAtM ();
			Explorer.CombatPotionMethod2 ();

			CurrState = Staters.Healing;

		}



	}
	private void PotionTalkingM()
	{

		if (!Dialogger.enabled) {


			CurrState = Staters.PotionInputting;

		}
	}

	/// <summary>
	/// This is a timed pause after the hit. Worked example: if the attack ends at t=20 and
	/// Values[5] is 1.5, AttackingDelgator sets Values[3] to 21.5, and the potion dialog starts on
	/// the first frame after 21.5.
	/// </summary>
	private void PlayerHurtingM()
	{
		Values [4].ParamValue = Time.time;
		if (Values [4].ParamValue > Values [3].ParamValue) {

			PlayerMinator.Play (Explorer.Anims [1].Text);
			EnemMinator.Play (EnemScr.Anims [1].Text);

			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.PotionDialog;

		}
	}

	/// <summary>
	/// Damage lands on the first frame whose index reaches AnimDamageFrame. Later frames are
	/// blocked by Limiter, so one attack hits once. For example, 10 health and 3 damage leave 7.
	/// </summary>
	private void AminoAttacking()
	{
		if (EnemMinator.CurrentFrame >= EnemScr.Attacks [0].AnimDamageFrame) {

			if (!Limiter) {

                PlayerHeatlhScript PlayerHolder = PlayerS.GetComponent<PlayerHeatlhScript>();

                int TakenHealth = EnemScr.Attacks[0].Damage;
                if (PlayerHolder.CurrentHealth > TakenHealth)
                {
                    PlayerHolder.CurrentHealth -= TakenHealth;


                }
                else if (PlayerHolder.CurrentHealth <= TakenHealth)
                {
                    PlayerHolder.CurrentHealth = 0;


                }
            
                
                Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].AttackSound);

                PlayerMinator.Play(Explorer.Anims[39].Text);
                Explorer.PlayRandomDamageSound();

				Limiter = true;

			}




		}

		// When the attack animation completes, AttackingDelgator takes over; the handler is set
		// every frame, like the other animation callbacks.
		EnemMinator.AnimationCompleted = AttackingDelgator;
	}

	/// <summary>
	/// Stamps the current time as the start and adds the length in Values[5] to get the end time
	/// that PlayerHurtingM waits for.
	/// </summary>
	private void AttackingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper)
	{
		EnemMinator.Play (EnemScr.Anims [1].Text);
		

		Values [4].ParamValue = Time.time;
		Values[2].ParamValue = Values[4].ParamValue;
		Values [3].ParamValue = Values [2].ParamValue + Values [5].ParamValue;

		CurrState = Staters.PlayerHurting;
	}
	/// <summary>
	/// Waits for the pre-attack animation started in ProvocationTalkingM to finish before the
	/// attack itself plays.
	/// </summary>
	private void AttackHintingM()
	{
		EnemMinator.AnimationCompleted = AttackHintingDelgator;
	}

	private void AttackHintingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper)
	{
		EnemMinator.Play (EnemScr.Attacks[0].AttackAnimLeft);

		CurrState = Staters.AminowanaAttacking;
	}
	/// <summary>
	/// Once the provocation dialog closes, the enemy telegraphs its attack with the pre-attack
	/// animation and hint sound at 0.9 volume.
	/// </summary>
	private void ProvocationTalkingM()
	{
		if (!Dialogger.enabled) {
            
			EnemMinator.Play (EnemScr.Attacks [0].PreAttackAnimLeft);
			Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks [0].HintSound,0.9f);

            CurrState = Staters.AminowanaHinting1;
		}


	}
	/// <summary>
	/// AfterEnemTalkM activated the potion button, and this state waits for the limiters manager to
	/// reach StandBy before pointing the arrow at it with ArrowPosOffsets[1].
	/// </summary>
	private void PotionAppearingM()
	{


		if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle) {

            Trackingtong.TutArrowPointAtM(LimitersManager.PotionAbler.TargetObjt, ArrowPosOffsets[1]);
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ProvocationDialog;

		}


	}
	/// <summary>
	/// Adds inventory entry 0 to the player and activates the potion button, so the upcoming potion
	/// step has something to use.
	/// </summary>
	private void AfterEnemTalkM()
	{
		if (!Dialogger.enabled) {

			PlayerS.GetComponent<PlayerInventory> ().InventoryAdderNoLetterMethod (0);
			EnemMinator.Play (EnemScr.Anims [1].Text);

			LimitersManager.ActivateOne (LimitersManager.PotionAbler);


			CurrState = Staters.PotionAppearing;


		}



	}
	/// <summary>
	/// Runs once the enemy's own dialog closes, then starts Dialogs[5] from the player's position.
	/// </summary>
	private void EnemyTalkingM()
	{
		if (!Dialogger.enabled) {
			KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);

			PlayerMinator.Play (Explorer.Anims [1].Text);

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[5].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.AfterEnemyDialog;

		}
	}

	/// <summary>
	/// Talking is triggered when the secondary input's x passes 0.5. The shown check is the same
	/// for both input types. The dialog played is the one stored on TutorialEnemy's own
	/// DialogScript.
	/// </summary>
	private void TalkInputtingM()
	{

		bool FinalPress = false;
		switch (Explorer.CurrentInput) {

		case Explore_Movement.InputType.MouseAndKey:


			if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > 0.5f) {

				FinalPress = true;


			}
			break;
		case Explore_Movement.InputType.PcController:

			if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > 0.5f) {

				FinalPress = true;


			}

			break;



		}



		if (FinalPress ) {

			Trackingtong.TutArrowStopperAtM ();
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [43].Clip);

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = TutorialEnemy.GetComponent<DialogScript> ().Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.EnemyDialog;

		}

	}
	/// <summary>
	/// Runs after Dialogs[1] closes and then waits for the talk input.
	/// </summary>
	private void MierdaTalkingM()
	{
		if (!Dialogger.enabled) {
			KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);

			PlayerMinator.Play (Explorer.Anims [1].Text);

			CurrState = Staters.TalkInputting;

		}
	}
	/// <summary>
	/// Waits for the talk button activated in FirstTalkingM to settle before pointing the arrow at
	/// it and explaining it with Dialogs[1].
	/// </summary>
	private void TalkAppearingM()
	{
		if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle) {

            Trackingtong.TutArrowPointAtM(LimitersManager.TalkAbler.TargetObjt, ArrowPosOffsets[0]);

            
            KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);

			PlayerMinator.Play (Explorer.Anims [1].Text);

            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.DialogoDeMierda;

		}

	}
	/// <summary>
	/// Keeps both fighters under manual control every frame so neither acts during the
	/// introduction. It activates the talk button only after the dialog closes.
	/// </summary>
	private void FirstTalkingM()
	{
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);



		if (!Dialogger.enabled) {
			LimitersManager.ActivateOne (LimitersManager.TalkAbler);

			CurrState = Staters.TalkAppearing;
		}
	}

    /// <summary>
    /// Keeps the camera centred between the fighters and keeps the enemy idle. It waits until the
    /// player reaches the Selecting fight state, then restores player dialog, calls CastHitM toward
    /// the right and opens the introduction.
    /// </summary>
    private void AwaitingInCombatM()
	{


		KeepAnchorAtMidM ();
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		EnemMinator.Play (EnemScr.Anims [1].Text);
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting) {
			Trackingtong.RestorePlayerDialogAndLizaM ();
			Explorer.CastHitM (Vector3.right);

			KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);

			PlayerMinator.Play (Explorer.Anims [1].Text);

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.IntroductionDialog;
		}
	}

	/// <summary>
	/// Before combat, DialogDisablerCheckM mutes or restores player dialog by distance. Combat
	/// begins when the enemy reports InCombat.
	/// </summary>
	private void AwaitingCombatM()
	{
        DialogDisablerCheckM();

		if (EnemScr.InCombat) {

			

			CurrState = Staters.AwaitingInCombat;
		}
	}

	/// <summary>
	/// This takes at least three frames: one to find the player object, one to cache its
	/// components, and one to move on. The state stays here while PlayerFindingMethod2 leaves
	/// PlayerS null.
	/// </summary>
	private void FindingPlayerM()
	{
		if (Explorer == null) {
			if (PlayerS == null) {

				Trackingtong.PlayerFindingMethod2 (ref PlayerS);

			} else {

				PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator> ();
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}
		} else {
			CurrState = Staters.AwaitingCombat;
		}
	}

	/// <summary>
	/// The anchor is the midpoint of the two fighters; for example, a player at (0,0) and an enemy
	/// at (4,2) give (2,1). The camera target is only set when the camera is not already following
	/// another object.
	/// </summary>
	private void KeepAnchorAtMidM()
	{

		AnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);

		if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther) {
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}

	}

	/// <summary>
	/// Writes only on a change, so the enemy's state setter is not hit every frame.
	/// </summary>
	private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
	{
		if (EnemScr.CurrCombatState != ToKeep) {
			EnemScr.CurrCombatState = ToKeep;
		}

	}
	private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
	{
		if (Explorer.CurrBattleState != ToKeep) {
			Explorer.CurrBattleState = ToKeep;

		}

	}

	/// <summary>
	/// Caches enemy, dialog and camera references. The camera needs an object tagged MainCamera
	/// with a Character_Follow component. Player references are filled later by FindingPlayerM.
	/// </summary>
	private void UnUsedBootM()
	{

		EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript> ();


		EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator> ();



		Dialogger = DialogObjt.GetComponent<DialogScript> ();
		CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow> ();
		CurrState = Staters.FindingPlayer;


        


	}

	private void UsedBootM()
	{


		gameObject.SetActive (false);
	}

}
