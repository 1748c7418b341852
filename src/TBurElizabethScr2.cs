/*
 * Drives a hopping creature that always bounces on objects tagged "Floor", with BounceSound and an
 * upward impulse on each physics step of contact. Once the helper has found the player, Update
 * sets horizontal velocity from CurrState. Start shrinks the box collider to 80% of its height and
 * scales UpForce by 0.75 once.
 */
using UnityEngine;

public class TBurElizabethScr2 : MonoBehaviour
{
    private GameObject PlayerS;
    public float Speed, Dister, UpForce;
    public AudioClip BounceSound, PickUpSound;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters
    {
        Idling, Moving
    }
    public Staters CurrState;
    private RaycastHit Hits;
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Floor")
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, BounceSound);
            GetComponent<Rigidbody>().AddForce(Vector3.up * UpForce, ForceMode.Impulse);
        }

    }
    private void Start()
    {
        GetComponent<BoxCollider>().size = new Vector3(GetComponent<BoxCollider>().size.x,
            GetComponent<BoxCollider>().size.y * 0.8f, GetComponent<BoxCollider>().size.z);
        UpForce *= 0.75f;
    }

    private void Update()
    {
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            switch (CurrState)
            {
                case Staters.Idling:
                    MakeXSpeed(0);
                    break;
                case Staters.Moving:
                    MakeXSpeed(Speed);
                    // This check runs only while the creature is Moving. An idle one stays active
                    // even if it is past the player.
                    DeactivateM();
                    break;
            }
        }
    }

    private void DeactivateM()
    {
        if (transform.position.x >= PlayerS.transform.position.x)
        {
            // The sound goes through the helper's secondary output, not this object's own source,
            // so it can still play after the object is deactivated on the next line.
            Trackingtong.PlayOneShotOnSecondary(PickUpSound);
            gameObject.SetActive(false);
        }
    }

    private void MakeXSpeed(float Valuer)
    {
        // Only the x velocity is replaced, so the vertical bounce is kept, and z is zeroed to stay
        // in the 2D plane.
        GetComponent<Rigidbody>().velocity = new Vector3(Valuer, GetComponent<Rigidbody>().velocity.y, 0);
    }

    private void BounceM()
    {
        // Casts down from the collider's lowest point for Dister units and adds the upward impulse
        // only if something is hit.
        if (Physics.Raycast(new Vector3(transform.position.x,
            GetComponent<Collider>().bounds.min.y, transform.position.z),
            Vector3.down, out Hits, Dister))
        { GetComponent<Rigidbody>().AddForce(Vector3.up * UpForce, ForceMode.Impulse); }
    }
}
