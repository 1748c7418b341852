/*
 * Handles the fist at the end of the rocket arm. It waits until it has found the player and the
 * player's Explore_Movement, then faces the arm's direction every frame. While the arm is Growing,
 * it tells the arm to switch to AfterGrow once its x passes the player's. On trigger contact, the
 * floor sends the arm straight to Receding during Growing or AfterGrow. The player is hurt and
 * tossed only during Growing, and at most once per activation.
 */
using UnityEngine;

public class StitchesRocketFistScr : MonoBehaviour
{
    public int Damage=12;
    public float PushForce=0.9f;
    /// <summary>
    /// Allows only one hit per activation; cleared in OnEnable.
    /// </summary>
    private bool Hitted;

    private StitchesRocketArmScr ArmScr;
    private tk2dSprite Spritter;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    void OnTriggerEnter(Collider Detektor)
    {
        // Player contact counts only while Growing; AfterGrow reacts only to the floor, and
        // Receding and Done ignore all contacts.
        if (ArmScr.CurrState== StitchesRocketArmScr.Staters.Growing)
        {
            if (Detektor.gameObject.tag == "Floor")
            {
                // Goes straight to Receding, skipping AfterGrow.
                ArmScr.CurrState = StitchesRocketArmScr.Staters.Receding;
            }
            if (Detektor.gameObject.tag=="Player")
            {
                HitThePlayerM();
            }
        }
        else if (ArmScr.CurrState == StitchesRocketArmScr.Staters.AfterGrow)
        {
            if (Detektor.gameObject.tag == "Floor")
            {
                ArmScr.CurrState = StitchesRocketArmScr.Staters.Receding;
            }
        }
    }

    void HitThePlayerM()
    {
        if (!Hitted)
        {
            // The push direction points from the fist to the player and is normalized, so
            // PushForce alone sets its strength.
            Trackingtong.PlayerDamageAndToss(PlayerS, Damage, (PlayerS.transform.position - transform.position).normalized, PushForce);
            Hitted = true;
        }
    }

    void OnEnable()
    {
        // The null sprite doubles as a first-enable check; ArmScr is taken from the parent chain.
        if (Spritter==null)
        {
            ArmScr = GetComponentInParent<StitchesRocketArmScr>();
            Spritter = GetComponent<tk2dSprite>();
        }
        Hitted = false;
    }

    // Update is called once per frame
    void Update ()
    {
        UberM();
	}

    void UberM()
    {
        // Needs at least two frames: one to find the player and one to fetch Explore_Movement;
        // flipping and pass detection wait for both.
        if (Explorer==null)
        {
            if (PlayerS==null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
                return;
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
                return;
            }
        }
        SpritterFlipperM();
        PassedDetectionM();
    }

    void PassedDetectionM()
    {
        if (ArmScr.CurrState== StitchesRocketArmScr.Staters.Growing)
        {
            switch (ArmScr.Direction)
            {
                case StitchesRocketAnchorScr.Directions.ToRight:
                    // Compares world x: a fist going right has passed once its x is at or beyond
                    // the player's, and a fist going left once its x is at or below it.
                    if (transform.position.x>=PlayerS.transform.position.x)
                    {
                        ArmScr.MakeAfterGrowM();
                    }
                    break;
                case StitchesRocketAnchorScr.Directions.ToLeft:
                    if (transform.position.x <= PlayerS.transform.position.x)
                    {
                        ArmScr.MakeAfterGrowM();
                    }
                    break;
            }
        }
    }

    void SpritterFlipperM()
    {
        switch (ArmScr.Direction)
        {
            case StitchesRocketAnchorScr.Directions.ToRight:
                Spritter.FlipX = false;
                break;
            case StitchesRocketAnchorScr.Directions.ToLeft:
                Spritter.FlipX = true;
                break;
        }
    }
}
