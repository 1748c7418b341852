/*
 * Hurts the player repeatedly while they stand inside this trigger. Entering caches the player's
 * health component and sets PlayerHere, and leaving clears the flag. Update subtracts Damage
 * whenever the time passes the next allowed hit, then schedules the following hit Timer seconds
 * later.
 */
using UnityEngine;

public class SpikeTimedHazard : MonoBehaviour {
    PlayerHeatlhScript Lifert;

    public bool PlayerHere;
    public int Damage;
    public float Timer;
    float TimeHolder;

    void OnTriggerEnter(Collider Tracker)
    {
        if (Tracker.gameObject.tag == "Player")
        {
            if (Lifert == null)
            {
                // Cached on the first entry only, so the Player-tagged object must carry
                // PlayerHeatlhScript.
                Lifert = Tracker.gameObject.GetComponent<PlayerHeatlhScript>();
            }
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Tracker)
    {
        if (Tracker.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerHere)
        {
            // TimeHolder starts at 0, so the first hit lands on the first frame inside the
            // trigger. A player who re-enters after the interval has run out is hit at once: with
            // Timer 0.5 and entry at 10.0, hits land at 10.0, 10.5 and so on.
            if (Time.time > TimeHolder)
            {
                // During a fight, the player's battle state is also switched to Damaged along with
                // the health loss.
                if (Lifert.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
                {
                    Lifert.GetComponent<Explore_Movement>().CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }
                Lifert.CurrentHealth -= Damage;
                TimeHolder = Time.time + Timer;
            }
        }
	}
}
