/*
 * A shadow that walks left and right, bobbing up and down with footstep sounds, and sometimes
 * stops to flip in place. Its timings and ranges are stored in Values by index: [0] ends the
 * current walk or pause, [1] marks the next speed change or flip, [6] is the current speed drawn
 * from [4] to [5], and y is the base [7] plus the bob [8]. Walking turns at fixed x limits [2] and
 * [3] when FreeMoving, or [19] past the player when KeepingNear. When [0] passes, the shadow
 * switches to StillTurning and flips at random intervals until InitializerM restarts the walk.
 */
using System.Collections.Generic;
using UnityEngine;

public class MrShadowBackPatrolScr : MonoBehaviour {

  public enum Staters {GoingLeft, GoingRight, StillTurning};
  public enum MoveTypes {FreeMoving, KeepingNear}
  public enum YMoveModes {GoingUp, GoingDown}

  tk2dSprite Spritter;
  public List <FloatsBuilder> Values = new List <FloatsBuilder>();
  public AudioClip[] StepSounds;
  GameObject PlayerS;
  Explore_Movement Explorer;

  float Tir;

  public Staters CurrState;
  public MoveTypes MovingMode;
  public YMoveModes MoveY;

  bool StepSounded;
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

  void Awake () {
    // The base height is taken from the start position and the bob starts at zero. Values needs at
    // least 22 entries, since index 21 is read.
    Values[7].ParamValue = transform.position.y;
    Values[8].ParamValue = 0;
    Spritter = GetComponent<tk2dSprite>();
  }

  void OnEnable () {
    if (Explorer == null){
      // The player and its movement component are looked up only on the first enable, but every
      // enable restarts the walk with fresh timings.
      Trackingtong.PlayerFindingMethod2(ref PlayerS);
      Explorer = PlayerS.GetComponent<Explore_Movement>();
    }
    InitializerM();
  }

  void Update() {
    UberM();
  }

  void UberM(){
    Tir = Time.time;
    if (CurrState != Staters.StillTurning){
      SpritterModderM();
      OverMovingM();
      MovingTimeDetectM();
      MoveSpeedTimeDetectM();
      OffsetYModderM();
    }
    else {
      TurningAroundM();
    }
  }

  void SpritterModderM(){
    switch (CurrState){
      case Staters.GoingLeft:
        Spritter.FlipX = false;
      break;
      case Staters.GoingRight:
        Spritter.FlipX = true;
      break;
    }
  }

  void OffsetYModderM(){
    // The bob step grows with where the current speed sits in the [4] to [5] range. With a range
    // of 1 to 3 and a speed of 2, [8] moves by half of [9] each frame, so the slowest speed gives
    // no bob. The direction reverses at plus or minus [10], and a random footstep plays every [21]
    // seconds.
    float LerpPercents = Mathf.InverseLerp(Values[4].ParamValue, Values[5].ParamValue, Values[6].ParamValue);
    switch (MoveY){
      case YMoveModes.GoingUp:
        Values[8].ParamValue = Values[8].ParamValue + (Values[9].ParamValue * LerpPercents);
        if (Values[8].ParamValue >= Values[10].ParamValue){
          MoveY = YMoveModes.GoingDown;
        }
      break;
      case YMoveModes.GoingDown:
        Values[8].ParamValue = Values[8].ParamValue - (Values[9].ParamValue * LerpPercents);
        if (Values[8].ParamValue <= -(Values[10].ParamValue)){
          MoveY = YMoveModes.GoingUp;
        }
      break;
    }
    if (Time.time > Values[20].ParamValue){
      Values[20].ParamValue = Time.time + Values[21].ParamValue;
      Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), StepSounds[Random.Range(0, StepSounds.Length)]);
    }
  }

  void MoveSpeedTimeDetectM(){
    if ((Tir > Values[1].ParamValue)){
      Values[6].ParamValue = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
      Values[1].ParamValue = Tir + (Random.Range(Values[13].ParamValue, Values[14].ParamValue));
    }
  }

  void TurningAroundM(){
    // The end of the pause is checked before the flip, so a restart wins when both times have
    // passed.
    if ((Tir > Values[0].ParamValue)){
      InitializerM();
    }
    else if ((Tir > Values[1].ParamValue)){
      Spritter.FlipX = !Spritter.FlipX;
      Values[1].ParamValue = Tir + (Random.Range(Values[17].ParamValue, Values[18].ParamValue));
    }
  }

  void MovingTimeDetectM(){
    if ((Tir > Values[0].ParamValue)){
      MakeTurningM();
    }
  }

  void OverMovingM(){
    switch (MovingMode){
      case MoveTypes.FreeMoving:
        FreeMovingM();
      break;
      case MoveTypes.KeepingNear:
        NearMovingM();
      break;

    }
  }

  void NearMovingM(){
    Vector3 therealPos = transform.position;
    Vector3 TheRealPlayy = PlayerS.transform.position;
    switch (CurrState){
      case Staters.GoingLeft:
        therealPos = new Vector3(therealPos.x - (Values[6].ParamValue) * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, therealPos.z);
        if (therealPos.x < TheRealPlayy.x - Values[19].ParamValue){
          TurnAroundM();
        }
      break;
      case Staters.GoingRight:
        therealPos = new Vector3(therealPos.x + (Values[6].ParamValue) * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, therealPos.z);
        if (therealPos.x > TheRealPlayy.x + Values[19].ParamValue){
          TurnAroundM();
        }
      break;
    }
    transform.position = therealPos;
  }

  void FreeMovingM(){
    Vector3 therealPos = transform.position;
    switch(CurrState){
      case Staters.GoingLeft:
        therealPos = new Vector3(therealPos.x - (Values[6].ParamValue) * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, therealPos.z);
        if (therealPos.x < Values[2].ParamValue){
          TurnAroundM();
        }
      break;
      case Staters.GoingRight:
        therealPos = new Vector3(therealPos.x + (Values[6].ParamValue) * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, therealPos.z);
        if (therealPos.x > Values[3].ParamValue){
          TurnAroundM();
        }
      break;
    }
    transform.position = therealPos;
  }

  void MakeTurningM(){
    // The pause length is drawn from [15] to [16], and the first flip from [17] to [18].
    Values[0].ParamValue = Tir + (Random.Range(Values[15].ParamValue, Values[16].ParamValue));
    Values[1].ParamValue = Tir + (Random.Range(Values[17].ParamValue, Values[18].ParamValue));
    CurrState = Staters.StillTurning;
  }

  void TurnAroundM(){
    switch (CurrState){
      case Staters.GoingLeft:
        CurrState = Staters.GoingRight;
      break;
      case Staters.GoingRight:
        CurrState = Staters.GoingLeft;
      break;
    }
  }

  void InitializerM(){
    // Both coin flips give an even chance: half of the 0 to 3999 range lies below 2000.
    if (Random.Range(0, 4000) < 2000){
      MoveY = YMoveModes.GoingDown;
    }
    else {
      MoveY = YMoveModes.GoingUp;
    }

    Tir = Time.time;
    // The walk duration comes from [11] to [12], and the time to the next speed change from [13]
    // to [14].
    Values[0].ParamValue = Tir + (Random.Range(Values[11].ParamValue, Values[12].ParamValue));
    Values[1].ParamValue = Tir + (Random.Range(Values[13].ParamValue, Values[14].ParamValue));
    Values[6].ParamValue = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
    if (Random.Range(0, 40000) < 20000){
      CurrState = Staters.GoingLeft;
    }
    else {
      CurrState = Staters.GoingRight;
    }
  }

}
