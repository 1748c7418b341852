/*
 * Drives one floating hand of an enemy in combat. Each frame, once the player is found,
 * StatesSetterM maps the enemy's combat state onto the hand's state, then the sprite flip and
 * animation follow that state and the matching state method moves the hand. Idle bobs the hand
 * beside the enemy on a randomly timed curve, and MovingIn lerps it to a holding spot beside the
 * player. On arrival it switches to Holding or Attacking, which pin the hand to the player and
 * drive the player's fight states. Released hovers at a separate offset and returns the player to
 * Selecting. When the enemy's health script is disabled, the hand detaches and falls until a floor
 * is hit. Values holds shared timers and tuning by the indices listed below.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItormonHandScr : MonoBehaviour
{
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;

    public GameObject Enem;
    EnemyHealthPointsScript EnemScr;
    tk2dSprite EnemSpritter;

    public GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// IdleBaseVect, HoldingPos and ReleasePos are written for the right hand; the left hand
    /// mirrors x. The idle offset is relative to the enemy, and the other two are relative to the
    /// player.
    /// </summary>
    public Vector3 IdleBaseVect;
    public Vector3 HoldingPos;
    public Vector3 ReleasePos;
    public AnimationCurve FloatCurver;
    Vector3 TargetPooser;
    /// <summary>
    /// Lerp fraction towards zero velocity applied on each collision-stay call while Dropped.
    /// </summary>
    public float BrakesLerpSpeed;

    public Staters CurrState;
    public Sides HandSide;

    /// <summary>
    /// Layer mask and length of the downward linecast DroppingM uses to find a floor.
    /// </summary>
    public LayerMask FallMask;
    public float LineDist;
    RaycastHit Hitts;

    public List<StringsBuilder> Anims = new List<StringsBuilder>();

    /// <summary>
    /// Must hold at least 11 entries. Index 2 is overwritten with Time.time every frame, indices 0,
    /// 1 and 7 are written by CurverM, and index 8 is forced in Start.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /*
     [0] ->CurveaEndTimer
     [1] ->CurveaStartTimer
     [2] ->TimeNow
    [3] ->BorderLimiter
    [4] ->RandomAddMinT
    [5] ->RandomAddMaxT
    [6] ->ReadFloat
    [7] -> BumpCoef

    [8] ->IdleDecelLerp
    [9] ->MovingInLerp
    [10] ->ReleasedLerp
        */

    private void OnCollisionStay(Collision Detektor)
    {
        if (CurrState == Staters.Dropped)
        {
            GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, Vector3.zero,
                BrakesLerpSpeed);
            GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity, Vector3.zero,
                BrakesLerpSpeed);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Overrides any Inspector value, so idle movement always closes 10% of the remaining gap
        // per frame.
        Values[8].ParamValue = 0.1f;

        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        EnemScr = Enem.GetComponent<EnemyHealthPointsScript>();
        EnemSpritter = Enem.GetComponent<tk2dSprite>();
        // Npc set in the Inspector is kept, and StatesSetterM never changes it, so such a hand
        // bobs idly for good.
        if (CurrState != Staters.Npc)
        {
            CurrState = Staters.Idle;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Nothing else runs until a player is found, and the search repeats each frame.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            if (PlayerS != null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            StatesSetterM();
            // Stored before the state methods run so that CurverM compares against this frame's
            // time.
            Values[2].ParamValue = Time.time;
            SpritterControlM();
            AnimsControlM();
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.MovingIn:
                    MovingInM();
                    break;
                case Staters.Holding:
                    HoldingM();
                    break;
                case Staters.Released:
                    ReleasedM();
                    break;
                case Staters.Attacking:
                    AttackingM();
                    break;
                case Staters.Dropped:
                    DroppedM();
                    break;
                case Staters.Dropping:
                    DroppingM();
                    break;
                case Staters.Npc:
                    IdleM();
                    break;
            }
        }
    }

    void StatesSetterM()
    {
        // Npc, Dropped and Dropping are never left through this method.
        if (CurrState != Staters.Npc && CurrState != Staters.Dropped && CurrState != Staters.Dropping)
        {
            // While the enemy's health script is enabled, the hand follows combat; once it is
            // disabled, the hand drops.
            if (EnemScr.enabled)
            {
                if (CurrState == Staters.Dropped || CurrState == Staters.Dropping)
                {
                    CurrState = Staters.Idle;
                }

                if (CurrState == Staters.Attacking
                    && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut)
                {
                    Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
                    CurrState = Staters.Holding;
                }

                if (EnemScr.InCombat == false)
                {
                    if (CurrState != Staters.Idle)
                    {
                        CurrState = Staters.Idle;
                    }
                }
                else if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn
    && EnemScr.gameObject.GetComponentInChildren<ItormonIconsManagerScr>().CurrState == ItormonIconsManagerScr.Staters.AwaitingAttack
    || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Tired
    || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned
    || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveIn
    || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking)
                {
                    // && binds before ||, so the AwaitingAttack test only qualifies MovingIn.
                    // Tired, Stunned, SecondMoveIn and OtherAttacking release the hand on their
                    // own.
                    if (CurrState != Staters.Released)
                    {
                        CurrState = Staters.Released;
                    }
                }
                else if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut)
                {
                    // MovingOut sends the hand in to attack, and an Attacking hand is left alone.
                    if (CurrState != Staters.MovingIn && CurrState != Staters.Attacking)
                    {
                        CurrState = Staters.MovingIn;
                    }
                }
                else
                {
                    // Any other combat state sends the hand in to hold, and a hand already holding
                    // is left alone.
                    if (CurrState != Staters.Holding && CurrState != Staters.MovingIn)
                    {
                        CurrState = Staters.MovingIn;
                    }
                }
            }
            else
            {
                if (CurrState != Staters.Dropped && CurrState != Staters.Dropping)
                {
                    CurrState = Staters.Dropped;
                }
            }
        }
    }

    void DroppingM()
    {
        // Only a Floor-tagged hit ends the fall: the collider, velocity and gravity are all
        // switched off so the hand rests there. The state stays Dropping, so the linecast repeats
        // each frame.
        if (Physics.Linecast(transform.position, transform.position + -transform.up * LineDist, out Hitts, FallMask))
        {
            if (Hitts.collider.tag == "Floor")
            {
                GetComponent<Collider>().enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
            }
        }
    }

    /// <summary>
    /// One-frame transition: it unparents the hand so it stops following a parent, starts a gravity
    /// fall, then hands over to DroppingM.
    /// </summary>
    void DroppedM()
    {
        if (transform.parent != null)
        {
            transform.parent = null;
        }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().useGravity = true;
        CurrState = Staters.Dropping;
    }


    /// <summary>
    /// On the first frame this forces the player into OtherFigthing. On the next frame it sets
    /// HoldHurting and plays the hurt sound, which happens once because the state then matches.
    /// When the enemy leaves MovingOut, the sound stops and the hand returns to Holding.
    /// </summary>
    void AttackingM()
    {
        KeepAtRetainPosM();
        if (Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
        {
            Explorer.Fight_States = Explore_Movement.Fighting_States.OtherFigthing;
        }
        else if (Explorer.CurrOtherCombatState != Explore_Movement.OtherCombatStates.HoldHurting)
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), EnemScr.Sounds[12].Clip);
            Explorer.CurrOtherCombatState = Explore_Movement.OtherCombatStates.HoldHurting;
        }
        if (EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut)
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrState = Staters.Holding;
        }
    }

    void ReleasedM()
    {
        TargetPooser = ReleasePos;
        switch (HandSide)
        {
            case Sides.LeftHand:
                TargetPooser = new Vector3(-TargetPooser.x, TargetPooser.y, TargetPooser.z);
                break;
        }
        // The small negative z nudge keeps the hand at a slightly different depth from the player.
        TargetPooser += PlayerS.transform.position;
        TargetPooser += new Vector3(0, 0, -0.0001f);

        CurverM();

        // CurverM writes the curve value into index 7 and index 6 scales it: index 6 at 0.2 with a
        // curve value of 0.5 raises the target by 0.1.
        TargetPooser = new Vector3(TargetPooser.x, TargetPooser.y + (Values[6].ParamValue * Values[7].ParamValue),
            TargetPooser.z);

        MoveToPosM(TargetPooser, Values[10].ParamValue);
        // Moves the player from OtherFigthing back to Selecting with one grab sound. SoundedGrab
        // resets once the player is out of OtherFigthing, so the next release plays it again.
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
        {
            if (SoundedGrab == false)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, EnemScr.Sounds[2].Clip);
                SoundedGrab = true;
            }
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
        }
        else
        {
            SoundedGrab = false;
        }
    }

    void HoldingM()
    {
        KeepAtRetainPosM();

        // Forces the player into OtherFigthing with a single grab sound, unless the player is
        // already there or Starting.
        if (Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing
            && Explorer.Fight_States != Explore_Movement.Fighting_States.Starting)
        {
            if (SoundedGrab == false)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, EnemScr.Sounds[2].Clip);
                SoundedGrab = true;
            }
            Explorer.Fight_States = Explore_Movement.Fighting_States.OtherFigthing;
        }
        else
        {
            // Cancels any upward input or velocity each frame so the player cannot rise out of the
            // grip.
            if (Explorer.MovementVector.y > 0 || PlayerS.GetComponent<Rigidbody>().velocity.y > 0)
            {
                Explorer.MovementVector.y = 0;
                PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }

            // HoldBurnt is kept if already set; any other sub-state becomes HoldBlocked.
            if (Explorer.CurrOtherCombatState != Explore_Movement.OtherCombatStates.HoldBlocked
                && Explorer.CurrOtherCombatState != Explore_Movement.OtherCombatStates.HoldBurnt)
            {
                Explorer.CurrOtherCombatState = Explore_Movement.OtherCombatStates.HoldBlocked;
            }
            SoundedGrab = false;
        }
    }

    /// <summary>
    /// Snaps the hand directly rather than lerping, so it stays rigidly at the mirrored HoldingPos.
    /// </summary>
    void KeepAtRetainPosM()
    {
        switch (HandSide)
        {
            case Sides.LeftHand:
                transform.position = PlayerS.transform.position +
                                     new Vector3(-HoldingPos.x, HoldingPos.y, -0.0001f);
                break;
            case Sides.RightHand:
                transform.position = PlayerS.transform.position + new Vector3(HoldingPos.x, HoldingPos.y, -0.0001f);
                break;
        }
    }

    void MovingInM()
    {
        TargetPooser = HoldingPos;
        switch (HandSide)
        {
            case Sides.LeftHand:
                TargetPooser = new Vector3(-TargetPooser.x, TargetPooser.y, TargetPooser.z);
                break;
        }
        TargetPooser += PlayerS.transform.position;
        TargetPooser += new Vector3(0, 0, -0.0001f);

        // MoveToPosM reports arrival, which picks attacking or holding by the enemy's combat state
        // at that moment.
        if (MoveToPosM(TargetPooser, Values[9].ParamValue))
        {
            if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut)
            {
                CurrState = Staters.Attacking;
            }
            else
            {
                CurrState = Staters.Holding;
            }
        }
    }

    void IdleM()
    {
        CurverM();

        TargetPooser = new Vector3(IdleBaseVect.x, IdleBaseVect.y + (Values[6].ParamValue * Values[7].ParamValue), 0);

        switch (HandSide)
        {
            case Sides.LeftHand:
                TargetPooser = new Vector3(-TargetPooser.x, TargetPooser.y, TargetPooser.z);
                break;
        }
        TargetPooser += Enem.transform.position;
        // The z nudge changes sign with the enemy's facing, so the two hands swap depth when the
        // enemy turns.
        if (EnemSpritter.FlipX == false)
        {
            switch (HandSide)
            {
                case Sides.LeftHand:
                    TargetPooser += new Vector3(0, 0, -0.0001f);
                    break;
                case Sides.RightHand:
                    TargetPooser += new Vector3(0, 0, 0.0001f);
                    break;
            }
        }
        else
        {
            switch (HandSide)
            {
                case Sides.LeftHand:
                    TargetPooser += new Vector3(0, 0, 0.0001f);
                    break;
                case Sides.RightHand:
                    TargetPooser += new Vector3(0, 0, -0.0001f);
                    break;
            }
        }
        MoveToPosM(TargetPooser, Values[8].ParamValue);
    }

    /// <summary>
    /// When the current time passes the segment end, a new segment starts now with a random length
    /// between indices 4 and 5. The curve is then sampled at the fraction elapsed: start 10, end 12
    /// and now 11 give FloatCurver at 0.5.
    /// </summary>
    void CurverM()
    {
        if (Values[2].ParamValue >= Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        }

        Values[7].ParamValue = FloatCurver.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
    }


    /// <summary>
    /// Returns true when the hand lies inside a square of half-width index 3 around the target,
    /// ignoring z; otherwise it moves a fraction Speed of the gap and returns false that frame.
    /// Each step covers a fixed fraction of the remaining gap, so arrival relies on index 3 being
    /// positive.
    /// </summary>
    bool MoveToPosM(Vector3 ToPos, float Speed)
    {
        bool ENeded = false;
        Vector3 FromPos = transform.position;
        if (FromPos.x >= ToPos.x - Values[3].ParamValue && FromPos.x <= ToPos.x + Values[3].ParamValue
            && FromPos.y >= ToPos.y - Values[3].ParamValue && FromPos.y <= ToPos.y + Values[3].ParamValue)
        {
            ENeded = true;
        }
        else
        {
            FromPos = Vector3.Lerp(FromPos, ToPos, Speed);
            transform.position = FromPos;
        }
        return ENeded;
    }

    /// <summary>
    /// Dropping and Npc are not listed, so the last animation started keeps playing.
    /// </summary>
    void AnimsControlM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
                break;
            case Staters.MovingIn:
                Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
                break;
            case Staters.Released:
                Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
                break;
            case Staters.Holding:
                Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
                break;
            case Staters.Attacking:
                Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
                break;
            case Staters.Dropped:
                Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
                break;
        }
    }

    /// <summary>
    /// While Idle the hand mirrors the enemy's facing. Otherwise it flips once when it reaches or
    /// passes the player's x, and Flipper is never reset here, so the facing then stays fixed.
    /// </summary>
    void SpritterControlM()
    {
        if (CurrState == Staters.Idle)
        {
            Spritter.FlipX = EnemSpritter.FlipX;
        }
        else
        {
            if (Flipper == false)
            {
                switch (HandSide)
                {
                    case Sides.LeftHand:
                        if (transform.position.x <= PlayerS.transform.position.x)
                        {
                            Spritter.FlipX = false;
                            Flipper = true;
                        }
                        break;
                    case Sides.RightHand:
                        if (transform.position.x >= PlayerS.transform.position.x)
                        {
                            Spritter.FlipX = true;
                            Flipper = true;
                        }
                        break;
                }
            }
        }
    }

    bool Flipper;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Ensures the grab sound plays once per entry into the grab handling.
    /// </summary>
    bool SoundedGrab;

    public enum Staters
    {
        Idle = 0,
        Holding = 1,
        Released = 2,
        Attacking = 3,
        Dropped = 5,
        MovingIn = 6,
        Dropping = 7,
        Npc = 8,
    }

    public enum Sides
    {
        LeftHand,
        RightHand
    }
}
