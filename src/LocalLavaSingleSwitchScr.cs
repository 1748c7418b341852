/*
 * A floor switch that sets the lava to a fixed level. The player presses it by landing or standing
 * on its top while exploring, either grounded or falling. SwitchMode decides whether a press is
 * always accepted, or only when the current level is below or above LevelToMake. A press sends
 * LevelToMake to the manager as an absolute level, shows the switch pressed and resets the
 * switches in Activates to ready. The sprite name works as the state: sprite 1 is ready, sprite 2
 * is pressed.
 */
using UnityEngine;

public class LocalLavaSingleSwitchScr : MonoBehaviour
{
    [SerializeField] LocalLavaManager Manager;
    /// <summary>
    /// Absolute lava level this switch asks for; it must be a valid index into the manager's
    /// SalsaLevels.
    /// </summary>
    public int LevelToMake;

    private tk2dSprite Spritter;
    private BoxCollider BigColl;
    private BoxCollider SmallColl;

    /// <summary>
    /// Switches set back to ready when this one is pressed, so a group can act as a selector.
    /// </summary>
    public LocalLavaSingleSwitchScr[] Activates;
    public bool StartPressed;

    public enum Modes
    {
        None,
        Downer,
        Upper
    }
    public Modes SwitchMode;

    /// <summary>
    /// When set, the switch returns to ready by itself whenever the lava is idle and below its top
    /// level.
    /// </summary>
    public bool BrokenOne;

    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if(Spritter.CurrentSprite.name == "Local lava switch 1")
            {
                Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
                // The player's position must be above the collider top and the first contact at or
                // above it, so touches from the side or below do nothing.
                if (Detektor.gameObject.transform.position.y > transform.GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= transform.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            PressM();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs the same checks as on enter, so a player already standing here when the switch turns
    /// ready presses it without stepping off.
    /// </summary>
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Spritter.CurrentSprite.name == "Local lava switch 1")
            {
                Explore_Movement Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
                if (Detektor.gameObject.transform.position.y > transform.GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= transform.GetComponent<Collider>().bounds.max.y && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if ((Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling) || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            PressM();
                        }
                    }
                }
            }
        }
    }


    private void Start()
    {
        BoxCollider[] Pops = new BoxCollider[2];
        // Index 0 is used as the big collider and 1 as the small one, so the object needs at least
        // two BoxColliders in that order.
        Pops = GetComponents<BoxCollider>();
        BigColl = Pops[0];
        SmallColl = Pops[1];
        Spritter = GetComponent<tk2dSprite>();
        if(StartPressed)
        {
            BigColl.enabled = false;
            SmallColl.enabled = true;
            Spritter.SetSprite("Local lava switch 2");
        }
        else
        {
            // Without StartPressed, only the collider matching the sprite set in the scene is
            // enabled; the other keeps its scene setting.
            if (Spritter.CurrentSprite.name == "Local lava switch 1")
            {
                BigColl.enabled = true;
            }
            else if (Spritter.CurrentSprite.name == "Local lava switch 2")
            {
                SmallColl.enabled = true;
            }
        }
        
    }

    public void ActivatorM()
    {
        if (SmallColl != null)
        {
            SmallColl.enabled = false;
            BigColl.enabled = true;
        }
        if(Spritter == null)
        {
            Spritter = GetComponent<tk2dSprite>();
        }
        Spritter.SetSprite("Local lava switch 1");
    }
    private void SwitchesActivatorM()
    {
        if(Activates.Length != 0)
        {
            foreach (LocalLavaSingleSwitchScr Sw in Activates)
            {
                Sw.ActivatorM();
            }
        }
    }
    public void PressM()
    {
        switch (SwitchMode)
        {
            case Modes.None:
                PressProcessM();
                    break;
            case Modes.Upper:
                if(Manager.CurrSalsaLevel < LevelToMake)
                {
                    PressProcessM();
                }
                    break;
            case Modes.Downer:
                if (Manager.CurrSalsaLevel > LevelToMake)
                {
                    PressProcessM();
                }
                    break;
        }
    }
    private void PressProcessM()
    {
        // Calls DownSwitchPressM2 for every mode; the manager takes the direction from the level
        // comparison. The manager ignores the call while another press is counting, but the sprite
        // and colliders here change regardless.
        Manager.DownSwitchPressM2(0, false,LevelToMake, true);

        BigColl.enabled = false;
        SmallColl.enabled = true;
        Spritter.SetSprite("Local lava switch 2");

        SwitchesActivatorM();
    }
    private void Update()
    {
        if (BrokenOne)
        {
            if (Manager != null)
            {
                // Same reset rule as in LocalLavaSwitchScr: ready again while the lava is idle and
                // not at its top level.
                if (Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle && Manager.CurrSalsaLevel < Manager.SalsaLevels.Count - 1)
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
