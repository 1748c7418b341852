/*
 * Keeps track of whether the player is inside this character's trigger and chooses the character's
 * sprite animations. While idling, a coroutine waits a random time and then plays a random action
 * clip. When that clip ends, the character goes back to idling and the camera switches to
 * following Puzzletarget. Presenting cancels any pending wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzlemamPuzzle1Script : MonoBehaviour
{
    /// <summary>
    /// AtPuzzle shares the value of Presenting (2), so Solved is 3.
    /// </summary>
    public enum PuzzleStates { Waiting, Talking, Presenting, AtPuzzle = Presenting, Solved }
    public enum AnimStates { Idling, Acting, Presenting, Farewell }

    public GameObject TalkIcon;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    GameObject Player;
    public GameObject Puzzletarget;
    bool PlayerHere;

    public string IdleAnim;
    public string[] RandomAnims;
    public float MinTime;
    public float MaxTime;
    public string PresentingAnim;
    public string GoodbyeAnim;
    public tk2dSpriteAnimator Animatoria;

    public Character_Follow CameraMan;

    public PuzzleStates CurrentPuzzleState;
    public AnimStates CuurAnimState;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == Player) { PlayerHere = true; }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == Player) { PlayerHere = false; }
    }
    void Start()
    {
        Animatoria = GetComponent<tk2dSpriteAnimator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        PlayerHere = false;
    }
    void Update()
    {
    }


    void AnimsAdministratorMethod()
    {
        switch (CuurAnimState)
        {
            case AnimStates.Idling:
                if (!Animatoria.IsPlaying(IdleAnim))
                {
                    Animatoria.Play(IdleAnim);
                    StartCoroutine(WaitToActMethod());
                }
                break;
            case AnimStates.Acting:
                // Setting AnimationCompleted with = replaces any earlier handler instead of adding
                // to it.
                Animatoria.AnimationCompleted = ActingCompleteDelegate;
                break;
            case AnimStates.Presenting:
                if (!Animatoria.IsPlaying(PresentingAnim))
                {
                    // Stops a pending WaitToActMethod so it can't change the state to Acting
                    // during the presentation.
                    StopAllCoroutines();
                    Animatoria.AnimationCompleted = PresentingCompleteDelegate;
                    Animatoria.Play(PresentingAnim);
                }
                break;
        }
    }
    void PresentingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        CuurAnimState = AnimStates.Idling;
    }
    void ActingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        CuurAnimState = AnimStates.Idling;
        CameraMan.OtherToFollow = Puzzletarget;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
    }
    IEnumerator WaitToActMethod()
    {
        // The float Random.Range includes both MinTime and MaxTime.
        yield return new WaitForSeconds(Random.Range(MinTime, MaxTime));
        CuurAnimState = AnimStates.Acting;
        // The integer Random.Range excludes Length, so every index is valid. An empty RandomAnims
        // array would throw here.
        Animatoria.Play(RandomAnims[Random.Range(0, RandomAnims.Length)]);
    }
    void IconActivatorMethod()
    {
        bool On = true; bool Off = false;

        switch (PlayerHere)
        {
            case true:
                // The icon is only switched when its active state differs from PlayerHere.
                if (!TalkIcon.activeInHierarchy) { TalkIcon.SetActive(On); }
                break;
            case false:
                if (TalkIcon.activeInHierarchy) { TalkIcon.SetActive(Off); }
                break;
        }
    }

}
