/*
 * Returns a switch to the object pool once its x passes a fixed limit, which is 73, or 33.56061
 * when Cauldroner is set.
 */
using UnityEngine;

public class SalsaSwitchesKillerScr : MonoBehaviour
{
    public bool Cauldroner;

    // Update is called once per frame
    void Update()
    {
        if (!Cauldroner)
        {
            
           if(transform.position.x > 73f)
           {
                ObjectPool.Recycle<SalsaSwitchesKillerScr>(this);
            }
        }
        if (Cauldroner)
        {
            if (transform.position.x > 33.56061f)
            {
                ObjectPool.Recycle<SalsaSwitchesKillerScr>(this);
            }
        }

        
    }
}
