/*
 * Plays a Wind clip once, then after each clip finishes waits TimeTillNext seconds, jumps to a
 * random entry of Vectors and plays Bubbles. The completion callback set in Update keeps this
 * cycle repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubblesRandomPlayer : MonoBehaviour
{
    public Vector3[] Vectors;
    public float TimeTillNext;
    private tk2dSpriteAnimator Animatoria;
    

    IEnumerator WaitTillNext()
    {
        yield return new WaitForSeconds(TimeTillNext);
        // The integer Range excludes its upper bound, so every index it returns is valid for
        // Vectors.
        int Random1 = Random.Range(0, Vectors.Length);
        transform.position = Vectors[Random1];
        Animatoria.Play("Bubbles");
    }


    void CompletedPlay(tk2dSpriteAnimator Spriterra, tk2dSpriteAnimationClip clip)
    {
        StartCoroutine(WaitTillNext());
    }

    // Start is called before the first frame update
    void Start()
    {
        Animatoria = GetComponent<tk2dSpriteAnimator>();
        Animatoria.Play("Wind");
    }

    // Update is called once per frame
    void Update()
    {
        Animatoria.AnimationCompleted = CompletedPlay;
    }
}
