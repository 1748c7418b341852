/*
 * Drives a hopping creature. While it touches an object tagged "Floor", each physics step plays
 * BounceSound through the helper and pushes it upward with an impulse. If Bouncy is false, it
 * freezes all motion instead. Update waits until the helper fills PlayerS. After that it sets
 * horizontal velocity from CurrState: zero for Idling and Speed for Moving. Start runs once to
 * trim the box collider to 80% of its height and to scale UpForce by 0.75, so an UpForce of 10
 * becomes 7.5.
 */
using UnityEngine;

public class TBurElizabethScr : MonoBehaviour
{
    public bool Bouncy = true;
    private GameObject PlayerS;
    public float Speed, Dister, UpForce;
    public AudioClip BounceSound;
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
            if (Bouncy)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, BounceSound);
                GetComponent<Rigidbody>().AddForce(Vector3.up * UpForce, ForceMode.Impulse);
            }
            else
            {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            }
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
                    break;
            }
        }
    }

    private void DeactivateM()
    {
        // Needs PlayerS to be set already. The object turns off once its x reaches or passes the
        // player's x.
        if (transform.position.x >= PlayerS.transform.position.x)
        {
            gameObject.SetActive(false);
        }
    }

    private void MakeXSpeed(float Valuer)
    {
        // Vertical velocity is kept so that bouncing and gravity still act, and z is forced to 0
        // to keep the creature in the play plane.
        GetComponent<Rigidbody>().velocity = new Vector3(Valuer, GetComponent<Rigidbody>().velocity.y, 0);
    }

    private void BounceM()
    {
        // The ray starts at the bottom of the collider and reaches Dister units down, so the
        // impulse fires only when ground lies within that gap.
        if (Physics.Raycast(new Vector3(transform.position.x,
            GetComponent<Collider>().bounds.min.y, transform.position.z),
            Vector3.down, out Hits, Dister))
        { GetComponent<Rigidbody>().AddForce(Vector3.up * UpForce, ForceMode.Impulse); }
    }
}
