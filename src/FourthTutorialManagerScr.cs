/*
 * Runs a one-time combat tutorial that teaches blocking and then parrying against a scripted
 * enemy, as a state machine that Update advances with one handler per frame. Start reads a
 * PlayerPrefs flag and either deactivates the object or caches the enemy, dialog and camera, and
 * the player is located later, in FindingPlayer. Dialog steps give Dialogger a new set of lines,
 * enable it and wait for it to be disabled, while attack steps move on through the enemy
 * animator's AnimationCompleted callback. SkipTutM runs after every handler and can end the
 * tutorial early, and both endings set the flag to 0 and deactivate the object.
 */
using UnityEngine;
using System.Collections.Generic;


using UnityEngine.InputSystem; // required to use new input system for keyboards


public class FourthTutorialManagerScr : MonoBehaviour {
	public enum Staters {FindingPlayer, AwaitingCombat, AwaitingInCombat, IntroductionDialog, ShieldAppearing,BlockTalking,BlockInputting,BlockHinting, BlockAttacking, ParryTalking, ParryHinting, ParryInputting, ParryAttacking, StunnedEnemy, FinalDialog};
	public Staters CurrState;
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

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	/// <summary>
	/// Used by index: 0 time scale saved before slow motion, 1 slow-motion time scale, 2 stun start
	/// time, 3 stun end time, 4 current time, 5 stun duration.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public CombatLimitersManagerScr LimitersManager;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	float DisterFromEnem = 0.9f;
	/// <summary>
	/// Makes the block damage and the parry counter apply only once per attack, and it is cleared
	/// when the input for each attack is given.
	/// </summary>
	bool Limiter;
	bool MutedPlayer;
	float SkipTime = 3.0f;
	float SkipTimeHolder;
	bool PressedSkip;

	public Vector2 ArrowPosOffset;
	bool SOundedBlink;

	void Start () {
		SOundedBlink = false;
		// GetInt returns 0 for a missing key, so the tutorial runs only when the flag is exactly
		// 1, and both endings write 0 so it stays off afterwards.
		if (PlayerPrefs.GetInt (EnablingPref) != 1) {



			UsedBootM ();
		} else {
			UnUsedBootM ();
		}
	
	}

	void Update () {

		UberM ();
	
	}

	void UberM(){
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
			case Staters.ShieldAppearing:
				ShieldAppearingM ();
				break;
			case Staters.BlockTalking:
				BlockTalkingM ();
				break;
			case Staters.BlockInputting:
				BlockInputtingM ();
				break;
			case Staters.BlockHinting:
				BlockHintingM ();
				break;
			case Staters.BlockAttacking:
				BlockAttackingM ();
				break;
			case Staters.ParryTalking:
				ParryTalkingM ();
				break;
			case Staters.ParryHinting:
				ParryHintingM ();
				break;
			case Staters.ParryInputting:
				ParryInputtingM ();
				break;
			case Staters.ParryAttacking:
				ParryAttackingM ();
				break;
			case Staters.StunnedEnemy:
				StunnedEnemyM ();
				break;
			case Staters.FinalDialog:
				FinalTalkingM ();
				break;
		}
		SkipTutM ();


	}



	/// <summary>
	/// Mutes the player's dialog once the player is within DisterFromEnem of the enemy and restores
	/// it once they move farther away. MutedPlayer stops either call from repeating every frame.
	/// </summary>
	void DialogDisablerCheckM(){
		if (MutedPlayer == false) {
			if (Trackingtong.KillPlayerDialogAndLizaIfNearbyM (EnemScr.gameObject.transform.position, DisterFromEnem)) {
				MutedPlayer = true;
			}







		} else {
			if (Vector3.Distance (EnemScr.gameObject.transform.position, PlayerS.transform.position) > DisterFromEnem) {
				Trackingtong.RestorePlayerDialogAndLizaM ();
				MutedPlayer = false;
			}
		}

	
	}

	void SkipTutM(){
		// Leaves out FindingPlayer, where Explorer may still be null, and AwaitingCombat. A skip
		// also needs the player to be fighting and the enemy to be in combat.
		if (CurrState != Staters.AwaitingCombat && CurrState != Staters.AwaitingCombat && CurrState != Staters.FindingPlayer) {
			if (Explorer.Over_State == Explore_Movement.Player_States.Fighting && EnemScr.InCombat == true) {
				switch (Explorer.CurrentInput) {
				case Explore_Movement.InputType.MouseAndKey:
					if (Keyboard.current.escapeKey.isPressed || Keyboard.current.enterKey.isPressed) {
						if (PressedSkip == false) {
							// The deadline is set only on the first held frame, and releasing
							// clears PressedSkip, so the next press restarts the full three
							// seconds. Unscaled time keeps counting while ParryInputtingM holds
							// timeScale at 0.
							SkipTimeHolder = Time.unscaledTime+ SkipTime;
							PressedSkip = true;
						}
					} else {
						if (PressedSkip == true) {
							PressedSkip = false;
						}

					}


					break;
				case Explore_Movement.InputType.PcController:
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM ("joystick button 7")) {
						if (PressedSkip == false) {
							SkipTimeHolder = Time.unscaledTime + SkipTime;
							PressedSkip = true;
						}
					} else {
						if (PressedSkip == true) {
							PressedSkip = false;
						}

					}

					break;
				}

				if (PressedSkip == true && Time.unscaledTime > SkipTimeHolder) {
					SkipItM ();
				}



			}
		}


	}


	/// <summary>
	/// Ends the tutorial with the same end setup as FinalTalkingM. It also activates the shield
	/// limiter and sets CanShieldUse, since a skip can come before FirstTalkingM activates the
	/// limiter.
	/// </summary>
	void SkipItM(){
		// In ParryInputting the time scale is still slowed or frozen, so the value saved in
		// Values[0] is put back.
		if (CurrState == Staters.ParryInputting) {
			Time.timeScale = Values [0].ParamValue;
		}
		LimitersManager.ActivateOne (LimitersManager.ShieldAbler);


		Explorer.CanShieldUse = true;

		PlayerPrefs.SetInt (EnablingPref, 0);

		Dialogger.MakeDialogLeaveEnd ();
		Trackingtong.TutArrowStopperAtM ();
		ShieldAddCheckM ();

		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
		Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
		Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
		gameObject.SetActive (false);



		

	}

	void FinalTalkingM(){
		if (Dialogger.enabled == false) {

			PlayerPrefs.SetInt (EnablingPref, 0);

			ShieldAddCheckM ();



			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
			EnemScr.MakeAminoPrepM ();
			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
			gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// Keeps the shield raised until Time.time passes the stun end set in ParryAttackingM, e.g. a
	/// parry at 10.0 with Values[5] of 2 ends after 12.0. The enemy then idles and the last dialog
	/// starts.
	/// </summary>
	void StunnedEnemyM(){
		Values [4].ParamValue = Time.time;

		if (Values [4].ParamValue > Values [3].ParamValue) {

			Explorer.ShieldReleaseM ();
			EnemMinator.Play (EnemScr.Anims[1].Text);
			Dialogger.Dialogs = Dialogs [3].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.FinalDialog;

		} else {
			Explorer.ShieldHoldingM ();
		}


	}

	/// <summary>
	/// Once the player's animation reaches frame 2, applies the counter once. The enemy gets half
	/// the attack's miss stamina regen and plays animation 11, and the stun deadline is stamped.
	/// </summary>
	void ParryAttackingM(){
		Explorer.ShieldHoldingM ();
		if (PlayerMinator.CurrentFrame >= 2 && Limiter == false){

			Explorer.PlayerShield.GetComponent<PlayerShieldScr> ().MakeCounterEffects ();

			EnemScr.PublicAttackMissPlayerStaminaRegenM (EnemScr.Attacks [0].StaminaRegenOnMiss / 2.0f);
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [11].Clip);
			EnemMinator.Play (EnemScr.Anims [11].Text);

			Values [2].ParamValue = Time.time;
			Values [3].ParamValue = Values [2].ParamValue + Values [5].ParamValue ;
			CurrState = Staters.StunnedEnemy;

			Limiter = true;




		}

	}

	/// <summary>
	/// Freezes time one frame before the attack's damage frame, e.g. damage frame 8 freezes at
	/// frame 7, and keeps it frozen until the shield input comes. The input restores the scale
	/// saved in Values[0].
	/// </summary>
	void ParryInputtingM(){
		bool ShouldHaveShiedl = false;
		if ((EnemMinator.CurrentFrame >= EnemScr.Attacks [0].AnimDamageFrame-1) && Time.timeScale != 0 ) {
			Time.timeScale = 0;
		}
		switch (Explorer.CurrentInput) {
		case Explore_Movement.InputType.MouseAndKey:
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("RT axis")) {
				ShouldHaveShiedl = true;
			}
			break;
		case Explore_Movement.InputType.PcController:
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM ("RT axis")) {
				ShouldHaveShiedl = true;
			}
			break;
		

		}

		if (ShouldHaveShiedl) {
			Trackingtong.TutArrowStopperAtM ();
			Explorer.ShieldInvokingM ();
			Limiter = false;



		
			Explorer.ShieldInvokingM ();
			Time.timeScale = Values [0].ParamValue;
			CurrState = Staters.ParryAttacking;
		}

		
	}

	void ParryHintingM(){
		if (SOundedBlink == false && EnemMinator.CurrentFrame >= 12) {
			Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks[0].HintSound);
			SOundedBlink = true;
		}

		// Assignment replaces any earlier handler, so only this state's delegate runs when the
		// wind-up finishes, and repeating it every frame has no extra effect.
		EnemMinator.AnimationCompleted = ParryHintingDelgator;
	}

	/// <summary>
	/// Unhooks itself and stops if this component is no longer active and enabled, for example
	/// after SkipItM deactivated it, so the time scale is left alone. Otherwise it starts the
	/// attack, saves the current scale in Values[0] and switches to the slow-motion scale in
	/// Values[1].
	/// </summary>
	void ParryHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper ){
		EnemMinator.AnimationCompleted = null;
		if (!isActiveAndEnabled) {
			return;
		}
	
		EnemMinator.Play (EnemScr.Attacks [0].AttackAnimLeft); 
		Values [0].ParamValue = Time.timeScale;
		Time.timeScale = Values [1].ParamValue;
		CurrState = Staters.ParryInputting;
	
	}
	void ParryTalkingM(){

		if (Dialogger.enabled == false) {

			ShieldAddCheckM ();

			EnemMinator.Play (EnemScr.Attacks [0].PreAttackAnimLeft); 
			SOundedBlink = false;
			CurrState = Staters.ParryHinting;
		}




	}





	void BlockAttackingM(){

		// This compares the enemy's frame to the enemy attack's damage frame. Limiter makes the
		// shield take the damage and play the sound only once per attack.
		if (EnemMinator.CurrentFrame >= EnemScr.Attacks [0].AnimDamageFrame && Limiter == false) {
			Explorer.PlayerShield.GetComponent<PlayerShieldScr> ().ShieldDuability -= EnemScr.Attacks [0].Damage;
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [8].Clip);
			Limiter = true;



		}

	
		EnemMinator.AnimationCompleted = BlockAttackingDelgator;



	}

	void BlockAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper ){
		EnemMinator.Play (EnemScr.Anims [1].Text);



		Dialogger.Dialogs = Dialogs [2].Dialogs;
		Dialogger.enabled = true;
		Explorer.ShieldReleaseM ();
		CurrState = Staters.ParryTalking;
	}

	void BlockHintingM(){


		if (SOundedBlink == false && EnemMinator.CurrentFrame >= 12) {
			Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks[0].HintSound);
			SOundedBlink = true;
		}
		Explorer.ShieldHoldingM ();
		EnemMinator.AnimationCompleted = BlockHintingDelgator;
	}

	void BlockHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){

		EnemMinator.Play (EnemScr.Attacks [0].AttackAnimLeft);
		CurrState = Staters.BlockAttacking;
	}




	/// <summary>
	/// Either input type on RT axis raises the shield, starts the enemy's wind-up and clears
	/// Limiter so the coming hit counts.
	/// </summary>
	void BlockInputtingM(){
		bool Cure = false;



		switch (Explorer.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey:
				if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("RT axis")){

					Cure = true;

				}

				break;
		case Explore_Movement.InputType.PcController:
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM ("RT axis")) {
					
					Cure = true;

				}

				break;



		}



		if (Cure) {
			Limiter = false;
			Explorer.ShieldInvokingM ();
			EnemMinator.Play (EnemScr.Attacks [0].PreAttackAnimLeft); 
			SOundedBlink = false;
			CurrState = Staters.BlockHinting;
		}
		
	}

	void BlockTalkingM(){
		if (Dialogger.enabled == false) {
			CurrState = Staters.BlockInputting;
		}

	}

	void ShieldAddCheckM(){
		PlayerInventory Inventory = PlayerS.GetComponent<PlayerInventory> ();

		if (Inventory.CheckIfInventoryContains (43) == false) {

			Inventory.InventoryAdderNoLetterMethod (43);
		}
	}

	void ShieldAppearingM(){
		// Waits for the limiters manager, which FirstTalkingM started, to return to Idle, then
		// grants the shield and points the tutorial arrow at it.
		if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle) {
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [4].Clip);
			ShieldAddCheckM ();
			PlayerS.GetComponent<PotionHandlerScript> ().SetOverheadSprite (43);


			Trackingtong.TutArrowPointAtM (LimitersManager.ShieldAbler.TargetObjt, ArrowPosOffset);

			Dialogger.Dialogs = Dialogs [1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.BlockTalking;
		}

	}

	void FirstTalkingM(){
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);

		if (Dialogger.enabled == false) {
			LimitersManager.ActivateOne (LimitersManager.ShieldAbler);
			CurrState = Staters.ShieldAppearing;
		}
	}




	/// <summary>
	/// Keeps the camera on the midpoint of player and enemy and the enemy idle until the player's
	/// fight state reaches Selecting. The player is then faced left toward the enemy and locked in
	/// manual control, and the first dialog opens at the player.
	/// </summary>
	void AwaitingInCombatM(){
		KeepAnchorAtMidM ();
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		EnemMinator.Play (EnemScr.Anims [1].Text);



		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting) {

			Trackingtong.RestorePlayerDialogAndLizaM ();

			Explorer.CastHitM (Vector3.left);
			KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
		
			Explorer.EnemyLeft = true;
			Explorer.EnemyRight= false;
			PlayerMinator.Play (Explorer.Anims [1].Text);

			DialogObjt.transform.position = PlayerS.transform.position;



			Dialogger.Dialogs = Dialogs [0].Dialogs;
			Dialogger.enabled = true;





			CurrState = Staters.IntroductionDialog;


		
		}
	}

	void AwaitingCombatM(){
		DialogDisablerCheckM ();
		if (EnemScr.InCombat == true) {
			CurrState = Staters.AwaitingInCombat;
		}

	}

	/// <summary>
	/// Takes at least three frames: one finds the player object, the next caches its animator and
	/// movement, and a later one advances. Every later state and SkipTutM can then use Explorer.
	/// </summary>
	void FindingPlayerM(){

		if (Explorer == null) {
			if (PlayerS == null) {
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);

			} else {
				PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator> ();
				Explorer =PlayerS.GetComponent<Explore_Movement>();
			}

		} else {
			CurrState = Staters.AwaitingCombat;
		}


	}

	void KeepAnchorAtMidM(){
		AnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position,TutorialEnemy.transform.position,0.5f);
		if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther) {
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep ){
		if (EnemScr.CurrCombatState != ToKeep) {
			EnemScr.CurrCombatState = ToKeep;
		}
	}

	void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep ){
		if (Explorer.CurrBattleState != ToKeep) {
			Explorer.CurrBattleState = ToKeep;
		}
	}

	void UnUsedBootM(){

		EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript> ();
		EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator> ();
		Dialogger = DialogObjt.GetComponent<DialogScript> ();


		CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow> ();




		CurrState = Staters.FindingPlayer;



	}

	void UsedBootM(){
		gameObject.SetActive (false);
	}
}
