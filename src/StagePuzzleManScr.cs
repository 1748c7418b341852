/*
 * Shows a character that turns to face the player, plays an appearing clip, then runs a per-frame
 * state machine on CurrentState. In Appearing and Talking it re-faces the player every frame.
 * Talking adds an idle/act sub-machine on IdlingState: it loops the idle clip while Idling and,
 * while Acting, points the animator's completion callback at a handler that returns to Idling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StagePuzzleManScr : MonoBehaviour
{  
    private GameObject Player;
    private Explore_Movement PlayerState;
    private tk2dSpriteAnimator Animals;
    private tk2dSprite MainSprite;

    public string AppearingAnim;
    public string IdleAnim;
    public float MinTime;
    public float MaxTime;
    public string[] RandomAnims;
    public bool FrezzesPlayer;
    // Start is called before the first frame update
    void Start()
    {
        // The player must exist under this exact name when Start runs, because the result is used
        // at once and cached for every later frame.
        Player = GameObject.Find("Main Character(Clone)");
        PlayerState = Player.GetComponent<Explore_Movement>();
        MainSprite = GetComponent<tk2dSprite>();
        Animals = GetComponent<tk2dSpriteAnimator>();

        // Uses the same facing rule as LookLeftCheckerMethod2: a player to the right gives FlipX
        // true, e.g. player at x=5 and this object at x=2.
        if(GameObject.Find("Main Character(Clone)").transform.position.x
            > transform.position.x)
        {
            MainSprite.FlipX = true;
        }
        
        Animals.Play(AppearingAnim);
    }

    public enum ImpromptuStates
    {
        Appearing = 0,
        Talking = 1,
        Teleporting = 2,
        Chasquing = 3
    }
    public ImpromptuStates CurrentState;

    public enum IdleStates
    {
        Idling = 0,
        Acting = 1
    }
    public IdleStates IdlingState;
    // Update is called once per frame
    void Update()
    {   
        switch (CurrentState)
        {
            case ImpromptuStates.Appearing:
                LookLeftCheckerMethod2();
                AppearingMethod();
            break;
            case ImpromptuStates.Talking:
                LookLeftCheckerMethod2();
                TalkingMethod();
            break;
        }
    }

    private void KeepPlayerInteractingMethod()
    {
        if(PlayerState.Over_State != Explore_Movement.Player_States.Interacting)
        {
            PlayerState.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }

    private void LookLeftCheckerMethod()
    {
        if(Player.transform.position.x <= transform.position.x)
        {
            if(MainSprite.FlipX != true)
            {
                MainSprite.FlipX = true;
            }
        }else if (Player.transform.position.x > transform.position.x)
        {
            if (MainSprite.FlipX == true)
            {
                MainSprite.FlipX = false;
            }
        }
    }

    /// <summary>
    /// Writes FlipX only when it must change. A player at or left of this x gives false and one
    /// strictly to the right gives true, so an equal x counts as left.
    /// </summary>
    private void LookLeftCheckerMethod2()
    {
        if (Player.transform.position.x <= transform.position.x)
        {
            if (MainSprite.FlipX == true)
            {
                MainSprite.FlipX = false;
            }
        }
        else if (Player.transform.position.x > transform.position.x)
        {
            if (MainSprite.FlipX != true)
            {
                MainSprite.FlipX = true;
            }
        }
    }
    private void AppearingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        if(CurrentState == ImpromptuStates.Appearing)
        {
            CurrentState = ImpromptuStates.Talking;
        }
    }

    private void AppearingMethod()
    {
        
    }

    /// <summary>
    /// Waits a random time of MinTime to MaxTime seconds, then enters Acting and plays one random
    /// clip from RandomAnims; an empty array drops straight back to Idling so the idle loop
    /// continues.
    /// </summary>
    IEnumerator WaitToActTimer()
    {
        float TimeToWait = Random.Range(MinTime, MaxTime);
        yield return new WaitForSeconds(TimeToWait);
        IdlingState = IdleStates.Acting;

        if (RandomAnims.Length > 0)
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays in 0
            // to Length-1.
            Animals.Play(RandomAnims[Random.Range(0, RandomAnims.Length)]);
        } else {
            IdlingState = IdleStates.Idling;
        }
    }

    private void ActingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        IdlingState = IdleStates.Idling;
    }

    private void TalkingMethod()
    {

        switch (IdlingState)
        {
            case IdleStates.Idling:
                // Play runs only when the idle clip isn't already playing, so the loop isn't
                // restarted each frame, and idle resumes as soon as an acting clip ends and the
                // state is back to Idling.
                if(IdleAnim != null && !Animals.IsPlaying(IdleAnim))
                {
                    Animals.Play(IdleAnim);
                }
                break;
            case IdleStates.Acting:
                // Assignment replaces any other completion handler and stays set afterwards, so
                // any later clip completion also sets Idling.
                Animals.AnimationCompleted = ActingCompleteDelegate;
                break;
        }
        
    }
}
