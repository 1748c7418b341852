/*
 * Plays a tk2d animation every time the object is enabled: the default clip when AnimToPlay is
 * empty, otherwise the named clip. With TurnOff set, Update hooks the animator's completion
 * callback so the object deactivates itself when a clip finishes.
 */
using UnityEngine;

public class PlayAnimOnEnableScr : MonoBehaviour
{
    tk2dSpriteAnimator Minator;

    public string AnimToPlay;

    public bool TurnOff;

    void OnEnable()
    {
        if(Minator == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
        }

        if(AnimToPlay == "")
        {
            Minator.Play();
        }
        else
        {
            Minator.Play(AnimToPlay);
        }
        
    }

    private void Update()
    {
        if(TurnOff)
        {

            Minator.AnimationCompleted = AnimDelgator;
        }
    }
    void AnimDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {

        gameObject.SetActive(false);
    }
}
