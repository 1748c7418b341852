/*
 * Moves the player to another point in the same scene behind a full-screen fade. A trigger
 * collider marks the player as present: a ButtonDoor waits for button 2 while the player is
 * grounded and standing still, and a ContactDoor starts as soon as it is touched. Update finds the
 * player each frame until it succeeds, then runs the state machine Idling, FadingIn, Waiting,
 * FadingOut, back to Idling. At full black a coroutine moves the player, retargets the camera and
 * toggles the listed objects. OnGUI draws the black texture with the shared GuiColor alpha for the
 * whole time the state is not Idling.
 */
using UnityEngine;

public class SameSceneDoorScript : MonoBehaviour {

    public Vector2 TargetPosition;
    GameObject PlayerS;//finding and assigning
    Explore_Movement Inputter;//finding player and its things
    /// <summary>
    /// Set by the trigger callbacks and read both by the Idling check and by the action icon; only
    /// ButtonDoor sets it true.
    /// </summary>
    bool PlayerHere;//trigger entered
    public GameObject ActionIcon;//triggerentered
    /// <summary>
    /// Its alpha is the fade amount, zeroed in Start and stepped up or down by the fade states.
    /// </summary>
    Color GuiColor = Color.white;
    public int GuiDepther;
    public Texture2D BlackFilter;
    /// <summary>
    /// Number of Update frames a full fade takes: each frame moves alpha by 1 / FadeFraction, so 20
    /// gives steps of 0.05 and a fade of 20 frames.
    /// </summary>
    public float FadeFraction;
    /// <summary>
    /// Holds the camera's speed while the coroutine forces it to 40, so it can be put back after
    /// the wait.
    /// </summary>
    float TempCameraManSpeed;
    public float WaitTimeFade;
    public GameObject OtherObjt;
    public bool UsesOtherX;
    public bool UsesOtherY;
    public Vector2 OtherOffsets;
    /// <summary>
    /// When true, the door never pauses the player's Over_State or sets it back to Exploring.
    /// </summary>
    public bool SpecialStater;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //options for the door
    public enum SameSceneTransitioners {
        ButtonDoor,
        ContactDoor,
    }
    public SameSceneTransitioners Type;

    
    //teleporter door 
    public enum TeleporterStates {
        Idling,
        FadingIn,
        Waiting,
        FadingOut,
    }
    public TeleporterStates CurrState;

    public GameObject[] EnableOnUse;
    public GameObject[] DisableOnUse; 

    void OnTriggerEnter(Collider Detektor) {
        //on player contact
        if (Detektor.gameObject == PlayerS) {
            switch (Type) {
                case SameSceneTransitioners.ButtonDoor:
                    PlayerHere = true;
                    break;
                case SameSceneTransitioners.ContactDoor:
                    // Contact only counts while the player is Exploring or LavaBoarding, so a
                    // player this door has already paused does not restart the fade by touching it
                    // again.
                    if (Inputter.Over_State == Explore_Movement.Player_States.Exploring ||
                        Inputter.Over_State == Explore_Movement.Player_States.LavaBoarding) {
                        if (!SpecialStater) {
                            Inputter.Over_State = Explore_Movement.Player_States.Paused;
                        }
                        // Clears the horizontal velocity but keeps the vertical part, so a falling
                        // player keeps falling while the screen fades.
                        PlayerS.GetComponent<Rigidbody>().velocity = new Vector3(0, PlayerS.GetComponent<Rigidbody>().velocity.y, 0);
                        CurrState = TeleporterStates.FadingIn;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Sets PlayerHere again for a player who is already inside, for example when OnTriggerEnter
    /// ran before Update had found PlayerS and so the comparison failed.
    /// </summary>
    void OnTriggerStay(Collider Detektor) {
        switch (Type) {
            case SameSceneTransitioners.ButtonDoor:
                if (Detektor.gameObject == PlayerS && !PlayerHere) {
                    PlayerHere = true;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Applies to both door types, so leaving always hides the action icon.
    /// </summary>
    void OnTriggerExit(Collider Detektor) {
        if (Detektor.gameObject == PlayerS) {
            PlayerHere = false;
        }
    }

    void Start() {
        GuiColor.a = 0;
    }

    void Update() {
        //finders
        if (PlayerS == null) {
            // Searches on every frame until the player exists, so the door works even if the
            // player spawns after it.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        if (Inputter == null) {
            Inputter = Trackingtong.ExploreFiller(Inputter);
        }
        //in scene
        if (Inputter != null && PlayerS != null) {
            TeleporterDoorManagerMethod();
        }
        //action icon
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
    }
    void OnGUI() {
        // Also draws during Waiting, when alpha stays at full and the screen stays black while the
        // player is moved.
        if (CurrState != TeleporterStates.Idling) {
            GUI.color = GuiColor;
            GUI.depth = GuiDepther;
            GUI.DrawTexture
            (
                new Rect
                (
                    0 + 0,
                    0 + 0,
                    Screen.width,
                    Screen.height
                ),
                BlackFilter
            );
        }
    }

    void TeleporterDoorManagerMethod() {
        switch (CurrState) {
            case TeleporterStates.Idling:
                if (PlayerHere && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded) {
                    // Needs an exact zero horizontal speed, so a player still sliding cannot use
                    // the door.
                    if (PlayerS.GetComponent<Rigidbody>().velocity.x == 0) {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")) {
                            if (!SpecialStater) {
                                Inputter.Over_State = Explore_Movement.Player_States.Paused;
                            }
                            CurrState = TeleporterStates.FadingIn;
                        }
                    }
                }
                break;
            case TeleporterStates.FadingIn:
                Trackingtong.LerpVolToZeroM(GuiColor.a);
                // With FadeFraction 4, alpha goes 0.25, 0.5, 0.75, 1.0, and the check below passes
                // on that fourth frame.
                if (GuiColor.a < 1) {
                    GuiColor.a += 1 / FadeFraction;
                }
                if (GuiColor.a >= 1) {
                    // The state changes to Waiting in the same frame, so the coroutine starts only
                    // once; Waiting has no case here, and the coroutine alone moves the state on.
                    StartCoroutine(WaitToUnFade());
                    CheckIfEnablesOnUse();
                    CurrState = TeleporterStates.Waiting;
                }
                break;
            case TeleporterStates.FadingOut:
                Trackingtong.LerpVolToZeroM(GuiColor.a);
                if (GuiColor.a > 0) {
                    GuiColor.a -= 1 / FadeFraction;
                }
                if (GuiColor.a <= 0) {
                    // Hands control back only once the screen is fully clear.
                    if (!SpecialStater) {
                        Inputter.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                    CurrState = TeleporterStates.Idling;
                }
                break;
            default:
                break;
        }
    }

    System.Collections.IEnumerator WaitToUnFade() {
        Character_Follow CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        // Only the speed and the camera state are put back after the wait; the other camera fields
        // set here keep their new values.
        TempCameraManSpeed = CameraMan.spped;
        CameraMan.spped = 40;
        CameraMan.OtherDistance = CameraMan.Explore_Distance;
        CameraMan.HeighForOther = CameraMan.Heigh_for_Explore;
        CameraMan.OtherToFollow = PlayerS;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        // Each axis comes from OtherObjt plus its offset when its flag is set, and from
        // TargetPosition when it is not, while z is always kept. For example, with UsesOtherX set,
        // OtherObjt at x 10, OtherOffsets.x 2 and TargetPosition.y 5, the player lands at (12, 5,
        // z).
        if (OtherObjt != null) {
            if (UsesOtherX && !UsesOtherY) {
                PlayerS.transform.position = new Vector3
                (
                    OtherObjt.transform.position.x + OtherOffsets.x,
                    TargetPosition.y,
                    PlayerS.transform.position.z
                );
            }
            else if (!UsesOtherX && UsesOtherY) {
                PlayerS.transform.position = new Vector3
                (
                    TargetPosition.x,
                    OtherObjt.transform.position.y + OtherOffsets.y,
                    PlayerS.transform.position.z
                );
            }
            else if (UsesOtherX && UsesOtherY) {
                PlayerS.transform.position = new Vector3
                (
                    OtherObjt.transform.position.x + OtherOffsets.x,
                    OtherObjt.transform.position.y + OtherOffsets.y,
                    PlayerS.transform.position.z
                );
            }
            else if (!UsesOtherX && !UsesOtherY) {
                PlayerS.transform.position = new Vector3
                (
                    TargetPosition.x,
                    TargetPosition.y,
                    PlayerS.transform.position.z
                );
            }
        }
        else {
            PlayerS.transform.position = new Vector3
            (
                TargetPosition.x,
                TargetPosition.y,
                PlayerS.transform.position.z
            );
        }
        // If a scene object with this name exists, it is placed 0.2 above TargetPosition, whatever
        // the OtherObjt flags say.
        GameObject SurfaceZeroLoungeTransferCloneFairyName = GameObject.Find("Mr Handy");
        if (SurfaceZeroLoungeTransferCloneFairyName != null) {
            SurfaceZeroLoungeTransferCloneFairyName.transform.position = new Vector3
            (
                TargetPosition.x,
                TargetPosition.y + 0.2f,
                SurfaceZeroLoungeTransferCloneFairyName.transform.position.z
            );
        }
        // The screen stays fully black for this wait, so the teleport and the camera change are
        // never seen.
        yield return new WaitForSeconds(WaitTimeFade);
        CameraMan.spped = TempCameraManSpeed;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
        CurrState = TeleporterStates.FadingOut;
    }

    /// <summary>
    /// Runs at full black. Null entries are skipped, and enabling comes first, so an object listed
    /// in both arrays ends up inactive.
    /// </summary>
    void CheckIfEnablesOnUse() {
        if (EnableOnUse.Length != 0) {
            for (int i = 0; i < EnableOnUse.Length; i++) {
                if (EnableOnUse[i] != null) {
                    EnableOnUse[i].SetActive(true);
                }
            }
        }
        if (DisableOnUse.Length != 0) {
            for (int i = 0; i < DisableOnUse.Length; i++) {
                if (DisableOnUse[i] != null) {
                    DisableOnUse[i].SetActive(false);
                }
            }
        }
    }
}
