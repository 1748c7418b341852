/*
 * Plays the opening scene as a state machine run from Update, with CurrState as the shared state.
 * First a full-screen texture fades out. A coroutine then opens the door with a sound, and the
 * hero is walked left to a set x before dialogue starts. Values and Clips are read by fixed index,
 * so Values needs at least three entries and Clips at least two. When the dialog component on this
 * object turns itself off, control, the hero's GUI components and camera following are handed
 * back, and this manager disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;
using UnityEngine.UI;

public class FirstIntroManager : MonoBehaviour
{
    public GameObject Hero;
    Explore_Movement Explorer;
    tk2dSpriteAnimator HeroAmminator;
    Character_Follow CameraMan;
    public GameObject FirstDoor;

    DialogScript Dialogger;

    /// <summary>
    /// Read by index: 0 is the delay before the door opens, 1 is the x position the hero stops at,
    /// and 2 is the wait after the door opens before the hero moves.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Texture2D Filter;
    Color Colorer = Color.white;

    /// <summary>
    /// Index 0 plays when the door opens and index 1 when it closes.
    /// </summary>
    public List<AudioClipsBuilder> Clips = new List<AudioClipsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum ManagerStates
    {
        Starting,
        MovingHero,
        Talking,
        Done
    };

    public ManagerStates CurrState;

    /// <summary>
    /// Keeps IdleM from starting WaitToMove more than once, since IdleM runs every frame after the
    /// fade ends.
    /// </summary>
    bool Tarter=false;
    // Start is called before the first frame update
    void Awake()
    {
        Tarter = false;
        Colorer.a = 1;
        CurrState = ManagerStates.Starting;
        Explorer = Hero.GetComponent<Explore_Movement>();
        Explorer.IsHero = true;
        HeroAmminator = Hero.GetComponent<tk2dSpriteAnimator>();
        Dialogger = (DialogScript)GetComponent(typeof(DialogScript));
        Explorer.left = true;
        Explorer.right = false;
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
    }

    IEnumerator WaitToMove()
    {
        yield return new WaitForSeconds(Values[0].ParamValue);
        FirstDoor.GetComponent<tk2dSpriteAnimator>().Play("Side Door Open");
        Trackingtong.PlayOneShotOnSecondary(Clips[0].Clip);
        yield return new WaitForSeconds(Values[2].ParamValue);
        // Changing the state here lets Update start the walk on the next frame.
        CurrState = ManagerStates.MovingHero;
    }


    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void OnGUI()
    {
        switch (CurrState)
        {
            case ManagerStates.Starting:
            {
                GUI.depth = 0;
                GUI.color = Colorer;
                // Drawn only while Starting, so the overlay stops showing once the hero starts
                // moving.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
                break;
            }
        }
    }
    void UberM()
    {
        switch (CurrState)
        {
            case ManagerStates.Starting:
            {
                IdleM();
                break;
            }
            case ManagerStates.MovingHero:
            {
                MovingHeroM();
                break;
            }
            case ManagerStates.Talking:
            {
                TalkingM();
                break;
            }
        }
    }
    void IdleM()
    {
        if (Colorer.a > 0)
        {
            // The step is per frame, not per second, so from alpha 1 the fade takes about 250
            // frames.
            Colorer.a -= 0.004f;
        }
        else
        {
            if (!Tarter)
            {
                StartCoroutine(WaitToMove());
                Tarter = true;
            }
        }
    }
    void TalkingM()
    {
        // The dialog counts as finished once its component has been disabled.
        if(!Dialogger.enabled)
        {
            Explorer.enabled = true;
            Hero.GetComponent<GuiCharacterElements>().enabled = true;
            Hero.GetComponent<GuiCharacterElements2>().enabled = true;
            Hero.GetComponent<GuiCharacterElements3>().enabled = true;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            // Disabling the manager stops Update, so this hand-back runs only once.
            this.enabled = false;
        }
    }
    void MovingHeroM()
    {
        // The hero runs left while x is above Values[1]. For example, with a target of -3 the hero
        // keeps running until x reaches -3 or less.
        if (Hero.transform.position.x > Values[1].ParamValue)
        {
            if (!HeroAmminator.IsPlaying("Hero L Run"))
            {
                HeroAmminator.Play("Hero L Run");
            }
            Hero.transform.Translate(Vector3.left * Explorer.Movement_Speed * Time.deltaTime);
        }
        else
        {
            if (!HeroAmminator.IsPlaying("Hero L Idle"))
            {
                HeroAmminator.Play("Hero L Idle");
            }
            Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;
            FirstDoor.GetComponent<tk2dSpriteAnimator>().Play("Side Door Close");
            // The collider is switched on right after this check, so the closing sound plays only
            // on the first arrival.
            if(!FirstDoor.GetComponent<Collider>().enabled)
            {
                Trackingtong.PlayOneShotOnSecondary(Clips[1].Clip);
            }
            FirstDoor.GetComponent<Collider>().enabled = true;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            // TalkingM then waits for this component to be disabled again.
            Dialogger.enabled = true;
            CurrState = ManagerStates.Talking;
        }
    }
}
