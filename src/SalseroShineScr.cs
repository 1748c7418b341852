/*
 * Plays a one-shot sparkle animation beside its parent sprite, mirroring its local x so it sits on
 * the side the parent faces. It deactivates itself when the clip completes, and each enable
 * repeats the placement and playback.
 */
using UnityEngine;

public class SalseroShineScr : MonoBehaviour {

    public tk2dSprite ParentSpritter;
    tk2dSpriteAnimator Minator;

    // Use this for initialization
    void OnEnable () {

        if (Minator == null) { Minator = GetComponent<tk2dSpriteAnimator>(); }
        if (ParentSpritter == null) {

            ParentSpritter = GetComponentInParent<tk2dSprite>();
            Debug.Log(ParentSpritter.gameObject.name);
        }

        // Under a flipped parent, x is kept non-negative; under an unflipped parent, it is kept
        // non-positive. For example, x -0.5 under a flipped parent becomes 0.5.
        if (ParentSpritter.FlipX) {

            if(transform.localPosition.x < 0) {

                transform.localPosition = new Vector3(-transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            }
        }

        else {

            if (transform.localPosition.x > 0) {

                transform.localPosition = new Vector3(-transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            }

        }

        Minator.Play();
	}
	
	// Update is called once per frame
	void Update () {

        Minator.AnimationCompleted = AnimDelgator;
	}

    void AnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {

        gameObject.SetActive(false);
    }

}
