/*
 * Drives a rigidbody platform through a three-state cycle selected by CurrBossPlatformState. It
 * moves down at DownSpeed until Platform reaches LowPos.y, then holds still until the grounded
 * player inside its trigger presses the interact button, then switches to ToState. Update first
 * refreshes the cached player and its Explore_Movement, then runs the handler for the current
 * state and shows the action icon only while standing by with the player present. PlayerHere is
 * set by the trigger callbacks and cleared when the collider is turned off at night or on landing
 * in demo mode. The FirstTalkPref pref gates a one-time arrival sequence that pauses the player,
 * points the camera, enables DialogScript on landing and then resets the pref to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPlatformManagerScript : MonoBehaviour {
    /// <summary>
    /// Only this object's y position is compared with LowPos.y to end the descent; the movement
    /// itself goes through PlatformBody.
    /// </summary>
    public GameObject Platform;

    /// <summary>
    /// Found by name and cached; the trigger callbacks compare against it, so PlayerHere stays
    /// false until it has been found.
    /// </summary>
    private GameObject PlayerS;
    private Explore_Movement PlayerExplorer;
    private bool PlayerHere;
    /// <summary>
    /// Set once in Start when the CastleNightTimeOn pref is 1; while true, StandByPlatformMethod
    /// leaves the collider disabled, so the player can't activate the platform.
    /// </summary>
    private bool Inactive;
    public GameObject ActionSprite;
    /// <summary>
    /// Name of an int pref: 1 means the arrival sequence is still pending, and the landing sets it
    /// to 0 after starting the dialog.
    /// </summary>
    public string FirstTalkPref;


    /// <summary>
    /// Index 0 is used as the looping movement clip and index 1 as the landing and start clip, so
    /// at least two entries are needed.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    /// <summary>
    /// Each animator is played once when the platform lands.
    /// </summary>
    public tk2dSpriteAnimator[] Dusters;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private PortalsTrapDorrsManager Commander = new PortalsTrapDorrsManager();




    public Rigidbody PlatformBody;
    public Vector3 LowPos;
    /// <summary>
    /// Both are used as magnitudes: descent applies -DownSpeed and ascent applies UpSpeed as the y
    /// velocity.
    /// </summary>
    public float DownSpeed;
    public float UpSpeed;

    public enum BossPlatformStates
    {
        Descending,
        StandingBy,
        Ascending,
    }

    public BossPlatformStates CurrBossPlatformState;
    /// <summary>
    /// Entered when the player activates the platform while it stands by; this script never assigns
    /// ToState itself.
    /// </summary>
    public BossPlatformStates ToState;

    void OnTriggerEnter(Collider Detektor)
    {
        // Entries only count once PlayerS has been found; before that, every object is ignored.
        if(Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if(Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

	// Use this for initialization
	void Start () 
    {
        // The pref is read once, so later changes during the scene have no effect.
        if(PlayerPrefs.GetInt("CastleNightTimeOn") == 1)
        {
            Inactive = true;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Runs before the state handler so that PlayerExplorer is set when StandByPlatformMethod
        // reads it.
        PlayerSFillerMethod();

        switch (CurrBossPlatformState)
        {
            case BossPlatformStates.Descending:
                {
                    Commander.ActionIconEnabler(ActionSprite, false);
                    DescendingPlatformMethod();
                    break;
                }

            case BossPlatformStates.StandingBy:
                {
                    // The icon follows PlayerHere only in this state; the moving states force it
                    // off.
                    Commander.ActionIconEnabler(ActionSprite, PlayerHere);
                    StandByPlatformMethod();
                    break;
                }

                case BossPlatformStates.Ascending:
                {
                    Commander.ActionIconEnabler(ActionSprite, false);
                    AscendingPlatformMethod();
                    break;
                }

            default:
                break;
        }
	}

    void PlayerSFillerMethod()
    {
        if(PlayerS == null)
        {
            // The lookup by name repeats every frame until the player exists.
            PlayerS = GameObject.Find("Main Character(Clone)");
        }

        if(PlayerS != null)
        {
            PlayerExplorer = PlayerS.GetComponent<Explore_Movement>();

            // While the arrival is pending, the player is forced to Paused every frame, except on
            // Castle Top Floor or once either boss pref is nonzero; the landing clears
            // FirstTalkPref, and that ends the pausing.
            if (PlayerPrefs.GetInt(FirstTalkPref) == 1 && Application.loadedLevelName != "Castle Top Floor" && PlayerPrefs.GetInt("DefeatedMothQueen") == 0
                && PlayerPrefs.GetInt("T.BurDefeated") == 0)
            {
                PlayerExplorer.Over_State = Explore_Movement.Player_States.Paused;
            }
        }
    }

    void DescendingPlatformMethod()
    {
        // Only the y of LowPos matters here.
        if(Platform.transform.position.y > LowPos.y)
        {
            // While the arrival is pending, the camera is reset to explore distance and height and
            // set to follow the player on every descending frame.
            if (PlayerPrefs.GetInt(FirstTalkPref) == 1)
            {
                GameObject CameraS = GameObject.FindGameObjectWithTag("MainCamera");
                Character_Follow CameraScr = CameraS.GetComponent<Character_Follow>();
                CameraScr.OtherDistance = CameraScr.Explore_Distance;
                CameraScr.HeighForOther = CameraScr.Heigh_for_Explore;

                if (PlayerS != null)
                {
                    PlayerS.GetComponent<Explore_Movement>().InteractState = Explore_Movement.InteractingStates.Normal;
                    CameraScr.OtherToFollow = PlayerS;
                    CameraScr.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                }
            }




            // Velocity is written only when it differs from the target; on frames where it already
            // equals -DownSpeed the loop clip is requested instead. With DownSpeed 3, the first
            // frame sets y to -3 and the frames after it request the loop.
            if(PlatformBody.velocity.y != -DownSpeed)
            {
                PlatformBody.velocity = new Vector3(0, -DownSpeed,0);
            }
            else
            {
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
            }
        }
        else if(Platform.transform.position.y <= LowPos.y && PlatformBody.velocity.y != 0)
        {

            // The landing runs once, because the switch to StandingBy below leaves this state. If
            // the platform starts at or below LowPos.y with zero velocity, neither branch runs and
            // it stays Descending.
            PlatformBody.velocity = Vector3.zero;
            // The movement loop is stopped before the landing clip (index 1) is passed to Testtem.
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);

            foreach (tk2dSpriteAnimator Duster in Dusters)
            {
                Duster.Play();
            }

            // Clearing the pref here makes the dialog start only once. It also ends the pausing in
            // PlayerSFillerMethod.
            if (PlayerPrefs.GetInt(FirstTalkPref) == 1 && PlayerPrefs.GetInt("DefeatedMothQueen") == 0 && PlayerPrefs.GetInt("T.BurDefeated") == 0)
            {
                GameObject CameraS = GameObject.FindGameObjectWithTag("MainCamera");
                Character_Follow CameraScr = CameraS.GetComponent<Character_Follow>();
                CameraScr.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;



                GetComponent<DialogScript>().enabled = true;
                PlayerExplorer.Over_State = Explore_Movement.Player_States.Interacting;
                PlayerExplorer.InteractState = Explore_Movement.InteractingStates.Normal;
                PlayerPrefs.SetInt(FirstTalkPref, 0);
            }

            // In demo mode PlayerHere is cleared on landing, so activation waits for the player to
            // enter the trigger again.
            if(PlayerPrefs.GetInt("GameIsDemo") == 1)
            {
                PlayerHere = false;
            }

            CurrBossPlatformState = BossPlatformStates.StandingBy;
        }
    }

    void StandByPlatformMethod()
    {
        // Zeroed every frame so the platform stays in place while it waits.
        PlatformBody.velocity = Vector3.zero;

        // When Inactive, the collider ends each frame disabled and PlayerHere is cleared, so the
        // activation block below can't run.
        if(!GetComponent<Collider>().enabled)
        {
            GetComponent<Collider>().enabled = true;
        }

        if(GetComponent<Collider>().enabled && Inactive)
        {
            GetComponent<Collider>().enabled = false;
            PlayerHere = false;
        }

        

        if(PlayerHere)
        {
            // Activation needs the player grounded. Both input types listen for the same button,
            // and any other input type does nothing.
            if (PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                switch (PlayerExplorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                            {
                                PlayerExplorer.Over_State = Explore_Movement.Player_States.Interacting;
                                // Freezes rotation and x/z so the platform can move only along y
                                // after it leaves StandingBy.
                                PlatformBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ |
                                    RigidbodyConstraints.FreezePositionX;



                                // For a descent the start sounds are requested here, because
                                // DescendingPlatformMethod requests the loop only once the
                                // velocity matches.
                                if (ToState == BossPlatformStates.Descending)
                                {
                                    Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
                                    Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
                                }

                                Trackingtong.DeactivateHandyM();

                                // If ToState is StandingBy, the press only switches the player to
                                // Interacting and freezes the axes.
                                CurrBossPlatformState = ToState;
                            }

                            break;
                        }

                    case Explore_Movement.InputType.PcController:
                        {
                            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                            {
                                PlayerExplorer.Over_State = Explore_Movement.Player_States.Interacting;
                                PlatformBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ |
                                    RigidbodyConstraints.FreezePositionX;



                                if (ToState == BossPlatformStates.Descending)
                                {
                                    Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
                                    Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
                                }

                                Trackingtong.DeactivateHandyM();

                                CurrBossPlatformState = ToState;
                            }

                            break;
                        }

                    default:
                        break;
                }
            }
        }
    }

    void AscendingPlatformMethod()
    {
        // Nothing in this method leaves Ascending. Velocity is reapplied and the loop clip
        // requested whenever y velocity differs from UpSpeed.
        if (PlatformBody.velocity.y != UpSpeed)
        {
            PlatformBody.velocity = new Vector3(0, UpSpeed, 0);


            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        }
    }
}
