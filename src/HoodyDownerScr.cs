/*
 * While the player stays inside this trigger and is exploring, airborne and playing either of two
 * entries of its animation list, DownerSpeed is subtracted from its vertical movement on every
 * physics step.
 */
using UnityEngine;

public class HoodyDownerScr : MonoBehaviour {
    public float DownerSpeed;

    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player") {
            Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
            if (PlayerScr.Over_State == Explore_Movement.Player_States.Exploring && PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne) {
                if (PlayerScr.Animatrix.IsPlaying(PlayerScr.Anims[86].Text) ||
                    PlayerScr.Animatrix.IsPlaying(PlayerScr.Anims[87].Text))
                {
                    PlayerScr.MovementVector.y -= DownerSpeed;
                }
            }
        }
    }
}
