/*
 * Cycles through parallel sets of belts on a timer, so that only one index of the top, bottom and
 * string belt arrays is active at a time. OnEnable schedules the first switch. Each time Update
 * sees the deadline pass, it advances the index, shows that set, hides the others and sets the
 * next deadline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeltsManagerScr : MonoBehaviour
{
    public float ChangeEveryScs;

    float TimeHoldert;

    int Act;

    public GameObject[] TopBelts;

    public GameObject[] BottomBelts;

    public GameObject[] StringBelts;

    void OnEnable()
    {
        // The first switch happens ChangeEveryScs seconds after enabling, not at once.
        TimeHoldert = Time.time + ChangeEveryScs;
    }
    // Update is called once per frame
    void Update()
    {
        if(Time.time > TimeHoldert)
        {

            // Act starts at 0, so the first switch shows index 1; with three top belts the order
            // is 1, 2, 0, 1 and so on.
            if(Act < TopBelts.Length - 1)
            {
                Act++;
            }
            else
            {
                Act = 0;
            }

            DisableBut(Act);

            TimeHoldert = Time.time + ChangeEveryScs;
        }
        
    }

    IEnumerator ChangerWaiter()
    {
        yield return new WaitForSeconds(ChangeEveryScs);

        if (Act < TopBelts.Length - 1)
        {
            Act++;
        }
        else
        {
            Act = 0;
        }

        DisableBut(Act);

        StartCoroutine(ChangerWaiter());

    }

    /// <summary>
    /// Uses TopBelts' indices for all three arrays, so BottomBelts and StringBelts need at least as
    /// many entries. Every set is turned off before the chosen one is turned back on.
    /// </summary>
    void DisableBut(int LeaveOn)
    {

        for (int a = 0; a < TopBelts.Length; a++)
        {
            TopBelts[a].SetActive(false);
            BottomBelts[a].SetActive(false);
            StringBelts[a].SetActive(false);

            if (a == LeaveOn)
            {
                TopBelts[a].SetActive(true);
                BottomBelts[a].SetActive(true);
                StringBelts[a].SetActive(true);
            }
        }
    }
}
