/*
 * Drives several per-frame player helpers: it latches a held button flag, opens and closes the
 * inventory while pausing the player, picks idle look-up and look-down animations, places hit
 * lights and particles, and keeps a beat-note combo that scales damage. Opening and closing the
 * inventory share the PressedInventory latch. A press sets it and only the matching release clears
 * it, so one held press cannot both open and close the inventory. The combo state, NotesCounter
 * and BeatMult, is advanced by the note-sounding methods and read by AttackRounderM to scale
 * damage. NoteSoundsResetter clears it when UseBeat is set. BurstEnemyHittingMethod ties these
 * together, choosing either a plain hit with AttackEffectsMethod or a note hit with
 * NotesEffectsMethod.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public partial class Explore_Movement : MonoBehaviour
{
    #region UsedMethods

    /// <summary>
    /// Sets XButtonLimitter from "joystick button 2" only while Over_State is Exploring or
    /// Fighting. In every other state the flag keeps its last value. The keyboard and controller
    /// branches run the same checks.
    /// </summary>
    void Xlimittermethod()
    {
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if (Over_State != Player_States.Other)
                {
                    if (Over_State == Player_States.Exploring)
                    {
                        // Down is tested before up and unpressed. A frame that reports down
                        // therefore leaves the flag true even if a later check would also hold.
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true)
                        {
                            XButtonLimitter = true;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                    }
                    if (Over_State == Player_States.Fighting)
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true)
                        {
                            XButtonLimitter = true;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                    }
                }
                break;
            case InputType.PcController:
                if (Over_State != Player_States.Other)
                {
                    if (Over_State == Player_States.Exploring)
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true)
                        {
                            XButtonLimitter = true;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                    }
                    if (Over_State == Player_States.Fighting)
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true)
                        {
                            XButtonLimitter = true;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                        else if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 2") == true)
                        {
                            XButtonLimitter = false;
                        }
                    }
                }
                break;
        }        
    }

    /// <summary>
    /// Works only while the PInventory component is enabled. The switch reads the State argument,
    /// not Over_State, so the state this method writes takes effect on the next call. At the end,
    /// the release check clears the PressedInventory latch so the next press can act.
    /// </summary>
    void InventoryDisplayer(Player_States State)
    {
        // Only the Paused branch reads this value, and it overwrites it before use, so the initial
        // true has no effect.
        bool TemporalBool = true;

        if (PInventory.enabled == true)
        {

            // Runs before the switch. For example, if the caller passes Exploring while
            // DisplayInventory is true, Over_State becomes Paused here. The Exploring branch below
            // then sets it back to Exploring and hides the inventory.
            if (PInventory.DisplayInventory == true && Over_State != Player_States.Paused)
            {
                Over_State = Player_States.Paused;
            }

            switch (State)
            {
                case Player_States.Exploring:
                    // Closes an inventory that is still showing while the caller reports
                    // Exploring. Setting PressedInventory here also blocks the open check below
                    // for the rest of this button hold.
                    if (PInventory.DisplayInventory == true)
                    {
                        PressedInventory = true;
                        Over_State = Player_States.Exploring;

                        if (Pause != null)
                        {
                            AuSource2.PlayOneShot(Pause);
                        }

                        PInventory.DisplayInventory = false;
                    }

                    switch (CurrentInput)
                    {
                        case InputType.MouseAndKey:
                            // Opening needs all of these: a button 6 down, no latched press,
                            // ground below, NonIntroScenes, and a finished victory effect. If any
                            // is false, nothing happens this frame.
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6", 1) == true
                                && PressedInventory == false && GroundBelow == true
                                && NonIntroScenes == true && Trackingtong.CheckIfVictoryEffectDoneM() == true)
                            {
                                // While the journal is locked, a press uses the journal card on
                                // this object instead of opening the inventory. PressedInventory
                                // is not latched in that case.
                                if (PInventory.JournalLocked == true)
                                {
                                    PInventory.ItemsUser.UseJournalCardM(this.gameObject);
                                }
                                else
                                {
                                    // The press is latched and the player paused before the
                                    // inventory is set up. ShieldActM and BounceStarterM run
                                    // before DisplayInventory turns true, and ReSlotted and
                                    // CanDrawInv are reset on every open.
                                    PressedInventory = true;
                                    Over_State = Player_States.Paused;
                                    if (Pause != null)
                                    {
                                        AuSource2.PlayOneShot(Pause);
                                    }

                                    PInventory.ShieldActM();
                                    PInventory.BounceStarterM();
                                    PInventory.ReSlotted = false;
                                    PInventory.CanDrawInv = true;
                                    PInventory.DisplayInventory = true;
                                    Trackingtong.DeactivateLizaReminder();
                                }
                            }
                            break;

                        case InputType.PcController:

                            // Uses the same open conditions and steps as the keyboard branch.
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6", 1) == true
                            && PressedInventory == false && GroundBelow == true
                                && NonIntroScenes == true && Trackingtong.CheckIfVictoryEffectDoneM() == true)
                            {
                                if (PInventory.JournalLocked == true)
                                {
                                    PInventory.ItemsUser.UseJournalCardM(this.gameObject);
                                }
                                else
                                {
                                    PressedInventory = true;
                                    Over_State = Player_States.Paused;
                                    if (Pause != null)
                                    {
                                        AuSource2.PlayOneShot(Pause);
                                    }

                                    PInventory.ShieldActM();
                                    PInventory.BounceStarterM();
                                    PInventory.ReSlotted = false;
                                    PInventory.CanDrawInv = true;
                                    PInventory.DisplayInventory = true;
                                    Trackingtong.DeactivateLizaReminder();
                                }
                            }
                            break;
                    }

                    break;

                case Player_States.Paused:

                    // While a PauseMenuScript on this object is enabled, none of the close inputs
                    // below are checked, and the inventory stays open.
                    TemporalBool = GetComponent<PauseMenuScript>().enabled;

                    if (TemporalBool == false)
                    {
                        TemporalBool = PInventory.DisplayInventory;
                        if (TemporalBool == true)
                        {
                            switch (CurrentInput)
                            {
                                case InputType.MouseAndKey:
                                    // On keyboard, escape, button 6 or button 1 closes the
                                    // inventory, but only when no press is latched. Closing
                                    // latches the press, so the same hold cannot reopen it.
                                    if (Keyboard.current.escapeKey.wasPressedThisFrame == true
                                        || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6", 1) == true
                                        || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") == true)
                                    {
                                        if (PressedInventory == false)
                                        {
                                            PressedInventory = true;
                                            Over_State = Player_States.Exploring;

                                            if (Pause != null)
                                            {
                                                AuSource2.PlayOneShot(Pause);
                                            }

                                            PInventory.DisplayInventory = false;
                                        }
                                    }
                                    break;

                                case InputType.PcController:

                                    // Button 6 closes the inventory and latches the press. Once
                                    // latched, the button 1 check below fails on the same frame,
                                    // so the inventory closes only once.
                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6", 1) == true
                              && PressedInventory == false)
                                    {
                                        PressedInventory = true;
                                        Over_State = Player_States.Exploring;

                                        if (Pause != null)
                                        {
                                            AuSource2.PlayOneShot(Pause);
                                        }

                                        PInventory.DisplayInventory = false;
                                    }

                                    // Button 1 closes the inventory without latching. Only a
                                    // button 6 release clears the latch (see the check at the
                                    // end), so a latch set from button 1 could stay set.
                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") == true
                                    && PressedInventory == false)
                                    {
                                        Over_State = Player_States.Exploring;

                                        if (Pause != null)
                                        {
                                            AuSource2.PlayOneShot(Pause);
                                        }

                                        PInventory.DisplayInventory = false;
                                    }
                                    break;
                            }

                        }
                    }

                    break;

                // If the player is tossed while the inventory is showing, the inventory is hidden
                // and the state returns to Exploring.
                case Player_States.Tossed:
                    if (PInventory.DisplayInventory == true)
                    {
                        PressedInventory = true;
                        Over_State = Player_States.Exploring;

                        if (Pause != null)
                        {
                            AuSource2.PlayOneShot(Pause);
                        }

                        PInventory.DisplayInventory = false;
                    }
                    break;
            }

            // Clears the latch on release. For example: on frame 1, button 6 goes down, the
            // inventory opens and the latch is true. Held frames do nothing. On release the latch
            // is false, so the next press reaches the Paused branch and closes the inventory.
            switch (CurrentInput)
            {
                case InputType.MouseAndKey:
                    // The keyboard also clears the latch when escape is released, matching the
                    // escape close above. The controller branch watches only button 6.
                    if (Keyboard.current.escapeKey.wasReleasedThisFrame == true
                        || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 6", 1) == true)
                    {
                        if (PressedInventory == true)
                        {
                            PressedInventory = false;
                        }
                    }
                    break;

                case InputType.PcController:

                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 6", 1) == true)
                    {
                        if (PressedInventory == true)
                        {
                            PressedInventory = false;
                        }
                    }
                    break;
            }

        }
    }

    void NoLeftyRigtherMethod()
    {

        if (Animatrix.IsPlaying(Anims[1].Text) == false && Animatrix.IsPlaying(Anims[0].Text) == false
            && OnPlatform == false)
        {
        }
    }

    /// <summary>
    /// Acts only while the player is Exploring and Grounded, with Rigidbody velocity x and z both
    /// passed to CheckIfValueIfBetweenOffsetM against 0 with an offset of .01f. When the vertical
    /// checks hold, it clears TopLeft and plays an Anims entry chosen by facing and direction.
    /// </summary>
    void LookUpAndDownMethod()
    {
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if (Trackingtong.CheckIfValueIfBetweenOffsetM(GetComponent<Rigidbody>().velocity.x, 0, .01f) == true
                    && Trackingtong.CheckIfValueIfBetweenOffsetM(GetComponent<Rigidbody>().velocity.z, 0, .01f) == true
                    && Over_State == Player_States.Exploring && Exp_State == Exploring_States.Grounded)
                {
                    TopLeft = false;

                    if (CheckSimpleForAboveY() == true)
                    {
                        if (right == true)
                        {
                            // Play is called only when the clip is not already playing, so a held
                            // look does not restart the clip every frame.
                            if (Animatrix.IsPlaying(Anims[13].Text) == false)
                            {
                                Animatrix.Play(Anims[13].Text);
                            }
                        }
                        if (left == true)
                        {
                            if (Animatrix.IsPlaying(Anims[12].Text) == false)
                            {
                                Animatrix.Play(Anims[12].Text);
                            }
                        }
                    }

                    if (CheckSimpleForBelowY() == true)
                    {
                        if (right == true)
                        {
                            if (Animatrix.IsPlaying(Anims[15].Text) == false)
                            {
                                Animatrix.Play(Anims[15].Text);
                            }
                        }
                        if (left == true)
                        {
                            if (Animatrix.IsPlaying(Anims[14].Text) == false)
                            {
                                Animatrix.Play(Anims[14].Text);
                            }
                        }
                    }
                }

                break;

            case InputType.PcController:
                if (Trackingtong.CheckIfValueIfBetweenOffsetM(GetComponent<Rigidbody>().velocity.x, 0, .01f) == true
           && Trackingtong.CheckIfValueIfBetweenOffsetM(GetComponent<Rigidbody>().velocity.z, 0, .01f) == true
           && Over_State == Player_States.Exploring && Exp_State == Exploring_States.Grounded)
                {
                    TopLeft = false;

                    // The controller branch tests below before above, the reverse of the keyboard
                    // branch. When both checks hold in one frame, the later Play call runs last.
                    if (CheckSimpleForBelowY() == true)
                    {
                        if (right == true)
                        {
                            if (Animatrix.IsPlaying(Anims[15].Text) == false)
                            {
                                Animatrix.Play(Anims[15].Text);
                            }
                        }
                        if (left == true)
                        {
                            if (Animatrix.IsPlaying(Anims[14].Text) == false)
                            {
                                Animatrix.Play(Anims[14].Text);
                            }
                        }
                    }

                    if (CheckSimpleForAboveY() == true)
                    {
                        if (right == true)
                        {
                            if (Animatrix.IsPlaying(Anims[13].Text) == false)
                            {
                                Animatrix.Play(Anims[13].Text);
                            }
                        }
                        if (left == true)
                        {
                            if (Animatrix.IsPlaying(Anims[12].Text) == false)
                            {
                                Animatrix.Play(Anims[12].Text);
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Puts the hit light at the impact x and the enemy's y, .12 below the enemy's z, sets it to
    /// full intensity, and enables it. Particles are then chosen from the selected weapon.
    /// </summary>
    void AttackEffectsMethod(GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, bool RecieverRight)
    {
        LightObject.transform.position = new Vector3(ImpactPoint.x,
          HittedEnemy.transform.position.y,
          HittedEnemy.transform.position.z - .12f);


        LightComp.intensity = 1;
        LightObject.SetActive(true);

        AttackParticlesChooserM(HittedEnemy, ImpactPoint);
    }

    /// <summary>
    /// Places the particle object .03 below the enemy's z, closer to the enemy than the light's .12
    /// offset. The object is activated before Play because a ParticleSystem on an inactive
    /// GameObject does not play.
    /// </summary>
    void NormalAttackParticlerAblerM(GameObject Objt, GameObject HittedEnemy, Vector3 ImpactPoint)
    {
        Objt.transform.position = new Vector3(ImpactPoint.x,
           HittedEnemy.transform.position.y,
           HittedEnemy.transform.position.z - .03f);

        Objt.SetActive(true);
        Objt.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Same as AttackEffectsMethod, except the light takes its y from ImpactPoint rather than from
    /// the enemy's position.
    /// </summary>
    void AttackEffectsMetho2(GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, bool RecieverRight)
    {
        LightObject.transform.position = new Vector3(ImpactPoint.x,
           ImpactPoint.y,
          HittedEnemy.transform.position.z - .12f);


        LightComp.intensity = 1;
        LightObject.SetActive(true);

        AttackParticlesChooserM(HittedEnemy, ImpactPoint);
    }

    /// <summary>
    /// Picks the particle object from the Attack_HUD_Select field. For any value other than
    /// Slingshot, Sword or Hammer, no particles are shown.
    /// </summary>
    void AttackParticlesChooserM(GameObject HittedEnemy, Vector3 ImpactPoint)
    {
        switch (Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Slingshot:
                NormalAttackParticlerAblerM(SlingParticleObjt, HittedEnemy, ImpactPoint);
                break;

            case Attack_HUD_Objects.Sword:
                // Sword charge picks the effect. ChargedSword1 false gives the normal effect.
                // ChargedSword1 true with ChargedSword2 false gives blue. Both true gives red.
                if (ChargedSword1 == false)
                {
                    NormalAttackParticlerAblerM(SwordParticleObjt, HittedEnemy, ImpactPoint);
                }
                else if (ChargedSword1 == true && ChargedSword2 == false)
                {
                    NormalAttackParticlerAblerM(SwordBlueParticleObjt, HittedEnemy, ImpactPoint);
                }
                else
                {
                    NormalAttackParticlerAblerM(SwordRedParticleObjt, HittedEnemy, ImpactPoint);
                }

                break;

            case Attack_HUD_Objects.Hammer:
                NormalAttackParticlerAblerM(HammerParticleObjt, HittedEnemy, ImpactPoint);
                break;
        }
    }

    /// <summary>
    /// Builds one anchor from the impact x and the enemy's y and z. The light sits at z minus .12
    /// and both note emitters at z minus .03. The sound, particles, letters and beat reset then
    /// follow from that hit.
    /// </summary>
    void NotesEffectsMethod(GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, bool RecieverRight)
    {
        Vector3 PositionToUse = new Vector3(ImpactPoint.x,
           HittedEnemy.transform.position.y,
           HittedEnemy.transform.position.z);

        LightObject.transform.position = new Vector3(PositionToUse.x,
          PositionToUse.y,
          PositionToUse.z - .12f);

        Notes1Objt.transform.position = new Vector3(PositionToUse.x,
          PositionToUse.y,
          PositionToUse.z - .03f);

        Notes2Objt.transform.position = new Vector3(PositionToUse.x,
          PositionToUse.y,
          PositionToUse.z - .03f);


        LightComp.intensity = 1;
        LightObject.SetActive(true);

        // Sounding the note runs RaiseTheMultM, which sets the emitters' start colour. It
        // therefore has to come before the Play calls, or this hit would show the previous colour.
        NoteSoundingM();

        if (CurrBattleState == PlayerBattleStates.Bursting)
        {
            ActivateBeatNumber(NotesCounter - 1, PositionToUse);
        }

        Notes1Particles.Play();
        Notes2Particles.Play();

        // The letters are spawned on the TouchedEnemy field, not on the HittedEnemy parameter.
        Trackingtong.MakeLetters(TouchedEnemy, NumberersSpawnerScr.AdditActs.Groovy);

        if (CurrBattleState == PlayerBattleStates.Bursting)
        {
            // During a burst, the spawned burst particler is looked up by its clone name on every
            // note hit.
            GameObject.Find("Burst Particler Objt(Clone)").GetComponent<BurstKiFabManagerScr>().PlayBeatParticler();
        }

        if (BeatBox != null)
        {
            // If the beat box has KillBeat set, its Beated flag is cleared after the note hit.
            if (BeatBox.KillBeat == true)
            {
                BeatBox.Beated = false;
            }
        }
    }

    void NoteSoundingM()
    {
        if (CurrBattleState == PlayerBattleStates.Bursting)
        {
            BurstNoteSoundingM();
        }
        else
        {
            NonBurstNoteSoundingM();
        }
    }

    /// <summary>
    /// Outside a burst, this always plays NoteSounds[0]. The counter jumps from 0 to 2 on the first
    /// note, then rises by 1. The multiplier is 1 plus Values[80].ParamValue with colour
    /// NoteColors[0]; for example, a ParamValue of .5 gives BeatMult 1.5.
    /// </summary>
    void NonBurstNoteSoundingM()
    {
        if (NotesCounter == 0)
        {
            Trackingtong.PlayOneShotOnSecondary(NoteSounds[0]);
            NotesCounter += 2;
        }
        else
        {
            Trackingtong.PlayOneShotOnSecondary(NoteSounds[0]);
            NotesCounter += 1;
        }

        RaiseTheMultM(1 + (1 * Values[80].ParamValue), 0);
    }

    /// <summary>
    /// While NotesCounter is a valid index into NoteSounds, this plays that clip and advances the
    /// counter, from 0 straight to 2 on the first note. At or past NoteSounds.Length, it replays
    /// the last clip and the counter stops rising.
    /// </summary>
    void BurstNoteSoundingM()
    {
        if (NotesCounter <= (NoteSounds.Length) - 1)
        {
            if (NotesCounter == 0)
            {
                Trackingtong.PlayOneShotOnSecondary(NoteSounds[NotesCounter]);
                NotesCounter += 2;
            }
            else
            {
                Trackingtong.PlayOneShotOnSecondary(NoteSounds[NotesCounter]);
                NotesCounter += 1;
            }
        }
        else if (NotesCounter >= NoteSounds.Length)
        {
            Trackingtong.PlayOneShotOnSecondary(NoteSounds[NoteSounds.Length - 1]);
        }

        // Counts 1 to 10 set BeatMult to 1 plus 0.2 per count, with colour NoteColors[count - 1].
        // For example, the first burst note plays NoteSounds[0], moves the counter to 2, and gives
        // 1.4 with NoteColors[1]. Any other count leaves BeatMult and the colour unchanged.
        switch (NotesCounter)
        {
            default:
                break;

            case 1:
                RaiseTheMultM(1.2f, NotesCounter - 1);
                break;

            case 2:
                RaiseTheMultM(1.4f, NotesCounter - 1);
                break;

            case 3:
                RaiseTheMultM(1.6f, NotesCounter - 1);
                break;

            case 4:
                RaiseTheMultM(1.8f, NotesCounter - 1);
                break;

            case 5:
                RaiseTheMultM(2f, NotesCounter - 1);
                break;

            case 6:
                RaiseTheMultM(2.2f, NotesCounter - 1);
                break;

            case 7:
                RaiseTheMultM(2.4f, NotesCounter - 1);
                break;

            case 8:
                RaiseTheMultM(2.6f, NotesCounter - 1);
                break;

            case 9:
                RaiseTheMultM(2.8f, NotesCounter - 1);
                break;

            case 10:
                RaiseTheMultM(3f, NotesCounter - 1);
                break;
        }
    }

    void ActivateBeatNumber(int NumberToAct, Vector3 ImpactPos)
    {
    }

    /// <summary>
    /// ColorNumber indexes NoteColors directly, so callers must pass a valid index. The burst path
    /// passes up to 9.
    /// </summary>
    void RaiseTheMultM(float Val, int ColorNumber)
    {
        BeatMult = Val;
        NotesColorSettingM(NoteColors[ColorNumber]);

    }

    void RaiseTheMultM(float Val, int ColorNumber, string PrefToCheck)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset preference leaves the
        // multiplier and colour unchanged.
        if (PlayerPrefs.GetInt(PrefToCheck) == 1)
        {
            BeatMult = Val;
            NotesColorSettingM(NoteColors[ColorNumber]);

        }
    }

    void NotesColorSettingM(Color ToSet)
    {
        Notes1Particles.startColor = ToSet;
        Notes2Particles.startColor = ToSet;
    }

    /// <summary>
    /// Resets the combo only when UseBeat is set. The note colour is not reset here; the next note
    /// sets it again.
    /// </summary>
    public void NoteSoundsResetter()
    {
        if (UseBeat == true)
        {
            NotesCounter = 0;
            BeatMult = 1;
        }
    }

    /// <summary>
    /// Scales a base attack by the current BeatMult and rounds to the nearest int. Mathf.RoundToInt
    /// sends halves to the even number. For example, 6 times 1.4 is 8.4, giving 8; 5 times 1.5
    /// gives 8; 3 times 1.5 gives 4.
    /// </summary>
    int AttackRounderM(int BaseAttack)
    {
        int Mulitplication = 0;

        Mulitplication = Mathf.RoundToInt(BaseAttack * BeatMult);

        return Mulitplication;
    }

    void FacePlantingMethod()
    {
        // The first call of a face-plant resets ButtonPresses and sets Faceplanted. Later calls
        // skip this until Faceplanted is cleared again.
        if (Faceplanted == false)
        {
            ButtonPresses = 0;
            Faceplanted = true;
        }
        if (Over_State == Player_States.FacePlanting)
        {
            Trackingtong.ObjectCheckEnabler(StickedTapPresser);
            FacePlanterNoUppingM();

            // Zeroes horizontal movement and x velocity on every face-planted frame but keeps y
            // and z, so the player can still fall while pinned in x.
            MovementVector.x = 0;
            GetComponent<Rigidbody>().velocity = new Vector3(0,
                GetComponent<Rigidbody>().velocity.y,
                GetComponent<Rigidbody>().velocity.z);

            switch (CurrentInput)
            {
                case InputType.MouseAndKey:
                    // On keyboard, a button 0 down in either mode, or a secondary stick y above
                    // .75, tries to recover. On controller, only button 0 counts.
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) == true
                       || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3) == true
                       || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y > .75f)
                    {
                        FacePlantingRecoveryMethod();
                    }
                    break;

                case InputType.PcController:

                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) == true
                       || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3) == true)
                    {
                        FacePlantingRecoveryMethod();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The first press starts FacePlantingRutine with the current x. Because it is started by name,
    /// StopCoroutine can end it by the same name. A press while recovering, or once ButtonPresses
    /// reaches 3, ends the face-plant at once. That returns the player to Exploring and jumps if
    /// ground is below. ButtonPresses is not changed here.
    /// </summary>
    void FacePlantingRecoveryMethod()
    {
        if (ButtonPresses < 3 && recovering == false)
        {
            recovering = true;
            StartCoroutine("FacePlantingRutine", transform.position.x);
        }
        else
        {
            if (StickedTapPresser.activeInHierarchy == true)
            {
                StickedTapPresser.SetActive(false);
            }
            StopCoroutine("FacePlantingRutine");
            recovering = false;
            Over_State = Player_States.Exploring;
            if (GroundBelow == true)
            {
                GroundJumpingPressMethod();
                Jumped = true;
            }


        }
    }

    /// <summary>
    /// Enemy takes the HP loss, but the light, particles and letters are placed on the TouchedEnemy
    /// field. BeatBox must be set, since its Beated flag is read before any null check. A plain hit
    /// is taken only while Beated is false and NotesCounter is under 10. Otherwise the hit counts
    /// as a note hit, even when Beated is false.
    /// </summary>
    void BurstEnemyHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound, int Damager)
    {
        int DamageAmount = 0;
        if (BeatBox.Beated == false && NotesCounter < 10)
        {
            DamageAmount = Random.Range(Damager - 1, Damager + 2);
            // The int Random.Range excludes its maximum, so a plain hit removes 1 or 2 HP.
            Enemy.HP -= Random.Range(1, 3);
            Trackingtong.Testtem(AuSource1, HitSound);

            // The effect anchor is the collider edge facing away from the enemy's side. EnemyRight
            // uses bounds.min.x and otherwise bounds.max.x, at the collider's centre height.
            if (EnemyRight == true)
            {
                AttackEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x,
                      TouchedEnemy.GetComponent<Collider>().bounds.center.y,
                      TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
            }
            else
            {
                AttackEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.max.x,
                      TouchedEnemy.GetComponent<Collider>().bounds.center.y,
                      TouchedEnemy.transform.position.z), Attack_HUD_Select, false);
            }
            // A plain hit breaks the combo, resetting it if UseBeat is set, and then applies the
            // burst stamina penalty.
            NoteSoundsResetter();
            BurstStaminaPenaltyM();
        }
        else
        {
            // Both bounds are scaled by BeatMult, and the maximum is exclusive. For example, with
            // Damager 4 and BeatMult 2, the range is 10 to 12, giving 10 or 11. With BeatMult 1.4,
            // it is 7 to 8, giving 7 only.
            int DampAmount = Random.Range(AttackRounderM(Damager + 1), AttackRounderM(Damager + 2));
            Enemy.HP -= DampAmount;
            Trackingtong.Testtem(AuSource1, HitSound);


            if (EnemyRight == true)
            {
                NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x,
                     TouchedEnemy.GetComponent<Collider>().bounds.center.y,
                     TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
            }
            else
            {
                NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.max.x,
                      TouchedEnemy.GetComponent<Collider>().bounds.center.y,
                      TouchedEnemy.transform.position.z), Attack_HUD_Select, false);
            }

            // A note hit keeps the combo and calls BurstPenaltyResetM instead of resetting the
            // notes, so the counter keeps rising on the next note.
            BurstPenaltyResetM();
        }
    }
    #endregion

}
