using UnityEngine;
//used for AnimCompleteDelegates
//connects to tk2dSpriteAnimator via Animator
public class ScreechPlayerScript : MonoBehaviour {
	//clip to play
	public string PlayClip;
	tk2dSpriteAnimator Scheechinator;
	//makes the animevent for disabling the script.
	void DisablerDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		this.enabled =false;
	}
	void OnEnable()
	{
		//shortcut to spriteanimator
		if (Scheechinator == null)
		{
			// Cached once, so reuse after pooling does not look the component up again.
			Scheechinator =GetComponent<tk2dSpriteAnimator>();;
		}
		//plays animation
		Scheechinator.Play(PlayClip);
	}
	//after the animation completes, disable this script.
	void Update () 
	{
		// Reassigned every frame; it is set before the clip completes, so the script disables
		// itself when the clip ends and plays again on the next enable.
		Scheechinator.AnimationCompleted = DisablerDelegate;
	}
}
