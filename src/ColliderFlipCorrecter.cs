/*
 * Keeps the capsule and box collider centers mirrored to the sprite's horizontal flip. An
 * unflipped sprite gets the stored offset, and a flipped one gets the same offset with x negated.
 * Both colliders are optional references checked every frame, while the sprite is read from this
 * same object.
 */
using UnityEngine;

public class ColliderFlipCorrecter : MonoBehaviour {

    public float NormalOffsetX;
    public float NormalOffsetY;
    public float NormalOffsetZ;

    private float UseValue;
    private tk2dSprite Spritter;
    public CapsuleCollider CapsColl;
    public BoxCollider BoxColl;

	// Use this for initialization
	void Start () 
    {
        // Cached once here; Update reads its flip flag every frame.
        Spritter = GetComponent<tk2dSprite>();
	}

    // Update is called once per frame
    void Update ()
    {
        if (CapsColl != null)
        {
            if (Spritter.FlipX == false)
            {
                // The center is written only when it differs from the target; with offset (0.5, 1,
                // 0), a flipped sprite gets (-0.5, 1, 0).
                if (CapsColl.center != new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ))
                {
                    CapsColl.center = new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ);
                }

            }
            if (Spritter.FlipX == true)
            {
                if (CapsColl.center != new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ))
                {
                    CapsColl.center = new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ);
                }
            }
        }

        if (BoxColl != null)
        {
            if (Spritter.FlipX == false)
            {
                if (BoxColl.center != new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ))
                {
                    BoxColl.center = new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ);
                }

            }
            if (Spritter.FlipX == true)
            {
                if (BoxColl.center != new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ))
                {
                    BoxColl.center = new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ);
                }
            }
        }
   }
}
