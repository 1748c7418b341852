/*
 * Drives a set of tk2d sprite icons shown for an enemy, turning that enemy's combat state into an
 * on-screen prompt and reading the player's answer while the enemy attacks. Each frame UberM first
 * waits for a player object to be found. Then StatesSetterM maps the helper's over-state and
 * EnemScr's combat state to a Staters value, PreStateSetterM hides every icon object and rolls new
 * selections when that value changes, LefterRighterM mirrors the icon group to one side, and a
 * per-state method draws the icons. The per-state methods treat an inactive GameObject as the sign
 * that their state has just begun, so they depend on the hide-all step in PreStateSetterM. Base
 * and correct selection pairs chosen while all selections are shown are later narrowed to one
 * final pair, and the player's input is checked against its correct Selection with the verdict
 * passed to EnemScr.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItormonIconsManagerScr : MonoBehaviour
{
    /// <summary>
    /// Timing slots read and written by HintingM and IdleActiveM: index 2 is set to Time.time each
    /// frame, index 0 holds the time at which the next sprite change is due, and indices 3, 4 and 5
    /// supply the durations added to reach it.
    /// </summary>
    public List<FloatsBuilder> Values  = new List<FloatsBuilder>();
    /// <summary>
    /// Sprite names indexed by role: 1 to 3 are the countdown stages, 4 is the left prompt icon, 5,
    /// 6 and 7 are the single big icons for Correct, Wrong or Attacking, and AwaitingAttack, 9 and
    /// 10 alternate while idle, and 11 through the last entry form the hint cycle, so the list
    /// needs at least 12 entries.
    /// </summary>
    public List<StringsBuilder> SpritesList = new List<StringsBuilder>();
    /// <summary>
    /// Pool from which NewQuestionsSettingM draws base and correct selections; the one-step move
    /// that keeps a correct pick off a colliding index needs at least two entries to stay inside
    /// the list.
    /// </summary>
    public List<ItormonSelectionsBuilder> Selections = new List<ItormonSelectionsBuilder>();

    /// <summary>
    /// Enemy whose InCombat, CurrCombatState, PlayerLeft, Values and Sounds drive the states here,
    /// and which receives the correct or error verdict.
    /// </summary>
    public EnemyHealthPointsScript EnemScr;
    private tk2dSprite EnemSpritter;

    /// <summary>
    /// Its CurrOverState overrides combat: the two broken states force IdleBroken and make the side
    /// choice follow only the enemy sprite's flip.
    /// </summary>
    public ItormonHelperScr Helper;

    /// <summary>
    /// Filled in by PlayerFindingMethod2 while Explorer is null; until a player carrying
    /// Explore_Movement is found, no state logic runs.
    /// </summary>
    public GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public bool FirstOne;

    public GameObject TopLeftObjt;
    private tk2dSprite TopLeftIcon;
    public GameObject TopRightObjt;
    private tk2dSprite TopRightIcon;

    public GameObject MidLeftObjt;
    private tk2dSprite MidLeftIcon;
    public GameObject MidRightObjt;
    private tk2dSprite MidRightIcon;

    public GameObject BottomLeftObjt;
    private tk2dSprite BottomLeftIcon;
    public GameObject BottomRightObjt;
    private tk2dSprite BottomRightIcon;

    /// <summary>
    /// Shown and hidden together with the Top and Mid small icons.
    /// </summary>
    public GameObject[] CenterObjts;

    public GameObject BigIconObjt;
    private tk2dSprite BigIcon;

    public GameObject LeftSelectObjt;
    private tk2dSprite LeftSelectIcon;
    public GameObject CenterSelectObjt;
    public GameObject RightSelectObjt;
    private tk2dSprite RightSelectIcon;

    public enum QuestionsAmount
    {
        OneQuestion, TwoQuestions, ThreeQuestions
    }
    /// <summary>
    /// Start lowers ThreeQuestions to TwoQuestions, so three-question picks happen only if this
    /// field is set back after Start has run.
    /// </summary>
    public QuestionsAmount NumberOfOptions = QuestionsAmount.ThreeQuestions;



    public enum Staters
    {
        IdleActive, IdleBroken, Off, ShowingAllSelections, CountingDown, AwaitingResponse, Correct, Wrong, Attacking, AwaitingAttack, HintingFlash
    }
    public Staters CurrState;
    /// <summary>
    /// State seen on the previous frame; a difference from CurrState is what triggers the hide-all
    /// and the new picks in PreStateSetterM.
    /// </summary>
    private Staters PreState;

    public enum SelectionsEnums
    {
        Sword, Hammer, Slingshot, Jump, Crouch, Error, Shield, Any
    }
    /// <summary>
    /// Last input recognised by SelectionDetectionM; it keeps its value between presses.
    /// </summary>
    private SelectionsEnums Selected;

    /// <summary>
    /// Each row holds a base and a correct selection; only SelectionSprites[0] of each is drawn,
    /// and the correct one's Selection is what an answer is checked against.
    /// </summary>
    public ItormonSelectionsBuilder TopBaseSelect;
    public ItormonSelectionsBuilder TopCorrectSelect;
    public ItormonSelectionsBuilder MidBaseSelect;
    public ItormonSelectionsBuilder MidCorrectSelect;
    public ItormonSelectionsBuilder BottomBaseSelect;
    public ItormonSelectionsBuilder BottomCorrectSelect;
    /// <summary>
    /// One row copied from Top, Mid or Bottom by SetFinalSelectionsM when AwaitingResponse begins.
    /// </summary>
    private ItormonSelectionsBuilder FinalBaseSelect;
    private ItormonSelectionsBuilder FinalCorrectSelect;


    // Start is called before the first frame update
    void Start()
    {
        // RightSelectIcon is the last cache assigned below, so a non-null value means the
        // component lookups already ran and are skipped.
        if(RightSelectIcon == null)
        {
            EnemSpritter = EnemScr.gameObject.GetComponent<tk2dSprite>();
            BigIcon = BigIconObjt.GetComponent<tk2dSprite>();
            TopLeftIcon = TopLeftObjt.GetComponent<tk2dSprite>();
            TopRightIcon = TopRightObjt.GetComponent<tk2dSprite>();
            MidLeftIcon = MidLeftObjt.GetComponent<tk2dSprite>();
            MidRightIcon = MidRightObjt.GetComponent<tk2dSprite>();
            BottomLeftIcon = BottomLeftObjt.GetComponent<tk2dSprite>();
            BottomRightIcon = BottomRightObjt.GetComponent<tk2dSprite>();
            LeftSelectIcon = LeftSelectObjt.GetComponent<tk2dSprite>();
            RightSelectIcon = RightSelectObjt.GetComponent<tk2dSprite>();
        }

        if (NumberOfOptions == QuestionsAmount.ThreeQuestions)
        {
            NumberOfOptions = QuestionsAmount.TwoQuestions;
        }

        // Hiding everything at start lets the first state method find its objects inactive and run
        // its setup branch.
        DeactivateAllM();

        PreState = Staters.IdleActive;
        CurrState = Staters.IdleActive;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // The player search is retried every frame, and no state is updated until it succeeds.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            if (PlayerS != null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            // Order matters: the state is chosen first, then a change hides all icons and rolls
            // picks, and only then does the state method draw, so a new state is set up and shown
            // within the same frame.
            StatesSetterM();
            PreStateSetterM();

            // Runs before drawing on every frame, whatever the state, including IdleBroken and
            // Off, so the group's side keeps tracking the enemy.
            LefterRighterM();
            // IdleBroken and Off have no case, so after a change into them all icons stay hidden;
            // Wrong and Attacking show the same sprite.
            switch (CurrState)
            {
                case Staters.IdleActive:
                    IdleActiveM();
                    break;
                case Staters.ShowingAllSelections:
                    ShowingSelectionsM();
                    break;
                case Staters.CountingDown:
                    CountingDownM();
                    break;
                case Staters.AwaitingResponse:
                    AwaitingResponseM();
                    break;
                case Staters.Correct:
                    BigSimpleDisplayM(5);
                    break;
                case Staters.AwaitingAttack:
                    BigSimpleDisplayM(7);
                    break;
                case Staters.Wrong:
                    BigSimpleDisplayM(6);
                    break;
                case Staters.Attacking:
                    BigSimpleDisplayM(6);
                    break;
                case Staters.HintingFlash:
                    HintingM();
                    break;
            }
        }
    }

    /// <summary>
    /// Keeps the magnitude of the local x but forces its sign: negative when the enemy sprite is
    /// flipped, or, while hurt in combat, when the player is on the left; positive otherwise. For
    /// example x = 0.8 with FlipX true becomes -0.8, and x = -0.8 with FlipX false becomes 0.8.
    /// </summary>
    private void LefterRighterM()
    {
        Vector3 CurrPosit = transform.localPosition;

        if (Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            if (EnemSpritter.FlipX)
            {
                if (CurrPosit.x >= 0)
                {
                    CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                }
            }
            else
            {
                if (CurrPosit.x < 0)
                {
                    CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                }
            }
        }
        else
        {
            // Only the Hurting combat state lets PlayerLeft decide the side; every other in-combat
            // state, and being out of combat, fall back to FlipX.
            if (EnemScr.InCombat)
            {
                if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
                {
                    if (EnemScr.PlayerLeft)
                    {
                        if (CurrPosit.x >= 0)
                        {
                            CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                        }
                    }
                    else
                    {
                        if (CurrPosit.x < 0)
                        {
                            CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                        }
                    }
                }
                else
                {
                    if (EnemSpritter.FlipX)
                    {
                        if (CurrPosit.x >= 0)
                        {
                            CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                        }
                    }
                    else
                    {
                        if (CurrPosit.x < 0)
                        {
                            CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                        }
                    }
                }
            }
            else
            {
                if (EnemSpritter.FlipX)
                {
                    if (CurrPosit.x >= 0)
                    {
                        CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                    }
                }
                else
                {
                    if (CurrPosit.x < 0)
                    {
                        CurrPosit = new Vector3(-CurrPosit.x, CurrPosit.y, CurrPosit.z);
                    }
                }
            }
        }

        transform.localPosition = CurrPosit;
    }

    /// <summary>
    /// Sets the big icon to SpritesList[MakeNumber] and makes sure it is visible; the sprite is set
    /// before activation so the first visible frame already shows it.
    /// </summary>
    private void BigSimpleDisplayM(int MakeNumber)
    {
        if (!BigIconObjt.activeInHierarchy)
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[MakeNumber].Text);
            BigIconObjt.SetActive(true);
        }
        else
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[MakeNumber].Text);
        }
    }

    /// <summary>
    /// An inactive right select object marks the first frame of AwaitingResponse: Sounds[8] plays
    /// once and the three select objects appear. Input is read only from the next frame on, and
    /// both sprites are reapplied every frame, which costs little because MakeSpritterSpriteM skips
    /// matching names.
    /// </summary>
    private void AwaitingResponseM()
    {
        if (!RightSelectObjt.activeInHierarchy)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[8].Clip);

            MakeSpritterSpriteM(LeftSelectIcon, SpritesList[4].Text);
            MakeSpritterSpriteM(RightSelectIcon, FinalBaseSelect.SelectionSprites[0]);
            LeftSelectObjt.SetActive(true);
            CenterSelectObjt.SetActive(true);
            RightSelectObjt.SetActive(true);
        }
        else
        {
            SelectionDetectionM();
            MakeSpritterSpriteM(LeftSelectIcon, SpritesList[4].Text);
            MakeSpritterSpriteM(RightSelectIcon, FinalBaseSelect.SelectionSprites[0]);
        }
    }

    /// <summary>
    /// Checks for one answer press and tells EnemScr whether it matched FinalCorrectSelect. With no
    /// press, once EnemScr.Values[2] exceeds EnemScr.Values[0], not answering counts as correct
    /// only when the correct selection is Error, and this repeats on every later frame while the
    /// state stays AwaitingResponse.
    /// </summary>
    private void SelectionDetectionM()
    {
        bool SomethingPressed = false;
        // Only MouseAndKey and PcController are handled, with identical buttons; for any other
        // input type SomethingPressed stays false and only the timeout below can decide.
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("RT axis") ||
                NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f ||
                NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f
                )
                {
                    // Priority when several inputs are down: button 2, button 1, button 3, stick
                    // down, button 0, RT. Stick down is tested before button 0 here although the
                    // outer test lists them the other way round, so pressing both gives Crouch.
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
                    {
                        Selected = SelectionsEnums.Sword;
                    }
                    else
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1", 1))
                        {
                            Selected = SelectionsEnums.Hammer;
                        }
                        else
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3", 1))
                            {
                                Selected = SelectionsEnums.Slingshot;
                            }
                            else
                            {
                                // Either stick's y below -0.5 counts as down; for example -0.6
                                // selects Crouch and -0.4 does not.
                                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f ||
                                    NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f)
                                {
                                    Selected = SelectionsEnums.Crouch;
                                }
                                else
                                {
                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                                    {
                                        Selected = SelectionsEnums.Jump;
                                    }
                                    else
                                    {
                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("RT axis"))
                                        {
                                            Selected = SelectionsEnums.Shield;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Each outer condition has a matching inner branch, so Selected has just been
                    // set, provided the listener gives the same answer when asked twice in one
                    // frame.
                    SomethingPressed = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3", 1) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2) ||
                NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("RT axis") ||
                NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f ||
                NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f
                )
                {
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
                    {
                        Selected = SelectionsEnums.Sword;
                    }
                    else
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1", 1))
                        {
                            Selected = SelectionsEnums.Hammer;
                        }
                        else
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3", 1))
                            {
                                Selected = SelectionsEnums.Slingshot;
                            }
                            else
                            {
                                if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y < -0.5f ||
                                    NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f)
                                {
                                    Selected = SelectionsEnums.Crouch;
                                }
                                else
                                {
                                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 2))
                                    {
                                        Selected = SelectionsEnums.Jump;
                                    }
                                    else
                                    {
                                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("RT axis"))
                                        {
                                            Selected = SelectionsEnums.Shield;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    SomethingPressed = true;
                }
                break;
        }

        // A wrong press is reported at once; the comparison uses the enum Selection, not the
        // sprite that was shown.
        if (SomethingPressed)
        {
            if (Selected == FinalCorrectSelect.Selection)
            {
                EnemScr.ItormonMakeCorrectM();
            }
            else
            {
                EnemScr.ItormonMakeErrorM();
            }
        }
        else
        {
            if (EnemScr.Values[2].ParamValue > EnemScr.Values[0].ParamValue)
            {
                if (FinalCorrectSelect.Selection == SelectionsEnums.Error)
                {
                    EnemScr.ItormonMakeCorrectM();
                }
                else
                {
                    EnemScr.ItormonMakeErrorM();
                }
            }
        }
    }

    /// <summary>
    /// Shows countdown stages from the seconds left, EnemScr.Values[0] minus Values[2]: more than 2
    /// shows SpritesList[3], more than 1 up to 2 shows [2], and 1 or less, negative included, shows
    /// [1]. For example 2.5 gives [3], 1.5 gives [2] and 0.4 gives [1]. A sound plays only on the
    /// frame the sprite changes, Sounds[6] for [3] and [2] and Sounds[7] for [1].
    /// </summary>
    private void CountingDownM()
    {
        // The first frame only activates the big icon and keeps whatever sprite it had; the stages
        // start on the next frame.
        if (!BigIconObjt.activeInHierarchy)
        {
            BigIconObjt.SetActive(true);
        }
        else
        {
            float TimeSub = EnemScr.Values[0].ParamValue - EnemScr.Values[2].ParamValue;
            if (TimeSub <= 1)
            {
                // The name is compared before MakeSpritterSpriteM changes it, which is what limits
                // the sound to one play per stage.
                if (BigIcon.CurrentSprite.name != SpritesList[1].Text)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[7].Clip);
                }
                MakeSpritterSpriteM(BigIcon, SpritesList[1].Text);
            }
            else
            {
                if (TimeSub > 1 && TimeSub <= 2)
                {
                    if (BigIcon.CurrentSprite.name != SpritesList[2].Text)
                    {
                        Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[6].Clip);
                    }
                    MakeSpritterSpriteM(BigIcon, SpritesList[2].Text);
                }
                else
                {
                    if (BigIcon.CurrentSprite.name != SpritesList[3].Text)
                    {
                        Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[6].Clip);
                    }
                    MakeSpritterSpriteM(BigIcon, SpritesList[3].Text);
                }
            }
        }
    }

    /// <summary>
    /// The first branch draws and activates only the Top and Mid rows and the center objects; the
    /// else branch, which also draws the Bottom row, runs only when BottomRightObjt is active.
    /// </summary>
    private void ShowingSelectionsM()
    {
        if (!BottomRightObjt.activeInHierarchy)
        {
            MakeSpritterSpriteM(TopLeftIcon, TopCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(TopRightIcon, TopBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidLeftIcon, MidCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidRightIcon, MidBaseSelect.SelectionSprites[0]);
            for (int i = 0; i < CenterObjts.Length; i++)
            {
                CenterObjts[i].SetActive(true);
            }
            TopLeftObjt.SetActive(true);
            TopRightObjt.SetActive(true);
            MidLeftObjt.SetActive(true);
            MidRightObjt.SetActive(true);
        }
        else
        {
            MakeSpritterSpriteM(TopLeftIcon, TopCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(TopRightIcon, TopBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidLeftIcon, MidCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidRightIcon, MidBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomLeftIcon, BottomCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomRightIcon, BottomBaseSelect.SelectionSprites[0]);
        }
    }

    /// <summary>
    /// Broken helper states win over combat, and being out of combat gives IdleActive. In combat
    /// each listed CombatStates value maps to one Staters value: SecondMoveIn gives the hint cycle,
    /// while OtherAttacking, Hurting and Stunned turn the icons off. A combat state with no case
    /// leaves CurrState unchanged.
    /// </summary>
    private void StatesSetterM()
    {
        if(Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            MakeStateM(Staters.IdleBroken);
        }
        else
        {
            if (!EnemScr.InCombat)
            {
                MakeStateM(Staters.IdleActive);
            }
            else
            {
                switch (EnemScr.CurrCombatState)
                {
                    case EnemyHealthPointsScript.CombatStates.Friendly:
                        MakeStateM(Staters.IdleActive);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Prepping:
                        MakeStateM(Staters.IdleActive);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Hinting:
                        MakeStateM(Staters.ShowingAllSelections);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Responding:
                        MakeStateM(Staters.CountingDown);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Attacking:
                        MakeStateM(Staters.AwaitingResponse);
                        break;
                    case EnemyHealthPointsScript.CombatStates.MovingIn:
                        MakeStateM(Staters.Correct);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Tired:
                        MakeStateM(Staters.AwaitingAttack);
                        break;
                    case EnemyHealthPointsScript.CombatStates.MovingOut:
                        MakeStateM(Staters.Wrong);
                        break;
                    case EnemyHealthPointsScript.CombatStates.SecondMoveIn:
                        MakeStateM(Staters.HintingFlash);
                        break;
                    case EnemyHealthPointsScript.CombatStates.OtherAttacking:
                        MakeStateM(Staters.Off);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Hurting:
                        MakeStateM(Staters.Off);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Stunned:
                        MakeStateM(Staters.Off);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Only assigns; change detection is left to PreStateSetterM, which compares against PreState.
    /// </summary>
    private void MakeStateM(Staters ToMake)
    {
        if (CurrState != ToMake)
        {
            CurrState = ToMake;
        }
    }

    private void PreStateSetterM()
    {
        if (PreState != CurrState)
        {
            // Hiding all icon objects on every change is needed because the state methods run
            // their setup branch only while their marker object is inactive; without it a
            // re-entered state would skip setup and keep stale sprites.
            DeactivateAllM();

            // New pairs are rolled each time ShowingAllSelections starts, and the final row is
            // taken from them when AwaitingResponse starts, so the rows that were shown and the
            // row that is judged agree only if the state went through ShowingAllSelections first.
            if (CurrState == Staters.ShowingAllSelections)
            {
                SetSelectionsM();
            }
            else
            {
                if (CurrState == Staters.AwaitingResponse)
                {
                    SetFinalSelectionsM();
                }
            }

            PreState = CurrState;
        }
    }

    /// <summary>
    /// The random result is matched against 0, 1 and 2 for Top, Mid and Bottom, and any other value
    /// keeps the previous final row. In OneQuestion and TwoQuestions mode NewQuestionsSettingM does
    /// not assign the Bottom pair, so choosing it uses whatever the Bottom fields held.
    /// </summary>
    private void SetFinalSelectionsM()
    {
        int RandomNumber = 0;

        RandomNumber = Trackingtong.RandomizerMethod(2, 0, 10000, 0);

        switch (RandomNumber)
        {
            case 0:
                FinalCorrectSelect = TopCorrectSelect;
                FinalBaseSelect = TopBaseSelect;
                break;
            case 1:
                FinalCorrectSelect = MidCorrectSelect;
                FinalBaseSelect = MidBaseSelect;
                break;
            case 2:
                FinalCorrectSelect = BottomCorrectSelect;
                FinalBaseSelect = BottomBaseSelect;
                break;
        }
    }

    /// <summary>
    /// The picks run first so that the sprite shuffle works on the newly chosen selections.
    /// </summary>
    private void SetSelectionsM()
    {
        NewQuestionsSettingM();

        // All six fields are shuffled even when two of them come from the same list entry, as in
        // OneQuestion mode where Top and Mid share picks.
        RandomizeSprittersM(ref TopBaseSelect);
        RandomizeSprittersM(ref TopCorrectSelect);
        RandomizeSprittersM(ref MidBaseSelect);
        RandomizeSprittersM(ref MidCorrectSelect);
        RandomizeSprittersM(ref BottomBaseSelect);
        RandomizeSprittersM(ref BottomCorrectSelect);
    }

    /// <summary>
    /// Chooses a base and a correct selection for each row, moving a correct index that collides
    /// with its compared index by one place: down at the upper edge, up at 0, and otherwise down or
    /// up by a random Choice of 0 or 1, while any other Choice leaves the collision. For example
    /// with 5 entries, base 2 and a correct draw of 2 becomes 1 or 3, and base 4 with a draw of 4
    /// becomes 3.
    /// </summary>
    private void NewQuestionsSettingM()
    {
        int RandomNumber = 0;
        int OldNumber1 = 0;
        int OldNumber2 = 0;

        switch (NumberOfOptions)
        {
            case QuestionsAmount.OneQuestion:
                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);

                // OneQuestion: Top and Mid get the same base and the same correct pick.
                TopBaseSelect = Selections[RandomNumber];
                MidBaseSelect = Selections[RandomNumber];
                OldNumber1 = RandomNumber;


                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                if (RandomNumber == OldNumber1)
                {
                    if (RandomNumber == Selections.Count - 1)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }
                        }
                    }
                }
                TopCorrectSelect = Selections[RandomNumber];
                MidCorrectSelect = Selections[RandomNumber];

                break;
            // TwoQuestions: the Top pair first, then a Mid base kept off the Top base index, then
            // a Mid correct kept off the Mid base; the Bottom fields are left as they were.
            case QuestionsAmount.TwoQuestions:
                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);

                TopBaseSelect = Selections[RandomNumber];
                OldNumber1 = RandomNumber;
                OldNumber2 = RandomNumber;

                // The Top correct draw passes Count rather than Count - 1 and is moved down from
                // Count - 1 at the upper edge.
                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                if (RandomNumber == OldNumber1)
                {
                    if (RandomNumber == Selections.Count - 1)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }

                        }
                    }
                }
                TopCorrectSelect = Selections[RandomNumber];

                // OldNumber2 still holds the Top base index; the upper edge here is Count - 2, so
                // with 5 entries a collision at 3 moves down to 2.
                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (RandomNumber == OldNumber2)
                {
                    if (RandomNumber == Selections.Count - 2)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }

                        }
                    }
                }
                MidBaseSelect = Selections[RandomNumber];
                OldNumber1 = RandomNumber;

                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                // The Mid correct choice is compared with the Mid base index, now held in
                // OldNumber1.
                if (RandomNumber == OldNumber1)
                {
                    if (RandomNumber == Selections.Count - 1)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }

                        }
                    }
                }
                MidCorrectSelect = Selections[RandomNumber];
                break;
            // ThreeQuestions: OldNumber2 and OldNumber3 both hold the Top base index, so every
            // correct pick in this mode is kept off the Top base index, while the Mid and Bottom
            // bases are drawn with no check and a correct pick may equal its own row's base.
            case QuestionsAmount.ThreeQuestions:
                int OldNumber3 = 0;

                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);

                OldNumber2 = RandomNumber;
                OldNumber3 = RandomNumber;

                TopBaseSelect = Selections[RandomNumber];

                // Same one-place move as above, with Count - 2 as the upper edge.
                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (RandomNumber == OldNumber2)
                {
                    if (RandomNumber == Selections.Count - 2)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }

                        }
                    }
                }
                TopCorrectSelect = Selections[RandomNumber];

                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);

                MidBaseSelect = Selections[RandomNumber];


                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (RandomNumber == OldNumber2 || RandomNumber == OldNumber3)
                {
                    if (RandomNumber == Selections.Count - 2)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }

                        }
                    }
                }
                MidCorrectSelect = Selections[RandomNumber];

                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);

                BottomBaseSelect = Selections[RandomNumber];


                RandomNumber = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (RandomNumber == OldNumber2 || RandomNumber == OldNumber3)
                {
                    if (RandomNumber == Selections.Count - 2)
                    {
                        RandomNumber = RandomNumber - 1;
                    }
                    else
                    {
                        if (RandomNumber == 0)
                        {
                            RandomNumber = RandomNumber + 1;
                        }
                        else
                        {
                            int Choice = Trackingtong.RandomizerMethod(2, 0, 200, 0);

                            switch (Choice)
                            {
                                case 0:
                                    RandomNumber = RandomNumber - 1;
                                    break;
                                case 1:
                                    RandomNumber = RandomNumber + 1;
                                    break;
                            }

                        }
                    }
                }
                BottomCorrectSelect = Selections[RandomNumber];
                break;
        }
    }

    private void OldQuestionsSettingM()
    {
        int RandomNumber = 0;

        RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        TopBaseSelect = Selections[RandomNumber];

        RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        TopCorrectSelect = Selections[RandomNumber];
        RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        MidBaseSelect = Selections[RandomNumber];
        RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        MidCorrectSelect = Selections[RandomNumber];
        RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        BottomBaseSelect = Selections[RandomNumber];
        RandomNumber = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        BottomCorrectSelect = Selections[RandomNumber];
    }

    /// <summary>
    /// For an Error selection, swaps a randomly chosen SelectionSprites entry into index 0, the
    /// only entry drawn, changing the array in place. For example [A, B, C] with a draw of 2
    /// becomes [C, B, A], and a draw of 0 leaves it unchanged. Other selections keep their sprite
    /// order.
    /// </summary>
    private void RandomizeSprittersM(ref ItormonSelectionsBuilder Selektor)
    {
        if(Selektor.Selection == SelectionsEnums.Error)
        {
            string Manipulator = "";
            int RandomNumber = Trackingtong.RandomizerMethod(Selektor.SelectionSprites.Length, 0, Selektor.SelectionSprites.Length * 2000, 0);
            Manipulator = Selektor.SelectionSprites[RandomNumber];
            Selektor.SelectionSprites[RandomNumber] = Selektor.SelectionSprites[0];
            Selektor.SelectionSprites[0] = Manipulator;
        }
    }

    /// <summary>
    /// Cycles the big icon from SpritesList[11] through the last entry, one step each time
    /// Time.time passes the deadline in Values[0], which is then moved Values[5] seconds ahead.
    /// With 14 entries the order is 11, 12, 13, 11 and so on.
    /// </summary>
    private void HintingM()
    {
        if (!BigIconObjt.activeInHierarchy)
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[11].Text);
            // Starting the deadline on the frame the icon appears gives the first hint sprite a
            // full Values[5] seconds.
            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
            BigIconObjt.SetActive(true);
        }
        else
        {
            Values[2].ParamValue = Time.time;
            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                // The last entry wraps to 11 here, which also keeps the loop below from reading
                // past the end through i + 1.
                if(BigIcon.CurrentSprite.name == SpritesList[SpritesList.Count - 1].Text)
                {
                    MakeSpritterSpriteM(BigIcon, SpritesList[11].Text);
                }
                else
                {
                    // If the current sprite is not among entries 11 onward, the sprite stays as it
                    // is and only the deadline is renewed.
                    for (int i = 11; i < SpritesList.Count; i++)
                    {
                        if(BigIcon.CurrentSprite.name == SpritesList[i].Text)
                        {
                            MakeSpritterSpriteM(BigIcon, SpritesList[i+1].Text);
                            break;
                        }
                    }
                }
                // The deadline is renewed from the current time, not from the old deadline, so a
                // late frame pushes every later step back.
                Values[0].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
            }
        }
    }

    /// <summary>
    /// Alternates the big icon between SpritesList[9], held for Values[3] seconds, and [10], held
    /// for Values[4] seconds, using Values[2] as the current time and Values[0] as the deadline.
    /// For example with 2 and 0.2, sprite 9 shows for 2 s and then 10 for 0.2 s.
    /// </summary>
    private void IdleActiveM()
    {
        if (!BigIconObjt.activeInHierarchy)
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[9].Text);
            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
            BigIconObjt.SetActive(true);
        }
        else
        {
            Values[2].ParamValue = Time.time;
            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                // Cambiar stops the second check from undoing the switch to 10 in the same frame;
                // any sprite other than 9, including 10, goes back to 9.
                bool Cambiar = false;
                if (BigIcon.CurrentSprite.name == SpritesList[9].Text)
                {
                    MakeSpritterSpriteM(BigIcon, SpritesList[10].Text);
                    Values[0].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
                    Cambiar = true;
                }

                if (!Cambiar)
                {
                    MakeSpritterSpriteM(BigIcon, SpritesList[9].Text);
                    Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
                }
            }
        }   
    }

    /// <summary>
    /// Setting the sprite only when the name differs lets callers reapply sprites every frame, and
    /// lets them compare the old name first to detect a change.
    /// </summary>
    private void MakeSpritterSpriteM(tk2dSprite Spitter, string ToMake)
    {
        if (Spitter.CurrentSprite.name != ToMake)
        {
            Spitter.SetSprite(ToMake);
        }
    }

    /// <summary>
    /// Called at Start and on every state change.
    /// </summary>
    private void DeactivateAllM()
    {
        DeactivateBigIconM();
        DeactivateSelectIconsM();
        DeactivateSmallIconsM();
    }

    private void DeactivateBigIconM()
    {
        BigIconObjt.SetActive(false);
    }

    private void DeactivateSelectIconsM()
    {
        LeftSelectObjt.SetActive(false);
        CenterSelectObjt.SetActive(false);
        RightSelectObjt.SetActive(false);
    }

    private void DeactivateSmallIconsM()
    {
        for (int i = 0; i < CenterObjts.Length; i++)
        {
            CenterObjts[i].SetActive(false);
        }
        TopLeftObjt.SetActive(false);
        TopRightObjt.SetActive(false);
        MidLeftObjt.SetActive(false);
        MidRightObjt.SetActive(false);
        BottomLeftObjt.SetActive(false);
        BottomRightObjt.SetActive(false);
    }
}
