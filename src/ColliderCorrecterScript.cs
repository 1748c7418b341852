/*
 * Each frame, places this object's capsule and box collider centers at one of two preset offsets
 * each. It uses the Right pair when the player object is further right on x than this object, and
 * the Left pair when it is further left.
 */
using UnityEngine;

public class ColliderCorrecterScript : MonoBehaviour {

    public Vector3 Collider1Left;
    public Vector3 Collider2Left;
    public Vector3 Collider1Right;
    public Vector3 Collider2Right;

    public GameObject PlayerGamer;

	// Use this for initialization
	void Start ()
    {
        PlayerGamer = GameObject.Find("Main Character(Clone)");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PlayerGamer == null)
        {
            PlayerGamer = GameObject.Find("Main Character(Clone)");
            if (PlayerGamer == null)
            {
                return;
            }
        }

        if (PlayerGamer.transform.position.x > transform.position.x)
        {
            GetComponent<CapsuleCollider>().center = new Vector3(Collider1Right.x , Collider1Right.y, Collider1Right.z);
            GetComponent<BoxCollider>().center = new Vector3(Collider2Right.x , Collider2Right.y, Collider2Right.z);
        }

        // With equal x positions neither branch runs, and both centers keep their previous values.
        if (PlayerGamer.transform.position.x < transform.position.x)
        {
            GetComponent<CapsuleCollider>().center = new Vector3(Collider1Left.x , Collider1Left.y, Collider1Left.z);
            GetComponent<BoxCollider>().center = new Vector3(Collider2Left.x, Collider2Left.y, Collider2Left.z);
        }
    }
}
