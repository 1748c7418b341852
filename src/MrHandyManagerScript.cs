/*
 * Keeps the helper's active state in line with PlayerPrefs and lets the player toggle it with a
 * button. Start loads the saved fuel and active flag. Update finds the player and its movement
 * component over successive frames, and only then begins the per-frame toggle check. While the
 * helper is inactive it is parked just above the player. A press in the Normal state, when
 * "CanUseMrHandy" is 1, switches it on with zero fuel, and another press switches it off unless it
 * is Still. The carry and public methods write the same pref and play AuClips[0] for on and
 * AuClips[1] for off.
 */
using System.Collections.Generic;
using UnityEngine;

public class MrHandyManagerScript : MonoBehaviour {

  public GameObject MrHandy;
  GameObject PlayerS;
  Explore_Movement Explorer;
  public MrHandyCharacterScript HandyManScript;
  public List <AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

  void Start () {
    HandyManScript = MrHandy.GetComponent<MrHandyCharacterScript>();
    HandyManScript.CandleLifeTime = PlayerPrefs.GetInt("MrHandyLife");
    if (PlayerPrefs.GetInt("ActiveMrHandy") == 1){
      if (MrHandy.activeInHierarchy == false){
        MrHandy.SetActive(true);
      }
    }
    else {
      if (MrHandy.activeInHierarchy == true){
        MrHandy.SetActive(false);
      }
    }
  }

  void Update () {
    if (PlayerS == null){
      PlayerS = GameObject.FindGameObjectWithTag("Player");
    }
    else {
      if (Explorer == null){
        Explorer = PlayerS.GetComponent<Explore_Movement>();
      }
      else {
        MrHandyOnAndOffMethod();
      }
    }

  }

  void MrHandyOnAndOffMethod(){
    // While the helper is carrying another object, both parking and the button toggle are skipped,
    // so it stays as it is until one of the public methods changes it.
    if (HandyManScript.CurrHandyState != MrHandyCharacterScript.MrHandyStates.CarryingOther){
      bool ActiveOrNot = MrHandy.activeInHierarchy;
      if (ActiveOrNot == false){
        InactiveMrHandyFollow();
        if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4")) && ((Explorer.Over_State) == (Explore_Movement.Player_States.Exploring)) && PlayerPrefs.GetInt("CanUseMrHandy") == 1){
          if ((Explorer.Over_State) == (Explore_Movement.Player_States.Exploring)){
            // A helper in the Still state keeps that state when switched on, and any other state
            // becomes Following.
            if (HandyManScript.CurrHandyState != MrHandyCharacterScript.MrHandyStates.Still){
              HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
            }
          }
          HandyManScript.KillTheFireMethod();
          HandyManScript.CandleLifeTime = 0;
          PlayerPrefs.SetInt("ActiveMrHandy", 1);
          MrHandy.SetActive(true);
          Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
        }
      }
      else if (ActiveOrNot == true){
        if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4")) && ((Explorer.Over_State) == (Explore_Movement.Player_States.Exploring)) && PlayerPrefs.GetInt("CanUseMrHandy") == 1 && HandyManScript.CurrHandyState != MrHandyCharacterScript.MrHandyStates.Still){
          HandyManScript.CandleLifeTime = 0;
          HandyManScript.KillTheFireMethod();
          PlayerPrefs.SetInt("ActiveMrHandy", 0);
          MrHandy.SetActive(false);
          Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
        }
      }
    }
  }

  public void ActivateHandyCarryM(GameObject ToCarry, Vector3 Offset){
    HandyManScript.CarryObjt = ToCarry;
    HandyManScript.CarryOffset = Offset;
    HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.CarryingOther;
    PlayerPrefs.SetInt("ActiveMrHandy", 1);
    MrHandy.SetActive(true);
    Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
  }

  /// <summary>
  /// Unlike the overload above, this keeps whatever CarryOffset was set before.
  /// </summary>
  public void ActivateHandyCarryM(GameObject ToCarry){
    HandyManScript.CarryObjt = ToCarry;
    HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.CarryingOther;
    PlayerPrefs.SetInt("ActiveMrHandy", 1);
    MrHandy.SetActive(true);
    Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
  }

  public void ActivateHandyM(){
    PlayerPrefs.SetInt("ActiveMrHandy", 1);
    MrHandy.SetActive(true);
    Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
  }

  public void DeactivateHandyM(){
    HandyManScript.CandleLifeTime = 0;
    HandyManScript.KillTheFireMethod();
    PlayerPrefs.SetInt("ActiveMrHandy", 0);
    MrHandy.SetActive(false);
    Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
  }

  void InactiveMrHandyFollow(){
    if (MrHandy.activeInHierarchy == false){
      // Parking the helper 0.2 units above the player makes it appear there at the moment it is
      // activated.
      MrHandy.transform.position = new Vector3(PlayerS.transform.position.x, (PlayerS.transform.position.y + (0.2f)), PlayerS.transform.position.z);
    }
  }

}
