/*
 * A floor switch that moves the lava one level down or up. The player triggers it by landing or
 * standing on its top while exploring, either grounded or falling, and only while it shows sprite
 * 1. It passes the player's Y to the manager with transport and sound on. Used latches the press,
 * so one contact makes a single call; leaving clears it. This switch only
 * changes its own sprite and colliders in the BrokenOne reset; otherwise the manager does that.
 */
using UnityEngine;

public class LocalLavaSwitchScr : MonoBehaviour
{
    [SerializeField] LocalLavaManager Manager;
    public enum Directions
    {
        Downer,
        Upper
    }
    public Directions Direction;

    private tk2dSprite Spritter;
    /// <summary>
    /// Set after a press call and cleared on exit.
    /// </summary>
    bool Used;
    public bool BrokenOne;

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if(Spritter.CurrentSprite.name == "Local lava switch 1")
            {
                Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
                if (Detektor.gameObject.transform.position.y > transform.GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= transform.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            if (!Used)
                            {
                                switch (Direction)
                                {
                                    case Directions.Downer:
                                        // The player's Y is stored so the manager can put the
                                        // player back there after the level changes.
                                        Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                        break;
                                    case Directions.Upper:
                                        Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                        break;
                                }
                                Used = true;
                            }
                        }
                    }
                }
            }
        }
    }
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Spritter.CurrentSprite.name == "Local lava switch 1")
            {
                if (!Used)
                {
                    Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
                    if (Detektor.gameObject.transform.position.y > transform.GetComponent<Collider>().bounds.max.y)
                    {
                        if (Detektor.contacts[0].point.y >= transform.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                if (!Used)
                                {
                                    switch (Direction)
                                    {
                                        case Directions.Downer:
                                            Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                            break;
                                        case Directions.Upper:
                                            Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true, true);
                                            break;
                                    }
                                    Used = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    private void OnCollisionExit(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Leaving clears the latch whatever the switch shows, so stepping off a switch still
            // showing pressed lets the next contact press it once it is ready again.
            Used = false;
        }
    }

    private void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
    }
    private void Update()
    {
        if (BrokenOne)
        {
            if(Manager != null)
            {
                // When the lava is idle and not at its top level, a pressed switch goes back to
                // ready by itself; index 0 is treated as the big collider and 1 as the small one.
                if(Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle && Manager.CurrSalsaLevel < Manager.SalsaLevels.Count-1)
                {
                    if (Spritter.CurrentSprite.name == "Local lava switch 2")
                    {
                        Spritter.SetSprite("Local lava switch 1");
                        BoxCollider[] Pops = GetComponents<BoxCollider>();
                        Pops[0].enabled = true;
                        Pops[1].enabled = false;
                    }
                }
            }
        }
    }
}
