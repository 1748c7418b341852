/*
 * Runs the combat steps of the enemy type ElDuro and the Volc steps, and tears down a killed enemy
 * according to TypeOfEnemy. Most ElDuro steps compare Values[2], which serves as the current clock
 * reading, against a deadline in Values[0], with Values[1] holding a start or next-tick time. When
 * a deadline passes, a step starts the next move, or returns to prepping through
 * MakeCombatElDuroPrepM, or to tired when CurrStamina is zero or below. ElDuroPreppingM picks an
 * attack, charges its stamina cost from Values[25] to Values[29] and plays a hint animation; later
 * steps act on animation frames and hand off through tk2d AnimationCompleted callbacks. The flags
 * Charging, CanChase, AttackLimiter and SImpleAttacked carry state between these steps. OtherKillM
 * hands the body to a death script and disables this component.
 */
using UnityEngine;
public partial class EnemyHealthPointsScript : MonoBehaviour {

#region elDuro

    /// <summary>
    /// Animation-completion callback: plays the side-specific Anims[12] or Anims[13] and starts a
    /// SecondaryIdle wait. The wait starts now (Values[2]) and lasts a random span between
    /// Values[19] and Values[20]; for example, now 50 with a range of 2 to 4 gives a deadline
    /// between 52 and 54.
    /// </summary>
    private void ElDuroFallingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[12].Text);
        }
        else
        {
            EnemyAnimator.Play(Anims[13].Text);
        }
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[19].ParamValue, Values[20].ParamValue);
        CurrCombatState = CombatStates.SecondaryIdle;
    }
    /// <summary>
    /// Plays the side-specific animation Anims[8] or Anims[9] with a sound and moves to Tired. It
    /// sets no timer and no completion callback of its own.
    /// </summary>
    public void ElDuroMakeFallM()
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[8].Text);
        }
        else
        {
            EnemyAnimator.Play(Anims[9].Text);
        }
        Trackington.PlayOneShotOnSecondary(Sounds[8].Clip);
        
        CurrCombatState = CombatStates.Tired;
    }
    /// <summary>
    /// Follow-up to the trump attack. The sound plays once, because Charging is cleared as soon as
    /// the current frame passes the threshold taken from Attacks[3].Damage.
    /// </summary>
    private void ElDuroWallsCrashingM()
    {

        if (Charging && EnemyAnimator.CurrentFrame > Attacks[3].Damage)
        {
            
            Trackington.PlayOneShotOnSecondary(Sounds[5].Clip);
            Charging = false;
        }
        // Assigning with = rather than += replaces any earlier completion handler. When the clip
        // ends, the flow goes to prep, or to tired when stamina is spent.
        EnemyAnimator.AnimationCompleted = ElDuroShockwaveDelgator;
    }
    /// <summary>
    /// Runs in two phases, switched by CanChase, which ElDuroMakeTheTrumpM sets to false. In phase
    /// one it waits for the damage frame, then spawns the secondary projectile once and starts a
    /// timer. In phase two it waits for that timer to run out and then leaves the attack.
    /// </summary>
    private void ElDuroWallsSpawningM()
    {
        if (!CanChase)
        {
            if (EnemyAnimator.CurrentFrame > Attacks[3].AnimDamageFrame)
            {
                ObjectPool.Spawn(SecondaryProjectileFab, transform.position);
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[22].ParamValue, Values[23].ParamValue);
                // Setting CanChase to true stops the spawn branch from running again, so the
                // projectile is spawned only once per trump.
                CanChase = true;
            }
        }
        else
        {
            // The wait length was drawn from Values[22] to Values[23] when the projectile spawned.
            if (Values[2].ParamValue > Values[0].ParamValue) 
            {
                if (CurrStamina <= 0)
                {
                    MakeElDuroTiredM();
                }
                else
                {
                    MakeCombatElDuroPrepM(true, true);
                }
            }
        }
       
    }
    /// <summary>
    /// Projectile barrage with two timers. Values[0] ends the whole attack, and Values[1] is the
    /// next-shot time, which moves forward by a random gap from Values[10] to Values[11] after each
    /// shot.
    /// </summary>
    private void ElDuroDuritosSpewingM()
    {
        // The end-of-attack check comes first, so no projectile is spawned on the step where the
        // deadline has passed.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            if (CurrStamina <= 0)
            {
                MakeElDuroTiredM();
            }
            else
            {
                MakeCombatElDuroPrepM(true, true);
            }
            
        }
        else if (Values[2].ParamValue > Values[1].ParamValue) 
        {
            Vector3 MyPos = transform.position;
            if (PlayerLeft)
            {

                // The projectile spawns on the side where the player is, offset from this enemy by
                // Values[17] on x and Values[18] on y.
                ObjectPool.Spawn(ProjectilePrefab, new Vector3(MyPos.x - Values[17].ParamValue, MyPos.y + Values[18].ParamValue, MyPos.z + Values[21].ParamValue));
            }
            else
            {

                ObjectPool.Spawn(ProjectilePrefab, new Vector3(MyPos.x + Values[17].ParamValue, MyPos.y + Values[18].ParamValue, MyPos.z + Values[21].ParamValue));
            }
            // The z offset starts at -0.002, set in ElDuroMakeDuritosSpawningM, and drops by
            // 0.0001 per shot: -0.002, -0.0021, -0.0022, and so on. Each projectile in a barrage
            // therefore gets its own depth.
            Values[21].ParamValue -= 0.0001f;
            Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[10].ParamValue, Values[11].ParamValue);
        }
        
    }
    /// <summary>
    /// Roll movement. Until the deadline passes it moves at BackSpeed. After that it rolls at
    /// RollSpeed with a looped sound until it has passed the player by the margin in Values[16],
    /// then ends the attack.
    /// </summary>
    private void ElDuroRollingM(float BackSpeed, float RollSpeed) 
    {

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(),Sounds[4].Clip);
            // GetComponent is called on every step, and the velocity is set again on each one, so
            // the roll speed stays constant while this branch runs.
            GetComponent<Rigidbody>().velocity = new Vector3(RollSpeed, 0f, 0f);
            float PlayerX = Player.transform.position.x;
            float MyX = transform.position.x;
            if (PlayerLeft)
            {
                
                // The player is on the left, so the roll ends once this enemy is more than
                // Values[16] left of the player. For example, with the player at x 10 and a margin
                // of 2, it ends when MyX is below 8.
                if (MyX < PlayerX - Values[16].ParamValue)
                {
                    // AttackLimiter is reset to 0 in ElDuroPreppingM. While it is still 0, no hit
                    // has been counted for this roll, so the miss regains stamina for the player.
                    if (AttackLimiter == 0)
                    {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    // Stores the x position where the roll stopped. ElDuroHoldTheX later pins the
                    // enemy to this x.
                    Values[24].ParamValue = transform.position.x;
                    if (CurrStamina <= 0)
                    {
                        // The looped roll sound is stopped on both exits, before the state
                        // changes.
                        Trackington.AuSourceStopper(GetComponent<AudioSource>());
                        MakeElDuroTiredM();
                    }
                    else {
                        Trackington.AuSourceStopper(GetComponent<AudioSource>());
                        MakeCombatElDuroPrepM(true, true);
                    }

                }
            }
            else {

                // Mirror of the left-side test: the roll ends once this enemy is more than
                // Values[16] to the right of the player.
                if (MyX > PlayerX + Values[16].ParamValue)
                {
                    if (AttackLimiter == 0)
                    {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    Values[24].ParamValue = transform.position.x;
                    if (CurrStamina <= 0)
                    {
                        Trackington.AuSourceStopper(GetComponent<AudioSource>());
                        MakeElDuroTiredM();
                    }
                    else
                    {
                        Trackington.AuSourceStopper(GetComponent<AudioSource>());
                        MakeCombatElDuroPrepM(true, true);
                    }

                }
            }
        }
        else 
        {

            // Before the deadline, the enemy moves at BackSpeed.
            GetComponent<Rigidbody>().velocity = new Vector3(BackSpeed, 0f, 0f);
        }
    }
    /// <summary>
    /// Resolves the shockwave once per attack, once the frame passes Attacks[0].AnimDamageFrame;
    /// AttackLimiter 1 blocks any repeat. The player is hit only while Grounded or Ducking. In any
    /// other battle state it counts as a miss and the player regains stamina.
    /// </summary>
    private void ElDuroShockwavingM()
    {
        if ((AttackLimiter == 0) && (EnemyAnimator.CurrentFrame > Attacks[0].AnimDamageFrame))
        {
            Trackington.PlayOneShotOnSecondary(Sounds[1].Clip);
            Explore_Movement Player_M = Player.GetComponent<Explore_Movement>();
            if ((Player_M.CurrBattleState==Explore_Movement.PlayerBattleStates.Grounded)||(Player_M.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking))
            {
                Trackington.CheckIfWasTryingToParryUnParryableM(Player.GetComponent<Explore_Movement>());
                // Damage uses Attacks[AttackNumber], which holds the attack chosen in
                // ElDuroPreppingM.
                Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Attacks[AttackNumber].Damage;
                Player_M.MakeBloodSuckM();
               
            }
            else
            {
                AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
            }
            // The camera shake and the white flash happen whether the shockwave hit or missed.
            Trackington.ShakeTheCamM();
            Trackington.MakeWhiteFlash();
            AttackLimiter = 1;
        }
        EnemyAnimator.AnimationCompleted = ElDuroShockwaveDelgator;
    }
    /// <summary>
    /// Shared ending for several attacks: go back to prep with a new timer and a new vulnerability
    /// roll, or go to tired when CurrStamina is zero or below.
    /// </summary>
    private void ElDuroShockwaveDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrStamina <= 0)
        {
            MakeElDuroTiredM();
        }
        else {
            MakeCombatElDuroPrepM(true, true); 
        }
    }
    /// <summary>
    /// Waits out the hint timer, then starts the attack chosen in prepping. Only attack numbers 0
    /// (shockwave) and 1 (roll) have a case here; any other number does nothing in this method.
    /// </summary>
    private void ElDuroHintingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue) 
        {
            
            switch (AttackNumber)
            {
              
                case 0:
                    ElDuroMakeShockwaveM();
             
                    break;
                case 1:
        
                    ElDuroMakeRollM();
                    
                    break;
            }
        }
    }
    /// <summary>
    /// Makes the collider a trigger for the roll; MakeCombatElDuroPrepM sets it back to solid. The
    /// roll's run-up lasts a random span from Values[12] to Values[13]. The state is MovingIn or
    /// MovingOut, depending on which side the player is on.
    /// </summary>
    private void ElDuroMakeRollM()
    {
        GetComponent<Collider>().isTrigger = true;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[12].ParamValue, Values[13].ParamValue);
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[3].Clip);
        if (PlayerLeft)//if the player is to the left, then I'm making this guy attack to the Right, so I need his right attacks, and vice versa
        {
            EnemyAnimator.Play(Attacks[1].AttackAnimLeft);
            CurrCombatState = CombatStates.MovingIn;
        }
        else
        {
            EnemyAnimator.Play(Attacks[1].AttackAnimRight);
            CurrCombatState = CombatStates.MovingOut;
        }
    }
    /// <summary>
    /// Starts the shockwave animation and moves to Attacking. Its damage is applied later by frame
    /// in ElDuroShockwavingM.
    /// </summary>
    private void ElDuroMakeShockwaveM()
    {
        if (PlayerLeft)//if the player is to the left, then I'm making this guy attack to the Right, so I need his right attacks, and vice versa
        {
            EnemyAnimator.Play(Attacks[0].AttackAnimLeft);
        }
        else
        {
            EnemyAnimator.Play(Attacks[0].AttackAnimRight);
        }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
        CurrCombatState = CombatStates.Attacking;
    }
    /// <summary>
    /// Once the prep timer runs out, this chooses the next attack. SImpleAttacked flips after each
    /// choice, so the choices alternate strictly between the full pool and the two-attack pool.
    /// Until the timer runs out, it keeps the idle eye animations running.
    /// </summary>
    private void ElDuroPreppingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue) 
        {
            // AttackLimiter is cleared here so that the next attack can resolve a hit or a miss
            // once.
            AttackLimiter = 0;
            if (!SImpleAttacked)
            {
                // Both cases 3 and 4 lead to the trump. That attack charges its own stamina cost
                // inside ElDuroMakeTheTrumpM, so those cases subtract nothing here.
                AttackNumber=Trackington.RandomizerMethod(5,0,25000,0);
                switch (AttackNumber) {
                    case 0:
						// The stamina cost is a float tuning value, rounded to an integer. For
						// example, 2.5 rounds to 2 under Mathf.RoundToInt's banker's rounding.
						CurrStamina -= Mathf.RoundToInt(Values[25].ParamValue);
                        ElDuroMakeShockwavePrepM();
                        break;
                    case 1:
						CurrStamina -= Mathf.RoundToInt(Values[26].ParamValue);
                        ElDuroMakeRollPrepM();
                        break;
                    case 2:
						CurrStamina -= Mathf.RoundToInt(Values[27].ParamValue);
                        ElDuroMakeDuritosSpawningM();
                        break;
                    case 3:
                        ElDuroMakeTheTrumpM();
                        break;
                    case 4:
                        ElDuroMakeTheTrumpM();
                        break;

                }
            }
            else
            {
                // The two-attack pool: shockwave or roll only.
                AttackNumber = Trackington.RandomizerMethod(2,0,20000,0);
                switch (AttackNumber) {
                    case 0:
						CurrStamina -= Mathf.RoundToInt(Values[25].ParamValue);
                        ElDuroMakeShockwavePrepM();
                        break;
                    case 1:
						CurrStamina -= Mathf.RoundToInt(Values[26].ParamValue);
                        ElDuroMakeRollPrepM();
                        break;
                        
                }
            }
            
            SImpleAttacked = !SImpleAttacked;
        }
        else
        {
            ElDuroTopIdleAnimsM();
        }
    }
    /// <summary>
    /// Trump entry. If Charging is set, it plays the attack animation and moves to SecondMoveOut at
    /// the cost in Values[29]. Otherwise it plays the pre-attack animation, clears CanChase so the
    /// spawn phase runs, and moves to SecondMoveIn at the cost in Values[28].
    /// </summary>
    private void ElDuroMakeTheTrumpM() {
        if (Charging)
        {
			CurrStamina -= Mathf.RoundToInt(Values[29].ParamValue);
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Attacks[3].AttackAnimLeft);
            }
            else
            {
                EnemyAnimator.Play(Attacks[3].AttackAnimRight);
            }
            CurrCombatState = CombatStates.SecondMoveOut;
        }
        else {
			CurrStamina -= Mathf.RoundToInt(Values[28].ParamValue);
            CanChase = false;
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Attacks[3].PreAttackAnimLeft);
            }
            else
            {
                EnemyAnimator.Play(Attacks[3].PreAttackAnimRight);
            }
            CurrCombatState = CombatStates.SecondMoveIn;
        }
    }
    /// <summary>
    /// Sets up the barrage. The z offset restarts at -0.002. The first shot waits a random gap from
    /// Values[10] to Values[11], and the whole attack lasts a random span from Values[8] to
    /// Values[9], both counted from now.
    /// </summary>
    private void ElDuroMakeDuritosSpawningM()
    {
        Values[21].ParamValue = -0.002f;
        Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[10].ParamValue, Values[11].ParamValue);
        Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[8].ParamValue, Values[9].ParamValue);

        if (PlayerLeft)
        {
            EnemyAnimator.Play(Attacks[2].AttackAnimLeft);
        }
        else
        {
            EnemyAnimator.Play(Attacks[2].AttackAnimRight);
        }
        CurrCombatState = CombatStates.OtherAttacking;
    }
    /// <summary>
    /// Roll hint: plays the pre-attack animation and starts the hint timer (Values[6] to
    /// Values[7]). ElDuroHintingM then starts the roll once that timer runs out.
    /// </summary>
    private void ElDuroMakeRollPrepM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
        if (PlayerLeft)//if the player is to the left, then I'm making this guy attack to the Right, so I need his right attacks, and vice versa
        {
            EnemyAnimator.Play(Attacks[1].PreAttackAnimLeft);
        }
        else
        {
            EnemyAnimator.Play(Attacks[1].PreAttackAnimRight);
        }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
        CurrCombatState = CombatStates.Hinting;
    }
    /// <summary>
    /// Shockwave hint: the same pattern as the roll hint, with a timer from Values[4] to Values[5]
    /// and the Attacks[0] pre-attack animations.
    /// </summary>
    private void ElDuroMakeShockwavePrepM()
    {

        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        if (PlayerLeft)//if the player is to the left, then I'm making this guy attack to the Right, so I need his right attacks, and vice versa
        {
            EnemyAnimator.Play(Attacks[0].PreAttackAnimLeft);
        }
        else
        {
            EnemyAnimator.Play(Attacks[0].PreAttackAnimRight);
        }
        Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
        CurrCombatState = CombatStates.Hinting;
    }
    /// <summary>
    /// Pins the x position to the value stored in Values[24] when the last roll ended, and keeps y
    /// and z as they are.
    /// </summary>
    private void ElDuroHoldTheX() { 
    
        transform.position = new Vector3(Values[24].ParamValue, transform.position.y,transform.position.z);
    }
    /// <summary>
    /// Peaceful idle: an attack by the player turns this enemy hostile. Passing MakeVulnerable as
    /// false keeps the current AttackingAll value.
    /// </summary>
    private void ElDuroFriendlyM()
    {
        AttackLimiter = 0;
        if (Player.GetComponent<Explore_Movement>().IsAttacking)
        {
            MakeCombatElDuroPrepM(true, false);
        }
        else
        {
            // Without an attack, BeatableGhost stays false and the side-specific resting
            // animation, Anims[1] or Anims[0], plays.
            BeatableGhost = false;
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[0].Text);
            }
        }
        
    }
    /// <summary>
    /// Drives the idle animations by AttackingAll. If it is true, the transition Anims[2] or
    /// Anims[3] plays, then the loop Anims[6] or Anims[7]. If it is false, the transition Anims[4]
    /// or Anims[5] plays, then the rest Anims[1] or Anims[0]. The transition and its sound start
    /// only when neither the transition nor the loop is already playing. While the transition
    /// plays, the completion callback is set to start the loop.
    /// </summary>
    private void ElDuroTopIdleAnimsM() 
    {
        if (AttackingAll)
        {
            if (PlayerLeft)
            {
               
                if (!EnemyAnimator.IsPlaying(Anims[2].Text) && !EnemyAnimator.IsPlaying(Anims[6].Text))
                {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject,Sounds[9].Clip);
                    EnemyAnimator.Play(Anims[2].Text);
                }
                else if (!EnemyAnimator.IsPlaying(Anims[6].Text))
                {
                    EnemyAnimator.AnimationCompleted = ElDuroEyeOpenDelgator;
                }
            }
            else
            {
                
                if (!EnemyAnimator.IsPlaying(Anims[3].Text) && !EnemyAnimator.IsPlaying(Anims[7].Text))
                {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[9].Clip);
                    EnemyAnimator.Play(Anims[3].Text);
                }
                else if (!EnemyAnimator.IsPlaying(Anims[7].Text))
                {
                    EnemyAnimator.AnimationCompleted = ElDuroEyeOpenDelgator;
                }
            }
        }
        else {
            if (PlayerLeft)
            {
                if (!EnemyAnimator.IsPlaying(Anims[4].Text) && !EnemyAnimator.IsPlaying(Anims[1].Text))
                {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[10].Clip);
                    EnemyAnimator.Play(Anims[4].Text);
                }
                else if (!EnemyAnimator.IsPlaying(Anims[1].Text))
                {
                    EnemyAnimator.AnimationCompleted = ElDuroEyeCloseDelgator;
                }
            }
            else
            {
                if (!EnemyAnimator.IsPlaying(Anims[5].Text) && !EnemyAnimator.IsPlaying(Anims[0].Text))
                {
                    Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[10].Clip);
                    EnemyAnimator.Play(Anims[5].Text);
                }
                else if (!EnemyAnimator.IsPlaying(Anims[0].Text))
                {
                    EnemyAnimator.AnimationCompleted = ElDuroEyeCloseDelgator;
                }
            }
        }
    }
    /// <summary>
    /// Completion callback after the close transition: plays the side-specific resting animation.
    /// </summary>
    private void ElDuroEyeCloseDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
        else
        {
            EnemyAnimator.Play(Anims[0].Text);
        }
    }
    /// <summary>
    /// Completion callback after the open transition: plays the side-specific open-idle loop.
    /// </summary>
    private void ElDuroEyeOpenDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[6].Text);
        }
        else
        {
            EnemyAnimator.Play(Anims[7].Text);
        }

    }
    /// <summary>
    /// Returns to Prepping. The collider is made solid again, undoing the roll's trigger setting,
    /// and rotation is reset to zero.
    /// </summary>
    private void MakeCombatElDuroPrepM(bool Resetter, bool MakeVulnerable)
    {
        GetComponent<Collider>().isTrigger = false;
        if (MakeVulnerable)
        {
            // Values[3] acts as a percentage. For example, 30 gives a threshold of 30000, and
            // Random.Range(0, 100000) is at or below it for 30001 of 100000 values, about 30
            // percent.
            if (Random.Range(0, 100000) <= Values[3].ParamValue * 1000)
            {
                AttackingAll = true;
            }
            else
            {
                AttackingAll = false;
            }
        }
        if (Resetter)
        {
            // The prep timer starts at Time.time and lasts a random span between AttackTimes[0]
            // and AttackTimes[1].
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]);
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrCombatState = CombatStates.Prepping;
    }
#endregion
    /// <summary>
    /// Death teardown picked by TypeOfEnemy. The first three checks do extra work for certain
    /// types. Then any type outside the eight listed gets the generic teardown: gravity off,
    /// collider off, untagged, DeadEnemyScript enabled and this component disabled. Each listed
    /// type gets its own branch below.
    /// </summary>
    private void OtherKillM()
    {
        if ((TypeOfEnemy == TypesOfEnemies.PvtSalty)|| (TypeOfEnemy == 0))
        {

            StopAllCoroutines();
            Charging = false;
        }
        // For Monitor and PolaDroid, the player's Over_State is set back to Exploring and
        // explosions are spawned on this object.
        if ((TypeOfEnemy == TypesOfEnemies.Monitor)||(TypeOfEnemy == TypesOfEnemies.PolaDroid)) 
        {
            Trackington.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Exploring;
            Trackington.SpawnExplosionsDoerFab(gameObject);
        }
        // For Larvies, any open dialog on the player is shut by disabling its three dialog
        // components.
        if ((TypeOfEnemy == TypesOfEnemies.Larvies) && (Player != null))
        {
            if (Player.GetComponent<DialogScript>())
            {

                if (Player.GetComponent<DialogScript>().enabled)
                {
                    Player.GetComponent<DialogScript>().enabled = false;
                    Player.GetComponent<DialogBoxScript>().enabled = false;
                    Player.GetComponent<DialogIconScript>().enabled = false;
                }
            }
        }
        if ((TypeOfEnemy != TypesOfEnemies.Larvies) && (TypeOfEnemy != TypesOfEnemies.PartyGhost)
            && (TypeOfEnemy != TypesOfEnemies.ItzySpider) && (TypeOfEnemy != TypesOfEnemies.DavidBlowie) 
            && (TypeOfEnemy != TypesOfEnemies.Zompos) && (TypeOfEnemy != TypesOfEnemies.PolaDroid)
            && (TypeOfEnemy != TypesOfEnemies.ElDuro) && (TypeOfEnemy != TypesOfEnemies.Monitor))
        {

            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Collider>().enabled = false;
            gameObject.tag = "Untagged";
            GetComponent<DeadEnemyScript>().Defeated = true;
            GetComponent<DeadEnemyScript>().enabled = true;
            this.enabled = false;
        }
        else 
        {
            // Larvies hand off to KamikaseDeathScript rather than DeadEnemyScript. Their capsule
            // and box colliders are disabled as well as the main collider.
            if (TypeOfEnemy == TypesOfEnemies.Larvies)
            {
                StopAllCoroutines();
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Collider>().enabled = false;
                GetComponent<CapsuleCollider>().enabled = false;
                GetComponent<BoxCollider>().enabled = false;
                if (Player != null)
                {
                    if (Player.GetComponent<DialogScript>())
                    {

                        if (Player.GetComponent<DialogScript>().enabled)
                        {
                            Player.GetComponent<DialogScript>().enabled = false;
                            Player.GetComponent<DialogBoxScript>().enabled = false;
                            Player.GetComponent<DialogIconScript>().enabled = false;
                        }
                    }
                }
                GetComponent<KamikaseDeathScript>().Defeated = true;
                GetComponent<KamikaseDeathScript>().enabled = true;
                this.enabled = false;
            }
            else
            {
                if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                {
                    StopAllCoroutines();
                    // For PartyGhost, rotation and x and z position are frozen, but gravity is
                    // turned on, so the body can only move vertically.
                    CurrCombatState = CombatStates.ManualCOntrol;
                    gameObject.layer = 26;
                    BeatableGhost = true;
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Collider>().enabled = false;
                    gameObject.tag = "Untagged";
                    GetComponent<DeadEnemyScript>().SpecialAnim = true;
                    // The death animation name is set only when PlayerLeft or PlayerRight is true;
                    // if neither is, AnimName keeps its current value.
                    if (PlayerLeft)
                    {
                        GetComponent<DeadEnemyScript>().AnimName = "Party Ghost L Death";
                    }
                    else if (PlayerRight)
                    {
                        GetComponent<DeadEnemyScript>().AnimName = "Party Ghost R Death";
                    }
                    GetComponent<DeadEnemyScript>().Defeated = true;
                    foreach (Light Lt in GetComponentsInChildren<Light>())
                    {
                        Lt.enabled = false;
                    }
                    Trackington.AuSourceStopper(GetComponent<AudioSource>());
                    Trackington.Testtem(GetComponent<AudioSource>(), Sounds[5].Clip);
                    GetComponent<DeadEnemyScript>().enabled = true;

                    this.enabled = false;
                }
                else
                {
                    // For ItzySpider, all position and rotation axes are frozen, and the layer is
                    // taken from DeadEnemyScript.Layers.
                    if (TypeOfEnemy == TypesOfEnemies.ItzySpider)
                    {
                        StopAllCoroutines();
                        transform.rotation = Quaternion.Euler(Vector3.zero);
                        MovementVector = Vector3.zero;
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ |
                            RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                        gameObject.layer = (int)GetComponent<DeadEnemyScript>().Layers;
                        GetComponent<Collider>().enabled = false;
                        gameObject.tag = "Untagged";
                        GetComponent<DeadEnemyScript>().Defeated = true;
                        GetComponent<DeadEnemyScript>().enabled = true;
                        MovementVector = Vector3.zero;
                        this.enabled = false;
                    }
                    else
                    {
                        if (TypeOfEnemy == TypesOfEnemies.DavidBlowie)
                        {
                            // For DavidBlowie, the decoy explosion is disabled and the audio
                            // source is emptied. The sucking helper and its stamina bar are turned
                            // off before this component is disabled.
                            Trackington.ObjectCheckDisabler(DecoyExplosion);
                            StopAllCoroutines();
                            gameObject.layer = 26;
                            BeatableGhost = true;
                            GetComponent<Collider>().enabled = false;
                            gameObject.tag = "Untagged";
                            GetComponent<DeadEnemyScript>().SpecialAnim = true;
                            if (PlayerLeft)
                            {
                                GetComponent<DeadEnemyScript>().AnimName = "Blowie L Vanish";
                            }
                            else if (PlayerRight)
                            {
                                GetComponent<DeadEnemyScript>().AnimName = "Blowie R Vanish";
                            }

                            GetComponent<AudioSource>().Stop();
                            GetComponent<AudioSource>().loop = false;
                            GetComponent<AudioSource>().clip = null;
                            GetComponent<DeadEnemyScript>().Defeated = true;

                            foreach (Light Lt in GetComponentsInChildren<Light>())
                            {
                                Lt.enabled = false;
                            }
                            GetComponent<DeadEnemyScript>().enabled = true;
                            GetComponent<BlowieSuckingHelperScr>().enabled = false;
                            GetComponent<BlowieSuckingHelperScr>().StaminaBarObjt.SetActive(false);
                            Trackington.AuSourceStopper(GetComponent<AudioSource>());
                            Trackington.Testtem(GetComponent<AudioSource>(), Sounds[6].Clip);
                            this.enabled = false;
                        }
                        else
                        {
                            if (TypeOfEnemy == TypesOfEnemies.Zompos)
                            {
                                StopAllCoroutines();
                                GetComponent<Collider>().enabled = false;
                                gameObject.tag = "Untagged";
                                GetComponent<DeadEnemyScript>().Defeated = true;
                                GetComponent<DeadEnemyScript>().Remains = true;
                                GetComponent<DeadEnemyScript>().SpecialAnim = true;
                                // Zompos get the defeat animation name only when the object's name
                                // is exactly "Zompo"; for any other name, AnimName keeps its
                                // current value.
                                if (gameObject.name == "Zompo")
                                {
                                    GetComponent<DeadEnemyScript>().AnimName = "Zompo Defeat";
                                }
                                GetComponent<DeadEnemyScript>().enabled = true;
                                Trackington.Testtem(GetComponent<AudioSource>(), ChaseSound);
                                this.enabled = false;
                            }
                            else
                            {
                                // The Monitor and PolaDroid branches set DeadEnemyScript's flags
                                // and disable this component.
                                if (TypeOfEnemy == TypesOfEnemies.Monitor)
                                {
                                    StopAllCoroutines();
                                    GetComponent<Collider>().enabled = false;
                                    gameObject.tag = "Untagged";
                                    GetComponent<DeadEnemyScript>().Defeated = true;
                                    GetComponent<DeadEnemyScript>().Remains = true;
                                    GetComponent<DeadEnemyScript>().SpecialAnim = true;

                                    Trackington.Testtem(GetComponent<AudioSource>(), ChaseSound);
                                    this.enabled = false;
                                }
                                else
                                {
                                    if (TypeOfEnemy == TypesOfEnemies.PolaDroid)
                                    {
                                        StopAllCoroutines();
                                        GetComponent<Collider>().enabled = false;
                                        gameObject.tag = "Untagged";
                                        GetComponent<DeadEnemyScript>().Defeated = true;
                                        GetComponent<DeadEnemyScript>().Remains = true;
                                        GetComponent<DeadEnemyScript>().SpecialAnim = true;
                                        
                                        Trackington.Testtem(GetComponent<AudioSource>(), ChaseSound);
                                        this.enabled = false;
                                    }
                                    else
                                    {
                                        // For ElDuro, the body is stopped, with velocity, movement
                                        // and rotation zeroed, and every position and rotation
                                        // axis is frozen before DeadEnemyScript takes over.
                                        if (TypeOfEnemy == TypesOfEnemies.ElDuro)
                                        {
                                            StopAllCoroutines();
                                            GetComponent<Collider>().enabled = false;
                                            transform.rotation = Quaternion.Euler(Vector3.zero);
                                            MovementVector = Vector3.zero;
                                            GetComponent<Rigidbody>().velocity = Vector3.zero;
                                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ |
                                                RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
                                            gameObject.layer = (int)GetComponent<DeadEnemyScript>().Layers;
                                            gameObject.tag = "Untagged";
                                            GetComponent<DeadEnemyScript>().Defeated = true;
                                            GetComponent<DeadEnemyScript>().enabled = true;
                                            MovementVector = Vector3.zero;
                                            this.enabled = false;
                                        }
                                    }
                                   
                                }
                            }
                        }
                    }
                    
                }

            }
            
        }
    }
    #region Volch

    /// <summary>
    /// Plays the hurt animation and then applies the shared recovery in HurtingRecoveryM.
    /// </summary>
    private void VolcHurtingM()
    {
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
        HurtingRecoveryM();
    }
    /// <summary>
    /// Arms a completion callback, so the flip animation ends in MakeCombatVolcanoidPrepM(true).
    /// </summary>
    private void VolcFlipBtoA()
    {
        EnemyAnimator.AnimationCompleted = VolcFlipBtoADelgator;
    }
    private void VolcFlipBtoADelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeCombatVolcanoidPrepM(true);
    }
    private void VolcLandingM()
    {
        // Fades the volume from Values[18] down to 0 across the clip. For example, on frame 5 of
        // an 11-frame clip, InverseLerp(0, 10, 5) gives 0.5, so the volume is half of Values[18].
        GetComponent<AudioSource>().volume = Mathf.Lerp(Values[18].ParamValue, 0f, Mathf.InverseLerp(0f, EnemyAnimator.CurrentClip.frames.Length - 1, EnemyAnimator.CurrentFrame));
        EnemyAnimator.AnimationCompleted = VolcLandingDelgator;
    }
    private void VolcLandingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Trackington.AuSourceStopper(GetComponent<AudioSource>());
        // AttackLimiter is set to 1 before the next prep.
        AttackLimiter = 1;
        MakeVolcanoidCombatPrepM2(true);
    }
    /// <summary>
    /// Uses Time.time directly. It fires lava waves each time the clock passes Values[1],
    /// rescheduling the next wave a random gap from Values[6] to Values[7] later. Once the deadline
    /// in Values[0] passes, it plays Anims[10] and moves to MovingIn.
    /// </summary>
    private void VolcTopAttackingM() 
    {
        float CurrTime = Time.time;
        if (CurrTime > Values[0].ParamValue)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
            CurrCombatState = CombatStates.MovingIn;
        }
        else {
            if (CurrTime > Values[1].ParamValue) 
            {
                LavaWavingM();
                Values[1].ParamValue = CurrTime + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
            }
        }
    }
    /// <summary>
    /// Spawns the lava wave at an offset of Values[12] and Values[13] from this enemy, nudged 0.001
    /// along transform.forward. It also sets the current clip to end in Anims[11].
    /// </summary>
    private void LavaWavingM() 
    {
        Vector3 MyPos = transform.position;
        MyPos +=new Vector3(Values[12].ParamValue, Values[13].ParamValue,0f);
        MyPos += transform.forward*0.001f;
        Trackington.PlayOneShotOnSecondary(Sounds[3].Clip);
        ObjectPool.Spawn(SecondaryProjectileFab, MyPos, Quaternion.Euler(Vector3.zero));
        EnemyAnimator.AnimationCompleted = VolcLavaHurtDelgator;
    }
    private void VolcLavaHurtDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
    }
    private void VolcTakeOffM() {
        // Mirror of the landing fade: the volume rises from 0 to Values[18] as the take-off clip
        // advances frame by frame.
        GetComponent<AudioSource>().volume = Mathf.Lerp(0f, Values[18].ParamValue, Mathf.InverseLerp(0f, EnemyAnimator.CurrentClip.frames.Length - 1, EnemyAnimator.CurrentFrame));
        EnemyAnimator.AnimationCompleted = VolcTakingOffDelgator;
    }
    private void VolcTakingOffDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
        // Sets the attack deadline that VolcTopAttackingM reads from Values[0], a random span of
        // Values[4] to Values[5] from now.
        Values[0].ParamValue = Time.time + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        CurrCombatState = CombatStates.OtherAttacking;
    }
    #endregion
}
