/*
 * Restarts the current clip on this object's tk2dSpriteAnimator each time it completes, by hooking
 * RepeatClipper to AnimationCompleted every frame, so any clip loops.
 */
using UnityEngine;

public class MakeContinuosPlay : MonoBehaviour
{
    tk2dSpriteAnimator Amminator;

    // Use this for initialization
    void Start ()
    {
        Amminator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        Amminator.AnimationCompleted = RepeatClipper;
    }

    public void RepeatClipper(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.Play();
    }
}
