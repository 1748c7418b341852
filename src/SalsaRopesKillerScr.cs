/*
 * Once a rope passes DropPos in x, its collider and climbing script are switched off and
 * GroundJumpingPressMethod3 is called on the script's Explorer; once it passes KillPos, the rope
 * returns to the object pool.
 */
using UnityEngine;

public class SalsaRopesKillerScr : MonoBehaviour
{
    public float DropPos;
    public float KillPos;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x> DropPos)
        {
            VineToClimbScript Climbu = GetComponent<VineToClimbScript>();
            // The enabled flag acts as a one-shot guard, so the drop runs on only one frame.
            if (Climbu.enabled)
            {
                GetComponent<Collider>().enabled = false;
                Climbu.enabled = false;
                Climbu.Explorer.GroundJumpingPressMethod3();
            }
        }

        if (transform.position.x > KillPos)
        {
            ObjectPool.Recycle<SalsaRopesKillerScr>(this);
        }
    }
}
