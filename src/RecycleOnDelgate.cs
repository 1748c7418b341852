/*
 * Hands this object to ObjectPool.Recycle when its sprite animation completes, and can start the
 * animation whenever it is enabled.
 */
using UnityEngine;

public class RecycleOnDelgate : MonoBehaviour{
	public bool PlayOnWake;
	private tk2dSpriteAnimator Amminator;

	void OnEnable(){
		if(Amminator == null){
			Amminator = GetComponent<tk2dSpriteAnimator>();
		}

		if(PlayOnWake){
			Amminator.Play();
		}
	}

	void Update() {
		// Reassigned every frame, replacing any other AnimationCompleted handler.
		Amminator.AnimationCompleted = RecycleDelgate;
	}

	void RecycleDelgate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clippper){
		ObjectPool.Recycle(this);
	}
}
