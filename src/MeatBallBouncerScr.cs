/*
 * Bounce collider under a meat ball: when it hits a floor, platform or back-plane tag while the
 * ball uses RigidbodyAndBounce, it mirrors the ball's velocity about the contact normal. Update
 * keeps it centred on its parent.
 */
using UnityEngine;

public class MeatBallBouncerScr : MonoBehaviour
{
    [SerializeField]
    PicaMeatBallScr BallSct;

    void OnCollisionEnter(Collision Detektor)
    {
        if(Detektor.collider.tag == "Floor" ||
            Detektor.collider.tag == "Platform" ||
            Detektor.collider.tag == "BackPlane" ||
            Detektor.collider.tag == "BackPlatform")
        {
            switch(BallSct.MoveType)
            {
                case PicaMeatBallScr.MoveTyper.RigidbodyAndBounce:
                    {
                        Rigidbody temprigid = BallSct.GetComponent<Rigidbody>();
                        // Example: a velocity of (3, -4, 0) off a floor with normal (0, 1, 0)
                        // becomes (3, 4, 0).
                        temprigid.velocity = Vector3.Reflect(temprigid.velocity, Detektor.contacts[0].normal);
                        break;
                    }
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.localPosition = Vector3.zero;
	}
}
