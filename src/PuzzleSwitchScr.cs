/*
 * Floor switch that sends its number to the puzzle manager once when the player lands on it from
 * above. The Used flag holds the press until the player steps off the top or MakeState sets
 * Active. The state decides which of the two box colliders is enabled and which sprite is shown. A
 * press only counts while the useable sprite is showing, so an Inactive switch cannot be pressed.
 */
using UnityEngine;

public class PuzzleSwitchScr : MonoBehaviour
{
    public enum Staters { Inactive, Active }

    [SerializeField] SwitchesPuzzleManagerScr Manager;
    public int SwitchNumber;

    tk2dSprite Spritter;
    BoxCollider SmallColl;
    BoxCollider BigColl;

    public string UseableSprite;
    public string PressedSprite;

    public Staters CurrState;

    public bool Used;


    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Spritter.CurrentSprite.name == UseableSprite && Used == false)
            {
                // Only the first contact point is tested.
                float ContactPointY = Detektor.contacts[0].point.y;
                float PlayerPosY = Detektor.gameObject.transform.position.y;
                float MaxPosY = GetComponent<Collider>().bounds.max.y;

                Explore_Movement Player = Detektor.gameObject.GetComponent<Explore_Movement>();

                // Both the player's position and the contact point must be at or above the top of
                // the collider. For example, with the top at y = 1.0, a player centred at 1.4
                // touching at 1.0 counts. A player walking into the side with its centre at 0.8
                // does not.
                if (PlayerPosY > MaxPosY)
                {
                    if (ContactPointY >= MaxPosY)
                    {
                        if (Player.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            // The player must be exploring, and either standing on the ground or
                            // falling. A player still rising through a jump is not counted.
                            if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne && Player.Falling == true ||
                                Player.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                if (Used == false)
                                {
                                    Manager.SwitchPressM(SwitchNumber);
                                    Used = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Repeats the landing test on every frame of contact. This way a player already standing on
    /// the switch when it becomes Active presses it again without having to jump off first.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Spritter.CurrentSprite.name == UseableSprite && Used == false)
            {
                float ContactPointY = Detektor.contacts[0].point.y;
                float PlayerPosY = Detektor.gameObject.transform.position.y;
                float MaxPosY = GetComponent<Collider>().bounds.max.y;

                Explore_Movement Player = Detektor.gameObject.GetComponent<Explore_Movement>();

                if (PlayerPosY > MaxPosY)
                {
                    if (ContactPointY >= MaxPosY)
                    {
                        if (Player.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne && Player.Falling == true ||
                                Player.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                if (Used == false)
                                {
                                    Manager.SwitchPressM(SwitchNumber);
                                    Used = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    void OnCollisionExit(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Used == true)
            {
                Explore_Movement Player = Detektor.gameObject.GetComponent<Explore_Movement>();
                float PlayerPosY = Detektor.gameObject.transform.position.y;
                float MaxPosY = GetComponent<Collider>().bounds.max.y;

                // Used clears only if the player leaves while still above the top. Leaving past
                // the side keeps the switch latched.
                if (PlayerPosY > MaxPosY)
                {
                    Used = false;
                }
            }
        }
    }

    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -.091f);
        var BColls = GetComponents<BoxCollider>();
        // Depends on the order of the components: the first BoxCollider is used as the big one and
        // the second as the small one. With fewer than two, this line throws.
        BigColl = BColls[0]; SmallColl = BColls[1];
    }
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        DetectionM();
        switch (CurrState)
        {
            case Staters.Inactive:
                InactiveM();
                break;
            case Staters.Active:
                ActiveM();
                break;
        }
    }
    void DetectionM()
    {

    }

    //Methods
    public void MakeState(Staters ToMake)
    {
        // Clearing Used here lets the switch take a new press once it is reactivated.
        if (ToMake == Staters.Active) { Used = false; }
        CurrState = ToMake;
    }
    void ActiveM()
    {
        BigColl.enabled = true; SmallColl.enabled = false;
        // The sprite is only set when it differs, so it isn't reassigned every frame.
        if (Spritter.CurrentSprite.name != UseableSprite) { Spritter.SetSprite(UseableSprite); }
    }
    void InactiveM()
    {
        BigColl.enabled = false; SmallColl.enabled = true;
        if (Spritter.CurrentSprite.name != PressedSprite) { Spritter.SetSprite(PressedSprite); }
    }
}
