/*
 * Damages the player on touch, and can move back and forth between bounds. Awake gives moving
 * hazards a looped 3D sound whose rolloff and distance settings are copied from the AudioSource of
 * the object tagged "Item Database", so that object must exist in the scene. Start turns the
 * collider into a trigger, so OnTriggerEnter is the main contact path. It damages an exploring
 * player, and it first ends an open dialog if the player is interacting. Update moves the hazard
 * by setting its Rigidbody velocity and reverses direction at MinX/MaxX or MinY/MaxY.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingSceneHazardsScript : MonoBehaviour
{
    public enum HazardTypes
    {
        Static, SidewayMover, VerticalMover
    }

    public HazardTypes TypeOfSpike;

    /// <summary>
    /// The collider is turned off after the first player contact, even when the player's state
    /// blocked the damage.
    /// </summary>
    public bool SingleUse;

    /// <summary>
    /// Old mode pushes with the average of the two values, via Lerp at 0.5. Example: 4 and 8 push
    /// with 6.
    /// </summary>
    public float PushForceX, PushForceY;

    public enum PushModes
    {
        /// <summary>
        /// Old damages and tosses the player through PlayerDamageAndToss; New only subtracts health
        /// and plays the damage sound, with no push.
        /// </summary>
        Old, New
    }

    public int Damage;

    // Limits and speeds

    // Moving ones
    public float Speed;
    public float MinX, MaxX;
    public float MinY, MaxY;
    public enum MovingStates
    {
        Left,Right,Up,Down
    }
    /// <summary>
    /// Starts with the inspector value. Sideway movers only act on Left and Right and vertical ones
    /// only on Up and Down, so any other value leaves the velocity unchanged until a bound is
    /// reached.
    /// </summary>
    public MovingStates Moving;

    // States

    public PushModes PushMode;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Awake()
    {

        if (TypeOfSpike != HazardTypes.Static)
        {
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<SfxVolumeSetter>();
            AudioSource ItemDB = GameObject.FindWithTag("Item Database").GetComponent<AudioSource>();

            GetComponent<AudioSource>().rolloffMode = ItemDB.rolloffMode;
            GetComponent<AudioSource>().minDistance = ItemDB.minDistance;
            GetComponent<AudioSource>().maxDistance = ItemDB.maxDistance;
            // A spatial blend of 1 makes the chain sound fully 3D, so it fades with distance from
            // the hazard.
            GetComponent<AudioSource>().spatialBlend = 1;
            GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/Otros/Levels/Doors/Cadena (Reja)");
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }

    private void OnTriggerEnter(Collider Pusher)
    {
        if (Pusher.gameObject.tag == "Player")
        {
            GameObject Player = Pusher.gameObject;
            Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();

            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                ActM(Player, Explorer);
            }
            else if (Explorer.Over_State == Explore_Movement.Player_States.Interacting)
            {
                // An interacting player is hurt only when a dialog is open; the dialog is closed
                // first and the damage is applied after.
                if (Player.GetComponent<DialogScript>().enabled == true)
                {
                    Player.GetComponent<DialogScript>().EndItM();
                    ActM(Player, Explorer);
                }
            }

            if (SingleUse == true)
            {
                GetComponent<Collider>().enabled = false;
            }
        }
    }

    void ActM(GameObject Player, Explore_Movement Explorer)
    {
        switch (PushMode)
        {
            case PushModes.Old:
                // Each toss axis is +1 when the player is right of or above the hazard, and -1
                // otherwise, including when level. Example: player at x 5 and hazard at x 3 give
                // +1 in X.
                Trackingtong.PlayerDamageAndToss(Player, Damage, new Vector3(Player.gameObject.transform.position.x > gameObject.transform.position.x ? 1 : -1,
               Player.gameObject.transform.position.y > gameObject.transform.position.y ? 1 : -1, 0), Mathf.Lerp(PushForceX, PushForceY, 0.5f));
                break;
            case PushModes.New:
                Explorer.Lifer.CurrentHealth -= Damage;
                Trackingtong.SoundPlayerDamageM();
                break;
        }
    }

    private void OnCollisionEnter(Collision Pusher)
    {
        if (Pusher.gameObject.tag == "Player")
        {
            GameObject Player = Pusher.gameObject;
            Explore_Movement Explorer = Player.GetComponent<Explore_Movement>();

            // This path has no dialog case, so only an exploring player is hurt here.
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                switch (PushMode)
                {
                    case PushModes.Old:
                        Trackingtong.PlayerDamageAndToss(Player, Damage, new Vector3(Player.gameObject.transform.position.x > gameObject.transform.position.x ? 1 : -1,
                       Player.gameObject.transform.position.y > gameObject.transform.position.y ? 1 : -1, 0), Mathf.Lerp(PushForceX, PushForceY, 0.5f));
                        break;
                    case PushModes.New:
                        Explorer.Lifer.CurrentHealth -= Damage;
                        Trackingtong.SoundPlayerDamageM();
                        break;
                }
            }

            if (SingleUse == true)
            {
                GetComponent<Collider>().enabled = false;
            }
        }
    }

    void ApplyForceM(GameObject Comparer)
    {
        Comparer.GetComponent<Rigidbody>().AddForce(Vector3.up * (PushForceY * (Comparer.gameObject.transform.position.y > gameObject.transform.position.y ? 1 : -1)), ForceMode.Impulse);
        Comparer.GetComponent<Rigidbody>().AddForce(Vector3.right * (PushForceX * (Comparer.gameObject.transform.position.x > gameObject.transform.position.x ? 1 : -1)), ForceMode.Impulse);
    }

    public IEnumerator PlayerRestore(GameObject Player)
    {
        yield return new WaitForSeconds(0.3f);
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
    }


    private void Start()
    {
        // Turns the collider into a trigger after setup, so later contacts arrive through
        // OnTriggerEnter.
        GetComponent<Collider>().isTrigger = true;
    }

    private void Update()
    {
        switch(TypeOfSpike)
        {
            case HazardTypes.Static:
                // A static hazard with a Rigidbody has its velocity zeroed every frame, which
                // keeps it in place.
                if(gameObject.GetComponent<Rigidbody>())
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }

                break;
            case HazardTypes.SidewayMover:
                // The bounds are checked before moving, so direction flips on the frame the
                // position crosses them. Example: MinX 0 and MaxX 5 make it head left once x ≥ 5
                // and right again once x ≤ 0.
                if(transform.position.x >= MaxX)
                {
                    Moving = MovingStates.Left;
                }

                if(transform.position.x <= MinX)
                {
                    Moving = MovingStates.Right;
                }

                switch(Moving)
                {
                    case MovingStates.Left:
                        // Only the X velocity is replaced; Y and Z keep their current values, so
                        // gravity and other forces still act on them.
                        GetComponent<Rigidbody>().velocity = new Vector3(-Speed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
                        break;
                    case MovingStates.Right:
                        GetComponent<Rigidbody>().velocity = new Vector3(Speed, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
                        break;
                }
                break;
            case HazardTypes.VerticalMover:
                if(transform.position.y >= MaxY)
                {
                    Moving = MovingStates.Down;
                }

                if(transform.position.y <= MinY)
                {
                    Moving = MovingStates.Up;
                }

                switch(Moving)
                {
                    case MovingStates.Up:
                        // Only the Y velocity is replaced, mirroring the sideways case.
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, Speed, GetComponent<Rigidbody>().velocity.z);
                        break;
                    case MovingStates.Down:
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -Speed, GetComponent<Rigidbody>().velocity.z);
                        break;
                }

                break;
        }
    }
}
