/*
 * Runs one switch as a two-state machine: a qualifying landing by the player from above lowers it,
 * and each frame the current state picks the enabled collider and the sprite. Used stops a single
 * stay on the switch from counting twice. It is cleared when the player leaves from above or when
 * MakeState raises the switch. BreadCrumbSwitchManager also writes CurrState directly.
 */
using UnityEngine;

public class BreadCrumbSwitchScr : MonoBehaviour {
    tk2dSprite Spritter;
    BoxCollider SmallColl;
    BoxCollider BigColl;
    public string UseableSprite;
    public string PressedSprite;
    public Staters CurrState;
    public SwitchSides Side;
    public bool Used;
    public enum Staters {
        Inactive,
        Active
    }
    public enum SwitchSides {
        LeftSwitch,
        RightSwitch
    }

    void OnCollisionEnter(Collision Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            // A press needs the raised sprite, Used false, and the player above the collider's top
            // with the first contact at or above it. The player must also be exploring and either
            // falling in the air, grounded, or descending in water.
            if (Spritter.CurrentSprite.name == UseableSprite) {
                if (!Used) {
                    Explore_Movement Scrt = Detektor.gameObject.GetComponent<Explore_Movement>();
                    if (Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y) {
                        if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y) {
                            if (Scrt.Over_State == Explore_Movement.Player_States.Exploring) {
                                if ((Scrt.Exp_State == Explore_Movement.Exploring_States.Airborne && Scrt.Falling) ||
                                    (Scrt.Exp_State == Explore_Movement.Exploring_States.Grounded ||
                                    (Scrt.Exp_State == Explore_Movement.Exploring_States.Swinming && Scrt.WaterDescend) ||
                                    (Scrt.Exp_State == Explore_Movement.Exploring_States.Grounded && Scrt.WaterBottom))) {
                                    PressM();
                                    Used = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void OnCollisionExit(Collision Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            if (Spritter.CurrentSprite.name == UseableSprite) {
                if (Used) {
                    Explore_Movement Scrt = Detektor.gameObject.GetComponent<Explore_Movement>();
                    if (Detektor.gameObject.transform.position.y > GetComponent<Collider>().bounds.max.y) {
                        // Exit collisions can carry no contact points, so an empty contact array
                        // is accepted here instead of being indexed.
                        if (Detektor.contacts.Length == 0 || Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y) {
                            if (Scrt.Over_State == Explore_Movement.Player_States.Exploring) {
                                if ((Scrt.Exp_State == Explore_Movement.Exploring_States.Airborne && Scrt.Falling) ||
                                    (Scrt.Exp_State == Explore_Movement.Exploring_States.Grounded ||
                                    (Scrt.Exp_State == Explore_Movement.Exploring_States.Swinming && Scrt.WaterDescend) ||
                                    (Scrt.Exp_State == Explore_Movement.Exploring_States.Grounded && Scrt.WaterBottom))) {
                                    Used = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void Start() {
        Spritter = GetComponent< tk2dSprite >();
        // Forces the depth to -0.091 whatever z the object had in the scene.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);
        // Needs at least two BoxColliders on the object. The first returned is used as the
        // raised-state collider and the second as the lowered-state one, so their order on the
        // object matters.
        BoxCollider[] BoxColls = GetComponents< BoxCollider >();
        BigColl = BoxColls[0];
        SmallColl = BoxColls[1];
    }
    
    void Update() {
        UberM();
    }

    void UberM() {
        DetectionM();
        switch (CurrState) {
            case Staters.Inactive: {
                InactiveM();
            break; } 
            case Staters.Active: {
                ActiveM();
            break; } 
        }
    }

    void PressM() {
        CurrState = Staters.Inactive;
    }
    
    void DetectionM() {
    }

    /// <summary>
    /// Raising clears Used so the next landing can press the switch again; lowering leaves Used as
    /// it is.
    /// </summary>
    public void MakeState(Staters ToMake) {
        if (ToMake == Staters.Active) {
            Used = false;
        }
        CurrState = ToMake;
    }

    /// <summary>
    /// Applied every frame; SetSprite runs only when the sprite name differs, so the sprite is not
    /// reset each frame.
    /// </summary>
    void ActiveM() {
        BigColl.enabled = true;
        SmallColl.enabled = false;
        if (Spritter.CurrentSprite.name != UseableSprite) {
            Spritter.SetSprite(UseableSprite);
        }
    }

    /// <summary>
    /// Once the pressed sprite shows, it no longer matches UseableSprite, so both collision
    /// handlers ignore the player until the switch is raised.
    /// </summary>
    void InactiveM() {
        BigColl.enabled = false;
        SmallColl.enabled = true;
        if (Spritter.CurrentSprite.name != PressedSprite) {
            Spritter.SetSprite(PressedSprite);
        }
    }
}
