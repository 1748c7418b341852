/*
 * Once the attached DialogScript is enabled, removes item 45 from the player's inventory and
 * raises every gate for Timer seconds. It then stops the gates, saves their current positions as
 * PrePos and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QueenAfterBattleGates : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    bool Talked;

    public TriggerGatesScript[] Gates;
    public float Timer;

    void Update()
    {
        if (Talked == false)
        {
            if (GetComponent<DialogScript>().enabled == true) 
            {
                Trackingtong.PlayerFindingMethod3().GetComponent<PlayerInventory>().RemoveItem(45);
                // Talked ensures this happens only once.
                StartCoroutine(GatesRiserTime()); Talked = true;
            }
        }
    }
    IEnumerator GatesRiserTime()
    {
        for (int i = 0; i < Gates.Length; i++) { Gates[i].Rising = true; }
        yield return new WaitForSeconds(Timer);
        for (int i = 0; i < Gates.Length; i++) { Gates[i].Rising = false; Gates[i].PrePos = Gates[i].CurPos; }
        enabled = false;
    }
}
