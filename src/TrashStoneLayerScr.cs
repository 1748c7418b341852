/*
 * Once the player's Explore_Movement is found, moves this object to TargetLayer as soon as the
 * player is not FacePlanting; it never switches back.
 */
using UnityEngine;

public class TrashStoneLayerScr : MonoBehaviour
{
    Explore_Movement Exper;
    public int TargetLayer;


    void Update()
    {
        if(Exper == null)
        {
            GameObject playerObj = GameObject.FindWithTag("Player");
            if(playerObj != null)
            {
                Exper = playerObj.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            if(Exper.Over_State != Explore_Movement.Player_States.FacePlanting && gameObject.layer != TargetLayer)
            {
                gameObject.layer = TargetLayer;
            }
        }
    }
}
