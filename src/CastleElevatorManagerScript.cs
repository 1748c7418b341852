/*
 * Runs an elevator as a per-frame state machine. While the player is inside this trigger and
 * interacts, it freezes the player and opens a floor panel drawn in OnGUI. A stick or keys move
 * the selection around a fixed graph of seven floors. Confirming a different floor starts a
 * three-step change: the two door objects shrink and shift sideways with the player pinned between
 * them, then grow back, and finally an alpha value fades in a full-screen black texture before
 * prefs are saved and the helper is asked to load the chosen scene. Update and OnGUI both branch
 * on CurrElevatorState and CurrChangingState, and two latch flags make each accept press or stick
 * push count once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CastleElevatorManagerScript : MonoBehaviour
{
    /// <summary>
    /// GUI depth used for the panel outside the Normalizing and Fading sub-states; during those,
    /// OnGUI uses a fixed depth of 4 instead.
    /// </summary>
    public int GuiDepth;
    /// <summary>
    /// Set only in ElevatorFloorGoToMethod when a different floor is confirmed, and read only once
    /// the fade reaches full alpha; it stays null until then.
    /// </summary>
    string SceneToLoad;
    /// <summary>
    /// Seven floors; CurrFloorAndSelectionDrawer maps each one to its slot Rect, and
    /// ElevatorFloorGoToMethod maps each one to a scene name.
    /// </summary>
    public enum ElevatorSelections { Basement, FirstFloor, SecondFloor, ThirdFloor, FourthFloor, FifthFloor, SixthFloor }
    /// <summary>
    /// Top-level states switched in Update and OnGUI. Start replaces the initial Starting with
    /// Idling, and no method here sets Starting again.
    /// </summary>
    public enum ElevatorStates { Idling, Selecting, Starting, Changing}
    /// <summary>
    /// True while a collider tagged Player is inside this object's trigger; it gates both the
    /// action icon and entering the elevator.
    /// </summary>
    bool PlayerHere;

    /// <summary>
    /// Clips are read by index. Index 0 is used in Start; 1 on selection moves and the basement
    /// confirm; 2 on every accepted confirm press; 3 when a change begins and again when the doors
    /// start growing. The list must hold at least four entries, or those reads throw.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    /// <summary>
    /// Only colliders whose GameObject carries the Player tag count; any other collider leaves
    /// PlayerHere unchanged.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    /// <summary>
    /// Player object and its movement component. Both are filled lazily in Update whenever they are
    /// null, not in Start.
    /// </summary>
    GameObject PlayerS;
    Explore_Movement Inputter;
    public GameObject ActionIcon;
    /// <summary>
    /// Full-screen texture drawn only during Fading, tinted by TemperColor, whose alpha rises from
    /// 0 to 1.
    /// </summary>
    public Texture2D BlackFilter;

    public Texture2D ElevatorPanel;
    public Texture2D SelectedFloorIcon;
    public Texture2D CurrentFloorIcon;

    /// <summary>
    /// Guide images; GuiTextureSetterOnInput picks one of them into DisplayText on each frame the
    /// panel is drawn, based on the current Inputter.
    /// </summary>
    public Texture2D KeyboardGuideText;
    public Texture2D ControllerGuideText;
    Texture2D DisplayText;
    /// <summary>
    /// Rectangles in the scaled GUI space set by matrix while selecting, with one slot Rect per
    /// floor.
    /// </summary>
    public Rect PanelRect, BasementButtonRect, FirstFloorRect, SecondFloorRect, ThirdFloorRect, FourthFlooRect, FifthFloorRect, SixthFloorRect, GuideRect;
    /// <summary>
    /// Shared colour with two jobs. Its RGB tints the seven floor slots on the panel, and its alpha
    /// drives the black fade. Start forces alpha to 1, and FromShrinkingToNormalizing resets it to
    /// white with alpha 0 before Fading raises it.
    /// </summary>
    public Color TemperColor;
    /// <summary>
    /// Helper instance that every audio, icon, lookup, input-check and scene-load call goes
    /// through.
    /// </summary>
    PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    /// <summary>
    /// Start overwrites this value with Idling.
    /// </summary>
    public ElevatorStates CurrElevatorState = ElevatorStates.Starting;
    public GameObject LeftDoor, RightDoor;

    /// <summary>
    /// ReSizeSpeed is the x-scale step applied once per frame, so door motion is tied to frame
    /// rate. Start overwrites DoorsMaxScale, LeftDoorNormalX and RightDoorNormalX from the door
    /// transforms. FadeFraction is roughly the number of frames the fade takes; with 0, the step is
    /// infinite and the fade ends on its next frame.
    /// </summary>
    public float ReSizeSpeed, DoorsMinScale, DoorsMaxScale,ShinkerOffset, LeftDoorShrinkX, LeftDoorNormalX, RightDoorShrinkX, RightDoorNormalX, FadeFraction;

    /// <summary>
    /// Scale matrix refreshed on every Update by ScreenMatrixAdjuster; it is applied to GUI.matrix
    /// only outside Normalizing and Fading.
    /// </summary>
    Matrix4x4 matrix;

    /// <summary>
    /// CurrentFloor is the floor of the loaded scene, and CurrFloorSelection is the highlighted
    /// slot. EnterVator sets both, and a confirm changes nothing while they match.
    /// </summary>
    public ElevatorSelections CurrFloorSelection, CurrentFloor;

    /// <summary>
    /// Sub-states of Changing, run in the order Shrinking, Normalizing, Fading. The value keeps its
    /// last setting after a change and is reset to Shrinking only when a new change is confirmed.
    /// </summary>
    public enum ChangingStates { Shrinking, Normalizing, Fading }
    /// <summary>
    /// Remembers which column the selection was last in: true after floors 4-6 and false after
    /// floors 1-3. It is left unchanged on Basement, so moving up or down from Basement goes back
    /// into the column the selection came from.
    /// </summary>
    bool Righter;

    public ChangingStates CurrChangingState;

    /// <summary>
    /// Records the doors' resting x positions and full scale, so the doors must be at rest when
    /// this runs; every later door position is computed from these values.
    /// </summary>
    void Start()
    {
        TemperColor.a = 1;
        CurrElevatorState = ElevatorStates.Idling;
        LeftDoorNormalX = LeftDoor.transform.position.x;
        RightDoorNormalX = RightDoor.transform.position.x;
        DoorsMaxScale = LeftDoor.transform.localScale.x;
        LeftDoorShrinkX = LeftDoorNormalX - ShinkerOffset;
        RightDoorShrinkX = RightDoorNormalX + ShinkerOffset;
        // Hands the AudioSource and the first clip to Testtem at startup.
        Trackington.Testtem(this.GetComponent<AudioSource>(), AuClips[0].Clip);
        
       

    }

    void Update()
    {
        // Refreshed every frame so OnGUI uses the current scaling matrix.
        matrix = Trackington.ScreenMatrixAdjuster(matrix);
        // Each lookup is retried on every frame while its field is null.
        if(PlayerS == null)
        {
            PlayerS = Trackington.PlayerFindingMethod(PlayerS);
        }
        if(Inputter == null)
        {
            Inputter = Trackington.ExploreFiller(Inputter);
        }
        switch (CurrElevatorState)
        {
            // Starting only updates the action icon; the selection and change logic never run in
            // this state.
            case ElevatorStates.Starting:
                Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
                break;
            // Idling clears LimitedAccept before checking for entry. EnterVator then sets it back
            // to true in the same frame, carrying the latch into Selecting.
            case ElevatorStates.Idling:
                Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
                AcceptUnlimiter(false);
                ElevatorEnterFunction();
                break;
            // Selecting hides the icon and clears the accept latch only after the accept button is
            // released, then runs navigation and confirm.
            case ElevatorStates.Selecting:
                Trackington.ActionIconEnabler(ActionIcon, false);
                AcceptUnlimiter(true);
                FloorSelectionDelegateMethod();
                break;
            // Changing runs one sub-step per frame; during Normalizing, the player is also
            // re-pinned on every frame.
            case ElevatorStates.Changing:
                switch (CurrChangingState)
                {
                    case ChangingStates.Shrinking:
                        DoorsShrinkingMethod();
                        break;
                    case ChangingStates.Normalizing:
                        DoorsNormalizingMethod();
                        KeepPlayerInsideM();
                        break;
                    case ChangingStates.Fading:
                        FinalTransitionMethodFade();
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    #region GUI
    void OnGUI()
    {
        // Normalizing and Fading use the identity matrix and TemperColor, so the black filter
        // covers the real screen and fades by alpha. Because CurrChangingState keeps its last
        // value, this choice also depends on it outside a change.
        if (CurrChangingState != ChangingStates.Normalizing && CurrChangingState != ChangingStates.Fading)
        {
            GUI.depth = GuiDepth;
            GUI.matrix = matrix;
            GUI.color = Color.white;
        }
        else
        {
            GUI.depth = 4;
            GUI.matrix = Matrix4x4.identity;
            GUI.color = TemperColor;
        }
        // Only Selecting draws the panel and only Fading draws the filter; Idling, Shrinking and
        // Normalizing draw nothing here.
        switch (CurrElevatorState)
        {
            case ElevatorStates.Selecting:
                GuiDrawerMethod();
                break;
            case ElevatorStates.Changing:
                switch (CurrChangingState)
                {
                    case ChangingStates.Shrinking:
                        break;
                    case ChangingStates.Normalizing:
                        break;
                    case ChangingStates.Fading:
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
                        break;
                    default:
                        break;
                }
                break;
        }
    }
    #endregion

    #region Methods to change floors

    /// <summary>
    /// Raises TemperColor.a by 1/FadeFraction per frame. For example, FadeFraction 40 adds 0.025
    /// per frame and reaches 1 after 40 frames from the 0 set in FromShrinkingToNormalizing.
    /// </summary>
    void FinalTransitionMethodFade()
    {
        // Passes the alpha to FinalLerpVolToZeroM on every fade frame, before the alpha is
        // stepped.
        Trackington.FinalLerpVolToZeroM(TemperColor.a);
        if (TemperColor.a < 1)
        {
            TemperColor.a += 1 / FadeFraction;
        }
        else if(TemperColor.a >= 1)
        {
            // Once fully opaque, stores this scene's name under PastScene and calls PrefSaver
            // before the load request.
            PlayerPrefs.SetString("PastScene", "Castle Elevator");
            PlayerTempprefSaver.PrefSaver();
            // If CheckIfCanLoadM returns false, the component is disabled, which stops Update and
            // OnGUI. If it returns true, the component stays enabled and this branch repeats on
            // the next frame.
            if(!Trackington.CheckIfCanLoadM(SceneToLoad,LaggedSceneLoaderScr.FiltertModes.Black))
            {
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Grows both doors by ReSizeSpeed per frame and places each one at its normal x offset by
    /// ShinkerOffset times t, where t is InverseLerp(DoorsMaxScale, DoorsMinScale, scale). So t is
    /// 0 at full scale and 1 at minimum. Example: with max 1, min 0.2 and scale 0.6, t is 0.5 and
    /// the left door sits half of ShinkerOffset below its resting x.
    /// </summary>
    void DoorsNormalizingMethod()
    {
        // Only the left door's scale is tested, so both doors are expected to change in step. The
        // test runs before the step, so the final scale can pass DoorsMaxScale by up to one
        // ReSizeSpeed; InverseLerp clamps t to 0..1, so positions do not overshoot.
        if(LeftDoor.transform.localScale.x < DoorsMaxScale)
        {
            LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x + ReSizeSpeed,
                  LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
            RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x + ReSizeSpeed,
                RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
            LeftDoor.transform.position = new Vector3(LeftDoorNormalX - ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x),
                                                      LeftDoor.transform.position.y, LeftDoor.transform.position.z);
            RightDoor.transform.position = new Vector3(RightDoorNormalX + ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x),
                                                      RightDoor.transform.position.y, RightDoor.transform.position.z);
        }
        else if (LeftDoor.transform.localScale.x >= DoorsMaxScale)
        {
            // At full size, hands the AudioSource to AuSourceStopper and moves on to the fade.
            Trackington.AuSourceStopper(this.GetComponent<AudioSource>());
            CurrChangingState = ChangingStates.Fading;
        }
        
    }

    /// <summary>
    /// Mirror of DoorsNormalizingMethod: it shrinks by ReSizeSpeed per frame toward DoorsMinScale,
    /// so t rises toward 1 and each door moves toward its resting x shifted by ShinkerOffset.
    /// MenuBlackScreenScript is disabled on every frame of this step.
    /// </summary>
    void DoorsShrinkingMethod()
    {
        this.GetComponent<MenuBlackScreenScript>().enabled = false;
        if (LeftDoor.transform.localScale.x > DoorsMinScale)
        {
            LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x - ReSizeSpeed,
                  LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
            RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x - ReSizeSpeed,
                RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
            LeftDoor.transform.position = new Vector3(LeftDoorNormalX - ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x),
                                                      LeftDoor.transform.position.y, LeftDoor.transform.position.z);
            RightDoor.transform.position = new Vector3(RightDoorNormalX + ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x),
                                                      RightDoor.transform.position.y, RightDoor.transform.position.z);
        }
        else if (LeftDoor.transform.localScale.x <= DoorsMinScale)
        {
            Trackington.AuSourceStopper(this.GetComponent<AudioSource>());
            StartCoroutine(FromShrinkingToNormalizing());
        }
    }

    
    /// <summary>
    /// Runs on each Normalizing frame. It keeps movement in the Other state, plays the idle
    /// animation for the facing direction, and holds the player at the midpoint of the two resting
    /// door x values, 0.1 past the left door's z.
    /// </summary>
    void KeepPlayerInsideM()
    {
        Inputter.Over_State = Explore_Movement.Player_States.Other;
        if (PlayerS.GetComponent<Explore_Movement>().right)
        {
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
        }
        else
        {
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
        }
        PlayerS.transform.position = new Vector3(Mathf.Lerp(LeftDoorNormalX, RightDoorNormalX, .5f),
            PlayerS.transform.position.y, LeftDoor.transform.position.z + .1f);
    }
    
    /// <summary>
    /// Places the player at the doors' midpoint and waits 0.2 s. It then switches to Normalizing,
    /// hands clip 3 to Testtem, and sets TemperColor to white with alpha 0, the starting point for
    /// Fading.
    /// </summary>
    IEnumerator FromShrinkingToNormalizing()
    {
        PlayerS.transform.position = new Vector3(Mathf.Lerp(LeftDoorNormalX,RightDoorNormalX,.5f), PlayerS.transform.position.y, LeftDoor.transform.position.z + .1f);
        yield return new WaitForSeconds(.2f);
        GetComponent<MenuBlackScreenScript>().enabled = false;
        CurrChangingState = ChangingStates.Normalizing;
        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
        TemperColor = Color.white;
        TemperColor.a = 0;
        // Each frame of the wait started another copy of this coroutine; the first copy to finish
        // stops the rest, so the switch and the clip happen once.
        StopAllCoroutines();

    }
    #endregion

    #region From Floor Selection to Change
    /// <summary>
    /// Enters only when the player is inside the trigger and CheckIfCanInteract approves the
    /// current Inputter.
    /// </summary>
    void ElevatorEnterFunction()
    {
        if( PlayerHere && Trackington.CheckIfCanInteract(Inputter))
        {
            EnterVator();
        }
    }

    /// <summary>
    /// LimitedAccept is set so that the press that opened the panel is not also taken as a floor
    /// confirm. The player is then frozen: movement goes to Other, the idle animation matches
    /// facing, velocity is zeroed, and the black screen is shown.
    /// </summary>
    void EnterVator()
    {
        LimitedAccept = true;
        Inputter.Over_State = Explore_Movement.Player_States.Other;
        if (PlayerS.GetComponent<Explore_Movement>().right)
        {
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
        }
        else
        {
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
        }
        PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.GetComponent<MenuBlackScreenScript>().enabled = true;
        CurrElevatorState = ElevatorStates.Selecting;
        // The current floor and the starting selection both come from the active scene name; with
        // a name not listed here, both keep their earlier values.
        switch (Application.loadedLevelName)
        {
            case "Castle Main HUB":
                CurrFloorSelection = ElevatorSelections.Basement;
                CurrentFloor = ElevatorSelections.Basement;
                break;
            case "Piso 1":
                CurrFloorSelection = ElevatorSelections.FirstFloor;
                CurrentFloor = ElevatorSelections.FirstFloor;
                break;
            case "Piso 2":
                CurrFloorSelection = ElevatorSelections.SecondFloor;
                CurrentFloor = ElevatorSelections.SecondFloor;
                break;
            case "Piso 3":
                CurrFloorSelection = ElevatorSelections.ThirdFloor;
                CurrentFloor = ElevatorSelections.ThirdFloor;
                break;
            case "Piso 4":
                CurrFloorSelection = ElevatorSelections.FourthFloor;
                CurrentFloor = ElevatorSelections.FourthFloor;
                break;
            case "Piso 5":
                CurrFloorSelection = ElevatorSelections.FifthFloor;
                CurrentFloor = ElevatorSelections.FifthFloor;
                break;
            case "Piso 6":
                CurrFloorSelection = ElevatorSelections.SixthFloor;
                CurrentFloor = ElevatorSelections.SixthFloor;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Undoes EnterVator: clears the latch, returns movement to Exploring, hides the black screen
    /// and goes back to Idling.
    /// </summary>
    void ExitVator()
    {
        LimitedAccept = false;
        Inputter.Over_State = Explore_Movement.Player_States.Exploring;
        this.GetComponent<MenuBlackScreenScript>().enabled = false;
        CurrElevatorState = ElevatorStates.Idling;
    }

    /// <summary>
    /// Draw order matters. First the panel and guide, then all seven slots as SelectedFloorIcon
    /// tinted by TemperColor, then, in white, the current-floor icon and finally the selection
    /// icon. When the selection is the current floor, the selection icon covers the current-floor
    /// icon.
    /// </summary>
    void GuiDrawerMethod()
    {
        GUI.DrawTexture(PanelRect, ElevatorPanel);
        DisplayText = Trackington.GuiTextureSetterOnInput(DisplayText, KeyboardGuideText, ControllerGuideText, Inputter);
        GUI.DrawTexture(GuideRect, DisplayText);
        GUI.color = TemperColor;
        GUI.DrawTexture(BasementButtonRect,SelectedFloorIcon);
        GUI.DrawTexture(FirstFloorRect,SelectedFloorIcon);
        GUI.DrawTexture(SecondFloorRect, SelectedFloorIcon);
        GUI.DrawTexture(ThirdFloorRect, SelectedFloorIcon);
        GUI.DrawTexture(FourthFlooRect, SelectedFloorIcon);
        GUI.DrawTexture(FifthFloorRect, SelectedFloorIcon);
        GUI.DrawTexture(SixthFloorRect, SelectedFloorIcon);
        GUI.color = Color.white;
        CurrFloorAndSelectionDrawer(CurrentFloor, CurrentFloorIcon);
        CurrFloorAndSelectionDrawer(CurrFloorSelection, SelectedFloorIcon);
    }

    /// <summary>
    /// Draws the given icon in the slot Rect of the given floor; a value outside the enum draws
    /// nothing.
    /// </summary>
    void CurrFloorAndSelectionDrawer(ElevatorSelections TypeOft, Texture2D DrawIcon)
    {
        switch (TypeOft)
        {
            case ElevatorSelections.FirstFloor:
                GUI.DrawTexture(FirstFloorRect, DrawIcon);
                break;
            case ElevatorSelections.SecondFloor:
                GUI.DrawTexture(SecondFloorRect, DrawIcon);
                break;
            case ElevatorSelections.ThirdFloor:
                GUI.DrawTexture(ThirdFloorRect, DrawIcon);
                break;
            case ElevatorSelections.FourthFloor:
                GUI.DrawTexture(FourthFlooRect, DrawIcon);
                break;
            case ElevatorSelections.FifthFloor:
                GUI.DrawTexture(FifthFloorRect, DrawIcon);
                break;
            case ElevatorSelections.SixthFloor:
                GUI.DrawTexture(SixthFloorRect, DrawIcon);
                break;
            case ElevatorSelections.Basement:
                GUI.DrawTexture(BasementButtonRect, DrawIcon);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Arguments to FloorSelectionMethod are up, down, left, right. Down steps 1 to 2 to 3 and 4 to
    /// 5 to 6, up steps back, and both ends of each column lead to Basement. Left or right switches
    /// to the same row of the other column. Example: on Third, down goes to Basement with Righter
    /// still false; from there, up returns to Third and down goes to First.
    /// </summary>
    void FloorSelectionDelegateMethod()
    {
        if(CurrFloorSelection == ElevatorSelections.FourthFloor ||CurrFloorSelection == ElevatorSelections.FifthFloor ||CurrFloorSelection == ElevatorSelections.SixthFloor)
        {
            Righter = true;
        }
        else if (CurrFloorSelection == ElevatorSelections.FirstFloor || CurrFloorSelection == ElevatorSelections.SecondFloor || CurrFloorSelection == ElevatorSelections.ThirdFloor)
        {
            Righter = false;
        }
        switch (CurrFloorSelection)
        {
            case ElevatorSelections.Basement:
                // Basement's Up and Down arguments are not used, because Top is true and Righter
                // decides those moves.
                FloorSelectionMethod(ElevatorSelections.SixthFloor, ElevatorSelections.FourthFloor, ElevatorSelections.Basement, ElevatorSelections.Basement, true);
                break;
            case ElevatorSelections.FirstFloor:
                FloorSelectionMethod(ElevatorSelections.Basement, ElevatorSelections.SecondFloor, ElevatorSelections.FourthFloor, ElevatorSelections.FourthFloor);
                break;
            case ElevatorSelections.SecondFloor:
                FloorSelectionMethod(ElevatorSelections.FirstFloor, ElevatorSelections.ThirdFloor, ElevatorSelections.FifthFloor, ElevatorSelections.FifthFloor);
                break;
            case ElevatorSelections.ThirdFloor:
                FloorSelectionMethod(ElevatorSelections.SecondFloor, ElevatorSelections.Basement, ElevatorSelections.SixthFloor , ElevatorSelections.SixthFloor);
                break;
            case ElevatorSelections.FourthFloor:
                FloorSelectionMethod(ElevatorSelections.Basement, ElevatorSelections.FifthFloor, ElevatorSelections.FirstFloor, ElevatorSelections.FirstFloor);
                break;
            case ElevatorSelections.FifthFloor:
                FloorSelectionMethod(ElevatorSelections.FourthFloor, ElevatorSelections.SixthFloor, ElevatorSelections.SecondFloor, ElevatorSelections.SecondFloor);
                break;
            case ElevatorSelections.SixthFloor:
                FloorSelectionMethod(ElevatorSelections.FifthFloor, ElevatorSelections.Basement, ElevatorSelections.ThirdFloor, ElevatorSelections.ThirdFloor);
                break;
            default:
                break;
        }
        // Confirm is checked after navigation in the same frame, so it uses the selection just
        // updated.
        ElevatorFloorGoToMethod(CurrFloorSelection);
    }

    /// <summary>
    /// Confirm is any of the three button checks and does nothing while LimitedAccept holds. An
    /// accepted press always hands clip 2 to Testtem. A floor other than CurrentFloor also sets
    /// SceneToLoad, resets the sub-state to Shrinking, enters Changing and hands clip 3 to Testtem.
    /// Confirming the current floor leaves the state unchanged.
    /// </summary>
    void ElevatorFloorGoToMethod(ElevatorSelections CurrSelect)
    {
        if( NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (!LimitedAccept)
            {
                Trackington.Testtem(this.GetComponent<AudioSource>(), AuClips[2].Clip);
                switch (CurrSelect)
                {
                    // Only the Basement case also hands clip 1 to Testtem when starting a change.
                    case ElevatorSelections.Basement:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Castle Main HUB";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                            Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                        }
                        break;
                    case ElevatorSelections.FirstFloor:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Piso 1";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                        }
                        break;
                    case ElevatorSelections.SecondFloor:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Piso 2";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                        }
                        break;
                    case ElevatorSelections.ThirdFloor:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Piso 3";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                        }
                        break;
                    case ElevatorSelections.FourthFloor:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Piso 4";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                        }
                        break;
                    case ElevatorSelections.FifthFloor:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Piso 5";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                        }
                        break;
                    case ElevatorSelections.SixthFloor:
                        if (CurrSelect != CurrentFloor)
                        {
                            SceneToLoad = "Piso 6";
                            CurrChangingState = ChangingStates.Shrinking;
                            CurrElevatorState = ElevatorStates.Changing;
                        }
                        break;
                    default:
                        break;
                }
                if (CurrSelect != CurrentFloor)
                {
                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
                }
            }
        }

    }

    /// <summary>
    /// Moves CurrFloorSelection by one step per stick or key push. Only MouseAndKey and
    /// PcController are handled; any other input type ignores both navigation and cancel. Button 1
    /// calls ExitVator, but the rest of the frame still runs.
    /// </summary>
    void FloorSelectionMethod(ElevatorSelections Up, ElevatorSelections Down, ElevatorSelections Left, ElevatorSelections Right, bool Top = false)
    {
        switch (Inputter.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
                {
                    ExitVator();
                }
                // Both axes inside ±0.5 count as neutral and release LimitedStick; until then, no
                // further move is taken.
                if(NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= .5f)
                {


                    LimitedStick = false;
                }
                // Directions are tested in the order up, down, left, right, and the first one that
                // fires sets LimitedStick. So a diagonal such as (0.7, 0.8) moves only up, and an
                // axis at exactly 0.5 counts as neutral.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > .5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    // From Basement, up and down pick by Righter: up goes to Sixth or Third, and
                    // down to Fourth or First.
                    if (Top)
                    {
                        if (Top == true)
                        {
                            if (Righter)
                            {
                                if (Righter == true)
                                {
                                    CurrFloorSelection = ElevatorSelections.SixthFloor;
                                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                                }
                            }
                            else
                            {
                                CurrFloorSelection = ElevatorSelections.ThirdFloor;
                                Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                            }
                        }
                    }
                    else
                    {
                        CurrFloorSelection = Up;
                        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                    }


                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    if (Top)
                    {
                        if (Top == true)
                        {
                            if (Righter)
                            {
                                if (Righter == true)
                                {
                                    CurrFloorSelection = ElevatorSelections.FourthFloor;
                                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                                }
                            }
                            else
                            {
                                CurrFloorSelection = ElevatorSelections.FirstFloor;
                                Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                            }
                        }
                    }
                    else
                    {
                        CurrFloorSelection = Down;
                        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                    }

                }
                // Left and right go to the same-row floor in the other column; from Basement, both
                // lead back to Basement.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrFloorSelection = Left;
                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > .5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrFloorSelection = Right;
                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                }
                break;
            // Same steps as the MouseAndKey branch, so a change to one branch usually needs the
            // same change in the other.
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
                {
                    ExitVator();
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= .5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= .5f)
                {


                    LimitedStick = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > .5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    if (Top)
                    {
                        if (Top == true)
                        {
                            if (Righter)
                            {
                                if (Righter == true)
                                {
                                    CurrFloorSelection = ElevatorSelections.SixthFloor;
                                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                                }
                            }
                            else
                            {
                                CurrFloorSelection = ElevatorSelections.ThirdFloor;
                                Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                            }
                        }
                    }
                    else
                    {
                       CurrFloorSelection = Up;
                        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                    }


                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    if (Top)
                    {
                        if (Top == true)
                        {
                            if (Righter)
                            {
                                if (Righter == true)
                                {
                                    CurrFloorSelection = ElevatorSelections.FourthFloor;
                                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                                }
                            }
                            else
                            {
                                CurrFloorSelection = ElevatorSelections.FirstFloor;
                                Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                            }
                        }
                    }
                    else
                    {
                        CurrFloorSelection = Down;
                        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                    }

                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrFloorSelection = Left;
                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > .5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    CurrFloorSelection = Right;
                    Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
                }
                break;
            default:
                break;
        }

    }
    #endregion

    #region limitedAcceptPrompt
    /// <summary>
    /// LimitedAccept blocks confirming until the accept button has been let go after entering;
    /// LimitedStick blocks further moves until the stick returns to neutral.
    /// </summary>
    bool LimitedAccept, LimitedStick;
    /// <summary>
    /// Update calls this with false while Idling, which simply clears the latch, and with true
    /// while Selecting. While selecting, a MouseAndKey player clears it by releasing button 0
    /// (either check) or button 2. A PcController player clears it on release of button 0, or
    /// whenever button 0 is not held, so no release frame is needed.
    /// </summary>
    void AcceptUnlimiter(bool Selecting)
    {
        if (Selecting == false)
        {
            if (LimitedAccept == true)
            {
                LimitedAccept = false;
            }
        }
        else if (Selecting == true)
        {
            switch (Inputter.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") ||
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4) ||
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2"))
                    {
                        LimitedAccept = false;
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4))
                    {
                        LimitedAccept = false;
                    }
                    else
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUnpressedM("joystick button 0", 4))
                        {
                            if (LimitedAccept == true)
                            {
                                LimitedAccept = false;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
}
