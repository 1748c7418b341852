/*
 * Runs an elevator control panel in three forest scenes. It watches its trigger for the player,
 * opens a floor-selection panel on a button press, and when a different floor is confirmed, fades
 * the screen and loads the matching scene. Update steps a state machine on CurrElevState, and
 * OnGUI draws what that state needs through a scaling matrix that Update rebuilds each frame; both
 * read the same state, SelecFloor and GuiColor. Start sets the current floor from the loaded
 * scene's name and uses saved prefs to decide whether the panel works; if it doesn't, the press
 * shows a bouncing "Not Working." notice instead. Player input is paused while the panel or notice
 * is up and restored when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;//to manage scenes.

public class TreeElevatorUseScript : MonoBehaviour
{
    /// <summary>
    /// Looked up by name in PlayerFindingMethod and stays null until found, so the trigger
    /// callbacks ignore every collider before then.
    /// </summary>
    GameObject PlayerS;
    Explore_Movement PlayerState;
    private bool PlayerHere;
    /// <summary>
    /// True only when Start sees the flooded-tree pref at 0 and the moth-queen pref at 1; otherwise
    /// a press leads to the OutOfOrder notice.
    /// </summary>
    private bool Enabled;
    /// <summary>
    /// Set by FloorSelection just before entering Moving; read by MovingElevatorMethod when the
    /// fade completes.
    /// </summary>
    private string NextScene;
    public Texture Filter;
    /// <summary>
    /// Applied as GUI.color on every OnGUI call, so its alpha tints everything drawn; its alpha
    /// also serves as the fade-out progress in Moving.
    /// </summary>
    private Color GuiColor = Color.white;
    public Texture2D BG;
    public Texture2D SelecFloorIcon;
    public Texture2D CurrFloorIcon;
    public Texture2D NonSelectedIcon;
    /// <summary>
    /// These rects are in a 1024x768 reference layout that the matrix built in Update scales to the
    /// real screen.
    /// </summary>
    public Rect PanelRect;
    public Rect TopButtonRect;
    public Rect BaseButtonRect;
    public Rect UnderButtonRect;
    public Rect OutOfOrderRect;
    public Rect TextRect;
    public enum ElevatorStates
    {
        Idle,
        Selecting,
        Moving,
        OutOfOrder
    }
    public ElevatorStates CurrElevState;
    public enum TreeElevatorFloors
    {
        Top,
        Base,
        Undeground
    }
    /// <summary>
    /// Overwritten in Start for the three known scene names; any other scene keeps the inspector
    /// value.
    /// </summary>
    public TreeElevatorFloors CurrFloor;
    /// <summary>
    /// Starts equal to CurrFloor and is changed only by FloorSwitcher while Selecting.
    /// </summary>
    private TreeElevatorFloors SelecFloor;
    public GameObject ActionIcon;
    public int GuiDepther;
    private int ScrWid;
    private int ScreHei;
    private Matrix4x4 matrix;
    public GUISkin GuiSkinner;
    public AudioClip TintonSound;
    public AudioClip DoorSound;
    public AudioClip ButtonSound;
    public AudioClip NoGoSound;
    public AudioClip SwitchSound;
    public AnimationCurve BounceCurve;
    public float BounceTime;
    public float BounceOffset;
    /// <summary>
    /// Start and end times of the current notice animation; the window is BounceTime long.
    /// </summary>
    float StartBounceT;
    float MaxBounceT;
    /// <summary>
    /// Together these mark the notice phase: both false means sliding in along BounceCurve, Bounced
    /// alone means holding still, and both true means sliding out.
    /// </summary>
    bool Bounced;
    bool Debounced;
    float TargetBoxY;
    float TargetLetersY;
    public AudioClip ConsoleOpenSound;
    public AudioClip ConsoleCloseSound;
    public AudioClip SelectionSwitchSound;
    public AudioClip ButtonPressSound;
    public AudioClip OpeningSound;
    public AudioClip ClosingSound;
    /// <summary>
    /// TrackerFunctions drives the action icon and the volume call during Moving, while
    /// Trackingtong handles the sounds and the scene-load check.
    /// </summary>
    PlayerTrackingFunctions TrackerFunctions = new PlayerTrackingFunctions();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Set when the notice opens so the press that opened it can't also close it; cleared once one
    /// of the buttons is released.
    /// </summary>
    bool LimitedAccept;
    /// <summary>
    /// Latches the stick so one push moves the selection one step; it is cleared when the vertical
    /// input returns within plus or minus 0.5.
    /// </summary>
    bool LimitedStick;

    void OnTriggerEnter(Collider Detektor)
    {
        if (PlayerS != null && Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Covers the case where the player was already inside the trigger when PlayerS was first
    /// found, since Enter had fired while PlayerS was still null.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (PlayerS != null && Detektor.gameObject == PlayerS && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (PlayerS != null && Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }
    /// <summary>
    /// Maps the scene name to a floor, e.g. "Forest Scene 7" gives Undeground, and the selection
    /// starts on that floor.
    /// </summary>
    void Start()
    {
        if (Application.loadedLevelName == "Forest Scene 4")
        {
            CurrFloor = TreeElevatorFloors.Base;
        }
        else if (Application.loadedLevelName == "Forest Scene 7")
        {
            CurrFloor = TreeElevatorFloors.Undeground;
        }
        else if (Application.loadedLevelName == "Forest Scene 9")
        {
            CurrFloor = TreeElevatorFloors.Top;
        }
      SelecFloor = CurrFloor;
        PlayerHere = false;
        IfAudioMethod(TintonSound); //play custom elevator sound.

        // Inside the working case, the closing sound plays only when PastScene is one of the other
        // two elevator scenes; MovingElevatorMethod writes PastScene just before loading, so this
        // marks an arrival by elevator.
        if (PlayerPrefs.GetInt("FloodedForestTree") == 0 && PlayerPrefs.GetInt("DefeatedMothQueen") == 1)
        {
            Enabled = true;
            string _PastSceneKao = (PlayerPrefs.GetString("PastScene"));
            if (CurrFloor == TreeElevatorFloors.Base) //if elevator is located at the halls to the forest grounds
            {
                if (_PastSceneKao == "Forest Scene 7" || _PastSceneKao == "Forest Scene 9")//is someone comes from top floor or forest grounds.
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);//play closing sound
                }
            }
            else if (CurrFloor == TreeElevatorFloors.Undeground)//if the elevator to the forest base rainforest grounds
            {
                if (_PastSceneKao == "Forest Scene 4" || _PastSceneKao == "Forest Scene 9")//is someone comes from Hall to rainforest grounds or from the rainforest ground to the top floor.
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);//play closing sound
                }
            }
            else if (CurrFloor == TreeElevatorFloors.Top) // if the elevator is at the roots/top floor rainforest place. 
            {
                if (_PastSceneKao == "Forest Scene 7" || _PastSceneKao == "Forest Scene 4")//is someone comes from the rainforest grounds or from the halls to the forest grounds.
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ClosingSound);//play closing sound
                }
            }
        }
        TargetBoxY = OutOfOrderRect.y;
        TargetLetersY = TextRect.y;


    }
    /// <summary>
    /// The matrix maps the 1024x768 layout to the screen, e.g. 1920x1080 gives scale factors 1.875
    /// and 1.40625.
    /// </summary>
    void Update()
    {
        ScrWid = Screen.width;
        ScreHei = Screen.height;
        float Scre_Perc = 768f;
        float Offset_T = 1024f;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
            new Vector3(Screen.width / (Offset_T), Screen.height / Scre_Perc, 1));

        // Runs before the state dispatch so PlayerS and PlayerState are looked up before any state
        // reads them.
        PlayerFindingMethod();
        switch (CurrElevState) //selecting which state to use
        {
            case ElevatorStates.Idle: //checking for the player and allowing them to use the panel.
                IdleElevatorFunction();
                break;
            case ElevatorStates.Selecting://checking players selection.
                FloorSelectingMethod();
                break;
            case ElevatorStates.Moving://moving the player to the desired floor.
                MovingElevatorMethod();
                break;
            case ElevatorStates.OutOfOrder:
                OutOfOrderMethod();
                break;
        }
    }
    /// <summary>
    /// Idle draws nothing; only the panel, the fade filter and the notice have GUI.
    /// </summary>
    void OnGUI()
    {
        GUI.matrix = matrix;
        GUI.depth = GuiDepther;
        GUI.color = GuiColor;

        switch (CurrElevState)
        {
            case ElevatorStates.Selecting://drawing the gui for the selecting menu.
                GuiPanelDrawMethod();
                break;
            case ElevatorStates.Moving://moving the player to the desired floor.
                MovingGuiDrawMethod();
                break;
            case ElevatorStates.OutOfOrder://drawing the text for out of order.-
                OutOfOderDrawMethod();
                break;
        }
    }
    /// <summary>
    /// Calls GameObject.Find every frame until the player exists, then caches it; the action icon
    /// is updated from PlayerHere on every frame after that.
    /// </summary>
    private void PlayerFindingMethod()
    {
        if (PlayerS == null)
        {
            PlayerS = GameObject.Find("Main Character(Clone)");
        }
        if (PlayerS != null)
        {
            if (PlayerState == null)
            {
                PlayerState = PlayerS.GetComponent<Explore_Movement>();
            }
            TrackerFunctions.ActionIconEnabler(ActionIcon, PlayerHere);//player interactable checker
        }
    }

    /// <summary>
    /// Opening needs four things at once: the player inside the trigger, in the Exploring state,
    /// grounded, and pressing button 2 this frame. Enabled doesn't change between the two ifs, so
    /// only one branch runs.
    /// </summary>
    void IdleElevatorFunction()
    {
        if (PlayerHere == true && PlayerState.Over_State == Explore_Movement.Player_States.Exploring && PlayerState.Exp_State == Explore_Movement.Exploring_States.Grounded && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))//check if player is around and wants to use the control panel
        {

            if (Enabled == true)//Normal version
            {
                // Pauses the player and hides the three character GUI components while the panel
                // is open; FloorSelection turns them back on when the panel is cancelled.
                Trackingtong.PlayOneShotOnSecondary(ConsoleOpenSound);//play console open sound
                PlayerState.Over_State = Explore_Movement.Player_States.Paused; //stop player from using player inputs*
                PlayerS.GetComponent<GuiCharacterElements>().enabled = false;
                PlayerS.GetComponent<GuiCharacterElements2>().enabled = false;
                PlayerS.GetComponent<GuiCharacterElements3>().enabled = false;
                CurrElevState = ElevatorStates.Selecting;
            }
            if (Enabled == false)//locked version
            {
                // The notice pauses the player but leaves the character GUI components on; the
                // draw method still enables them again when the notice closes.
                LimitedAccept = true;
                PlayerState.Over_State = Explore_Movement.Player_States.Paused;
                Bounced = false;
                Debounced = false;
                StartBounceT = Time.time;
                MaxBounceT = StartBounceT + BounceTime;
                CurrElevState = ElevatorStates.OutOfOrder;

            }
        }
    }
    /// <summary>
    /// Only arms the closing animation; the timing and the return to Idle happen in
    /// OutOfOderDrawMethod. A dismiss counts only after the slide-in has finished, after the
    /// opening press has been released, and only once.
    /// </summary>
    void OutOfOrderMethod()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0")|| NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0",4))
        {
            LimitedAccept = false;
        }

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",4))
        {
            if (LimitedAccept == false && Bounced == true && Debounced == false)
            {
                StartBounceT = Time.time;
                MaxBounceT = StartBounceT + BounceTime;
                Debounced = true;
            }
        }
    }
    /// <summary>
    /// Phase changes happen here inside OnGUI, not in Update; they depend only on Time.time, so
    /// repeated OnGUI calls in one frame give the same result.
    /// </summary>
    void OutOfOderDrawMethod()
    {

        if (Bounced == false && Debounced == false)//'Out of order' bounce up.
        {
            if (Time.time <= MaxBounceT)
            {
                float _CurrentTime = Time.time;
                // InverseLerp clamps to 0..1, e.g. with BounceTime 0.5 started at 10.0, time 10.25
                // gives 0.5 and an offset of BounceOffset times the curve value at 0.5.
                float _LinearTime = Mathf.InverseLerp(StartBounceT, MaxBounceT, _CurrentTime);
                float _GetBounceY = BounceOffset * BounceCurve.Evaluate(_LinearTime);
                GUI.Box(new Rect(OutOfOrderRect.x, OutOfOrderRect.y + _GetBounceY,
OutOfOrderRect.width, OutOfOrderRect.height), "", GuiSkinner.GetStyle("Notify"));
                GUI.Label(new Rect(TextRect.x, TextRect.y + _GetBounceY, TextRect.width, TextRect.height), "Not Working.", GuiSkinner.GetStyle("Notify"));
            }
            else
            {
                // Once the window ends, the hold block below draws the notice at rest in this same
                // call, so no frame is left blank.
                Bounced = true;
            }
        }
        if (Bounced == true && Debounced == false)
        {
            GUI.Box(OutOfOrderRect, "", GuiSkinner.GetStyle("Notify"));
            GUI.Label(TextRect, "Not Working.", GuiSkinner.GetStyle("Notify"));
        }
        if (Bounced == true && Debounced == true)
        {
            if (Time.time <= MaxBounceT)
            {
                float _CurrentTime = Time.time;
                float _LinearTime = Mathf.InverseLerp(StartBounceT, MaxBounceT, _CurrentTime);
                // The slide-out is linear with no curve and ends BounceOffset away from the
                // resting position.
                float _GetBounceY = BounceOffset * _LinearTime;
                GUI.Box(new Rect(OutOfOrderRect.x, OutOfOrderRect.y + _GetBounceY,
OutOfOrderRect.width, OutOfOrderRect.height), "", GuiSkinner.GetStyle("Notify"));
                GUI.Label(new Rect(TextRect.x, TextRect.y + _GetBounceY, TextRect.width, TextRect.height), "Not Working.", GuiSkinner.GetStyle("Notify"));
            }
            else
            {
                // Restores the player's state and the character GUI, then returns to Idle so the
                // panel can be tried again.
                PlayerState.Over_State = Explore_Movement.Player_States.Exploring;
                CurrElevState = ElevatorStates.Idle;
                PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
                PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
                PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
                return;
            }
        }
    }
    void GuiPanelDrawMethod()
    {
        // A 4000x4000 filter in reference units covers the screen behind the panel.
        GUI.DrawTexture(new Rect(0f, 0f, 4000f, 4000f), Filter);
        GUI.DrawTexture(PanelRect, BG);
        // Icon rule: the selected floor gets SelecFloorIcon, the current floor gets CurrFloorIcon
        // unless it is selected, and the rest get NonSelectedIcon. For example, at Base with Top
        // selected, Base shows the current icon, Top the selected icon and Undeground the
        // unselected icon.
        switch (CurrFloor)
        {
            case TreeElevatorFloors.Base:
                switch (SelecFloor)
                {
                    case TreeElevatorFloors.Base:
                        GUI.DrawTexture(BaseButtonRect, SelecFloorIcon);
                        GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
                        break;
                    case TreeElevatorFloors.Top:
                        GUI.DrawTexture(BaseButtonRect, CurrFloorIcon);
                        GUI.DrawTexture(TopButtonRect, SelecFloorIcon);
                        GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
                        break;
                    case TreeElevatorFloors.Undeground:
                        GUI.DrawTexture(BaseButtonRect, CurrFloorIcon);
                        GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(UnderButtonRect, SelecFloorIcon);
                        break;
                }
                break;

            case TreeElevatorFloors.Undeground:
                switch (SelecFloor)
                {
                    case TreeElevatorFloors.Base:
                        GUI.DrawTexture(BaseButtonRect, SelecFloorIcon);
                        GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(UnderButtonRect, CurrFloorIcon);
                        break;
                    case TreeElevatorFloors.Top:
                        GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(TopButtonRect, SelecFloorIcon);
                        GUI.DrawTexture(UnderButtonRect, CurrFloorIcon);
                        break;
                    case TreeElevatorFloors.Undeground:
                        GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(UnderButtonRect, SelecFloorIcon);
                        break;
                }
                break;
            case TreeElevatorFloors.Top:
                switch (SelecFloor)
                {
                    case TreeElevatorFloors.Base:
                        GUI.DrawTexture(BaseButtonRect, SelecFloorIcon);
                        GUI.DrawTexture(TopButtonRect, CurrFloorIcon);
                        GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
                        break;
                    case TreeElevatorFloors.Top:
                        GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(TopButtonRect, SelecFloorIcon);
                        GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
                        break;
                    case TreeElevatorFloors.Undeground:
                        GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
                        GUI.DrawTexture(TopButtonRect, CurrFloorIcon);
                        GUI.DrawTexture(UnderButtonRect, SelecFloorIcon);
                        break;
                }
                break;
        }

    }
    /// <summary>
    /// Up and Down wrap around the three floors: pushing up goes Base to Top to Undeground to Base,
    /// and pushing down goes the reverse way.
    /// </summary>
    void FloorSelectingMethod()
    {
        switch (SelecFloor)
        {
            case TreeElevatorFloors.Base:
                FloorSwitcher(TreeElevatorFloors.Top,
                    TreeElevatorFloors.Undeground);
                break;
            case TreeElevatorFloors.Top:
                FloorSwitcher(TreeElevatorFloors.Undeground,
                    TreeElevatorFloors.Base);
                break;
            case TreeElevatorFloors.Undeground:
                FloorSwitcher(TreeElevatorFloors.Base,
                    TreeElevatorFloors.Top);
                break;
        }
        // Runs after switching, so the confirm in the same frame uses the selection as updated
        // this frame.
        FloorSelection();
    }
    void FloorSelection()
    {
        // Button 1 cancels: it plays the close sound, gives control back to the player and returns
        // to Idle.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            Trackingtong.PlayOneShotOnSecondary(ConsoleCloseSound);//play console close sound
            PlayerState.Over_State = Explore_Movement.Player_States.Exploring;
            PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
            PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
            PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
            CurrElevState = ElevatorStates.Idle;
        }
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")|| NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0",4))
        {
            Trackingtong.PlayOneShotOnSecondary(ButtonPressSound);//play selecting button press
            // Confirming the floor the elevator is already on only plays the press sound and keeps
            // the panel open.
            if (SelecFloor != CurrFloor)
            {
                switch (SelecFloor)
                {
                    case TreeElevatorFloors.Base:
                        NextScene = "Forest Scene 4";
                        break;
                    case TreeElevatorFloors.Top:
                        NextScene = "Forest Scene 9";
                        break;
                    case TreeElevatorFloors.Undeground:
                        NextScene = "Forest Scene 7";
                        break;
                }
                // Setting alpha to 0 makes the Moving filter start transparent and fade in as
                // MovingElevatorMethod raises the alpha.
                GuiColor.a = 0f;
                CurrElevState = ElevatorStates.Moving;
            }
        }
    }
    /// <summary>
    /// Both input types handled here use the same logic; any other input type leaves the selection
    /// unchanged. Negative y picks Down and positive y picks Up.
    /// </summary>
    void FloorSwitcher(TreeElevatorFloors Up, TreeElevatorFloors Down)
    {

        switch (PlayerState.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // For example, y at 0.8 steps Up once; y must drop back within plus or minus 0.5
                // before another step is allowed.
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f)
                {
                    LimitedStick = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    SelecFloor = Down;
                    Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    SelecFloor = Up;
                    Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f)
                {
                    LimitedStick = false;
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    SelecFloor = Down;
                    Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
                }
                if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f && LimitedStick == false)
                {
                    LimitedStick = true;
                    SelecFloor = Up;
                    Trackingtong.PlayOneShotOnSecondary(SelectionSwitchSound);
                }
                break;
        }

    }
    /// <summary>
    /// Raises alpha by 0.04 each frame, so the fade from 0 takes about 25 frames and depends on
    /// frame rate rather than time.
    /// </summary>
    void MovingElevatorMethod()
    {
        TrackerFunctions.FinalLerpVolToZeroM(GuiColor.a);
        if (GuiColor.a < 1f)
        {
            GuiColor.a += 0.04f;
        }
        if (GuiColor.a >= 1f)
        {

            // After saving, PastScene records the scene being left so the destination's Start can
            // tell it was reached by elevator.
            PlayerTempprefSaver.PrefSaver();
            PlayerPrefs.SetString("PastScene", Application.loadedLevelName);//update destination name
            // When the load check returns false the component is disabled, which stops Unity from
            // calling its Update and OnGUI.
            if (!Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black))
            {
                enabled = false;
            }
        }
    }
    /// <summary>
    /// Only the filter is drawn, tinted by the rising GuiColor alpha, so the screen fades toward
    /// the filter texture.
    /// </summary>
    void MovingGuiDrawMethod()
    {
        GUI.DrawTexture(new Rect(0f, 0f, 4000f, 4000f), Filter);
    }

    /// <summary>
    /// Plays the clip once on this object's AudioSource; it stays silent if the clip or the
    /// AudioSource is missing.
    /// </summary>
    void IfAudioMethod(AudioClip Sound)
    {
        if (Sound != null && gameObject.GetComponent<AudioSource>() != null)//if not null and an audio source component is attached
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(Sound);
        }
    }
}
