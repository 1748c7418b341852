/*
 * Moves a ghost between world positions, starting parked at ChillPos. Update first spends frames
 * locating the player object and then its Explore_Movement, and dispatches on CurrState only once
 * both are cached. MoveToPosM is the movement step: each call either reports arrival within a
 * square tolerance or eases part of the remaining distance toward the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class StalkerGhostScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Vector3 ChillPos;
    public Vector3 DropPos;



    public enum Staters {ChillingAway, Leaving, StalkingPlayer, 
        Puzzled, GoingToPlayer, GrabbedPlayer, FadingIn, FadeHolding,
        FadingOut, DroppingPlayer, AfterDropLeave}
    public Staters CurrState;
    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();

        transform.position = ChillPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (Explorer == null)
        {
            if(PlayerS == null)
            {
                // One lookup attempt per frame; the helper fills PlayerS through ref, and the
                // component is read on the following frame.
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            } else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        } else
        {
            switch (CurrState)
            {
                case Staters.ChillingAway:
                    break;
                case Staters.Leaving:
                    break;
                case Staters.StalkingPlayer:
                    break;
                case Staters.Puzzled:
                    break;
                case Staters.GoingToPlayer:
                    break;
                case Staters.GrabbedPlayer:
                    break;
                case Staters.FadingIn:
                    break;
                case Staters.FadeHolding:
                    break;
                case Staters.FadingOut:
                    break;
                case Staters.DroppingPlayer:
                    break;
                case Staters.AfterDropLeave:
                    break;
            }
        }
    }

    private void LeavingM()
    {

    }

   
    private bool MoveToPosM(Vector3 GoWhere)
    {
        bool Arrived = false;

        // Arrival is a square box of half-size Values[4] around the target that checks x and y
        // only. With tolerance 0.1 and target (5,2), a ghost at (5.05,1.95) counts as arrived and
        // doesn't move.
        if(transform.position.x >= GoWhere.x - Values[4].ParamValue
            && transform.position.x <= GoWhere.x + Values[4].ParamValue
            && transform.position.y >= GoWhere.y - Values[4].ParamValue
            && transform.position.y <= GoWhere.y + Values[4].ParamValue)
        {
            Arrived = true;
        } else
        {
            // Moves the fraction Values[3] of the remaining gap per call: 0.2 from x=0 toward x=10
            // lands at 2, then 3.6. The call that moves still returns false, so arrival is only
            // reported on a later call.
            transform.position = Vector3.Lerp(transform.position, GoWhere, Values[3].ParamValue);

        }

        return Arrived;

    }
}
