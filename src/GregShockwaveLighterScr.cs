/*
 * A pooled candle that, each time it is enabled, grows from zero scale and zero light over a
 * random time, holds at full size, then shrinks and dims before exploding. Update stamps the
 * current time into Values[2] and runs one phase per state; each phase ends when that time passes
 * the deadline in Values[0]. A collision with the player explodes the candle at once. A trigger
 * overlap instead sends the helper to it, and LittingM refills the helper's candle life when the
 * helper arrives. ExplodeMeM hurts and tosses the player and returns the object to the pool.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GregShockwaveLighterScr : MonoBehaviour {

  private GameObject PlayerS;
  private Explore_Movement Explorer;
  private MrHandyCharacterScript HandyScr;

  private CapsuleCollider CapsColls;
  private SphereCollider EsperColl;
  public float LifeChance;

  public Light[] Lighters;

  public Component ExplodeFab;

  /// <summary>
  /// Set on the first trigger overlap with the player and cleared on enable, so the helper is sent
  /// at most once per activation; ExplodeMeM also reads it to stop the helper's lighting.
  /// </summary>
  private bool HandyUsed;

  public enum Staters {
    FadingIn,
    Holding,
    BeingLit,
    FadingOut
  }

  public Staters CurrState;

  private void OnCollisionEnter (Collision Detektor) {
    if (Detektor.gameObject == PlayerS) {
      ExplodeMeM();
    }
  }

  private void OnTriggerEnter (Collider Detektor) {
    if (!HandyUsed && Detektor.gameObject == PlayerS) {
      Trackingtong.MakeHandyGoingLit(transform.position);
      HandyUsed = true;
    }
  }

  private void OnTriggerStay (Collider Detektor) {
    if (!HandyUsed && Detektor.gameObject == PlayerS) {
      Trackingtong.MakeHandyGoingLit(transform.position);
      HandyUsed = true;
    }
  }

  private void OnEnable () {

    // Pooled objects are enabled many times, and the null collider marks only the first enable, so
    // lookups and pool creation run once.
    if (EsperColl == null) {
      PlayerS = Trackingtong.PlayerFindingMethod3();
      Explorer = PlayerS.GetComponent <Explore_Movement>();

      HandyScr = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();

      ObjectPool.CreatePool <Component>(ExplodeFab);

      CapsColls = GetComponent <CapsuleCollider>();
      EsperColl = GetComponent <SphereCollider>();
    }

    transform.localScale = Vector3.zero;
    Values[2].ParamValue = Time.time ;
    Values[1].ParamValue = Values[2].ParamValue;
    Values[0].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range (Values[5].ParamValue, Values[6].ParamValue);
    Values[3].ParamValue = 0 ;
    MakeLightsIntentM (Values[3].ParamValue);
    GetComponent <ParticleSystem>().Play();

    HandyUsed = false;
    CurrState = Staters.FadingIn;
  }

  private void Update () {
    Values[2].ParamValue = Time.time ;
    LittingM();
    switch (CurrState) {
      default:
        break;
      case Staters.FadingIn:
        FadingInM();
        break;
      case Staters.Holding:
        HoldingM();
        break;
      case Staters.FadingOut:
        FadingOutM();
        break;
      case Staters.BeingLit:
        break;
    }
  }

  private void LittingM () {
    // The distance uses the candle's x and y with the helper's own z, so depth is ignored. Within
    // 0.05 the helper gets full candle life and goes back to following, and this repeats every
    // frame it stays that close, in any state.
    if (HandyUsed && Vector3.Magnitude(HandyScr.gameObject.transform.position - new Vector3(transform.position.x, transform.position.y, HandyScr.gameObject.transform.position.z)) <= .05f) {
      HandyScr.LittinVector = Vector3.zero;
      HandyScr.CandleLifeTime = HandyScr.MaxCandleLife;
      HandyScr.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
    }
  }

  public void ExplodeMeM() {
    // When the randomizer result is at most LifeChance, SpawnLifeFabM on the fight manager found
    // by name is called at this position.
    if (Trackingtong.RandomizerMethod(100, 0, 10000, 0) <= LifeChance) {
      GameObject.Find ("Baron Fight Manager").GetComponent <VonGregFightManager>().SpawnLifeFabM(transform.position);
    }
    GetComponent <ParticleSystem>().Stop();
    Trackingtong.PlayerDamageAndExplosionToss(transform.position, PlayerS, Mathf.RoundToInt(Values[12].ParamValue) , Values[14].ParamValue, Values[13].ParamValue);
    ObjectPool.Spawn <Component>(ExplodeFab, transform.position);
    if (HandyUsed) {
      Trackingtong.MakeHandyStopLit();
    }
    // Recycling comes last, after every use of this transform's position.
    ObjectPool.Recycle <Transform>(transform);
  }

  private void HoldingM () {
    if (Values[2].ParamValue > Values[0].ParamValue) {
      Values[1].ParamValue = Values[2].ParamValue;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range (Values[10].ParamValue, Values[11].ParamValue);
      CurrState = Staters.FadingOut;
    }
  }

  private void FadingOutM() {
    if (Values[2].ParamValue > Values[0].ParamValue) {
      ExplodeMeM();
    } else {
      // Fade-out mirrors fade-in, running scale and light from full down to zero before the next
      // pass reaches ExplodeMeM.
      Values[4].ParamValue = Mathf.InverseLerp(Values[1].ParamValue , Values[0].ParamValue, Values[2].ParamValue) ;
      transform.localScale = Vector3.Lerp (new Vector3 (1, 1, 1), Vector3.zero, Values[4].ParamValue);
      MakeLightsIntentM (Mathf.Lerp(Values[7].ParamValue, 0, Values[4].ParamValue));
    }
  }

  private void FadingInM () {
    if (Values[2].ParamValue > Values[0].ParamValue) {
      Values[1].ParamValue = Values[2].ParamValue;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range (Values[8].ParamValue, Values[9].ParamValue);
      CurrState = Staters.Holding;
    } else {
      // With a fade-in from time 10 to 11.5, time 10.75 gives a progress of 0.5, so the candle is
      // at half scale with half of the peak light Values[7].
      Values[4].ParamValue = Mathf.InverseLerp(Values[1].ParamValue , Values[0].ParamValue, Values[2].ParamValue) ;
      transform.localScale = Vector3.Lerp (Vector3.zero, new Vector3 (1, 1, 1), Values[4].ParamValue);
      MakeLightsIntentM (Mathf.Lerp(0, Values[7].ParamValue, Values[4].ParamValue));
    }
  }

  private void MakeLightsIntentM (float ToMake) {
    if (Lighters.Length > 0) {
      for (int a = 0; a < Lighters.Length; a ++) {
        if (Lighters[a] != null) {
          Lighters[a].intensity = ToMake;
        }
      }
    }
  }
 


  /// <summary>
  /// Index roles: 0 phase deadline, 1 phase start, 2 current time, 3 start light, 4 phase progress,
  /// 5–6 fade-in, 8–9 hold and 10–11 fade-out duration ranges, 7 peak light, 12 damage (rounded),
  /// 13 radius, 14 force.
  /// </summary>
  public List<FloatsBuilder> Values = new List<FloatsBuilder>();
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


}
