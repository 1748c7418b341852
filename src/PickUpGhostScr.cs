/*
 * Animates a helper that flies to a hat, carries it to a spot beside a target ghost and flies off,
 * run as a timed state machine. ActivatePickUpM places the helper beside the hat and starts
 * MovingToHat. Each state moves along a straight line from StartPos through MoveToM, and when its
 * end time passes it takes the hat, drops it, or teleports to FarAwayPos and idles. MakeLeaveM and
 * MakeLeave2M let other code end the trip early by dropping the hat. Values and Anims are read by
 * index, so they must hold at least seventeen and six entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PickUpGhostScr : MonoBehaviour
{
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;

    GameObject PlayerS;
    Explore_Movement Explorer;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Animation names by index: 0 and 1 are the side pair for approaching and for leaving after a
    /// drop, 2 and 3 the carrying pair, 4 and 5 the early-leave pair.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Timing and tuning slots by index. Slot 0 is the current leg's end time, 1 its start time,
    /// and 8 the current time, which MoveToM overwrites with the leg's 0-to-1 progress. The other
    /// slots are offsets and duration ranges read by the state methods.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    GameObject CurrHat;
    PartyGhostHatScr CurrHatScr;

    GameObject CurrPartyGhost;
    EnemyHealthPointsScript CurrPartyGhostScr;

    public Vector3 FarAwayPos;

    /// <summary>
    /// Start point of the current straight-line leg; reset whenever a new leg begins.
    /// </summary>
    Vector3 StartPos;
    public Staters CurrState;

    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The state machine does not run until the player and its Explore_Movement have been
        // found.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            // Refreshed every frame before the state method reads it, because MoveToM replaces
            // this slot with a progress fraction.
            Values[8].ParamValue = Time.time;
            switch (CurrState)
            {
                case Staters.FarIdle:                   
                    break;
                case Staters.MovingToHat:
                    MovingToHatM();
                    break;
                case Staters.MovingToDropPos:
                    MovingToDropPosM();
                    break;
                case Staters.Leaving:
                    LeavingM();
                    break;
                case Staters.SadLeave:
                    SadLeaveM();
                    break;
                case Staters.FastLeave:
                    FastLeaveM();
                    break;
                default:
                    break;
            }
        }
    }

    void FastLeaveM()
    {
        // Snaps to FarAwayPos once within 3 units instead of waiting for the leg to finish.
        if (Vector3.Distance(transform.position , FarAwayPos) < 3)
        {
            transform.position = FarAwayPos;
            CurrState = Staters.FarIdle;
        }
        else
        {
            MoveToM(FarAwayPos);
        }
    }

    /// <summary>
    /// Ends the trip early and goes to FastLeave. It plays leave animation 4 if animation 2 or 0
    /// was playing, else 5, starts a new timed leg from the current position, and drops the hat
    /// under gravity.
    /// </summary>
    public void MakeLeave2M()
    {
        if (Minator.IsPlaying(Anims[2].Text) || Minator.IsPlaying(Anims[0].Text))
        {
            Minator.Play(Anims[4].Text);
        }
        else
        {
            Minator.Play(Anims[5].Text);
        }
        StartPos = transform.position;
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
        CurrHat.GetComponent<Rigidbody>().useGravity = true;
        CurrHatScr.CurrState = PartyGhostHatScr.Staters.Falling;
        CurrState = Staters.FastLeave;
    }

    /// <summary>
    /// Drifts from StartPos by the offset in Values 15 and 16, to the right while animation 4
    /// plays, until the leg time runs out, then teleports to FarAwayPos.
    /// </summary>
    void SadLeaveM()
    {
        Vector3 TargetPos = StartPos;
        if (Minator.IsPlaying(Anims[4].Text))
        {
            TargetPos = new Vector3(TargetPos.x + Values[15].ParamValue, TargetPos.y + Values[16].ParamValue, transform.position.z);
        }
        else
        {
            TargetPos = new Vector3(TargetPos.x - Values[15].ParamValue, TargetPos.y + Values[16].ParamValue, transform.position.z);
        }
        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            transform.position = FarAwayPos;
            CurrState = Staters.FarIdle;
        }
        else
        {
            MoveToM(TargetPos);
        }
    }

    /// <summary>
    /// Same drop as MakeLeave2M, but ends in SadLeave, which leaves on a timer rather than by
    /// distance.
    /// </summary>
    public void MakeLeaveM()
    {
        StartPos = transform.position;

        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);

        if (Minator.IsPlaying(Anims[2].Text) || Minator.IsPlaying(Anims[0].Text))
        {
            Minator.Play(Anims[4].Text);
        }
        else
        {
            Minator.Play(Anims[5].Text);
        }
        CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
        CurrHat.GetComponent<Rigidbody>().useGravity = true;
        CurrHatScr.CurrState = PartyGhostHatScr.Staters.Falling;
        CurrState = Staters.SadLeave;
    }

    /// <summary>
    /// After the drop, heads for a point offset from the target ghost by Values 15 and 16, and
    /// teleports to FarAwayPos once the end time passes.
    /// </summary>
    void LeavingM()
    {
        Vector3 TargetPos = CurrPartyGhost.transform.position;
        if (Minator.IsPlaying(Anims[0].Text))
        {
            TargetPos = new Vector3(TargetPos.x + Values[15].ParamValue, TargetPos.y + Values[16].ParamValue, transform.position.z);
        }
        else
        {
            TargetPos = new Vector3(TargetPos.x - Values[15].ParamValue, TargetPos.y + Values[16].ParamValue, transform.position.z);
        }
        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            transform.position = FarAwayPos;
            CurrState = Staters.FarIdle;
        }
        else
        {
            MoveToM(TargetPos);
        }
    }

    /// <summary>
    /// Carries the hat toward the target ghost, offset by Values 11 and 12. When the leg ends it
    /// picks the matching leave animation, releases the hat to fall and switches to Leaving.
    /// </summary>
    void MovingToDropPosM()
    {
        Vector3 TargetPos = CurrPartyGhost.transform.position;
        if (Minator.IsPlaying(Anims[2].Text))
        {
            TargetPos = new Vector3(TargetPos.x + Values[11].ParamValue, TargetPos.y + Values[12].ParamValue, transform.position.z);
        }
        else
        {
            TargetPos = new Vector3(TargetPos.x - Values[11].ParamValue, TargetPos.y + Values[12].ParamValue, transform.position.z);
        }
        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            StartPos = transform.position;

            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);
            if (Minator.IsPlaying(Anims[2].Text))
            {
                Minator.Play(Anims[0].Text);
            }
            else
            {
                Minator.Play(Anims[1].Text);
            }
            CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CurrHat.GetComponent<Rigidbody>().useGravity = true;
            CurrHatScr.CurrState = PartyGhostHatScr.Staters.Falling;
            CurrState = Staters.Leaving;
        }
        else
        {
            // KeepHatHoldedM runs after the move so the hat follows this frame's new position.
            MoveToM(TargetPos);
            KeepHatHoldedM();
        }
    }

    /// <summary>
    /// Pins the hat at Values 6 and 7 from the helper, the reverse of the approach offset, so the
    /// hat keeps the position it had relative to the helper at pickup.
    /// </summary>
    void KeepHatHoldedM()
    {
        Vector3 HoldPos = transform.position;
        if (Minator.IsPlaying(Anims[2].Text))
        {
            HoldPos = new Vector3(HoldPos.x - Values[6].ParamValue, HoldPos.y - Values[7].ParamValue, CurrHat.transform.position.z);
        }
        else
        {
            HoldPos = new Vector3(HoldPos.x + Values[6].ParamValue, HoldPos.y - Values[7].ParamValue, CurrHat.transform.position.z);
        }
        CurrHat.transform.position = HoldPos;
    }

    /// <summary>
    /// Flies to a point beside the hat, offset by Values 6 and 7. When the leg ends it plays the
    /// carrying animation for its side, turns off the hat's gravity, marks the hat BeingBrought and
    /// starts a carrying leg timed by Values 9 and 10.
    /// </summary>
    void MovingToHatM()
    {
        Vector3 TargetPos = CurrHat.transform.position;
        if (Minator.IsPlaying(Anims[0].Text))
        {
            TargetPos = new Vector3(TargetPos.x + Values[6].ParamValue, TargetPos.y + Values[7].ParamValue, transform.position.z);
        }
        else
        {
            TargetPos = new Vector3(TargetPos.x - Values[6].ParamValue, TargetPos.y + Values[7].ParamValue, transform.position.z);
        }
        if (Values[8].ParamValue > Values[0].ParamValue)
        {
            StartPos = transform.position;

            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);
            if (Minator.IsPlaying(Anims[0].Text))
            {
                Minator.Play(Anims[2].Text);
            }
            else
            {
                Minator.Play(Anims[3].Text);
            }
            CurrHat.GetComponent<Rigidbody>().useGravity = false;
            CurrHat.GetComponent<Rigidbody>().velocity = Vector3.zero;
            CurrHatScr.CurrState = PartyGhostHatScr.Staters.BeingBrought;
            CurrState = Staters.MovingToDropPos;
        }
        else
        {
            MoveToM(TargetPos);
        }
    }

    /// <summary>
    /// Linear tween where progress is the clamped fraction of the leg time elapsed: start 10, end
    /// 14 and time 11 give 0.25, a quarter of the way from StartPos. StartPos stays fixed while the
    /// target is re-read each frame, so the path bends toward a moving target.
    /// </summary>
    void MoveToM(Vector3 TargetPos)
    {
        Values[8].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[8].ParamValue);
        transform.position = Vector3.Lerp(StartPos, TargetPos, Values[8].ParamValue);
    }

    /// <summary>
    /// Entry point: remembers the ghost and hat, and places the helper beside the hat on the side
    /// away from the ghost. For example, hat x 5, ghost x 2 and Values 2 of 4 start it at x 9,
    /// raised by Values 3 and moved 0.0001 toward negative z.
    /// </summary>
    public void ActivatePickUpM(GameObject TargetGhost, PartyGhostHatScr TargetHatScr)
    {
        CurrPartyGhost = TargetGhost;
        CurrPartyGhostScr = CurrPartyGhost.GetComponent<EnemyHealthPointsScript>();
        CurrHatScr = TargetHatScr;
        CurrHat = CurrHatScr.gameObject;
        Vector3 TargetPos = CurrHat.transform.position;
        StartPos = new Vector3(TargetPos.x + (Values[2].ParamValue * (TargetPos.x > CurrPartyGhost.transform.position.x ? 1 : -1)), TargetPos.y + Values[3].ParamValue, TargetPos.z - 0.0001f);
        transform.position = StartPos;

        Values[1].ParamValue = Time.time;
        // Approach duration is random between Values 4 and 5.
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);

        // Animation 0 plays when the helper starts to the right of the hat and 1 when it starts to
        // the left; later states test for 0 to know which side they are on.
        if (transform.position.x > CurrHat.transform.position.x)
        {
            Minator.Play(Anims[0].Text);
        }
        else
        {
            Minator.Play(Anims[1].Text);
        }

        CurrState = Staters.MovingToHat;
    }

    public enum Staters
    {
        FarIdle,
        MovingToHat,
        MovingToDropPos,
        Leaving,
        SadLeave,
        FastLeave
    }
}
