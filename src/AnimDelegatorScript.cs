/*
 * When the sprite's current animation completes, plays the clip named DelegateAnim, so one
 * animation chains into the next.
 */
using UnityEngine;

public class AnimDelegatorScript : MonoBehaviour {
	private tk2dSpriteAnimator Amminator;

	public string DelegateAnim;

	// Use this for initialization
	void Start () {
		Amminator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Assigning replaces any other completion handler on this animator.
		Amminator.AnimationCompleted = AnimDelegator;
	}

	void AnimDelegator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		if (DelegateAnim != null) {
			Amminator.Play (DelegateAnim);
		}
	}

}
