/*
 * Runs a level-up sequence as a state machine that advances once per frame. When enabled, it pins
 * the player in place and waits out a delay, then shows a banner and three stat icons (health,
 * attack, stamina) for the player to cycle through and confirm. Update dispatches on CurrState,
 * and each state method moves CurrState on when a time stored in Values passes or when the icon
 * scripts report reaching the position they were sent to. Confirming a stat raises it, fully heals
 * the player, raises the level and writes stats, inventory and shield to PlayerPrefs under Temp
 * keys. The camera settings saved at the start are restored while fading out, and once every shown
 * object is inactive the object returns itself to ObjectPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpFabManagerScr : MonoBehaviour
{
    #region Objects and scripts
    /// <summary>
    /// Added to the player's MaxHealth when health is chosen; also used for the preview value on
    /// LeftText while selecting.
    /// </summary>
    public int HpIncrease;
    /// <summary>
    /// Added to the player's PlayerPower when attack is chosen; also used for the preview value on
    /// MidText.
    /// </summary>
    public int AttackIncrease;
    /// <summary>
    /// Added to MaxStamina when stamina is chosen; PlayerPrefs stores the result rounded to an int,
    /// so only the rounded total is saved.
    /// </summary>
    public float StaminaIncrease;
    public GameObject LevelUpObjt;
    /// <summary>
    /// Looked up in OnEnable after every other component, so a non-null value means all the
    /// one-time lookups have already run.
    /// </summary>
    private LevelUpSelectObjtScr LevelUpScr;
    public GameObject LevelUpLetters;
    private LevelUpSelectObjtScr2 LevelUpLetterScr;
    public GameObject HpObjt;
    private LevelUpSelectObjtScr HpScr;
    public GameObject AttackObjt;
    private LevelUpSelectObjtScr AttackScr;
    public GameObject StaminaObjt;
    private LevelUpSelectObjtScr StaminaScr;
    /// <summary>
    /// LeftText, MidText and RightText preview health, attack and stamina in that order, and
    /// SelectiongSwitcherM's left/right cycling follows the same left-to-right layout.
    /// </summary>
    public LevelUpTextAnchorScr LeftText;
    public LevelUpTextAnchorScr MidText;
    public LevelUpTextAnchorScr RightText;
    /// <summary>
    /// Confetti object switched on in every OnEnable; its script is told to fade once the stat is
    /// applied, and recycling waits until it is inactive.
    /// </summary>
    public GameObject Particler;
    /// <summary>
    /// Particle objects moved in front of the chosen icon and played when that icon reports
    /// AtChosen.
    /// </summary>
    public GameObject AttackParts;
    public GameObject HpParts;
    public GameObject StaminaParts;
    private LevelUpConfettiManagerScr ParticlerScr;
    /// <summary>
    /// Keyboard prompt icons; the Control fields below are the controller counterparts, and
    /// PromptsMakerM shows one set and hides the other.
    /// </summary>
    public GameObject KeyAccept;
    public GameObject KeyConfirm;
    public GameObject KeyBack;
    public GameObject ControlAccept;
    public GameObject ControlConfirm;
    public GameObject ControlBack;
    private Character_Follow CameraMan;
    #endregion
    #region Enums
    public enum Directions { Left, Right}
    /// <summary>
    /// None means the banner (LevelUpScr) is the highlighted item, which is the case from OnEnable
    /// until the icons arrive.
    /// </summary>
    public enum LevelUpSelections { Hp, Attack, Stamina, None, Done}
    /// <summary>
    /// Run order is ConfetiHeadStarting, AwaitingLevelUp, ActivatingIcons, AwaitingIcons, then
    /// Selecting and Confirming back and forth, then AwaitingSelection, SelectionShowingStart,
    /// SelectionShowingEnd, AwaitingLeave and FadingOut.
    /// </summary>
    public enum Staters { AwaitingLevelUp, ActivatingIcons, AwaitingIcons, Selecting, Confirming, AwaitingSelection, SelectionShowingStart, SelectionShowingEnd, AwaitingLeave, FadingOut, ConfetiHeadStarting}
    #endregion
    #region state determiners
    public Staters CurrState;
    /// <summary>
    /// CurrSelection is the highlighted item. PrevSelection is copied from it during Selecting, and
    /// it is the value read by the switcher, the confirm step and the stat-change states.
    /// </summary>
    public LevelUpSelections CurrSelection;
    private LevelUpSelections PrevSelection;
    #endregion
    #region other privates
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// Player position captured on each enable; PlayerPosKeepingM snaps the player back to it while
    /// most states run.
    /// </summary>
    private Vector3 LevelUpPos;
    /// <summary>
    /// Reset on each enable and set once FadingOutM has restored the camera, so the restore happens
    /// only once per level-up.
    /// </summary>
    private bool SettedLeave;
    /// <summary>
    /// Latch that lets a held stick move the highlight only one step; it is cleared only when both
    /// sticks are back inside ±0.5 on x.
    /// </summary>
    private bool LimitedStick;
    /// <summary>
    /// Latch between a button press and its release, so one press that changes state is not read
    /// again by the next state.
    /// </summary>
    private bool AcceptLimiter;
    #endregion

    #region Lists
    #region Bool lists
    #endregion
    #region Float lists
    /// <summary>
    /// Values[0] holds the current deadline and Values[1] a start time. [2] to [6] are delays for
    /// the icons, the chosen pause, the post-stat pause, the leave pause and the initial wait. [7]
    /// and [8] hold the saved camera height and distance, and [9] and [10] the level-up camera
    /// height and distance.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    #endregion
    #region Audio clip lists
    /// <summary>
    /// Sounds[0] plays on each highlight move, [1] on accept, [2] on back, [3] when the stat is
    /// applied, and [4] and [5] on enable.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    #endregion
    #region List of clasess
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    #endregion

    #endregion

    /// <summary>
    /// Runs on every enable, so a pooled instance restarts the whole sequence each time it is
    /// reused.
    /// </summary>
    private void OnEnable()
    {
        // The component lookups run only on the first enable; later enables reuse the cached
        // references.
        if (LevelUpScr == null)
        {
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            HpScr = HpObjt.GetComponent<LevelUpSelectObjtScr>();
            AttackScr = AttackObjt.GetComponent<LevelUpSelectObjtScr>();
            StaminaScr = StaminaObjt.GetComponent<LevelUpSelectObjtScr>();
            ParticlerScr = Particler.GetComponent<LevelUpConfettiManagerScr>();
            LevelUpLetterScr = LevelUpLetters.GetComponent<LevelUpSelectObjtScr2>();
            LevelUpScr = LevelUpObjt.GetComponent<LevelUpSelectObjtScr>();
        }
        // Recorded on every enable, so the pin holds the player where this particular level-up
        // started.
        LevelUpPos = PlayerS.transform.position;
        Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
        Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
        SettedLeave = false;
        Particler.SetActive(true);
        CurrSelection = LevelUpSelections.None;
        // Sets the first deadline, for example enabled at time 10 with Values[6] = 1.5 gives 11.5,
        // which ConfettiStartingM waits for.
        Values[0].ParamValue = Time.time + Values[6].ParamValue;
        CurrState = Staters.ConfetiHeadStarting;
    }

    // Update is called once per frame
    void Update()
    {
        // Each case runs its state's method once per frame and returns. The last three states
        // neither update prompts nor pin the player, and AwaitingSelection updates prompts but
        // leaves the player free.
        switch (CurrState)
        {
            case Staters.ConfetiHeadStarting:
                PromptsMakerM(false, false, false);
                PlayerPosKeepingM();
                ConfettiStartingM();
                return;
            case Staters.AwaitingLevelUp:
                PromptsMakerM(false, false, false);
                PlayerPosKeepingM();
                AwaitingLevelUpM();
                return;
            case Staters.ActivatingIcons:
                PromptsMakerM(false, false, false);
                PlayerPosKeepingM();
                ActivatingIconsM();
                return;
            case Staters.AwaitingIcons:
                PromptsMakerM(false, false, false);
                PlayerPosKeepingM();
                AwaitingIconsM();
                return;
            case Staters.Selecting:
                PromptsMakerM(true, false, false);
                PlayerPosKeepingM();
                SelectingM();
                return;
            case Staters.Confirming:
                PromptsMakerM(false, true, true);
                PlayerPosKeepingM();
                ConfirmingM();
                return;
            case Staters.AwaitingSelection:
                PromptsMakerM(false, false,false);
                AwaitingSelectionM();
                return;
            case Staters.SelectionShowingStart:
                PromptsMakerM(false, false, false);
                PlayerPosKeepingM();
                SelectionShowStartM();
                return;
            case Staters.SelectionShowingEnd:
                SelectionShowEndM();
                return;
            case Staters.AwaitingLeave:
                AwaitingLeaveM();
                return;
            case Staters.FadingOut:
                FadingOutM();
                return;
        }
    }
    #region methods

    private void FailsafeM()
    {
    }

    /// <summary>
    /// Each flag switches on one prompt (accept, confirm, back) in whichever icon set matches the
    /// current input device, and the other device's set is always disabled first.
    /// </summary>
    private void PromptsMakerM(bool Accept, bool Confirm, bool Back)
    {
        bool BeYes = true;
        bool BeTwo = Trackingtong.CheckBoolIfControllerConnectedM();
        // With no controller connected the keyboard icons are used; the else branch covers the
        // connected case, since BeYes is always true.
        if (BeTwo == false)
        {
            Trackingtong.ObjectCheckDisabler(ControlAccept);
            Trackingtong.ObjectCheckDisabler(ControlConfirm);
            Trackingtong.ObjectCheckDisabler(ControlBack);
            Trackingtong.ActionIconEnabler(KeyAccept, Accept);
            Trackingtong.ActionIconEnabler(KeyConfirm, Confirm);
            Trackingtong.ActionIconEnabler(KeyBack, Back);
        }
        else if (BeTwo == BeYes)
        {
            Trackingtong.ObjectCheckDisabler(KeyAccept);
            Trackingtong.ObjectCheckDisabler(KeyConfirm);
            Trackingtong.ObjectCheckDisabler(KeyBack);
            Trackingtong.ActionIconEnabler(ControlAccept, Accept);
            Trackingtong.ActionIconEnabler(ControlConfirm, Confirm);
            Trackingtong.ActionIconEnabler(ControlBack, Back);
        }
    }
    /// <summary>
    /// Snaps the player back to LevelUpPos whenever it has drifted, which cancels any movement for
    /// the frames this is called.
    /// </summary>
    private void PlayerPosKeepingM()
    {
        if (PlayerS != null && PlayerS.transform.position != LevelUpPos)
        {
            PlayerS.transform.position = LevelUpPos;
        }
    }
    /// <summary>
    /// Waits until both the initial deadline and the camera's MaxTime have passed, then points the
    /// camera at the player and shows the banner highlighted.
    /// </summary>
    private void ConfettiStartingM()
    {
        if (Time.time > Values[0].ParamValue && Time.time > CameraMan.MaxTime)
        {

            CameraMan.IgnoreClampers = true;
            // The camera's current height and distance are saved before being overwritten, and
            // FadingOutM writes them back.
            Values[7].ParamValue = CameraMan.HeighForOther;
            Values[8].ParamValue = CameraMan.OtherDistance;
            CameraMan.MakeHeighHolder2(Values[9].ParamValue);
            CameraMan.OtherDistance = Values[10].ParamValue;
            CameraMan.OtherToFollow = PlayerS;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            LevelUpScr.CurrSpriteState = LevelUpSelectObjtScr.SpriteStaters.Selected;
            LevelUpObjt.SetActive(true);
            CurrState = Staters.AwaitingLevelUp;
        }
    }
    /// <summary>
    /// Final state: it restores the camera once, then keeps polling until the icons, banner and
    /// confetti have all gone inactive before recycling.
    /// </summary>
    private void FadingOutM()
    {
       
        // Recycling waits for all five objects, so each one's own leave animation must end by
        // deactivating it; otherwise the instance stays in this state.
        if (!HpObjt.activeInHierarchy && !AttackObjt.activeInHierarchy && !StaminaObjt.activeInHierarchy && !LevelUpObjt.activeInHierarchy && !Particler.activeInHierarchy)
        {
            ObjectPool.Recycle(transform);
            return;
        }
        if (!SettedLeave)
        {
                // If the camera is already following the player, SettedLeave stays false and this
                // check repeats on later frames.
                if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingPlayer)
                {
                    CameraMan.MakeHeighHolder2(Values[7].ParamValue);
                    CameraMan.OtherDistance = Values[8].ParamValue;
                    CameraMan.IgnoreClampers = false;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                    CameraMan.OtherToFollow = null;
                    SettedLeave = true;
                }
            
        }

    }
    /// <summary>
    /// After the leave delay, it sends the banner out and tells the player's
    /// PlayerExperienceTracker to start its OuttroMaking state.
    /// </summary>
    private void AwaitingLeaveM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            LevelUpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
            PlayerS.GetComponent<PlayerExperienceTracker>().CurrState = PlayerExperienceTracker.Staters.OuttroMaking;
            CurrState = Staters.FadingOut;
        }
    }
    /// <summary>
    /// After the post-stat delay, it sends the chosen icon out and starts the leave delay.
    /// </summary>
    private void SelectionShowEndM()
    {
       

        if (Time.time > Values[0].ParamValue)
        {
            switch (PrevSelection)
            {
                case LevelUpSelections.Attack:
                    AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromChosen;
                    break;
                case LevelUpSelections.Hp:
                    HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromChosen;
                    break;
                case LevelUpSelections.Stamina:
                    StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromChosen;
                    break;
            }
            
            // For example, at time 20 with Values[5] = 2 the deadline becomes 22, and
            // AwaitingLeaveM waits for it.
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            CurrState = Staters.AwaitingLeave;
        }
    }
    /// <summary>
    /// Applies the confirmed stat once its pause has passed. It then resets status, heals the
    /// player to the new maximum, raises the level and saves the player's state to PlayerPrefs.
    /// </summary>
    private void SelectionShowStartM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            Explore_Movement Exploring = PlayerS.GetComponent<Explore_Movement>();
            PlayerHeatlhScript Healthing = PlayerS.GetComponent<PlayerHeatlhScript>();
            PlayerExperienceTracker Playering = PlayerS.GetComponent<PlayerExperienceTracker>();
            // Each case writes the new total into that stat's text LeftVal, so the display shows
            // the raised value after the choice.
            switch (PrevSelection)
            {
                case LevelUpSelections.Attack:
                    Exploring.PlayerPower += AttackIncrease;
                    MidText.LeftVal = Exploring.PlayerPower;
                    break;
                case LevelUpSelections.Hp:
                    Healthing.MaxHealth += HpIncrease;
                    LeftText.LeftVal = Healthing.MaxHealth;
                    break;
                case LevelUpSelections.Stamina:
                    Exploring.MaxStamina += StaminaIncrease;
                    RightText.LeftVal = Exploring.MaxStamina;
                    break;
            }
            
            Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
            // Health is set to MaxHealth after any increase, so choosing health heals to the new,
            // higher maximum.
            Healthing.CurrentHealth = Healthing.MaxHealth;
            Playering.PlayerLevel++;
            
            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            ParticlerScr.MakeFadeM();
            // The Temp keys save power, stamina, health, status, potions, money, inventory and
            // shield; TempCurrHealth matches MaxHealth because the player was just healed.
            PlayerPrefs.SetInt("TempPlayerPower", Exploring.PlayerPower);
            // MaxStamina is a float and is rounded for storage, for example 12.6 is saved as 13.
            PlayerPrefs.SetInt("TempMaxStamina", Mathf.RoundToInt(Exploring.MaxStamina));
            PlayerPrefs.SetInt("TempMaxHealth", Healthing.MaxHealth);
            PlayerPrefs.SetInt("TempCurrHealth", Healthing.MaxHealth);
            PlayerPrefs.SetInt("TempPlayerStatus", 0);
            PlayerPrefs.SetInt("TempMaxPotions", PlayerS.GetComponent<PotionHandlerScript>().MaxPotions);
            PlayerPrefs.SetInt("TempPlayerMoney", PlayerS.GetComponent<PlayerPurseScript>().PlayerMoney);
            //Value setting for the inventory manager::
            int MaxInvSlotNum = PlayerS.GetComponent<PlayerInventory>().Inventory.Count;
            // The slot count is stored first, and each slot's ItemID goes under TempInventorySlot
            // followed by its index, from 0 to count minus 1; no slot keys are written for an
            // empty inventory.
            PlayerPrefs.SetInt("TempInventorySlots", MaxInvSlotNum);
            if (MaxInvSlotNum > 0)
            {
                for (int Count = 0; Count < MaxInvSlotNum; Count++)
                {
                    PlayerPrefs.SetInt("TempInventorySlot" + Count.ToString(), PlayerS.GetComponent<PlayerInventory>().Inventory[Count].ItemID);
                }
            }
            // UnbrokenShield stores 1 when durability is above zero and 0 otherwise, next to the
            // raw durability.
            PlayerPrefs.SetInt("UnbrokenShield", Exploring.Shielder.ShieldDuability > 0 ? 1 : 0);
            PlayerPrefs.SetInt("TempShieldDurability", Exploring.Shielder.ShieldDuability);
            CurrState = Staters.SelectionShowingEnd;
        }

    }
    /// <summary>
    /// Waits for the chosen icon to report AtChosen, then plays that stat's particles at it; a None
    /// selection matches no case and waits forever.
    /// </summary>
    private void AwaitingSelectionM()
    {
        switch (PrevSelection)
        {
            case LevelUpSelections.Attack:
                if (AttackScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtChosen)
                {
                    MakeSelectionShowStartM(AttackObjt, AttackParts);
                   
                }
                return;
            case LevelUpSelections.Hp:
                if (HpScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtChosen)
                {
                    MakeSelectionShowStartM(HpObjt, HpParts);
                }
                return;
            case LevelUpSelections.Stamina:
                if (StaminaScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtChosen)
                {
                    MakeSelectionShowStartM(StaminaObjt, StaminaParts);

                }
                return;
        }
    }
    /// <summary>
    /// The Particler parameter hides the confetti field of the same name, so only the passed stat
    /// particles are moved and played here.
    /// </summary>
    private void MakeSelectionShowStartM(GameObject TargetObjt, GameObject Particler)
    {
        // Places the particles 0.3 units along the icon's forward direction.
        Particler.transform.position = TargetObjt.transform.position + (TargetObjt.transform.forward * 0.3f);
        Particler.GetComponent<ParticleSystem>().Play();
                
        Values[1].ParamValue = Time.time;
                // For example, at time 30 with Values[3] = 0.8 the deadline becomes 30.8 for
                // SelectionShowStartM.
                Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.SelectionShowingStart;
    }
    /// <summary>
    /// Shows the highlighted stat as Chosen and waits for confirm or back. Because the latch is
    /// still set from the accept that led here, the first release of an accept button plays
    /// Sounds[1] and clears it before any new press counts.
    /// </summary>
    private void ConfirmingM()
    {
        SelectingStatesMakerM2();
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") || 
            NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",4))
        {
            if (AcceptLimiter)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
                AcceptLimiter = false;
            }
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                // A fresh accept press is ignored while the input listener's universal accept or
                // interact limiters are set.
                if (!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter && !NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter)
                {
                    AcceptLimiter = true;
                    SelectionMakerM();
                    CurrState = Staters.AwaitingSelection;
                }
            }
        }
        // Back (button 1) only works after the accept latch has been released, and it returns to
        // Selecting with the latch set.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            if (!AcceptLimiter)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                AcceptLimiter = true;
                CurrState = Staters.Selecting;
            }
        }
    }
    /// <summary>
    /// Commits the choice. The letters leave, the chosen text goes to its chosen display, the
    /// chosen icon moves to its chosen spot and the other two icons leave.
    /// </summary>
    private void SelectionMakerM()
    {
        LevelUpLetterScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.LeavingFromStart;
        switch (PrevSelection)
        {
            case LevelUpSelections.Attack:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.MakeChosenM();
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.ToChosen;
                HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                return;
            case LevelUpSelections.Hp:
                LeftText.MakeChosenM();
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.ToChosen;
                StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                return;
            case LevelUpSelections.Stamina:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.MakeChosenM();
                AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.ToChosen;
                return;
        }
    }
    /// <summary>
    /// Keeps the camera height, highlights and previews up to date each frame, moves the highlight
    /// with either stick, and goes to Confirming on accept.
    /// </summary>
    private void SelectingM()
    {
        CameraMan.MakeHeighHolder2(Values[9].ParamValue);
        // PreSelectMakerM has to run first so PrevSelection matches the current highlight before
        // SelectiongSwitcherM reads it in the same frame.
        PreSelectMakerM();
        SelectingStatesMakerM();
        SelectingValsSetterM();
        // Both sticks' x must be strictly inside ±0.5 to release the stick latch, so one push
        // moves at most one step.
        if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x < 0.5f && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x > -0.5f 
            && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x < 0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x > -0.5f) {
            LimitedStick = false;
        }
        if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x <= -0.5f || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x <= -0.5f)
        {
            if (!LimitedStick)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                LimitedStick = true;
                SelectiongSwitcherM(Directions.Left);
            }
        }
        if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x >= 0.5f || NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x >= 0.5f)
        {
            if (!LimitedStick)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                LimitedStick = true;
                SelectiongSwitcherM(Directions.Right);
            }
        }
        // Accept plays Sounds[1] and sets the latch, so the same held button cannot confirm in the
        // next state.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!AcceptLimiter)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
                AcceptLimiter = true;
                CurrState = Staters.Confirming;
            }
        }
        // Releasing back, or either accept button, clears the latch, which is what lets a press
        // after returning from Confirming count again.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 1") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2")||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
        {
            AcceptLimiter = false;
        }
    }
    /// <summary>
    /// Matches SelectingStatesMakerM but marks the highlighted item Chosen rather than Selected,
    /// and leaves the text states alone.
    /// </summary>
    private void SelectingStatesMakerM2()
    {
        switch (CurrSelection)
        {
            case LevelUpSelections.None:
                ScrSelectFeedingM2(LevelUpScr);
                return;
            case LevelUpSelections.Attack:
                ScrSelectFeedingM2(AttackScr);
                return;
            case LevelUpSelections.Hp:
                ScrSelectFeedingM2(HpScr);
                return;
            case LevelUpSelections.Stamina:
                ScrSelectFeedingM2(StaminaScr);
                return;
        }
    }
    /// <summary>
    /// Marks the given script Chosen and every other icon script, banner included, Unselected.
    /// </summary>
    private void ScrSelectFeedingM2(LevelUpSelectObjtScr Selected)
    {
        ActivateOnlyFeedScrM(Selected, ref LevelUpScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
        ActivateOnlyFeedScrM(Selected, ref AttackScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
        ActivateOnlyFeedScrM(Selected, ref HpScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
        ActivateOnlyFeedScrM(Selected, ref StaminaScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
    }
    /// <summary>
    /// Marks the highlighted icon Selected and makes only its matching text Active; with None only
    /// the banner is highlighted and the texts are left as they are.
    /// </summary>
    private void SelectingStatesMakerM()
    {
        switch (CurrSelection)
        {
            case LevelUpSelections.None:
                ScrSelectFeedingM(LevelUpScr);
                return;
            case LevelUpSelections.Attack:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Active;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                ScrSelectFeedingM(AttackScr);
                return;
            case LevelUpSelections.Hp:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Active;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                ScrSelectFeedingM(HpScr);
                return;
            case LevelUpSelections.Stamina:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Active;
                ScrSelectFeedingM(StaminaScr);
                return;
        }
    }
    /// <summary>
    /// Refreshes the before and after previews each frame. For example, MaxHealth 100 with
    /// HpIncrease 10 shows 100 and 110 on LeftText.
    /// </summary>
    private void SelectingValsSetterM()
    {
        Explore_Movement ExploringTemps = PlayerS.GetComponent<Explore_Movement>();
        PlayerHeatlhScript PollTemps = PlayerS.GetComponent<PlayerHeatlhScript>();
        LeftText.LeftVal = PollTemps.MaxHealth;
        LeftText.RightVal = PollTemps.MaxHealth + HpIncrease;
        MidText.LeftVal = ExploringTemps.PlayerPower;
        MidText.RightVal = ExploringTemps.PlayerPower + AttackIncrease;
        RightText.LeftVal = ExploringTemps.MaxStamina;
        RightText.RightVal = ExploringTemps.MaxStamina + StaminaIncrease;
    }
    /// <summary>
    /// Marks the given script Selected and the other three scripts Unselected.
    /// </summary>
    private void ScrSelectFeedingM(LevelUpSelectObjtScr Selected)
    {
        ActivateOnlyFeedScrM(Selected, ref LevelUpScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
        ActivateOnlyFeedScrM(Selected, ref AttackScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
        ActivateOnlyFeedScrM(Selected, ref HpScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
        ActivateOnlyFeedScrM(Selected, ref StaminaScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
    }
    /// <summary>
    /// Compares the references: the matching script gets ToState and each other one gets
    /// Unselected, and a state is written only when it differs.
    /// </summary>
    private void ActivateOnlyFeedScrM(LevelUpSelectObjtScr Select, ref LevelUpSelectObjtScr ToMod, LevelUpSelectObjtScr.SpriteStaters ToState)
    {
        if (ToMod == Select)
        {
            if (ToMod.CurrSpriteState != ToState)
            {
                ToMod.CurrSpriteState = ToState;
            }
        }
        else
        {
            if (ToMod.CurrSpriteState != LevelUpSelectObjtScr.SpriteStaters.Unselected)
            {
                ToMod.CurrSpriteState = LevelUpSelectObjtScr.SpriteStaters.Unselected;
            }
        }
    }
    /// <summary>
    /// Copies CurrSelection into PrevSelection only when it is a stat, so None never reaches
    /// PrevSelection.
    /// </summary>
    private void PreSelectMakerM()
    {
        if (CurrSelection == LevelUpSelections.Attack || CurrSelection == LevelUpSelections.Hp || CurrSelection == LevelUpSelections.Stamina)
        {
            if (PrevSelection != CurrSelection)
            {
                PrevSelection = CurrSelection;
            }
        }
    }
    /// <summary>
    /// Moves the highlight with wrap-around. Left goes Attack to Hp, Hp to Stamina and Stamina to
    /// Attack, and right goes the other way. A None PrevSelection matches no case and leaves the
    /// highlight unchanged.
    /// </summary>
    private void SelectiongSwitcherM(Directions ToDirection)
    {
        
            switch (PrevSelection)
            {
                case LevelUpSelections.Attack:
                    switch (ToDirection)
                    {
                        case Directions.Left:
                            CurrSelection = LevelUpSelections.Hp;
                            return;
                        case Directions.Right:
                            CurrSelection = LevelUpSelections.Stamina;
                            return;
                    }
                    return;
                case LevelUpSelections.Hp:
                    switch (ToDirection)
                    {
                        case Directions.Left:
                            CurrSelection = LevelUpSelections.Stamina;
                            return;
                        case Directions.Right:
                            CurrSelection = LevelUpSelections.Attack;
                            return;
                    }
                    return;
                case LevelUpSelections.Stamina:
                    switch (ToDirection)
                    {
                        case Directions.Left:
                            CurrSelection = LevelUpSelections.Attack;
                            return;
                        case Directions.Right:
                            CurrSelection = LevelUpSelections.Hp;
                            return;
                    }
                    return;
            }
        
    }
    private void TextSelectionManagerM()
    {
    }
    /// <summary>
    /// Once all three icons report AtStart, it clears the accept latch, highlights attack first and
    /// starts Selecting.
    /// </summary>
    private void AwaitingIconsM()
    {
        if (HpScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart && AttackScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart &&
            StaminaScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart)
        {
            AcceptLimiter = false;
            CurrSelection = LevelUpSelections.Attack;
            CurrState = Staters.Selecting;
        }
    }
    /// <summary>
    /// Once the icon delay passes, it shows the health and stamina icons; attack was already shown
    /// by AwaitingLevelUpM.
    /// </summary>
    private void ActivatingIconsM()
    {
        
        if (Time.time >= Values[1].ParamValue)
        {
            HpObjt.SetActive(true);
            StaminaObjt.SetActive(true);
            CurrState = Staters.AwaitingIcons;
        }
    }
    /// <summary>
    /// Once the banner reports AtStart, it shows the letters and the attack icon and starts the
    /// delay, for example 5 plus Values[2] = 0.5 gives 5.5, before the other two icons appear.
    /// </summary>
    private void AwaitingLevelUpM()
    {
        if (LevelUpScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart)
        {
            LevelUpLetters.SetActive(true);
            AttackObjt.SetActive(true);
            Values[0].ParamValue = Time.time;
            Values[1].ParamValue = Values[0].ParamValue + Values[2].ParamValue;
            CurrState = Staters.ActivatingIcons;
        }
    }
    #endregion
}
