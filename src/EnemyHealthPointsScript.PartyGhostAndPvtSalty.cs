/*
 * Per-call combat behaviour for several enemy kinds (a party ghost, Pvt Salty, Larvie and Ant
 * Rover), each a set of handlers that act for the current CurrCombatState and switch it to move
 * the fight along. The handlers share the Values parameter list, whose slots mean different things
 * for each enemy kind. Values[0] is most often the time when the next action is due and Values[1]
 * the time the current phase began. Many handlers only register a tk2d AnimationCompleted
 * callback, and that callback takes the next step when the clip ends. GeneralKillM and
 * VictoryCheckerM handle a defeated enemy and decide whether the battle is over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour {

  /// <summary>
  /// Fires the attack list one projectile at a time. Values[12] is the round counter and Values[16]
  /// the gap between shots, while the ghost keeps hovering at its far position.
  /// </summary>
  void PartyGhostAttackingM(){
    PartyGhostFarMoveM();
    // Holds the current time, used both for the due-time check and to schedule the next due time.
    float TimeSinceAttack = Time.time;
    if(TimeSinceAttack > Values[0].ParamValue){
      int AttackRound = Mathf.RoundToInt(Values[12].ParamValue);
      // With 3 queued attacks, rounds 0, 1 and 2 each spawn a projectile, and round 3 takes the
      // else branch, which moves on to OtherAttacking after a Values[15] wait.
      if(AttackRound < AttacksArray.Count){
        Vector3 PrtyPosTemp = PlayerStartCombatPos;
        // Result 0 shifts the spawn right and result 1 shifts it left, each by Values[13]; any
        // other result leaves it at the player's start position.
        int RandPartySide = Trackington.RandomizerMethod(2, 0, 20000, 0);
        switch(RandPartySide){
          case 0:
            PrtyPosTemp += Vector3.right * Values[13].ParamValue;
          break;
          case 1:
            PrtyPosTemp += Vector3.left * Values[13].ParamValue;
          break;
        }
        bool IsMidAttack = false;
        // Attacks from the first half of the Attacks list spawn raised by Values[14]. Integer
        // division applies, so 5 attacks give indices 0 and 1.
        for(int i = 0; i < Attacks.Count/2; i++){
          if(AttacksArray[AttackRound] == Attacks[i]){
            IsMidAttack = true;
            break;
          }
        }
        if(IsMidAttack){
          PrtyPosTemp += Vector3.up * Values[14].ParamValue;
          ObjectPool.Spawn(ProjectilePrefab, PrtyPosTemp);
        }
        else{
          ObjectPool.Spawn(ProjectilePrefab, PrtyPosTemp);
        }
        Values[12].ParamValue++;
        Values[0].ParamValue = TimeSinceAttack + Values[16].ParamValue;
      }
      else{
        //It is ending now.
        CurrCombatState = CombatStates.OtherAttacking;
        Values[0].ParamValue = TimeSinceAttack + Values[15].ParamValue;
      }
    }
    // Latches to 1 the first time the player is seen in the Hurting state.
    // PartyGhostHinterDelgator resets it to 0 before each volley.
    if(AttackLimiter == 0 && Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Hurting){
      AttackLimiter = 1;
    }
  }
  /// <summary>
  /// The callback stays registered after the state changes, which is why PartyGhostHinterDelgator
  /// checks for Hinting before acting.
  /// </summary>
  void PartyGhostHintingM(){
    PartyGhostFarMoveM();
    EnemyAnimator.AnimationCompleted = PartyGhostHinterDelgator;
  }
  /// <summary>
  /// Plays the hint animation of each queued attack in turn, with a random sound for each. After
  /// the last one it resets the round counter so Attacking replays the same list as projectiles.
  /// </summary>
  void PartyGhostHinterDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    if(CurrCombatState == CombatStates.Hinting){
    int AttackRound = Mathf.RoundToInt(Values[12].ParamValue);
      // Entry 0 was started by PartyGhostArrivedAtAttackPosM, so only Count-1 more are played.
      // With 3 entries, completions at rounds 0 and 1 advance, and the completion at round 2 ends
      // hinting.
      if(AttackRound < AttacksArray.Count - 1){
        Values[12].ParamValue++;
        AttackRound = Mathf.RoundToInt(Values[12].ParamValue);
        EnemyAnimator.Play(AttacksArray[AttackRound].AttackAnimLeft);
        // Results 0, 1 and 2 pick Sounds[1], Sounds[2] and Sounds[3].
        int RandomSounder = Trackington.RandomizerMethod(3, 0, 15000, 0);
        switch(RandomSounder){
          case 0:
            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);
          break;
          case 1:
            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
          break;
          case 2:
            Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[3].Clip);
          break;
        }
      }
      else{
        if(PlayerLeft){
          Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
        }
        if(PlayerRight){
          Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
        }
        Values[12].ParamValue = 0;
        AttackLimiter = 0;
        CurrCombatState = CombatStates.Attacking;
      }
    } 
  }
  /// <summary>
  /// The far hover point is +Values[6] on x when PlayerLeft and -Values[6] otherwise, raised by
  /// Values[7]. For example, a start x of 2 with Values[6]=3 and PlayerLeft gives x=5.
  /// </summary>
  void PartyGhostFarMoveM(){
    Vector3 PartyRelativeCenteredPos = new Vector3();
    PartyRelativeCenteredPos = new Vector3(PlayerStartCombatPos.x + (Values[6].ParamValue * (PlayerLeft? 1 : -1)), PlayerStartCombatPos.y + Values[7].ParamValue, PlayerStartCombatPos.z);
    PartyGhostMoveToM(PartyRelativeCenteredPos);
  }
  void PartyGhostMovingOutM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[0].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[1].Text);
    }
    Vector3 PartyRelativeCenteredPos = new Vector3();
    PartyRelativeCenteredPos = new Vector3(PlayerStartCombatPos.x + (Values[6].ParamValue * (PlayerLeft? 1 : -1)), PlayerStartCombatPos.y + Values[7].ParamValue, PlayerStartCombatPos.z);
    Vector3 PartyPreConditionPos = transform.position;
    // Arrival needs x within 0.005 of the target but allows Values[9] on y. Values[9] is also the
    // bob range in PartyGhostFloaterOffsetterM, so the bob offset does not block arrival.
    if(PartyPreConditionPos.x >= PartyRelativeCenteredPos.x - 0.005f && PartyPreConditionPos.x <= PartyRelativeCenteredPos.x + 0.005f && PartyPreConditionPos.y >= PartyRelativeCenteredPos.y - Values[9].ParamValue && PartyPreConditionPos.y <= PartyRelativeCenteredPos.y + Values[9].ParamValue){
      PartyGhostArrivedAtAttackPosM();
    }
    else{
      PartyGhostMoveToM(PartyRelativeCenteredPos);
    }
  }
  void PartyGhostArrivedAtAttackPosM(){
    AttacksArray = new List<EnemyAttacksBuilder>();
    // The float Range result is rounded, so Values[10]=2 and Values[11]=4 give 2, 3 or 4 attacks.
    // It must round to at least 1, because entry 0 is played at once below.
    int AttackCount = Mathf.RoundToInt(UnityEngine.Random.Range(Values[10].ParamValue, Values[11].ParamValue));
    for(int i = 0; i < AttackCount; i ++){
      // Attacks are drawn independently, so the same attack can appear more than once in the list.
      AttacksArray.Add(Attacks[Trackington.RandomizerMethod(Attacks.Count, 0, Attacks.Count * 1000, 0)]);
    }
    // Resets the round counter that both hinting and attacking index AttacksArray with.
    Values[12].ParamValue = 0;
    EnemyAnimator.Play(AttacksArray[0].AttackAnimLeft);
    CurrCombatState = CombatStates.Hinting;
  }
  void PartyGhostPreppingM(){
    // Leaves Prepping only once the due time has passed and the player start position has been
    // recorded, because every target point is measured from PlayerStartCombatPos.
    if(Time.time > Values[0].ParamValue){
      if(SettedPlayerStartPos){
        PartyGhostPreppingFloaterM();
        if(PlayerLeft){
          EnemyAnimator.Play(Anims[0].Text);
        }
        if(PlayerRight){
          EnemyAnimator.Play(Anims[1].Text);
        }
        CurrCombatState = CombatStates.MovingOut;
      }
    }
    else{
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[0].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[1].Text);
      }
    }
  }
  void PartyGhostPreppingFloaterM(){
    if(SettedPlayerStartPos){
      Vector3 PartyRelativeCenteredPos = new Vector3();
      // The near hover point uses Values[4] and Values[5] in the same way the far point uses
      // Values[6] and Values[7].
      PartyRelativeCenteredPos = new Vector3(PlayerStartCombatPos.x + (Values[4].ParamValue * (PlayerLeft? 1 : -1)), PlayerStartCombatPos.y + Values[5].ParamValue, PlayerStartCombatPos.z);
      PartyGhostMoveToM(PartyRelativeCenteredPos);
    }
  }
  /// <summary>
  /// Each call advances the bob, adds it along transform.up, and moves a fixed fraction Values[8]
  /// of the remaining distance. With 0.1 the ghost covers 10% of the gap per call, so it eases in
  /// and slows near the target.
  /// </summary>
  void PartyGhostMoveToM(Vector3 TargetPos){
    PartyGhostFloaterOffsetterM();
    TargetPos += transform.up * Values[2].ParamValue;
    transform.position = Vector3.Lerp(transform.position, TargetPos, Values[8].ParamValue);
  }
  /// <summary>
  /// Values[2] swings between about -Values[9] and +Values[9] in steps of Values[3], and
  /// CurrUpDowPos holds the current direction. With a bound of 0.2 and a step of 0.05, Top goes
  /// down to -0.25 (since -0.2 is not below -0.2) and then flips on the next call without moving.
  /// </summary>
  void PartyGhostFloaterOffsetterM(){
    switch(CurrUpDowPos){
      case UpperDownerPos.Top:
        if(Values[2].ParamValue < -Values[9].ParamValue){
          CurrUpDowPos = UpperDownerPos.Bottom;
        }
        else{
          Values[2].ParamValue -= Values[3].ParamValue;
        }
      break;
      case UpperDownerPos.Bottom:
        if(Values[2].ParamValue > Values[9].ParamValue){
          CurrUpDowPos = UpperDownerPos.Top;
        }
        else{
          Values[2].ParamValue += Values[3].ParamValue;
        }
      break;
    }
  }
  void PartyGhostIdleM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[0].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[1].Text);
    }
    Explore_Movement Playerning = Player.GetComponent<Explore_Movement>();
    // Starts preparing only while the player is both flagged as attacking and in the Attacking
    // fight state.
    if(Playerning.IsAttacking && Playerning.Fight_States == Explore_Movement.Fighting_States.Attacking){
      MakePartyGhostPrepM(true);
    }
  }
  /// <summary>
  /// While the stun lasts, AttackHelper animates a knock-back arc. When Values[0] passes, the
  /// collider becomes solid again and a new prep wait is drawn from Values[3]..Values[4].
  /// </summary>
  void PvtSaltyStunnedM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[8].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[9].Text);
    }
    float TimeNow = Time.time;
    if(TimeNow > Values[0].ParamValue){ 
      GetComponent<Collider>().isTrigger = false;
      Values[1].ParamValue = Time.time;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
      CurrCombatState = CombatStates.Prepping;
      // Returning here skips the arc positioning on the call that ends the stun.
      return;
    }
    if(AttackHelper){
      float TimeDifference = Values[0].ParamValue - Values[1].ParamValue;
      // x travels from the player's start x to CombatStartPos.x over the fraction Values[14] of
      // the stun. InverseLerp clamps the result, so x stays at CombatStartPos.x after that.
      float BowToMidLerp = Mathf.InverseLerp(Values[1].ParamValue, Values[1].ParamValue + (TimeDifference * Values[14].ParamValue), TimeNow);
      // The y arc rises to Values[15] and falls back over the fraction Values[13] of the stun.
      // With a start of 10, an end of 12 and Values[13]=1, the peak is at 11. At 10.5 the height
      // is 0.5×Values[15], and at 11.5 it is 1−0.5 = 0.5×Values[15].
      float MidTimer = Values[1].ParamValue + (TimeDifference * (Values[13].ParamValue/2));
      float NotUpLerp = Mathf.InverseLerp(Values[1].ParamValue, MidTimer, TimeNow);
      float NotDownLerp = Mathf.InverseLerp(MidTimer, MidTimer + (TimeDifference * (Values[13].ParamValue/2)), TimeNow);
      NotDownLerp = 1 - NotDownLerp;
      Vector3 SetPosPls = transform.position;
      SetPosPls = new Vector3(Mathf.Lerp(PlayerStartCombatPos.x, CombatStartPos.x, BowToMidLerp), CombatStartPos.y + (Values[15].ParamValue * (TimeNow > MidTimer ? NotDownLerp : NotUpLerp)), SetPosPls.z);
      transform.position = SetPosPls;
    }
  }
  void PvtSaltyTiredM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[6].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[7].Text);
    }
    // Stamina is refilled only when the tired wait ends, and then a fresh prep wait is drawn.
    if(Time.time > Values[0].ParamValue){
      CurrStamina = MaxStamina;
      Values[1].ParamValue = Time.time;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
      CurrCombatState = CombatStates.Prepping;
    }
  }
  void PvtSaltyTacklingRightM(){
    transform.Translate(transform.right * Values[10].ParamValue * Time.deltaTime);
    // The tackle ends only once Pvt Salty has passed the player's start x and is at least
    // Values[2] away from it.
    if(transform.position.x >= PlayerStartCombatPos.x && Vector3.Distance(transform.position, PlayerStartCombatPos) >= Values[2].ParamValue){
      PvtSaltyTackleEnderM();
    }
  }
  void PvtSaltyTacklingLeftM(){
    transform.Translate(-transform.right * Values[10].ParamValue * Time.deltaTime);
    if(transform.position.x <= PlayerStartCombatPos.x && Vector3.Distance(transform.position, PlayerStartCombatPos) >= Values[2].ParamValue){
      PvtSaltyTackleEnderM();
    }
  }
  void PvtSaltyTackleEnderM(){
    // TacklePreppingDelgator resets AttackLimiter to 0 when the charge starts, so it is 1 here
    // only if something set it during the charge. Otherwise AttackMissPlayerStaminaRegenM runs
    // with Values[16].
    if(AttackLimiter != 1){
      AttackMissPlayerStaminaRegenM(Values[16].ParamValue);
    }
    GetComponent<Collider>().isTrigger = false;
    BlowParticles.SetActive(false);
    // After the tackle Pvt Salty has passed the player, so facing is recomputed from the actual x
    // positions.
    if(Player.transform.position.x > transform.position.x){
      PlayerLeft = false;
      PlayerRight = true;
    }
    else{
      PlayerLeft = true;
      PlayerRight = false;
    }
    AttackHelper = false;
    // With no stamina left the next phase is Tired for a TiredTimes[0]..TiredTimes[1] wait;
    // otherwise it returns to Prepping.
    if(CurrStamina <= 0){
      Values[1].ParamValue = Time.time;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(TiredTimes[0], TiredTimes[1]);
      CurrCombatState = CombatStates.Tired;
    }
    else{
      Values[1].ParamValue = Time.time;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
      CurrCombatState = CombatStates.Prepping;
    }
  }
  void PvtSaltyTacklePreppingM(){
    // The charge sound plays once each time a charge sprite comes up. Showing any other sprite
    // clears the latch, so the sound can play again on the next charge frame.
    if(Spritter.CurrentSprite.name == ChargeSpriteL && AttackLimiter == 0){
      Trackington.PlayOneShotOnSecondary(ChargeSound);
      AttackLimiter = 1;
    }
    else if(Spritter.CurrentSprite.name == ChargeSpriteR && AttackLimiter == 0){
      Trackington.PlayOneShotOnSecondary(ChargeSound);
      AttackLimiter = 1;
    }
    else if(Spritter.CurrentSprite.name != ChargeSpriteL && Spritter.CurrentSprite.name != ChargeSpriteR){
      AttackLimiter = 0;
    }
    EnemyAnimator.AnimationCompleted = TacklePreppingDelgator;
  }
  /// <summary>
  /// When the charge animation ends, the tackle starts. The collider becomes a trigger, stamina
  /// drops by Values[11] rounded, and CombatStartPos is stored as the x end point of a later stun
  /// arc.
  /// </summary>
  void TacklePreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    GetComponent<Collider>().isTrigger = true;
    CurrStamina -= Mathf.RoundToInt(Values[11].ParamValue);
    AttackLimiter = 0;
    BlowParticles.SetActive(true);
    CombatStartPos = transform.position;
    AttackHelper = true;
    // The tackle direction is carried by the state: MovingIn when PlayerLeft and MovingOut when
    // PlayerRight.
    if(PlayerLeft){
        EnemyAnimator.Play(Anims[12].Text);
        CurrCombatState = CombatStates.MovingIn;
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[13].Text);
      CurrCombatState = CombatStates.MovingOut;
    }
    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, AttackSound);
  }
  void PvtSaltyTackleHoldingM(){
    if(Time.time > Values[0].ParamValue){
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[10].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[11].Text);
      }
      CurrCombatState = CombatStates.OtherAttacking;
    }
    else{
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[0].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[1].Text);
      }
    }
  }
  void PvtSaltySpittingM(){
    // Spawns the projectile once, when the frame reaches Values[7]. The AttackLimiter latch stops
    // repeats on later calls of the same clip. The x offset is -Values[8] when PlayerLeft and
    // +Values[8] when PlayerRight.
    if(AttackLimiter == 0 && EnemyAnimator.CurrentFrame >= Values[7].ParamValue){
      if(PlayerLeft){
        ObjectPool.Spawn(ProjectilePrefab, transform.position + new Vector3(-Values[8].ParamValue, Values[9].ParamValue, -0.0001f));
      }
      if(PlayerRight){
        ObjectPool.Spawn(ProjectilePrefab, transform.position + new Vector3(Values[8].ParamValue, Values[9].ParamValue, -0.0001f));
      }
      AttackLimiter = 1;
    }
    EnemyAnimator.AnimationCompleted = SpittingDelgator;
  }
  /// <summary>
  /// When the spit animation ends, the next action is scheduled Values[5]..Values[6] ahead and the
  /// state goes to Responding.
  /// </summary>
  void SpittingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    Values[1].ParamValue = Time.time;
    Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
    CurrCombatState = CombatStates.Responding;
  }
  void PvtSaltySpitHintingM(){
    EnemyAnimator.AnimationCompleted = SpittingPrepDelgator;
  }
  /// <summary>
  /// When the hint animation ends, the spit animation starts. The latch is cleared so
  /// PvtSaltySpittingM can fire once.
  /// </summary>
  void SpittingPrepDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[16].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[17].Text);
    }
    Trackington.PlayOneShotOnSecondary(Sounds[0].Clip);
    AttackLimiter = 0;
    CurrCombatState = CombatStates.Attacking;
  }
  void PvtSaltyPreppingM(){
    if(Time.time > Values[0].ParamValue){
      // Range(0,10000)×0.01 gives a value from 0 to 100, so Values[17] works as a percent chance.
      // With 30, about 30% of due preps lead to the spit hint and the rest to OtherAttacking.
      if(UnityEngine.Random.Range(0f, 10000f) * 0.01f <= Values[17].ParamValue){
        if(PlayerLeft){
          EnemyAnimator.Play(Anims[14].Text);
        }
        if(PlayerRight){
          EnemyAnimator.Play(Anims[15].Text);
        }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, ExtraSound);
        CurrCombatState = CombatStates.Hinting;
      }
      else{
        if(PlayerLeft){
          EnemyAnimator.Play(Anims[10].Text);
        }
        if(PlayerRight){
          EnemyAnimator.Play(Anims[11].Text);
        }
        CurrCombatState = CombatStates.OtherAttacking;
      }
    }
    else{
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[0].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[1].Text);
      }
    }
  }
  void PvtSaltyIdleM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[0].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[1].Text);
    }
    if(SettedPlayerStartPos){
      Explore_Movement Playerning = Player.GetComponent<Explore_Movement>();
      // Either condition starts prep: attacking with Attack_HUD_Select at 0, or attacking while in
      // the Attacking fight state.
      if((Playerning.IsAttacking && Playerning.Attack_HUD_Select == 0) || (Playerning.Fight_States == Explore_Movement.Fighting_States.Attacking && Playerning.IsAttacking)){
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        CurrCombatState = CombatStates.Prepping;
      }
    }
  }
  void GeneralKillM(){
     //Insta kills audiosources on death.
     if(gameObject.GetComponent<AudioSource>()){
       // Every AudioSource on the object is stopped, not only the first one.
       for(int i = 0; i < GetComponents<AudioSource>().Length; i ++){
         Trackington.AuSourceStopper(GetComponents<AudioSource>()[i]);
       }
     }
     if(TypeOfEnemy != TypesOfEnemies.Monitor){
       //Stops particle effects if applies, monitors do not.
       if(BlowParticles != null && BlowParticles.GetComponent<ParticleSystem>()){
         BlowParticles.GetComponent<ParticleSystem>().Stop();
       }
       //Exp and Item Bonus thingies.
       if(ExpTimer > 0){
         Bonuser.BonusExp = true;
       } 
       if(ItemTimer > 0){
         Bonuser.BonusItem = true;
       }
       // With TimeForCash=20: a CashTimer of 12 gives a fraction of 1, 7 gives 2, and 3 gives 4. A
       // timer of -1 first gets 4 and is then overwritten with 0 by the last check, so the order
       // of these checks matters.
       if(CashTimer >= (TimeForCash/2)){
         Bonuser.CashFraction = 1;
       }
       if(CashTimer >= (TimeForCash/4) && CashTimer < (TimeForCash/2)){
         Bonuser.CashFraction = 2;
       }
       if(CashTimer < (TimeForCash/4)){
         Bonuser.CashFraction = 4;
       }
       if(CashTimer < 0){
         Bonuser.CashFraction = 0;
       }
       // The state becomes Friendly only after the victory check has run.
       VictoryCheckerM();
       CurrCombatState = CombatStates.Friendly;
      }
      if(TypeOfEnemy != TypesOfEnemies.Monitor && TypeOfEnemy != TypesOfEnemies.PolaDroid){
      Trackington.UnlockTrophyM(14);
      Trackington.UnlockTrophyM(16);
    }
  }
  void VictoryCheckerM(){
    Player.GetComponent<PlayerExperienceTracker>();
    bool EndBattle = true;
    if(TypeOfEnemy == TypesOfEnemies.ItzySpider){
      // For ItzySpider the battle ends only when no other object tagged Enemy is an ItzySpider
      // still InCombat. Any other enemy type ends the battle at once.
      GameObject[] CheckEnemies = GameObject.FindGameObjectsWithTag("Enemy");
      if(CheckEnemies.Length != 0){
        for(int i = 0; i < CheckEnemies.Length; i++){
          if(CheckEnemies[i] != null && CheckEnemies[i].GetComponent<EnemyHealthPointsScript>()){
            EnemyHealthPointsScript TempEHP = CheckEnemies[i].GetComponent<EnemyHealthPointsScript>();
            if(TempEHP.TypeOfEnemy == TypesOfEnemies.ItzySpider && TempEHP.gameObject != gameObject && TempEHP.InCombat){
              EndBattle = false;
            }
          }
        }
      }
    }
    if(EndBattle){
      Trackington.MakeMusicReduxM(true);
      // Needs an object tagged MainCamera that carries a CombatEnderEffectScr.
      GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;
    }
  }
  void LarvieAttackingM(){
    // Runs once, on the first call at or past frame Values[10]. After that the latch is set and
    // the component disables itself.
    if(AttackLimiter == 0 && EnemyAnimator.CurrentFrame >= Mathf.RoundToInt(Values[10].ParamValue)){
      GetComponent<KamikaseDeathScript>().Defeated = false;
      //Undies in case we die or phase out afterwards.
      GetComponent<KamikaseDeathScript>().enabled = true;
      GetComponent<Rigidbody>().useGravity = false;
      // Dropping the Enemy tag keeps this Larvie out of the FindGameObjectsWithTag search in
      // VictoryCheckerM.
      gameObject.tag = "Untagged";
      //Only injure if still in combat mode.
      if(InCombat){
        // Any open dialog is closed before damage is dealt. Values[8] and Values[9] are passed on
        // to PlayerDamageAndTossUp.
        if(Player != null && Player.GetComponent<DialogScript>() && Player.GetComponent<DialogScript>().enabled){
          Player.GetComponent<DialogScript>().enabled = false;
          Player.GetComponent<DialogBoxScript>().enabled = false;
          Player.GetComponent<DialogIconScript>().enabled = false;
        }
        Trackington.CheckIfWasTryingToParryUnParryableM(Player.GetComponent<Explore_Movement>());
        Trackington.PlayerDamageAndTossUp(Player, AttackPower, (Player.transform.position - transform.position).normalized, Values[8].ParamValue, Values[9].ParamValue);
      }
      AttackLimiter = 1;
      // A disabled MonoBehaviour gets no more Unity update calls, so this Larvie stops running its
      // handlers.
      enabled = false;  
    }
  }
  void LarvieMovingInM(){
    EnemyAnimator.AnimationCompleted = LarvieMoveInDelgator;
  }
  void LarvieMoveInDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    CurrCombatState = CombatStates.Prepping;
  }
  void LarvieTunedAroundM(){
    // Values[1] is the resume time set by LarvieMoveOutDelgator; until then the idle facing clip
    // plays.
    if(Time.time > Values[1].ParamValue){
      if(PlayerLeft){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
      }
      if(PlayerRight){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
      }
      CurrCombatState = CombatStates.MovingIn;
    }
    else{
      if(PlayerLeft){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
      }
      if(PlayerRight){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
      }
    }
  }
  void LarvieMovingOutM(){
    EnemyAnimator.AnimationCompleted = LarvieMoveOutDelgator;
  }
  void LarvieMoveOutDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    // Sets how long the Larvie stays turned away, drawn from Values[4]..Values[5].
    Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
    CurrCombatState = CombatStates.OtherAttacking;
  }
  void LarvieHintingM(){
    EnemyAnimator.AnimationCompleted = LarvieHintingDelgator;
  }
  void LarvieHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    ///This is so they stop flashing when they're about to attack
    if(Values[6].ParamValue >= Values[7].ParamValue){
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[3].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[2].Text);
      }
      AttackLimiter = 0;
      CurrCombatState = CombatStates.Attacking;
    }
    else{
      Values[1].ParamValue = Time.time;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
      Values[6].ParamValue++;
      CurrCombatState = CombatStates.Prepping;
    }
  }
  void LarviePreppingM(){
    if(Time.time > Values[0].ParamValue){
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[5].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[4].Text);
      }
      Trackington.TrySinglePlayOnObjtOrSecond(gameObject, ChargeSound);
      CurrCombatState = CombatStates.Hinting;
    }
    else{
      if(PlayerLeft){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
      }
      if(PlayerRight){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
      }
      // While waiting, the Larvie checks whether the turn latch can be cleared.
      LarvieStoneTurnDetectM();
    }
  }
  /// <summary>
  /// Can be called from outside this class. The AttackLimiter latch allows one turn until
  /// LarvieStoneTurnDetectM sees that no "Sling Stone(Clone)" object is left.
  /// </summary>
  public void TurnTheLarvieM(){
    if(AttackLimiter == 0){
      if(PlayerLeft){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
      }
      if(PlayerRight){
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
      }
      Trackington.TrySinglePlayOnObjtOrSecond(gameObject, ExtraSound);
      CurrCombatState = CombatStates.MovingOut;
      AttackLimiter = 1;
    }
  }
  void LarvieStoneTurnDetectM(){
    // GameObject.Find searches the scene by name on every call and finds only active objects.
    if(!GameObject.Find("Sling Stone(Clone)")){
      AttackLimiter = 0; 
    }
  }
  void AntRoverStunnedM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[11].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[10].Text);
    }
    if(Time.time > Values[0].ParamValue){
      MakeAntRoverCombatPrepM(true);
    }
  }
  void AntRoverTiredM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[7].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[6].Text);
    }
    if(Time.time > Values[0].ParamValue){
      CurrStamina = MaxStamina;
      AntRoverRecoveryM();
    }
  }
  /// <summary>
  /// Moves back against MothLaunchVect at Values[4] per second. It stops once it is as close to the
  /// player as CombatStartPos was.
  /// </summary>
  void AntRoverMovingInM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[5].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[4].Text);
    }
    transform.Translate(MothLaunchVect * -Values[4].ParamValue * Time.deltaTime);
    if(Vector3.Distance(Player.transform.position, transform.position) <= Vector3.Distance(Player.transform.position, CombatStartPos)){
      MakeAntRoverCombatPrepM(true);
    }
  }
  void AntRoverPreStaterSetterM(){
    // PreCombatState always ends up equal to CurrCombatState; the comparison only skips redundant
    // writes.
    if(PreCombatState != CurrCombatState){
      PreCombatState = CurrCombatState;
    } 
  }
  void AntRoverOtherAttackingM(){
    float TimeForAttack = Time.time;
    // While the phase lasts, the attack sound loops and stones are fired. When the phase ends, the
    // sound stops, and the Ant Rover either tires with no stamina left or moves back in.
    if(TimeForAttack > Values[0].ParamValue){
      Trackington.AuSourceStopper(GetComponent<AudioSource>());
      if(CurrStamina <= 0){
        MakeAntRoverTiredM();
      }
      else{
        CurrCombatState = CombatStates.MovingIn;
      }
    }
    else{
      Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AttackSound);
      AntRoverStoningM(TimeForAttack);
      EnemyAnimator.AnimationCompleted = AntRoverOtherAttackingDamageDelgator;
    }
  }
  void AntRoverOtherAttackingDamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[4].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[5].Text);
    }
  }
  void AntRoverStoningM(float Tir){
    // A stone fires only after the Values[1] cooldown has passed and while more than Values[9] is
    // left before the phase ends. With an end at 20 and Values[9]=1.5, no stone fires at 18.6.
    if(Values[1].ParamValue < Tir && Values[0].ParamValue - Tir > Values[9].ParamValue){
      // The x offset is -Values[10] when PlayerRight and +Values[10] otherwise; Values[11] sets
      // the height.
      ObjectPool.Spawn(ProjectilePrefab, transform.position + new Vector3(PlayerRight? -Values[10].ParamValue : Values[10].ParamValue, Values[11].ParamValue, 0.002f));
      Values[1].ParamValue = Tir + UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
      Trackington.PlayOneShotOnSecondary(ExtraSound);
    }
  }
  void AntRoverMovingOutM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Anims[4].Text);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Anims[5].Text);
    }
    transform.Translate(MothLaunchVect * Values[4].ParamValue * Time.deltaTime);
    // Once the Ant Rover is farther than Values[5] from the player, the stoning phase starts.
    // Values[1] is set to now, so a stone can fire on the next later call, and the phase lasts
    // Values[6]..Values[7].
    if(Vector3.Distance(Player.transform.position, transform.position) > Values[5].ParamValue){
      Values[1].ParamValue = Time.time;
      Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[6].ParamValue, Values[7].ParamValue);
      if(PlayerLeft){
        EnemyAnimator.Play(Anims[4].Text);
      }
      if(PlayerRight){
        EnemyAnimator.Play(Anims[5].Text);
      }
      CurrCombatState = CombatStates.OtherAttacking;
    }
  }
  void AntRoverAttackingM(){
    if(PlayerLeft){
      EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
    }
    if(PlayerRight){
      EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
    }
    // Damage is tied to the attack's AnimDamageFrame, compared for exact equality with the current
    // frame.
    if(EnemyAnimator.CurrentFrame == Attacks[AttackNumber].AnimDamageFrame){
      AntRoverAttackM();
    }
    EnemyAnimator.AnimationCompleted = AntRoverAttackDelgatingM;
  }
}
