/*
 * Pins the object's world Y to Posy every frame while Fixeed is true, keeping X and Z.
 */
using UnityEngine;

public class FixInY : MonoBehaviour
{
    public bool Fixeed;
    public float Posy;

    void Update()
    {
        if(Fixeed)
        {
            transform.position = new Vector3(transform.position.x, Posy, transform.position.z);
        }
    }
}
