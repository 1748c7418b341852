/*
 * Runs one timed button prompt that travels from its spawn point to an anchor chosen by
 * AllocatedKey, grows on the way, and grades the player's press by how far the prompt is from that
 * anchor. Each frame Update moves it, picks the animation for its state and input type, scales it,
 * and polls the input only while the state is Going. A press inside the offset bands, or dropping
 * past GoodOffset below the anchor unpressed, ends Going, reports a score change and hit type to
 * ButtonsSequenceManager, and starts a two-second wait before ObjectPool recycles the prompt.
 * Every result leaves Going, so the score changes at most once per prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtomPrompScript : MonoBehaviour
{
    /// <summary>
    /// Horizontal scale captured in Start; SizeDiff is the growth still needed to reach TargetSize.
    /// </summary>
    float StartSize;
    float SizeDiff;
    /// <summary>
    /// Final uniform scale, reached when Time.time gets to TargetTime - HitOffset; the y axis is
    /// always kept 0.2 below it.
    /// </summary>
    public float TargetSize;

    /// <summary>
    /// Overwritten in Start by AnchorFindingMethod, so an inspector value here only survives if no
    /// case matches AllocatedKey.
    /// </summary>
    public GameObject TargetPromp;
    /// <summary>
    /// StartVector is the spawn position; MoveVector is recomputed each Going frame as the anchor
    /// position minus the spawn, so a moving anchor is followed.
    /// </summary>
    Vector3 StartVector,MoveVector;

    tk2dSprite OwnSpritter;
    tk2dSpriteAnimator OwnAmminator, PrompAmminator;
    AnimDelegatorScript PrompDeler;
    /// <summary>
    /// Entries 0 are used for mouse and keyboard input and entries 1 for a PC controller, so these
    /// arrays need two entries each, except HittedAnims, which only reads entry 0.
    /// </summary>
    public string[] ButtonSpritte, HittedAnims, FailedAnims, PressAnims, DelegateAnims;


    /// <summary>
    /// TargetTime is when the prompt reaches the anchor; OverShotSpeed is the fall speed in units
    /// per second after a miss or overshoot.
    /// </summary>
    float StartTime, TargetTime, OverShotSpeed = 2;
    /// <summary>
    /// Seconds from Start to reaching the anchor; it also sets how long the prompt keeps falling
    /// past the anchor at the same speed.
    /// </summary>
    public float TimerDiffer;
    /// <summary>
    /// Vertical distances from the target line that split presses into bands; the band tests assume
    /// HitOffset &gt; BawOffset &gt; NormalOffset &gt; GoodOffset &gt; PerfectOffset, and
    /// CorrectorOffsetY shifts the target line used for grading.
    /// </summary>
    public float HitOffset, BawOffset, NormalOffset, GoodOffset, PerfectOffset, CorrectorOffsetY;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Explore_Movement Exporer;
    float TimeOffset = .1f;
    ButtonsSequenceManager TargetManager;

    /// <summary>
    /// Only Going accepts input and moves toward the anchor; Hitted, Missed and OverShot are end
    /// states for the prompt.
    /// </summary>
    public ButtomPrompStates CurrState;
    public enum ButtomPrompStates
    { 
        Going, Hitted, Missed, OverShot
    }

    /// <summary>
    /// Selects both the anchor ("Anchor 1" to "Anchor 4") and the direction and joystick button
    /// that count as a press.
    /// </summary>
    public SensitiveKeys AllocatedKey;
    public enum SensitiveKeys
    {
        XorLeft,AorDown,YorUp,BorRight
    }

    
    void Start()
    {
        // The player and the manager are looked up by tag and name, so both objects must exist
        // when the prompt starts.
        Exporer = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
        TargetManager = GameObject.Find("Ice Manager").GetComponent<ButtonsSequenceManager>();
        // The anchor must be found before its animator and delegator are read below, or those
        // lookups would run on a null object.
        TargetPromp = AnchorFindingMethod(TargetPromp);
        CurrState = ButtomPrompStates.Going;
        StartVector = transform.position;
        StartSize = transform.localScale.x;
        SizeDiff = TargetSize - StartSize;

        OwnSpritter = GetComponent<tk2dSprite>();
        OwnAmminator = GetComponent<tk2dSpriteAnimator>();
        PrompAmminator = TargetPromp.GetComponent<tk2dSpriteAnimator>();
        PrompDeler = TargetPromp.GetComponent<AnimDelegatorScript>();

        // TargetTime is fixed here, so the travel time is TimerDiffer seconds from the first frame
        // of this component.
        StartTime = Time.time;
        TargetTime = StartTime + TimerDiffer;
    }

    private void Update()
    {
        // Movement runs before the input check, so a press is graded against this frame's
        // position.
        MovingMethod();
        SpriteAndAnimsMethod();
        ScalingMethod();
        // Input is only polled while Going, so nothing can grade the prompt twice once it has a
        // result.
        switch (CurrState) 
        {
            case ButtomPrompStates.Going:
                PressingMethod();
                break;
        }
    }

    //Metodo de sprites lo hago prender en Aproachin y lo apago cuando preciosamos Hitted y Missed.
    void SpriteAndAnimsMethod()
    {
        // The IsPlaying checks stop the looping animation from being restarted every frame; Hitted
        // is left alone because its animation is started once by PlayHittedAndPressMethod.
        switch (CurrState )
        {
            case ButtomPrompStates.Going:
                switch (Exporer.CurrentInput) 
                {
                    case global::Explore_Movement.InputType.MouseAndKey:
                        if (OwnAmminator.IsPlaying(ButtonSpritte[0]) == false)
                        {
                            OwnAmminator.Play(ButtonSpritte[0]);
                        }
                        break;
                    case global::Explore_Movement.InputType.PcController:
                        if (OwnAmminator.IsPlaying(ButtonSpritte[1]) == false)
                        {
                            OwnAmminator.Play(ButtonSpritte[1]);
                        }
                        break;
                }
                break;
            case ButtomPrompStates.Missed:
                switch (Exporer.CurrentInput)
                {
                    case global::Explore_Movement.InputType.MouseAndKey:
                        if (OwnAmminator.IsPlaying(FailedAnims[0]) == false)
                        {
                            OwnAmminator.Play(FailedAnims[0]);
                        }
                        break;
                    case global::Explore_Movement.InputType.PcController:
                        if (OwnAmminator.IsPlaying(FailedAnims[1]) == false)
                        {
                            OwnAmminator.Play(FailedAnims[1]);
                        }
                        break;
                }

                break;
            case ButtomPrompStates.OverShot:
                switch (Exporer.CurrentInput)
                {
                    case global::Explore_Movement.InputType.MouseAndKey:
                        if (OwnAmminator.IsPlaying(FailedAnims[0]) == false)
                        {
                            OwnAmminator.Play(FailedAnims[0]);
                        }
                        break;
                    case global::Explore_Movement.InputType.PcController:
                        if (OwnAmminator.IsPlaying(FailedAnims[1]) == false)
                        {
                            OwnAmminator.Play(FailedAnims[1]);
                        }
                        break;
                }
                break;
            case ButtomPrompStates.Hitted:
                break;
        }
    }

    //Metodo de escalado
    void ScalingMethod()
    {
        float SizeIncrease, SizeTimer;
        // Scale grows linearly until the hit window opens, e.g. StartSize 1, TargetSize 2,
        // StartTime 0, TargetTime 2, HitOffset 0.5: at time 0.75 InverseLerp gives 0.5 and the
        // scale becomes (1.5, 1.3, 1.5).
        if (Time.time < TargetTime - HitOffset)
        {
            SizeTimer = Mathf.InverseLerp(StartTime, TargetTime - HitOffset, Time.time);
            SizeIncrease = SizeDiff * SizeTimer;
            transform.localScale = new Vector3(StartSize + SizeIncrease, StartSize + SizeIncrease - .2f, StartSize + SizeIncrease);
        }
        else
        {
            // Once the hit window opens, the scale snaps to TargetSize, and is only written again
            // if it differs.
            if (Time.time >= TargetTime - HitOffset)
            {
                if (transform.localScale.x != TargetSize)
                {
                    transform.localScale = new Vector3(TargetSize, TargetSize-.2f, TargetSize);
                }
            }
        }
    }
    //Prompp moving and line adherence
    void MovingMethod()
    {
        switch (CurrState)
        {
            case ButtomPrompStates.Going:
                // The prompt's position is rebuilt from time each frame rather than stepped, so
                // its place depends only on Time.time and the anchor.
                MoveVector = TargetPromp.transform.position - StartVector;
                if (transform.position.y > TargetPromp.transform.position.y - GoodOffset)
                {
                    if (transform.position.y > TargetPromp.transform.position.y)
                    {
                        // InverseLerp(TargetTime, StartTime, t) falls from 1 at StartTime to 0 at
                        // TargetTime, so the prompt moves from the spawn point to the anchor, e.g.
                        // halfway through TimerDiffer it sits halfway along MoveVector.
                        transform.position = new Vector3(TargetPromp.transform.position.x - (MoveVector.x) * Mathf.InverseLerp(TargetTime, StartTime, Time.time), TargetPromp.transform.position.y - (MoveVector.y) * Mathf.InverseLerp(TargetTime, StartTime, Time.time), transform.position.z);
                    }
                    else
                    {
                        // Past the anchor, x locks to the anchor and y keeps moving by the same
                        // MoveVector.y per TimerDiffer, so a prompt coming from above keeps
                        // falling at its approach speed.
                        transform.position = new Vector3(TargetPromp.transform.position.x, TargetPromp.transform.position.y + (MoveVector.y) * Mathf.InverseLerp(TargetTime, TargetTime + TimerDiffer, Time.time), transform.position.z);
                    }
                }
                else
                {
                    // Dropping GoodOffset below the anchor without a press counts as an overshoot:
                    // the recycle timer starts and the score is charged.
                    if (CurrState == ButtomPrompStates.Going)
                    {
                        StartCoroutine(WaitToDisper());
                        OverShotMethod();
                    }
                }
                break;
            case ButtomPrompStates.OverShot:
            case ButtomPrompStates.Missed:
                // Missed and overshot prompts fall straight down until they are recycled; Hitted
                // prompts stay in place.
                transform.Translate(Vector3.down * OverShotSpeed * Time.deltaTime);
                break;
        }
    }
    IEnumerator WaitToDisper()
    {
        // Gives the result animation and the fall two seconds before the prompt goes back to the
        // pool.
        yield return new WaitForSeconds(2);
        ObjectPool.Recycle<ButtomPrompScript>(this);
    }



    void PressingMethod()
    {
        // Left and down use the negated axis so that pushing in the key's direction gives a
        // positive value; each key also maps to a fixed joystick button number.
        switch (AllocatedKey)
        {
            case SensitiveKeys.XorLeft:
                OverPressingMethod(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x * -1, NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x * -1, 2);
                break;
            case SensitiveKeys.AorDown:
                OverPressingMethod(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y * -1, NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y * -1, 0);
                break;
            case SensitiveKeys.YorUp:
                OverPressingMethod(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y, NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y, 3);
                break;
            case SensitiveKeys.BorRight:
                OverPressingMethod(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x, NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x, 1);
                break;
        }
    }
    void OverPressingMethod(float Axis1, float Axis2, int ButtonNumber)
    {
        // The axis test reads the current value each frame, so holding the direction past 0.75
        // counts as soon as the prompt enters a band.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button " + ButtonNumber) || Axis1 > .75f || Axis2 > .75f)
        {
            // Grading uses the anchor height plus CorrectorOffsetY, while overshoot detection in
            // MovingMethod uses the bare anchor height.
            float TargerPos = TargetPromp.transform.position.y + CorrectorOffsetY;
            // Bands from top to bottom are Miss, Baw, Normal, Good, Perfect (within PerfectOffset
            // on either side) and Normal again down to -GoodOffset, e.g. with Good 0.3 and Perfect
            // 0.1, y 0.2 is Good, y -0.05 is Perfect and y -0.2 is Normal. A press above TargerPos
            // + HitOffset does nothing.
            if (transform.position.y <= TargerPos + HitOffset && transform.position.y > TargerPos + BawOffset)
            {
                MissPressMethod();
            }
            if (transform.position.y <= TargerPos + BawOffset && transform.position.y > TargerPos + NormalOffset)
            {
                BawPressMethod();
            }
            if (transform.position.y <= TargerPos + NormalOffset && transform.position.y > TargerPos + GoodOffset)
            {
                NormalPressMethod();
            }
            if (transform.position.y <= TargerPos + GoodOffset && transform.position.y > TargerPos + PerfectOffset)
            {
                GoodPressMethod();
            }
            if (transform.position.y <= TargerPos + PerfectOffset && transform.position.y >= TargerPos - PerfectOffset)
            {
                PerfectPressMethod();
            }
            if (transform.position.y < TargerPos - PerfectOffset && transform.position.y >= TargerPos - GoodOffset)
            {
                NormalPressMethod();
            }
        }
    }
    /// <summary>
    /// Same grading, but a press is read from the named movement axes through the input listener,
    /// using the given component.
    /// </summary>
    void OverPressingMethod(int ComponentAlternative, int ButtonNumber)
    {
        string PrimaryAxis = "Primary Movement Axis", SecondaryAxis = "Secondary Movement Axis";

        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button " + ButtonNumber) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(PrimaryAxis, ComponentAlternative) || NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(SecondaryAxis, ComponentAlternative))
        {
            float TargerPos = TargetPromp.transform.position.y + CorrectorOffsetY;
            if (transform.position.y <= TargerPos + HitOffset && transform.position.y > TargerPos + BawOffset)
            {
                MissPressMethod();
            }
            if (transform.position.y <= TargerPos + BawOffset && transform.position.y > TargerPos + NormalOffset)
            {
                BawPressMethod();
            }
            if (transform.position.y <= TargerPos + NormalOffset && transform.position.y > TargerPos + GoodOffset)
            {
                NormalPressMethod();
            }
            if (transform.position.y <= TargerPos + GoodOffset && transform.position.y > TargerPos + PerfectOffset)
            {
                GoodPressMethod();
            }
            if (transform.position.y <= TargerPos + PerfectOffset && transform.position.y >= TargerPos - PerfectOffset)
            {
                PerfectPressMethod();
            }
            if (transform.position.y < TargerPos - PerfectOffset && transform.position.y >= TargerPos - GoodOffset)
            {
                NormalPressMethod();
            }
        }
    }

    /// <summary>
    /// Same grading, triggered only by the joystick button check.
    /// </summary>
    void OverPressingMethod(KeyCode WasdKey, KeyCode ArrowsKey, int ButtonNumber)
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button " + ButtonNumber))
        {
            float TargerPos = TargetPromp.transform.position.y + CorrectorOffsetY;
            if (transform.position.y <= TargerPos + HitOffset && transform.position.y > TargerPos + BawOffset)
            {
                MissPressMethod();
            }
            if (transform.position.y <= TargerPos + BawOffset && transform.position.y > TargerPos + NormalOffset)
            {
                BawPressMethod();
            }
            if (transform.position.y <= TargerPos + NormalOffset && transform.position.y > TargerPos + GoodOffset)
            {
                NormalPressMethod();
            }
            if (transform.position.y <= TargerPos + GoodOffset && transform.position.y > TargerPos + PerfectOffset)
            {
                GoodPressMethod();
            }
            if (transform.position.y <= TargerPos + PerfectOffset && transform.position.y >= TargerPos - PerfectOffset)
            {
                PerfectPressMethod();
            }
            if (transform.position.y < TargerPos - PerfectOffset && transform.position.y >= TargerPos - GoodOffset)
            {
                NormalPressMethod();
            }
        }
    }

    void MissPressMethod()
    {
        // The score is changed before the state leaves Going, because HitsAmountHitMehtod only
        // applies amounts while Going.
        HitsAmountHitMehtod(-1);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Miss, true);
        CurrState = ButtomPrompStates.Missed;
        StartCoroutine(WaitToDisper());
    }
    void BawPressMethod()
    {
        HitsAmountHitMehtod(0);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Baw, true);
        CurrState = ButtomPrompStates.Missed;
        StartCoroutine(WaitToDisper());
    }

    void NormalPressMethod()
    {       
        HitsAmountHitMehtod(1);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Normal, true);
        CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }
    void GoodPressMethod()
    {
        HitsAmountHitMehtod(2);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Good, true);
        CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }
    void PerfectPressMethod()
    {
        HitsAmountHitMehtod(3);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Perfect, true);
        CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }
    void OverShotMethod()
    {
        // The caller has already started the recycle timer; the false flag is passed to the
        // manager here and not in the other results.
        HitsAmountHitMehtod(-2);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Miss, false);
        CurrState = ButtomPrompStates.OverShot;
    }
    void HitsAmountHitMehtod(int Amount)
    {
        switch (CurrState)
        {
            case ButtomPrompStates.Going:
                // A penalty is only applied while HitAmount is at least the penalty itself, e.g.
                // with -2 a HitAmount of 0 becomes -2 and -2 becomes -4, but -3 is left as it is.
                if (Amount < 0)
                {
                    if (TargetManager.HitAmount >= Amount)
                    {
                        TargetManager.HitAmount += Amount;
                    }                   
                }
                else
                {
                    // Non-negative amounts raise both HitAmount and AccumulatedBeats; a Baw press
                    // adds 0 to both, and penalties never touch AccumulatedBeats.
                    if (Amount >= 0)
                    {
                        TargetManager.HitAmount += Amount;
                        TargetManager.AccumulatedBeats += Amount;
                    }
                }
                
                break;
        }
    }

    void PlayHittedAndPressMethod()
    {
        // The delegate animation name is set on the anchor before its press animation plays; for
        // any other input type nothing is played.
        switch (Exporer.CurrentInput)
        {
            case global::Explore_Movement.InputType.MouseAndKey:
                PrompDeler.DelegateAnim = DelegateAnims[0];
                OwnAmminator.Play(HittedAnims[0]);
                PrompAmminator.Play(PressAnims[0]);
                break;
            case global::Explore_Movement.InputType.PcController:
                PrompDeler.DelegateAnim = DelegateAnims[1];
                OwnAmminator.Play(HittedAnims[0]);
                PrompAmminator.Play(PressAnims[1]);
                break;
        }
    }


    /// <summary>
    /// Each key maps to one anchor by name; GameObject.Find returns null when no active object has
    /// that name.
    /// </summary>
    GameObject AnchorFindingMethod(GameObject Turner)
    {
        switch (AllocatedKey)
        {
            case (SensitiveKeys.XorLeft):
                Turner = GameObject.Find("Anchor 1");
                break;
            case (SensitiveKeys.AorDown):
                Turner = GameObject.Find("Anchor 2");
                break;
            case (SensitiveKeys.YorUp):
                Turner = GameObject.Find("Anchor 3");
                break;
            case (SensitiveKeys.BorRight):
                Turner = GameObject.Find("Anchor 4");
                break;
        }
        // If AllocatedKey matches none of the cases, the passed-in object is returned unchanged.
        return Turner;
    }




}
