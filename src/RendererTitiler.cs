/*
 * Blinks the renderer while enabled, half a second off and half a second on. Unity stops the
 * coroutine on disable, and OnEnable starts it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RendererTitiler : MonoBehaviour{

    private float Timet = 0.5f;

    void OnEnable(){
        StartCoroutine(TitilerWaiter());
    }
    private IEnumerator TitilerWaiter(){
        yield return new WaitForSeconds(Timet);

        GetComponent<Renderer>().enabled = false;

        yield return new WaitForSeconds(Timet);

        GetComponent<Renderer>().enabled = true;

        StartCoroutine(TitilerWaiter());
    }
}
