/*
 * Schedules a recurring announcement. After a random wait an intro clip plays, then the
 * LosTerrybles object is shown until its boss script goes from Talking back to Waiting. An outro
 * clip then plays and the wait restarts. Values[2] mirrors Time.time each frame, Values[1] holds
 * when the current phase began, Values[0] holds its deadline, and Values[3]–[4] give the random
 * wait range. Outside Awaiting, FailsafeM runs before each phase and aborts back to Awaiting if
 * the player leaves the Exploring or lava boarding states.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PublicAnnouncementManagerScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public enum Staters { Starting, Awaiting, AwaitingLosTerrybles, LosTerryblesTalking, PlayingIntro, PlayingOuttro }
    public Staters CurrState;
    private Explore_Movement Explorer;
    public GameObject LosTerryblesObjt;
    private LosTerryblesBossScr LosTerryblesSCr;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        CurrState = Staters.Starting;
        LosTerryblesSCr = LosTerryblesObjt.GetComponent<LosTerryblesBossScr>();
        // Example: at time 5 with Values[3]=20 and Values[4]=40, the first announcement can start
        // between 25 and 45.
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        CurrState = Staters.Awaiting;
    }

    void Update()
    {
        // Refreshed before any phase runs, so every comparison below uses this frame's time.
        Values[2].ParamValue = Time.time;
        switch (CurrState)
        {
            case Staters.Awaiting:
                AwaitingM();
                break;
            // FailsafeM goes first. If Values[3] is not negative, an abort pushes Values[0] past
            // the current time, so the intro handler does not also fire this frame.
            case Staters.PlayingIntro:
                FailsafeM();
                PlayingIntroM();
                break;
            case Staters.AwaitingLosTerrybles:
                FailsafeM();
                AwaitingTerryblesM();
                break;
            case Staters.LosTerryblesTalking:
                FailsafeM();
                LosTerryblesTalkingM();
                break;
            case Staters.PlayingOuttro:
                FailsafeM();
                PlayingOutroM();
                break;
            default: break;
        }
    }
    private void FailsafeM()
    {
        // The first call only fills Explorer; the state check starts on a later frame.
        if (Explorer ==null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
        else
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Exploring && Explorer.Over_State
!= Explore_Movement.Player_States.LavaBoarding && Explorer.Over_State != Explore_Movement.Player_States.LavaBoardingDamage)
            {
                // Aborting hides the object and starts a fresh random wait.
                LosTerryblesObjt.SetActive(false);
                MakeWaitingM();
            }
        }
    }
    private void MakeWaitingM()
    {
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        CurrState = Staters.Awaiting;
    }
    private void PlayingOutroM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakeWaitingM();
        }
    }
    private void LosTerryblesTalkingM()
    {
        if (LosTerryblesSCr.CurrState == LosTerryblesBossScr.States.Waiting)
        {
            LosTerryblesObjt.SetActive(false);
            Values[1].ParamValue = Values[2].ParamValue;
            // With no outro clip, the phase still lasts one second.
            if (Sounds[1].Clip != null)
            {
                Values[0].ParamValue = Values[1].ParamValue + Sounds[1].Clip.length;
            }
            else
            {
                Values[0].ParamValue = Values[1].ParamValue + 1; 
            }
            Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
            CurrState = Staters.PlayingOuttro;
        }
    }
    private void AwaitingTerryblesM()
    {
        // The object shown at the end of the intro advances the phase only once its own script
        // reports Talking.
        if (LosTerryblesSCr.CurrState == LosTerryblesBossScr.States.Talking)
        {
            CurrState = Staters.LosTerryblesTalking;
        }
    }
    private void PlayingIntroM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            LosTerryblesObjt.SetActive(true);
            CurrState = Staters.AwaitingLosTerrybles;
        }
    }
    private void AwaitingM()
    {
        // Once the wait has passed, this keeps checking each frame until the player is in an
        // allowed state. A player in another state delays the announcement rather than skipping
        // it.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (Explorer ==null)
            {
                Explorer = Trackingtong.ExploreFiller(Explorer);
            }
            else
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State ==
                    Explore_Movement.Player_States.LavaBoarding || Explorer.Over_State == Explore_Movement.Player_States.LavaBoardingDamage )
                {
                    Values[1].ParamValue = Values[2].ParamValue;
                    // The intro phase lasts exactly the clip's length, after which PlayingIntroM
                    // shows the object.
                    Values[0].ParamValue = Values[1].ParamValue + Sounds[0].Clip.length;
                    Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                    CurrState = Staters.PlayingIntro;
                }
            }
        }
    }
}
