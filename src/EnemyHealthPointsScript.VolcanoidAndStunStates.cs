/*
 * Runs the per-state steps for several enemy types that share this component: the Volcanoid's
 * ground-shooting and flipping cycle, the stunned and tired states, and the Blowie states. Each
 * handler either polls a deadline in Values[0] against Time.time, with Values[1] usually holding
 * the start time, or registers a tk2d AnimationCompleted callback that takes the next step when
 * the current clip ends. Progress is recorded by writing CurrCombatState, so the next handler
 * picks up from the new state. Attack volleys share AttacksArray, with AttackNumber as the cursor
 * and AttackLimiter as a once-per-step latch. StunTheEnemyM opens a stun window, and the per-type
 * stunned handlers wait it out before choosing a way back.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    //Volcanoid
    private void VolcFlippedIdleM()
    {
        // Values[0] holds the end of the flipped rest written by MakeVolcanoidCombatPrepM2, so
        // nothing happens until Time.time passes it.
        if (Time.time > Values[0].ParamValue)
        {
            // AttackLimiter picks the exit. A value of 0 leads to MovingOut with a looped sound,
            // and any other value leads to SecondMoveIn with a one-shot sound.
            if (AttackLimiter == 0)
            {
                // The volume on this object's AudioSource is zeroed right before the looped clip
                // is handed to it.
                GetComponent<AudioSource>().volume = 0.0f;
                Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip); Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
                CurrCombatState = CombatStates.MovingOut;
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text); Trackington.PlayOneShotOnSecondary(Sounds[5].Clip);
                CurrCombatState = CombatStates.SecondMoveIn;
            }
        }
    }
    private void VolcFlipAtoB()
    {
        // Assigning with = replaces any earlier completion callback on the animator, so only this
        // handler runs when the current clip ends.
        EnemyAnimator.AnimationCompleted = VolcFlipAtoBDelgator;
    }
    private void VolcFlipAtoBDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // AttackLimiter is cleared before the rest starts, so the later VolcFlippedIdleM check
        // takes the MovingOut branch unless the latch is set again in between.
        AttackLimiter = 0; MakeVolcanoidCombatPrepM2(true);
    }
    private void MakeVolcanoidCombatPrepM2(bool Resetter)
    {
        Trackington.PlayOneShotOnSecondary(Sounds[4].Clip); Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
        if (Resetter)
        {
            // With Resetter true the rest window restarts. The start time goes in Values[1] and
            // the end is the start plus a random span between TiredTimes[0] and TiredTimes[1]; for
            // example, a start of 10 plus a span of 2.5 gives an end of 12.5.
            Values[1].ParamValue = Time.time; Values[0].ParamValue = Values[1].ParamValue + Random.Range(TiredTimes[0], TiredTimes[1]);
        }
        CurrCombatState = CombatStates.SecondaryIdle;
    }
    private void VolcanoidTurningToCenterM()
    {
        EnemyAnimator.AnimationCompleted = MovingToCenterVolcDelgator;
    }
    private void MovingToCenterVolcDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Both counters are zeroed before MakeCombatVolcanoidPrepM restarts the attack timer, so
        // the next volley begins from a clean cursor and latch.
        AttackLimiter = 0; AttackNumber = 0; MakeCombatVolcanoidPrepM(true);
    }
    private void VolcanoidAttackingM()
    {
        // AttackLimiter latches the shot. Once the clip reaches the current entry's
        // AnimDamageFrame, one projectile spawns, and later frames of the same clip are skipped
        // until the completion handler clears the latch.
        if (EnemyAnimator.CurrentFrame >= AttacksArray[AttackNumber].AnimDamageFrame && AttackLimiter == 0)
        {
            LavaShootingM(); AttackLimiter = 1;
        }
        // The callback is registered again on every call, but because the assignment replaces
        // rather than adds, it still fires once per finished clip.
        EnemyAnimator.AnimationCompleted = VolcanoidShootingDelgator;
    }
    private void LavaShootingM()
    {
        Vector3 ProjectilePosition = transform.position;
        // Entries equal to Attacks[0] use the offset in Values[8] and Values[9], and every other
        // entry uses Values[10] and Values[11].
        if (AttacksArray[AttackNumber] == Attacks[0])
        {
            // The x offset is mirrored toward the player, while y is never mirrored. For example,
            // with Values[8] at 1.5 and PlayerLeft true, the shot spawns 1.5 units to the left of
            // this enemy.
            ProjectilePosition += new Vector3(Values[8].ParamValue * (PlayerLeft ? -1 : 1), Values[9].ParamValue, 0.0f);
        }
        else
        {
            ProjectilePosition += new Vector3(Values[10].ParamValue * (PlayerLeft ? -1 : 1), Values[11].ParamValue, 0.0f);
        }
        // On top of the offset, the spawn point is shifted by a thousandth of a unit along this
        // object's forward axis.
        ProjectilePosition += transform.forward * 0.001f;
        // Quaternion.Euler(Vector3.zero) is the identity rotation, so the projectile does not take
        // on this enemy's rotation.
        ObjectPool.Spawn(ProjectilePrefab, ProjectilePosition, Quaternion.Euler(Vector3.zero));
        Trackington.PlayOneShotOnSecondary(Sounds[3].Clip);
    }
    private void VolcanoidShootingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // When the clip that just finished belongs to the last entry, the volley ends in Tired;
        // otherwise the cursor advances. With three entries, the clips for entries 0 and 1 advance
        // and the clip for entry 2 ends the volley.
        if (AttackNumber >= AttacksArray.Count - 1)
        {
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text); }
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text); }
            CurrCombatState = CombatStates.Tired;
        }
        else
        {
            // Clearing AttackLimiter re-arms the single shot for the next entry's clip.
            AttackLimiter = 0; AttackNumber++;
            // PlayerLeft and PlayerRight are tested separately. If both are set, both calls run
            // with the right one last, and if neither is set no new clip is started.
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimLeft); }
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimRight); }
        }
    }
    private void MovingToSideVolcanoidM()
    {
        EnemyAnimator.AnimationCompleted = MovingToSideVolcDelgator;
    }
    private void MovingToSideVolcDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // The cursor restarts at zero because the hinting pass left it on the last entry, and the
        // same list is now replayed as real attacks.
        AttackLimiter = 0; AttackNumber = 0;
        if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimLeft); }
        if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].AttackAnimRight); }
        CurrCombatState = CombatStates.Attacking;
    }
    private void HintingVolcanoidM()
    {
        EnemyAnimator.AnimationCompleted = HintingVolcDelgator;
    }
    private void HintingVolcDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Hinting walks AttacksArray with the same cursor, playing each entry's pre-attack clip in
        // turn. After the last entry, clip 5 or 6 plays and the state moves to Responding.
        if (AttackNumber >= AttacksArray.Count - 1)
        {
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[5].Text); }
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text); }
            AttackLimiter = 1;
            CurrCombatState = CombatStates.Responding;
        }
        else
        {
            AttackNumber++;
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimLeft); }
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimRight); }
            AttackLimiter = 1;
        }
    }
    private void PreppingVolcanoidM()
    {
        // While DecoyExplosion is active, the attack deadline is ignored and KillItM is sent once,
        // guarded by AttackLimiter. The Values[0] deadline is checked only once that object is
        // inactive, so if the deadline has already passed, the attack starts on that same call.
        if (DecoyExplosion.activeInHierarchy)
        {
            if (AttackLimiter == 0) { DecoyExplosion.GetComponent<VolcanoidSalsaBurstManagerScr>().KillItM(); AttackLimiter = 1; }
        }
        else
        {
            if (Time.time > Values[0].ParamValue) { MakeVolcanoidAttackM(); }
        }
    }
    private void MakeVolcanoidAttackM()
    {
        // Values[20] counts ground volleys since the last flip and Values[19] is the cap. For
        // example, with a cap of 2, two volleys in a row force a flip on the next pick and reset
        // the count to 0.
        if (Values[20].ParamValue >= Values[19].ParamValue)
        {
            Values[20].ParamValue = 0; MakeVolcanoidFlipM();
        }
        else
        {
            // The result of the call picks a case: results 0 to 2 start a ground volley and add
            // one to the count, and results 3 to 5 flip and clear the count. Any other result
            // leaves the state as it was.
            int Miso = Trackington.RandomizerMethod(6, 0, 60000);
            switch (Miso)
            {
                case 0:
                    MakeVolcanoidGroundShootM(); Values[20].ParamValue += 1;
                    break;
                case 1:
                    MakeVolcanoidGroundShootM(); Values[20].ParamValue += 1;
                    break;
                case 2:
                    MakeVolcanoidGroundShootM(); Values[20].ParamValue += 1;
                    break;
                case 3:
                    MakeVolcanoidFlipM(); Values[20].ParamValue = 0;
                    break; ;
                case 4:
                    MakeVolcanoidFlipM(); Values[20].ParamValue = 0;
                    break; ;
                case 5:
                    MakeVolcanoidFlipM(); Values[20].ParamValue = 0;
                    break; ;
            }
        }
    }
    private void MakeVolcanoidFlipM()
    {
        AttackNumber = 0;
        Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text); Trackington.PlayOneShotOnSecondary(Sounds[5].Clip);
        CurrCombatState = CombatStates.SecondMoveOut;
    }
    private void MakeVolcanoidGroundShootM()
    {
        // The volley length is a random value between Values[2] and Values[3] rounded to the
        // nearest whole number, so 2.6 becomes 3. It must come out at least 1, because entry 0 is
        // read right after the loop.
        AttackNumber = Mathf.RoundToInt(Random.Range(Values[2].ParamValue, Values[3].ParamValue));
        // The list is rebuilt for each volley, so no entry from the previous volley carries over.
        AttacksArray.Clear();
        int DieRoll = 0;
        for (int b = 0; b < AttackNumber; b++)
        {
            // Even results add Attacks[0] and odd results add Attacks[1]; each of the AttackNumber
            // passes adds at most one entry.
            DieRoll = Trackington.RandomizerMethod(4, 0, 40000);
            switch (DieRoll)
            {
                case 0:
                    AttacksArray.Add(Attacks[0]); break;
                case 1:
                    AttacksArray.Add(Attacks[1]); break;
                case 2:
                    AttacksArray.Add(Attacks[0]); break;
                case 3:
                    AttacksArray.Add(Attacks[1]); break;
            }
        }
        // AttackNumber served as the count while the list was filled, and it is reset here to act
        // as the cursor for the hinting pass.
        AttackNumber = 0;
        if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimLeft); }
        if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, AttacksArray[AttackNumber].PreAttackAnimRight); }
        AttackLimiter = 0;
        CurrCombatState = CombatStates.Hinting;
    }
    private void FriendlyVolcanoidM()
    {
        AttackLimiter = 0;
        // A player attack is what pulls a friendly Volcanoid into combat. Otherwise it only
        // refreshes its idle pose toward the player.
        if (Player.GetComponent<Explore_Movement>().IsAttacking) { MakeCombatVolcanoidPrepM(true); }
        else { VolcanoidGroundAIdleAnimsM(); }
    }
    private void MakeCombatVolcanoidPrepM(bool Resetter)
    {
        // Turning isTrigger off makes the collider take part in physical collisions again for
        // combat.
        GetComponent<Collider>().isTrigger = false; VolcanoidGroundAIdleAnimsM();
        // The next attack deadline is the start time plus a random span from AttackTimes, and
        // PreppingVolcanoidM waits on it.
        if (Resetter) { Values[1].ParamValue = Time.time; Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0], AttackTimes[1]); }
        // Any rotation is reset to the identity before the enemy waits in Prepping.
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrCombatState = CombatStates.Prepping;
    }
    private void VolcanoidGroundAIdleAnimsM()
    {
        if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text); }
        if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text); }
    }
    private void LarvieStunnedM()
    {
        // Once the deadline passes, this handler sets Prepping directly without calling a prep
        // method, so no new deadline is written here.
        if (Time.time > Values[0].ParamValue)
        { CurrCombatState = CombatStates.Prepping; }
        else
        {
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text); }
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text); }
        }
    }
    private void ZompoStunnedM()
    {
        if (Time.time > Values[0].ParamValue)
        { MakeCombatZompoPrepM(true); }
        else
        { Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text); }
    }
    private void ItzyStunnedM()
    {
        // The stunned clip is played through the animator directly on every call, before the
        // deadline check.
        EnemyAnimator.Play(Anims[2].Text);
        if (Time.time > Values[0].ParamValue) { MakeCombatItzyPrepM(true); }
    }
    private void PartyGhostStunnedM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // PreCombatState, saved by StunTheEnemyM, chooses the way out. Friendly restarts prep
            // with a fresh timer, Hinting resumes at the attack position, and any other saved
            // state is restored as it was.
            if (PreCombatState == CombatStates.Friendly) { MakePartyGhostPrepM(true); }
            else if (PreCombatState == CombatStates.Hinting) { PartyGhostArrivedAtAttackPosM(); }
            else { CurrCombatState = PreCombatState; }
        }
        else
        {
            // Because of the else, the PlayerRight clip plays whenever PlayerRight is set, and the
            // other clip plays in every other case.
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text); }
            else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text); }
        }
    }
    private void BlowieStunnedM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            if (PreCombatState == CombatStates.Friendly) { MakeCombatBlowiePrepM(true); }
            else { CurrCombatState = PreCombatState; }
        }
        else
        {
            if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[20].Text); }
            else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[21].Text); }
        }
    }
    private void VolcanoidStunnedM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // The four ground states resume through MakeCombatVolcanoidPrepM with a fresh attack
            // timer, and any other saved state, SecondaryIdle included, is restored directly.
            // StunTheEnemyM does not write PreCombatState for this type, so this reads whatever
            // value it held before the stun.
            if (PreCombatState == CombatStates.Friendly || PreCombatState == CombatStates.Prepping || PreCombatState == CombatStates.Hinting || PreCombatState == CombatStates.Attacking)
            { MakeCombatVolcanoidPrepM(true); }
            else { CurrCombatState = PreCombatState; }
        }
        else
        {
            // The same grouping picks the pose: clips 17 and 16 for the ground states, and clips
            // 19 and 18 otherwise.
            if (PreCombatState == CombatStates.Friendly || PreCombatState == CombatStates.Prepping || PreCombatState == CombatStates.Hinting || PreCombatState == CombatStates.Attacking)
            {
                if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[17].Text); }
                else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[16].Text); }
            }
            else
            {
                if (PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text); }
                else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text); }
            }
        }
    }
    /// <summary>
    /// Itormon plays no stunned clip in this handler; it only waits for the deadline.
    /// </summary>
    private void ItormonStunnedM()
    {
        if (Time.time > Values[0].ParamValue) { MakeItormonCombatPrepM(); }
    }
    private void MakeElDuroTiredM()
    {
        // Stamina is refilled as the rest begins. The rest lasts a random span between
        // TiredTimes[0] and TiredTimes[1], tracked in Values[0].
        CurrStamina = MaxStamina; Values[0].ParamValue = Time.time + Random.Range(TiredTimes[0], TiredTimes[1]); CurrCombatState = CombatStates.AuxStateN1;
    }
    private void ElDuroTiredM()
    {
        if (Time.time > Values[0].ParamValue) { MakeCombatElDuroPrepM(true, true); }
        else
        {
            // PlayerLeft decides the pose: its clip plays when it is set, and the other clip plays
            // otherwise.
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[20].Text); }
            else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[21].Text); }
        }
    }
    private void ElDuroStunnedM()
    {
        if (Time.time > Values[0].ParamValue) { MakeCombatElDuroPrepM(true, true); }
        else
        {
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text); }
            else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text); }
        }
    }
    private void VolcarillaStunnedM()
    {
        // This stun never reads Time.time; it ends once Values[2] becomes greater than Values[0].
        if (Values[2].ParamValue > Values[0].ParamValue) { MakeCombatVolcarillaPrepM(true); }
        else
        {
            if (PlayerLeft) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[20].Text); }
            else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[21].Text); }
        }
    }
    /// <summary>
    /// Returns true only for the listed types whose state check passes, and any type not named in
    /// the switch gets false. Most listed types allow it in any state, while PvtSalty, Larvies,
    /// PartyGhost, Zompos, Volcanoid, ElDuro and Monitor depend on their state.
    /// </summary>
    public bool CanDoBurstM()
    {
        bool Checker = false;
        switch (TypeOfEnemy)
        {
            case TypesOfEnemies.Aminowanas:
                Checker = true;
                break;
            case TypesOfEnemies.Mothys:
                Checker = true;
                break;
            case TypesOfEnemies.AntRovers:
                Checker = true;
                break;
            case TypesOfEnemies.PvtSalty:
                if (CurrCombatState != CombatStates.MovingIn && CurrCombatState != CombatStates.MovingOut)
                { Checker = true; }
                break;
            case TypesOfEnemies.Larvies:
                if (CurrCombatState == CombatStates.Prepping)
                { Checker = true; }
                else { Checker = false; }
                break;
            case TypesOfEnemies.Battys:
                Checker = true;
                break;
            case TypesOfEnemies.ItzySpider:
                Checker = true;
                break;
            case TypesOfEnemies.PartyGhost:
                if (CurrCombatState != CombatStates.Attacking && CurrCombatState != CombatStates.OtherAttacking && CurrCombatState != CombatStates.Friendly)
                { Checker = true; }
                break;
            case TypesOfEnemies.DavidBlowie:
                Checker = true;
                break;
            case TypesOfEnemies.Zompos:
                // A Zompo in MovingOut qualifies only while CurrHideState is Outside; MovingOut
                // with any other hide state returns false.
                if (CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Hinting ||
                    (CurrCombatState == CombatStates.MovingOut && CurrHideState == HideStates.Outside) || CurrCombatState == CombatStates.Friendly)
                { Checker = true; }
                break;
            case TypesOfEnemies.Volcanoid:
                // The Volcanoid check reads PreCombatState rather than CurrCombatState, and it
                // also fails whenever DecoyExplosion is active.
                if (PreCombatState == CombatStates.SecondaryIdle || PreCombatState == CombatStates.Prepping || PreCombatState == CombatStates.Hinting || PreCombatState == CombatStates.Attacking)
                {
                    if (!DecoyExplosion.activeInHierarchy)
                    { Checker = true; }
                }
                break;
            case TypesOfEnemies.ElDuro:
                if (CurrCombatState != CombatStates.Attacking && CurrCombatState != CombatStates.MovingIn && CurrCombatState != CombatStates.MovingOut && CurrCombatState != CombatStates.OtherAttacking)
                { Checker = true; }
                break;
            case TypesOfEnemies.Monkan:
                Checker = true;
                break;
            case TypesOfEnemies.Volcarilla:
                Checker = true;
                break;
            case TypesOfEnemies.Monitor:
                if (CurrCombatState == CombatStates.Tired)
                { Checker = true; }
                break;
            case TypesOfEnemies.PolaDroid:
                Checker = true;
                break;
            case TypesOfEnemies.MaskedKid:
                Checker = true;
                break;
        }
        return Checker;
    }
    public void StunTheEnemyM()
    {
        // Every coroutine running on this MonoBehaviour is stopped before the stun state is
        // written.
        StopAllCoroutines();
        // Monkan saves its current state and copies its timer pair into Values[26] and Values[27]
        // before the pair is overwritten below. PartyGhost and DavidBlowie save only the state,
        // and all other types leave PreCombatState untouched.
        if (TypeOfEnemy == TypesOfEnemies.Monkan) { PreCombatState = CurrCombatState; Values[26].ParamValue = Values[1].ParamValue; Values[27].ParamValue = Values[0].ParamValue; }
        else if (TypeOfEnemy == TypesOfEnemies.PartyGhost || TypeOfEnemy == TypesOfEnemies.DavidBlowie) { PreCombatState = CurrCombatState; }
        // This sets the stun window: Values[1] becomes now and Values[0] becomes now plus a random
        // span from StunTimes. For example, 4 plus 1.5 gives 5.5.
        Values[1].ParamValue = Time.time; Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]);
        // PartyGhost and DavidBlowie enter SecondResponding instead of Stunned.
        if (TypeOfEnemy == TypesOfEnemies.PartyGhost || TypeOfEnemy == TypesOfEnemies.DavidBlowie) { CurrCombatState = CombatStates.SecondResponding; }
        else { CurrCombatState = CombatStates.Stunned; }
    }
    public void KeepStunnedM()
    {
        // Every listed type does the same thing: it pushes the deadline to now plus the lower
        // bound StunTimes[0], which can shorten a window first drawn from the full range.
        // Values[1] is not touched, and a type missing from the switch keeps its old deadline.
        switch (TypeOfEnemy)
        {
            case TypesOfEnemies.Aminowanas:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Mothys:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.AntRovers:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.PvtSalty:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Larvies:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Battys:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.ItzySpider:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.PartyGhost:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.DavidBlowie:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Zompos:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Volcanoid:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Monkan:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.ElDuro:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Volcarilla:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.Monitor:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.PolaDroid:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
            case TypesOfEnemies.MaskedKid:
                Values[0].ParamValue = Time.time + StunTimes[0];
                break;
        }
    }
    private void SadPartyGhostM()
    {
        if (PlayerLeft) { EnemyAnimator.Play(Anims[5].Text); }
        if (PlayerRight) { EnemyAnimator.Play(Anims[4].Text); }
    }
    private void ShockedPartyGhostM()
    {
        EnemyAnimator.AnimationCompleted = ShockedPartyGhostDelgator;
    }
    private void ShockedPartyGhostDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft) { EnemyAnimator.Play(Anims[5].Text); }
        if (PlayerRight) { EnemyAnimator.Play(Anims[4].Text); }
        // After the shocked clip ends, the sad pose is shown and the ghost moves to Tired.
        CurrCombatState = CombatStates.Tired;
    }
    public void MakePartyGhostHappyM()
    {
        MakePartyGhostPrepM(true);
    }
    public void MakePartyGhostSadM()
    {
        if (PlayerLeft) { EnemyAnimator.Play(Anims[13].Text); }
        if (PlayerRight) { EnemyAnimator.Play(Anims[12].Text); }
        Trackington.PlayOneShotOnSecondary(Sounds[0].Clip);
        // Stunned is entered here without a new Values[0] deadline being written.
        CurrCombatState = CombatStates.Stunned;
    }
    private void BlowieCombatEnderM()
    {
        // Only a ghost that is not beatable ends combat this way. The sucking helper is switched
        // off if present, the player returns to Exploring, and the enemy becomes Friendly and out
        // of combat.
        if (!BeatableGhost)
        {
            if (GetComponent<BlowieSuckingHelperScr>()) { GetComponent<BlowieSuckingHelperScr>().DeactivatorM(); }
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            CurrCombatState = CombatStates.Friendly; InCombat = false;
        }
    }
    private void BlowieBlowingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // Values[17] is cleared as the blow ends, and the enemy leaves combat as Friendly.
            Values[17].ParamValue = 0;
            CurrCombatState = CombatStates.Friendly; InCombat = false;
        }
    }
    private void BlowieSleepingM()
    {
        Explore_Movement Player_Movement = Player.GetComponent<Explore_Movement>();
        if (Player_Movement.IsAttacking)
        {
            if (Player_Movement.Fight_States == Explore_Movement.Fighting_States.Attacking)
            {
                switch ((int)Player_Movement.Attack_HUD_Select)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                }
            }
        }
    }
    private void BlowieSleepParticlesM()
    {
        // DecoyExplosion is enabled only while CurrCombatState is Stunned and is disabled in every
        // other state.
        if (CurrCombatState == CombatStates.Stunned) { Trackington.ObjectCheckEnabler(DecoyExplosion); }
        else { Trackington.ObjectCheckDisabler(DecoyExplosion); }
    }
    private void SleepPreppingBlowieM()
    {
        EnemyAnimator.AnimationCompleted = SleepPrepBlowieDelgator;
    }
    private void SleepPrepBlowieDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // The sleep length comes from Values[22] and Values[23] rather than StunTimes, but it is
        // tracked in the same Values[1] and Values[0] pair.
        Values[1].ParamValue = Time.time; Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[22].ParamValue, Values[23].ParamValue);
        // The left clip needs PlayerLeft set without PlayerRight; when both or neither are set,
        // the right-side clip plays.
        if (PlayerLeft && !PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[17].Text); }
        else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[16].Text); }
        CurrCombatState = CombatStates.Stunned;
    }
    private void MunchingBlowieM()
    {
        EnemyAnimator.AnimationCompleted = MunchingBlowieDelgator;
    }
    private void MunchingBlowieDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft && !PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text); }
        else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text); }
        Trackington.Testtem(GetComponent<AudioSource>(), Sounds[5].Clip);
        // The munch ends in Hurting once its clip completes.
        CurrCombatState = CombatStates.Hurting;
    }
    public void MakeBlowieMunchM()
    {
        // The helper is optional. When present, it is forced back to Idle and this object's
        // AudioSource is stopped before the munch clip starts.
        if (GetComponent<BlowieSuckingHelperScr>())
        {
            BlowieSuckingHelperScr SuckHelp = GetComponent<BlowieSuckingHelperScr>();
            if (SuckHelp.CurrState != BlowieSuckingHelperScr.Staters.Idle) { SuckHelp.CurrState = BlowieSuckingHelperScr.Staters.Idle; }
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
        }
        if (PlayerLeft && !PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text); }
        else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text); }
        CurrCombatState = CombatStates.Tired;
    }
    private void BlowieSuckingM()
    {
        // Once the sucking deadline passes, the helper returns to Idle, the loop stops and prep
        // restarts with a fresh timer.
        if (Time.time > Values[0].ParamValue)
        {
            if (GetComponent<BlowieSuckingHelperScr>())
            {
                BlowieSuckingHelperScr SuckHelp = GetComponent<BlowieSuckingHelperScr>();
                if (SuckHelp.CurrState != BlowieSuckingHelperScr.Staters.Idle) { SuckHelp.CurrState = BlowieSuckingHelperScr.Staters.Idle; }
            }
            Trackington.AuSourceStopper(GetComponent<AudioSource>()); MakeCombatBlowiePrepM(true);
        }
        else
        {
            if (GetComponent<BlowieSuckingHelperScr>())
            {
                BlowieSuckingHelperScr SuckHelp = GetComponent<BlowieSuckingHelperScr>();
                // A disabled helper is only enabled on this call, and starting the loop and the
                // Sucking state waits for a later call. The state check also keeps the looped
                // sound from restarting on every call.
                if (!SuckHelp.enabled) { SuckHelp.enabled = true; }
                else
                {
                    if (SuckHelp.CurrState != BlowieSuckingHelperScr.Staters.Sucking)
                    {
                        Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
                        SuckHelp.CurrState = BlowieSuckingHelperScr.Staters.Sucking;
                    }
                }
                // While the player's stamina is at or below zero, the helper is told through
                // PlayerStaminaClearedM on each call.
                if (Player.GetComponent<Explore_Movement>().CurrStamina <= 0f) { SuckHelp.PlayerStaminaClearedM(); }
            }
        }
    }
    private void BlowieHintingM()
    {
        EnemyAnimator.AnimationCompleted = BlowieHintingDelgator;
    }
    private void BlowieHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft && !PlayerRight) { Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text); }
        else { Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text); }
        // The attack window runs from now for a random span between Values[20] and Values[21].
        Values[1].ParamValue = Time.time; Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[20].ParamValue, Values[21].ParamValue);
        CurrCombatState = CombatStates.Attacking;
    }
}
