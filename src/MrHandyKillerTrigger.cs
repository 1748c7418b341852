/*
 * Sets the helper's fuel to zero on every frame that an object named exactly "Mr Handy" enters or
 * stays in this trigger, so the helper keeps no fuel while it is inside.
 */
using UnityEngine;

public class MrHandyKillerTrigger : MonoBehaviour {

  void OnTriggerEnter(Collider Detektor){
    if ((Detektor.gameObject).name == "Mr Handy"){
      MrHandyCharacterScript ScripterHandy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
      if (ScripterHandy.CandleLifeTime != 0){
        ScripterHandy.CandleLifeTime = 0;
      }
    }
  }

  void OnTriggerStay(Collider Detektor){
    if ((Detektor.gameObject).name == "Mr Handy"){
      MrHandyCharacterScript ScripterHandy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
      if (ScripterHandy.CandleLifeTime != 0){
        ScripterHandy.CandleLifeTime = 0;
      }
    }
  }

}
