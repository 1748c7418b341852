/*
 * Drives a sliding hazard. After Start it stays frozen for Values[0] seconds, then in FixedUpdate
 * slides against its own right axis at speed Values[2]. When the player touches it, it snaps the
 * player to its lower-left edge, damages them, clears their motion, and throws them with an
 * impulse of TossVect times Values[3]. SetTheBrakesM then slows the slide by Values[6], and that
 * slowdown decays at Values[8] per second. Tilt is kept between 0 and 29 degrees.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlideSalserissimoScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement Explorer;
    public Vector3 TossVect;
    public enum Staters
    {
        Frozen,
        Sliding
    }
    public Staters CurrState;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Caches the player on the first hit only; later hits reuse the stored references.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            CapsuleCollider Coller = GetComponent<CapsuleCollider>();
            // Places the player at the collider's minimum x and 0.2 above its minimum y, keeping
            // the player's depth.
            PlayerS.transform.position = new Vector3(Coller.bounds.min.x, Coller.bounds.min.y + 0.2f,
                PlayerS.transform.position.z);
            PlayerS.GetComponent<Explore_Movement>().LavaBoardingDamageM(Mathf.RoundToInt(Values[5].ParamValue), Values[4].ParamValue);
            // Velocity and MovementVector are cleared first, so the impulse sets the throw on its
            // own instead of adding to existing motion.
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Explorer.MovementVector = Vector3.zero;
            PlayerS.GetComponent<Rigidbody>().AddForce(TossVect * Values[3].ParamValue, ForceMode.Impulse);
            SetTheBrakesM();
        }
    }

    private void Start()
    {
        // Start time plus the freeze delay; FrozenM switches to Sliding once this time is reached.
        Values[1].ParamValue = Time.time + Values[0].ParamValue;
    }

    private void FixedUpdate()
    {
        UberM();
    }

    private void UberM()
    {
        switch(CurrState)
        {
            case Staters.Frozen:
                FrozenM();
                break;
            case Staters.Sliding:
                SlidingM();
                break;
        }
    }

    private void FrozenM()
    {
        if (Time.time >= Values[1].ParamValue)
        {
            CurrState = Staters.Sliding;
        }
    }

    public void SetTheBrakesM()
    {
        // For example, with Values[2]=6, Values[6]=4 and Values[8]=2, the slide drops to speed 2
        // right after a hit and returns to 6 after two seconds.
        Values[7].ParamValue = Values[6].ParamValue;
    }

    private void SlidingM()
    {
        // The last decrement can push the value slightly below zero; the next step clamps it back
        // to 0.
        if (Values[7].ParamValue > 0)
            Values[7].ParamValue -= Values[8].ParamValue * Time.deltaTime;
        else
            Values[7].ParamValue = 0;
        // Only x is driven, so vertical velocity from gravity is kept and z is held at 0.
        GetComponent<Rigidbody>().velocity = 
            new Vector3(-transform.right.x * (Values[2].ParamValue - Values[7].ParamValue), 
            GetComponent<Rigidbody>().velocity.y, 0);

        // An angle of 180 or more means the hazard is tilted the other way, and it is laid flat;
        // otherwise the tilt is capped at 29.
        if (transform.rotation.eulerAngles.z >= 180)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
            if (transform.rotation.eulerAngles.z < 180)
        {
            if (transform.rotation.eulerAngles.z > 29)
            {
                transform.rotation = Quaternion.Euler(0, 0, 29);
            }
        }
    }
}
