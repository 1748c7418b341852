/*
 * Per-frame helpers for the player controller: air steering, jump rise and fall, air braking and
 * water sinking; vine climbing and switching sides; idle or tired animations chosen from
 * InteractState, health and stamina; and shield placement and state. Apart from an upward impulse,
 * vine snapping and shield placement, they work by writing shared fields that other parts of the
 * class read, such as MovementVector, ClimbState, ClimbSide, Jumped, Over_State, CurrStamina,
 * Countering, Defending and the Rigidbody constraints. Tuning numbers come from the Values list by
 * index, and clips and sounds come from Anims and CharacterSounds by index, so those lists must
 * hold every index used here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public partial class Explore_Movement : MonoBehaviour
{

	/// <summary>
	/// Steers left while airborne, and only when Righty is false. It seeds a zero x speed with a
	/// small leftward start, clamps x to a leftward cap, then accelerates left per second. The cap
	/// and the acceleration use the Values[51..53] factors when ChuteRelease is set and IsHero is
	/// not; otherwise the cap uses JumpDragger. Because the clamp runs before the subtraction, x
	/// can end a frame slightly past the cap. Example: Movement_Speed 5 and JumpDragger 1.2 give a
	/// cap of -6, and x -6.5 is first set to -6 and then reduced again.
	/// </summary>
	void AirLeftMovementMethod()
    {
        {

            // With Righty set, nothing changes, not even the facing flags below.
            if (!Righty)
            {
                if (ChuteRelease && !IsHero)
                {
                    if (MovementVector.x == 0)
                    {
                        // A speed of exactly 0 gets a leftward seed so the sign tests below see
                        // motion; e.g. Movement_Speed 5, Values[101] 10 and Values[102] 2 give -1.
                        MovementVector.x = -(Movement_Speed / Values[101].ParamValue * Values[102].ParamValue);
                    }
                    if (MovementVector.x <= -(Movement_Speed * Values[51].ParamValue))
                    {
                        MovementVector.x = -(Movement_Speed * Values[51].ParamValue);
                    }
                    if (MovementVector.x >= 0)
                    {
                        // x still zero or positive means the player is moving right, so reversing
                        // also multiplies in AirPiqueBooster and Values[53] on top of the normal
                        // rate.
                        MovementVector.x -= Movement_Speed * Values[97].ParamValue * AirPiqueBooster * Values[52].ParamValue * Values[53].ParamValue * Time.deltaTime;
                    }
                    else
                    {
                        MovementVector.x -= Movement_Speed * Values[97].ParamValue * Values[52].ParamValue * Time.deltaTime;
                    }

                }
                else
                {
                    if (MovementVector.x == 0)
                    {
                        MovementVector.x = -(Movement_Speed / Values[101].ParamValue * Values[102].ParamValue);
                    }
                    // Without the chute, the leftward cap is Movement_Speed scaled by JumpDragger
                    // instead of Values[51].
                    if (MovementVector.x <= -(Movement_Speed * JumpDragger))
                    {
                        MovementVector.x = -(Movement_Speed * JumpDragger);
                    }
                    if (MovementVector.x >= 0)
                    {
                        MovementVector.x -= Movement_Speed * Values[97].ParamValue * AirPiqueBooster * Time.deltaTime;
                    }
                    else
                    {
                        MovementVector.x -= Movement_Speed * Values[97].ParamValue * Time.deltaTime;
                    }
                }

                // The facing flags are written after the speed update; IdleAnimsFedM reads left
                // and right to pick which clip to play.
                left = true;
                right = false;
                Lefty = true;
            }

        }
    }
    /// <summary>
    /// Updates vertical speed each frame. Before Jumped is set, scaled gravity accumulates. After
    /// Jumped, if both unpressed checks for button 0 (on indexes 1 and 3) report true, vy decays by
    /// JumpReductor per second down to the floor gravity.y * AvityMult. Otherwise, while Falling
    /// with ChuteRelease and not IsHero, vy is held inside a band around gravity.y * Values[48]. In
    /// every other case the same decay to the floor applies.
    /// </summary>
    void JumpSpeedM()
    {
        if (!Jumped)
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1)
                || NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
            {
            }
            else
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3))
                {
                }
            }
            // gravity.y is negative, so this pulls down; e.g. -9.81 with Values[55] 2 takes 19.62
            // off vy each second.
            MovementVector.y += Physics.gravity.y * Values[55].ParamValue * Time.deltaTime;
        }
        else
        {
            if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 1) && NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 3))
            {
                // The floor stops the decay once reached. With gravity -9.81 and AvityMult 2, vy
                // settles near -19.62, and the last step may pass it by one frame's decrement.
                if (MovementVector.y > Physics.gravity.y * AvityMult)
                {
                    MovementVector.y -= JumpReductor * Time.deltaTime;
                }
            }
            else
            {
                if (Falling && ChuteRelease && !IsHero)
                {
                    // Above the band's top, descent is eased by subtracting JumpReductor minus
                    // Values[50]. Example: gravity -9.81, Values[48] 0.3 and Values[49] 0.5 give a
                    // top of -2.443.
                    if (MovementVector.y > Physics.gravity.y * Values[48].ParamValue + Values[49].ParamValue)
                    {
                        MovementVector.y -= (JumpReductor - Values[50].ParamValue) * Time.deltaTime;
                    }
                    else
                    {
                        // The lower edge subtracts Values[49] times deltaTime rather than
                        // Values[49]. With the same numbers and dt 0.016 it is about -2.951, and
                        // below it vy is pushed up by Values[50] per second.
                        if (MovementVector.y < Physics.gravity.y * Values[48].ParamValue - Values[49].ParamValue * Time.deltaTime)
                        {
                            MovementVector.y += Values[50].ParamValue * Time.deltaTime;
                        }
                    }
                }
                else
                {
                    if (MovementVector.y > Physics.gravity.y * AvityMult)
                    {
                        MovementVector.y -= JumpReductor * Time.deltaTime;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Commits the jump once vy has dropped to Values[58] or below. This method only ever sets
    /// Jumped and never clears it.
    /// </summary>
    void JumpingHoldMethod()
    {
        if (MovementVector.y <= Values[58].ParamValue)
        {
            Jumped = true;
        }
    }
    /// <summary>
    /// While the jump is not yet committed and either clip at Anims index 24 or 25 is playing, vy
    /// is scaled by Values[57] (e.g. 8 × 0.5 = 4) and Jumped and Jump_Enabler are set. The next
    /// JumpSpeedM call then uses its decay branches instead of plain gravity.
    /// </summary>
    void JumpingReleaseMethod()
    {
        if (!Jumped)
        {
            if (Animatrix.IsPlaying(Anims[24].Text) || Animatrix.IsPlaying(Anims[25].Text))
            {

                MovementVector.y *= Values[57].ParamValue;
                Jumped = true;
                Jump_Enabler = true;
            }
        }
    }
    /// <summary>
    /// Pins vy to Jump_Speed after Jumped, but only until a cutoff of Max_Jump_Time minus 0.55 of
    /// Jump_Time (Jump_Time / 8 * 4.4).
    /// </summary>
    void SmallJumpMethod()
    {
        // Example: Max_Jump_Time 10 and Jump_Time 2 give 2 / 8 * 4.4 = 1.1, so vy is held only
        // while Time.time < 8.9.
        if(Jumped && Time.time < Max_Jump_Time - Jump_Time / 8 * 4.4f)
        {
            MovementVector.y = Jump_Speed;
        }
    }

    /// <summary>
    /// Brakes horizontal speed toward zero at AirBrakes per second and snaps it to exactly 0 inside
    /// the band ±GroundZeroBrakeOffset, so a fixed step cannot flip the sign back and forth.
    /// Example: offset 0.2, AirBrakes 10 and dt 0.02 take x from 0.5 to 0.3 to 0.1, and then to 0.
    /// </summary>
    void AirNoMovingMethod()
    {
        {
            if (MovementVector.x > 0 + GroundZeroBrakeOffset)
            {
                MovementVector.x -= AirBrakes  * Time.deltaTime;
            }
            else
            {
                if (MovementVector.x < 0 - GroundZeroBrakeOffset)
                {
                    MovementVector.x += AirBrakes * Time.deltaTime;
                }
                else
                {
                    MovementVector.x = 0;
                }
            }
        }
    }

    /// <summary>
    /// Gives one upward impulse per jump while Falling, Airborne and Jumped. JumpHelper counts the
    /// uses and blocks further impulses once it reaches 1; nothing in this method resets it.
    /// </summary>
    void AirHoldForceMethod()
    {
        if (Falling)
        {
            if (Exp_State == Explore_Movement.Exploring_States.Airborne && JumpHelper < 1)
            {
                if (Jumped)
                {

                    JumpHelper = JumpHelper + 1;
                    // ForceMode.Impulse changes the body's velocity at once by FuerzaSuspension
                    // divided by its mass.
                    GetComponent<Rigidbody>().AddForce(Vector3.up * FuerzaSuspension, ForceMode.Impulse);
                }
            }
        }

    }

    /// <summary>
    /// Watchdog for the Tossed state, and it must run every frame for its timer to be checked.
    /// While not Tossed, it stores the current Over_State in FailSafeState and keeps the mode at
    /// StoppedFailSafe, so the stored state is never Tossed. The first Tossed call starts a timer
    /// of FailSafeTime seconds. When the timer expires, it restores the stored state if that was
    /// Exploring or Fighting, and otherwise forces Exploring.
    /// </summary>
    void PlayerFailSafeRestore()
    {
        if (Over_State != Explore_Movement.Player_States.Tossed)
        {
            FailSafeState = Over_State;
            if(FailSafeStateMode != FailsafeStates.StoppedFailSafe)
            {
                FailSafeStateMode = FailsafeStates.StoppedFailSafe;
            }
        }
        else
        {
            if (Over_State == Explore_Movement.Player_States.Tossed)
            {
                if (FailSafeStateMode == FailsafeStates.StoppedFailSafe)
                {
                    // Example: tossed at t 10 with FailSafeTime 3 means the restore happens on the
                    // first call at or after t 13.
                    FailSafeRestoreTime = Time.time + FailSafeTime;
                    FailSafeStateMode = FailsafeStates.StartedFailSafe;
                }
                else
                {
                    if (FailSafeStateMode == FailsafeStates.StartedFailSafe)
                    {
                        if (Time.time >= FailSafeRestoreTime)
                        {
                            // Only Exploring and Fighting are restored as they were; any other
                            // stored state falls back to Exploring.
                            if (FailSafeState != Player_States.Exploring && FailSafeState != Explore_Movement.Player_States.Fighting)
                            {
                                Over_State = Player_States.Exploring;
                            }
                            else { Over_State = FailSafeState; }
                            FailSafeStateMode = FailsafeStates.StoppedFailSafe;
                        }
                    }
                    else
                    {
                        if (FailSafeStateMode == FailsafeStates.StoppedFailSafe)
                        {
                            if(Over_State == Explore_Movement.Player_States.Tossed)
                            {
                                Over_State = Player_States.Exploring;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false only while the hold window set by TimeHolderForNonIdleAnimM is still open and
    /// one of the interaction clips (Anims 98–105, 108–113, 120, 121, 134, 135) or one of the two
    /// clips named by string is playing. In every other case it returns true.
    /// </summary>
    bool CheckIfPlayerIsNotPlayingAnyIdleAnimM()
    {
        bool Checker = true;
        if(Time.time < NonIdleTimeHolder)
        {
            // The highest index read is 135, which needs at least 136 entries. A shorter list
            // skips the clip test, and the method returns true.
            if(Anims.Count >= 136)
            {
                if(Animatrix.IsPlaying(Anims[98].Text) || Animatrix.IsPlaying(Anims[99].Text) || Animatrix.IsPlaying(Anims[100].Text) || Animatrix.IsPlaying(Anims[101].Text) || Animatrix.IsPlaying(Anims[102].Text) || Animatrix.IsPlaying(Anims[103].Text) || Animatrix.IsPlaying(Anims[104].Text)
                    || Animatrix.IsPlaying(Anims[105].Text) || Animatrix.IsPlaying(Anims[108].Text) || Animatrix.IsPlaying(Anims[109].Text) || Animatrix.IsPlaying(Anims[112].Text) || Animatrix.IsPlaying(Anims[113].Text) || Animatrix.IsPlaying(Anims[110].Text) || Animatrix.IsPlaying(Anims[111].Text)
                    || Animatrix.IsPlaying(Anims[120].Text) || Animatrix.IsPlaying(Anims[121].Text) || Animatrix.IsPlaying(Anims[134].Text) || Animatrix.IsPlaying(Anims[135].Text) || Animatrix.IsPlaying("Final Blow") || Animatrix.IsPlaying("Elizabeth Dropping"))
                {
                    Checker = false;
                }
            }
        }
        return Checker;
    }
    /// <summary>
    /// Opens a window of NonIdleHoldTime seconds from now. Interaction states call this on every
    /// IdleAnimsMethod pass, so the window keeps moving forward until the state ends.
    /// </summary>
    void TimeHolderForNonIdleAnimM()
    {
        NonIdleTimeHolder = Time.time + NonIdleHoldTime;
    }
    /// <summary>
    /// Picks the idle clip pair from InteractState. NullHolding and Normal take the normal pair
    /// from the turner methods and Anims 96/97 as the tired pair. Each other listed state passes
    /// its own pair for both roles, so tiredness outside a fight does not change its clip, and it
    /// also refreshes the non-idle hold window. A state with no case leaves the animation
    /// untouched.
    /// </summary>
    public void IdleAnimsMethod()
    {
        switch (InteractState)
        {
            case InteractingStates.NullHolding:
                IdleAnimsFedM(IdleAnimLeftTurnerM(), IdleAnimRightTurnerM(), Anims[96].Text, Anims[97].Text);
                break;
            case InteractingStates.Normal:
                IdleAnimsFedM(IdleAnimLeftTurnerM(), IdleAnimRightTurnerM(), Anims[96].Text, Anims[97].Text);

                break;
            case InteractingStates.Scared:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[98].Text, Anims[99].Text, Anims[98].Text, Anims[99].Text);
                break;
            case InteractingStates.Shocked:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[100].Text, Anims[101].Text, Anims[100].Text, Anims[101].Text);
                break;
            case InteractingStates.Nodding:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[102].Text, Anims[103].Text, Anims[102].Text, Anims[103].Text);
                break;
            case InteractingStates.TalkingToLiza:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[104].Text, Anims[105].Text, Anims[104].Text, Anims[105].Text);
                break;
            case InteractingStates.FacePlanting:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[108].Text, Anims[109].Text, Anims[108].Text, Anims[109].Text);
                break;
            case InteractingStates.InmeaditeLiza:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[112].Text, Anims[113].Text, Anims[112].Text, Anims[113].Text);
                break;
            case InteractingStates.Yay:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[110].Text, Anims[111].Text, Anims[110].Text, Anims[111].Text);
                break;
            case InteractingStates.Greeting:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[120].Text, Anims[121].Text, Anims[120].Text, Anims[121].Text);
                break;
            case InteractingStates.Laughing:
                TimeHolderForNonIdleAnimM();
                IdleAnimsFedM(Anims[134].Text, Anims[135].Text, Anims[134].Text, Anims[135].Text);
                break;

        }
        // Edge check on PreInterState, so a state's sound plays once per change instead of every
        // frame.
        if (PreInterState != InteractState)
        {
            InteractAnimsSoundMakerM();
            PreInterState = InteractState;
        }
    }
    /// <summary>
    /// In this switch, only FacePlanting plays anything: CharacterSounds[25] on this object through
    /// Trackingtong. States without a case, such as Greeting and Laughing, do nothing here.
    /// </summary>
    void InteractAnimsSoundMakerM()
    {
        switch (InteractState)
        {
            case InteractingStates.Normal:

                break;
            case InteractingStates.Scared:
                break;
            case InteractingStates.Shocked:

                break;
            case InteractingStates.Nodding:

                break;
            case InteractingStates.TalkingToLiza:

                break;
            case InteractingStates.FacePlanting:
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[25].Clip);
                break;
            case InteractingStates.InmeaditeLiza:

                break;
            case InteractingStates.Yay:

                break;
        }
    }
    /// <summary>
    /// Shows or hides the tired balloon. SetActive is called only when the active state differs,
    /// and a null balloon is ignored.
    /// </summary>
    public void TiredBalloonMakerM(bool ToMake)
    {
        if(TiredBalloon != null)
        {
            if(TiredBalloon.activeInHierarchy != ToMake)
            {
                TiredBalloon.SetActive(ToMake);
            }
        }
    }
    /// <summary>
    /// Plays an idle clip for whichever facing flags are set; if both left and right are set, the
    /// left clip is played last. The player counts as tired when health is below
    /// Lifer.MinLifeForTired or stamina is below Values[20] or Values[21]. In a fight, a tired
    /// player plays Anims 132/133 and shows the balloon only when stamina, not health, is the
    /// cause. Outside a fight, the tired case uses the special pair. Off the ground, every branch
    /// plays Anims 26/27 through Animatrix.Play directly.
    /// </summary>
    void IdleAnimsFedM(string LeftNormal, string RightNormal, string LeftSpecial, string RightSpecial)
    {
        // Example: Values[20] 30, Values[21] 20 and stamina 25 count as tired, because 25 is below
        // 30.
        if (Lifer.CurrentHealth < Lifer.MinLifeForTired || CurrStamina < Values[20].ParamValue || CurrStamina < Values[21].ParamValue)
        {
            if (Over_State == Player_States.Fighting)
            {
                if(CurrStamina < Values[20].ParamValue || CurrStamina < Values[21].ParamValue)
                {
                    TiredBalloonMakerM(true);
                }
                if (right)
                {
                    {
                        if (GroundBelow)
                        {
                            Trackingtong.MakeAnimPlay(Animatrix, Anims[133].Text);
                        }
                        else
                        {
                            Animatrix.Play(Anims[27].Text);
                        }
                    }
                }
                if (left)
                {
                    {
                        if (GroundBelow)
                        {
                            Trackingtong.MakeAnimPlay(Animatrix, Anims[132].Text);
                        }
                        else
                        {
                            Animatrix.Play(Anims[26].Text);
                        }
                    }
                }
            }
            else
            {
                if (right)
                {
                    {
                        if (GroundBelow)
                        {
                            Trackingtong.MakeAnimPlay(Animatrix, RightSpecial);
                        }
                        else
                        {
                            Animatrix.Play(Anims[27].Text);
                        }
                    }
                }
                if (left)
                {
                    {
                        if (GroundBelow)
                        {
                            Trackingtong.MakeAnimPlay(Animatrix, LeftSpecial);
                        }
                        else
                        {
                            Animatrix.Play(Anims[26].Text);
                        }
                    }
                }
            }

        }
        else
        {
            // The balloon is hidden only in a fight; outside one it is left as it was.
            if (Over_State == Player_States.Fighting)
            {
                TiredBalloonMakerM(false);
            }
            if (right)
            {
                {
                    if (GroundBelow)
                    {
                        Trackingtong.MakeAnimPlay(Animatrix, RightNormal);
                    }
                    else
                    {
                        Animatrix.Play(Anims[27].Text);
                    }
                }
            }
            if (left)
            {
                {
                    if (GroundBelow)
                    {
                        Trackingtong.MakeAnimPlay(Animatrix, LeftNormal);
                    }
                    else
                    {
                        Animatrix.Play(Anims[26].Text);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts a clip only when it is not already playing, so per-frame calls leave a running clip
    /// alone.
    /// </summary>
    void MakeAnimatirxPlay(string Anim)
    {
        if(!Animatrix.IsPlaying(Anim))
        {
            Animatrix.Play(Anim);
        }
    }
    /// <summary>
    /// Climbs up while y is below Values[3]. It sets UppingL or UppingR by ClimbSide, plays the
    /// matching clip and sets an upward speed of Values[4]. At or above the limit, it switches to
    /// the idle state and clip, zeroes the speed and stops the loop sound. The constraints free
    /// both X and Y position so the body can move during the climb.
    /// </summary>
    void VineUppingMethod()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        if (transform.position.y < Values[3].ParamValue)
        {
            switch (ClimbSide)
            {
                case ClimbingSides.Left:
                    ClimbState = ClimbingStates.UppingL;
                    MakeAnimatirxPlay(Anims[28].Text);
                    MovementVector = new Vector3(0, Values[4].ParamValue, 0);
                    break;
                case ClimbingSides.Right:
                    ClimbState = ClimbingStates.UppingR;
                    MakeAnimatirxPlay(Anims[29].Text);
                    MovementVector = new Vector3(0, Values[4].ParamValue, 0);
                    break;
            }
            // The climb loop, CharacterSounds[49], starts when AuSource1 is silent, or replaces a
            // different clip that is playing. If it is already playing, it is left running so it
            // does not restart every frame.
            if (!AuSource1.isPlaying)
            {
                AuSource1.loop = true;
                AuSource1.clip = CharacterSounds[49].Clip;
                AuSource1.Play();
            }
            else
            {
                if (AuSource1.clip != CharacterSounds[49].Clip)
                {
                    AuSource1.loop = true;
                    AuSource1.clip = CharacterSounds[49].Clip;
                    AuSource1.Play();
                }
            }
        }
        else{
            switch (ClimbSide)
            {
                case ClimbingSides.Left:
                    ClimbState = ClimbingStates.IdlingL;
                    MakeAnimatirxPlay(Anims[30].Text);
                    MovementVector = new Vector3(0, 0, 0);
                    break;
                case ClimbingSides.Right:
                    ClimbState = ClimbingStates.IdlingR;
                    MakeAnimatirxPlay(Anims[31].Text);
                    MovementVector = new Vector3(0, 0, 0);
                    break;
            }
            AuSource1.loop = false;
            AuSource1.clip = CharacterSounds[49].Clip;
            AuSource1.Stop();
        }
    }
    /// <summary>
    /// Mirror of climbing up: lower limit Values[2], speed -Values[4], clips Anims 32/33 and the
    /// same idle fallback. Example: Values[2] 1.5 and y 1.4 fall through to idle with zero speed.
    /// </summary>
    void VineDowningMethod()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        if (transform.position.y > Values[2].ParamValue)
        {
            switch (ClimbSide)
            {
                case ClimbingSides.Left:
                    ClimbState = ClimbingStates.DowningL;
                    MakeAnimatirxPlay(Anims[32].Text);
                    MovementVector = new Vector3(0, -Values[4].ParamValue, 0);
                    break;
                case ClimbingSides.Right:
                    ClimbState = ClimbingStates.DowningR;
                    MakeAnimatirxPlay(Anims[33].Text);
                    MovementVector = new Vector3(0, -Values[4].ParamValue, 0);
                    break;
            }
            if (!AuSource1.isPlaying)
            {
                AuSource1.loop = true;
                AuSource1.clip = CharacterSounds[49].Clip;
                AuSource1.Play();
            }
            else
            {
                if (AuSource1.clip != CharacterSounds[49].Clip)
                {
                    AuSource1.loop = true;
                    AuSource1.clip = CharacterSounds[49].Clip;
                    AuSource1.Play();
                }
            }
        }
        else
        {
            switch (ClimbSide)
            {
                case ClimbingSides.Left:
                    ClimbState = ClimbingStates.IdlingL;
                    MakeAnimatirxPlay(Anims[30].Text);
                    MovementVector = new Vector3(0, 0, 0);
                    break;
                case ClimbingSides.Right:
                    ClimbState = ClimbingStates.IdlingR;
                    MakeAnimatirxPlay(Anims[31].Text);
                    MovementVector = new Vector3(0, 0, 0);
                    break;
            }
            AuSource1.loop = false;
            AuSource1.clip = CharacterSounds[49].Clip;
            AuSource1.Stop();
        }
    }
    /// <summary>
    /// Holds the player on the vine. Unlike the moving methods, it also freezes Y position, then
    /// stops the loop sound and sets the idle state and clip for the current side.
    /// </summary>
    void VineIdlingMethod()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ
            | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
        AuSource1.loop = false;
        AuSource1.clip = CharacterSounds[49].Clip;
        AuSource1.Stop();
        switch (ClimbSide)
        {
            case ClimbingSides.Left:
                ClimbState = ClimbingStates.IdlingL;
                MakeAnimatirxPlay(Anims[30].Text);
                MovementVector = new Vector3(0, 0, 0);
                break;
            case ClimbingSides.Right:
                ClimbState = ClimbingStates.IdlingR;
                MakeAnimatirxPlay(Anims[31].Text);
                MovementVector = new Vector3(0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Commits the given climb state and side only when the shown sprite matches the last frame of
    /// the current clip. Before that point a call changes nothing. The new constraints free Y again
    /// so climbing can resume.
    /// </summary>
    void VineSwitchHoldM(string Anim, ClimbingStates ToState, ClimbingSides ToSide)
    {
        {
            if (Spritter.spriteId == Animatrix.CurrentClip.frames[Animatrix.CurrentClip.frames.Length - 1].spriteId)
            {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                ClimbState = ToState;
                ClimbSide = ToSide;
            }
        }
    }
    /// <summary>
    /// Starts a right-to-left switch and acts only while ClimbSide is Right. It snaps x through
    /// VineSwitch0, stops movement and freezes Y. Sound 50 plays only on entering Switching, so it
    /// does not repeat every frame. Anims 35 then plays, and VineSwitch2Delgate finishes the switch
    /// when the clip completes.
    /// </summary>
    void VineSwitch2()
    {
        if (ClimbSide == ClimbingSides.Right)
        {
            VineSwitch0();
            MovementVector = new Vector3(0, 0, 0);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ
            | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
            if (ClimbState != ClimbingStates.Switching)
            {
                Trackingtong.PlayPlayerSoundM(50);
            }
            ClimbState = ClimbingStates.Switching;
            MakeAnimatirxPlay(Anims[35].Text);
            // Plain assignment replaces whatever completion callback was set before.
            Animatrix.AnimationCompleted = VineSwitch2Delgate;
        }
    }
    /// <summary>
    /// Completion callback: lands on the left side in IdlingL and frees Y movement again.
    /// </summary>
    void VineSwitch2Delgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        ClimbState = ClimbingStates.IdlingL;
        ClimbSide = ClimbingSides.Left;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }
    /// <summary>
    /// Mirror of VineSwitch2 for left to right: it plays Anims 34 and lets VineSwitch1Delgate
    /// finish on the right side.
    /// </summary>
    void VineSwitch1()
    {
        if (ClimbSide == ClimbingSides.Left)
        {
            VineSwitch0();
            MovementVector = new Vector3(0, 0, 0);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ
            | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
            if (ClimbState != ClimbingStates.Switching)
            {
                Trackingtong.PlayPlayerSoundM(50);
            }
            ClimbState = ClimbingStates.Switching;
            MakeAnimatirxPlay(Anims[34].Text);
            Animatrix.AnimationCompleted = VineSwitch1Delgate;
        }
    }
    /// <summary>
    /// Completion callback for the left-to-right switch: sets IdlingR and Right, and frees Y
    /// movement.
    /// </summary>
    void VineSwitch1Delgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        ClimbState = ClimbingStates.IdlingR;
        ClimbSide = ClimbingSides.Right;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }
    /// <summary>
    /// Snaps x to a vine position chosen by the current sprite name. The left idle sprite gives
    /// Values[0], the right idle sprite gives Values[1], and the side-change sprite gives their
    /// midpoint. Any other sprite leaves x unchanged, and y and z are always kept.
    /// </summary>
    void VineSwitch0()
    {
        if (Spritter.CurrentSprite.name == "Masked L Climb idle 1")
        {
            transform.position = new Vector3(Values[0].ParamValue, transform.position.y, transform.position.z);
        }
        else{
            if (Spritter.CurrentSprite.name == "Masked R Climb idle 1")
            {
                 transform.position = new Vector3(Values[1].ParamValue, transform.position.y, transform.position.z);
            }
            else{
                if (Spritter.CurrentSprite.name == "Masked Climb side change")
                {
                    // Example: Values[0] 2 and Values[1] 4 give 2 + (4 − 2) / 2 = 3.
                    transform.position = new Vector3(Values[0].ParamValue + (Values[1].ParamValue - Values[0].ParamValue) / 2, transform.position.y, transform.position.z);
                }
            }
        }
    }
    /// <summary>
    /// In a fight the companion may talk at any time. When exploring, the player must be
    /// grounded and close to rest (|vx|, |vy| ≤ 0.1). Intro scenes are always
    /// silent.
    /// </summary>
    void TalkToElizabethM()
    {
        // Both branches check LizaRetained and NonIntroScenes; only the exploring branch adds the
        // grounded and near-rest tests.
        if (Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (!LizaRetained && NonIntroScenes)
            {
                ElizabethTalks.MakeElizabethTalkM();
            }
        }
        else
        {
            if (!LizaRetained && Exp_State == Exploring_States.Grounded)
            {
                // The test reads the Rigidbody's actual velocity rather than MovementVector.
                if (GetComponent<Rigidbody>().velocity.y <= 0.1f && GetComponent<Rigidbody>().velocity.y >= -0.1f)
                {
                    if (GetComponent<Rigidbody>().velocity.x <= 0.1f && GetComponent<Rigidbody>().velocity.x >= -0.1f)
                    {
                        if (NonIntroScenes)
                        {
                            ElizabethTalks.MakeElizabethTalkM();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Compares the loaded level name with the two intro scene names and caches the result in
    /// NonIntroScenes, which TalkToElizabethM reads. The flag is only current if this runs after a
    /// scene has loaded.
    /// </summary>
    public void CheckIfNotIntroSceneM()
    {
        if (Application.loadedLevelName == "Castle Intro Hallway" || Application.loadedLevelName == "Castle Intro Main Room")
        {
            NonIntroScenes = false;
        }
        else { NonIntroScenes = true; }
    }

    /// <summary>
    /// Used while the shield is held. It sets only Shielder's target, ShieldOffset mirrored in x
    /// toward the enemy side, and leaves the motion to Shielder. Example: player x 5, offset x 1.5
    /// and enemy left give a target x of 3.5. If neither enemy flag is set, the target is the zero
    /// vector.
    /// </summary>
    void ShieldHoldPosSettingM()
    {
        Vector3 NPOS = new Vector3();
        if (EnemyRight)
        {
            NPOS = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }
        else
        {
            if (EnemyLeft)
            {
                NPOS = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
            }
        }
        Shielder.TargetPos = NPOS;
        // Here the flip follows where the shield currently is relative to the player, not the
        // target.
        if (PlayerShield.transform.position.x > transform.position.x)
        {
            if (PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
            }
        }
        else
        {
            if (!PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
            }
        }
    }
    /// <summary>
    /// Used when the shield is raised. It flips the sprite by enemy side, then sets both the target
    /// and the shield's transform to the offset position, so the shield appears there at once.
    /// </summary>
    void ShieldPosSettingM()
    {
        Vector3 NPOS = new Vector3();
        if (EnemyRight)
        {
            if (PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
            }
            NPOS = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }
        else
        {
            if (EnemyLeft)
            {
                if (!PlayerShield.GetComponent<tk2dSprite>().FlipX)
                {
                    PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
                }
                NPOS = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
            }
        }
        Shielder.TargetPos = NPOS;
        PlayerShield.transform.position = NPOS;
    }
    /// <summary>
    /// Like ShieldPosSettingM, but it sets only Shielder.TargetPos and leaves the transform to
    /// follow. Unlike ShieldHoldPosSettingM, it flips by enemy side rather than by current
    /// position.
    /// </summary>
    void ShieldPosHoldSettingM()
    {
        Vector3 NPOS = new Vector3();
        if (EnemyRight)
        {
            if (PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
            }
            NPOS = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }
        else
        {
            if (EnemyLeft)
            {
                if (!PlayerShield.GetComponent<tk2dSprite>().FlipX)
                {
                    PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
                }
                NPOS = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
            }
        }
        Shielder.TargetPos = NPOS;
    }
    /// <summary>
    /// Derives two flags from the shield each call. Countering is true while the active shield is
    /// within the window up to EndCounterTime set by ShieldHoldingM. Defending is true while the
    /// active shield is in any state other than Hidding. An inactive shield clears both. Example:
    /// raised at t 4 with CounterTimeWindow 0.25 gives Countering through t 4.25.
    /// </summary>
    void CounterAndDefenseM()
    {
        if (PlayerShield.activeInHierarchy)
        {
            if (Time.time <= EndCounterTime)
            {
                Countering = true;
            }
            else
            {
                Countering = false;
            }

            if (Shielder.ShieldState != PlayerShieldScr.ShieldStates.Hidding)
            {
                Defending = true;
            }
            else
            {
                Defending = false;
            }
        }
        else
        {
            Countering = false;
            Defending = false;
        }
    }
    /// <summary>
    /// Places the shield only if stamina covers the cost; it neither activates the shield nor
    /// spends stamina. Otherwise it only sets SoundedSHieldBadPress.
    /// </summary>
    public void ShieldInvokingM()
    {
        // The cost is Values[23] rounded by Mathf.RoundToInt, which rounds .5 to the even integer,
        // so 12.5 costs 12.
        if(CurrStamina >= Mathf.RoundToInt(Values[23].ParamValue))
        { 
        ShieldPosSettingM();
        }
        else
        {
            
            if (!SoundedSHieldBadPress)
            {

                SoundedSHieldBadPress = true;
            }
        }
    }
    /// <summary>
    /// Handles the held shield button. An inactive, unbroken shield with enough stamina is
    /// activated; the counter window opens from now, sound 17 plays and the cost is spent once. An
    /// inactive, unbroken shield without enough stamina gets nothing. When the shield is already
    /// active or broken, the target keeps tracking the player, and on the first such call a failed
    /// input is reported, but only if stamina is short.
    /// </summary>
    public void ShieldHoldingM()
    {
        if (!PlayerShield.activeInHierarchy && Shielder.OverState != PlayerShieldScr.OverStates.Broken)
        {
            if(CurrStamina >= Mathf.RoundToInt(Values[23].ParamValue))
            {
                PlayerShield.SetActive(true);
                StartCounterTime = Time.time;
                EndCounterTime = StartCounterTime + CounterTimeWindow;
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[17].Clip);
                // The same rounded cost is used as in the check, so this spend cannot take stamina
                // below zero.
                CurrStamina -= Mathf.RoundToInt(Values[23].ParamValue);
            }
        }
        else
        {
            if (!SoundedSHieldBadPress)
            {
                if(CurrStamina < Mathf.RoundToInt(Values[23].ParamValue))
                {
                    BribeInputFailM();
                }

                SoundedSHieldBadPress = true;
            }
            ShieldHoldPosSettingM();
        }
    }
    /// <summary>
    /// Hides an active shield through ShieldReleaseM.
    /// </summary>
    void ShieldFailsafeM()
    {
        if (PlayerShield.activeInHierarchy)
        {
            ShieldReleaseM();
        }
    }
    /// <summary>
    /// Requests hiding by setting the state to Hidding. A shield that is already Hidding or Breaked
    /// is left alone, and so is an inactive one. The object itself is not deactivated here.
    /// </summary>
    public void ShieldReleaseM()
    {
        if (Shielder.ShieldState != PlayerShieldScr.ShieldStates.Hidding && Shielder.ShieldState != PlayerShieldScr.ShieldStates.Breaked && PlayerShield.activeInHierarchy)
        {
            Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;
        }
    }
    /// <summary>
    /// Pulls vy toward a sink target: gravity.y / 2 when Multper is exactly 1, and gravity.y * 0.9
    /// otherwise. Above the target, vy drops by JumpReductor * 2/3 * Multper per second; below it,
    /// vy rises by JumpReductor per second. Callers pass the literals 1 and 2.8, so the exact float
    /// comparison matches.
    /// </summary>
    void WaterDrowningM(float Multper)
    {
        if (Multper == 1)
        {
            // Example: gravity -9.81 gives a target of -4.905, and JumpReductor 30 lowers vy by 20
            // per second.
            if (MovementVector.y > Physics.gravity.y / 2 )
            {
                MovementVector.y -= JumpReductor / 3 * 2 * Multper * Time.deltaTime;
            }
            if (MovementVector.y < Physics.gravity.y / 2 )
            {
                MovementVector.y += JumpReductor * Time.deltaTime;
            }
        }
        else {

            if (MovementVector.y > Physics.gravity.y * 0.9f)
            {
                MovementVector.y -= JumpReductor / 3 * 2 * Multper * Time.deltaTime;
            }
            if (MovementVector.y < Physics.gravity.y * 0.9f )
            {
                MovementVector.y += JumpReductor * Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// Sinks faster, with Multper 2.8, when CheckCompareForBelowY is true, and uses 1 otherwise.
    /// Both listed input types behave the same; any other CurrentInput leaves vy unchanged.
    /// </summary>
    void WaterFallerM()
    {
        switch (CurrentInput)
        {
            case InputType.PcController:
                if (CheckCompareForBelowY())
                {
                    // Example: JumpReductor 30 gives 30 / 3 * 2 * 2.8 = 56 per second toward
                    // -8.829.
                    WaterDrowningM(2.8f);
                }
                else
                    WaterDrowningM(1);


                break;
            case InputType.MouseAndKey:
                if (CheckCompareForBelowY())
                {
                    WaterDrowningM(2.8f);
                }
                else
                    WaterDrowningM(1);


                break;

        }
        
    }
    /// <summary>
    /// Decides whether stamina regenerates on this call. It always does outside a fight. In a fight
    /// it does while Bursting, in the Starting, WalkingLeft, Hurting or Healing states, or in
    /// OtherFigthing only with HoldBlocked or CoveredInShit. Every other fight state gets none.
    /// </summary>
    void StaminaChargeM()
    {
        if(Over_State == Player_States.Fighting)
        {
            if (CurrBattleState == PlayerBattleStates.Bursting)
            {
                RegenTheStaminaM();
            }
            else
            {
                if(Fight_States == Fighting_States.Starting || Fight_States == Fighting_States.WalkingLeft || Fight_States == Fighting_States.Hurting || Fight_States == Fighting_States.Healing)
                {
                    RegenTheStaminaM();
                }
                else
                {
                    if(Fight_States == Fighting_States.OtherFigthing)
                    {
                        if(CurrOtherCombatState == OtherCombatStates.HoldBlocked || CurrOtherCombatState == OtherCombatStates.CoveredInShit)
                        {
                            RegenTheStaminaM();
                        }
                    }
                }
            }
        }
        else
        {
            RegenTheStaminaM();
        }
    }
    /// <summary>
    /// Adds StaminaRegenSpeed per call, not per second, so the rate depends on how often this runs.
    /// The cap is applied on the next call: with Max 100, speed 3 and stamina 99, stamina becomes
    /// 102 and is then clamped to 100.
    /// </summary>
    void RegenTheStaminaM()
    {
        if (CurrStamina < MaxStamina)
        {
            CurrStamina += StaminaRegenSpeed;
        }
        else
        {
            CurrStamina = MaxStamina;
        }
    }
    /// <summary>
    /// Returns false when the RT axis, or joystick button 1, 2 or 3 on index 1, reports pressed; it
    /// returns true only when none of them do.
    /// </summary>
    bool CheckCombatJumpingInputsM()
    {
        bool Checker = true;
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("RT axis") || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 1", 1)
               || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 2", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 3", 1))
        {
            Checker = false;
        }
        return Checker;
    }
}
