/*
 * Runs the player's whole per-frame loop. It samples directional input and decides whether the
 * player is grounded, airborne or swimming, then updates vertical motion for that state. Last, it
 * dispatches on Over_State to the handler for climbing, being tossed, death, pausing, interacting,
 * exploring, fighting or lava boarding. Every block reads and writes fields shared across the
 * partial class, chiefly MovementVector, Over_State, Exp_State and PreExpState, so the order
 * matters. State entry is detected by comparing the current state with the one remembered from the
 * last frame. Exploring input is handled once for keyboard and once for controller, the controller
 * adding a separate walk zone.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{

    /// <summary>
    /// Unity calls this once per frame while the component is enabled; the Dead case disables this
    /// component, which stops further calls.
    /// </summary>
    private void Update()
    {
        // CurrentInput chooses which source fills XInputter and YInputter here and, much later,
        // which block of the Exploring case handles movement.
        CurrentInput = Trackingtong.CheckIfControllerConnectedM();

        if (CurrentInput == InputType.MouseAndKey)
        {
            // XInputter and YInputter hold this frame's axes; every horizontal threshold below
            // (±0.25, ±0.5, ±0.65 and exact zero) is tested against XInputter.
            XInputter = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x;
            YInputter = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y;
        }
        else
        {
            // Any CurrentInput other than MouseAndKey lands here and reads the listener's combined
            // directional vector, taking x and y from two separate calls.
            XInputter = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x;
            YInputter = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;
        }

        // BeatBox is found by tag on first need and then cached; while no object with the BeatBox
        // tag exists the search repeats every frame and BeatBox stays null.
        if (BeatBox == null)
        {
            if (GameObject.FindGameObjectWithTag("BeatBox"))
            { BeatBox = GameObject.FindGameObjectWithTag("BeatBox").GetComponent<SpectrumDetektor>(); }
        }

        // AfterPause gates ground jumping and TalkToElizabethM in both exploring blocks; once
        // Time.time passes AfterPauseTimeHolder the flag drops and those inputs work again from
        // this frame on.
        if (AfterPause == true && Time.time > AfterPauseTimeHolder)
        {
            AfterPause = false;
        }

        // Runs only on the frame Over_State changes, since PrevOverState holds last frame's value.
        // The drawer's prefabs are cleared only when a drawer exists, the new state is not Other
        // and PInventory is disabled. PrevOverState is updated either way, so a change that
        // skipped the clear does not trigger it on a later frame.
        if (PrevOverState != Over_State)
        {
            if (DrawManagerScr.Drawer != null && Over_State != Player_States.Other && PInventory.enabled == false)
            {
                DrawManagerScr.Drawer.ClearThePrefabsM();
                // PressedInventory is reset together with the prefab clear, not on every state
                // change.
                PressedInventory = false;
            }

            PrevOverState = Over_State;
        }

        // The ref overload gets CurrentInput after XInputter and YInputter were already sampled,
        // so a value it writes affects the Exploring switch later this frame but not this frame's
        // axes.
        Trackingtong.CheckIfControllerConnectedM(ref CurrentInput);
        // These three run in this order before the state choice; GroundBelow, read next, is
        // checked right after GroundChecker has run.
        GroundChecker();
        StaminaChargeM();

        Xlimittermethod();

        TrailerAblerM();

        // Exp_State choice, case by case: ground below with DoGroundChecks on gives Grounded;
        // ground below with checks off gives Grounded only outside rapid water, otherwise the
        // state is left as it was; no ground with checks on gives Airborne; no ground with checks
        // off gives Swinming and clears WaterBottom first.
        if (GroundBelow == true)
        {
            if (DoGroundChecks == true)
            {
                MakeExpStateM(Exploring_States.Grounded);
            }

            if (DoGroundChecks == false && InRapidWater == false)
            {
                MakeExpStateM(Exploring_States.Grounded);
            }
        }
        if (GroundBelow == false)
        {
            if (DoGroundChecks == true)
            {
                MakeExpStateM(Exploring_States.Airborne);
            }

            if (DoGroundChecks == false)
            {
                if (WaterBottom == true) { WaterBottom = false; }
                MakeExpStateM(Exploring_States.Swinming);
            }
        }

        // StickedTapPresser is passed to ObjectCheckDisabler in every state except FacePlanting,
        // Fighting and Other.
        if (Over_State != Player_States.FacePlanting && Over_State != Player_States.Fighting && Over_State != Player_States.Other)
        {
            Trackingtong.ObjectCheckDisabler(StickedTapPresser);
        }

        // While exploring, every combat field is put back to its default on each frame, so the
        // next fight begins from Selecting with Attack and Sword highlighted, no touched enemy, no
        // enemy side flags and BeatMult at 1.
        if (Over_State == Player_States.Exploring)
        {
            // The potion counter component on Poisontier is switched off each exploring frame,
            // together with the numbers and both battle HUD panels.
            Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = false;

            DeactivateNumbers();
            Battle_HUD.SetActive(false);
            CurrBattleState = PlayerBattleStates.Grounded;
            Fight_States = Fighting_States.Selecting;
            Battle_HUD_Select = Battle_HUD_Objects.Attack;
            Battle_Attack_HUD.SetActive(false);
            Attack_HUD_Select = Attack_HUD_Objects.Sword;
            EnemyLeft = false;
            EnemyRight = false;
            TouchedEnemy = null;
            IsAttacking = false;
            CanBribe = false;
            Incorruptible = false;
            Faceplanted = false;
            DelegateOtherToInteract = false;
            BeatMult = 1f;

            // The shield is told to hide only while its object is active in the hierarchy;
            // ShieldState is left alone otherwise.
            if (PlayerShield.activeInHierarchy == true)
            {
                Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;
            }


            // Any non-Normal interaction state is forced back to Normal while exploring.
            if (InteractState != InteractingStates.Normal)
            {
                InteractState = InteractingStates.Normal;
            }

            // SlingObjts is deactivated only when it is active, so the call is not repeated every
            // frame.
            if (SlingObjts.activeInHierarchy == true)
            {
                SlingObjts.SetActive(false);
            }

            // Exploring passes false here every frame; the Fighting block passes true, but only
            // while GroundBelow is set.
            CombatHudLockerUnlocker(false);
        }

        if (Over_State == Player_States.Fighting)
        {
            if (GroundBelow == true)
            {
                CombatHudLockerUnlocker(true);
            }

            // Dialog follows the touched enemy. It is shown only when the enemy has an
            // EnemyHealthPointsScript in Attacking or ManualCOntrol and its CanTalk is true; every
            // other case hides it. With no touched enemy or CanTalkUse off, this block does not
            // touch Dialog, so it keeps its last state.
            if (TouchedEnemy != null && CanTalkUse == true)
            {
                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                {
                    if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking || TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState == EnemyHealthPointsScript.CombatStates.ManualCOntrol)
                    {
                        if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanTalk == false)
                        {
                            Dialog.SetActive(false);
                            CanDialog = false;
                        }

                        if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanTalk == true)
                        {
                            Dialog.SetActive(true);
                            CanDialog = true;
                        }
                    }
                    else
                    {
                        Dialog.SetActive(false);
                        CanDialog = false;
                    }
                }
                else
                {
                    Dialog.SetActive(false);
                    CanDialog = false;
                }
            }

            // RunCunt is recounted from zero on every fighting frame as the number of inventory
            // entries whose ItemID is 2; three such entries give the text "3", an empty inventory
            // gives "0".
            RunCunt = 0;

            foreach (ItemAspects item in PInventory.Inventory)
            {
                if (item.ItemID == 2)
                {
                    RunCunt += 1;
                }
            }

            string TryTexter;
            TryTexter = RunCunt.ToString();

            // The label is only written when its text differs, so an unchanged count leaves the
            // string alone.
            if (RunnersText.text != TryTexter)
            {
                RunnersText.text = TryTexter;
            }

            // These run after the HUD and counter updates; JumpSpeedM is added only while the
            // fight is in its Starting phase.
            BattleHudPositionerM();
            BurstInputObjectAblerM();
            BattleEndCheckM();

            if (Fight_States == Fighting_States.Starting)
            {
                JumpSpeedM();
            }

        }
        else
        {
            // Every state other than Fighting calls TiredBalloonMakerM with false on each frame.
            TiredBalloonMakerM(false);
        }

        if (Over_State == Player_States.Interacting)
        {
            // If the battle HUD is still showing when interacting starts, both panels and the
            // numbers are hidden; the activeInHierarchy test stops this repeating once they are
            // off.
            if (Battle_HUD.activeInHierarchy == true)
            {
                Battle_Attack_HUD.SetActive(false);
                Battle_HUD.SetActive(false);
                DeactivateNumbers();
            }
        }

        //Actual exploration stuff

        if (Over_State != Player_States.Fighting)
        {
            // Vertical motion is computed only outside fights. Each Exp_State block handles its
            // entry frame first, found by PreExpState not yet matching, then sets PreExpState so
            // the entry code runs once per entry.
            if (Exp_State == Exploring_States.Swinming)
            {
                if (PreExpState != Exploring_States.Swinming)
                {
                    // Going from Grounded into water while InWater sets WaterRestrict when button
                    // 0 reports unpressed for argument 1 or 3.
                    if (PreExpState == Exploring_States.Grounded && InWater == true)
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
                        {
                            WaterRestrict = true;
                        }
                    }

                    PreExpState = Exploring_States.Swinming;
                }

                // Jumped and Falling are cleared on every swimming frame, so an airborne phase
                // that follows a swim starts without them.
                Jumped = false;
                Falling = false;

                // Only Exploring uses SwimSpeedM. Other states move MovementVector.y toward
                // Physics.gravity.y * AvityMult scaled by a Values entry, stepping by JumpReductor
                // times another entry per second. With gravity -9.81, AvityMult 1 and Values[66]
                // 0.5 the target is -4.905: a y of -2 is lowered, a y of -6 is raised.
                if (Over_State == Player_States.Exploring)
                {
                    SwimSpeedM();
                }
                else if (Over_State == Player_States.Interacting)
                {
                    // Interacting pulls y from both sides toward the Values[66] target, lowering
                    // with Values[65] and raising with Values[67].
                    if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue)
                    {
                        MovementVector.y -= JumpReductor * Values[65].ParamValue * Time.deltaTime;
                    }

                    if (MovementVector.y < Physics.gravity.y * AvityMult * Values[66].ParamValue)
                    {
                        MovementVector.y += JumpReductor * Values[67].ParamValue * Time.deltaTime;
                    }
                }
                else
                {
                    // Other states: when CheckCompareForBelowY is true, y is only lowered toward
                    // the Values[66] target, never raised. Otherwise y is pulled from both sides
                    // toward a Values[62] target, lowering with Values[64] and raising with
                    // Values[67].
                    if (CheckCompareForBelowY() == true)
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[65].ParamValue * Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult * Values[62].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[64].ParamValue * Time.deltaTime;
                        }

                        if (MovementVector.y < Physics.gravity.y * AvityMult * Values[62].ParamValue)
                        {
                            MovementVector.y += JumpReductor * Values[67].ParamValue * Time.deltaTime;
                        }
                    }
                }

                // CurWater and PreWater track vertical direction in water. A lower height sets
                // WaterDescend, a higher one sets WaterAscend, and PreWater follows. An unchanged
                // height keeps the last direction, except that with neither flag set descending is
                // chosen. Example: PreWater 2.0 and CurWater 1.8 give WaterDescend.
                CurWater = transform.position.y;

                if (CurWater < PreWater)
                {
                    WaterDescend = true;
                    WaterAscend = false;
                    PreWater = CurWater;
                }
                else if (CurWater > PreWater)
                {
                    WaterDescend = false;
                    WaterAscend = true;
                    PreWater = CurWater;
                }
                else if (WaterDescend == false && WaterAscend == false)
                {
                    WaterDescend = true;
                    WaterAscend = false;
                    PreWater = CurWater;
                }

                // WaterBottom overrides the tracking above: both direction flags are cleared and
                // PreWater snaps to the current height. MaximunWater is set WaterDiff above that
                // height. The Grounded block sets WaterBottom while InWater, and the Airborne
                // block clears it.
                if (WaterBottom == true)
                {
                    CurWater = transform.position.y;
                    PreWater = CurWater;
                    MaximunWater = transform.position.y + WaterDiff;
                    WaterAscend = false;
                    WaterDescend = false;
                }

            }


            if (Exp_State == Exploring_States.Airborne)
            {
                if (PreExpState != Exploring_States.Airborne)
                {

                    // Leaving water into the air, outside lava boarding, sets Jumped and rescales
                    // the upward speed. InverseLerp gives blahw, the fraction of y between 0 and
                    // Values[54]*Values[61]*Values[73], clamped to 0..1. The new speed is
                    // Values[54] times blahw. With 10, 2 and 1: y 5 gives blahw 0.25 and speed
                    // 2.5; a negative y gives 0.
                    if (PreExpState == Exploring_States.Swinming)
                    {


                        if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage)
                        {
                            Jumped = true;

                            float blahw = Mathf.InverseLerp(0f, (Values[54].ParamValue * Values[61].ParamValue * Values[73].ParamValue), MovementVector.y);

                            MovementVector.y = Values[54].ParamValue * blahw;

                            // If button 0 is unpressed for both argument 1 and 3, the rescaled
                            // speed is discarded and y becomes 0.
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1) && NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
                            {
                                MovementVector.y = 0f;
                            }
                        }

                    }
                    else if (PreExpState == Exploring_States.Grounded)
                    {
                        // Going from Grounded to Airborne with nothing below, outside lava
                        // boarding, and button 0 unpressed for both arguments zeroes y. It also
                        // stores Time.time + Values[95] in Values[94] as a time stamp.
                        if (Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage && GroundBelow == false)
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1) && NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
                            {
                                MovementVector.y = 0f;
                                Values[94].ParamValue = Time.time + Values[95].ParamValue;
                            }
                        }
                    }

                    // Every entry into the air pushes the platform-edge check below back by
                    // PlatWallTime.
                    PlatWallStuckTimeHolder = Time.time + PlatWallTime;

                    PreExpState = Exploring_States.Airborne;
                }

                // PreAir follows y while it rises or holds. The first frame y drops below PreAir
                // sets Falling, which stays set until the Swinming, Grounded or Climbing block
                // clears it.
                CurAir = transform.position.y;
                WaterBottom = false;


                if (CurAir >= PreAir)
                {
                    PreAir = CurAir;
                }
                else
                {
                    Falling = true;
                }

                // After the delay, while exploring, a platform is searched 0.2 units to the right,
                // then 0.2 to the left. Once the player's x leaves that platform's BoxCollider
                // bounds, JustPlatformDroppingMethod runs and the delay restarts. Example: bounds
                // 4 to 8 on x, player at 8.1 triggers it.
                if (Over_State == Player_States.Exploring && Time.time > PlatWallStuckTimeHolder)
                {
                    if (TouchedPlatform == null)
                    {
                        if (CheckIfPlatAtM(transform.position + (transform.right * 0.2f)) != null)
                        {
                            TouchedPlatform = CheckIfPlatAtM(transform.position + (transform.right * 0.2f));
                        }
                        else if (CheckIfPlatAtM(transform.position + (transform.right * -0.2f)) != null)
                        {
                            TouchedPlatform = CheckIfPlatAtM(transform.position + (transform.right * -0.2f));
                        }
                    }

                    if (TouchedPlatform != null)
                    {
                        if (transform.position.x < TouchedPlatform.GetComponent<BoxCollider>().bounds.min.x || transform.position.x > TouchedPlatform.GetComponent<BoxCollider>().bounds.max.x)
                        {
                            JustPlatformDroppingMethod();
                            PlatWallStuckTimeHolder = Time.time + PlatWallTime;
                        }
                    }
                }

                // Exploring and the two lava boarding states use their own speed methods; any
                // other state lowers y by JumpReductor per second while y is above the gravity
                // floor.
                if (Over_State == Player_States.Exploring)
                {
                    JumpSpeedM();
                }
                else if (Over_State == Player_States.LavaBoarding || Over_State == Player_States.LavaBoardingDamage)
                {
                    SkateJumpSpeedM();
                }
                else if (MovementVector.y > Physics.gravity.y * AvityMult)
                {
                    MovementVector.y -= JumpReductor * Time.deltaTime;

                }

                // Falling without Jumped clears Jump_Enabler and sets NoJump; the Grounded block
                // uses NoJump to turn Jump_Enabler back on at landing.
                if (Falling == true && Jumped == false)
                {
                    Jump_Enabler = false;
                    NoJump = true;
                }

                // This runs after the check above, so a platform drop counts as an unjumped fall
                // from the next frame on.
                if (DroppedPlatform == true)
                {
                    Jumped = false;
                }

                // y is clamped at Physics.gravity.y * AvityMult after every branch above, so no
                // airborne frame ends with a faster fall than that floor.
                if (MovementVector.y <= Physics.gravity.y * AvityMult)
                {
                    MovementVector.y = Physics.gravity.y * AvityMult;
                }

            }

            if (Exp_State == Exploring_States.Grounded)
            {
                if (PreExpState != Exploring_States.Grounded)
                {
                    // Landing from the air plays CharacterSounds[2], spawns dust on both sides and
                    // rumbles for 0.2 unless Over_State is LooseLess; landing from water does the
                    // same with no state exception.
                    if (PreExpState == Exploring_States.Airborne)
                    {
                        if (Over_State != Player_States.LooseLess)
                        {
                            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
                            SpawnDustersM(Dusters.Both, false);
                            RumbleController(VibrationOn, 0.2f);

                        }
                    }
                    else if (PreExpState == Exploring_States.Swinming)
                    {
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
                        SpawnDustersM(Dusters.Both, false);
                        RumbleController(VibrationOn, 0.2f);

                    }
                    PreExpState = Exploring_States.Grounded;
                }

                NoLeftyRigtherMethod();


                // Every grounded frame resets the air and water trackers to the current height, so
                // the Airborne and Swinming blocks measure from where the player left the ground.
                InRapidWater = false;
                Falling = false;
                ChuteRelease = false;

                CurAir = transform.position.y;
                CurWater = transform.position.y;
                PreWater = transform.position.y;
                WaterAscend = false;
                WaterDescend = false;
                Jumped = false;

                // Ground vertical speed. Standing still on a ramp gives 0. Moving on a ramp gives
                // 0 while PreAir <= CurAir, unless Anims[24] or Anims[25] is playing, which leaves
                // y untouched. Moving down a ramp and any non-ramp ground get full gravity, halved
                // in water: -9.81 becomes -4.905.
                if (OnRamp == true && MovementVector.x == 0f)
                {
                    MovementVector.y = 0f;
                }
                else if (OnRamp == true && MovementVector.x != 0f)
                {
                    if (PreAir <= CurAir)
                    {
                        if (Animatrix.IsPlaying(Anims[25].Text) == false && Animatrix.IsPlaying(Anims[24].Text) == false)
                        {
                            MovementVector.y = 0f;
                        }
                    }
                    else
                    {
                        if (InWater == false)
                        {
                            MovementVector.y = Physics.gravity.y;
                        }

                        if (InWater == true)
                        {
                            MovementVector.y = Physics.gravity.y / 2f;
                        }

                    }

                }
                else
                {
                    if (InWater == false)
                    {
                        MovementVector.y = Physics.gravity.y;
                    }

                    if (InWater == true)
                    {
                        MovementVector.y = Physics.gravity.y / 2f;
                    }
                }

                // PreAir is updated only after the ramp test, so that test compares this frame's
                // height against the last frame's.
                if (PreAir != CurAir)
                {
                    PreAir = CurAir;
                }

                // Jump_Enabler is turned back on when button 0 is released on the ground for
                // either argument, or through NoJump on the first grounded frame after an unjumped
                // fall.
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 3))
                {
                    Jump_Enabler = true;
                }

                if (NoJump == true)
                {
                    Jump_Enabler = true;
                    NoJump = false;
                }

                // WaterBottom and WaterRestrict are always set opposite each other here: in water
                // WaterBottom is on and WaterRestrict off, on dry ground the reverse.
                if (InWater == true)
                {
                    WaterBottom = true;
                    WaterRestrict = false;
                }
                else
                {
                    WaterBottom = false;
                    WaterRestrict = true;
                }
            }
        }

        // Clearing TossedSounder outside Tossed lets the next toss play its damage sound once; the
        // Tossed case sets it after playing.
        if (Over_State != Player_States.Tossed)
        {
            if (TossedSounder == true)
            {
                TossedSounder = !TossedSounder;
            }
        }

        // While climbing, PreAir is kept 0.005 below the current height and Falling is cleared, so
        // an airborne frame right after a climb is read as rising, not falling.
        if (Over_State == Player_States.Climbing)
        {
            CurAir = transform.position.y;
            PreAir = transform.position.y - 0.005f;
            if (Falling) { Falling = false; }
        }



        // These three run in every state, before the per-state switch; InventoryDisplayer receives
        // the current Over_State.
        PlayerFailSafeRestore();
        InventoryDisplayer(Over_State);
        IdleTimeHolderM();

        switch (Over_State)
        {
            case Player_States.FacePlanting:
                // FacePlanting hands IdleAnimsFedM Anims[114] and Anims[115], each passed twice.
                IdleAnimsFedM(Anims[114].Text, Anims[115].Text, Anims[114].Text, Anims[115].Text);
                FacePlantingMethod();
                ShieldFailsafeM();
                break;
            case Player_States.Climbing:
                // Climbing reads the combined directional vector directly, whatever CurrentInput
                // is, and keeps the pause menu available.
                PauseMenuOn();
                if (ClimbState == ClimbingStates.Switching)
                {
                    // During a vine switch only x speed is kept; y and z are zeroed.
                    MovementVector = new Vector3(MovementVector.x, 0f, 0f);
                }

                float xlala = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x;

                float ylala = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;

                // Values[5] is the threshold on ylala and Values[6] the threshold on xlala. Up
                // past Values[5] climbs, unless x passes Values[6] the other way: on Left an x
                // below -Values[6] idles, on Right an x above Values[6] idles. With Values[6] 0.5
                // on Left, x -0.7 idles and x 0.3 climbs.
                if (ylala > Values[5].ParamValue && ClimbState != ClimbingStates.Switching)
                {
                    switch (ClimbSide)
                    {
                        case ClimbingSides.Left:
                            if (xlala > -Values[6].ParamValue)
                            {
                                VineUppingMethod();
                            }
                            else
                            {
                                VineIdlingMethod();
                            }
                            break;
                        case ClimbingSides.Right:
                            if (xlala < Values[6].ParamValue)
                            {
                                VineUppingMethod();
                            }
                            else
                            {
                                VineIdlingMethod();
                            }
                            break;
                    }

                }

                // Down past -Values[5] mirrors the upward case with VineDowningMethod, using the
                // same per-side x limits.
                if (ylala < -Values[5].ParamValue && ClimbState != ClimbingStates.Switching)
                {
                    switch (ClimbSide)
                    {
                        case ClimbingSides.Left:
                            if (xlala > -Values[6].ParamValue)
                            {
                                VineDowningMethod();
                            }
                            else
                            {
                                VineIdlingMethod();
                            }
                            break;
                        case ClimbingSides.Right:
                            if (xlala < Values[6].ParamValue)
                            {
                                VineDowningMethod();
                            }
                            else
                            {
                                VineIdlingMethod();
                            }
                            break;
                    }

                }

                // Inside the vertical threshold the player idles, or, while switching, completes
                // the switch once x passes Values[6] toward the other side. From Left an x above
                // Values[6] goes to Right with Anims[34]; from Right an x below -Values[6] goes to
                // Left with Anims[35].
                if ((ylala < Values[5].ParamValue && ylala > -Values[5].ParamValue) && ClimbState != ClimbingStates.Switching)
                {
                    VineIdlingMethod();
                }
                else if ((ylala < Values[5].ParamValue && ylala > -Values[5].ParamValue) && ClimbState == ClimbingStates.Switching)
                {
                    switch (ClimbSide)
                    {
                        case ClimbingSides.Left:
                            if (xlala > Values[6].ParamValue)
                            {
                                VineSwitchHoldM(Anims[34].Text, ClimbingStates.IdlingR, ClimbingSides.Right);
                            }
                            break;
                        case ClimbingSides.Right:
                            if (xlala < -Values[6].ParamValue)
                            {
                                VineSwitchHoldM(Anims[35].Text, ClimbingStates.IdlingL, ClimbingSides.Left);
                            }
                            break;
                    }
                }


                // These run after the hold check in the same frame. A push past Values[6] with
                // ylala below Values[5] starts VineSwitch1 for positive x or VineSwitch2 for
                // negative x, unless CantSwitchVine is set. A downward push also counts, since
                // only the upper limit is tested.
                if (xlala > Values[6].ParamValue && ylala < Values[5].ParamValue && CantSwitchVine == false)
                {
                    VineSwitch1();
                }

                if (xlala < -Values[6].ParamValue && ylala < Values[5].ParamValue && CantSwitchVine == false)
                {
                    VineSwitch2();
                }


                // A press of button 0 on the vine calls GroundJumpingPressMethod2, and holding it
                // calls JumpingHoldMethod, each for argument 1 or 3.
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                {
                    GroundJumpingPressMethod2();
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                {
                    JumpingHoldMethod();
                }
                break;
            case Player_States.Tossed:
                // The animation follows the sign of the rigidbody's x velocity: negative plays
                // Anims[4], positive Anims[3]; at exactly 0 the right and left flags choose
                // instead.
                if (GetComponent<Rigidbody>().velocity.x < 0f)
                {
                    Animatrix.Play(Anims[4].Text);
                }

                if (GetComponent<Rigidbody>().velocity.x > 0f)
                {
                    Animatrix.Play(Anims[3].Text);
                }

                if (GetComponent<Rigidbody>().velocity.x == 0f)
                {
                    if (right == true) { Animatrix.Play(Anims[4].Text); }
                    if (left == true) { Animatrix.Play(Anims[3].Text); }
                }

                // The damage sound plays on the first Tossed frame only; TossedSounder is reset
                // once the state ends.
                if (TossedSounder == false)
                {
                    PlayRandomDamageSound();
                    TossedSounder = true;
                }
                ShieldFailsafeM();
                break;
            case Player_States.Teleporting:
                DeactivateNumbers();
                Battle_HUD.SetActive(false);
                ShieldFailsafeM();
                break;
            case Player_States.Dead:
                // Dead disables the collider, plays Anims[11], hides the battle HUD, stops
                // movement, sets z to -3, clears the animation callback and then disables this
                // component, so Update is not called again while it stays disabled.
                GetComponent<Collider>().enabled = false;
                Animatrix.Play(Anims[11].Text);
                Battle_HUD.SetActive(false);
                MovementVector = Vector3.zero;
                transform.position = new Vector3(transform.position.x, transform.position.y, -3);
                Animatrix.AnimationCompleted = null;
                GetComponent<Explore_Movement>().enabled = false;
                break;
            case Player_States.Paused:
                // Paused and Interacting both zero x speed, run the idle animations and stop the
                // AudioSource every frame; only Paused also calls PauseMenuOn.
                PauseMenuOn();
                MovementVector.x = 0f;
                IdleAnimsMethod();
                GetComponent<AudioSource>().Stop();
                ShieldFailsafeM();
                break;
            case Player_States.Interacting:
                MovementVector.x = 0f;
                IdleAnimsMethod();
                GetComponent<AudioSource>().Stop();
                ShieldFailsafeM();
                break;
            case Player_States.Other:
                // Other and Spawning both set OtherCompleteDelegate as the animation completion
                // callback each frame; Other also runs the non-idle timer and the shield failsafe.
                TimeHolderForNonIdleAnimM();
                Animatrix.AnimationCompleted = OtherCompleteDelegate;
                ShieldFailsafeM();
                break;
            case Player_States.Spawning:
                Animatrix.AnimationCompleted = OtherCompleteDelegate;
                break;
            case Player_States.Exploring:
                // Exploring runs PauseMenuOn, then branches on CurrentInput; only MouseAndKey and
                // PcController have cases, so any other value moves nothing here.
                PauseMenuOn();

                switch (CurrentInput)
                {
                    case InputType.MouseAndKey:
                        #region KeyboarddForGamePads

                        switch (Exp_State)
                        {
                            case Exploring_States.Grounded:
                                // With keyboard input an IsHero player runs whenever x is past
                                // ±0.25. Others walk under ForcedWalk; otherwise they walk while
                                // button 21 is held and run when it is not.
                                if (IsHero == true)
                                {
                                    if (XInputter < -0.25f)
                                    {
                                        GroundMovementMethodLeft();
                                    }
                                    if (XInputter > 0.25f)
                                    {
                                        GroundMovementMethodRight();
                                    }
                                }
                                else
                                {
                                    if (ForcedWalk == true)
                                    {
                                        if (XInputter < -0.25f)
                                        {
                                            GroundMovementMethodWalkLeft();
                                        }
                                        if (XInputter > 0.25f)
                                        {
                                            GroundMovementMethodWalkRight();
                                        }
                                    }
                                    else
                                    {
                                        if (XInputter < -0.25f)
                                        {
                                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(21))
                                            {
                                                GroundMovementMethodWalkLeft();
                                            }
                                            else
                                            {
                                                GroundMovementMethodLeft();
                                            }
                                        }
                                        if (XInputter > 0.25f)
                                        {
                                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(21))
                                            {
                                                GroundMovementMethodWalkRight();
                                            }
                                            else
                                            {
                                                GroundMovementMethodRight();
                                            }
                                        }
                                    }
                                }


                                // The release handlers use overlapping ranges. x 0.1 calls
                                // NoRightGroundInput, NoLeftGroundInput and MakeIdle; x 0.6 calls
                                // only NoLeftGroundInput, and x -0.6 only NoRightGroundInput.
                                if (XInputter <= 0.25f)
                                {
                                    NoRightGroundInput();
                                }

                                if (XInputter >= -0.25f)
                                {
                                    NoLeftGroundInput();
                                }
                                if (XInputter <= 0.25f && XInputter >= -0.25f)
                                {
                                    MakeIdle();
                                }

                                // Holding button 0 while CheckCompareForBelowY is true calls
                                // PlatformDroppingMethod; the jump calls below are gated on that
                                // check being false.
                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                {

                                    if (CheckCompareForBelowY() == true)
                                    {
                                        PlatformDroppingMethod();

                                    }
                                }

                                LookUpAndDownMethod();
                                RunningSoundsMethod();

                                // Jumping and TalkToElizabethM are blocked while ForcedWalk or
                                // AfterPause is set. In water the water jump methods replace the
                                // ground ones. A press also needs UniversalJumpLimiter off, a hold
                                // does not.
                                if (ForcedWalk == false && AfterPause == false)
                                {
                                    if (InWater == true)
                                    {
                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false && NewInputListenerTaltezoScr.Instance.UniversalJumpLimiter == false)
                                            {
                                                WaterJumpingPressMethod();
                                            }
                                        }

                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false)
                                            {
                                                WaterJumpingMethod();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false && NewInputListenerTaltezoScr.Instance.UniversalJumpLimiter == false)
                                            {
                                                GroundJumpingPressMethod();
                                            }
                                        }

                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false)
                                            {
                                                JumpingHoldMethod();
                                            }
                                        }
                                    }

                                    // Keyboard talk uses button 9 going down; the controller block
                                    // uses the "LT axis" held while DialogScript is disabled.
                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(9))
                                    {
                                        TalkToElizabethM();
                                    }
                                }
                                break;
                            case Exploring_States.Swinming:
                                // Sideways swimming needs x beyond ±0.5 and picks the descend or
                                // ascend variant from the flags set in the Swinming physics block;
                                // with neither flag set, as after WaterBottom, these four calls do
                                // nothing.
                                if (XInputter > 0.5f && WaterDescend == true)
                                {
                                    WaterDescendMovementRight();
                                }

                                if (XInputter < -0.5f && WaterDescend == true)
                                {
                                    WaterDescendMovementLeft();
                                }

                                if (XInputter > 0.5f && WaterAscend == true)
                                {
                                    WaterAscendMovementRight();
                                }

                                if (XInputter < -0.5f && WaterAscend == true)
                                {
                                    WaterAscendMovementLeft();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                {
                                    if (CheckCompareForBelowY() == false && NewInputListenerTaltezoScr.Instance.UniversalJumpLimiter == false)
                                    {
                                        WaterJumpingPressMethod();
                                    }
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                {
                                    if (CheckCompareForBelowY() == false)
                                    {
                                        WaterJumpingMethod();
                                    }
                                }

                                // The keyboard swim release listens on both 1 and 3, like the
                                // controller block.
                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 3))
                                {
                                    WaterJumpReleaseMethod();
                                }

                                // Only an exact zero x calls InWaterStopper; a small non-zero x
                                // within ±0.25 only reaches the two release handlers below.
                                if (XInputter == 0f)
                                {
                                    InWaterStopper();
                                }

                                if (XInputter <= 0.25f)
                                {
                                    NoRightGroundInput();
                                }

                                if (XInputter >= -0.25f)
                                {
                                    NoLeftGroundInput();
                                }



                                // WaterAnimsManager runs on every swimming frame after the input
                                // handling above.
                                WaterAnimsManager();
                                break;
                            case Exploring_States.Airborne:

                                // In the air the release split is at 0 rather than ±0.25, so any
                                // non-zero x keeps one side's input, and steering needs x beyond
                                // ±0.5.
                                if (XInputter <= 0f)
                                {
                                    NoRightGroundInput();
                                }

                                if (XInputter >= 0f)
                                {
                                    NoLeftGroundInput();
                                }

                                if (XInputter > 0.5f)
                                {
                                    AirRightMovementMethod();
                                }

                                if (XInputter < -0.5f)
                                {
                                    AirLeftMovementMethod();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                {
                                    JumpingHoldMethod();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 3))
                                {
                                    // Releasing button 0 for either argument calls
                                    // JumpingReleaseMethod; the hold call above runs on each frame
                                    // it stays pressed.
                                    JumpingReleaseMethod();
                                }

                                if (XInputter == 0f)
                                {
                                    AirNoMovingMethod();
                                }

                                // These five air handlers run on every airborne frame, whatever
                                // the input, in the order shown.
                                AirHoldForceMethod();
                                JumpingAnimsControlMethod();
                                JumpingChuteAblingM();
                                ChuttingSoundsMethod();
                                CoyoteJumpingM();
                                break;
                        }

                        #endregion

                        break;

                    // The controller path splits x into zones: past ±0.65 runs, from ±0.25 to
                    // ±0.65 walks, so 0.5 walks and 0.8 runs. IsHero only runs and does nothing in
                    // the walk zone. ForcedWalk walks anywhere past ±0.25.
                    case InputType.PcController:
                        #region PcController

                        switch (Exp_State)
                        {
                            case Exploring_States.Grounded:
                                if (IsHero == true)
                                {
                                    if (XInputter < -0.65f)
                                    {
                                        GroundMovementMethodLeft();
                                    }
                                    if (XInputter > 0.65f)
                                    {
                                        GroundMovementMethodRight();
                                    }
                                }
                                else
                                {
                                    if (ForcedWalk == true)
                                    {
                                        if (XInputter < -0.25f)
                                        {
                                            GroundMovementMethodWalkLeft();
                                        }
                                        if (XInputter > 0.25f)
                                        {
                                            GroundMovementMethodWalkRight();
                                        }
                                    }
                                    else
                                    {
                                        if (XInputter < -0.65f)
                                        {
                                            GroundMovementMethodLeft();
                                        }
                                        if (XInputter > 0.65f)
                                        {
                                            GroundMovementMethodRight();
                                        }

                                        // The lower bound is inclusive, so exactly -0.65 walks and
                                        // exactly 0.65 walks too.
                                        if (XInputter < -0.25f && XInputter >= -0.65f)
                                        {
                                            GroundMovementMethodWalkLeft();
                                        }
                                        if (XInputter > 0.25f && XInputter <= 0.65f)
                                        {
                                            GroundMovementMethodWalkRight();
                                        }
                                    }
                                }


                                // Release, idle, platform drop, look and running sound handling
                                // below match the keyboard block exactly.
                                if (XInputter <= 0.25f)
                                {
                                    NoRightGroundInput();
                                }

                                if (XInputter >= -0.25f)
                                {
                                    NoLeftGroundInput();
                                }
                                if (XInputter <= 0.25f && XInputter >= -0.25f)
                                {
                                    MakeIdle();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                {

                                    if (CheckCompareForBelowY() == true)
                                    {
                                        PlatformDroppingMethod();
                                    }
                                }

                                LookUpAndDownMethod();
                                RunningSoundsMethod();

                                // Same ForcedWalk and AfterPause gate as the keyboard block; only
                                // the talk check at the end differs.
                                if (ForcedWalk == false && AfterPause == false)
                                {
                                    if (InWater == true)
                                    {
                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false && NewInputListenerTaltezoScr.Instance.UniversalJumpLimiter == false)
                                            {
                                                WaterJumpingPressMethod();
                                            }
                                        }

                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false)
                                            {
                                                WaterJumpingMethod();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false && NewInputListenerTaltezoScr.Instance.UniversalJumpLimiter == false)
                                            {
                                                GroundJumpingPressMethod();
                                            }
                                        }

                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                        {
                                            if (CheckCompareForBelowY() == false)
                                            {
                                                JumpingHoldMethod();
                                            }
                                        }
                                    }

                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("LT axis") && GetComponent<DialogScript>().enabled == false)
                                    {
                                        TalkToElizabethM();
                                    }
                                }

                                break;
                            case Exploring_States.Swinming:
                                // Swimming with a controller uses the same ±0.5 steering, button 0
                                // press, hold and release, and ±0.25 release ranges as the
                                // keyboard block.
                                if (XInputter > 0.5f && WaterDescend == true)
                                {
                                    WaterDescendMovementRight();
                                }

                                if (XInputter < -0.5f && WaterDescend == true)
                                {
                                    WaterDescendMovementLeft();
                                }

                                if (XInputter > 0.5f && WaterAscend == true)
                                {
                                    WaterAscendMovementRight();
                                }

                                if (XInputter < -0.5f && WaterAscend == true)
                                {
                                    WaterAscendMovementLeft();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                                {
                                    if (CheckCompareForBelowY() == false && NewInputListenerTaltezoScr.Instance.UniversalJumpLimiter == false)
                                    {
                                        WaterJumpingPressMethod();
                                    }
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                {
                                    if (CheckCompareForBelowY() == false)
                                    {
                                        WaterJumpingMethod();
                                    }
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 3))
                                {
                                    WaterJumpReleaseMethod();
                                }

                                if (XInputter == 0f)
                                {
                                    InWaterStopper();
                                }

                                if (XInputter <= 0.25f)
                                {
                                    NoRightGroundInput();
                                }

                                if (XInputter >= -0.25f)
                                {
                                    NoLeftGroundInput();
                                }



                                WaterAnimsManager();
                                break;
                            case Exploring_States.Airborne:

                                // Airborne controller handling matches the keyboard block line for
                                // line.
                                if (XInputter <= 0f)
                                {
                                    NoRightGroundInput();
                                }

                                if (XInputter >= 0f)
                                {
                                    NoLeftGroundInput();
                                }

                                if (XInputter > 0.5f)
                                {
                                    AirRightMovementMethod();
                                }

                                if (XInputter < -0.5f)
                                {
                                    AirLeftMovementMethod();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                                {
                                    JumpingHoldMethod();
                                }

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 3))
                                {
                                    JumpingReleaseMethod();
                                }

                                if (XInputter == 0f)
                                {
                                    AirNoMovingMethod();
                                }

                                AirHoldForceMethod();
                                JumpingAnimsControlMethod();
                                JumpingChuteAblingM();
                                ChuttingSoundsMethod();
                                CoyoteJumpingM();
                                break;
                        }

                        #endregion
                        break;
                }
                break;
            case Player_States.Fighting:
                // CombatOtherObjtsManagerM runs every fighting frame; every battle state except
                // Bursting then goes to NonBurstOverCombatM.
                CombatOtherObjtsManagerM();

                switch (CurrBattleState)
                {
                    case PlayerBattleStates.Airborne:
                        NonBurstOverCombatM();
                        break;
                    case PlayerBattleStates.Damaged:
                        NonBurstOverCombatM();
                        break;
                    case PlayerBattleStates.Grounded:
                        NonBurstOverCombatM();
                        break;
                    case PlayerBattleStates.Ducking:
                        NonBurstOverCombatM();
                        break;
                    case PlayerBattleStates.Bursting:
                        BurstingOverCombatM();
                        break;
                }

                break;
            case Player_States.LavaBoarding:

                // With ground below the skating press handler runs, otherwise the release handler;
                // MovementVector is then replaced by SkatingGroungSpeedM's result on every frame.
                if (GroundBelow == true)
                {
                    SkatingJumpPressM();
                }
                else
                {
                    SkatingJumpReleaseM();
                }

                MovementVector = SkatingGroungSpeedM();
                SkatingAnimsManagerM();
                SkateRottingM();

                break;
            case Player_States.LavaBoardingDamage:

                // Each side's damage animation stops AuSource2 through Trackingtong only on a
                // frame where that animation is not yet playing, then plays it every frame.
                switch (SkateDirection)
                {
                    case SkatingDirections.GoingRight:
                        if (Animatrix.IsPlaying(Anims[123].Text) == false) { Trackingtong.AuSourceStopper(AuSource2); }
                        Animatrix.Play(Anims[123].Text);
                        break;
                    case SkatingDirections.GoingLeft:
                        if (Animatrix.IsPlaying(Anims[122].Text) == false) { Trackingtong.AuSourceStopper(AuSource2); }
                        Animatrix.Play(Anims[122].Text);
                        break;
                }

                // Values[18] is compared as a time stamp: once Time.time reaches it,
                // MovementVector takes the rigidbody's velocity and the state goes back to
                // LavaBoarding.
                if (Time.time >= Values[18].ParamValue)
                {
                    MovementVector = GetComponent<Rigidbody>().velocity;
                    Over_State = Player_States.LavaBoarding;
                }

                break;
        }

    }

}
