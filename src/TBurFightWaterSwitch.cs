/*
 * Runs a switch that moves back and forth between two heights and reports explosion hits to the
 * water manager. Start reads the tk2d sprite and box colliders and derives the height band from
 * Type. After that, Update moves the switch only while CurrState is Active. An explosion touching
 * the switch calls Manager.DownSwitchPressM once per contact, guarded by the Used latch that the
 * matching exit callback clears. A player entering the trigger is damaged and pushed away.
 */
using UnityEngine;

public class TBurFightWaterSwitch : MonoBehaviour
{
    public enum Staters { Inactive, Active, Used };
    public Staters CurrState;

    public enum SwitchTypes { Static, UpMover, DownMover, BroadMover };
    public SwitchTypes Type;

    public enum Switchers { Right, Left };
    public Switchers SwitchSide;

    public enum Directions { GoingUp, GoingDown, NoGo };
    public Directions Direction;

    [SerializeField] FactoryWorldWaterManager Manager;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    BoxCollider[] Boxers;
    tk2dSprite Spritter;

    float MinY;
    float MaxY;

    public float OffsetX;
    public float Speed;

    public float PushForce;
    public int Damage;

    public string UseableSprite;
    public string PressedSprite;

    /// <summary>
    /// Latch set by a press and cleared when the explosion leaves, so one continuous contact counts
    /// as a single press.
    /// </summary>
    bool Used;


    private void OnTriggerEnter(Collider Detektor)
    {
        // The conditions are checked left to right, so the TburFightScr lookup on the explosion
        // object only runs after the tag, sprite and latch checks pass. The press counts only when
        // that script is in Tackling.
        if(Detektor.gameObject.tag == "Explosion" && Spritter.CurrentSprite.name == UseableSprite && Used == false && Detektor.gameObject.GetComponent<TburFightScr>().CurrState == TburFightScr.Staters.Tackling)
        {
            // Trigger presses pass 0 and false and swap to PressedSprite, so this path cannot fire
            // again until something restores UseableSprite.
            Manager.DownSwitchPressM(0, false);
            Spritter.SetSprite(PressedSprite);
            Used = true;
        }
        if(Detektor.gameObject.tag == "Player")
        {
            // The push direction is the unit vector from the switch to the player, so the player
            // is shoved away from the switch's centre.
            Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Explosion")
        {
            Used = false;
        }
    }

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Explosion" && Spritter.CurrentSprite.name == UseableSprite && Used == false)
        {
            // Solid-collision presses pass the explosion's world y and true and leave the sprite
            // unchanged, so the switch can be pressed again after the explosion leaves.
            Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true);
            Used = true;
        }
    }

    private void OnCollisionExit(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Explosion")
        {
            Used = false;
        }
    }

    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Boxers = GetComponents<BoxCollider>();
        // HeighsSetterM overwrites Direction, so any Direction set in the inspector is replaced
        // here.
        HeighsSetterM();
    }

    void Update()
    {
        UberState();
    }

    void UberState()
    {
        switch (CurrState)
        {
            case Staters.Inactive:
                break;
            case Staters.Active:
                MovingM();
                break;
            case Staters.Used:
                break;
        }
    }

    public void MakeInactiveM()
    {
        CurrState = Staters.Inactive;
    }

    void MovingM()
    {
        // Bounces between the band edges: reaching MaxY flips to GoingDown and reaching MinY flips
        // to GoingUp. NoGo, set for Static switches, never moves.
        switch (Direction)
        {
            case Directions.GoingUp:
                if (MoveTo(MaxY, Vector3.up))
                {
                    Direction = Directions.GoingDown;
                }
                break;

            case Directions.GoingDown:
                if (MoveTo(MinY, Vector3.down))
                {
                    Direction = Directions.GoingUp;
                }
                break;

            case Directions.NoGo:
                break;
        }
    }

    bool MoveTo(float Target, Vector3 Vect)
    {
        bool Returner = false;

        // Only the sign of Vect.y is used: a non-negative value means climb, and arrival is judged
        // against the MaxY or MinY fields. Movement is along local x through Translate, with Right
        // switches climbing on +x and Left switches on -x. The object's rotation must therefore
        // turn that motion into a change in world y.
        if(Vect.y >= 0)
        {
            // Arrival needs y strictly past the edge, so the switch can overshoot by up to one
            // frame's step before turning.
            if(transform.position.y > MaxY)
            {
                Returner = true;
            }
            else
            {
                switch (SwitchSide)
                {
                    case Switchers.Right:
                        transform.Translate(Vector3.right * Speed * Time.deltaTime);
                        break;

                    case Switchers.Left:
                        transform.Translate(Vector3.left * Speed * Time.deltaTime);
                        break;
                }
            }
        }
        else
        {
            if(transform.position.y < MinY)
            {
                Returner = true;
            }
            else
            {
                switch (SwitchSide)
                {
                    case Switchers.Right:
                        transform.Translate(Vector3.left * Speed * Time.deltaTime);
                        break;

                    case Switchers.Left:
                        transform.Translate(Vector3.right * Speed * Time.deltaTime);
                        break;
                }
            }
        }

        return Returner;
    }

    public void MakeActiveM()
    {
        CurrState = Staters.Active;
    }

    void HeighsSetterM()
    {
        // OffsetX acts as a vertical distance here. With y = 5 and OffsetX = 2, a DownMover gets
        // MaxY 5 and MinY 3, an UpMover gets MinY 5 and MaxY 7, and a BroadMover gets 3 to 7
        // around its start.
        switch (Type)
        {
            case SwitchTypes.Static:
                // Static leaves MinY and MaxY unset; NoGo keeps MovingM from ever reading them.
                Direction = Directions.NoGo;
                break;
            case SwitchTypes.DownMover:
                MaxY = transform.position.y;
                MinY = MaxY - OffsetX;
                Direction = Directions.GoingDown;
                break;
            case SwitchTypes.UpMover:
                MinY = transform.position.y;
                MaxY = MinY + OffsetX;
                Direction = Directions.GoingUp;
                break;
            case SwitchTypes.BroadMover:
                MaxY = transform.position.y + OffsetX;
                MinY = transform.position.y - OffsetX;
                // Int Random.Range excludes 100, so draws of 0 to 49 out of 100 pick GoingUp,
                // giving an even split.
                if (Random.Range(0,100) < 50)
                {
                    Direction = Directions.GoingUp;
                }
                else
                {
                    Direction = Directions.GoingDown;
                }

                break;
        }
    }

    /// <summary>
    /// Sets isTrigger on every BoxCollider found at Start. This switches all of them together
    /// between trigger and solid, which decides whether the OnTrigger or the OnCollision callbacks
    /// receive explosions.
    /// </summary>
    void BoxersTrigger(bool ToMake)
    {
        for(int i = 0; i < Boxers.Length; i++)
        { 
            Boxers[i].isTrigger = ToMake;
        }
    }
}
