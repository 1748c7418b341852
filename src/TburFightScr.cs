/*
 * Drives one boss creature through a state machine held in CurrState. Each frame, Update runs
 * UberM, which picks which of two box colliders is live, runs the handler for the current state,
 * then shows or hides the tackle trail. Physics callbacks move the boss between states when it
 * touches the player, the floor, layer-11 geometry or a water switch. tk2d animation-completed
 * callbacks, re-assigned every frame by the waiting state, advance timed sequences such as prep,
 * crash, hurt and wake-up. A TBurFightManager supplies animation names and shares state with this
 * class. The Values list holds tuning numbers and absolute Time.time deadlines, and player damage,
 * sounds and camera shake go through a PlayerTrackingFunctions helper.
 */
#nullable disable
using System.Collections.Generic;
using UnityEngine;

public class TburFightScr : MonoBehaviour
{
  /// <summary>
  /// Shared with the fight manager: its Anims list names every clip played here, and swimming,
  /// biting and rapid-water hits read or set its CurrState.
  /// </summary>
  public TBurFightManager ManagerM;
  public ParticleSystem Particler;
  public ParticleSystem Bubbler;
  public GameObject LazerSwitchElect;
  public GameObject Trailert;
  public Component CrashFab;
  public FactoryWorldWaterManager WaterManager;
  /// <summary>
  /// Assigned only while still null, on the first trigger-stay with a Water-tagged object;
  /// AwaitingWaterM and ElectricityDisablerM read WaterBounds, so that contact must have happened
  /// before they run.
  /// </summary>
  private GameObject WaterObjt;
  private BoxCollider WaterBounds;
  public Vector3 TargetPos;
  /// <summary>
  /// Holds a direction for HurtingM's drift after a water-switch hit; while SwimHitted it is
  /// overwritten with the current position each frame.
  /// </summary>
  private Vector3 BackingUpPos;
  private GameObject PlayerS;
  private Explore_Movement Explorer;
  private tk2dSprite Spritter;
  private tk2dSpriteAnimator Minator;
  public bool PreppingSound;
  public AnimationCurve ShakeCurve;
  public Component LeftDusterFab;
  public Component RightDusterFab;
  public Vector3 DustersOffset;
  public TburFightScr.Staters CurrState;
  /// <summary>
  /// State that PreppingDelgator moves to when the prep animation finishes.
  /// </summary>
  public TburFightScr.Staters ToState;
  private BoxCollider SideCollider;
  private BoxCollider TallCollider;
  private bool FOundP;
  private RaycastHit Hitters;
  /// <summary>
  /// True from the start of a bite until its damage frame fires, the bite animation ends or the
  /// player leaves a trigger; while true, MakeBiteM will not restart the bite.
  /// </summary>
  private bool MadeBite;
  /// <summary>
  /// Tuning values addressed by index. Slots 2, 23 and 30 are written here as absolute Time.time
  /// deadlines; the others are read as speeds, distances, durations, damage and toss force. Every
  /// index up to 30 must exist or the lookups throw.
  /// </summary>
  public List<FloatsBuilder> Values = new List<FloatsBuilder>();
  public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
  public List<StringsBuilder> PreppingAnims = new List<StringsBuilder>();
  private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

  /// <summary>
  /// Only Falling reacts to solid collisions: a Floor-tagged contact stops gravity and motion,
  /// plays the landing clip and sound, and enters Grounded.
  /// </summary>
  private void OnCollisionEnter(Collision Detektor)
  {
    switch (this.CurrState)
    {
      case TburFightScr.Staters.Swinming:
      case TburFightScr.Staters.AtPos:
      case TburFightScr.Staters.PreppingAttack:
      case TburFightScr.Staters.NonTburAttacking:
      case TburFightScr.Staters.Tornadoing:
      case TburFightScr.Staters.Tackling:
      case TburFightScr.Staters.Bitting:
      case TburFightScr.Staters.Waiting:
      case TburFightScr.Staters.Crashing:
      case TburFightScr.Staters.Hurting:
        break;
      case TburFightScr.Staters.Falling:
        if (!(Detektor.gameObject.tag == "Floor"))
          break;
        this.GetComponent<Rigidbody>().useGravity = false;
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.Minator.Play(this.ManagerM.Anims[9].Text);
        this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, this.Sounds[8].Clip);
        this.CurrState = TburFightScr.Staters.Grounded;
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Trigger contacts decide most transitions; which tags or layers matter depends on CurrState.
  /// </summary>
  private void OnTriggerEnter(Collider Detektor)
  {
    switch (this.CurrState)
    {
      // In Swinming, AtPos and NonTburAttacking, touching the player only counts if
      // PlayerRapidHittingM finds the player swimming in rapid water.
      case TburFightScr.Staters.Swinming:
        if (!(Detektor.gameObject.tag == "Player"))
          break;
        this.PlayerRapidHittingM();
        break;
      case TburFightScr.Staters.AtPos:
        if (!(Detektor.gameObject.tag == "Player"))
          break;
        this.PlayerRapidHittingM();
        break;
      case TburFightScr.Staters.NonTburAttacking:
        if (!(Detektor.gameObject.tag == "Player"))
          break;
        this.PlayerRapidHittingM();
        break;
      case TburFightScr.Staters.Tornadoing:
        if (!(Detektor.gameObject.tag == "Player"))
          break;
        this.DamageItM(this.Values[15].ParamValue, this.Values[16].ParamValue);
        break;
      // A tackle damages the player on contact, recoils off a water switch, or crashes into
      // layer-11 geometry.
      case TburFightScr.Staters.Tackling:
        if (Detektor.gameObject.tag == "Player")
        {
          this.DamageItM(this.Values[13].ParamValue, this.Values[14].ParamValue);
          break;
        }
        // Hitting a water switch stops the tackle and starts Hurting, drifting away from the
        // switch.
        if (Detektor.gameObject.GetComponent<TBurFightWaterSwitch>() != null)
        {
          this.GetComponent<Rigidbody>().velocity = Vector3.zero;
          this.Minator.Play(this.ManagerM.Anims[6].Text);
          this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, this.Sounds[5].Clip);
          this.Trackingtong.PlayOneShotOnSecondary(this.Sounds[7].Clip);
          // Example: switch to the left of the boss and the boss at or above it gives (1, 1, 0),
          // drifting right and up; if the boss is below the switch it gives (1, 0, 0).
          if (Detektor.gameObject.transform.position.x < this.transform.position.x)
          {
            if (this.transform.position.y >= Detektor.gameObject.transform.position.y)
              this.BackingUpPos = new Vector3(1f, 1f, 0.0f);
            else
              this.BackingUpPos = new Vector3(1f, 0.0f, 0.0f);
          }
          else if (this.transform.position.y >= Detektor.gameObject.transform.position.y)
            this.BackingUpPos = new Vector3(-1f, 1f, 0.0f);
          else
            this.BackingUpPos = new Vector3(-1f, 0.0f, 0.0f);
          if (Detektor.gameObject.transform.position.x < this.transform.position.x)
            this.FlipperM(TburFightScr.SpritterFlipper.FlipX);
          else
            this.FlipperM(TburFightScr.SpritterFlipper.Normal);
          this.Bubbler.Stop();
          this.CurrState = TburFightScr.Staters.Hurting;
          break;
        }
        // Crashes on any layer-11 collider, except that a Floor-tagged one is ignored until
        // Time.time passes Values[23], the grace deadline set by StartTackleM.
        if (Detektor.gameObject.layer != 11 || Detektor.gameObject.tag == "Floor" && !(Time.time > this.Values[23].ParamValue))
          break;
        // The x velocity is read before it is zeroed so the boss can be turned to face the way it
        // was moving.
        float XVelocity = this.GetComponent<Rigidbody>().velocity.x;
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.Minator.Play(this.ManagerM.Anims[7].Text);
        this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, this.Sounds[4].Clip);
        this.CurrState = TburFightScr.Staters.Crashing;
        if (XVelocity >= 0f)
          this.FlipperM(TburFightScr.SpritterFlipper.Normal);
        else
          this.FlipperM(TburFightScr.SpritterFlipper.FlipX);
        // Spawned 0.1 units along negative z from the boss.
        ObjectPool.Spawn<Component>(this.CrashFab, this.transform.position + -Vector3.forward * 0.1f);
        this.Trackingtong.ShakeTheCamM(this.Values[25].ParamValue, this.Values[24].ParamValue, this.ShakeCurve);
        this.Bubbler.Stop();
        break;
      // Trigger landing: besides the collision path's stop, it spawns a dust effect on each side
      // and restores the normal constraints that FallingM replaced.
      case TburFightScr.Staters.Falling:
        if (!(Detektor.gameObject.tag == "Floor"))
          break;
        this.GetComponent<Rigidbody>().useGravity = false;
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.Minator.Play(this.ManagerM.Anims[9].Text);
        ObjectPool.Spawn<Component>(this.RightDusterFab, this.transform.position + this.DustersOffset);
        // The left dust mirrors only x: with DustersOffset (1.5, -0.5, 0), the right one sits at
        // +1.5 and the left at -1.5.
        ObjectPool.Spawn<Component>(this.LeftDusterFab, new Vector3(-this.DustersOffset.x, this.DustersOffset.y, this.DustersOffset.z) + this.transform.position);
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        this.CurrState = TburFightScr.Staters.Grounded;
        break;
      case TburFightScr.Staters.PreppingAttack:
      case TburFightScr.Staters.Bitting:
      case TburFightScr.Staters.Waiting:
      case TburFightScr.Staters.Crashing:
      case TburFightScr.Staters.Hurting:
      case TburFightScr.Staters.Grounded:
      case TburFightScr.Staters.Damaged:
      case TburFightScr.Staters.AwaitingWater:
      case TburFightScr.Staters.WakeUpping:
        break;
      // A slide damages the player only when the player is ahead of the facing side by more than
      // Values[19], and at most once per cooldown.
      case TburFightScr.Staters.Sliding:
        if (Detektor.gameObject.tag != "Player" || Time.time <= this.Values[30].ParamValue)
          break;
        if (!this.Spritter.FlipX)
        {
          // Unflipped faces right, so the player must be beyond x + Values[19]; flipped, beyond x
          // - Values[19].
          if (Detektor.gameObject.transform.position.x > this.transform.position.x + this.Values[19].ParamValue)
            this.DamageItM(this.Values[17].ParamValue, this.Values[18].ParamValue);
        }
        else if (Detektor.gameObject.transform.position.x < this.transform.position.x - this.Values[19].ParamValue)
          this.DamageItM(this.Values[17].ParamValue, this.Values[18].ParamValue);
        // The cooldown restarts on every qualifying touch, hit or not. For example, with
        // Values[29] = 1 and a touch at t = 5, the next touch counts only after t = 6.
        this.Values[30].ParamValue = Time.time + this.Values[29].ParamValue;
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Counts only when the player is swimming in rapid water. It then holds the boss in SwimHitted
  /// for a random time and puts the manager into Attacking.
  /// </summary>
  private void PlayerRapidHittingM()
  {
    if (this.Explorer == null)
      this.Explorer = this.Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
    if (this.Explorer.Exp_State != Explore_Movement.Exploring_States.Swinming || !this.Explorer.InRapidWater)
      return;
    // Example: at t = 10 with Values[26] = 1 and Values[27] = 3, SwimHittedM starts the tackle
    // somewhere between t = 11 and t = 13.
    this.Values[2].ParamValue = Time.time + Random.Range(this.Values[26].ParamValue, this.Values[27].ParamValue);
    this.CurrState = TburFightScr.Staters.SwimHitted;
    this.ManagerM.CurrState = TBurFightManager.Staters.Attacking;
  }

  /// <summary>
  /// Records the water volume on first contact, then repeats the tackle floor crash for colliders
  /// that were already touching when the grace time ended.
  /// </summary>
  private void OnTriggerStay(Collider Detektor)
  {
    if (this.WaterObjt == null && Detektor.gameObject.tag == "Water")
    {
      this.WaterBounds = Detektor.gameObject.GetComponent<BoxCollider>();
      this.WaterObjt = Detektor.gameObject;
    }
    // Unlike OnTriggerEnter, this path needs the collider to be Floor-tagged as well as on layer
    // 11. It plays no crash sound.
    if (this.CurrState != TburFightScr.Staters.Tackling || Detektor.gameObject.GetComponent<TBurFightWaterSwitch>() != null || Detektor.gameObject.layer != 11 || !(Detektor.gameObject.tag == "Floor") || Time.time <= this.Values[23].ParamValue)
      return;
    float XVelocity = this.GetComponent<Rigidbody>().velocity.x;
    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
    this.Minator.Play(this.ManagerM.Anims[7].Text);
    this.CurrState = TburFightScr.Staters.Crashing;
    if (XVelocity >= 0f)
      this.FlipperM(TburFightScr.SpritterFlipper.Normal);
    else
      this.FlipperM(TburFightScr.SpritterFlipper.FlipX);
    ObjectPool.Spawn<Component>(this.CrashFab, this.transform.position + -Vector3.forward * 0.1f);
    this.Trackingtong.ShakeTheCamM(this.Values[25].ParamValue, this.Values[24].ParamValue, this.ShakeCurve);
    this.Bubbler.Stop();
  }

  private void OnTriggerExit(Collider Detektor)
  {
    if (!(Detektor.gameObject.tag == "Player"))
      return;
    // Leaving the player's trigger cancels a pending bite, so BittingM will not apply its damage
    // frame.
    this.MadeBite = false;
  }

  private void Start()
  {
    this.Spritter = this.GetComponent<tk2dSprite>();
    this.Minator = this.GetComponent<tk2dSpriteAnimator>();
    BoxCollider[] Colls = this.GetComponents<BoxCollider>();
    // Relies on at least two BoxColliders: the first from GetComponents is used as the side box,
    // the second as the tall box.
    this.SideCollider = Colls[0];
    this.TallCollider = Colls[1];
    // Pools are created here, before any Spawn call in the trigger handlers.
    ObjectPool.CreatePool<Component>(this.LeftDusterFab);
    ObjectPool.CreatePool<Component>(this.RightDusterFab);
    ObjectPool.CreatePool<Component>(this.CrashFab);
  }

  private void Update() => this.UberM();

  /// <summary>
  /// Collider selection runs before the state handler, and the trail check runs after it, so a
  /// state changed this frame already drives the trail.
  /// </summary>
  private void UberM()
  {
    this.CollsManagerM();
    switch (this.CurrState)
    {
      case TburFightScr.Staters.Swinming:
        this.RottingM(true);
        this.BiteDetectM();
        this.SwinmmingM();
        break;
      case TburFightScr.Staters.AtPos:
        this.RottingM(false);
        break;
      case TburFightScr.Staters.PreppingAttack:
        this.RottingM(false);
        this.AttackPreppingM();
        this.PreppingSoundM();
        // Clears a vertical flip left from swimming leftward.
        if (this.Spritter.FlipY)
        {
          this.Spritter.FlipY = false;
          break;
        }
        break;
      case TburFightScr.Staters.NonTburAttacking:
        this.RottingM(false);
        break;
      case TburFightScr.Staters.Tornadoing:
        this.RottingM(false);
        this.TornadoingM();
        break;
      case TburFightScr.Staters.SwimHitted:
        this.RottingM(false);
        this.SwimHittedM();
        if (this.Spritter.FlipY)
        {
          this.Spritter.FlipY = false;
          break;
        }
        break;
      case TburFightScr.Staters.Tackling:
        // Tackling uses the parameterless overload, which also sets the flip from the x velocity.
        this.RottingM();
        break;
      case TburFightScr.Staters.Crashing:
        this.RottingM(false);
        this.CrashingM();
        break;
      case TburFightScr.Staters.Hurting:
        this.RottingM(false);
        this.HurtingM();
        break;
      case TburFightScr.Staters.Falling:
        this.FallingM();
        break;
      case TburFightScr.Staters.Grounded:
        this.GroundedM();
        break;
      case TburFightScr.Staters.Damaged:
        this.DamagedM();
        break;
      case TburFightScr.Staters.WakeUpping:
        this.WakeUppingM();
        break;
      case TburFightScr.Staters.AwaitingWater:
        this.AwaitingWaterM();
        break;
      case TburFightScr.Staters.Bitting:
        this.BittingM();
        break;
      case TburFightScr.Staters.Sliding:
        this.SlidingM();
        break;
    }
    // Runs after the switch so the trail matches the state just chosen.
    this.CheckTackleTrailM();
  }

  /// <summary>
  /// Waits until the Values[2] deadline from PlayerRapidHittingM, then launches a tackle and tells
  /// the manager an attack is starting.
  /// </summary>
  private void SwimHittedM()
  {
    if (Time.time > this.Values[2].ParamValue)
    {
      this.CurrState = TburFightScr.Staters.Tackling;
      this.Minator.Play(this.ManagerM.Anims[5].Text);
      this.StartTackleM();
      this.ManagerM.ResetBoolersM();
      this.ManagerM.CurrState = TBurFightManager.Staters.StartingAttack;
    }
    else
    {
      // While waiting, the boss is pinned: target and backing position track itself and velocity
      // stays zero.
      this.TargetPos = this.transform.position;
      this.BackingUpPos = this.transform.position;
      this.GetComponent<Rigidbody>().velocity = Vector3.zero;
      this.Trackingtong.MakeAnimPlay(this.Minator, this.ManagerM.Anims[7].Text);
    }
  }

  /// <summary>
  /// The trail is on only while tackling or sliding.
  /// </summary>
  private void CheckTackleTrailM()
  {
    if (this.CurrState == TburFightScr.Staters.Tackling || this.CurrState == TburFightScr.Staters.Sliding)
      this.Trackingtong.ObjectCheckEnabler(this.Trailert);
    else
      this.Trackingtong.ObjectCheckDisabler(this.Trailert);
  }

  public void MakeDamageScreech()
  {
    this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, this.Sounds[9].Clip);
  }

  /// <summary>
  /// Plays at most one prep sound per attack: the first checker to fire sets PreppingSound, which
  /// blocks both until it is cleared.
  /// </summary>
  private void PreppingSoundM()
  {
    if (this.PreppingSound)
      return;
    this.PreppingCheckerM(this.PreppingAnims[0].Text, 6, this.Sounds[0].Clip);
    this.PreppingCheckerM(this.PreppingAnims[2].Text, 0, this.Sounds[2].Clip);
  }

  /// <summary>
  /// Fires once the named clip is playing and has reached frame Framer. For example,
  /// PreppingAnims[0] reaching frame 6 plays Sounds[0].
  /// </summary>
  private void PreppingCheckerM(string Anim, int Framer, AudioClip Sounder)
  {
    if (!this.Minator.IsPlaying(Anim) || this.Minator.CurrentFrame < Framer)
      return;
    this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounder);
    this.PreppingSound = true;
  }

  /// <summary>
  /// Bounces between the x limits Values[11] and Values[12] at speed Values[10]. The velocity-sign
  /// test keeps a boss already heading back from being reversed again on the next frame.
  /// </summary>
  private void SlidingM()
  {
    if (this.transform.position.x <= this.Values[11].ParamValue && this.GetComponent<Rigidbody>().velocity.x < 0f)
    {
      this.Spritter.FlipX = false;
      this.GetComponent<Rigidbody>().velocity = new Vector3(this.Values[10].ParamValue, 0.0f, 0.0f);
    }
    else if (this.transform.position.x >= this.Values[12].ParamValue && this.GetComponent<Rigidbody>().velocity.x > 0f)
    {
      this.Spritter.FlipX = true;
      this.GetComponent<Rigidbody>().velocity = new Vector3(-this.Values[10].ParamValue, 0.0f, 0.0f);
    }
  }

  /// <summary>
  /// Rise with the water until its top is more than Values[8] above the boss. The boss climbs at
  /// 0.85 of the water manager's rate, so it stays under the surface. Once the water manager goes
  /// Idle, the boss returns to AtPos.
  /// </summary>
  private void AwaitingWaterM()
  {
    // While the water top is more than Values[8] above the boss, it climbs at 0.85 times the water
    // manager's Vals[1] rate and switches to AtPos once that manager reports Idle. Otherwise it
    // only hooks the ground-idle callback.
    if (this.WaterBounds.bounds.max.y > this.transform.position.y + this.Values[8].ParamValue)
    {
      this.Minator.Play(this.ManagerM.Anims[3].Text);
      this.transform.Translate(Vector3.up * (this.WaterManager.Vals[1].ParamValue * 0.85f) * Time.deltaTime);
      if (this.WaterManager.CurrFluidState != FactoryWorldWaterManager.SalsaStates.Idle)
        return;
      this.CurrState = TburFightScr.Staters.AtPos;
    }
    else
      this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.GroundControlDelgator);
  }

  /// <summary>
  /// After an animation ends while waiting for water, this loops the Anims[14] clip; it skips a
  /// boss already hit while swimming.
  /// </summary>
  private void GroundControlDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    if (this.CurrState == TburFightScr.Staters.SwimHitted)
      return;
    this.Minator.Play(this.ManagerM.Anims[14].Text);
  }

  /// <summary>
  /// Entry point for the wake-up sequence: it stops motion, restores normal constraints, and
  /// WakeUpDelgator finishes the step when the clip ends.
  /// </summary>
  public void MakeWakeM()
  {
    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
    this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    this.Minator.Play(this.ManagerM.Anims[12].Text);
    this.CurrState = TburFightScr.Staters.WakeUpping;
  }

  private void WakeUppingM()
  {
    // AnimationCompleted is replaced, not added to, so only the current state's handler receives
    // the callback.
    this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.WakeUpDelgator);
  }

  /// <summary>
  /// Once the wake clip ends, this raises the water, widens the camera and starts AwaitingWater.
  /// </summary>
  private void WakeUpDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    if (this.CurrState == TburFightScr.Staters.SwimHitted)
      return;
    this.Minator.Play(this.ManagerM.Anims[13].Text);
    this.WaterManager.UpSwitchPressM(0.0f, false);
    this.ManagerM.CurrCameraState = TBurFightManager.CameraStates.BiggerPicture;
    this.CurrState = TburFightScr.Staters.AwaitingWater;
  }

  /// <summary>
  /// Waits for the Values[2] deadline from MakeHurtingM. The first-phase damage levels then go back
  /// to Grounded; any other level starts a slide.
  /// </summary>
  private void DamagedM()
  {
    if (Time.time <= this.Values[2].ParamValue)
      return;
    if (this.ManagerM.CurrDamageLevel == TBurFightManager.DamageLevels.FirstPhase1 || this.ManagerM.CurrDamageLevel == TBurFightManager.DamageLevels.FirstPhase2)
    {
      this.Minator.Play(this.ManagerM.Anims[10].Text);
      this.CurrState = TburFightScr.Staters.Grounded;
    }
    else
      this.MakeSlidingM(true);
  }

  /// <summary>
  /// Picks a direction with a 50/50 roll and slides at Values[10].
  /// </summary>
  private void MakeSlidingM(bool FromDamage)
  {
    this.Minator.Play(this.ManagerM.Anims[16].Text);
    if (Random.Range(0, 100) < 50)
    {
      this.Spritter.FlipX = false;
      this.GetComponent<Rigidbody>().velocity = new Vector3(this.Values[10].ParamValue, 0.0f, 0.0f);
    }
    else
    {
      this.Spritter.FlipX = true;
      this.GetComponent<Rigidbody>().velocity = new Vector3(-this.Values[10].ParamValue, 0.0f, 0.0f);
    }
    // The speed is raised after this slide's velocity is set, so the new speed applies from the
    // next wall bounce. For example, Values[10] = 5 and Values[28] = 2 start the slide at 5 and
    // bounce at 7.
    if (FromDamage)
      this.Values[10].ParamValue += this.Values[28].ParamValue;
    // Y position is frozen so the slide stays level.
    this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    this.CurrState = TburFightScr.Staters.Sliding;
  }

  /// <summary>
  /// While grounded, every completed clip restarts Anims[10].
  /// </summary>
  private void GroundedM()
  {
    this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.GroundDelgator);
  }

  private void GroundDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    this.Minator.Play(this.ManagerM.Anims[10].Text);
  }

  /// <summary>
  /// Falls straight down with x frozen, and the downward speed is capped at 0.75 of gravity. With
  /// gravity y at -9.81 the cap is about -7.36, and any faster fall is reset to that.
  /// </summary>
  private void FallingM()
  {
    this.GetComponent<Rigidbody>().useGravity = true;
    this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    if (this.GetComponent<Rigidbody>().velocity.y >= Physics.gravity.y * 0.75f)
      return;
    this.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, Physics.gravity.y * 0.75f, 0.0f);
  }

  /// <summary>
  /// Drifts along BackingUpPos at Values[6] units per second. Hurting resets rotation to zero, so
  /// local and world axes match: (1, 1, 0) with Values[6] = 2 moves 2 units per second both right
  /// and up.
  /// </summary>
  private void HurtingM()
  {
    this.transform.Translate(this.BackingUpPos * this.Values[6].ParamValue * Time.deltaTime);
    this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.HurtDelgator);
  }

  /// <summary>
  /// When the hurt clip ends, gravity is turned on and the boss falls until a floor contact grounds
  /// it.
  /// </summary>
  private void HurtDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    if (this.CurrState == TburFightScr.Staters.SwimHitted)
      return;
    this.Minator.Play(this.ManagerM.Anims[8].Text);
    this.GetComponent<Rigidbody>().useGravity = true;
    this.CurrState = TburFightScr.Staters.Falling;
  }

  private void CrashingM()
  {
    this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.CrashDelgator);
  }

  /// <summary>
  /// After the crash clip, the boss enters NonTburAttacking, where touching a rapid-water swimmer
  /// can start the next tackle.
  /// </summary>
  private void CrashDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    if (this.CurrState == TburFightScr.Staters.SwimHitted)
      return;
    this.Minator.Play(this.ManagerM.Anims[3].Text);
    this.CurrState = TburFightScr.Staters.NonTburAttacking;
  }

  /// <summary>
  /// Until the Values[2] deadline set by StartTornadoM, the boss pulls the player toward itself.
  /// After it, the loop sound and particles stop and the boss idles in NonTburAttacking.
  /// </summary>
  private void TornadoingM()
  {
    if (Time.time > this.Values[2].ParamValue)
    {
      this.Trackingtong.AuSourceStopper(this.GetComponent<AudioSource>());
      this.Minator.Play(this.ManagerM.Anims[3].Text);
      this.Particler.Stop();
      this.CurrState = TburFightScr.Staters.NonTburAttacking;
    }
    else if (this.PlayerS == null)
      this.Trackingtong.PlayerFindingMethod2(ref this.PlayerS);
    else
      this.PlayerS.transform.Translate((this.transform.position - this.PlayerS.transform.position).normalized * this.Values[4].ParamValue * Time.deltaTime);
  }

  private void AttackPreppingM()
  {
    this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.PreppingDelgator);
  }

  /// <summary>
  /// When the prep clip ends, the boss plays the matching start sound and commits to ToState. It
  /// skips if already hit while swimming.
  /// </summary>
  private void PreppingDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    if (this.CurrState == TburFightScr.Staters.SwimHitted)
      return;
    switch (this.ToState)
    {
      case TburFightScr.Staters.Tornadoing:
        this.Trackingtong.PlayLoopedOnSpecific(this.GetComponent<AudioSource>(), this.Sounds[1].Clip);
        break;
      case TburFightScr.Staters.Tackling:
        this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, this.Sounds[3].Clip);
        break;
    }
    this.CurrState = this.ToState;
  }

  /// <summary>
  /// Faces the player, or only looks the player up if none is cached yet.
  /// </summary>
  private void AtPosFlipper()
  {
    if (this.PlayerS == null)
    {
      this.Trackingtong.PlayerFindingMethod2(ref this.PlayerS);
    }
    else
    {
      this.FlipperM(TburFightScr.SpritterFlipper.Normal);
      if (this.PlayerS.transform.position.x > this.transform.position.x)
        this.FlipperM(TburFightScr.SpritterFlipper.Normal);
      else
        this.FlipperM(TburFightScr.SpritterFlipper.FlipX);
    }
  }

  /// <summary>
  /// Swims toward TargetPos at Values[1] and stops inside a square of half-size Values[0] around
  /// it.
  /// </summary>
  private void SwinmmingM()
  {
    // Example: Values[0] = 0.5 and target (3, 2) count as arrived for x in [2.5, 3.5] and y in
    // [1.5, 2.5].
    if (this.transform.position.x >= this.TargetPos.x - this.Values[0].ParamValue && this.transform.position.x <= this.TargetPos.x + this.Values[0].ParamValue && this.transform.position.y >= this.TargetPos.y - this.Values[0].ParamValue && this.transform.position.y <= this.TargetPos.y + this.Values[0].ParamValue)
    {
      this.GetComponent<Rigidbody>().velocity = Vector3.zero;
      if (this.ManagerM.CurrState == TBurFightManager.Staters.Attacking)
      {
        // During an attack the boss only hands control back to the manager's swim method once the
        // manager's Values[13] time has passed and its Checker is true; otherwise it idles at the
        // spot.
        if (Time.time < this.ManagerM.Values[13].ParamValue)
        {
          this.Minator.Play(this.ManagerM.Anims[3].Text);
          this.AtPosFlipper();
          this.CurrState = TburFightScr.Staters.AtPos;
          return;
        }
        if (!this.ManagerM.Checker)
        {
          this.Minator.Play(this.ManagerM.Anims[3].Text);
          this.AtPosFlipper();
          this.CurrState = TburFightScr.Staters.AtPos;
          return;
        }
        this.ManagerM.MakeTburSwinmM2();
        return;
      }
      this.AtPosFlipper();
      this.CurrState = TburFightScr.Staters.AtPos;
      return;
    }
    // The velocity is assigned only when it differs from the wanted one.
    Vector3 SwimVelocity = (this.TargetPos - this.transform.position).normalized * this.Values[1].ParamValue;
    if (this.GetComponent<Rigidbody>().velocity != SwimVelocity)
      this.GetComponent<Rigidbody>().velocity = SwimVelocity;
    // Swimming uses RottingM(true), which turns the sprite toward the target. Leftward headings
    // rotate it near 180 degrees, and FlipY keeps it upright.
    if (SwimVelocity.x >= 0f)
    {
      if (SwimVelocity.y >= 0f)
        this.FlipperM(TburFightScr.SpritterFlipper.Normal);
      else
        this.FlipperM(TburFightScr.SpritterFlipper.Normal);
    }
    else if (SwimVelocity.y >= 0f)
      this.FlipperM(TburFightScr.SpritterFlipper.FlipY);
    else
      this.FlipperM(TburFightScr.SpritterFlipper.FlipY);
  }

  /// <summary>
  /// Every option sets both axes, so any earlier flip is overwritten.
  /// </summary>
  private void FlipperM(TburFightScr.SpritterFlipper ToFlip)
  {
    switch (ToFlip)
    {
      case TburFightScr.SpritterFlipper.Normal:
        this.Spritter.FlipX = false;
        this.Spritter.FlipY = false;
        break;
      case TburFightScr.SpritterFlipper.FlipX:
        this.Spritter.FlipX = true;
        this.Spritter.FlipY = false;
        break;
      case TburFightScr.SpritterFlipper.FlipY:
        this.Spritter.FlipX = false;
        this.Spritter.FlipY = true;
        break;
      case TburFightScr.SpritterFlipper.FlipBoth:
        this.Spritter.FlipX = true;
        this.Spritter.FlipY = true;
        break;
    }
  }

  /// <summary>
  /// Rotates toward the target; Rad2Deg converts radians to degrees.
  /// </summary>
  private void RottingM()
  {
    // Example: a target straight above gives direction (0, 1), atan2 gives pi/2, and the z
    // rotation is 90 degrees.
    Vector3 Direction = (this.TargetPos - this.transform.position).normalized;
    float Angle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;
    this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Angle);
    // Moving right or standing still gives FlipBoth; moving left gives FlipX.
    if (this.GetComponent<Rigidbody>().velocity.x >= 0f)
      this.FlipperM(TburFightScr.SpritterFlipper.FlipBoth);
    else
      this.FlipperM(TburFightScr.SpritterFlipper.FlipX);
  }

  /// <summary>
  /// False resets rotation to zero; true points the z rotation at TargetPos.
  /// </summary>
  private void RottingM(bool Manual)
  {
    bool ManualOn = true;
    if (!Manual)
    {
      this.transform.rotation = Quaternion.Euler(Vector3.zero);
    }
    else
    {
      if (Manual != ManualOn)
        return;
      Vector3 Direction = (this.TargetPos - this.transform.position).normalized;
      float Angle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;
      this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, Angle);
    }
  }

  /// <summary>
  /// States not listed, such as Grounded or Sliding, leave the colliders as the last listed state
  /// set them.
  /// </summary>
  private void CollsManagerM()
  {
    switch (this.CurrState)
    {
      case TburFightScr.Staters.Swinming:
        this.SetCollsM(TburFightScr.BoxerMakers.SetSide);
        break;
      case TburFightScr.Staters.AtPos:
        this.SetCollsM(TburFightScr.BoxerMakers.SetTall);
        break;
      case TburFightScr.Staters.PreppingAttack:
      case TburFightScr.Staters.NonTburAttacking:
      case TburFightScr.Staters.Tornadoing:
        this.SetCollsM(TburFightScr.BoxerMakers.SetTall);
        break;
      case TburFightScr.Staters.Tackling:
      case TburFightScr.Staters.Falling:
        this.SetCollsM(TburFightScr.BoxerMakers.SetSide);
        break;
      case TburFightScr.Staters.Inactive:
      case TburFightScr.Staters.Bitting:
      case TburFightScr.Staters.Crashing:
      case TburFightScr.Staters.Hurting:
        this.SetCollsM(TburFightScr.BoxerMakers.BothOff);
        break;
    }
  }

  private void SetCollsM(TburFightScr.BoxerMakers ToSet)
  {
    switch (ToSet)
    {
      case TburFightScr.BoxerMakers.SetSide:
        this.SideCollider.enabled = true;
        this.TallCollider.enabled = false;
        break;
      case TburFightScr.BoxerMakers.SetTall:
        this.SideCollider.enabled = false;
        this.TallCollider.enabled = true;
        break;
      case TburFightScr.BoxerMakers.BothOn:
        this.SideCollider.enabled = true;
        this.TallCollider.enabled = true;
        break;
      case TburFightScr.BoxerMakers.BothOff:
        this.SideCollider.enabled = false;
        this.TallCollider.enabled = false;
        break;
    }
  }

  /// <summary>
  /// Arms the tornado: TornadoingM runs until Time.time passes now plus Values[3].
  /// </summary>
  public void StartTornadoM()
  {
    this.Values[2].ParamValue = Time.time + this.Values[3].ParamValue;
    this.Particler.Play();
  }

  /// <summary>
  /// Launches at the player with speed Values[5]. When PlayerS is still null, this call only looks
  /// the player up and sets no velocity.
  /// </summary>
  public void StartTackleM()
  {
    if (this.PlayerS == null)
    {
      this.Trackingtong.PlayerFindingMethod2(ref this.PlayerS);
    }
    else
    {
      this.Bubbler.Play();
      this.GetComponent<Rigidbody>().velocity = (this.PlayerS.transform.position - this.transform.position).normalized * this.Values[5].ParamValue;
    }
    // Floor grace: with Values[22] = 0.3 and a start at t = 8, floor contacts are ignored until t
    // = 8.3.
    this.Values[23].ParamValue = Time.time + this.Values[22].ParamValue;
  }

  /// <summary>
  /// Starts Damaged for Values[7] seconds, after which DamagedM grounds or slides the boss.
  /// </summary>
  public void MakeHurtingM()
  {
    this.Values[2].ParamValue = Time.time + this.Values[7].ParamValue;
    this.Minator.Play(this.ManagerM.Anims[11].Text);
    this.CurrState = TburFightScr.Staters.Damaged;
  }

  /// <summary>
  /// Shows the object only while it is at or below the water top, toggling only on a change.
  /// </summary>
  private void ElectricityDisablerM()
  {
    if (this.LazerSwitchElect.transform.position.y > this.WaterBounds.bounds.max.y)
    {
      if (!this.LazerSwitchElect.activeInHierarchy)
        return;
      this.LazerSwitchElect.SetActive(false);
    }
    else
    {
      if (this.LazerSwitchElect.activeInHierarchy)
        return;
      this.LazerSwitchElect.SetActive(true);
    }
  }

  /// <summary>
  /// Casts Values[9] units along the facing side and starts a bite when the first hit is the
  /// player.
  /// </summary>
  private void BiteDetectM()
  {
    this.FOundP = false;
    if (!this.Spritter.FlipX)
    {
      if (Physics.Raycast(this.transform.position, this.transform.right, out this.Hitters, this.Values[9].ParamValue) && this.Hitters.collider.gameObject.tag == "Player")
        this.FOundP = true;
    }
    else if (Physics.Raycast(this.transform.position, -this.transform.right, out this.Hitters, this.Values[9].ParamValue) && this.Hitters.collider.gameObject.tag == "Player")
      this.FOundP = true;
    if (!this.FOundP)
      return;
    this.MakeBiteM();
  }

  /// <summary>
  /// Repeats the forward ray each frame so the damage frame only hurts a player still in reach.
  /// </summary>
  private void BittingM()
  {
    this.FOundP = false;
    if (!this.Spritter.FlipX)
    {
      if (Physics.Raycast(this.transform.position, this.transform.right, out this.Hitters, this.Values[9].ParamValue) && this.Hitters.collider.gameObject.tag == "Player")
        this.FOundP = true;
    }
    else if (Physics.Raycast(this.transform.position, -this.transform.right, out this.Hitters, this.Values[9].ParamValue) && this.Hitters.collider.gameObject.tag == "Player")
      this.FOundP = true;
    // From frame 4 on, the bite sound plays once per bite, since MadeBite is cleared right after.
    if (this.Minator.CurrentFrame >= 4 && this.MadeBite)
    {
      this.Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, this.Sounds[6].Clip);
      if (this.FOundP)
        this.DamageItM2(this.Values[20].ParamValue, this.Values[21].ParamValue);
      this.MadeBite = false;
    }
    this.Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.BittingDelgator);
  }

  /// <summary>
  /// When the bite clip ends, control goes back to the manager's swim method.
  /// </summary>
  private void BittingDelgator(
    tk2dSpriteAnimator Amminator,
    tk2dSpriteAnimationClip Clipper)
  {
    if (this.CurrState == TburFightScr.Staters.SwimHitted)
      return;
    if (this.MadeBite)
      this.MadeBite = false;
    this.ManagerM.MakeTburSwinmM2();
  }

  /// <summary>
  /// Guarded by MadeBite so a bite in progress is not restarted.
  /// </summary>
  private void MakeBiteM()
  {
    if (this.MadeBite)
      return;
    if (this.PlayerS == null)
      this.Trackingtong.PlayerFindingMethod2(ref this.PlayerS);
    this.Minator.Play(this.ManagerM.Anims[15].Text);
    this.CurrState = TburFightScr.Staters.Bitting;
    this.MadeBite = true;
  }

  /// <summary>
  /// The toss mixes the direction to the player with the boss's heading, and z is dropped. For
  /// example, (1, 0) plus (0, 1) gives (1, 1, 0), which is not normalized here.
  /// </summary>
  private void DamageItM2(float Damager, float Forcer)
  {
    Vector3 direction = (this.PlayerS.transform.position - this.transform.position).normalized;
    Vector3 Heading = this.GetComponent<Rigidbody>().velocity.normalized;
    Vector3 Combined = direction + Heading;
    Vector3 toss = new Vector3(Combined.x, Combined.y, 0.0f);
    this.Trackingtong.PlayerDamageAndToss(this.PlayerS, Mathf.RoundToInt(Damager), toss, Forcer);
  }

  /// <summary>
  /// Uses the cached PlayerS, tossing straight away from the boss in the x-y plane, with damage
  /// rounded to an int.
  /// </summary>
  private void DamageItM(float Damager, float Forcer)
  {
    Vector3 direction = (this.PlayerS.transform.position - this.transform.position).normalized;
    Vector3 toss = new Vector3(direction.x, direction.y, 0.0f);
    this.Trackingtong.PlayerDamageAndToss(this.PlayerS, Mathf.RoundToInt(Damager), toss, Forcer);
  }

  /// <summary>
  /// Boss states; UberM, CollsManagerM and the physics callbacks each switch on these.
  /// </summary>
  public enum Staters
  {
    Inactive,
    Swinming,
    AtPos,
    PreppingAttack,
    NonTburAttacking,
    Tornadoing,
    Tackling,
    Bitting,
    Waiting,
    Crashing,
    Hurting,
    Falling,
    Grounded,
    Damaged,
    AwaitingWater,
    WakeUpping,
    Sliding,
    SwimHitted,
  }

  /// <summary>
  /// Collider layouts applied by SetCollsM.
  /// </summary>
  public enum BoxerMakers
  {
    SetSide,
    SetTall,
    BothOn,
    BothOff,
  }

  /// <summary>
  /// Sprite flip combinations applied by FlipperM.
  /// </summary>
  public enum SpritterFlipper
  {
    Normal,
    FlipX,
    FlipY,
    FlipBoth,
  }
}
