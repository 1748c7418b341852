/*
 * Shakes the follow camera by flipping its explore height around a saved base. StartShakeM stores
 * the current height in Values[0] and sets the step counter Values[1] to 1. It then starts a
 * coroutine that waits Values[3] seconds, applies the base minus Values[4] on odd steps and plus
 * it on even steps, then reschedules itself. Once the step counter passes Values[2], the base is
 * restored; with Values[2] = 4, the offsets go minus, plus, minus, plus, then back to the base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShakerScript : MonoBehaviour {
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private Character_Follow CameraMan;
    private IEnumerator Rutiner;
    private bool Shaking;

    void Start() {
        CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
        Rutiner = ShakerShaker();
    }

    public void StartShakeM() {
        StopAllCoroutines();
        if (!Shaking) {
            Values[0].ParamValue = CameraMan.Heigh_for_Explore;
        }
        Shaking = true;
        Values[1].ParamValue = 1;
        StartCoroutine(ShakerShaker());
    }
    IEnumerator ShakerShaker() {
        yield return new WaitForSeconds(Values[3].ParamValue);
        if (Values[1].ParamValue <= Values[2].ParamValue) {
            if (Mathf.RoundToInt(Values[1].ParamValue) % 2 == 0) {
                CameraMan.Heigh_for_Explore = Values[0].ParamValue + Values[4].ParamValue;
            }
            else if (Mathf.RoundToInt(Values[1].ParamValue) % 2 == 1) {
                CameraMan.Heigh_for_Explore = Values[0].ParamValue - Values[4].ParamValue;
            }
            Values[1].ParamValue += 1;
            StartCoroutine(ShakerShaker());
        }
        else {
            CameraMan.Heigh_for_Explore = Values[0].ParamValue;
            Shaking = false;
        }
    }
}
