/*
 * Hurts and launches the player on contact with the lava trigger, choosing the reaction from the
 * player's Explore_Movement state. OnTriggerEnter and OnTriggerStay use the same table of states.
 * While lava boarding, the player takes board damage and gets a straight upward impulse. In
 * Exploring, Interacting or Paused, they lose Damage health, may be burned and are tossed through
 * PushThePlayerUpM. When already Tossed, they are only pushed again. Burn status and the splash
 * effect go through the shared PlayerTrackingFunctions helper.
 */
using UnityEngine;

public class LavaboardingPitfallScr : MonoBehaviour {

    
    /// <summary>
    /// Start overwrites Damage, DamageForce and BurnChance with fixed values, so inspector edits to
    /// them have no effect; DamageTime keeps its inspector value.
    /// </summary>
    public int Damage;
    public float DamageTime;
    public float DamageForce;
    float ChuteRedux;
    public int BurnChance;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
    void OnTriggerEnter (Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            GameObject PlayerS = Detektor.gameObject;
            Explore_Movement Exper = PlayerS.GetComponent<Explore_Movement> ();
            Vector3 Pooser;
            switch (Exper.Over_State) {
                case Explore_Movement.Player_States.LavaBoarding:
                    PlayerS.GetComponent<HudAlphaManager> ().CallHudM ();
                    PlayerS.GetComponent<Explore_Movement> ().LavaBoardingDamageM (Damage, DamageTime);
                    // prest is always zero, so the player's velocity and MovementVector both
                    // become zero before the impulse, and every bounce reaches the same height
                    // whatever speed the player arrived with.
                    Vector3 prest = Vector3.zero;
                    PlayerS.GetComponent<Rigidbody> ().velocity = new Vector3 (prest.x, 0, prest.z);
                    Exper.MovementVector = new Vector3 (prest.x, 0, prest.z);

                    PlayerS.GetComponent<Rigidbody> ().AddForce (Vector3.up * DamageForce, ForceMode.Impulse);
                    break;

                case Explore_Movement.Player_States.Exploring:
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    GivePlayerBurn ();
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
                case Explore_Movement.Player_States.Interacting:
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    GivePlayerBurn ();
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
                case Explore_Movement.Player_States.Paused:
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    GivePlayerBurn ();
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
                // A tossed player is only pushed again and takes no further damage, so one toss
                // costs health once.
                case Explore_Movement.Player_States.Tossed:
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
            }
            // The splash spawns on every player entry, whatever the state. It sits at the player's
            // x, at the top of the pit collider's bounds, and 0.01 along z from the pit's own
            // position.
            Pooser = PlayerS.transform.position;

            Pooser.y = GetComponent<Collider>().bounds.max.y;
            Pooser.z = transform.position.z + 0.01f;
            SpawnSplashPartsM (Pooser);
        }
    }

    void OnTriggerStay (Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            GameObject PlayerS = Detektor.gameObject;
            Explore_Movement Exper = PlayerS.GetComponent<Explore_Movement> ();
            switch (Exper.Over_State) {
                case Explore_Movement.Player_States.Fighting:
                    break;
                case Explore_Movement.Player_States.Dying:
                    break;
                case Explore_Movement.Player_States.Dead:
                    break;
                case Explore_Movement.Player_States.LavaBoarding:
                    // Values 17 and 18 get the current time and that time plus DamageTime.
                    // Switching to LavaBoardingDamage right after means the next stay frame
                    // matches no case, so this damage is dealt once per contact rather than every
                    // physics step.
                    Exper.Values [17].ParamValue = Time.time;
                    Exper.Values [18].ParamValue = Exper.Values [17].ParamValue + DamageTime;
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    Exper.Over_State = Explore_Movement.Player_States.LavaBoardingDamage;
                    PlayerS.GetComponent<Explore_Movement> ().LavaBoardingDamageM (Damage, DamageTime);
                    PlayerS.GetComponent<Rigidbody> ().velocity = Vector3.zero;
                    Exper.MovementVector = Vector3.zero;

                    PlayerS.GetComponent<Rigidbody> ().AddForce (Vector3.up * DamageForce, ForceMode.Impulse);

                    break;

                case Explore_Movement.Player_States.Exploring:
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    GivePlayerBurn ();
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
                case Explore_Movement.Player_States.Interacting:
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    GivePlayerBurn ();
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
                case Explore_Movement.Player_States.Paused:
                    PlayerS.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
                    GivePlayerBurn ();
                    PushThePlayerUpM (Exper, PlayerS);
                    break;

                case Explore_Movement.Player_States.Tossed:
                    PushThePlayerUpM (Exper, PlayerS);
                    break;
            }
        }
    }

    void PushThePlayerUpM (Explore_Movement Exper, GameObject PlayerS) {
        // The 0.1 nudge along the player's up axis lifts them before the impulse, and setting
        // Tossed makes later trigger frames only push, not damage.
        PlayerS.transform.position += PlayerS.transform.up * 0.1f;
        Exper.Over_State = Explore_Movement.Player_States.Tossed;
        PlayerS.GetComponent<Rigidbody> ().velocity = Vector3.zero;
        Exper.MovementVector = Vector3.zero;
        PlayerS.GetComponent<Rigidbody> ().AddForce (Vector3.up * DamageForce, ForceMode.Impulse);
    }

    void GivePlayerBurn () {
        // Draws a float from 0 to 10000 and compares it with BurnChance times 100, so BurnChance
        // reads as a percent: with 15 the threshold is 1500 and about 15 in 100 contacts burn.
        if (Random.Range (0f, 10000f) <= BurnChance * 100f) {
            Trackingtong.GivePlayerStatus (PlayerHeatlhScript.Statuses.Burnt);
        }
    }

    void Start () {
        BurnChance = 15;
        Damage = 6;
        DamageForce = 1.2f;
        ChuteRedux = 0.4f;

    }

    public void SpawnSplashPartsM (Vector3 Pooser) {
        Trackingtong.SpawnSalsaSplashFab (Pooser);
    }

}
