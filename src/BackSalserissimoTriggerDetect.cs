/*
 * Relays trigger contacts from this back area to the manager. Leaves that enter while the manager
 * is in the Dancing state go back to the pool and their item id goes to MakeEatingM. A player who
 * stays inside during a horizontal or vertical slash calls SlashDetectionM.
 */
using UnityEngine;

public class BackSalserissimoTriggerDetect : MonoBehaviour {

    [SerializeField]
    private SalserissimoManagerScr Manager;


    private void OnTriggerEnter(Collider Detektor) {

        if (Detektor.gameObject.tag == "ForestLeaves") {
            if (Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Dancing) {
                ObjectPool.Recycle(Detektor.transform);
                Manager.MakeEatingM(Detektor.gameObject.GetComponent<ItemIdHolderScript>().ItemId);
                
            }
        }
    }

    private void OnTriggerStay(Collider Detektor) {

        if (Detektor.gameObject.tag == "Player") {
            if (Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.SlashingH || Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.SlashingV) {
                // OnTriggerStay fires on every physics step of overlap, so one slash can call
                // SlashDetectionM many times.
                Manager.SlashDetectionM();
            }
        }
    }
}
