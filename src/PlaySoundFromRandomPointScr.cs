/*
 * Restarts the AudioSource clip as a loop from a random point within its length, then disables
 * this component so it does nothing further.
 */
using UnityEngine;

public class PlaySoundFromRandomPointScr : MonoBehaviour {
    private void Awake()
    {
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().time = Random.Range(0.0f, GetComponent<AudioSource>().clip.length);

        enabled = false;
    }
}
