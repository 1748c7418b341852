/*
 * Moves the player to NextScene when it enters this trigger. The first entry by an object tagged
 * Player disables the collider, writes prefs and PastScene, switches the player to a scripted
 * state and starts a fade. Each frame, Update raises GuiColor alpha and draws the filter through
 * DrawManagerScr; at full alpha, WaitToLoad asks the loader for the scene. Meanwhile CarringOn
 * moves the player every frame according to its state on entry: a climb continues vertically, and
 * any other state walks or stands on the ground and falls in the air. Touched, LoadStarted and the
 * disabled collider make the entry and the load each happen once.
 */
using UnityEngine;
using System.Collections;

public class BoxSceneSwitcher : MonoBehaviour {
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public string NextScene;
    public float Waiter;

    private bool Saved;

    /// <summary>
    /// Set on the first player entry; it gates the fade, the carry movement and the filter drawing.
    /// </summary>
    private bool Touched;

    private bool LoadStarted;

    public Texture2D Filter;
    private Texture2D GuiFilter;
    public Color GuiColor;
    private int ScrWid, ScreHei;
    private Matrix4x4 matrix;

    /// <summary>
    /// Becomes true once the player touches the ground during the carry; while it is true,
    /// NoClimbCarryM zeroes vertical velocity.
    /// </summary>
    private bool CarryOn;
    private Explore_Movement CanCarryOn;
    /// <summary>
    /// Player state on entry; it selects which carry method CarringOn runs.
    /// </summary>
    private Explore_Movement.Player_States PrevStater;
    /// <summary>
    /// True when the player entered at or below this object's y, so a climb carries on upward.
    /// </summary>
    private bool ClimbUpping;
    private tk2dSpriteAnimator Minator;
    /// <summary>
    /// Name of the clip playing on entry, replayed throughout a climb carry.
    /// </summary>
    private string Animer;

    private GameObject PlayerS;

    /// <summary>
    /// When set, WaitToLoad parents the player to this object before asking for the load.
    /// </summary>
    public bool DestroysPlayer;
    /// <summary>
    /// When set, a grounded player is stopped and idles instead of running on.
    /// </summary>
    public bool StillX;



    /// <summary>
    /// When set, PlayerTempprefSaver.PrefSaver is skipped on entry.
    /// </summary>
    public bool DoesntSaveParams;
    [SerializeField]
    private bool SpecialPastScene;
    [SerializeField]
    private string SpecialSceneName;
    public PrefsBuilderScript PrefOnUse;
    /// <summary>
    /// Passed to DrawTextureM together with the filter texture.
    /// </summary>
    private int FilterHash = Animator.StringToHash("GuiTrasitionElementsFadeFilter");




    private float timertime;

    public float FractionOf1;

    
    /// <summary>
    /// Started once when the alpha reaches 1 (LoadStarted keeps it to one run). It waits 0.3 s
    /// before reparenting the player and asking the loader for NextScene. If the loader refuses,
    /// the component disables itself.
    /// </summary>
    IEnumerator WaitToLoad()
    {
        yield return new WaitForSeconds(0.3f);

        if (DestroysPlayer)
        {
            Trackingtong.PlayerFindingMethod3().transform.parent = transform;
        }

        if(!Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black))
        {
            enabled = false;
        }
    }

    void OnTriggerEnter(Collider Scenert)
    {
        if(Scenert.gameObject.tag == "Player" && !Touched)
        {
            // Disabling the collider and setting Touched make this block run only once.
            GetComponent<Collider>().enabled = false;

            // The pref is written only when its name is longer than one character.
            if (PrefOnUse.PrefName.Length > 1 && PrefOnUse.PrefName != "")
            {
                PlayerPrefs.SetInt(PrefOnUse.PrefName, PrefOnUse.PrefValue);
            }

            if(!DoesntSaveParams)
            {
                PlayerTempprefSaver.PrefSaver();
            }

            Touched = true;
		PlayerS = Scenert.gameObject;

            CanCarryOn = PlayerS.GetComponent<Explore_Movement>();
            Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            // Reads CurrentClip.name, so the player must have a clip assigned when it enters.
            Animer = Minator.CurrentClip.name;
            PrevStater = CanCarryOn.Over_State;

            // Equal heights count as entering from below.
            if (PlayerS.transform.position.y > transform.position.y) //upping == false
            {
                ClimbUpping = false;
            }
            else //upping == true
            {
                ClimbUpping = true;
            }

            // Lava boarding states are left as they are, and CarringOn also skips them, so the
            // player keeps its own movement.
            if(CanCarryOn.Over_State != Explore_Movement.Player_States.LavaBoarding && CanCarryOn.Over_State != Explore_Movement.Player_States.LavaBoardingDamage)
            {
                CanCarryOn.Over_State = Explore_Movement.Player_States.Other;
            }

            Explore_Movement.InputType ImputtedType = Explore_Movement.InputType.MouseAndKey;

            Trackingtong.CheckIfControllerConnectedM(ref ImputtedType);

            

            if(!SpecialPastScene)
            {
                PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
            }
            else
            {
                PlayerPrefs.SetString("PastScene", SpecialSceneName);
            }
            

            // Records the entry time.
            timertime = Time.time + 0;
                    
        }
    }

	// Use this for initialization
	void Start () 
    {
        CarryOn = false;
        Touched = false;
        Saved = false;
        GuiFilter = Filter;
        // Alpha starts at 0, so the filter is invisible until entry.
        GuiColor.a = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The matrix scales a 1024 x 768 layout to the current screen; 1920 x 1080 gives x 1.875
        // and y 1.40625.
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        float baseGuiHeight = 768;
        float baseGuiWidth = 1024;

        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / baseGuiWidth, Screen.height / baseGuiHeight, 1));
        
        if(Touched && !Saved)
        {
            Saved = true;
        }

        if(Touched)
        {
            // Passes the rising alpha to FinalLerpVolToZeroM on every frame of the fade.
            Trackingtong.FinalLerpVolToZeroM(GuiColor.a);

            if(GuiColor.a < 1)
            {
                // At 1/70 per frame, alpha reaches 1 after about 70 frames; WaitToLoad then waits
                // another 0.3 s.
                GuiColor.a += 1 / 70.0f;
            }

            if (GuiColor.a >= 1 && !LoadStarted)
            {
                LoadStarted = true;
                StartCoroutine(WaitToLoad());
            }
        }


        // Keeps running after the fade completes, until the scene changes.
        CarringOn();

        TaltezoGUI();
	}

    void MakePlayerFallM()
    {
        
    }

    void TaltezoGUI()
    {
        var gui_bool = true;

        if(DrawManagerScr.Drawer != null)
        {
            // Drawn only after entry, with a rect four times the screen size.
            if(gui_bool == Touched)
            {
                DrawManagerScr.Drawer.DrawTextureM(FilterHash, 0, GuiColor,
                    new Rect(0, 0, Screen.width * 4, Screen.height * 4), GuiFilter);
            }
        }
    }

    void CarringOn()
    {
        // The carry method follows the state at entry: Climbing uses ClimbCarryM, Interacting uses
        // NoClimbCarry2M, and any other state uses NoClimbCarryM. The lava check, however, reads
        // the current state.
        if(Touched && CanCarryOn.Over_State != Explore_Movement.Player_States.LavaBoarding
            && CanCarryOn.Over_State != Explore_Movement.Player_States.LavaBoardingDamage)
        {
            if(PrevStater == Explore_Movement.Player_States.Climbing)   {ClimbCarryM();}
            else if(PrevStater == Explore_Movement.Player_States.Interacting)  { NoClimbCarry2M(); }
            else    { NoClimbCarryM();}   
        }
        
    }

    void ClimbCarryM()
    {
        Trackingtong.MakeAnimPlay(Minator, Animer);

        Vector3 MoveVector = Vector3.zero;

        if(ClimbUpping)
        {
            // Climb speed comes from the player's Values[4]; a value of 3 moves the player at 3
            // units per second, up or down.
            MoveVector.y = CanCarryOn.Values[4].ParamValue;
        }
        else
        {
            MoveVector.y = -CanCarryOn.Values[4].ParamValue;
        }

        CanCarryOn.MovementVector = MoveVector;
        CanCarryOn.GetComponent<Rigidbody>().velocity = MoveVector;
    }

    void NoClimbCarryM()
    {
        // Starts from the current rigidbody velocity, changes only y, and writes the result to
        // both MovementVector and the rigidbody.
        Vector3 Stabilising = CanCarryOn.gameObject.GetComponent<Rigidbody>().velocity;

        if(CanCarryOn.GroundBelow)
        {
            if(StillX)
            {
                if(CanCarryOn.right && !Minator.IsPlaying("R Idle"))
                {
                    Minator.Play("R Idle");
                }
                if(CanCarryOn.left && !Minator.IsPlaying("L Idle"))
                {
                    Minator.Play("L Idle");
                }
                if (CanCarryOn.MovementVector != Vector3.zero || CanCarryOn.GetComponent<Rigidbody>().velocity != Vector3.zero)
                {
                    CanCarryOn.MovementVector = Vector3.zero;
                    CanCarryOn.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            else
            {
                if(CanCarryOn.right)
                {
                    if(!Minator.IsPlaying("R Run"))
                    {
                        Minator.Play("R Run");
                    }
                    // The run speed is half of Movement_Speed; a float Movement_Speed of 8 gives
                    // (8 / 10) * 5 = 4 units per second.
                    PlayerS.transform.Translate(Vector3.right * ((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime, Space.Self);
                }
                if(CanCarryOn.left)
                {
                    if(!Minator.IsPlaying("L Run"))
                    {
                        Minator.Play("L Run");
                    }
                    PlayerS.transform.Translate(Vector3.right * -((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime, Space.Self);
                }
            }

            // Once set, CarryOn stays true and keeps y at zero even after the player leaves the
            // ground, except in Island Volcano Climb 1, where leaving the ground clears it.
            if(CarryOn == false)
            {CarryOn = true;}
        }
        else    //In the air
        {
            if(CarryOn && Application.loadedLevelName == "Island Volcano Climb 1")
            {CarryOn = false;}

            // In water, y is pulled toward the scaled gravity limit from both sides, at rates from
            // Values[64] and [67]. Out of water, it is only lowered toward gravity * AvityMult;
            // with gravity -9.81 and AvityMult 2 the floor is -19.62.
            if(CanCarryOn.InWater)
            {
                if(Stabilising.y > Physics.gravity.y * CanCarryOn.AvityMult * CanCarryOn.Values[62].ParamValue)
                {
                    Stabilising.y -= CanCarryOn.JumpReductor * CanCarryOn.Values[64].ParamValue * Time.deltaTime;

                }
                if(Stabilising.y < Physics.gravity.y * CanCarryOn.AvityMult * CanCarryOn.Values[62].ParamValue)
                {
                    Stabilising.y += CanCarryOn.JumpReductor * CanCarryOn.Values[67].ParamValue * Time.deltaTime;
                }
            }
            else
            {
                if(Stabilising.y > Physics.gravity.y * CanCarryOn.AvityMult)
                {
                    Stabilising.y -= CanCarryOn.JumpReductor * Time.deltaTime;
                }
            }

            if(CanCarryOn.right && !Minator.IsPlaying("R Jump D"))
            {
                Minator.Play("R Jump D");
            }
            if(CanCarryOn.left && !Minator.IsPlaying("L Jump D"))
            {
                Minator.Play("L Jump D");
            }
        }

        // Runs after the air handling, so a grounded carry ends every frame with zero vertical
        // velocity.
        if(CarryOn)
        {
            Stabilising.y = 0;
        }

        CanCarryOn.MovementVector = Stabilising;
        CanCarryOn.GetComponent<Rigidbody>().velocity = Stabilising;
    }

    void NoClimbCarry2M()
    {
        // Same ground and air handling as NoClimbCarryM, but CarryOn never zeroes y here, so a
        // player who entered while interacting keeps falling under the air rules.
        Vector3 Stabilising = CanCarryOn.gameObject.GetComponent<Rigidbody>().velocity;

        if (CanCarryOn.GroundBelow)
        {
            if (StillX)
            {
                if (CanCarryOn.right && !Minator.IsPlaying("R Idle"))
                {
                    Minator.Play("R Idle");
                }
                if (CanCarryOn.left && !Minator.IsPlaying("L Idle"))
                {
                    Minator.Play("L Idle");
                }
                if (CanCarryOn.MovementVector != Vector3.zero || CanCarryOn.GetComponent<Rigidbody>().velocity != Vector3.zero)
                {
                    CanCarryOn.MovementVector = Vector3.zero;
                    CanCarryOn.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            else
            {
                if (CanCarryOn.right)
                {
                    if (!Minator.IsPlaying("R Run"))
                    {
                        Minator.Play("R Run");
                    }
                    PlayerS.transform.Translate(Vector3.right * ((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime, Space.Self);
                }
                if (CanCarryOn.left)
                {
                    if (!Minator.IsPlaying("L Run"))
                    {
                        Minator.Play("L Run");
                    }
                    PlayerS.transform.Translate(Vector3.right * -((CanCarryOn.Movement_Speed / 10) * 5) * Time.deltaTime, Space.Self);
                }
            }

            if (CarryOn == false)
            { CarryOn = true; }
        }
        else    //In the air
        {
            if (CarryOn && Application.loadedLevelName == "Island Volcano Climb 1")
            { CarryOn = false; }

            if (CanCarryOn.InWater)
            {
                if (Stabilising.y > Physics.gravity.y * CanCarryOn.AvityMult * CanCarryOn.Values[62].ParamValue)
                {
                    Stabilising.y -= CanCarryOn.JumpReductor * CanCarryOn.Values[64].ParamValue * Time.deltaTime;

                }
                if (Stabilising.y < Physics.gravity.y * CanCarryOn.AvityMult * CanCarryOn.Values[62].ParamValue)
                {
                    Stabilising.y += CanCarryOn.JumpReductor * CanCarryOn.Values[67].ParamValue * Time.deltaTime;
                }
            }
            else
            {
                if (Stabilising.y > Physics.gravity.y * CanCarryOn.AvityMult)
                {
                    Stabilising.y -= CanCarryOn.JumpReductor * Time.deltaTime;
                }
            }

            if (CanCarryOn.right && !Minator.IsPlaying("R Jump D"))
            {
                Minator.Play("R Jump D");
            }
            if (CanCarryOn.left && !Minator.IsPlaying("L Jump D"))
            {
                Minator.Play("L Jump D");
            }
        }

        // Writes the adjusted velocity to both MovementVector and the rigidbody.
        CanCarryOn.MovementVector = Stabilising;
        CanCarryOn.GetComponent<Rigidbody>().velocity = Stabilising;
    }
}
