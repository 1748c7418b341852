/*
 * Plays a random clip from Sounds through the attached AudioSource at random intervals between
 * MinWaitTime and MaxWaitTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSoundsScript : MonoBehaviour{
    public AudioClip[] Sounds;
    public float StartTime;
    public float MinWaitTime;
    public float MaxWaitTime;

    private float ActualWaitTime;

    private IEnumerator StartWaitTime(){
        yield return new WaitForSeconds(StartTime);
        StartCoroutine(SounderTimer());
    }

    private IEnumerator SounderTimer(){
        GetComponent<AudioSource>().PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
        ActualWaitTime = Random.Range(MinWaitTime, MaxWaitTime);
        yield return new WaitForSeconds(ActualWaitTime);
        StartCoroutine(SounderTimer());
    }

    void Start(){
        // Here ActualWaitTime holds an absolute time, which Update compares with Time.time.
        ActualWaitTime = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
    }

    void Update(){
        if(Time.time > ActualWaitTime){
            // The integer Random.Range excludes its upper bound, so every index from 0 to Length-1
            // can be picked.
            GetComponent<AudioSource>().PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
            ActualWaitTime = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
        }
    }
}
