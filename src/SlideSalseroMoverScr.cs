/*
 * Teleports Salsero to Pooser once, HoldTime seconds after the player is first found inside this
 * trigger. The timer keeps running even if the player leaves before it expires.
 */
using UnityEngine;

public class SlideSalseroMoverScr : MonoBehaviour
{
    public GameObject Salsero;
    public Vector2 Pooser;

    public enum Staters
    {
        Idle,
        Holding,
        Done
    }
    public float HoldTime;
    public Staters CurrState;
    float TimerHolder;

    private void OnTriggerStay(Collider Detektor)
    {
        // Only the Idle state reacts, so staying in the trigger does not restart the timer and the
        // move happens once.
        if (CurrState == Staters.Idle && Detektor.gameObject.tag == "Player")
        {
            TimerHolder = Time.time + HoldTime;
            CurrState = Staters.Holding;
        }
    }

    private void Start()
    {
        CurrState = Staters.Idle;
    }

    private void Update()
    {
        if (CurrState == Staters.Holding)
        {
            if (Time.time > TimerHolder)
            {
                // Keeps Salsero's z so its depth does not change.
                Salsero.transform.position = new Vector3(Pooser.x, Pooser.y, Salsero.transform.position.z);
                CurrState = Staters.Done;
            }
        }
    }
}
