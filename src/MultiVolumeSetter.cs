/*
 * Reads SFXVolume from PlayerPrefs once at Start and scales it by 0.1, then applies that value
 * every frame to up to three assigned sources, skipping empty slots.
 */
using UnityEngine;

public class MultiVolumeSetter : MonoBehaviour
{
    public float Voler;

    public AudioSource Source1;

    public AudioSource Source2;

    public AudioSource Source3;

    private void Start()
    {
        // For example, a saved 5 gives 0.5; an unset key reads as 0 and silences the sources.
        Voler = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
    }

    private void Update()
    {
        if (Source1 != null)
        {
            Source1.volume = Voler;
        }
        if (Source2 != null)
        {
            Source2.volume = Voler;
        }
        if (Source3 != null)
        {
            Source3.volume = Voler;
        }
    }
}
