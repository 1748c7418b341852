/*
 * A one-shot tutorial trigger. The player's first touch disables the collider and points the
 * tutorial arrow at the bomb with the given offset and multiplier. Once the bomb's
 * DescendBombDropScr reports Dropping, the arrow is stopped and this component disables itself.
 */
using UnityEngine;

public class BombTreeArrowTriggerScr : MonoBehaviour
{
    bool Touched;

    public GameObject BombObjt;
    DescendBombDropScr BombScr;
    public float ArrowMult;

    public Vector2 BombOffset;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            Touched = true;

            // Turning the collider off means the arrow is pointed only once.
            GetComponent<Collider>().enabled = false;

            Trackingtong.TutArrowPointAtM(BombObjt, BombOffset, ArrowMult);
        }
    }

    void Start()
    {
        // Detached from its parent, it keeps its world position and no longer follows the parent.
        transform.parent = null;
        Touched = false;
        BombScr = BombObjt.GetComponent<DescendBombDropScr>();
    }

    void Update()
    {
        if (Touched)
        {
            if (BombScr.CurrState == DescendBombDropScr.Staters.Dropping)
            {
                Trackingtong.TutArrowStopperAtM();

                enabled = false;
            }  
        }
    }

}
