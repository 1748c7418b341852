/*
 * A spinning boss projectile that hurts and pushes the player on contact, then makes its whole
 * sibling group shrink away. Each enable picks Standard or ScaryBall from the "Mr Stitches" fight
 * phase, applies that mode's scale, starts the looping sound and randomizes spin and move speed.
 * Update rotates it, slides Mover projectiles back and forth, and either keeps the mode's
 * animation playing or shrinks it. A ScaryBall hit also asks the boss to spawn a scare and may
 * frighten the player. Once it has shrunk far enough, it asks the boss's shooting anchor for break
 * parts and deactivates.
 */
using System.Collections.Generic;
using UnityEngine;

public class MrProjectileScr : MonoBehaviour {

  public enum ProjTypers {Standard, ScaryBall};
  public enum ProjectileTypes {Static, Mover};
  public enum Staters {Normal, Shrinking};
  private float NomalSizterMult = 3.2f;
  private float ScarySizterMult = 3.2f;
  public int ScaryChance = 30;
  public int PlayerScareChance = 15;

  [HideInInspector]public bool Hitted;
  private Vector3 BaseSizter;
  private tk2dSprite Spritter;
  private tk2dSpriteAnimator Minator;
  public int Damage;
  public float PushForce;
  public Vector3 Sizer;
  private Vector3 ScarySizer;
  public float ShrinkSpeed;
  public float MinRottSpeed;
  public float MaxRottSpeed;
  private float RottSpeed;
  private Vector3 RottVect;

  public float OffsetFromCenter;
  public float MinMoveSpeed;
  public float MaxMoveSpeed;
  private float MoveSpeed;
  public Vector3 MovingVect;

  public string NormalAnim = "Stitches Projectile";
  public string ScaryAnim = "Stitches Scare Projectile";
  public List <AudioClipsBuilder> Sounds = new List <AudioClipsBuilder>();

  PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
  public Staters CurrState;
  public ProjectileTypes ProjectileType;
  public ProjTypers ProjectileMode;

  void OnTriggerEnter(Collider Detektor){
    // Hitted blocks a second hit from the same group, because KillTheGroupM sets it on every
    // sibling.
    if (Detektor.gameObject.tag == "Player" && CurrState == Staters.Normal && !Hitted){
      switch (ProjectileMode) {
        case ProjTypers.Standard:
          DamageThePlayerM(Detektor.gameObject);
          break;
        case ProjTypers.ScaryBall:
          DamageThePlayerM(Detektor.gameObject);
          ScaryProccessM();
          break;
      }
      Trackintong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[1].Clip);
      KillTheGroupM();
    }
  }

  void ScaryProccessM(){
    if (GameObject.Find("Mr Stitches")){
      GameObject Stitches = GameObject.Find("Mr Stitches");
      if (Stitches.GetComponent<MrStitchesSackFigthScr>()){
        Stitches.GetComponent<MrStitchesSackFigthScr>().SpawnScareM();
      }
    }

    if (Trackintong.CheckIfPercentTrueM(PlayerScareChance)){
      Trackintong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Frightened);
    }
  }

  void DamageThePlayerM(GameObject Detektor){
    // Only a player in the Normal state takes Damage; in any other state the player is still
    // pushed away, but with zero damage.
    if ((Detektor.GetComponent<Explore_Movement>().Over_State) == Explore_Movement.Player_States.Exploring){
      Trackintong.PlayerDamageAndToss(Detektor, Damage, ((Detektor.transform.position - transform.position).normalized), PushForce);
    }
    else {
      Trackintong.PlayerDamageAndToss(Detektor, 0, ((Detektor.transform.position - transform.position).normalized), PushForce);
    }
  }

  void OnEnable(){
    // Minator is null only on the first enable, so components are cached and BaseSizter, the
    // sprite scale before any multiplier, is captured once. ScaryChance is reset to 30 at that
    // point.
    if (Minator == null){
      Spritter = GetComponent<tk2dSprite>();
      BaseSizter = Spritter.scale;
      ScarySizer = Sizer;
      ScaryChance = 30;
      GetComponent<BoxCollider>().center = new Vector3 (0.05f, 0.05f, 0f);
      Minator = GetComponent<tk2dSpriteAnimator>();
    }

    if (GameObject.Find("Mr Stitches")){
      GameObject Stitches = GameObject.Find("Mr Stitches");
      if (Stitches.GetComponent<MrStitchesSackFigthScr>()){
        // Phases other than First and Third leave the mode from the previous enable or from the
        // inspector.
        switch (Stitches.GetComponent<MrStitchesSackFigthScr>().Phase){
          case MrStitchesSackFigthScr.Phases.FirstPhase:
            ProjectileMode = ProjTypers.Standard;
          break;
          case MrStitchesSackFigthScr.Phases.ThirdPhase:
            if (Trackintong.CheckIfPercentTrueM(ScaryChance)){
              ProjectileMode = ProjTypers.ScaryBall;
            }
            else {
              ProjectileMode = ProjTypers.Standard;
            }
          break;
        }
      }
    }

    switch (ProjectileMode){
      case ProjTypers.Standard:
        Spritter.scale = (BaseSizter * NomalSizterMult);
        transform.localScale = (Sizer);
        break;
      case ProjTypers.ScaryBall:
        Spritter.scale = (BaseSizter * ScarySizterMult);
        transform.localScale = (ScarySizer);
        break;
    }

    Trackintong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
    Hitted = false;
    ShrinkSpeed = 2f;

    RottVect = new Vector3(0, 0, Random.Range(-1f, 1f));
    RottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);
    MoveSpeed = Random.Range(MinMoveSpeed, MaxMoveSpeed);
    CurrState = Staters.Normal;
  }

  void Update () {
    UberM();
  }

  void UberM(){
    RottingM();
    MovingM();
    switch (CurrState){
      case Staters.Normal:
        NormalM();
      break;
      case Staters.Shrinking:
        ShrinkingM();
      break;
    }
  }

  void KillTheGroupM(){
    // Every MrProjectileScr under the same parent, including this one, is marked as hit and starts
    // shrinking.
    MrProjectileScr[] Groupers = transform.parent.GetComponentsInChildren<MrProjectileScr>();
    if (Groupers.Length != 0){
      for (int i = 0; i < Groupers.Length; i ++){
        if (Groupers[i] != null){
          Groupers[i].Hitted = true;
          Groupers[i].CurrState = Staters.Shrinking;
        }
      }

    }
  }

  void NormalM(){
    switch (ProjectileMode){
      case ProjTypers.Standard:
        if (!Minator.IsPlaying(NormalAnim)){
          Minator.Play(NormalAnim);
        }
        break;
      case ProjTypers.ScaryBall:
        if (!Minator.IsPlaying(ScaryAnim)){
          Minator.Play(ScaryAnim);
        }
        break;
    }
  }

  void MovingM(){
    switch (ProjectileType){
      case ProjectileTypes.Static:
        break;
      case ProjectileTypes.Mover:
        MoverM();
        break;
    }
  }

  void MoverM(){
    Vector3 TherealPosi = transform.localPosition;
    Vector3 TheRight = transform.parent.transform.up;
    Vector3 TheLeft = transform.parent.transform.right;
    // Each axis of MovingVect is multiplied by that axis of TheRight (the parent's up) and TheLeft
    // (the parent's right), with zero treated as 1. For example, with MovingVect (1,0), up (0,1)
    // and right (1,0), x becomes 1×1×1 and y becomes 0, so the projectile moves along +x.
    Vector3 Stretcher = new Vector3(MovingVect.x * (TheRight.x != 0?TheRight.x : 1) * (TheLeft.x != 0?TheLeft.x : 1), (MovingVect.y) * (TheRight.y != 0?TheRight.y : 1) * (TheLeft.y != 0?TheLeft.y : 1), 0);
    Vector3 Mover = new Vector3(Stretcher.x, Stretcher.y, 0).normalized;
    TherealPosi = TherealPosi + (Mover * (MoveSpeed * Time.deltaTime));
    // sqrMagnitude is compared directly with OffsetFromCenter, so that value works as a squared
    // radius: 4 keeps the projectile within 2 units. A step that would cross it is not applied,
    // and the speed reverses for the next frame.
    if ((TherealPosi).sqrMagnitude > OffsetFromCenter){
      MoveSpeed = MoveSpeed * -1;
    }
    else {
      transform.localPosition = TherealPosi;
    }
  }

  void RottingM(){
    transform.Rotate(RottVect * RottSpeed * Time.deltaTime);
  }

  void ShrinkingM(){
    Vector3 TherealScala = transform.localScale;
    if ((TherealScala.x) <= 0.025f){
      CheckBreakPartsM();
      this.gameObject.SetActive(false);
    }
    else {
      // Each frame removes a fraction ShrinkSpeed×2×deltaTime of the scale. ShrinkSpeed is reset
      // to 2 on enable, so at 60 fps about 6.7% goes per frame until x reaches 0.025 or less.
      TherealScala = Vector3.Lerp(TherealScala, Vector3.zero, ShrinkSpeed * 2f * Time.deltaTime);
      transform.localScale = TherealScala;
    }
  }

  void CheckBreakPartsM(){
    if (GameObject.Find("Mr Stitches")){
      GameObject Stitches = GameObject.Find("Mr Stitches");
      if (Stitches.GetComponent<MrStitchesSackFigthScr>()){
        Stitches.GetComponent<MrStitchesSackFigthScr>().ShotsAnchor.GetComponent<StitchesShootingSphereSCr>().SpawnBreakPartsM(transform.position);
      }
    }
  }

}
