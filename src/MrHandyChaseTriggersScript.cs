/*
 * Moves or redirects the chasing helper when its collider enters this trigger, then takes the
 * trigger out of play shortly after the helper leaves. A RoomSwitcher spawns particles at the
 * helper's old position, points its LittinVector at the Enables object's x and y, moves it to
 * TransportVector and activates Enables. A RoomBacker first clears RunningAway; 0.4 seconds later
 * it sets the new target and turns RunningAway back on. On exit the collider is switched off and
 * the object deactivates 1.4 seconds later, and re-enabling the object switches the collider back
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MrHandyChaseTriggersScript : MonoBehaviour {

  public enum TypeOfTrigger {RoomSwitcher, RoomBacker};
  public HandyChasePartsHolder ParticlerScr;
  public GameObject TransportVector;
  public GameObject Enables;

  public AudioClip TransportSound;
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
  public TypeOfTrigger Type;

  void OnTriggerEnter(Collider Detektor){
    // The match is on the exact object name, so any other collider, or a renamed helper, passes
    // through without effect.
    if ((Detektor.gameObject.transform).name == "Chase Mr Handy"){

      GameObject HandyPerson = Detektor.gameObject;
      MrHandyCharacterScript ScriptedHandy = HandyPerson.GetComponent<MrHandyCharacterScript>();

      Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, TransportSound);

      switch (Type){
        case TypeOfTrigger.RoomSwitcher:
          ParticlerScr.SpawnThemAtM(HandyPerson.transform.position);
          ScriptedHandy.LittinVector = new Vector3(Enables.transform.position.x, Enables.transform.position.y, HandyPerson.transform.position.z);
          HandyPerson.transform.position = new Vector3(TransportVector.transform.position.x, TransportVector.transform.position.y, HandyPerson.transform.position.z);
          Enables.SetActive(true);
        break;

        case TypeOfTrigger.RoomBacker:
          ScriptedHandy.RunningAway = false;
          StartCoroutine(WaiterTimer(new Vector3(Enables.transform.position.x, Enables.transform.position.y, HandyPerson.transform.position.z), ScriptedHandy));
          Enables.SetActive(true);
        break;

      }
    }
  }

  IEnumerator WaiterTimer(Vector3 Pos, MrHandyCharacterScript Man){
    yield return new WaitForSeconds(0.4f);
    Man.LittinVector = Pos;
    Man.RunningAway = true;
  }

  IEnumerator WaiterTimer2(){
    yield return new WaitForSeconds(1.4f);
    this.gameObject.SetActive(false);
  }

  void OnTriggerExit(Collider Detektor){
    if ((Detektor.gameObject.transform).name == "Chase Mr Handy"){
      GetComponent<Collider>().enabled = false;
      StartCoroutine(WaiterTimer2());
    }
  }

  void OnEnable(){
    GetComponent<Collider>().enabled = true;
  }

}
