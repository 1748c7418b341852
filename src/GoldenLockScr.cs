/*
 * Plays a lock animation sequence with tk2d: idle, opening, a timed run of pooled explosions, then
 * a final burst animation, after which the object is deactivated. Opening starts when CurrState is
 * set to Opening from outside. Its completion callback schedules the explosion deadline and moves
 * to PreBooming. Values holds both tuning numbers and live timers: 0 is the deadline, 1 the next
 * spawn time, 2 the current time and 7 the growing depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldenLockScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private tk2dSpriteAnimator Minator;
    public Component ExplosionFab;
    public string IdleAnim;
    public string OpeningAnim;
    public string BoomAnim;
    public AudioClip ExplodingSound;
    public enum Staters
    {
        Idle,
        Opening,
        Booming,
        Done,
        PreBooming
    }
    public Staters CurrState;
    // Use this for initialization
    void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        // The pool must exist before PreBoomingM spawns from it.
        ObjectPool.CreatePool<Component>(ExplosionFab);
        CurrState = Staters.Idle;
    }
    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                MakeIfNotPlayingM(IdleAnim);
                break;
            case Staters.Opening:
                // The callback is set only once the clip reports playing, and it is replaced each
                // frame, so exactly one handler is ever attached.
                if (MakeIfNotPlayingM(OpeningAnim))
                {
                    Minator.AnimationCompleted = OpeningDelgator;
                }
                break;
            case Staters.Booming:
                if (MakeIfNotPlayingM(BoomAnim))
                {
                    Minator.AnimationCompleted = BoomingDelgator;
                }
                break;
            case Staters.PreBooming:
                PreBoomingM();
                break;
            case Staters.Done:
                break;
            default:
                break;
        }
    }
    void BoomingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // The state check keeps a late completion from another clip from ending the sequence.
        if (CurrState == Staters.Booming)
        {
            CurrState = Staters.Done;
            this.gameObject.SetActive(false);
        }
    }
    void PreBoomingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackingtong.PlayOneShotOnSecondary(ExplodingSound);
            CurrState = Staters.Booming;
        }else
        {
            if (Values[2].ParamValue > Values[1].ParamValue)
            {
                Vector3 ExplPos = transform.position;
                ExplPos += transform.right * Random.Range(-Values[8].ParamValue, Values[8].ParamValue);
                ExplPos += transform.up * Random.Range(-Values[9].ParamValue, Values[9].ParamValue);
                // The explosion is pushed behind the lock by the current depth, which then grows
                // by Values[10] per spawn: with step 0.5, spawns land 0.5, 1.0, 1.5 and so on
                // behind.
                ExplPos -= transform.forward * Values[7].ParamValue;

                Values[7].ParamValue += Values[10].ParamValue;
                ObjectPool.Spawn(ExplosionFab, ExplPos);
                // The next spawn waits a random gap between Values[5] and Values[6] seconds.
                Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            }
        }
    }

    void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState == Staters.Opening)
        {
            Values[2].ParamValue = Time.time;
            // Example: at time 10 with Values[3] of 2 and Values[4] of 3, the burst starts between
            // 12 and 13 seconds.
            Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            Values[7].ParamValue = Values[10].ParamValue;
            CurrState = Staters.PreBooming;
        }
    }

    bool MakeIfNotPlayingM(string Anims)
    {
        bool Done = false;
        // Returns true only when the clip is already playing; otherwise it starts the clip and
        // reports false for that frame.
        if (Minator.IsPlaying(Anims) == false)
        {
            Minator.Play(Anims);
        }else
        {
            Done = true;
        }
        return Done;
    }
}
