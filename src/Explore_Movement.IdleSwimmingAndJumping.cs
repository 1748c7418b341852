/*
 * Runs the player's per-frame horizontal and vertical velocity, animation clip and looping body
 * sound while idle, dropping through platforms, swimming and jumping. Every method works on the
 * shared MovementVector and on two pairs of flags: right/left for facing, and Righty/Lefty, which
 * mark the horizontal direction already applied this frame so the opposite-direction mover is
 * skipped. Clips, sounds and tuning numbers come by index from the Anims, CharacterSounds and
 * Values lists, so each list must be long enough for every index used. AuSource1 holds the single
 * looping sound: methods swap its clip to start a loop, or load CharacterSounds[0] and Stop to
 * silence it. Swimming splits into a jetting branch when InRapidWater is set and a normal branch
 * otherwise, both for speed and for animation.
 */
using System;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Does nothing unless grounded. It picks the idle clip from health, facing and the frightened
    /// status, silences the loop sound, then brakes horizontal speed toward zero. The clip is only
    /// changed when exactly one of right and left is true, but the braking runs whatever the facing
    /// flags are.
    /// </summary>
    private void MakeIdle()
    {
        if ( Exp_State == Exploring_States.Grounded)
        {
            // Below MinLifeForTired the fixed clips Anims[97] (right) and Anims[96] (left) replace
            // the normal idle. The frightened status overrides both cases with Anims[99] or
            // Anims[98].
            if (Lifer.CurrentHealth < Lifer.MinLifeForTired)
            {
                if (right == true && left == false)
                {
                    if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened)
                    {
                        // The normal idle clip starts only when this check returns true. The
                        // frightened clip in the else branch is played without any such check.
                        if (CheckIfPlayerIsNotPlayingAnyIdleAnimM() == true)
                        {
                            Animatrix.Play(Anims[97].Text);
                        }
                    }
                    else
                    {
                        Animatrix.Play(Anims[99].Text);
                    }

                    // Loading CharacterSounds[0] and stopping is how the looping run sound is cut
                    // off when the player comes to rest.
                    AuSource1.loop = false;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Stop();
                }

                if (right == false && left == true)
                {
                    if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened)
                    {
                        if (CheckIfPlayerIsNotPlayingAnyIdleAnimM() == true)
                        {
                            Animatrix.Play(Anims[96].Text);
                        }
                    }
                    else
                    {
                        Animatrix.Play(Anims[98].Text);
                    }

                    AuSource1.loop = false;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Stop();
                }
            }
            else
            {
                if (right == true && left == false)
                {
                    if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened)
                    {
                        if (CheckIfPlayerIsNotPlayingAnyIdleAnimM() == true)
                        {
                            // The right-facing idle name comes from IdleAnimRightTurnerM, so the
                            // PlaySittingIdle timer kept by IdleTimeHolderM decides between
                            // Anims[1] and Anims[137].
                            Animatrix.Play(IdleAnimRightTurnerM());
                        }
                    }
                    else
                    {
                        Animatrix.Play(Anims[99].Text);
                    }

                    AuSource1.loop = false;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Stop();
                }

                if (right == false && left == true)
                {
                    if (Lifer.CurrStatus != PlayerHeatlhScript.Statuses.Frightened)
                    {
                        if (CheckIfPlayerIsNotPlayingAnyIdleAnimM() == true)
                        {
                            Animatrix.Play(IdleAnimLeftTurnerM());
                        }
                    }
                    else
                    {
                        Animatrix.Play(Anims[98].Text);
                    }

                    AuSource1.loop = false;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Stop();
                }
            }

            // Ground and ice use separate brake rates and separate dead bands. Inside the dead
            // band the speed snaps to exactly zero instead of being pushed past it.
            if (OnIce == false)
            {
                // Example: GroundBrakes 10, deltaTime 0.02 and x 1 give x 0.8 on the next frame.
                // Once |x| is no more than GroundZeroBrakeOffset, x is set to 0 so it cannot swing
                // back and forth around zero.
                if (MovementVector.x > 0 + GroundZeroBrakeOffset)
                {
                    MovementVector.x = MovementVector.x - (GroundBrakes * Time.deltaTime);
                }
                else
                {
                    if (MovementVector.x < 0 - GroundZeroBrakeOffset)
                    {
                        MovementVector.x = MovementVector.x + (GroundBrakes * Time.deltaTime);
                    }
                    else
                    {
                        MovementVector.x = 0;
                    }
                }
            }
            else
            {
                // On ice the slower IceBraker rate and the IceOffset band take over, so the player
                // slides farther before the snap to zero.
                if (MovementVector.x > 0 + IceOffset)
                {
                    MovementVector.x = MovementVector.x - (IceBraker * Time.deltaTime);
                }
                else
                {
                    if (MovementVector.x < 0 - IceOffset)
                    {
                        MovementVector.x = MovementVector.x + (IceBraker * Time.deltaTime);
                    }
                    else
                    {
                        MovementVector.x = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps a timer that turns on PlaySittingIdle after the standing idle has run for a random
    /// time. It needs Anims.Count &gt; 137 because it reads Anims[136] and Anims[137], and it does
    /// nothing for the hero. CheckedIdleAnim marks that the deadline is armed. The deadline is
    /// stored in Values[103], and the range it is drawn from is Values[104] to Values[105].
    /// </summary>
    private void IdleTimeHolderM()
    {
        if (Anims.Count > 137)
        {
            if (IsHero == false)
            {
                // When none of the four idle clips (standing or sitting, both facings) is playing,
                // both flags are cleared, so the next idle starts a new countdown.
                if (Animatrix.IsPlaying(Anims[0].Text) == false && Animatrix.IsPlaying(Anims[1].Text) == false && Animatrix.IsPlaying(Anims[136].Text) == false && Animatrix.IsPlaying(Anims[137].Text) == false)
                {
                    if (CheckedIdleAnim == true || PlaySittingIdle == true)
                    {
                        CheckedIdleAnim = false;
                        PlaySittingIdle = false;
                    }
                }
                else
                {
                    if (Over_State == Player_States.Exploring)
                    {
                        if (CheckedIdleAnim == false)
                        {
                            PlaySittingIdle = false;
                            // Example: Time.time 50 and a range of 5 to 10 that draws 7 give a
                            // deadline of 57. From 57 on, PlaySittingIdle turns true and the idle
                            // turners return the sitting clips.
                            Values[103].ParamValue = Time.time + UnityEngine.Random.Range(Values[104].ParamValue, Values[105].ParamValue);
                            CheckedIdleAnim = true;
                        }
                        else
                        {
                            if (Time.time > Values[103].ParamValue)
                            {
                                PlaySittingIdle = true;
                            }
                        }
                    }
                    else
                    {
                        // Outside the Exploring state the timer is reset, so returning to
                        // exploring always starts a fresh wait.
                        if (CheckedIdleAnim == true || PlaySittingIdle == true)
                        {
                            CheckedIdleAnim = false;
                            PlaySittingIdle = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the left idle clip name. Anims[136] is chosen only for a non-hero with
    /// PlaySittingIdle set and a list that has index 136. Every other case falls back to Anims[0].
    /// </summary>
    private string IdleAnimLeftTurnerM()
    {
        if (Anims.Count > 136)
        {
            if (IsHero == false)
            {
                if (PlaySittingIdle == false)
                {
                    return Anims[0].Text;
                }
                else
                {
                    return Anims[136].Text;
                }
            }
            else
            {
                return Anims[0].Text;
            }
        }
        else
        {
            return Anims[0].Text;
        }
    }
    /// <summary>
    /// Mirror of IdleAnimLeftTurnerM for the right side. The length check is &gt; 137 because it
    /// reads Anims[137], and the fallback is Anims[1].
    /// </summary>
    private string IdleAnimRightTurnerM()
    {
        if (Anims.Count > 137)
        {
            if (IsHero == false)
            {
                if (PlaySittingIdle == false)
                {
                    return Anims[1].Text;
                }
                else
                {
                    return Anims[137].Text;
                }
            }
            else
            {
                return Anims[1].Text;
            }
        }
        else
        {
            return Anims[1].Text;
        }
    }


    /// <summary>
    /// Clearing Lefty lets a right-moving method such as WaterDescendMovementRight or
    /// AirRightMovementMethod act again, since those skip while Lefty is true.
    /// </summary>
    private void NoLeftGroundInput()
    {
        Lefty = false;
    }
    private void NoRightGroundInput()
    {
        Righty = false;
    }


    /// <summary>
    /// Drops the player through TouchedPlatform without casting first. TouchedPlatform must already
    /// be set and, unless it is excluded, must carry PlatformScript and Collider components.
    /// DroppedPlatform is set true even when the platform was excluded and nothing dropped.
    /// </summary>
    private void JustPlatformDroppingMethod()
    {
        bool Waterways = true;

        // In one named level, platforms whose BoxCollider is wider than 1.7 units cannot be
        // dropped through. Platforms tagged BackPlatform are excluded in every level.
        if (Application.loadedLevelName == "Forest Scene 9")
        {
            if (TouchedPlatform.GetComponent<BoxCollider>() != null && TouchedPlatform.GetComponent<BoxCollider>().size.x > 1.7f)
            {
                Waterways = false;
            }
        }

        if (TouchedPlatform.tag != "BackPlatform" & Waterways == true)
        {
            if (InWater == false)
            {
                // The platform's script and collider are disabled so the player falls through.
                // PlatformRestore is started with the same platform object.
                TouchedPlatform.GetComponent<PlatformScript>().enabled = false;
                StartCoroutine(PlatformRestore(TouchedPlatform));
                TouchedPlatform.GetComponent<Collider>().enabled = false;
                Exp_State = Exploring_States.Airborne;
                Jumped = false;
            }
            else
            {
                if (InWater == true)
                {
                    TouchedPlatform.GetComponent<PlatformScript>().enabled = false;
                    StartCoroutine(PlatformRestore(TouchedPlatform));
                    TouchedPlatform.GetComponent<Collider>().enabled = false;
                    // In water the drop goes into the Swinming state with WaterDescend set and
                    // WaterBottom cleared, instead of Airborne.
                    Exp_State = Exploring_States.Swinming;
                    WaterBottom = false;
                    WaterDescend = true;
                    Jumped = false;
                }
            }

            // Moving platforms are told the player has left them so they stop treating the player
            // as a rider.
            if (TouchedPlatform.GetComponent<MovingPlatformScript>() != null)
            {
                TouchedPlatform.GetComponent<MovingPlatformScript>().PlayerOn = false;
            }
        }

        DroppedPlatform = true;
    }

    /// <summary>
    /// Same drop as JustPlatformDroppingMethod, but only when no horizontal input was applied this
    /// frame and PlatformCastingM down by GroundDiff returns true. The drop uses TouchedPlatform as
    /// it stands after that cast. DroppedPlatform becomes true whenever neither Righty nor Lefty is
    /// set, even if the cast hit nothing.
    /// </summary>
    private void PlatformDroppingMethod()
    {
        if (Righty == false && Lefty == false)
        {
          if (PlatformCastingM(GroundDiff, Vector3.down) == true)
            {
                bool Waterways = true;

                if (Application.loadedLevelName == "Forest Scene 9")
                {
                    if (TouchedPlatform.GetComponent<BoxCollider>() != null && TouchedPlatform.GetComponent<BoxCollider>().size.x > 1.7f)
                    {
                        Waterways = false;
                    }
                }

                if (TouchedPlatform.tag != "BackPlatform" & Waterways == true)
                {


                    if (InWater == false)
                    {
                        TouchedPlatform.GetComponent<PlatformScript>().enabled = false;
                        StartCoroutine(PlatformRestore(TouchedPlatform));
                        TouchedPlatform.GetComponent<Collider>().enabled = false;
                        Exp_State = Exploring_States.Airborne;
                        Jumped = false;
                    }
                    else
                    {
                        if (InWater == true)
                        {
                            TouchedPlatform.GetComponent<PlatformScript>().enabled = false;
                            StartCoroutine(PlatformRestore(TouchedPlatform));
                            TouchedPlatform.GetComponent<Collider>().enabled = false;
                            Exp_State = Exploring_States.Swinming;
                            WaterBottom = false;
                            WaterDescend = true;
                            Jumped = false;
                        }
                    }

                    if (TouchedPlatform.GetComponent<MovingPlatformScript>() != null)
                    {
                        TouchedPlatform.GetComponent<MovingPlatformScript>().PlayerOn = false;
                    }
                }
            }

            DroppedPlatform = true;
        }
    }



    /// <summary>
    /// Horizontal swimming while descending. It is skipped in rapid water or when the left move
    /// already ran this frame. Setting Righty at the end blocks WaterDescendMovementLeft for the
    /// rest of the frame.
    /// </summary>
    private void WaterDescendMovementRight()
    {
        if (InRapidWater == false && Lefty == false)
        {
            // Starting from rest, the speed jumps straight to 0.3 × Movement_Speed; for example, a
            // speed of 8 gives 2.4. This skips a slow start from zero.
            if (MovementVector.x == 0f)
            {
                MovementVector.x = (Movement_Speed / 4f) * 1.2f;
            }

            // A soft cap: at or above half of Movement_Speed (4 for a speed of 8), a drag of
            // Movement_Speed / (Values[99] + MoveFracAddMult) × RepiqueBooster per second is
            // applied. The acceleration below still runs in the same frame, so the net change
            // depends on which rate is larger.
            if (MovementVector.x >= (Movement_Speed / 4f) * 2f)
            {
                MovementVector.x = MovementVector.x - (Movement_Speed / (Values[99].ParamValue + MoveFracAddMult)) * RepiqueBooster * Time.deltaTime;
            }

            // At zero or below (still moving left), acceleration uses AirPiqueBooster so turning
            // around is quicker. Once moving right it uses Values[100].
            if (MovementVector.x <= 0f)
            {
                MovementVector.x = MovementVector.x + ((Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime);
            }
            else
            {
                MovementVector.x = MovementVector.x + ((Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime);
            }

            right = true;
            left = false;
            Righty = true;
        }
    }

    /// <summary>
    /// Mirror of WaterDescendMovementRight with every sign flipped. It is skipped when the right
    /// move already ran this frame.
    /// </summary>
    private void WaterDescendMovementLeft()
    {
        if (InRapidWater == false && Righty == false)
        {
            if (MovementVector.x == 0)
            {
                MovementVector.x = -((Movement_Speed / 4) * 1.2f);
            }

            if (MovementVector.x <= -(Movement_Speed / 4) * 2)
            {
                MovementVector.x = MovementVector.x + (Movement_Speed / (Values[99].ParamValue + MoveFracAddMult)) * RepiqueBooster * Time.deltaTime;
            }

            if (MovementVector.x >= 0)
            {
                MovementVector.x = MovementVector.x - ((Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime);
            }
            else
            {
                MovementVector.x = MovementVector.x - ((Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime);
            }

            left = true;
            right = false;
            Lefty = true;
        }
    }

    /// <summary>
    /// Same arithmetic and flags as WaterDescendMovementRight, used while ascending.
    /// </summary>
    private void WaterAscendMovementRight()
    {
        if (InRapidWater == false && Lefty == false)
        {
            if (MovementVector.x == 0f)
            {
                MovementVector.x = (Movement_Speed / 4f) * 1.2f;
            }

            if (MovementVector.x >= (Movement_Speed / 4f) * 2f)
            {
                MovementVector.x = MovementVector.x - (Movement_Speed / (Values[99].ParamValue + MoveFracAddMult)) * RepiqueBooster * Time.deltaTime;
            }

            if (MovementVector.x <= 0f)
            {
                MovementVector.x = MovementVector.x + ((Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime);
            }
            else
            {
                MovementVector.x = MovementVector.x + ((Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime);
            }

            right = true;
            left = false;
            Righty = true;
        }
    }

    /// <summary>
    /// Same arithmetic and flags as WaterDescendMovementLeft, used while ascending.
    /// </summary>
    private void WaterAscendMovementLeft()
    {
        if (InRapidWater == false && Righty == false)
        {
            if (MovementVector.x == 0)
            {
                MovementVector.x = -((Movement_Speed / 4) * 1.2f);
            }

            if (MovementVector.x <= -(Movement_Speed / 4) * 2)
            {
                MovementVector.x = MovementVector.x + (Movement_Speed / (Values[99].ParamValue + MoveFracAddMult)) * RepiqueBooster * Time.deltaTime;
            }

            if (MovementVector.x >= 0)
            {
                MovementVector.x = MovementVector.x - ((Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Time.deltaTime);
            }
            else
            {
                MovementVector.x = MovementVector.x - ((Movement_Speed * Values[97].ParamValue) * Values[100].ParamValue * Time.deltaTime);
            }

            left = true;
            right = false;
            Lefty = true;
        }
    }




    /// <summary>
    /// Jump press in water. It kicks up dust only if grounded and clears InRapidWater, which ends
    /// jetting. It sets the upward speed to Values[54] × Values[61] and clears WaterRestrict, so
    /// NonJettingSwimSpeedM takes its rising branch until the speed falls back to the restrict
    /// threshold.
    /// </summary>
    private void WaterJumpingPressMethod()
    {
        if (Exp_State == Exploring_States.Grounded)
        {
            SpawnDustersM(Dusters.Both, false);
        }
        InRapidWater = false;
        MovementVector.y = Values[54].ParamValue * Values[61].ParamValue;
        WaterRestrict = false;

        AuSource2.PlayOneShot(CharacterSounds[33].Clip);

        if (right == true)
        {
            if (Animatrix.IsPlaying(Anims[21].Text) == false)
            {
                Animatrix.Play(Anims[21].Text);
            }
            else
            {
                // If the stroke clip is already on its first three frames, it keeps going.
                // Otherwise it restarts from the beginning, so each press shows a full stroke. The
                // clip needs at least three frames.
                if (Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[0].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[1].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[2].spriteId)
                {
                    Animatrix.Stop();
                    Animatrix.Play(Anims[21].Text);
                }
            }
        }
        if (left == true)
        {
            if (Animatrix.IsPlaying(Anims[20].Text) == false)
            {
                Animatrix.Play(Anims[20].Text);
            }
            else
            {
                if (Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[0].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[1].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[2].spriteId)
                {
                    Animatrix.Stop();
                    Animatrix.Play(Anims[20].Text);
                }
            }
        }
    }

    private void WaterJumpingMethod()
    {
        float minus = MovementVector.y;
        minus = Values[58].ParamValue * Values[62].ParamValue;
    }

    private void WaterJumpReleaseMethod()
    {
        if (WaterRestrict == false)
        {

        }
    }

    /// <summary>
    /// Sends the speed update to the jetting or non-jetting routine according to InRapidWater.
    /// </summary>
    private void SwimSpeedM()
    {
        bool PosUnity = true;
        bool EasyCheck = InRapidWater;

        if (EasyCheck == false)
        {
            NonJettingSwimSpeedM();
        }
        else
        {
            if (EasyCheck == PosUnity)
            {
                JettingSwimSpeedM();
            }
        }
    }

    /// <summary>
    /// Jetting continues only while the combined x and y speed stays at or above Values[107]. Once
    /// it drops below, InRapidWater is cleared and the next frame goes through the non-jetting
    /// routines.
    /// </summary>
    private void JettingSwimSpeedM()
    {
        float Dublup = Physics.gravity.y * AvityMult * Values[66].ParamValue;
        Vector2 Wustles = new Vector2(Dublup, Dublup);

        float Fritty = Wustles.sqrMagnitude;

        // Example: x 3 and y 4 give a magnitude of 5. With Values[107] at 6 that ends jetting;
        // with 4 the speed is reduced instead.
        float Wadaswing = new Vector2(MovementVector.x, MovementVector.y).magnitude;

        if (Wadaswing < Values[107].ParamValue)
        {
            InRapidWater = false;
        }
        else
        {
            WaterJettingSpeedReduxM(Wadaswing);
        }
    }

    /// <summary>
    /// Jet steering and decay. Input is added first, then each axis is clamped on its own to
    /// ±Values[106]. Because of that square box, a diagonal speed can reach about 1.41 times the
    /// limit.
    /// </summary>
    private void WaterJettingSpeedReduxM(float CurrMag)
    {
        InputType CheckIn = CurrentInput;

        switch (CheckIn)
        {
            case InputType.MouseAndKey:
                KeyboardJettingModM();
                break;
            case InputType.PcController:
                ControllerJettingModM();
                break;
        }

        // Only mouse-and-keyboard and PC controller input steer; any other InputType skips
        // straight to the clamp and decay.
        MovementVector.x = Mathf.Clamp(MovementVector.x, -Values[106].ParamValue, Values[106].ParamValue);
        MovementVector.y = Mathf.Clamp(MovementVector.y, -Values[106].ParamValue, Values[106].ParamValue);

        // Decay by the factor (1 − Values[83] × deltaTime) each frame. Example: Values[83] 2 and
        // deltaTime 0.02 keep 96% of the speed per frame.
        MovementVector = MovementVector - MovementVector * Values[83].ParamValue * Time.deltaTime;

        // Both input flags are cleared so the normal left and right movers are not blocked
        // afterwards.
        Righty = false;
        Lefty = false;
    }

    /// <summary>
    /// Same body as the overload that takes a magnitude.
    /// </summary>
    private void WaterJettingSpeedReduxM()
    {
        InputType CheckIn = CurrentInput;

        switch (CheckIn)
        {
            case InputType.MouseAndKey:
                KeyboardJettingModM();
                break;
            case InputType.PcController:
                ControllerJettingModM();
                break;
        }
        
        MovementVector.x = Mathf.Clamp(MovementVector.x, -Values[106].ParamValue, Values[106].ParamValue);
        MovementVector.y = Mathf.Clamp(MovementVector.y, -Values[106].ParamValue, Values[106].ParamValue);

        MovementVector = MovementVector - MovementVector * Values[83].ParamValue * Time.deltaTime;

        Righty = false;
        Lefty = false;
    }

    /// <summary>
    /// Steering acceleration is the stick value times Values[83] × Values[84] per second on each
    /// axis.
    /// </summary>
    private void ControllerJettingModM()
    {
        MovementVector.x = MovementVector.x + ((XInputter * (Values[83].ParamValue * Values[84].ParamValue)) * Time.deltaTime);
        MovementVector.y = MovementVector.y + ((YInputter * (Values[83].ParamValue * Values[84].ParamValue)) * Time.deltaTime);
    }

    /// <summary>
    /// Same formula as ControllerJettingModM, driven by the same XInputter and YInputter values.
    /// </summary>
    private void KeyboardJettingModM()
    {
        MovementVector.x = MovementVector.x + ((XInputter * (Values[83].ParamValue * Values[84].ParamValue)) * Time.deltaTime);
        MovementVector.y = MovementVector.y + ((YInputter * (Values[83].ParamValue * Values[84].ParamValue)) * Time.deltaTime);
    }




    /// <summary>
    /// Vertical speed while swimming normally. WaterRestrict latches true once y falls to
    /// Values[58] × Values[62] or below; after that the rising branch stays off until
    /// WaterJumpingPressMethod clears it.
    /// </summary>
    private void NonJettingSwimSpeedM()
    {
        if (MovementVector.y <= Values[58].ParamValue * Values[62].ParamValue)
        {
            WaterRestrict = true;
        }
        if (WaterRestrict == false)
        {
            // Below the floor gravity × AvityMult × Values[62], y is pushed back up. Otherwise
            // scaled gravity pulls it down, at full strength while the jump button is held and
            // times Values[75] when it is not.
            if (MovementVector.y < Physics.gravity.y * AvityMult * Values[62].ParamValue)
            {
                MovementVector.y = MovementVector.y + (JumpReductor * Values[67].ParamValue) * Time.deltaTime;
            }
            else
            {
                // Either button check returning true counts as holding jump; the two calls differ
                // only in their second argument.
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) == true || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 3) == true)
                {
                    MovementVector.y = MovementVector.y + ((Physics.gravity.y * (Values[55].ParamValue * Values[64].ParamValue)) * Time.deltaTime);
                }
                else
                {
                    MovementVector.y = MovementVector.y + ((Physics.gravity.y * (Values[55].ParamValue * Values[64].ParamValue)) * Values[75].ParamValue * Time.deltaTime);
                }
            }
        }
        else
        {
            // When EasyCheckCompareForBelowY is true, y sinks toward gravity × AvityMult ×
            // Values[66] and is clamped there so it does not overshoot.
            if (EasyCheckCompareForBelowY() == true)
            {
                if (MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue)
                {
                    MovementVector.y = MovementVector.y - (JumpReductor * Values[65].ParamValue) * Time.deltaTime;
                }

                if (MovementVector.y < Physics.gravity.y * AvityMult * Values[66].ParamValue)
                {
                    MovementVector.y = Physics.gravity.y * AvityMult * Values[66].ParamValue;
                }
            }
            else
            {
                // Otherwise y is pulled toward gravity × AvityMult × Values[62] from both sides.
                // Example: gravity −9.81, AvityMult 1 and Values[62] 0.5 give a target of −4.905.
                // A y of −3 drops by JumpReductor × Values[64] per second, and −6 rises by
                // JumpReductor × Values[67]. There is no snap, so y settles within one step of the
                // target.
                if (MovementVector.y > Physics.gravity.y * AvityMult * Values[62].ParamValue)
                {
                    MovementVector.y = MovementVector.y - (JumpReductor * Values[64].ParamValue) * Time.deltaTime;
                }

                if (MovementVector.y < Physics.gravity.y * AvityMult * Values[62].ParamValue)
                {
                    MovementVector.y = MovementVector.y + (JumpReductor * Values[67].ParamValue) * Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Water friction when no stroke is applied. The threshold equals the drag rate used by the
    /// swim movers. While |x| is at or above it, x shrinks by that amount per second. Below it, x
    /// snaps to 0 and both input flags clear. Example: a threshold of 2 takes x from 5 down toward
    /// 2 over 1.5 seconds, then stops it at once.
    /// </summary>
    private void InWaterStopper()
    {
        float CurrentWaterRunner = (Movement_Speed / (Values[99].ParamValue + MoveFracAddMult)) * RepiqueBooster;

        if (MovementVector.x >= CurrentWaterRunner || MovementVector.x <= -CurrentWaterRunner)
        {
            if (MovementVector.x >= CurrentWaterRunner)
            {
                MovementVector.x = MovementVector.x - (CurrentWaterRunner * Time.deltaTime);
            }
            else
            {
                if (MovementVector.x <= -CurrentWaterRunner)
                {
                    MovementVector.x = MovementVector.x + (CurrentWaterRunner * Time.deltaTime);
                }
            }
        }
        else
        {
            Righty = false;
            Lefty = false;
            MovementVector.x = 0;
        }
    }

    /// <summary>
    /// Sends the animation update to the jetting or non-jetting manager according to InRapidWater.
    /// </summary>
    private void WaterAnimsManager()
    {
        bool PosUnity = true;
        bool EasyCheck = InRapidWater;

        if (EasyCheck == false)
        {
            NonJettingWaterAnimsManager();
        }
        else
        {
            if (EasyCheck == PosUnity)
            {
                JettingWaterAnimsManager();
            }
        }
    }

    /// <summary>
    /// Keeps the jet loop CharacterSounds[53] playing. It restarts the sound when the source has
    /// stopped, and also when another clip such as the run loop has been loaded into it.
    /// </summary>
    private void JettingWaterAnimsManager()
    {
        if (AuSource1.isPlaying == false)
        {
            AuSource1.loop = true;
            AuSource1.clip = CharacterSounds[53].Clip;
            AuSource1.Play();
        }

        if (AuSource1.clip != CharacterSounds[53].Clip)
        {
            AuSource1.loop = true;
            AuSource1.clip = CharacterSounds[53].Clip;
            AuSource1.Play();
        }

        // Facing follows the sign of x. Zero counts as left.
        if (MovementVector.x > 0)
        {
            left = false;
            right = true;
        }
        else
        {
            left = true;
            right = false;
        }

        if (right == true && left == false)
        {
            // Started only when not already playing, so the clip is not restarted on every call.
            if (Animatrix.IsPlaying(Anims[125].Text) == false)
            {
                Animatrix.Play(Anims[125].Text);
            }
        }

        if (right == false && left == true)
        {
            if (Animatrix.IsPlaying(Anims[124].Text) == false)
            {
                Animatrix.Play(Anims[124].Text);
            }
        }
    }

    /// <summary>
    /// Silences the loop first, then picks the clip from direction and ascend or descend. The four
    /// checks are independent, so with both WaterAscend and WaterDescend set, the descend clip
    /// chosen later wins.
    /// </summary>
    private void NonJettingWaterAnimsManager()
    {
        AuSource1.loop = false;
        AuSource1.clip = CharacterSounds[0].Clip;
        AuSource1.Stop();

        if (Exp_State == Exploring_States.Swinming && right == true && WaterAscend == true)
        {
            // At or above WaterTop while ascending, the exit clips Anims[25] and Anims[24] play.
            // These are the same clips the ground jump uses.
            if (transform.position.y >= WaterTop)
            {
                WaterOuttingM(Anims[25].Text);
            }
            else
            {
                if (Animatrix.IsPlaying(Anims[21].Text) == false)
                {
                    Animatrix.Play(Anims[21].Text);
                }
            }
        }

        if (Exp_State == Exploring_States.Swinming && left == true && WaterAscend == true)
        {
            if (transform.position.y >= WaterTop)
            {
                WaterOuttingM(Anims[24].Text);
            }
            else
            {
                if (Animatrix.IsPlaying(Anims[20].Text) == false)
                {
                    Animatrix.Play(Anims[20].Text);
                }
            }
        }

        if (Exp_State == Exploring_States.Swinming && right == true && WaterDescend == true)
        {
            // While descending, it switches to Anims[23] unless the sprite shows one of the first
            // four frames of the stroke clip Anims[21], so a stroke that has just started is not
            // cut off. The stroke clip needs at least four frames.
            if (Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[0].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[1].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[2].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[21].Text).frames[3].spriteId)
            {
                Animatrix.Play(Anims[23].Text);
            }
        }

        if (Exp_State == Exploring_States.Swinming && left == true && WaterDescend == true)
        {
            if (Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[0].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[1].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[2].spriteId && Spritter.spriteId != Animatrix.GetClipByName(Anims[20].Text).frames[3].spriteId)
            {
                Animatrix.Play(Anims[22].Text);
            }
        }
    }


    /// <summary>
    /// Plays the given clip only if it is not already running, so calling it every frame does not
    /// reset the clip.
    /// </summary>
    private void WaterOuttingM(string Anim)
    {
        if (Animatrix.IsPlaying(Anim) == false)
        {
            Animatrix.Play(Anim);
        }
    }

    /// <summary>
    /// Walking on the water floor uses a fixed speed of Movement_Speed / 2 with no acceleration. It
    /// is skipped when the left move already ran this frame.
    /// </summary>
    private void WaterBottomRightMovement()
    {
        if (Lefty == false)
        {
            Animatrix.Play(Anims[19].Text);
            MovementVector.x = (Movement_Speed / 4) * 2;
            right = true;
            left = false;
            Righty = true;
        }
    }

    /// <summary>
    /// Mirror of WaterBottomRightMovement with a speed of −Movement_Speed / 2.
    /// </summary>
    private void WaterBottomLeftMovement()
    {
        if (Righty == false)
        {
            Animatrix.Play(Anims[18].Text);
            MovementVector.x = (Movement_Speed / 4) * -2;
            left = true;
            right = false;
            Lefty = true;
        }
    }

    /// <summary>
    /// Keeps the looping step sound in step with the running clips. For a non-hero, Anims[18] and
    /// Anims[19] use CharacterSounds[0], and Anims[106] and Anims[107] use CharacterSounds[42]. The
    /// hero only gets the first pair. This method never stops the loop; MakeIdle and the water and
    /// jump animation managers do that.
    /// </summary>
    private void RunningSoundsMethod()
    {
        if (IsHero == false)
        {
            if (Animatrix.IsPlaying(Anims[18].Text) == true || Animatrix.IsPlaying(Anims[19].Text) == true)
            {
                if (AuSource1.isPlaying == false)
                {
                    AuSource1.loop = true;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Play();
                }
                // Reloads and restarts the loop if another sound, such as the jet or chute loop,
                // is still loaded while the source plays.
                if (AuSource1.clip != CharacterSounds[0].Clip)
                {
                    AuSource1.loop = true;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Play();
                }
            }
            else
            {
                if (Animatrix.IsPlaying(Anims[106].Text) == true || Animatrix.IsPlaying(Anims[107].Text) == true)
                {
                    if (AuSource1.isPlaying == false)
                    {
                        AuSource1.loop = true;
                        AuSource1.clip = CharacterSounds[42].Clip;
                        AuSource1.Play();
                    }

                    if (AuSource1.clip != CharacterSounds[42].Clip)
                    {
                        AuSource1.loop = true;
                        AuSource1.clip = CharacterSounds[42].Clip;
                        AuSource1.Play();
                    }
                }
            }
        }
        else
        {
            if (Animatrix.IsPlaying(Anims[18].Text) == true || Animatrix.IsPlaying(Anims[19].Text) == true)
            {
                if (AuSource1.isPlaying == false)
                {
                    AuSource1.loop = true;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Play();
                }

                if (AuSource1.clip != CharacterSounds[0].Clip)
                {
                    AuSource1.loop = true;
                    AuSource1.clip = CharacterSounds[0].Clip;
                    AuSource1.Play();
                }
            }
        }
    }

    /// <summary>
    /// Keeps CharacterSounds[41] looping while either chute clip (Anims[86] or Anims[87]) plays,
    /// and silences the source otherwise.
    /// </summary>
    private void ChuttingSoundsMethod()
    {
        if (Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true)
        {
            if (AuSource1.isPlaying == false)
            {
                AuSource1.loop = true;
                AuSource1.clip = CharacterSounds[41].Clip;
                AuSource1.Play();
            }

            if (AuSource1.clip != CharacterSounds[41].Clip)
            {
                AuSource1.loop = true;
                AuSource1.clip = CharacterSounds[41].Clip;
                AuSource1.Play();
            }
        }
        else
        {
            AuSource1.loop = true;
            AuSource1.clip = CharacterSounds[0].Clip;
            AuSource1.Stop();
        }
    }

    /// <summary>
    /// Plain ground jump: sets the upward speed to Values[54], picks a clip from right alone
    /// (anything not facing right gets Anims[24]), then plays a jump sound and dust.
    /// </summary>
    private void GroundJumpingPressMethod()
    {
        MovementVector.y = Values[54].ParamValue;

        if (right == true)
        {
            Animatrix.Play(Anims[25].Text);
        }
        else
        {
            Animatrix.Play(Anims[24].Text);
        }

        PlayRandomJumpSound();
        SpawnDustersM(Dusters.Both, false);
    }

    /// <summary>
    /// Jump that leaves other states such as climbing. It turns gravity back on, records the
    /// take-off height in CurAir, and sets constraints to frozen Z position and rotation, which
    /// removes any other constraint bits. It then forces Airborne and Exploring.
    /// </summary>
    private void GroundJumpingPressMethod2()
    {
        GetComponent<Rigidbody>().useGravity = true;
        Falling = false;
        CurAir = transform.position.y;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

        MovementVector.y = Values[54].ParamValue;

        // While climbing, the jump sound plays only when vertical input lies inside the dead zone
        // ±Values[5]. Example: with a dead zone of 0.3, an input of 0.5 jumps silently.
        if (Over_State == Player_States.Climbing)
        {
            InputType Dacheck = CurrentInput;
            switch (Dacheck)
            {
                case InputType.MouseAndKey:
                    if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < Values[5].ParamValue && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= -Values[5].ParamValue)
                    {
                        PlayRandomJumpSound();
                    }
                    break;
                case InputType.PcController:

                    if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < Values[5].ParamValue && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= -Values[5].ParamValue)
                    {
                        PlayRandomJumpSound();
                    }
                    break;
            }
        }
        else
        {
            PlayRandomJumpSound();
        }

        Exp_State = Exploring_States.Airborne;
        Over_State = Player_States.Exploring;
    }
    /// <summary>
    /// Starts a fall with no upward push and no sound: Falling is set, CurAir records the height,
    /// and the state is forced to Airborne and Exploring.
    /// </summary>
    public void GroundJumpingPressMethod3()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

        Falling = true;
        CurAir = transform.position.y;
        Exp_State = Exploring_States.Airborne;
        Over_State = Player_States.Exploring;
    }

    /// <summary>
    /// Picks the air clip. While rising, the jump clips play. While falling, the chute clips play
    /// for a non-hero only when the button is held and ChuteRelease is true; otherwise the fall and
    /// close logic runs. ChuteRelease turns true on any falling frame without the button, so a hold
    /// carried in while it is false must be released and pressed again.
    /// </summary>
    private void JumpingAnimsControlMethod()
    {
        if (Over_State == Player_States.Exploring)
        {
            if (Falling == false)
            {
                if (right == true && left == false)
                {
                    Animatrix.Play(Anims[25].Text);
                }

                if (right == false && left == true)
                {
                    Animatrix.Play(Anims[24].Text);
                }
            }
            else
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 0", 1) == true)
                {
                    if (ChuteRelease == true && IsHero == false)
                    {
                        if (right == true && left == false)
                        {
                            if (Animatrix.IsPlaying(Anims[86].Text) == true)
                            {
                                // Turning mid-chute continues the other direction's clip from the
                                // current frame instead of restarting it.
                                Animatrix.PlayFromFrame(Anims[87].Text, Animatrix.CurrentFrame);
                            }
                            else
                            {
                                Animatrix.Play(Anims[87].Text);
                            }
                        }

                        if (right == false && left == true)
                        {
                            if (Animatrix.IsPlaying(Anims[87].Text) == true)
                            {
                                Animatrix.PlayFromFrame(Anims[86].Text, Animatrix.CurrentFrame);
                            }
                            else
                            {
                                Animatrix.Play(Anims[86].Text);
                            }
                        }
                    }
                    else
                    {
                        JumpingAnimsDescendControlM();
                    }
                }
                else
                {
                    ChuteRelease = true;
                    JumpingAnimsDescendControlM();
                }
            }

            // ChuteSounded latches so the open sound plays once each time a chute clip reaches
            // frame 1. It re-arms as soon as the clip leaves that frame.
            if ((Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true) && Animatrix.CurrentFrame == 1)
            {
                if (ChuteSounded == false)
                {
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[40].Clip);
                    ChuteSounded = true;
                }
            }
            else
            {
                if (ChuteSounded == true)
                {
                    ChuteSounded = false;
                }
            }
        }
        else
        {
            if (right == true && left == false && Falling == false)
            {
                Animatrix.Play(Anims[25].Text);
            }

            if (right == false && left == true && Falling == false)
            {
                Animatrix.Play(Anims[24].Text);
            }

            JumpingAnimsDescendControlM();
        }

        // During rise and fall clips the loop source is loaded with CharacterSounds[0] and
        // stopped, so no run or swim loop carries into the air.
        if (Animatrix.IsPlaying(Anims[24].Text) == true || Animatrix.IsPlaying(Anims[25].Text) == true)
        {
            AuSource1.loop = true;
            AuSource1.clip = CharacterSounds[0].Clip;
            AuSource1.Stop();
        }

        if (Animatrix.IsPlaying(Anims[26].Text) == true || Animatrix.IsPlaying(Anims[27].Text) == true)
        {
            AuSource1.loop = true;
            AuSource1.clip = CharacterSounds[0].Clip;
            AuSource1.Stop();
        }
    }

    /// <summary>
    /// Handles the end of a chute and ordinary falling. An open chute clip (Anims[86] or Anims[87])
    /// switches to the closing clip (Anims[88] or Anims[89]). While the closing clip plays,
    /// JumpUnchutingDelgatorM is assigned as the completion handler. With no chute clip playing,
    /// the fall clip starts if it is not already running.
    /// </summary>
    private void JumpingAnimsDescendControlM()
    {
        if (Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true || Animatrix.IsPlaying(Anims[88].Text) == true || Animatrix.IsPlaying(Anims[89].Text) == true)
        {
            if ((Animatrix.IsPlaying(Anims[86].Text) == true || Animatrix.IsPlaying(Anims[87].Text) == true))
            {
                if (right == true && left == false)
                {
                    Animatrix.Play(Anims[89].Text);
                }

                if (right == false && left == true)
                {
                    Animatrix.Play(Anims[88].Text);
                }
            }
            else
            {
                // The assignment replaces any handler previously set on
                // Animatrix.AnimationCompleted.
                Animatrix.AnimationCompleted = JumpUnchutingDelgatorM;
            }
        }
        else
        {
            if (right == true && left == false && Animatrix.IsPlaying(Anims[27].Text) == false)
            {
                Animatrix.Play(Anims[27].Text);
            }

            if (right == false && left == true && Animatrix.IsPlaying(Anims[26].Text) == false)
            {
                Animatrix.Play(Anims[26].Text);
            }
        }
    }

    /// <summary>
    /// Completion callback for the chute-closing clip. Its parameters are not read. It resumes the
    /// fall clip from frame 2 instead of its first frame.
    /// </summary>
    private void JumpUnchutingDelgatorM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (right == true && left == false)
        {
            Animatrix.PlayFromFrame(Anims[27].Text, 2);
        }

        if (right == false && left == true)
        {
            Animatrix.PlayFromFrame(Anims[26].Text, 2);
        }
    }

    /// <summary>
    /// Air control to the right. It is skipped when the left move already ran this frame. Flying
    /// with the chute and a plain jump use different caps and rates; which one applies is chosen by
    /// ChuteRelease and IsHero, not by the clip that is playing.
    /// </summary>
    private void AirRightMovementMethod()
    {
        if (Lefty == false)
        {
            if (ChuteRelease == true && IsHero == false)
            {
                if (MovementVector.x == 0f)
                {
                    // Starting from rest, the speed jumps to Movement_Speed / Values[101] ×
                    // Values[102], for example 8 / 4 × 1 = 2.
                    MovementVector.x = (Movement_Speed / Values[101].ParamValue) * Values[102].ParamValue;
                }

                // A hard cap applied before the acceleration, so x can end the frame one
                // acceleration step above it. Example: Movement_Speed 8 and Values[51] 0.5 clamp
                // 4.5 to 4, and then the frame's push is added.
                if (MovementVector.x >= Movement_Speed * Values[51].ParamValue)
                {
                    MovementVector.x = Movement_Speed * Values[51].ParamValue;
                }

                if (MovementVector.x <= 0)
                {
                    // When reversing from leftward motion under the chute, Values[53] on top of
                    // AirPiqueBooster sets how fast the player turns around.
                    MovementVector.x = MovementVector.x + (((Movement_Speed * Values[97].ParamValue) * AirPiqueBooster * Values[52].ParamValue) * Values[53].ParamValue) * Time.deltaTime;
                }
                else
                {
                    MovementVector.x = MovementVector.x + ((Movement_Speed * Values[97].ParamValue) * Values[52].ParamValue) * Time.deltaTime;
                }
            }
            else
            {
                if (MovementVector.x == 0f)
                {
                    MovementVector.x = (Movement_Speed / Values[101].ParamValue) * Values[102].ParamValue;
                }

                // Without the chute, the cap is Movement_Speed × JumpDragger and acceleration
                // drops the Values[52] and Values[53] factors.
                if (MovementVector.x >= Movement_Speed * JumpDragger)
                {
                    MovementVector.x = Movement_Speed * JumpDragger;
                }

                if (MovementVector.x <= 0)
                {
                    MovementVector.x = MovementVector.x + (((Movement_Speed * Values[97].ParamValue) * AirPiqueBooster)) * Time.deltaTime;
                }
                else
                {
                    MovementVector.x = MovementVector.x + ((Movement_Speed * Values[97].ParamValue)) * Time.deltaTime;
                }
            }

            right = true;
            left = false;
            Righty = true;
        }
    }
}
