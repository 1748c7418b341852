/*
 * Moves a boss sprite back and forth along x between MinX and MaxX while Active, and hurts and
 * knocks back the player it touches. Each frame Update calls Charger, which moves the boss in the
 * direction of whichever charge flag is set. It then calls ChargesChecker, which at each bound
 * reverses direction, counts a charge and jumps to a random height from Heighs. The addedcharge
 * latch counts each arrival at a bound only once, and Hitted limits contact damage to one hit per
 * pass. When the count passes NumberOfCharges, the object named "Flying Moth Queen" is placed near
 * the manager's WaitPos, the manager goes to Flying, and this object stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChargingMothQueenScript : MonoBehaviour {

    public MoothQueenFightManager BossManager;
    public bool Active;
    public int Damage;

    public float MinX;
    public float MaxX;
    public float[] Heighs;

    public int NumberOfCharges;

    public float Speed;
    public bool LeftCharge;
    public bool RightCharge;

    private int currentcharge;
    private bool addedcharge;

    private tk2dSpriteAnimator Animars;

    private bool Hitted;

    public GameObject Trailer;

    /// <summary>
    /// Ends the Tossed state set in OnTriggerEnter by returning the player to Exploring 0.3 seconds
    /// after the knockback.
    /// </summary>
    private IEnumerator PlayerRestore(GameObject Player)
    {
        yield return new WaitForSeconds(0.3f);
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
    }



    /// <summary>
    /// Hitted stays true until the boss reaches MinX or MaxX, so the player takes Damage at most
    /// once per pass however long they stay in the trigger. An open dialog on the player is
    /// switched off before the player is tossed.
    /// </summary>
    void OnTriggerEnter(Collider Triggertote)
    {


        if (Triggertote.gameObject.tag == "Player" && !Hitted)
        {
            Hitted = true;
            Triggertote.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = Triggertote.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth - Damage;

            if (Triggertote.gameObject.GetComponent<DialogScript>().enabled == true)
            {
                Triggertote.gameObject.GetComponent<DialogIconScript>().enabled = false;
                Triggertote.gameObject.GetComponent<DialogBoxScript>().enabled = false;
                Triggertote.gameObject.GetComponent<DialogScript>().enabled = false;
            }

            Triggertote.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
            // The impulse is four times the x/y offset from the boss to the player, with z zeroed
            // to stay in the 2D plane. For example, a player 2 units left of the boss and 1 unit
            // above it gets (-8, 4, 0).
            Triggertote.gameObject.GetComponent<Rigidbody>().AddForce(((new Vector3(Triggertote.gameObject.transform.position.x - transform.position.x, Triggertote.gameObject.transform.position.y - transform.position.y, 0))) * 4f, ForceMode.Impulse);

            StartCoroutine(PlayerRestore(Triggertote.gameObject));
        }
    }


    // Use this for initialization
    void Start ()
    {
        currentcharge = 0;
        Animars = GetComponent<tk2dSpriteAnimator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (Active)
        {
            // The charge sound loops only while Active: it is restarted whenever it finishes and
            // stopped once Active goes false.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }

            // The trail is hidden when a charge attack ends and shown again when the next starts.
            if (!Trailer.activeSelf)
            {
                Trailer.SetActive(true);
            }

            Charger();
            ChargesChecker();
        }

        else if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
	}

    void Charger()
    {

        if (LeftCharge)
        {
            transform.Translate(Vector3.left * Speed * Time.deltaTime);
            Animars.Play("Moth Queen L Charge");
        }

        if (RightCharge)
        {
            transform.Translate(Vector3.right * Speed * Time.deltaTime);
            Animars.Play("Moth Queen R Charge");
        }

    }


    /// <summary>
    /// Only x decides what happens here. Being strictly inside (MinX, MaxX) clears addedcharge, so
    /// the next arrival at a bound counts as a new charge, while frames spent on or past a bound
    /// count once.
    /// </summary>
    void ChargesChecker()
    {
        if (transform.position.x > MinX && transform.position.x < MaxX)
        {
            addedcharge = false;
        }

        if (transform.position.x >= MaxX)
        {
            Hitted = false;
            // With NumberOfCharges = 3, the first three arrivals at a bound reverse the boss and
            // raise the count to 3. The fourth raises it to 4, and the block below then ends the
            // attack in that same frame.
            if (currentcharge <= NumberOfCharges)
            {
                RightCharge = false;
                LeftCharge = true;

                if (!addedcharge)
                {
                    currentcharge = currentcharge + 1;
                    addedcharge = true;
                    // A new height is drawn only when a charge is counted. Heighs must not be
                    // empty, since Random.Range(0, 0) returns 0 and the index would be out of
                    // range.
                    transform.position = new Vector3(transform.position.x, Heighs[Random.Range(0, Heighs.Length)], transform.position.z);
                }
            }

            if (currentcharge > NumberOfCharges)
            {
                // The flying boss goes 6 units left of WaitPos if it is right of this object, or 6
                // units right if it is left of it, in both cases 1.1 units below WaitPos and at
                // its own z. If the x values are equal it is not moved.
                if (GameObject.Find("Flying Moth Queen").transform.position.x > transform.position.x)
                {
                    GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x - 6f, BossManager.WaitPos.y - 1.1f, GameObject.Find("Flying Moth Queen").transform.position.z);
                }

                if (GameObject.Find("Flying Moth Queen").transform.position.x < transform.position.x)
                {
                    GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x + 6f, BossManager.WaitPos.y - 1.1f, GameObject.Find("Flying Moth Queen").transform.position.z);
                }
                // Clears the count, the latch and both direction flags so that the next activation
                // starts a fresh series from zero.
                BossManager.CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
                RightCharge = false;
                LeftCharge = false;
                currentcharge = 0;
                addedcharge = false;
                Active = false;
                Trailer.SetActive(false);
            }
        }


        // Mirrors the MaxX branch for the left bound and sends the boss rightwards.
        if (transform.position.x <= MinX)
        {
            Hitted = false;
            if (currentcharge <= NumberOfCharges)
            {
                RightCharge = true;
                LeftCharge = false;

                if (!addedcharge)
                {
                    currentcharge = currentcharge + 1;
                    addedcharge = true;
                    transform.position = new Vector3(transform.position.x, Heighs[Random.Range(0, Heighs.Length)], transform.position.z);
                }
            }

            if (currentcharge > NumberOfCharges)
            {
                if (GameObject.Find("Flying Moth Queen").transform.position.x > transform.position.x)
                {
                    GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x - 6f, BossManager.WaitPos.y - 1.1f, GameObject.Find("Flying Moth Queen").transform.position.z);
                }

                if (GameObject.Find("Flying Moth Queen").transform.position.x < transform.position.x)
                {
                    GameObject.Find("Flying Moth Queen").transform.position = new Vector3(BossManager.WaitPos.x + 6f, BossManager.WaitPos.y - 1.1f, GameObject.Find("Flying Moth Queen").transform.position.z);
                }

                BossManager.CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;

                RightCharge = false;
                LeftCharge = false;
                currentcharge = 0;
                addedcharge = false;
                Active = false;
                Trailer.SetActive(false);
            }
        }
    }


}
