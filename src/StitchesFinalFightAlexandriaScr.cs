/*
 * Drives a companion through a scripted boss-fight sequence stepped from Update. It rises to
 * AppearingPos, holds, eases to a prep spot, then dashes right. A trigger hit on an enemy with
 * MrStitchesSackFigthScr sets Hitted, and the dash carries that enemy at TackledOffset to a set x,
 * then drops it back to the height it had when hit. After the dash it eases back and idles facing
 * PuzzleMan or the carried enemy. Tuning numbers come from Values by index. States UberM does not
 * list only flip and animate; Tackle1, Tackle2 and MovingToTackle2 begin when the public CurrState
 * is set to them.
 */
using System.Collections.Generic;
using UnityEngine;

public class StitchesFinalFightAlexandriaScr : MonoBehaviour
{
    //tk2dSpriteAnimators
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    //GameObjects
    public GameObject MrStitches;
    public GameObject PuzzleMan;
    public GameObject PlayerS;
    public GameObject Trailert;
    //Vectors
    public Vector2 AppearingPos;
    public Vector2 TacklePreppingPos1;
    public Vector2 BackIdlingPos;
    public Vector2 TacklePreppingPos2;
    //Otros
    float FloorStitchesHeigh;
    /// <summary>
    /// Added to this object's position to place the carried enemy, and to place the impact effect
    /// when the enemy is in Expulsing.
    /// </summary>
    public Vector3 TackledOffset;
    /// <summary>
    /// Set by the trigger; BackIdlingM reads it once PuzzleMan is inactive, so a hit must have
    /// happened by then.
    /// </summary>
    GameObject CarriedStitches;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Read by index up to 14, so at least fifteen entries are needed; Values[3], [4] and [5] are z
    /// depths for different phases, and index 0 is overwritten at run time with the time the hold
    /// ends.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Staters CurrState;
    /// <summary>
    /// Set by the trigger so the enemy is grabbed only once per carry; cleared when Tackle1M drops
    /// it.
    /// </summary>
    public bool Hitted;
    public enum Staters
    {
        AppearRise,
        AppearHold,
        MovingToTackle1,
        Tackle1,
        MovingToBack,
        BackIdling,
        MovingToTackle2,
        Tackle2Ready,
        Tackle2,
        MovingToFinal,
        FinalIdling,
        Tackle1Holding,
    }
    void OnTriggerEnter(Collider Detektor)
    {
        // Counts only an Enemy-tagged collider that has MrStitchesSackFigthScr, and only while
        // nothing is being carried.
        if (Detektor.gameObject.tag == "Enemy" && Detektor.gameObject.GetComponent<MrStitchesSackFigthScr>() && !Hitted)
        {
            // An enemy in Expulsing gets the impact effect at this object's position plus
            // TackledOffset; otherwise the effect goes at the left edge of the enemy's collider,
            // at the enemy's height. Both use the same fixed z.
            if (Detektor.gameObject.GetComponent<MrStitchesSackFigthScr>().CurrState == MrStitchesSackFigthScr.Staters.Expulsing)
            {
                Trackingtong.SpawnBigImpactVfxFab(new Vector3(transform.position.x + TackledOffset.x,
                                                                transform.position.y + TackledOffset.y,
                                                                -0.094f));
            }
            else
            {
                Trackingtong.SpawnBigImpactVfxFab(new Vector3(Detektor.gameObject.GetComponent<Collider>().bounds.min.x,
                                                                Detektor.gameObject.transform.position.y,
                                                                -0.094f));
            }
            Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);

            // The enemy's y is saved before carrying starts, so Tackle1M can put it back on the
            // same level.
            FloorStitchesHeigh = Detektor.transform.position.y;
            CarriedStitches = Detektor.gameObject;
            Detektor.gameObject.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
            Hitted = true;
        }
    }
    void Start()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        Trailert.SetActive(false);
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        // Start forces z to Values[3] before the rise begins.
        Vector3 AdjustedPos = transform.position;
        transform.position = new Vector3(AdjustedPos.x,
                                            AdjustedPos.y,
                                            Values[3].ParamValue);
        CurrState = Staters.AppearRise;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Facing and animation are set before the state step, so in BackIdling the facing chosen
        // by BackIdlingM replaces FlipManagerM's in the same frame.
        FlipManagerM();
        switch (CurrState)
        {
            case Staters.AppearRise:
                AppearingRiseM();
                break;
            case Staters.AppearHold:
                AppearingHoldM();
                break;
            case Staters.MovingToTackle1:
                MovingToTackleM(Staters.Tackle1Holding);
                break;
            case Staters.Tackle1:
                Tackle1M();
                break;
            case Staters.MovingToBack:
                MovingToBackM();
                break;
            case Staters.BackIdling:
                BackIdlingM();
                break;
            case Staters.MovingToTackle2:
                MovingToTackleM(Staters.Tackle2Ready);
                break;
            case Staters.Tackle2:
                Tackle2M();
                break;
            case Staters.MovingToFinal:
                MovingToFinalM();
                break;
            default:
                break;
        }
    }
    void MovingToFinalM()
    {
        // Eases back to TacklePreppingPos1 at depth Values[5] using factor Values[11], then idles
        // there.
        if(MovingToPosM(new Vector3(TacklePreppingPos1.x,
                                    TacklePreppingPos1.y,
                                    Values[5].ParamValue), Values[11].ParamValue))
        {
            CurrState = Staters.FinalIdling;
        }
    }
    void Tackle2M()
    {
        // Moves right at Values[9] units per second, scaled by frame time; the dash ends once x
        // passes Values[10].
        transform.Translate(transform.right * Values[9].ParamValue * Time.deltaTime);
        if(transform.position.x > Values[10].ParamValue)
        {
            GetComponent<AudioSource>().minDistance = Values[13].ParamValue;
            GetComponent<AudioSource>().maxDistance = Values[14].ParamValue;
            Vector3 AdjustedPos = transform.position;
            // After the second dash, z becomes Values[5], the same depth used for the way back
            // after the first dash.
            transform.position = new Vector3(AdjustedPos.x,
                                             AdjustedPos.y,
                                             Values[5].ParamValue);
            CurrState = Staters.MovingToFinal;
        }
    }
    void BackIdlingM()
    {
        // PuzzleMan decides the facing while it is active; otherwise the companion faces the
        // carried enemy.
        if (PuzzleMan.activeInHierarchy)
        {
            if(PuzzleMan.transform.position.x > transform.position.x)
            {
                Spritter.FlipX = true;
            }
            else
            {
                Spritter.FlipX = false;
            }
        }
        else
        {
            if (CarriedStitches.transform.position.x > transform.position.x)
            {
                Spritter.FlipX = true;
            }
            else
            {
                Spritter.FlipX = false;
            }
        }
    }
    void MovingToBackM()
    {
        // Returns to BackIdlingPos at depth Values[5] using factor Values[11].
        if(MovingToPosM(new Vector3(BackIdlingPos.x,
                                    BackIdlingPos.y,
                                    Values[5].ParamValue), Values[11].ParamValue))
        {
            CurrState = Staters.BackIdling;
        }
    }
    void Tackle1M()
    {
        transform.Translate(transform.right * Values[9].ParamValue * Time.deltaTime);
        if (transform.position.x > Values[10].ParamValue)
        {
            // At the end of the dash the loop restarts on Sounds[0], the trail is switched off, z
            // becomes Values[5], and the collider is disabled so the trigger cannot catch the
            // enemy again on the way back.
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
            GetComponent<AudioSource>().minDistance = Values[13].ParamValue;
            GetComponent<AudioSource>().maxDistance = Values[14].ParamValue;

            Trackingtong.ObjectCheckDisabler(Trailert);
            Vector3 AdjustedPos = transform.position;
            transform.position = new Vector3(AdjustedPos.x,
                                             AdjustedPos.y,
                                             Values[5].ParamValue);
            GetComponent<Collider>().enabled = false;
            CurrState = Staters.MovingToBack;
        }
        else
        {
            // The trail is kept on for the whole dash.
            Trackingtong.ObjectCheckEnabler(Trailert);
            if (Hitted)
            {
                // Past Values[12] the enemy is released: it keeps its x and z, its y returns to
                // the saved height, and Hitted is cleared so it is no longer carried. Example: hit
                // at y 0 and carried at y 1.2, it drops back to y 0.
                if (transform.position.x > Values[12].ParamValue)
                {
                    Vector3 SacredVector = CarriedStitches.transform.position;
                    CarriedStitches.transform.position = new Vector3(SacredVector.x,
                                                                        FloorStitchesHeigh,
                                                                        SacredVector.z);
                    CarriedStitches.gameObject.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
                    Hitted = false;
                }
                else
                {
                    // Until then the enemy follows this object's x and y plus TackledOffset,
                    // starting from its own z. Example: at (3, 1) with an offset of (0.5, 0.2, 0),
                    // the enemy sits at (3.5, 1.2) and keeps its z.
                    Vector3 ModifiedVector = CarriedStitches.transform.position;
                    ModifiedVector = new Vector3(transform.position.x,
                                                transform.position.y,
                                                ModifiedVector.z);
                    ModifiedVector = ModifiedVector + TackledOffset;
                    CarriedStitches.transform.position = ModifiedVector;
                }
            }
        }
    }
    void MovingToTackleM(Staters ToState)
    {
        // Both tackle approaches ease to TacklePreppingPos1 at depth Values[3] using factor
        // Values[8]. On arrival the loop switches to Sounds[1], z becomes Values[4], and the
        // collider is enabled so the trigger can catch the enemy.
        if (MovingToPosM(new Vector3(TacklePreppingPos1.x,
                                    TacklePreppingPos1.y,
                                    Values[3].ParamValue), Values[8].ParamValue))
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
            Vector3 AdjustedPos = transform.position;
            transform.position = new Vector3(AdjustedPos.x,
                                             AdjustedPos.y,
                                             Values[4].ParamValue);
            GetComponent<Collider>().enabled = true;
            CurrState = ToState;
        }
    }
    void AppearingHoldM()
    {
        // Values[0] holds the absolute end time written by AppearingRiseM, not a duration.
        if(Time.time > Values[0].ParamValue)
        {
            CurrState = Staters.MovingToTackle1;
        }
    }
    void AppearingRiseM()
    {
        if(MovingToPosM(new Vector3(AppearingPos.x, 
                                    AppearingPos.y,
                                    Values[3].ParamValue), Values[6].ParamValue))
        {
            // Example: arriving at time 12 with Values[7] of 2 makes the hold end at 14.
            Values[0].ParamValue = Time.time + Values[7].ParamValue;
            CurrState = Staters.AppearHold;
        }
    }
    void FlipManagerM()
    {
        // During both dashes FlipX is forced on and Anims[1] plays; otherwise FlipX is on when
        // MrStitches is to the right, and Anims[0] plays.
        if(CurrState == Staters.Tackle1 || CurrState == Staters.Tackle2)
        {
            Spritter.FlipX = true;
            Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
        }
        else
        {
            if(MrStitches != null)
            {
                if (MrStitches.transform.position.x > transform.position.x)
                {
                    Spritter.FlipX = true;
                }
                else
                {
                    Spritter.FlipX = false;
                }
            }

            Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        }
    }
    /// <summary>
    /// Each call covers a fraction Speed of the remaining distance (Lerp clamps Speed to 0..1), so
    /// the pace depends on frame rate. It returns true without moving once the next step would land
    /// within Values[2] of the target on both x and y; z is not checked. Example: from x 0 to 10
    /// with Speed 0.1 and tolerance 0.5, x goes 1, 1.9, 2.71 and so on, and it stops moving just
    /// short of 9.5.
    /// </summary>
    bool MovingToPosM(Vector3 TargetPos, float Speed)
    {
        bool Returner = false;
        Vector3 AdjustedPos = transform.position;
        AdjustedPos = Vector3.Lerp(AdjustedPos, TargetPos, Speed);
        if (AdjustedPos.x >= TargetPos.x - Values[2].ParamValue && AdjustedPos.x <= TargetPos.x + Values[2].ParamValue)
        {
            if (AdjustedPos.y >= TargetPos.y - Values[2].ParamValue && AdjustedPos.y <= TargetPos.y + Values[2].ParamValue)
            {
                Returner = true;
            }
            else
            {
                transform.position = AdjustedPos;
            }
        }
        else
        {
            transform.position = AdjustedPos;
        }

        return Returner;
    }
}
