/*
 * Runs a wall switch that toggles a set of moving platforms. Trigger callbacks track whether the
 * player is in range. While Idle, the switch shows the action icon and waits for an interaction,
 * which plays sounds, shakes the camera and flips the platforms between running and frozen.
 * Stopping a platform saves its rigidbody constraints and freezes it; starting restores them, so
 * IniM must stop everything before any start. While Using, input is ignored until the shake window
 * ends, and with a positive ActiveTime the running platforms stop again when the timer runs out.
 */
using UnityEngine;

public class MovingPlatSwitchScr : MonoBehaviour
{
    public float ActiveTime;
    public GameObject[] ControlledPlats;
    /// <summary>
    /// Matches ControlledPlats by index and is filled once in IniM.
    /// </summary>
    private MovingPlatformScript[] PlatsScrs;
    /// <summary>
    /// Holds each platform's constraints from its last stop, restored when it starts.
    /// </summary>
    private RigidbodyConstraints[] PlatsConstraints;
    private tk2dSprite Spritter;
    public GameObject Icon;
    private bool PlayerHere;
    public string YellowSprite;
    public string BlueSprite;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public float ShakeOffset;
    public float ShakeTime;
    public AnimationCurve ShakeCurve;
    public AudioClip ActivatingSound, DeactivatingSound, ShakingSound;
    public Staters CurrState;
    public PlatStates PlatsState;
    public PlatLimiters Limiters;
    public enum Staters
    {
        Idle,Using,
    }
    public enum PlatStates
    {
        Active, Inactive,
    }
    public enum PlatLimiters
    {
        None, StopsOnPlayerOn,
    }
    private float MaxTimer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Deadline shared by the shake window and the auto-stop timer, set in EnterPressM and extended
    /// in StartPlatsM.
    /// </summary>
    private float Maxtime;
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            // The player and its Explore_Movement are cached on first contact and reused after
            // that.
            if(Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Sets PlayerHere again on every physics step while the player stays inside, and caches the
    /// player if the enter event did not.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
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
        Spritter = GetComponent<tk2dSprite>();
        IniM();
    }

    void Update()
    {
        UberM();
    }
    void UberM()
    {
        // Runs before the state switch, so a platform carrying the player is stopped and the
        // switch returns to Idle in the same frame.
        LimitersM();
        switch (CurrState)
        {
            case Staters.Idle:
                Trackingtong.ActionIconEnabler(Icon, PlayerHere);
                IdleM();
                break;

            case Staters.Using:
                Trackingtong.ActionIconEnabler(Icon, false);
                UsingM();
                break;
        }
    }
    void LimitersM()
    {
        switch (Limiters)
        {
            case PlatLimiters.StopsOnPlayerOn:
                // Any single running platform with the player on it stops all of them.
                for(int i =0; i<PlatsScrs.Length; i++)
                {
                    if(PlatsScrs[i].Active && PlatsScrs[i].PlayerOn)
                    {
                        StopPlatsM();
                        // Only Using still has the shaking loop playing; in Idle the secondary
                        // source may loop another script's sound.
                        if (CurrState == Staters.Using)
                        {
                            Trackingtong.StopLoopedInSecondary();
                        }
                        CurrState = Staters.Idle;
                    }
                }
                break;
        }
    }
    void UsingM()
    {
        // Pressed at t=10 with ShakeTime 2 and ActiveTime 5 while stopped: Maxtime is 18, so this
        // ends Using after t=12, when the shake is over.
        if(Time.time > (Maxtime - 1) - (PlatsState == PlatStates.Active ? ActiveTime : 0))
        {
            // Ends the looped shaking sound started in EnterPressM.
            Trackingtong.StopLoopedInSecondary();
            CurrState = Staters.Idle;
        }

    }
    void IdleM()
    {
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            EnterPressM();
        }

        // An ActiveTime of zero or less means running platforms never stop on a timer.
        if(PlatsState == PlatStates.Active && ActiveTime > 0)
        {
            if (Time.time >= Maxtime)
            {
                if (Spritter.CurrentSprite.name == YellowSprite)
                {
                    Spritter.SetSprite(BlueSprite);
                }
                StopPlatsM();
            }
        }
    }
    void EnterPressM()
    {
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ActivatingSound);
        Trackingtong.PlayLoopedInSecondary(ShakingSound);
        // The extra second keeps the start of the auto-stop timer apart from the end of the shake.
        Maxtime = ShakeTime + 1 + Time.time;
        CurrState = Staters.Using;
        UserM();
        // Runs after UserM, so the platforms have already changed state when the camera starts
        // shaking.
        Trackingtong.ShakeTheCamM(ShakeOffset, ShakeTime, ShakeCurve);
    }
    void UserM()
    {
        // Toggles on the current state: running platforms are stopped and frozen ones are started.
        switch (PlatsState)
        {
            case PlatStates.Active:
                if(Spritter.CurrentSprite.name == YellowSprite)
                {
                    Spritter.SetSprite(BlueSprite);
                }
                StopPlatsM();
                break;
            case PlatStates.Inactive:
                if (Spritter.CurrentSprite.name == BlueSprite)
                {
                    Spritter.SetSprite(YellowSprite);
                }
                StartPlatsM();
                break;
        }
        //Activate / Deactivate platy plats
    }
    void IniM()
    {
        PlatsScrs = new MovingPlatformScript[ControlledPlats.Length];
        PlatsConstraints = new RigidbodyConstraints[ControlledPlats.Length];
        for(int i = 0; i< ControlledPlats.Length; i++)
        {
            PlatsScrs[i] = ControlledPlats[i].GetComponent<MovingPlatformScript>();
        }
        // Every switch begins with its platforms stopped and the blue sprite showing.
        if (Spritter.CurrentSprite.name == YellowSprite)
        {
            Spritter.SetSprite(BlueSprite);
        }
        StopPlatsM();
    }
    public void StopPlatsM()
    {
        for (int i = 0; i < ControlledPlats.Length; i++)
        {
            PlatsScrs[i].Active = false;
            Trackingtong.AuSourceStopper(PlatsScrs[i].gameObject.GetComponent<AudioSource>());
            // Callers stop only platforms that are not already frozen by this switch, so the saved
            // value is the real constraint and not FreezeAll.
            PlatsConstraints[i] = ControlledPlats[i].GetComponent<Rigidbody>().constraints;
            ControlledPlats[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            ControlledPlats[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        if (Spritter.CurrentSprite.name == YellowSprite)
        {
            Spritter.SetSprite(BlueSprite);
        }
        // Plays on every stop, including the first one in IniM.
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, DeactivatingSound);
        PlatsState = PlatStates.Inactive;
    }
    public void StartPlatsM()
    {
        for (int i = 0; i < ControlledPlats.Length; i++)
        {
            ControlledPlats[i].GetComponent<Rigidbody>().constraints = PlatsConstraints[i];
            PlatsScrs[i].Active = true;
        }
        if (Spritter.CurrentSprite.name == BlueSprite)
        {
            Spritter.SetSprite(YellowSprite);
        }
        // Adds running time on top of the shake deadline, so the platforms run ActiveTime seconds
        // after the shake window ends.
        Maxtime += ActiveTime;
        PlatsState = PlatStates.Active;
    }
}
