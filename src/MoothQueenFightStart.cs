/*
 * Plays a take-off sound and fly animation when enabled, drifts the object upward, and after two
 * seconds enables the fight manager and returns this object to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoothQueenFightStart : MonoBehaviour
{
    public AudioClip TakeOffSound;
    private IEnumerator FightStartTimer()
    {
        yield return new WaitForSeconds(2);
        GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().enabled = true;
        ObjectPool.Recycle(this);
        yield break;
    }
    void OnEnable()
    {
        GetComponent<AudioSource>().PlayOneShot(TakeOffSound);
        GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
        StartCoroutine(FightStartTimer());
    }

    void Update()
    {
        // Rises two units per second regardless of frame rate.
        transform.Translate(Vector3.up * 2 * Time.deltaTime);
    }
}
