/*
 * Turns per-frame player input during combat and skating into attacks, bribes, shield use, sling
 * aiming, skate jump physics and pause-menu toggling. Most methods poll the shared input
 * singleton, branch on CurrentInput and on which side the enemy is (EnemyLeft/EnemyRight), then
 * write shared state such as Fight_States, MovementVector, StoneLaunchVect and the Values array,
 * which also stores timers. The sling runs as a chain: a press in CombatInputDetectM calls
 * CombatSlingUseM, a clip-completed callback registered by SlingPreppingM moves to holding, and
 * releasing the button in SlingHoldingM computes the launch direction and switches to attacking.
 * Skate jumps are likewise split across press, hold and release handlers that share Jumped,
 * Max_Jump_Time and MovementVector.y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = System.Random;

public partial class Explore_Movement : MonoBehaviour
{

	/// <summary>
	/// Runs while the sling is held. Each frame the button stays down it draws the trail and
	/// replays the hold clip. On release it fixes StoneLaunchVect, plays the release clip, hides
	/// the sling objects and enters Attacking.
	/// </summary>
	void SlingHoldingM()
	{

		if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 3",1))
		{
            Vector3 SlingingConsBeginning;
			// Starts at the origin, so the start point stays at the world origin when neither
			// EnemyLeft nor EnemyRight is set. When both are set, the right-hand branch runs last
			// and wins.
			SlingingConsBeginning = new Vector3();


			StoneLaunchVect = Vector3.zero;

			// The start point is offset from the player by Values[7] toward the enemy's side and
			// raised by Values[8]. The z nudge of 0.001 is copied onto the end point below, so the
			// direction stays in the x/y plane.
			if (EnemyLeft)
				SlingingConsBeginning = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.001f);

			if (EnemyRight)
				SlingingConsBeginning = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.001f);

			// The end point is the arrow on the sling anchor, flattened to the start point's z so
			// only the on-screen aim counts.
			Vector3 SlingingConsEnd = SlingObjts.GetComponent<SlingObjtsAnchorScr>().TheArrow.transform.position;
			SlingingConsEnd = new Vector3(SlingingConsEnd.x, SlingingConsEnd.y, SlingingConsBeginning.z);

			// Normalized to length 1. If the arrow sits exactly on the start point, the result is
			// the zero vector.
			StoneLaunchVect = (SlingingConsEnd - SlingingConsBeginning).normalized;

			// Remaps the planar aim to the player's facing. Example: aim (0.6, 0.8, 0) stays as is
			// for Normal0, becomes (-0.6, -0.8, 0) for Back180, (0, 0.8, 0.6) for Left90 and (0,
			// -0.8, -0.6) for Right270. Negating also flips y.
			switch (this.CurrRott)
			{
				case PlayerRotts.Back180:
					StoneLaunchVect *= (-1);

					break;

				case PlayerRotts.Left90:
					StoneLaunchVect = new Vector3(StoneLaunchVect.z, StoneLaunchVect.y, StoneLaunchVect.x);

					break;

				case PlayerRotts.Right270:
					StoneLaunchVect = new Vector3(StoneLaunchVect.z, StoneLaunchVect.y, StoneLaunchVect.x);
					StoneLaunchVect *= (-1);

					break;

				case PlayerRotts.Normal0:


					break;
			}

			// Clips 46 and 49 are among the ones NewCombatAttackDetectM watches, so playing them
			// here lets the attack register.
			if (EnemyLeft)
				Trackingtong.MakeAnimPlay(Animatrix, Anims[46].Text);
			if (EnemyRight)
				Trackingtong.MakeAnimPlay(Animatrix, Anims[49].Text);

			if (SlingObjts != null)
				SlingObjts.SetActive(false);

		

			Fight_States = Fighting_States.Attacking;


		}
		else
		{
			// Still held: the trail spawns at its throttled rate and the side's hold clip is
			// forced every frame.
			SlingTrailerDoM();

			if (EnemyLeft)
				Animatrix.Play(Anims[45].Text);
			if (EnemyRight)
				Animatrix.Play(Anims[48].Text);
		}

	}

	/// <summary>
	/// Spawns trail prefabs along the aim while SlingTrailerOn is set, at most once per Values[92]
	/// seconds. Values[91] holds the next allowed spawn time. It also refreshes StoneLaunchVect,
	/// without the facing remap that SlingHoldingM applies.
	/// </summary>
	void SlingTrailerDoM()
	{
		if (SlingTrailerOn)
		{
			// Example: with Values[92] = 0.1, a spawn at time 3.0 sets the next time to 3.1, so
			// nothing spawns until Time.time passes 3.1.
			if (Time.time > Values[91].ParamValue)
			{

                Vector3 SlingingConsBeginning;
				SlingingConsBeginning = new Vector3();


				StoneLaunchVect = Vector3.zero;

				if (EnemyLeft)
					SlingingConsBeginning = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.001f);

				if (EnemyRight)
					SlingingConsBeginning = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.001f);

				Vector3 SlingingConsEnd = SlingObjts.GetComponent<SlingObjtsAnchorScr>().TheArrow.transform.position;
				SlingingConsEnd = new Vector3(SlingingConsEnd.x, SlingingConsEnd.y, SlingingConsBeginning.z);

				StoneLaunchVect = (SlingingConsEnd - SlingingConsBeginning).normalized;



				// The trail piece appears at the launch start point, not at the arrow.
				ObjectPool.Spawn(SlingTrailerFab, SlingingConsBeginning);

				Values[91].ParamValue = Time.time + Values[92].ParamValue;
			}
		}
	}

	/// <summary>
	/// Public variant that only recomputes StoneLaunchVect on release. It uses no facing remap, no
	/// clips and no state change.
	/// </summary>
	public void SlingHolding2M()
	{

		if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 3"))
		{
            Vector3 SlingingConsBeginning;
			SlingingConsBeginning = new Vector3();


			StoneLaunchVect = Vector3.zero;

			if (EnemyLeft)
				SlingingConsBeginning = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.001f);

			if (EnemyRight)
				SlingingConsBeginning = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.001f);

			Vector3 SlingingConsEnd = SlingObjts.GetComponent<SlingObjtsAnchorScr>().TheArrow.transform.position;
			SlingingConsEnd = new Vector3(SlingingConsEnd.x, SlingingConsEnd.y, SlingingConsBeginning.z);

			StoneLaunchVect = (SlingingConsEnd - SlingingConsBeginning).normalized;
		}
		

		

	}

	void SlingPreppingM()
	{


		

		// Plain assignment replaces any earlier completion handler on this animator, so only the
		// delegator below fires when the current clip ends.
		Animatrix.AnimationCompleted = SlingPreppingDelgator;

		


	}

	/// <summary>
	/// Completion callback: once the prep clip ends, it shows the sling objects, starts the side's
	/// hold clip and hands control to the HoldingSling state.
	/// </summary>
	void SlingPreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{

		if (SlingObjts != null)
			SlingObjts.SetActive(true);

		if (EnemyLeft)
			Trackingtong.MakeAnimPlay(Animatrix, Anims[45].Text);
		if (EnemyRight)
			Trackingtong.MakeAnimPlay(Animatrix, Anims[48].Text);



		Fight_States = Fighting_States.HoldingSling;
	}



	/// <summary>
	/// Begins a sling attack. It starts ray detection, plays the side's draw clip and sound,
	/// charges stamina and forces the grounded pre-state before moving to PreppingSling.
	/// </summary>
	void CombatSlingUseM()
	{

		StartAttackRayDetectionM();

		if (EnemyLeft)
			Animatrix.Play(Anims[44].Text);
		if (EnemyRight)
			Animatrix.Play(Anims[47].Text);

		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[16].Clip);

		// Cleared here, so NewCombatAttackDetectM reports no attack during sling clips until
		// something sets it true again.
		ThrewSlingStone = false;

		StaminaConsumeOnTypeM();

		CombattingPreStateMaker(PlayerBattleStates.Grounded);

		Fight_States = Fighting_States.PreppingSling;

	}


	/// <summary>
	/// Grounded-only input dispatcher. A potion press beats stick-driven dialog. Attack buttons are
	/// tested in fixed priority: hammer, then sling, then sword, then burst. Bribe and talk are
	/// checked afterwards on every grounded frame.
	/// </summary>
	void CombatInputDetectM()
	{
		if (CurrBattleState == PlayerBattleStates.Grounded)
		{

			// The HUD switches to the potion only when CanPotionUse allows it. Otherwise the stick
			// logic runs instead.
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(22) && CanPotionUse)
			{
				Battle_HUD_Select = Battle_HUD_Objects.Potion;

				CombatPotionMethod();
			}
			else
			{
				// Pushing the secondary stick right starts a dialog with the touched enemy, but
				// only if every nested condition holds and no DialogScript on the player is
				// already enabled.
				if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > 0.5f)
				{
					if (!CombatAxisLimiter)
					{
						if (!LimitedPadD)
						{
							if (CanDialog)
							{
								if (Dialog.activeInHierarchy)
								{
									if (CanTalkUse)
									{
										if (!GetComponent<DialogScript>().enabled)
										{
											// Latches the stick so holding it right does not
											// retrigger. The latch clears only when the stick
											// returns to the dead zone.
											CombatAxisLimiter = true;

											Trackingtong.PlayOneShotOnSecondary(CharacterSounds[43].Clip);

											TouchedEnemy.GetComponent<DialogScript>().enabled = true;
											DelegateOtherToInteract = true;
											Over_State = Player_States.Other;
											Trackingtong.MakeAnimPlay(Animatrix, Anims[118 + (EnemyRight ? 1 : 0)].Text);
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Dead zone of ±0.5 on both axes. Centering the stick clears both latches and
					// rearms stick actions.
					if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x <= 0.5f &&
					NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y <= 0.5f)
					{
						if (LimitedPadD)
						{
							LimitedPadD = false;
						}


						if (CombatAxisLimiter)
						{
							CombatAxisLimiter = false;
						}
					}
				}
			}


			// Each attack first needs OverCheckIfCanAttack to pass with its own rounded stamina
			// cost: Values[22] for hammer, [21] for sling, [20] for sword. A raised shield blocks
			// all three.
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1",1) && !PlayerShield.activeInHierarchy && OverCheckIfCanAttack(Mathf.RoundToInt(Values[22].ParamValue)))
			{
				// The HUD selection changes even when CanHammerUse is false, so the selection can
				// move without an attack.
				Attack_HUD_Select = Attack_HUD_Objects.Hammer;

				if (CanHammerUse)
					CombatHammerUseM();
			}
			else
			{
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3",1) && !PlayerShield.activeInHierarchy && OverCheckIfCanAttack(Mathf.RoundToInt(Values[21].ParamValue)))
				{
					Attack_HUD_Select = Attack_HUD_Objects.Slingshot;

					if (CanSlingUse)
						CombatSlingUseM();
				}
				else
				{
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2",1) && !PlayerShield.activeInHierarchy && OverCheckIfCanAttack(Mathf.RoundToInt(Values[20].ParamValue)))
					{
						Attack_HUD_Select = Attack_HUD_Objects.Sword;

						if (CanSwordUse)
							CombatSwordUseM();
					}
					else
					{
						if (CurrBattleState == PlayerBattleStates.Grounded)
						{
							// Burst needs both stamina and burst energy at their maximums.
							if (CurrStamina >= MaxStamina && CurrBurstEnergy >= MaxBurstEnergy)
							{

								float Timez = 0;

								switch (CurrentInput)
								{
									case (InputType.MouseAndKey):

										Timez = Time.time;

										if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4",1))
										{
											// Each shoulder button opens a window lasting
											// Values[46] seconds. Example: Values[46] = 0.2,
											// button 4 at t=10 sets Values[45] = 10.2, button 5 at
											// t=10.1 sets Values[44] = 10.3. At t=10.1 both
											// windows are open, so burst fires.
											Values[45].ParamValue = Timez + Values[46].ParamValue;
										}

										if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
										{
											Values[44].ParamValue = Timez + Values[46].ParamValue;
										}

										// Both windows must still be open in the same frame. The
										// order in which the two buttons were pressed does not
										// matter.
										if (Values[44].ParamValue >= Timez && Values[45].ParamValue > Timez)
										{

											if (CanBurstUse)
												BurstModePressM();

										}

										break;

									case (InputType.PcController):

										Timez = Time.time;

										if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4",1))
										{
											Values[45].ParamValue = Timez + Values[46].ParamValue;
										}

										if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
										{
											Values[44].ParamValue = Timez + Values[46].ParamValue;
										}

										if (Values[44].ParamValue >= Timez && Values[45].ParamValue > Timez)
										{

											if (CanBurstUse)
												BurstModePressM();

										}

										break;

								}


							}
						}
					}

				}
			}

			// Both input types bribe the same way. Talking differs: keyboard needs a fresh press
			// of input 9, while the controller fires on every frame the left trigger is held, as
			// long as no DialogScript is enabled.
			switch (CurrentInput)
			{
				case (InputType.MouseAndKey):
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6") && !PlayerShield.activeInHierarchy && CanBribeUse)
					{
						if (CanBribe)
							CombatBribeInputPressM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(9))
					{
						TalkToElizabethM();

					}
					break;

				case (InputType.PcController):
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6") && !PlayerShield.activeInHierarchy && CanBribeUse)
					{
						if (CanBribe)
							CombatBribeInputPressM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("LT axis"))
					{
						if (!GetComponent<DialogScript>().enabled)
							TalkToElizabethM();
					}

					break;
			}
		}





	}


	/// <summary>
	/// A bribe needs at least one coin and an enemy that is not Incorruptible. Either failure only
	/// plays the fail sound.
	/// </summary>
	void CombatBribeInputPressM()
	{
		if (GetComponent<PlayerPurseScript>().PlayerMoney > 0)
		{
			if (!Incorruptible)
			{
				if (EnemyLeft)
					Trackingtong.MakeAnimPlay(Animatrix, Anims[116].Text);
				else
					Trackingtong.MakeAnimPlay(Animatrix, Anims[117].Text);

				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[44].Clip);

				ObjectPool.Spawn(BribeCoins);

				// One coin per bribe. The money > 0 check above keeps the purse from going below
				// zero here.
				GetComponent<PlayerPurseScript>().PlayerMoney--;
				this.Fight_States = Fighting_States.Bribing;
			}
			else
			{
				BribeInputFailM();
			}
		}
		else
		{

			BribeInputFailM();
		}
	}

	void BribeInputFailM()
	{
		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[45].Clip);
	}

	/// <summary>
	/// Outside entry point for the bribe effects. It skips the Incorruptible check and leaves
	/// Fight_States unchanged.
	/// </summary>
	public void PublicCombatBribeInputPressM()
	{
		if (GetComponent<PlayerPurseScript>().PlayerMoney > 0)
		{
			if (EnemyLeft)
				Trackingtong.MakeAnimPlay(Animatrix, Anims[116].Text);
			else
				Trackingtong.MakeAnimPlay(Animatrix, Anims[117].Text);

			Trackingtong.PlayOneShotOnSecondary(CharacterSounds[44].Clip);

			ObjectPool.Spawn(BribeCoins);

			GetComponent<PlayerPurseScript>().PlayerMoney--;
		}

	}
	/// <summary>
	/// IsAttacking is true only while one of the six listed clips plays and ThrewSlingStone is set.
	/// Otherwise it is false.
	/// </summary>
	void NewCombatAttackDetectM()
	{
		if (Animatrix.IsPlaying(Anims[61].Text) || Animatrix.IsPlaying(Anims[58].Text) || Animatrix.IsPlaying(Anims[55].Text) || Animatrix.IsPlaying(Anims[52].Text) || Animatrix.IsPlaying(Anims[49].Text) || Animatrix.IsPlaying(Anims[46].Text))
		{
			if (ThrewSlingStone)
			{
				IsAttacking = true;
			}
			else
			{
				IsAttacking = false;
			}
		}
		else
		{
			IsAttacking = false;
		}
	}

	/// <summary>
	/// Older detector: any of clips 5–10 playing counts as attacking, with no stone condition.
	/// </summary>
	void CombatAttackDetectM()
	{
		if (Animatrix.IsPlaying(Anims[5].Text) || Animatrix.IsPlaying(Anims[6].Text) || Animatrix.IsPlaying(Anims[7].Text) || Animatrix.IsPlaying(Anims[8].Text) || Animatrix.IsPlaying(Anims[9].Text) || Animatrix.IsPlaying(Anims[10].Text))
		{
			IsAttacking = true;
		}
		else
		{
			IsAttacking = false;
		}
	}

	/// <summary>
	/// Shield input per device. On the first pressed frame, both invoke and hold run because the
	/// shield is still inactive. After that only holding runs while grounded. Release needs the
	/// shield to be active.
	/// </summary>
	void OverShieldFightingM()
	{
		if (CanShieldUse)
		{
			switch (CurrentInput)
			{
				case (InputType.MouseAndKey):
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(10) && !PlayerShield.activeInHierarchy && CurrBattleState == PlayerBattleStates.Grounded)
					{
						ShieldInvokingM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(10) && CurrBattleState == PlayerBattleStates.Grounded)
					{
						ShieldHoldingM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM(10) && PlayerShield.activeInHierarchy)
					{
						ShieldReleaseM();
					}

					// Any unpressed frame rearms the bad-press sound flag, whether or not a shield
					// was up.
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM(10))
					{
						SoundedSHieldBadPress = false;
					}

					break;

				case (InputType.PcController):
					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("RT axis") && !PlayerShield.activeInHierarchy && CurrBattleState == PlayerBattleStates.Grounded)
					{
						ShieldInvokingM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("RT axis") && CurrBattleState == PlayerBattleStates.Grounded)
					{
						ShieldHoldingM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("RT axis") && PlayerShield.activeInHierarchy)
					{
						ShieldReleaseM();
					}

					if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("RT axis"))
					{
						SoundedSHieldBadPress = false;
					}


					break;
			}
		}
	}



	/// <summary>
	/// Returns whether an attack may start. When the stamina check runs and passes, it records the
	/// cost in AttackStaminaConsume.
	/// </summary>
	bool OverCheckIfCanAttack(int StaminaConsume)
	{
		// From NotesCounter 10 upward, attacks are always allowed, with no stamina check and no
		// cost recorded.
		if (NotesCounter < 10)
		{
			if (CurrStamina >= StaminaConsume)
			{
				AttackStaminaConsume = StaminaConsume;

				return (true);
			}
			else
			{
				NotEnoughStaminaShowM();

				return (false);
			}
		}

		return (true);
	}


	public void NotEnoughStaminaShowM()
	{

		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[13].Clip);
	}



	/// <summary>
	/// Tilts the skater to match the ground under it, within GroundDiff. It mirrors straight down
	/// across the ground normal and snaps the angle of the result to 0 or ±26 degrees.
	/// </summary>
	void SkateRottingM()
	{

		RaycastHit hit = new RaycastHit();


		if (Physics.Raycast(transform.position, -transform.up, out hit, GroundDiff))

		{
			// Flat ground, normal (0,1,0): the reflection is (0,1,0), Atan2 gives 90, and the
			// bucket gives 0. A normal of (0.5, 0.866) reflects to (0.866, 0.5), giving 30 → 26
			// and a z rotation of -26.
			Vector3 newDirection = Vector3.Reflect(Vector3.down, hit.normal);


			float angle = Mathf.Atan2(newDirection.y, newDirection.x) * Mathf.Rad2Deg;

			if (angle >= 45 && angle < 135)
			{
				angle = 0f;
			}
			else
			if (angle >= 0 && angle < 45)
			{
				angle = 26f;
			}
			else
			if (angle >= 135 && angle < 315)
			{
				angle = -26;
			}
			else
			if (angle >= 315 && angle < 360)
			{
				angle = -26;
			}

			// Negated so a positive bucket tilts the sprite clockwise.
			transform.rotation = Quaternion.Euler(0, 0, -angle);


		}
		else
		{
			// With no ground in range the skater is set upright.
			transform.rotation = Quaternion.Euler(0, 0, 0);
		}


	}

	/// <summary>
	/// Airborne horizontal speed: a base speed Values[11] toward SkateDirection plus Values[12]
	/// times the stick's x, with the current vertical speed kept. Both input types compute the same
	/// thing. Any other input type returns zero.
	/// </summary>
	Vector3 SkatingAirSpeedM()
	{

		Vector3 GiveBack;

		GiveBack = new Vector3(0, 0, 0);

		switch (CurrentInput)
		{
			case (InputType.MouseAndKey):

				switch (SkateDirection)
				{
					case (SkatingDirections.GoingRight):

						// Example: Values[11] = 5, Values[12] = 2, stick x = -0.5 gives x = 4
						// going right, or -6 going left.
						GiveBack = new Vector3(Values[11].ParamValue + Values[12].ParamValue * NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x,
						MovementVector.y, 0);

						break;

					case (SkatingDirections.GoingLeft):

						GiveBack = new Vector3(-Values[11].ParamValue + Values[12].ParamValue * NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x,
						MovementVector.y, 0);

						break;

				}
				break;

			case (InputType.PcController):

				switch (SkateDirection)
				{
					case (SkatingDirections.GoingRight):

						GiveBack = new Vector3(Values[11].ParamValue + Values[12].ParamValue * NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x,
						MovementVector.y, 0);

						break;

					case (SkatingDirections.GoingLeft):

						GiveBack = new Vector3(-Values[11].ParamValue + Values[12].ParamValue * NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x,
						MovementVector.y, 0);

						break;

				}



				break;
		}

		return (GiveBack);


	}


	/// <summary>
	/// Releasing jump ends the hold window at once by moving Max_Jump_Time to now, so SkateHold
	/// starts decaying on the next call.
	/// </summary>
	void SkateJumpReleaseM()
	{

		// Jump
		switch (CurrentInput)
		{
			case (InputType.MouseAndKey):
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",1))
				{
					Max_Jump_Time = Time.time;
				}
				break;

			case (InputType.PcController):
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",1))
				{
					Max_Jump_Time = Time.time;
				}
				break;
		}

	}


	void SkateJumpHoldM()
	{
		switch (CurrentInput)
		{
			case (InputType.MouseAndKey):

				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0",1))
				{

					SkateHold();
				}

				break;

			case (InputType.PcController):

				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0",1))
				{

					SkateHold();
				}

				break;
		}

	}

	/// <summary>
	/// While the hold window lasts, vertical speed is pinned at Values[15]. After it ends, speed
	/// drops by JumpReductor per second down to gravity.y × Values[13], then clamps there.
	/// </summary>
	void SkateHold()
	{
		if (Max_Jump_Time >= Time.time)
		{
			MovementVector.y = Values[15].ParamValue;
		}
		else
		{
			// Example: gravity.y = -9.81 and Values[13] = 2 give a floor of -19.62. A speed of -19
			// keeps falling, while -20 is reset to -19.62.
			if (MovementVector.y > Physics.gravity.y * Values[13].ParamValue)
			{
				MovementVector.y -= JumpReductor * Time.deltaTime;
			}
			else
			{
				MovementVector.y = Physics.gravity.y * Values[13].ParamValue;
			}
		}
	}

	void SkatingJumpReleaseM()
	{

		// Jump
		switch (CurrentInput)
		{
			case (InputType.MouseAndKey):
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",1) ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",3))
				{
					SkateReleaseM();
				}
				break;

			case (InputType.PcController):
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",1) ||
				NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",3))
				{
					SkateReleaseM();
				}
				break;
		}

	}


	/// <summary>
	/// Runs once per jump because Jumped guards it. It records the release height in CurAir and
	/// cuts any upward speed.
	/// </summary>
	void SkateReleaseM()
	{
		if (!Jumped)
		{
			CurAir = transform.position.y;

			if (MovementVector.y > 0)
			{
				// Halving shortens early-released jumps. Example: 8 becomes 4. Downward speed is
				// left alone.
				MovementVector.y *= 0.5f;
			}
			Jumped = true;
		}
	}


	void SkatingJumpPressM()
	{
		switch (CurrentInput)
		{
			case (InputType.MouseAndKey):
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",3))
				{
                    SkatePressM();
				}
				break;

			case (InputType.PcController):
				if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",3))
				{
					SkatePressM();
				}
				break;
		}

	}


	/// <summary>
	/// Starts a skate jump. It silences the looping skate sound on AuSource2, plays a jump sound,
	/// marks the jump as not yet released, records the start height and sets the launch speed.
	/// </summary>
	void SkatePressM()
	{
		// Jump is neccesarily grounded

		Trackingtong.AuSourceStopper(AuSource2);

		PlayRandomJumpSound();

		Jumped = false;
		CurAir = transform.position.y;
		// Values[82] is the initial vertical speed. SkateJumpSpeedM then pulls it down each frame
		// until release.
		MovementVector.y = Values[82].ParamValue;

	}

	/// <summary>
	/// Vertical update for skate jumps. Before release, scaled gravity (Values[55]) is added every
	/// frame. After release, speed falls by JumpReductor per second only while it is above
	/// gravity.y × AvityMult.
	/// </summary>
	void SkateJumpSpeedM()
	{
		if (!Jumped)
		{
			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0",1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0",3))
			{
				if (MovementVector.y > Physics.gravity.y * AvityMult)
				{

				}
			}

			else

			if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0",1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0",3))
			{
				float Timez = Time.time;


				if (Max_Jump_Time >= Timez)
				{

				}
				else
				{

				}

			}

			// Example: gravity.y = -9.81, Values[55] = 1.5, deltaTime = 0.02 lowers the speed by
			// about 0.29 per frame.
			MovementVector.y += Physics.gravity.y * Values[55].ParamValue * Time.deltaTime;
		}
		else
		{
			if (MovementVector.y > Physics.gravity.y * AvityMult)
			{
				MovementVector.y -= JumpReductor * Time.deltaTime;
			}
		}
	}


	/// <summary>
	/// Picks the skate clip for the direction: a ground clip when GroundBelow is set, otherwise an
	/// air clip.
	/// </summary>
	void SkatingAnimsManagerM()
	{
		switch (SkateDirection)
		{
			case (SkatingDirections.GoingRight):

				if (GroundBelow)
				{
					// The looped sound starts only when the ground clip is not yet playing, so it
					// begins on landing and is not restarted each frame.
					if (!Animatrix.IsPlaying(Anims[41].Text))

						Trackingtong.PlayLoopedOnSpecific(AuSource2, CharacterSounds[56].Clip);

					Trackingtong.MakeAnimPlay(Animatrix, Anims[41].Text);
				}
				else
				{
					Trackingtong.MakeAnimPlay(Animatrix, Anims[43].Text);
				}

				break;

			case (SkatingDirections.GoingLeft):

				if (GroundBelow)
				{
					if (!Animatrix.IsPlaying(Anims[40].Text))

						Trackingtong.PlayLoopedOnSpecific(AuSource2, CharacterSounds[56].Clip);

					Trackingtong.MakeAnimPlay(Animatrix, Anims[40].Text);

				}
				else
				{
					Trackingtong.MakeAnimPlay(Animatrix, Anims[42].Text);
				}
				break;

		}
	}

	/// <summary>
	/// Ground horizontal speed. The target is Values[11] toward SkateDirection plus Values[12] ×
	/// XInputter. When the current speed lies outside the band, it is eased toward the target;
	/// inside the band, it is set to the target directly.
	/// </summary>
	Vector3 SkatingGroungSpeedM()
	{

		Vector3 GiveBack = MovementVector;

		// The band is ±(Values[11] + Values[12] × XInputter). Example: 5 + 2 × 0.5 = 6, so x = 9
		// is eased toward the target, while x = 4 snaps to it.
		if (MovementVector.x < -(Values[11].ParamValue + Values[12].ParamValue * XInputter) || MovementVector.x > Values[11].ParamValue + Values[12].ParamValue * XInputter)
		{
			switch (SkateDirection)
			{

				case (SkatingDirections.GoingRight):

					// Lerp clamps its factor to [0,1], so a large Values[85] × deltaTime jumps
					// straight to the target.
					GiveBack = new Vector3(Mathf.Lerp(MovementVector.x, Values[11].ParamValue + Values[12].ParamValue * XInputter,
					Values[85].ParamValue * Time.deltaTime), MovementVector.y, 0); //Right

					break;

				case (SkatingDirections.GoingLeft):

					GiveBack = new Vector3(Mathf.Lerp(MovementVector.x, -Values[11].ParamValue + Values[12].ParamValue * XInputter,
					Values[85].ParamValue * Time.deltaTime), MovementVector.y, 0); // Left

					break;

			}

		}
		else

		{
			switch (CurrentInput)
			{
				case (InputType.MouseAndKey):

					switch (SkateDirection)
					{
						case (SkatingDirections.GoingRight):

							GiveBack = new Vector3(Values[11].ParamValue + Values[12].ParamValue * XInputter,
							MovementVector.y, 0); // Right

							break;

						case (SkatingDirections.GoingLeft):

							GiveBack = new Vector3(-Values[11].ParamValue + Values[12].ParamValue * XInputter,
							MovementVector.y, 0); // Left
							break;
					}

					break;

				case (InputType.PcController):

					switch (SkateDirection)
					{
						case (SkatingDirections.GoingRight):

							GiveBack = new Vector3(Values[11].ParamValue + Values[12].ParamValue * XInputter,
							MovementVector.y, 0); // Right

							break;

						case (SkatingDirections.GoingLeft):

							GiveBack = new Vector3(-Values[11].ParamValue + Values[12].ParamValue * XInputter,
							MovementVector.y, 0); // Left
							break;
					}



					break;
			}
		}

		return (GiveBack);

	}



	/// <summary>
	/// Returns false when the game is slowed below 0.95 time scale, or when the player stands
	/// within 0.12 units of the object named "Save Scene Jukebox". Either case blocks pausing.
	/// </summary>
	bool PauseFromMenuCheckerM()
	{

		bool GiveBack = true;

		if (Time.timeScale < 0.95f)
		{
			GiveBack = false;
		}

		if (GameObject.Find("Save Scene Jukebox"))
		{
			Vector3 JuckeboxPosi = GameObject.Find("Save Scene Jukebox").transform.position;

			if (Trackingtong.IfObjectInBounds(false, transform.position, JuckeboxPosi.x - 0.12f, JuckeboxPosi.x + 0.12f, JuckeboxPosi.y - 0.12f, JuckeboxPosi.y + 0.12f))
			{
				GiveBack = false;
			}
		}

		return (GiveBack);
	}


	/// <summary>
	/// Toggles the pause menu on a fresh Escape or button-7 press. PressedPause latches each press
	/// so one press toggles only once, and the key-binding canvas and the inventory both block the
	/// toggle.
	/// </summary>
	void PauseMenuOn()
	{
		if (UnityEngine.InputSystem.Keyboard.current.escapeKey.wasPressedThisFrame || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7",1))
		{
			if (!KeyBindingCanvasManagerScr.Instance.gameObject.activeInHierarchy)
			{

				if (!PInventory.DisplayInventory)
				{


					if (PauseFromMenuCheckerM())
					{
						bool CanCrossScene = false;

						// Scene gate: no pausing in "End Demo Scene". In "Minions Portals Scene"
						// pausing is allowed only when the store manager exists and reports the
						// player is not there. All other scenes allow it.
						switch (Application.loadedLevelName)
						{
							case ("End Demo Scene"):
								break;

							case ("Minions Portals Scene"):
								if (Application.loadedLevelName == "Minions Portals Scene" && GameObject.Find("Evil Store Manager") && !GameObject.Find("Evil Store Manager").GetComponent<EvilStoreManagerScript>().PlayerHere)
								{
									CanCrossScene = true;
								}
								break;

							default:
								CanCrossScene = true;
								break;
						}

						if (CanCrossScene)
						{
							// Only the Interacting, Paused and Exploring states react. Other
							// states ignore the press.
							switch (Over_State)
							{

								// While interacting, the press is only latched, so releasing it
								// cannot be read as a new press later.
								case (Player_States.Interacting):

									PressedPause = true;

									break;

								case (Player_States.Paused):

									// Closing the menu restores PrevState, resets the menu to
									// Resume on its selection screen and turns off the menu and
									// the black screen.
									if (GetComponent<PauseMenuScript>().enabled && !PressedPause)
									{
										if (Pause != null)
											AuSource2.PlayOneShot(Pause);

										Over_State = PrevState;
										GetComponent<PauseMenuScript>().PauseState = PauseMenuScript.OverPauseMenuStates.Selecting;
										GetComponent<PauseMenuScript>().MenuSelection = PauseMenuScript.StartMenuOptions.Resume;
										GetComponent<PauseMenuScript>().enabled = false;
										GetComponent<MenuBlackScreenScript>().enabled = false;
										PressedPause = true;
									}
									// Skipped right after a close, because the close set
									// PressedPause. The same press therefore never reopens the
									// menu.
									if (!GetComponent<PauseMenuScript>().enabled && !PressedPause)
									{
										if (Pause != null)
											AuSource2.PlayOneShot(Pause);

										// Reopens the menu while already Paused. PrevState is
										// forced to Exploring so a later close returns there.
										PrevState = Player_States.Exploring;
										GetComponent<PauseMenuScript>().enabled = true;

										Trackingtong.DeactivateLizaReminder();
									}


									PressedPause = true;
									break;

								case (Player_States.Exploring):
									if (!PressedPause)
									{
										// When ControlsCaseM is set, the menu opens directly on
										// the controls page.
										if (ControlsCaseM)
										{
											if (Pause != null)
												AuSource2.PlayOneShot(Pause);

											PrevState = Over_State;
											Over_State = Player_States.Paused;
											GetComponent<PauseMenuScript>().enabled = true;
											GetComponent<PauseMenuScript>().PauseState = PauseMenuScript.OverPauseMenuStates.AtControls;
											GetComponent<PauseMenuScript>().MenuSelection = PauseMenuScript.StartMenuOptions.Controls;

											PressedPause = true;
											Trackingtong.DeactivateLizaReminder();
										}
										else
										{
											if (Pause != null)
												AuSource2.PlayOneShot(Pause);

											PrevState = Over_State;
											Over_State = Player_States.Paused;
											GetComponent<PauseMenuScript>().enabled = true;
											PressedPause = true;
											Trackingtong.DeactivateLizaReminder();
										}
									}


									break;

							}
						}
					}
				}
			}

		}

		// The latch clears only on release, which rearms the next toggle.
		if (UnityEngine.InputSystem.Keyboard.current.escapeKey.wasReleasedThisFrame || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 7",1))
		{
			PressedPause = false;
		}
	}


	/// <summary>
	/// Opens the pause menu from outside and sets PrevState to Exploring. It leaves Over_State
	/// unchanged and sets PressedPause so a held pause button is not read as a second press.
	/// </summary>
	public void MakePauseM()
	{
		{

			if (Pause != null)
				AuSource2.PlayOneShot(Pause);

			PrevState = Player_States.Exploring;
			GetComponent<PauseMenuScript>().enabled = true;
			PressedPause = true;
			Trackingtong.DeactivateLizaReminder();
		}
	}


	/// <summary>
	/// Waits the given number of seconds, then branches on the input type.
	/// </summary>
	IEnumerator VibTime(float Timerrr)
	{
		yield return new WaitForSeconds(Timerrr);

		switch (CurrentInput)
		{

			case (InputType.MouseAndKey):


				break;

			case (InputType.PcController):


				break;



		}
	}



	/// <summary>
	/// Runs only when CanVib is true and a ControlVibGuard component exists. It sets the guard's
	/// Starter flag and starts VibTime for TimerVib seconds.
	/// </summary>
	public void RumbleController(bool CanVib, float TimerVib)
	{
		if (CanVib && GetComponent<ControlVibGuard>())
		{
			if (!GetComponent<ControlVibGuard>().Starter)
			{
				GetComponent<ControlVibGuard>().Starter = true;
			}

			switch (CurrentInput)
			{

				case (InputType.MouseAndKey):

					break;

				case (InputType.PcController):

					break;



			}

			StartCoroutine(VibTime(TimerVib));

		}
		else
		{
			if (!CanVib)
			{
				switch (CurrentInput)
				{

					case (InputType.MouseAndKey):

						break;

					case (InputType.PcController):


						break;



				}
			}
		}
	}



}
