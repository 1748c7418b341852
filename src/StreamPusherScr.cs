/*
 * Works as a trigger volume. When a collider tagged Player enters, it damages that player and
 * tosses it up and sideways, away from this object along x, through the PlayerTrackingFunctions
 * helper. It can then also apply the Burnt status. Damage, PushForce, UpForce and BurnChance are
 * set in the inspector.
 */
using UnityEngine;

public class StreamPusherScr : MonoBehaviour
{

    #region Stats

    public int Damage;
    public float PushForce;
    public float UpForce;
    /// <summary>
    /// BurnChance is a percent from 0 to 100 that is scaled by 100 and tested against a roll from 0
    /// to 10000. For example, a value of 25 gives 2500, which beats the roll about a quarter of the
    /// time, and a value of 0 never beats it.
    /// </summary>
    [Range(0f, 100f)] public float BurnChance;
    #endregion

    

    PlayerTrackingFunctions Trackingontg = new PlayerTrackingFunctions();


    private void OnTriggerEnter(Collider Detektor)
    {
        // A player at exactly this object's x counts as being on the left and is pushed left.
        if (Detektor.gameObject.tag == "Player")
        {
            //check player position to push
            if (Detektor.gameObject.transform.position.x <= transform.position.x)
            {
                //pos to left of me, hit to the left
                Trackingontg.PlayerDamageAndTossUp(Detektor.gameObject, Damage, Vector3.left, PushForce, UpForce);


                //check to give burnt
                if (BurnChance * 100 > Random.Range(0f,10000f))
                {
                    // GivePlayerStatus gets no player argument here, so it is not told which
                    // collider was hit.
                    Trackingontg.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);
                }
            }
            else
            {
                // This is the right-hand case, for a player whose x is greater than this object's.
                Trackingontg.PlayerDamageAndTossUp(Detektor.gameObject, Damage, Vector3.right, PushForce, UpForce);


                //check to give burnt
                if (BurnChance * 100 > Random.Range(0f, 10000f))
                {
                    Trackingontg.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);
                }
            }
        }
    }

   
}
