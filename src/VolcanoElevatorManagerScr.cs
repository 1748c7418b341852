/*
 * Runs an elevator ride in a Unity scene. While the player stands in the trigger and presses the
 * action button, player control is taken away and the two door objects shrink while sliding
 * outward. The player is then snapped between them, the doors grow back, and a black full-screen
 * texture fades in before a helper is asked to load SceneToLoad. Update moves the nested
 * ElevatorStates and ChangingStates machines forward one step per frame, and OnGUI reads the same
 * states to pick its drawing settings. Door positions and scale bounds captured in Start are
 * shared by the shrink and grow steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using Object = UnityEngine.Object;

public class VolcanoElevatorManagerScr : MonoBehaviour
{
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    public enum ElevatorStates
    {
        Idling, Selecting, Starting, Changing
    }

    public enum ChangingStates
    {
        Shrinking, Normalizing, Fading
    }

    PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    /// <summary>
    /// Start replaces this with Idling. Starting only shows the action icon and never reads input.
    /// </summary>
    public ElevatorStates CurrElevatorState = ElevatorStates.Starting;

    public int GuiDepth;

    public string SceneToLoad;

    private bool PlayerHere;

    GameObject PlayerS;

    Explore_Movement Inputter;

    // Objects
    public GameObject ActionIcon;

    public GameObject LeftDoor;
    public GameObject RightDoor;
    /// <summary>
    /// Added or subtracted once per frame with no deltaTime, so the animation's length depends on
    /// frame rate. With a max scale of 1, a min of 0.2 and a speed of 0.02, each half takes 40
    /// frames.
    /// </summary>
    public float ReSizeSpeed;
    public float DoorsMinScale;
    public float DoorsMaxScale;
    /// <summary>
    /// Distance each door moves outward from its normal X when it is at DoorsMinScale.
    /// </summary>
    public float ShinkerOffset;
    public float LeftDoorShrinkX;
    public float LeftDoorNormalX;
    public float RightDoorShrinkX;
    public float RightDoorNormalX;

    /// <summary>
    /// Number of frames the fade takes. A value of 50 adds 0.02 alpha per frame.
    /// </summary>
    public float FadeFraction;


    public Texture2D BlackFilter;
    public Color TemperColor;

    Matrix4x4 matrix;
    public ChangingStates CurrChangingState;

    bool LimitedAccept;
    bool LimitedStick;

    /// <summary>
    /// PlayerHere follows whether a Player-tagged collider is inside this trigger, and it gates
    /// ElevatorEnterFunction.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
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
    void Start()
    {
        matrix = Trackington.ScreenMatrixAdjuster(matrix);

        CurrElevatorState = ElevatorStates.Idling;

        // Uses the clip list of the CastleElevatorManagerScript on the same object. Indices 0, 1
        // and 3 are read later, so that list needs at least four entries.
        AuClips = GetComponent<CastleElevatorManagerScript>().AuClips;

        LeftDoorNormalX = LeftDoor.transform.position.x;

        RightDoorNormalX = RightDoor.transform.position.x;

        // Only the left door's scale is read, so both doors are taken to start at the same X
        // scale.
        DoorsMaxScale = LeftDoor.transform.localScale.x;

        LeftDoorShrinkX = LeftDoorNormalX - ShinkerOffset;

        RightDoorShrinkX = RightDoorNormalX + ShinkerOffset;

        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[0].Clip);
    }

    void Update()
    {
        matrix = Trackington.ScreenMatrixAdjuster(matrix);

        // These lookups repeat every frame until they return an object.
        if (PlayerS == null)
        {
            PlayerS = Trackington.PlayerFindingMethod(PlayerS);
        }

        if (Inputter == null)
        {
            Inputter = Trackington.ExploreFiller(Inputter);
        }

        // Selecting has no branch here, so nothing leaves that state from Update.
        switch (CurrElevatorState)
        {
            case ElevatorStates.Starting:
                Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
                break;

            case ElevatorStates.Idling:
                Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
                ElevatorEnterFunction();
                break;

            case ElevatorStates.Changing:
                switch(CurrChangingState)
                {
                    case ChangingStates.Shrinking:
                        DoorsShrinkingMethod();
                        break;
                    case ChangingStates.Normalizing:
                        DoorsNormalizingMethod();
                        break;
                    case ChangingStates.Fading:
                        FinalTransitionMethodFade();
                        break;
                }
                break;
        }
    }

    void OnGUI()
    {
        // During Normalizing and Fading the GUI uses the identity matrix and TemperColor, so the
        // fade's alpha tints the full-pixel black texture. Otherwise it uses the adjusted matrix
        // and plain white.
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
        switch (CurrElevatorState)
        {
            case ElevatorStates.Selecting:
                GuiDrawerMethod();
                break;

            case ElevatorStates.Changing:
                switch(CurrChangingState)
                {
                    case ChangingStates.Shrinking:
                        break;

                    case ChangingStates.Normalizing:
                        break;

                    case ChangingStates.Fading:
                // Identity matrix is in force here, so this rect covers the whole screen in
                // pixels.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
                        break;
                }
             break;
        }
    }

    void FinalTransitionMethodFade()
    {
        // Alpha grows until it reaches 1. From then on, every frame saves prefs and tries the
        // load. When the check returns false the component disables itself, which ends its Update
        // and OnGUI calls.
        if (TemperColor.a < 1)
        {
            TemperColor.a += 1 / FadeFraction;
        }
        else if (TemperColor.a >= 1)
        {
            // Records the scene being left under "PastScene" before the transition.
            PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
            PlayerTempprefSaver.PrefSaver();
            if(!Trackington.CheckIfCanLoadM(SceneToLoad, LaggedSceneLoaderScr.FiltertModes.Black))
            {
                this.enabled = false;
            }
        }
    }

    void DoorsNormalizingMethod()
    {
        // Door X position comes from how far the scale has moved between the bounds.
        // InverseLerp(max, min, scale) gives 0 at full size and 1 at minimum. With max 1, min 0.2
        // and scale 0.6, t is 0.5, so the left door sits half an offset left of its normal X.
        // InverseLerp clamps to 0..1, so an overshoot past max leaves the door at its normal X.
        if (LeftDoor.transform.localScale.x < (DoorsMaxScale))
        {
            LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x + ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);

            RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x + ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);



            LeftDoor.transform.position = new Vector3(LeftDoorNormalX - (ShinkerOffset * (Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x))), LeftDoor.transform.position.y, LeftDoor.transform.position.z);

            RightDoor.transform.position = new Vector3(RightDoorNormalX + (ShinkerOffset * (Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x))), RightDoor.transform.position.y, RightDoor.transform.position.z);
        }

        else if (LeftDoor.transform.localScale.x >= (DoorsMaxScale))
        {
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            CurrChangingState = ChangingStates.Fading;
        }
    }

    void DoorsShrinkingMethod()
    {
        // Keeps the black-screen component off on every frame of the shrink.
        GetComponent<MenuBlackScreenScript>().enabled = false;
        if (LeftDoor.transform.localScale.x > DoorsMinScale)
        {
            LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x - ReSizeSpeed,LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);

            RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x - ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);



            LeftDoor.transform.position = new Vector3(LeftDoorNormalX - (ShinkerOffset * (Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x))), LeftDoor.transform.position.y, LeftDoor.transform.position.z);

            RightDoor.transform.position = new Vector3(RightDoorNormalX + (ShinkerOffset * (Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x))), RightDoor.transform.position.y, RightDoor.transform.position.z);
        }
        else if (LeftDoor.transform.localScale.x <= DoorsMinScale)
        {
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
            StartCoroutine(FromShrinkingToNormalizing());
        }
    }

    IEnumerator FromShrinkingToNormalizing()
    {
        // Centres the player between the doors' original X positions, just past the left door's Z.
        PlayerS.transform.position = new Vector3(Mathf.Lerp(LeftDoorNormalX, RightDoorNormalX, 0.5f), PlayerS.transform.position.y, LeftDoor.transform.position.z + 0.1f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<MenuBlackScreenScript>().enabled = false;
        CurrChangingState = ChangingStates.Normalizing;
        // Alpha is reset to 0 so the later fade starts from transparent.
        Trackington.Testtem(GetComponent<AudioSource>(), AuClips[3].Clip);
        TemperColor = Color.white;
        TemperColor.a = 0;
        StopAllCoroutines();
    }

    void ElevatorEnterFunction()
    {
        if (PlayerHere)
        {
            // Both input types poll the same button name through the listener singleton.
            switch (Inputter.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                    {
                        EnterVator();
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                    {
                        EnterVator();
                    }
                    break;
            }
        }
    }

    void EnterVator()
    {
        // Only a player who is exploring and grounded can board. Otherwise the press is ignored
        // and the state stays Idling.
        if (Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            LimitedAccept = true;
            // Moving Over_State away from Exploring also makes this check fail for any later press
            // until ExitVator restores it.
            Inputter.Over_State = Explore_Movement.Player_States.Other;

            // Keeps the player facing their current direction with an idle animation and zeroes
            // the velocity, so they do not drift during the ride.
            if (PlayerS.GetComponent<Explore_Movement>().right)
            {
                PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
            }
            else
            {
                PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
            }
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;

            CurrChangingState = ChangingStates.Shrinking;
            CurrElevatorState = ElevatorStates.Changing;

            Trackington.ActionIconEnabler(ActionIcon, false);
            Trackington.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);
        }
    }

    /// <summary>
    /// Reverses EnterVator's state changes and returns to Idling, where the icon and the button
    /// check resume.
    /// </summary>
    void ExitVator()
    {
        LimitedAccept = false;
        Inputter.Over_State = Explore_Movement.Player_States.Exploring;
        GetComponent<MenuBlackScreenScript>().enabled = false;
        CurrElevatorState = ElevatorStates.Idling;
    }

    /// <summary>
    /// The second assignment overrides the first, so the colour here ends up white.
    /// </summary>
    void GuiDrawerMethod()
    {
        GUI.color = TemperColor;
        GUI.color = Color.white;
    }
}
