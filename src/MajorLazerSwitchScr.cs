/*
 * A floor switch that rises while the boss fight manager is in its Damaged, Grounded or Sliding
 * state; when the player lands on it, it starts the laser turret for a single shot. Each Update,
 * DetectionM picks the switch state from the manager and the boss, and then the switch moves
 * between BasePos and TopPos. While the switch is raised, ActiveM mirrors the turret: an idle
 * turret gives the usable sprite and the big collider, a busy turret gives the pressed sprite and
 * the small collider. The collision handlers accept only the usable sprite, so a landing does not
 * restart a turret that is already cycling.
 */
using UnityEngine;
using tk2dRuntime;

public class MajorLazerSwitchScr : MonoBehaviour
{
    public enum Staters
    {
        Inactive,
        Rising,
        Active,
        Falling
    }

    [SerializeField]
    TBurFightManager Manager;
    [SerializeField]
    MajorLazerScr TheMajor;
    /// <summary>
    /// Start replaces this with the tk2dSprite on this object.
    /// </summary>
    [SerializeField]
    tk2dSprite Spritter;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Half-width of the y band around a target position that counts as arrived.
    /// </summary>
    public float Offset;
    public float Speed;

    /// <summary>
    /// Start takes these from the first and second BoxCollider on this object, so two are required.
    /// </summary>
    BoxCollider SmallColl;
    BoxCollider BigColl;

    public string UseableSprite;
    public string PressedSprite;

    public Vector3 BasePos;
    public Vector3 TopPos;

    public AudioClip SwitchSound;
    bool Used;

    public Staters CurrState;
    /// <summary>
    /// Set one frame after the switch starts rising in a fight window, so DetectionM can tell a new
    /// window from one it has already handled.
    /// </summary>
    public bool HittedOnce;

    /// <summary>
    /// A landing counts only when the bottom of the player's collider, raised by a ninth of its
    /// capsule height, is above the top of the switch. Example: with a capsule height of 1.8 and a
    /// switch top at 3.0, a player bottom at 2.9 passes (2.9 + 0.2 = 3.1) but one at 2.7 does not.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            if(Spritter.CurrentSprite.name == UseableSprite)
            {
                Explore_Movement TempExplo = Detektor.gameObject.GetComponent<Explore_Movement>();
                if ((Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9) > GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y && TempExplo.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        // Accepted movement: falling while airborne, descending in water, or
                        // grounded.
                        if (((TempExplo.Exp_State == Explore_Movement.Exploring_States.Airborne && TempExplo.Falling == true) ||
                            TempExplo.Exp_State == Explore_Movement.Exploring_States.Swinming && TempExplo.WaterDescend == true) ||
                            TempExplo.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            if (Used == false)
                            {
                                TheMajor.ActivateM();
                                // Set after ActivateM, which clears it, so each press gives one
                                // shot.
                                TheMajor.FiredOnce = true;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same test as OnCollisionEnter, except that descending in water is not accepted here.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Spritter.CurrentSprite.name == UseableSprite)
            {
                Explore_Movement TempExplo = Detektor.gameObject.GetComponent<Explore_Movement>();
                if ((Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9) > GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y && TempExplo.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if (((TempExplo.Exp_State == Explore_Movement.Exploring_States.Airborne && TempExplo.Falling == true) ||
                            TempExplo.Exp_State == Explore_Movement.Exploring_States.Grounded))
                        {
                            if (Used == false)
                            {
                                TheMajor.ActivateM();
                                TheMajor.FiredOnce = true;
                            }
                        }
                    }
                }
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
        CurrState = Staters.Inactive;
        Spritter = GetComponent<tk2dSprite>();
        // Forces a fixed z so the switch keeps a set depth.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.091F);
        BoxCollider[] TempColli = GetComponents<BoxCollider>();
        BigColl = TempColli[0];
        SmallColl = TempColli[1];
    }
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
    }

    /// <summary>
    /// DetectionM runs first, so this frame's state action already uses the new state; Inactive has
    /// no action.
    /// </summary>
    void UberM()
    {
        DetectionM();
        switch (CurrState)
        {
            case Staters.Falling:
                {
                    MovingM(BasePos, Staters.Inactive);
                    break;
                }
            case Staters.Active:
                {
                    ActiveM();
                    break;
                }
            case Staters.Rising:
                {
                    // ActiveM also runs while rising, so the sprite and colliders match the turret
                    // before the switch reaches the top.
                    ActiveM();
                    MovingM(TopPos, Staters.Active);
                    break;
                }
        }
    }

    /// <summary>
    /// Compares only y. The lerp with Speed * Time.deltaTime closes a fraction of the remaining gap
    /// each frame; for example, Speed 5 at 0.02 s per frame closes 10%. The Offset band is
    /// therefore what decides arrival.
    /// </summary>
    void MovingM(Vector3 TargetPos, Staters ToStater)
    {
        if (transform.position.y >= (TargetPos.y - Offset) && transform.position.y <= (TargetPos.y + Offset))
        {
            CurrState = ToStater;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, TargetPos, Speed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Inside a fight window, the first frame sets Rising and a later frame sets HittedOnce; after
    /// that, the switch drops once the boss script reports Hurting or Damaged. Outside a window, a
    /// switch without HittedOnce drops, while a marked one only clears the mark and drops on the
    /// following frame.
    /// </summary>
    void DetectionM()
    {
        if (Manager.CurrState == TBurFightManager.Staters.Damaged || Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding)
        {
            if (HittedOnce == false)
            {
                if (CurrState != Staters.Rising && CurrState != Staters.Active)
                {
                    CurrState = Staters.Rising;
                }
                else
                {
                    HittedOnce = true;
                }
            }
            else
            {
                
                if ((Manager.Tbur.GetComponent<TburFightScr>().CurrState == TburFightScr.Staters.Hurting || 
                    Manager.Tbur.GetComponent<TburFightScr>().CurrState == TburFightScr.Staters.Damaged) && 
                    CurrState != Staters.Falling && CurrState != Staters.Inactive)
                {
                    CurrState = Staters.Falling;
                }
            }
        }
        else
        {
            if (HittedOnce == false)
            {
                if (CurrState != Staters.Falling && CurrState != Staters.Inactive)
                {
                    CurrState = Staters.Falling;
                }
            }
            else
            {
                HittedOnce = false;
            }
        }
    }

    /// <summary>
    /// The switch sound plays only when the sprite actually changes, so it is not repeated every
    /// frame.
    /// </summary>
    void ActiveM()
    {
        if (Manager.CurrState == TBurFightManager.Staters.Damaged || Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding)
        {
            if (TheMajor.CurrTurretState == MajorLazerScr.TurretStates.StandBy)
            {
                BigColl.enabled = true;
                SmallColl.enabled = false;
                if (Spritter.CurrentSprite.name != UseableSprite)
                {
                    Trackingtong.PlayOneShotOnSecondary(SwitchSound);
                    Spritter.SetSprite(UseableSprite);
                }
            }
            else
            {
                BigColl.enabled = false;
                SmallColl.enabled = true;
                if (Spritter.CurrentSprite.name != PressedSprite)
                {
                    Trackingtong.PlayOneShotOnSecondary(SwitchSound);
                    Spritter.SetSprite(PressedSprite);
                }
            }
            
        }
        else
        {
            // Outside a fight window both box colliders are turned off.
            BigColl.enabled = false;
            SmallColl.enabled = false;
            if (Spritter.CurrentSprite.name != UseableSprite)
            {
                Trackingtong.PlayOneShotOnSecondary(SwitchSound);
                Spritter.SetSprite(UseableSprite);
            }
        }
    }
}
