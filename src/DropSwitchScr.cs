/*
 * A floor switch that presses when the player lands or stands on it from above. Pressing swaps to
 * the pressed sprite and from the tall box collider to the short one. It also releases DropObject:
 * unparents it, sets its dropper script to Falling, enables its collider and gravity, and gives it
 * a velocity built from this object's ConstantMoverScr. Update keeps the two box colliders matched
 * to CurrState and disables both while the player climbs. The collision callbacks act only in the
 * Unpressed state, and the sprite name chooses between pressing and pinning a walking player at a
 * fixed offset from the switch.
 */
using UnityEngine;

public class DropSwitchScr : MonoBehaviour
{
    public Explore_Movement Explorer;
    public GameObject DropObject;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    tk2dSprite Spritter;
    BoxCollider BigColl;
    BoxCollider SmallColl;
    bool Offsitted;
    Vector3 Offsitter;
    public enum Staters { Unpressed, Pressed}
    public Staters CurrState;
    public AudioClip PressSound;
    public AudioClip DropSound;

    void OnCollisionEnter(Collision Detektor)
    {
        if (CurrState == Staters.Unpressed)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                // The unpressed sprite name must be showing as well as the Unpressed state.
                if (Spritter.CurrentSprite.name == "Main lava switch 1")
                {
                    Explore_Movement Explocate = Detektor.gameObject.GetComponent<Explore_Movement>();
                    // The bottom of the player's collider plus a ninth of its capsule height must
                    // be above the switch top, so only contact from above counts; a capsule height
                    // of 1.8 lets the feet sit up to 0.2 below the top. The player's collider
                    // object needs a CapsuleCollider.
                    if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9f > GetComponent<Collider>().bounds.max.y)
                    {
                        // The first contact point must also be at or above the switch top.
                        if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                        {
                            if (Explocate.Over_State == Explore_Movement.Player_States.Exploring)
                            {
                                // A press counts only while falling in the air or already
                                // grounded, so rising through the switch in a jump does not press
                                // it.
                                if ((Explocate.Exp_State == Explore_Movement.Exploring_States.Airborne && Explocate.Falling == true) || Explocate.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                {
                                    Spritter.SetSprite("Main lava switch 2");
                                    BigColl.enabled = false;
                                    SmallColl.enabled = true;
                                    DropperM();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    void OnCollisionStay(Collision Detektor)
    {
        if (CurrState == Staters.Unpressed)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                float PlayirtPos = Detektor.gameObject.transform.position.x;
                Explore_Movement Explocate = Detektor.gameObject.GetComponent<Explore_Movement>();
                if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9f > GetComponent<Collider>().bounds.max.y)
                {
                    if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                    {
                        if (Explocate.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            // Stay also requires the player's centre X to be within the switch's
                            // horizontal bounds.
                            if (PlayirtPos > GetComponent<Collider>().bounds.min.x)
                            {
                                if (PlayirtPos < GetComponent<Collider>().bounds.max.x)
                                {
                                    if (Spritter.CurrentSprite.name == "Main lava switch 1")
                                    {
                                        if ((Explocate.Exp_State == Explore_Movement.Exploring_States.Airborne && Explocate.Falling == true) || Explocate.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                        {
                                            Spritter.SetSprite("Main lava switch 2");
                                            BigColl.enabled = false;
                                            SmallColl.enabled = true;
                                            DropperM();
                                        }
                                    }

                                    else if (Spritter.CurrentSprite.name == "Main lava switch 2")
                                    {
                                        // Pressed sprite with the Unpressed state: a grounded
                                        // player playing Anims[0] or Anims[1] is held in place
                                        // relative to the switch.
                                        if (Explocate.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                        {
                                            if (Explocate.Animatrix.IsPlaying(Explocate.Anims[0].Text) || Explocate.Animatrix.IsPlaying(Explocate.Anims[1].Text))
                                            {
                                                // The offset is captured once per stretch of those
                                                // animations and cleared when another animation
                                                // plays or the player leaves, so each new stretch
                                                // takes a fresh offset.
                                                if (Offsitted == false)
                                                {
                                                    Offsitter = Detektor.gameObject.transform.position - transform.position;
                                                    Offsitted = true;
                                                }
                                                KeepPlayerAtM(Detektor.gameObject, Offsitter);
                                            }
                                            else
                                            {
                                                if (Offsitted == true)
                                                {
                                                    Offsitted = false;
                                                }
                                            }
                                        }
                                    }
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
            Offsitted = false;
        }
    }
    /// <summary>
    /// Holds the player at the captured offset from this switch, so the player moves with it if it
    /// moves.
    /// </summary>
    void KeepPlayerAtM(GameObject Playirt, Vector3 Offsit)
    {
        Playirt.transform.position = transform.position + Offsit;
    }
	// Use this for initialization
	void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        // Relies on component order: the first BoxCollider is the tall unpressed one and the
        // second the short pressed one, and fewer than two throws.
        BoxCollider[] Coll = GetComponents<BoxCollider>();
        BigColl = Coll[0];
        SmallColl = Coll[1];
    }
	
    /// <summary>
    /// Each enable resets the state to Unpressed without changing the sprite or the drop object.
    /// </summary>
    void OnEnable()
    {
        CurrState = Staters.Unpressed;
    }

	// Update is called once per frame
	void Update()
    {
        // Explorer is filled from the tracking helper until found; collider toggling waits until
        // then.
        if (Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }

        else
        {
            // While the player climbs, neither box collider is active.
            if (Explorer.Over_State == Explore_Movement.Player_States.Climbing)
            {
                CheckCollAbler(BigColl, false);
                CheckCollAbler(SmallColl, false);
            }

            else
            {
                switch(CurrState)
                {
                    case Staters.Unpressed:
                        CheckCollAbler(BigColl, true);
                        CheckCollAbler(SmallColl, false);
                        break;
                    case Staters.Pressed:
                        CheckCollAbler(BigColl, false);
                        CheckCollAbler(SmallColl, true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Writes enabled only when the value differs.
    /// </summary>
    void CheckCollAbler(BoxCollider Coll, bool ToMake)
    {
        if (Coll.enabled != ToMake)
        {
            Coll.enabled = ToMake;
        }
    }
    void DropperM()
    {
        Trackingtong.PlayOneShotOnSecondary(PressSound);
        Trackingtong.PlayOneShotOnSecondary(DropSound);
        // Unparenting first stops DropObject from following this switch's transform once it falls.
        DropObject.transform.parent = null;
        DropObject.GetComponent<SalserissimoDropObjtScr>().CurrState = SalserissimoDropObjtScr.DropperStates.Falling;
        DropObject.GetComponent<Collider>().enabled = true;
        ConstantMoverScr Movver = GetComponent<ConstantMoverScr>();
        // X velocity is MoveVect.x times Speed, Y is MoveVect.y unscaled and Z is 0; MoveVect (1,
        // 0.5) at Speed 3 gives (3, 0.5, 0).
        DropObject.GetComponent<Rigidbody>().velocity = new Vector3(Movver.MoveVect.x * Movver.Speed, Movver.MoveVect.y, 0f);
        DropObject.GetComponent<Rigidbody>().useGravity = true;
        // Setting Pressed stops both collision callbacks from pressing again until the next
        // enable.
        CurrState = Staters.Pressed;
    }
}
