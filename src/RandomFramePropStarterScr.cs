/*
 * On every enable, restarts the sprite animation from a random frame, so copies do not animate in
 * step.
 */
using UnityEngine;

public class RandomFramePropStarterScr : MonoBehaviour{

    void OnEnable(){
        tk2dSpriteAnimator Amminator = GetComponent<tk2dSpriteAnimator>();
        Amminator.Play();
        Amminator.PlayFromFrame(Amminator.CurrentClip, Random.Range(0, Amminator.CurrentClip.frames.Length));
    }
}
