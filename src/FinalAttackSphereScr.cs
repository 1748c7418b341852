/*
 * Animates an attack sphere through a timed sequence: it grows from nothing, holds, then grows
 * further while sliding from StartPos to EndPos, and stays at full size until MakeRecedeM is
 * called from outside. It then shrinks while sliding back and holds with three white screen
 * flashes. Next it swells to ExplodingSize, flashes once more, hides its renderer and activates
 * the particle object at its position. Every timed phase shares StartTimeHolder, MaxTimeHolder and
 * the start and target size fields, which each transition rewrites before changing CurrState. A
 * curve-driven pulse and a random spin run on top of every phase.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalAttackSphereScr : MonoBehaviour
{
    public enum Staters
    {
        Starting = 0,
        Growing = 1,
        MaxedOut = 2,
        Receding = 3,
        ExplosionHolding = 4,
        Exploding = 5,
        GrowHolding = 6,
        Done = 7

    }

    /// <summary>
    /// Indexes used: 0 plays once at start, 1 loops on this object's AudioSource, 2 plays on each
    /// flash and 3 on the explosion, so at least four entries are needed.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Vector3 StartPos;
    public Vector3 EndPos;

    public Vector3 StartSize;
    public Vector3 EndSize;
    public Vector3 RecededSize;
    public Vector3 ExplodingSize;

    private Vector3 StartSizeHolder;
    private Vector3 CurrSizeHolder;
    private Vector3 TargetSizeHolder;

    public float StartGrowTime;
    public float GrowHoldTime;
    public float EndGrowTime;
    public float FinalRecedeTime;
    public float RecededTimeHold;
    public float ExplodingTime;

    public float MinRottSpeed;
    public float MaxRottSpeed;
    private float CurrRottSpeed;
    public float MinRottTime;
    public float MaxRottTime;
    private float MaxRottTimeHolder;
    private Vector3 RottVect;

    private float MaxTimeHolder;
    private float StartTimeHolder;

    /// <summary>
    /// Start and end of the current pulse cycle. Both begin at zero, so the first call to
    /// CurverOffsetterM starts a cycle.
    /// </summary>
    private float MaxCurveTime;
    private float StartCurveTime;
    public AnimationCurve WoomWoomCurve;
    public float WoomWoomOffset;
    public float WoomWoomTime;

    public Texture2D WhiteFilter;
    public float FilterTime;
    private float MaxFilterTime;

    public GameObject ParticlerObjt;

    public Staters CurrState;

    private float Tir;

    public bool DrawFilter;
    /// <summary>
    /// Each flag lets its flash at 40, 70 or 90 percent fire only once.
    /// </summary>
    private bool Draw1;
    private bool Draw2;
    private bool Draw3;
    private bool Exploded;
    // Use this for initialization
    void Start()
    {
        Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
        transform.localScale = Vector3.zero;
        transform.localPosition = StartPos;
        StartSizeHolder = Vector3.zero;
        CurrSizeHolder = StartSizeHolder;
        TargetSizeHolder = StartSize;
        Tir = Time.time;
        StartTimeHolder = Tir;
        MaxTimeHolder = StartTimeHolder + StartGrowTime;
        CurrState = Staters.Starting;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void OnGUI()
    {
        UberGuiM();
    }

    private void UberGuiM()
    {
        // Draws only in the final three states; DrawFilter itself is switched by the timing code
        // run from Update.
        if (CurrState == Staters.ExplosionHolding || CurrState == Staters.Exploding || CurrState == Staters.Done)
        {
            if (DrawFilter)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
            }
        }
    }

    private void GuiFilterDetectM()
    {
        switch (CurrState)
        {
            case Staters.ExplosionHolding:
                {
                    // StartTimeHolder still holds the recede start set by MakeRecedeM, so these
                    // fractions span the recede plus the hold. A recede from t 10 for 3 s followed
                    // by a 2 s hold gives flashes due at 12, 13.5 and 14.5, so the first fires as
                    // soon as the hold begins at 13.
                    if (Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.4f))
                    {
                        if (!Draw1)
                        {
                            DrawFilter = true;
                            MaxFilterTime = Tir + FilterTime;
                            Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                            Draw1 = true;
                        }
                    }
                    if (Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.7f))
                    {
                        if (!Draw2)
                        {
                            DrawFilter = true;
                            MaxFilterTime = Tir + FilterTime;
                            Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                            Draw2 = true;
                        }
                    }
                    if (Tir > Mathf.Lerp(StartTimeHolder, MaxTimeHolder, 0.9f))
                    {
                        if (!Draw3)
                        {
                            DrawFilter = true;
                            MaxFilterTime = Tir + FilterTime;
                            Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                            Draw3 = true;
                        }
                    }
                    // The filter stays up FilterTime seconds after the latest flash, because every
                    // trigger pushes MaxFilterTime forward.
                    if (Tir > MaxFilterTime)
                    {
                        if (DrawFilter)
                        {
                            DrawFilter = false;
                        }
                    }
                    break;
                }

            case Staters.Done:
                {
                    // While the final flash is up, the else branch hides the renderer. Once the
                    // flash ends, the particle object is moved here and activated and the loop
                    // sound stops. Exploded keeps this from repeating, and after that the else
                    // branch keeps the renderer off.
                    if (Tir > MaxFilterTime && !Exploded)
                    {
                        if (DrawFilter)
                        {
                            DrawFilter = false;
                        }
                        ParticlerObjt.transform.position = transform.position;
                        if (!ParticlerObjt.activeInHierarchy)
                        {
                            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
                        }
                        ParticlerObjt.SetActive(true);
                        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                        Exploded = true;
                    }
                    else
                    {
                        if (GetComponent<Renderer>().enabled)
                        {
                            GetComponent<Renderer>().enabled = false;
                        }
                    }
                    break;
                }
        }

        }

    private void UberM()
    {
        Tir = Time.time;
        RottingM();
        switch (CurrState)
        {
            case Staters.Starting:
                {
                    StartGrowM();
                    SizerM(true);
                    break;
                }
            case Staters.GrowHolding:
                {
                    GrowHoldingM();
                    break;
                }
            case Staters.Growing:
                {
                    GrowingM();
                    SizerM(true);
                    break;
                }
            case Staters.MaxedOut:
                {
                    // MaxedOut has no timer, and only MakeRecedeM leaves it; meanwhile the size
                    // holds at EndSize plus the pulse.
                    SizerM(false);
                    break;
                }
            case Staters.Receding:
                {
                    RecedingM();
                    break;
                }
            case Staters.ExplosionHolding:
                {
                    ExplosionHoldingM();
                    SizerM(false);
                    GuiFilterDetectM();
                    break;
                }
            case Staters.Exploding:
                {
                    ExplodingM();
                    break;
                }
            case Staters.Done:
                {
                    GuiFilterDetectM();
                    break;
                }
        }

    }

    private void ExplodingM()
    {
        // After ExplodingTime the state goes to Done with one more flash lasting FilterTime.
        if (Tir > MaxTimeHolder)
        {
            DrawFilter = true;
            MaxFilterTime = Tir + FilterTime;
            CurrState = Staters.Done;
        }
        else
        {
            SizerM(true);
        }
    }

    private void ExplosionHoldingM()
    {
        if (Tir > MaxTimeHolder)
        {
            // The swell starts from RecededSize. An ExplodingTime of 0.5 s begun at t 20 ends it
            // at t 20.5.
            StartSizeHolder = RecededSize;
            TargetSizeHolder = ExplodingSize;
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + ExplodingTime;
            CurrState = Staters.Exploding;
        }
    }
    private void RecedingM()
    {
        if (Tir > MaxTimeHolder)
        {
            // The start size and time are left alone here, which is what shifts the flash timings
            // in GuiFilterDetectM.
            TargetSizeHolder = RecededSize;
            MaxTimeHolder = Tir + RecededTimeHold;
            CurrState = Staters.ExplosionHolding;
        }
        else
        {
            SizerM(true);
            // Uses the same fraction as the size, so position and size reach their ends together.
            float F = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
            transform.localPosition = Vector3.Lerp(EndPos, StartPos, F);
        }
    }

    /// <summary>
    /// Restarts from EndSize at the last Update time whatever the current state, so calling it
    /// before the growth ends makes the size jump.
    /// </summary>
    public void MakeRecedeM()
    {
        StartSizeHolder = EndSize;
        TargetSizeHolder = RecededSize;
        StartTimeHolder = Tir;
        MaxTimeHolder = StartTimeHolder + FinalRecedeTime;
        CurrState = Staters.Receding;
    }

    private void GrowingM()
    {
        if (Tir > MaxTimeHolder)
        {
            // SizerM still runs after this switch with the fraction clamped to 1, so the scale
            // lands on EndSize.
            CurrState = Staters.MaxedOut;
        }
        else
        {
            float F = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
            transform.localPosition = Vector3.Lerp(StartPos, EndPos, F);
        }
    }

    private void GrowHoldingM()
    {
        if (Tir > MaxTimeHolder)
        {
            StartSizeHolder = StartSize;
            TargetSizeHolder = EndSize;
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + EndGrowTime;
            CurrState = Staters.Growing;
        }
        else
        {
            SizerM(false);
        }
    }

    private void StartGrowM()
    {
        if (Tir > MaxTimeHolder)
        {
            MaxTimeHolder = Tir + GrowHoldTime;
            CurrState = Staters.GrowHolding;
        }
    }

    /// <summary>
    /// With Modding set, the size is interpolated by the phase's elapsed fraction, clamped to 0 to
    /// 1; otherwise it sits on the target. Either way the pulse is added.
    /// </summary>
    private void SizerM(bool Modding)
    {
        if (Modding)
        {
            float F = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
            CurrSizeHolder = Vector3.Lerp(StartSizeHolder, TargetSizeHolder, F);
            CurrSizeHolder += CurverOffsetterM();
        }
        else
        {
            CurrSizeHolder = TargetSizeHolder;
            CurrSizeHolder += CurverOffsetterM();
        }
        transform.localScale = CurrSizeHolder;
    }

    private Vector3 CurverOffsetterM()
    {
        // The same offset goes on all three axes, so the pulse scales uniformly: offset 0.2 with a
        // curve value of 0.5 adds 0.1 to each axis. With WoomWoomTime 0, InverseLerp returns 0, so
        // the curve is read at its start.
        Vector3 Retval = new Vector3(1f, 1f, 1f);
        if (Tir > MaxCurveTime)
        {
            StartCurveTime = Tir;
            MaxCurveTime = StartCurveTime + WoomWoomTime;
        }
        Retval *= (WoomWoomOffset * WoomWoomCurve.Evaluate(Mathf.InverseLerp(StartCurveTime, MaxCurveTime, Tir)));
        return Retval;
    }

    private void RottingM()
    {
        if(Tir > MaxRottTimeHolder)
        {
            // A new speed, direction and duration are drawn whenever the current interval ends.
            // MaxRottTimeHolder starts at zero, so the first frame draws.
            CurrRottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);
            RottVect = new Vector3(0f, 0f, Random.Range(-1f, 1f));
            MaxRottTimeHolder = Tir + Random.Range(MinRottTime, MaxRottTime);
        }
        // The actual rate is the speed times the random z factor: speed 90 with factor -0.5 spins
        // at 45 degrees per second the opposite way around world z.
        transform.Rotate(CurrRottSpeed * Time.deltaTime * RottVect, Space.World);
    }
}
