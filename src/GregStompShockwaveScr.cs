/*
 * A pooled stomp shockwave that moves along MoveVect at a random speed, hurts and tosses the
 * player on trigger contact, and drops candles as it goes. Each Update stamps the time into
 * Values[3] and checks three things: whether the next candle roll is due, whether the lifetime has
 * run out, and whether a ForestLeaves surface lies ahead. Contact, the deadline or leaves each end
 * it through ExplodeMeM, which leaves particles and a sound before recycling.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GregStompShockwaveScr : MonoBehaviour {

  public GameObject PlayerS;
  private Explore_Movement Explorer;
  public int Damage;
  public float ExplRadius;
  public float ExplForce;
  public Component CrashParticles;
  public Component LighterFab;
  public Vector3 MoveVect;


  public AudioClip ExplodeSound;

  private RaycastHit Hitts;

  private void OnTriggerEnter (Collider Detektor) {
    if (Detektor.gameObject == PlayerS) {
      Trackingtong.PlayerDamageAndExplosionToss(transform.position, PlayerS, Damage, ExplForce, ExplRadius);
      ExplodeMeM();
    }
  }


  private void OnEnable () {

    // Explorer is null only before the first enable, so pools and the player lookup are set up
    // once per pooled object.
    if (Explorer == null) {
      ObjectPool.CreatePool <Component>(CrashParticles);
      ObjectPool.CreatePool <Component>(LighterFab);
      PlayerS = Trackingtong.PlayerFindingMethod3();
      Explorer = PlayerS.GetComponent <Explore_Movement>();
    }
    

    GetComponent <Rigidbody>().velocity = Vector3.zero;
    Values[3].ParamValue = Time.time ;
    // Values[4] is the lifetime; once it passes, FailsafeM explodes the shockwave even if it never
    // hit anything.
    Values[0].ParamValue = Values[3].ParamValue + Values[4].ParamValue;
    Values[1].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range (Values[5].ParamValue, Values[6].ParamValue);
    Values[2].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range (Values[7].ParamValue, Values[8].ParamValue);

    GetComponent <Rigidbody>().velocity = MoveVect * UnityEngine.Random.Range (Values[11].ParamValue, Values[12].ParamValue);
  }

  private void Update() {
    Values[3].ParamValue = Time.time ;
    LightersSpawnerM();
    FailsafeM();
    if (Values[3].ParamValue <= Values[0].ParamValue) {
      EndCheckCastingM();
    }
  }

  private void LightersSpawnerM () {
    if (Values[3].ParamValue > Values[1].ParamValue) {
      // The chance in Values[9] is a percentage scaled against a roll of 0–99999: a value of 25
      // allows rolls up to 25000, about one in four.
      if (UnityEngine.Random.Range (0, 100000) <= Mathf.RoundToInt(Values[9].ParamValue * 1000) ) {
        ObjectPool.Spawn <Component>(LighterFab, transform.position);
      }
      // The next roll is rescheduled whether or not a candle spawned.
      Values[1].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range (Values[5].ParamValue, Values[6].ParamValue);
    }
  }
  
  private void BadFireSpawnerM () {
    if (Values[3].ParamValue > Values[2].ParamValue) {
      int Chanchu = UnityEngine.Random.Range (0, 100000);
      int ChanchuToCompare = Mathf.RoundToInt(Values[10].ParamValue * 1000);
      Values[2].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range (Values[7].ParamValue, Values[8].ParamValue);
    }
  }

  private void FailsafeM () {
    if (Values[3].ParamValue > Values[0].ParamValue) {
      ExplodeMeM();
    }
  }

  private void EndCheckCastingM () {
    // The look-ahead length is Values[13] times MoveVect, so it grows with MoveVect's magnitude;
    // only the first hit is tested for the tag.
    if (Physics.Linecast (transform.position, transform.position + Values[13].ParamValue * MoveVect, out Hitts)) {
      if (Hitts.collider.gameObject.tag == "ForestLeaves") {
        ExplodeMeM();
      }
    }


  }

  public void ExplodeMeM () {
    ObjectPool.Spawn <Component>(CrashParticles, transform.position);
    Trackingtong.TrySinglePlayOnObjtOrSecond (gameObject, ExplodeSound);
    ObjectPool.Recycle <Transform>(transform);
  }

 

 
  public List<FloatsBuilder> Values = new List<FloatsBuilder>();
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
