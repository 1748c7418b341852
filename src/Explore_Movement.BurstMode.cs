/*
 * Runs the player's burst mode in combat. It covers a coyote-time jump, the rules for whether the
 * burst button shows and can be used against the touched enemy or boss, success or failure of a
 * burst press, the per-frame burst loop, the burst sword slashes and leaving burst. A successful
 * press sets PreppingSword and Bursting. BurstingOverCombatM then hooks the end of the start
 * animation so BurstStartingDelgator can switch to Selecting. From Selecting, the sword button
 * moves to Attacking, where BurstMainFightCommandMethod lands one hit once the animation reaches a
 * set frame. The methods share TouchedEnemy, CurrBattleState, Fight_States, CurrStamina,
 * CurrBurstEnergy and the ThrewSlingStone once-per-hit flag, and use several Values slots as
 * timers and a penalty accumulator. NonBurstOverCombatM dispatches the ordinary, non-burst combat
 * states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Lets a jump register while Time.time is at or before the deadline in Values[94], which is
    /// set elsewhere. Either of the two press checks on the same button (modes 1 and 3) can trigger
    /// it, but only when CheckCompareForBelowY returns false.
    /// </summary>
    void CoyoteJumpingM()
    {
        if (Time.time <= Values[94].ParamValue)
        {
            // The water and ground branches do the same reset and differ only in which jump method
            // they call at the end.
            if (InWater == true)
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                {
                    if (CheckCompareForBelowY() == false)
                    {
                        Jumped = false;
                        CurAir = transform.position.y;
                        // CurAir is left 0.005 above PreAir, so the two air samples start out
                        // differing with the current one higher.
                        PreAir = transform.position.y - 0.005f;
                        Falling = false;
                        ChuteRelease = false;
                        // Moves the deadline behind the current time so the window closes after
                        // one jump. Example: at Time.time 10.0 with Values[95] 0.2 the deadline
                        // becomes 9.8, and the next frame's check (10.016 <= 9.8) fails, provided
                        // Values[95] is not negative.
                        Values[94].ParamValue = Time.time - Values[95].ParamValue;
                        WaterJumpingPressMethod();
                    }
                }
            }
            else
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 1) || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 3))
                {
                    if (CheckCompareForBelowY() == false)
                    {
                        Jumped = false;
                        CurAir = transform.position.y;
                        PreAir = transform.position.y - 0.005f;
                        Falling = false;
                        ChuteRelease = false;
                        Values[94].ParamValue = Time.time - Values[95].ParamValue;
                        GroundJumpingPressMethod();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes upward motion only. A positive y in MovementVector and in the rigidbody velocity is
    /// set to zero, while x, z and any negative y are kept, so falling goes on.
    /// </summary>
    void FacePlanterNoUppingM()
    {
        if (MovementVector.y > 0)
        {
            MovementVector.y = 0;
        }

        if (GetComponent<Rigidbody>().velocity.y > 0)
        {
            // Velocity is a Vector3 struct, so the whole vector is rebuilt with the old x and z
            // and a zero y.
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
        }
    }

    /// <summary>
    /// Works out CanStunner from the touched enemy, then shows or hides the burst button and sets
    /// whether it is usable. The button is usable only when energy and stamina are both at or above
    /// their maximums and CanStunner is true.
    /// </summary>
    void BurstInputObjectAblerM()
    {
        // With no touched enemy, CanStunner is not touched here and keeps whatever value it had
        // before.
        if (TouchedEnemy != null)
        {
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
            {
                // For regular enemies, the enemy's own CanDoBurstM decides.
                CanStunner = TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanDoBurstM();
            }

            // The boss check is not an else branch, so an object with both components has its
            // result decided by the boss rules, which run second.
            if (TouchedEnemy.GetComponent<BossHealthPointsScript>() != null)
            {
                BossHealthPointsScript AwithSmallName = TouchedEnemy.GetComponent<BossHealthPointsScript>();
                switch (AwithSmallName.Boss)
                {
                    case BossHealthPointsScript.TypesOfBosses.MothQueen:
                        CanStunner = true;
                        break;
                    case BossHealthPointsScript.TypesOfBosses.GrayKid:
                        // GrayKid can only be burst when it is not attacking. Several other boss
                        // cases set CanStunner only to true, so a value left from an earlier frame
                        // can carry over.
                        if (AwithSmallName.gameObject.GetComponent<GrayKidFightScript>().CurrCombatState != GrayKidFightScript.InCombatStates.Attacking)
                        {
                            CanStunner = true;
                        }
                        else
                        {
                            CanStunner = false;
                        }
                        break;
                    case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                        if (AwithSmallName.Defending == false)
                        {
                            CanStunner = true;
                        }
                        else
                        {
                            CanStunner = false;
                        }
                        break;
                    case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                        if (AwithSmallName.Defending == false)
                        {
                            CanStunner = true;
                        }
                        else
                        {
                            CanStunner = false;
                        }
                        break;
                    case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                        // Uses Unity's implicit bool conversion of components: true if any of the
                        // four part components is on the object. Without one, CanStunner stays as
                        // it was.
                        if (AwithSmallName.gameObject.GetComponent<GranGregArm>() || AwithSmallName.gameObject.GetComponent<GranGregLeg>() || AwithSmallName.gameObject.GetComponent<GranGregTorso>() || AwithSmallName.gameObject.GetComponent<GranGregLance>())
                        {
                            CanStunner = true;
                        }
                        break;
                    case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                        // This boss can never be burst.
                        CanStunner = false;
                        break;
                    case BossHealthPointsScript.TypesOfBosses.TheBoss:
                        // In the first phase a burst is allowed while the boss is Attacking or in
                        // CombatIdle. In the third phase it is allowed only at low HP. Other
                        // phases and states leave CanStunner as it was.
                        if (AwithSmallName.gameObject.GetComponent<MrStitchesSackFigthScr>() != null)
                        {
                            MrStitchesSackFigthScr BosGameObj = AwithSmallName.gameObject.GetComponent<MrStitchesSackFigthScr>();
                            switch (BosGameObj.Phase)
                            {
                                case MrStitchesSackFigthScr.Phases.FirstPhase:
                                    switch (BosGameObj.CurrState)
                                    {
                                        case MrStitchesSackFigthScr.Staters.Attacking:
                                            CanStunner = true;
                                            break;
                                        case MrStitchesSackFigthScr.Staters.CombatIdle:
                                            CanStunner = true;
                                            break;
                                    }
                                    break;
                                case MrStitchesSackFigthScr.Phases.ThirdPhase:
                                    // Example: at 321 HP nothing is set, and at 320 HP the burst
                                    // becomes allowed.
                                    if (BosGameObj.GetComponent<BossHealthPointsScript>().CurrentHp <= 320)
                                    {
                                        CanStunner = true;
                                    }
                                    break;
                            }
                        }
                        break;
                    case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                        CanStunner = true;
                        break;
                }
            }
        }

        // CanBurstUse acts as a master switch. When it is false the button is hidden whatever the
        // energy.
        if (CanBurstUse == true)
        {
            // Full energy alone makes the button visible, but full stamina is also needed before
            // CanStunner is passed on as usable.
            if (CurrBurstEnergy >= MaxBurstEnergy)
            {
                if (BurstInputObjt.activeInHierarchy == false)
                {
                    BurstInputObjt.SetActive(true);
                }

                if (CurrStamina >= MaxStamina)
                {
                    BurstInputObjt.GetComponent<BurstInputOppacityScr>().CanUse = CanStunner;
                }
                else
                {
                    BurstInputObjt.GetComponent<BurstInputOppacityScr>().CanUse = false;
                }
            }
            else
            {
                // While bursting, or held in manual control (as a tutorial shows the burst), the
                // button stays visible even though energy is not full.
                if (CurrBattleState != PlayerBattleStates.Bursting && CurrBattleState != PlayerBattleStates.ManualControl)
                {
                    if (BurstInputObjt.activeInHierarchy == true)
                    {
                        BurstInputObjt.SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (BurstInputObjt.activeInHierarchy == true)
            {
                BurstInputObjt.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called every frame while in PreppingSword. Plain assignment replaces any earlier completion
    /// handler, so only BurstStartingDelgator runs when the current clip ends.
    /// </summary>
    void BurstStartingM()
    {
        Animatrix.AnimationCompleted = BurstStartingDelgator;
    }

    /// <summary>
    /// Runs when the burst start clip finishes. It spawns particles, plays the facing burst clip
    /// and enters Bursting/Selecting, which BurstingOverCombatM handles. If both facing flags are
    /// true, the right-facing clip wins because it is played last.
    /// </summary>
    void BurstStartingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        ObjectPool.Spawn(BurstParticlesFab, transform.position);
        if (EnemyLeft == true)
        {
            Animatrix.Play(Anims[84].Text);
        }
        if (EnemyRight == true)
        {
            Animatrix.Play(Anims[85].Text);
        }

        CurrBattleState = PlayerBattleStates.Bursting;
        Fight_States = Fighting_States.Selecting;
    }

    /// <summary>
    /// Per-frame burst loop. It first ends burst once stamina is zero or below. Then it keeps the
    /// target stunned and runs the step for the current fight state.
    /// </summary>
    void BurstingOverCombatM()
    {
        if (CurrStamina <= 0)
        {
            EndBurstModeM();
            return;
        }

        if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null && TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
        {
            EnemyHealthPointsScript SmallA = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            // Itzy spiders are handled as a group. Every Enemy-tagged object that is an ItzySpider
            // and in combat is kept stunned, not only the touched one.
            if (SmallA.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
            {
                // This scans the scene for tagged objects on every call, which here means every
                // burst frame.
                GameObject[] Itzies = GameObject.FindGameObjectsWithTag("Enemy");
                List<GameObject> ItzyGroup = new List<GameObject>();
                EnemyHealthPointsScript SmallB = SmallA;
                for (int i = 0; i < Itzies.Length; i++)
                {
                    if (Itzies[i].GetComponent<EnemyHealthPointsScript>() != null)
                    {
                        SmallB = Itzies[i].GetComponent<EnemyHealthPointsScript>();
                        if (SmallB.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider && SmallB.InCombat == true)
                        {
                            ItzyGroup.Add(Itzies[i]);
                        }
                    }
                }

                for (int i = 0; i < ItzyGroup.Count; i++)
                {
                    SmallB = ItzyGroup[i].GetComponent<EnemyHealthPointsScript>();
                    SmallB.KeepStunnedM();
                }
            }
            else
            {
                SmallA.KeepStunnedM();
            }
        }

        if (TouchedEnemy.GetComponent<BossHealthPointsScript>() != null)
        {
            TouchedEnemy.GetComponent<BossHealthPointsScript>().KeepStunnedM();
        }

        // Selecting drains stamina, makes energy follow stamina and reads input. Attacking runs
        // the slash and also drains stamina. PreppingSword keeps the start-animation handler
        // hooked.
        switch (Fight_States)
        {
            case Fighting_States.Selecting:
                // Clearing BurstReduxed lets BurstStaminaPenaltyM charge again, so the miss
                // penalty applies at most once for each return to Selecting.
                if (BurstReduxed == true)
                {
                    BurstReduxed = false;
                }

                BurstingStaminaConsumerM();
                BurstEnergyReducerM();
                BurstInputDetectM();
                break;
            case Fighting_States.Attacking:
                BurstMainFightCommandMethod();
                BurstingStaminaConsumerM();
                break;
            case Fighting_States.PreppingSword:
                BurstStartingM();
                break;
        }
    }

    /// <summary>
    /// Energy is set from the stamina ratio. Example: MaxStamina 100, CurrStamina 25 and
    /// MaxBurstEnergy 60 give InverseLerp 0.25 and energy 15. InverseLerp clamps to 0..1, so
    /// negative stamina gives 0 energy.
    /// </summary>
    void BurstEnergyReducerM()
    {
        CurrBurstEnergy = Mathf.Lerp(0, MaxBurstEnergy, Mathf.InverseLerp(0, MaxStamina, CurrStamina));
    }

    void BurstInputDetectM()
    {
        // Clears CombatAxisLimiter once the secondary stick is within 0.5 on both axes. For
        // example (0.3, -0.4) counts as centred, and (0.6, 0) does not.
        if (NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.x <= 0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y >= -0.5f && NewInputListenerTaltezoScr.Instance.SecondaryInputVector.y <= 0.5f)
        {
            if (CombatAxisLimiter == true)
            {
                CombatAxisLimiter = false;
            }
        }

        // The sword button starts a burst slash, which moves to Attacking.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2", 1))
        {
            Attack_HUD_Select = Attack_HUD_Objects.Sword;
            BurstSwordUseM();
        }

        float CurrTimeVal = 0;

        // Values[45] and Values[44] are deadlines. Each press of button 4 or button 5 sets its own
        // deadline to now plus Values[46], and burst ends while both deadlines are still ahead.
        // Example with Values[46] 0.3: button 4 at 5.0 gives 5.3, and button 5 at 5.2 gives 5.5,
        // so burst ends at 5.2. If button 5 came at 5.4, the check 5.3 > 5.4 fails. Input types
        // other than these two never reach this check.
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                CurrTimeVal = Time.time;

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1))
                {
                    Values[45].ParamValue = CurrTimeVal + Values[46].ParamValue;
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
                {
                    Values[44].ParamValue = CurrTimeVal + Values[46].ParamValue;
                }

                if (Values[44].ParamValue >= CurrTimeVal && Values[45].ParamValue > CurrTimeVal)
                {
                    EndBurstModeM();
                }
                break;
            // Same logic as the MouseAndKey branch.
            case InputType.PcController:
                CurrTimeVal = Time.time;
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1))
                {
                    Values[45].ParamValue = CurrTimeVal + Values[46].ParamValue;
                }

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
                {
                    Values[44].ParamValue = CurrTimeVal + Values[46].ParamValue;
                }

                if (Values[44].ParamValue >= CurrTimeVal && Values[45].ParamValue > CurrTimeVal)
                {
                    EndBurstModeM();
                }
                break;
        }
    }

    /// <summary>
    /// Starts a burst slash. It plays the facing slash clip and sound, spawns the rush slash
    /// objects, and clears ThrewSlingStone so BurstAttackOnFrameM lands exactly one hit. Setting
    /// Attacking hands control to BurstMainFightCommandMethod through BurstingOverCombatM.
    /// </summary>
    public void BurstSwordUseM()
    {
        Attack_HUD_Select = Attack_HUD_Objects.Sword;
        if (EnemyLeft == true)
        {
            Animatrix.Play(Anims[80].Text);
        }
        if (EnemyRight == true)
        {
            Animatrix.Play(Anims[81].Text);
        }

        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[23].Clip);
        RushSlashesCheckForItzy();
        ThrewSlingStone = false;
        CombattingPreStateMaker(PlayerBattleStates.Grounded);
        Fight_States = Fighting_States.Attacking;
    }

    /// <summary>
    /// Same as BurstSwordUseM except that ThrewSlingStone is not cleared. The next hit in
    /// BurstAttackOnFrameM therefore lands only if the flag is already false.
    /// </summary>
    void BurstSwordUse2M()
    {
        Attack_HUD_Select = Attack_HUD_Objects.Sword;
        if (EnemyLeft == true)
        {
            Animatrix.Play(Anims[80].Text);
        }
        if (EnemyRight == true)
        {
            Animatrix.Play(Anims[81].Text);
        }

        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[23].Clip);
        RushSlashesCheckForItzy();
        CombattingPreStateMaker(PlayerBattleStates.Grounded);
        Fight_States = Fighting_States.Attacking;
    }

    /// <summary>
    /// Spawns RushSlashFab for the target. For an ItzySpider it spawns one for each in-combat
    /// spider, and for a regular enemy or a boss it spawns one. Objects with neither component get
    /// none.
    /// </summary>
    void RushSlashesCheckForItzy()
    {
        if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
        {
            EnemyHealthPointsScript SmallA = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            if (SmallA.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
            {
                GameObject[] Itzies = GameObject.FindGameObjectsWithTag("Enemy");
                List<GameObject> ItzyGroup = new List<GameObject>();
                EnemyHealthPointsScript SmallB = SmallA;
                for (int i = 0; i < Itzies.Length; i++)
                {
                    if (Itzies[i].GetComponent<EnemyHealthPointsScript>() != null)
                    {
                        SmallB = Itzies[i].GetComponent<EnemyHealthPointsScript>();
                        if (SmallB.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider && SmallB.InCombat == true)
                        {
                            ItzyGroup.Add(Itzies[i]);
                        }
                    }
                }

                for (int i = 0; i < ItzyGroup.Count; i++)
                {
                    // TouchedEnemy is pointed at each spider before its spawn, and after the loop
                    // it is left pointing at the last spider in the group.
                    TouchedEnemy = ItzyGroup[i];
                    ObjectPool.Spawn(RushSlashFab);
                }
            }
            else
            {
                ObjectPool.Spawn(RushSlashFab);
            }
        }
        else if (TouchedEnemy.GetComponent<BossHealthPointsScript>() != null)
        {
            ObjectPool.Spawn(RushSlashFab);
        }
    }

    /// <summary>
    /// Sorts TouchedEnemy into Enemy, Boss or None, with the enemy component checked first and a
    /// null target giving None. The initial Enemy value is always overwritten. ThrewSlingStone is
    /// cleared so the post-process step applies its hit at once.
    /// </summary>
    public void BurstDamageProcessMethod()
    {
        CombatRayFoundType TheType = CombatRayFoundType.Enemy;

        if (TouchedEnemy != null)
        {

            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
            {
                TheType = CombatRayFoundType.Enemy;
            }
            else if (TouchedEnemy.GetComponent<BossHealthPointsScript>() != null)
            {
                TheType = CombatRayFoundType.Boss;
            }
            else
            {
                TheType = CombatRayFoundType.None;
            }
        }
        else
        {
            TheType = CombatRayFoundType.None;
        }

        AudioClip RayEnemySound = null;
        AudioClip RayShieldSound = null;

        ThrewSlingStone = false;
        BurstDamagePostProcessMethod(TheType, RayEnemySound, RayShieldSound);
    }

    /// <summary>
    /// Applies a burst hit with no animation-frame check. Enemy, Boss and Shield targets are read
    /// from hit.collider, not from TouchedEnemy. BurstDamageProcessMethod never passes Shield or
    /// NonCombatant. A None result ends burst mode.
    /// </summary>
    void BurstDamagePostProcessMethod(CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
    {
        if (ThrewSlingStone == false)
        {

            int AppliedPower = 0;
            AppliedPower = PlayerPower;

            switch (FoundType)
            {
                case CombatRayFoundType.Enemy:
                    BurstEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[5].Clip, AppliedPower);
                    break;
                case CombatRayFoundType.Boss:

                    BurstBossHittingMethod(hit.collider.gameObject.GetComponent<BossHealthPointsScript>(), CharacterSounds[5].Clip);

                    break;
                case CombatRayFoundType.Shield:
                    ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[6].Clip, AppliedPower);
                    break;
                case CombatRayFoundType.NonCombatant:
                    CheckEnemyStateForMissFought();
                    EndBurstModeM();
                    break;
                case CombatRayFoundType.None:
                    CheckEnemyStateForMissFought();
                    EndBurstModeM();
                    break;

            }

            // Once set, further calls do nothing until another method clears the flag.
            ThrewSlingStone = true;
        }
    }

    /// <summary>
    /// Sets up a slash like BurstSwordUseM but plays no animation or sound.
    /// </summary>
    public void SpawnBurstSlashFabM()
    {
        RushSlashesCheckForItzy();
        ThrewSlingStone = false;
        CombattingPreStateMaker(Explore_Movement.PlayerBattleStates.Grounded);
        Fight_States = Explore_Movement.Fighting_States.Attacking;
    }

    /// <summary>
    /// Leaves burst and returns to Grounded/Selecting. During the third phase of TheBoss the call
    /// is ignored while stamina is above zero, so there burst ends only once stamina runs out.
    /// </summary>
    public void EndBurstModeM()
    {
        bool CanAbleLastBoss = true;
        if (TouchedEnemy != null)
        {
            if (TouchedEnemy.GetComponent<BossHealthPointsScript>() != null)
            {
                if (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.TheBoss)
                {
                    // This reads the fight script's phase only for TheBoss, and only once the boss
                    // component has been found.
                    if (TouchedEnemy.GetComponent<MrStitchesSackFigthScr>().Phase == MrStitchesSackFigthScr.Phases.ThirdPhase)
                    {
                        if (CurrStamina > 0)
                        {
                            CanAbleLastBoss = false;
                        }
                    }
                }
            }
        }

        if (CanAbleLastBoss == true)
        {
            if (CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
            {
                // Energy is zeroed only when leaving Bursting, so calling this from another state
                // keeps the energy.
                CurrBurstEnergy = 0;
            }
            Fight_States = Explore_Movement.Fighting_States.Selecting;
            CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
        }
    }

    /// <summary>
    /// Takes a fixed amount per call, with no deltaTime scaling. The last step can overshoot:
    /// stamina 3 with speed 5 gives -2, which the next call clamps to 0. BurstingOverCombatM ends
    /// burst on the following frame when stamina is at or below 0.
    /// </summary>
    void BurstingStaminaConsumerM()
    {
        if (CurrStamina > 0)
        {
            CurrStamina -= BurstStaminaConsumeSpeed;
        }
        else
        {
            CurrStamina = 0;
        }
    }

    /// <summary>
    /// Routes a burst press by the CanStunner value worked out in BurstInputObjectAblerM.
    /// </summary>
    void BurstModePressM()
    {
        if (CanStunner == true)
        {
            SuccesfulBurstPressM();
        }
        else
        {
            FailBurstPressM();
        }
    }

    /// <summary>
    /// Shows the miss and moves both exit deadlines a second into the past, so earlier presses of
    /// the exit buttons no longer count.
    /// </summary>
    void FailBurstPressM()
    {
        MissShowingM();
        Values[45].ParamValue = Time.time - 1;
        Values[44].ParamValue = Time.time - 1;

    }

    /// <summary>
    /// Starts a burst. It resets the miss penalty total, spawns the start effect, sets
    /// PreppingSword so the start-animation handler gets hooked, plays the facing wind-up clip
    /// without restarting one already playing, and stuns the target or the whole spider group.
    /// Unlike BurstStartingDelgator, left facing wins here because of the else-if.
    /// </summary>
    void SuccesfulBurstPressM()
    {
        Values[77].ParamValue = 0;
        ObjectPool.Spawn(BurstStartFab, transform.position);
        Fight_States = Fighting_States.PreppingSword;
        if (EnemyLeft == true)
        {
            if (Animatrix.IsPlaying(Anims[82].Text) == false)
            {
                Animatrix.Play(Anims[82].Text);
            }
        }
        else if (EnemyRight == true)
        {
            if (Animatrix.IsPlaying(Anims[83].Text) == false)
            {
                Animatrix.Play(Anims[83].Text);
            }
        }

        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[22].Clip);

        // Zero deadlines lie in the past once Time.time is above zero, so no exit combination is
        // pending at the start.
        Values[45].ParamValue = 0;
        Values[44].ParamValue = 0;

        if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
        {
            EnemyHealthPointsScript SmallA = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            if (SmallA.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
            {
                GameObject[] Itzies = GameObject.FindGameObjectsWithTag("Enemy");
                List<GameObject> ItzyGroup = new List<GameObject>();
                EnemyHealthPointsScript SmallB = SmallA;
                for (int i = 0; i < Itzies.Length; i++)
                {
                    if (Itzies[i].GetComponent<EnemyHealthPointsScript>() != null)
                    {
                        SmallB = Itzies[i].GetComponent<EnemyHealthPointsScript>();
                        if (SmallB.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider && SmallB.InCombat == true)
                        {
                            ItzyGroup.Add(Itzies[i]);
                        }
                    }
                }

                for (int i = 0; i < ItzyGroup.Count; i++)
                {
                    SmallB = ItzyGroup[i].GetComponent<EnemyHealthPointsScript>();
                    SmallB.StunTheEnemyM();
                }
            }
            else
            {
                SmallA.StunTheEnemyM();
            }
        }

        // Bursting is set here, so BurstingOverCombatM takes over from this point.
        CurrBattleState = PlayerBattleStates.Bursting;
        Trackingtong.ResyncMetronomeM();
    }

    /// <summary>
    /// Only spawns the start and particle effects at the player's position. No state changes.
    /// </summary>
    public void BurstFabSpawningM()
    {
        ObjectPool.Spawn(BurstStartFab, transform.position);
        ObjectPool.Spawn(BurstParticlesFab, transform.position);
    }

    /// <summary>
    /// Runs every frame while a burst slash is Attacking. It sorts the target the same way as
    /// BurstDamageProcessMethod, tries the frame-timed hit, and replaces the completion handler
    /// with AttackCompleteDelgate.
    /// </summary>
    public void BurstMainFightCommandMethod()
    {
        CombatRayFoundType TheType = CombatRayFoundType.Enemy;

        if (TouchedEnemy != null)
        {

            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
            {
                TheType = CombatRayFoundType.Enemy;
            }
            else if (TouchedEnemy.GetComponent<BossHealthPointsScript>() != null)
            {
                TheType = CombatRayFoundType.Boss;
            }
            else
            {
                TheType = CombatRayFoundType.None;
            }
        }
        else
        {
            TheType = CombatRayFoundType.None;
        }

        AudioClip RayEnemySound = null;
        AudioClip RayShieldSound = null;
        BurstAttackOnFrameM(TheType, RayEnemySound, RayShieldSound);
        Animatrix.AnimationCompleted = AttackCompleteDelgate;
    }

    /// <summary>
    /// The hit lands once the clip's current frame reaches Values[47] rounded, and ThrewSlingStone
    /// limits it to once per slash. Example: Values[47] 2.6 rounds to 3, so frames 0 to 2 do
    /// nothing, frame 3 hits, and later frames are blocked by the flag.
    /// </summary>
    void BurstAttackOnFrameM(CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
    {
        bool IsOnFirstFrameAttack = false;

        if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[47].ParamValue))
        {
            IsOnFirstFrameAttack = true;
        }

        if (IsOnFirstFrameAttack == true)
        {
            if (ThrewSlingStone == false)
            {

                int AppliedPower = 0;
                AppliedPower = PlayerPower;

                switch (FoundType)
                {
                    case CombatRayFoundType.Enemy:
                        if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
                        {
                            EnemyHealthPointsScript SmallA = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
                            if (SmallA.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                            {
                                GameObject[] Itzies = GameObject.FindGameObjectsWithTag("Enemy");
                                List<GameObject> ItzyGroup = new List<GameObject>();
                                EnemyHealthPointsScript SmallB = SmallA;
                                for (int i = 0; i < Itzies.Length; i++)
                                {
                                    if (Itzies[i].GetComponent<EnemyHealthPointsScript>() != null)
                                    {
                                        SmallB = Itzies[i].GetComponent<EnemyHealthPointsScript>();
                                        if (SmallB.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider && SmallB.InCombat == true)
                                        {
                                            ItzyGroup.Add(Itzies[i]);
                                        }
                                    }
                                }

                                // NotesCounter and BeatMult are saved and restored before each
                                // spider's hit, so each call starts from the values present when
                                // the slash landed, whatever an earlier call in the loop left in
                                // them.
                                int SmallNotes = NotesCounter;
                                float SmallBeat = BeatMult;

                                for (int i = 0; i < ItzyGroup.Count; i++)
                                {
                                    NotesCounter = SmallNotes;
                                    BeatMult = SmallBeat;

                                    TouchedEnemy = ItzyGroup[i];
                                    SmallB = ItzyGroup[i].GetComponent<EnemyHealthPointsScript>();
                                    // Only the last spider's call gets the hit clip, and the
                                    // others are passed null.
                                    if (i == ItzyGroup.Count - 1)
                                    {
                                        BurstEnemyHittingMethod(SmallB, CharacterSounds[5].Clip, AppliedPower);
                                    }
                                    else
                                    {
                                        BurstEnemyHittingMethod(SmallB, null, AppliedPower);
                                    }
                                }
                            }
                            else
                            {
                                BurstEnemyHittingMethod(SmallA, CharacterSounds[5].Clip, AppliedPower);
                            }
                        }
                        break;
                    case CombatRayFoundType.Boss:

                        BurstBossHittingMethod(TouchedEnemy.GetComponent<BossHealthPointsScript>(), CharacterSounds[5].Clip);

                        break;
                    case CombatRayFoundType.Shield:
                        // Shield and miss results first apply the stamina penalty.
                        BurstStaminaPenaltyM();
                        ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[6].Clip, AppliedPower);
                        break;
                    case CombatRayFoundType.NonCombatant:
                        BurstStaminaPenaltyM();
                        CheckEnemyStateForMissFought();

                        // A miss ends burst only when the target is not a boss. Against a boss it
                        // costs stamina, but the burst goes on.
                        if (TouchedEnemy != null)
                        {
                            if(TouchedEnemy.GetComponent<BossHealthPointsScript>() == null)
                            {
                                EndBurstModeM();
                            }
                        }
                        else
                        {
                            EndBurstModeM();
                        }
                        break;
                    case CombatRayFoundType.None:
                        BurstStaminaPenaltyM();
                        CheckEnemyStateForMissFought();
                        if (TouchedEnemy != null)
                        {
                            if (TouchedEnemy.GetComponent<BossHealthPointsScript>() == null)
                            {
                                EndBurstModeM();
                            }
                        }
                        else
                        {
                            EndBurstModeM();
                        }
                        break;

                }

                ThrewSlingStone = true;
            }

        }
    }

    /// <summary>
    /// Applies a growing penalty at most once until Selecting clears BurstReduxed. Values[77]
    /// builds up with each miss and the whole total is subtracted each time. Example with
    /// Values[78] at 5: the first miss costs 5, the second 10 and the third 15.
    /// SuccesfulBurstPressM and BurstPenaltyResetM set the total back to zero.
    /// </summary>
    void BurstStaminaPenaltyM()
    {
        if (BurstReduxed == false)
        {
            if (TouchedEnemy != null)
            {

                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
                {
                    Values[77].ParamValue += Values[78].ParamValue;
                }
                else if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() != null)
                {
                    Values[77].ParamValue += Values[79].ParamValue;
                }
                else
                {
                    Values[77].ParamValue += Values[78].ParamValue;
                }
            }

            // With a null target the total does not grow, but the current total is still
            // subtracted. Stamina may go negative, which BurstingOverCombatM treats as the end of
            // burst.
            CurrStamina -= Values[77].ParamValue;

            BurstReduxed = true;
        }
    }

    void BurstPenaltyResetM()
    {
        Values[77].ParamValue = 0;
    }

    /// <summary>
    /// Dispatches the ordinary combat states. NewCombatAttackDetectM runs after the switch on every
    /// call, whatever the state.
    /// </summary>
    void NonBurstOverCombatM()
    {

        switch (Fight_States)
        {

            case Fighting_States.Starting:
                FightStartingM();
                break;
            // In Selecting, the state setter, pause check, input detection, shield and
            // counter/defence steps run in this fixed order within one frame.
            case Fighting_States.Selecting:
                PlayerBattleStatesSetter();
                PauseMenuOn();
                CombatInputDetectM();
                OverShieldFightingM();
                CounterAndDefenseM();
                break;
            case Fighting_States.Healing:
                CombatHealingM();
                break;
            case Fighting_States.Attacking:
                NewMainFightCommandMethod();
                break;
            case Fighting_States.Hurting:
                FightStaterHurtingM();
                break;
            case Fighting_States.PreppingSling:
                SlingPreppingM();
                break;
            case Fighting_States.HoldingSling:
                SlingHoldingM();
                break;
            case Fighting_States.PreppingSword:
                SwordPreppingM();
                break;
            case Fighting_States.HoldingSword:
                SwordHoldingM();
                break;
            case Fighting_States.PreppingHammer:
                HammerPreppingM();
                break;
            case Fighting_States.HoldingHammer:
                HammerHoldingM();
                break;
            case Fighting_States.Bribing:
                BribingM();
                break;
            case Fighting_States.OtherFigthing:
                OtherFightingManagerM();
                break;
        }

        NewCombatAttackDetectM();
    }

    /// <summary>
    /// Handles the bribe input. Keyboard Escape or button 6 work for mouse and keyboard, and only
    /// button 6 for a controller. A bribe also needs the shield inactive and both CanBribeUse and
    /// CanBribe to be true.
    /// </summary>
    void BribingM()
    {
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if (Keyboard.current.escapeKey.wasPressedThisFrame || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6"))
                {
                    if (PlayerShield.activeInHierarchy == false && CanBribeUse == true)
                    {
                        if (CanBribe == true)
                        {
                            CombatBribeInputPressM();
                        }
                    }
                }
                break;
            case InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 6"))
                {
                    if (PlayerShield.activeInHierarchy == false && CanBribeUse == true)
                    {
                        if (CanBribe == true)
                        {
                            CombatBribeInputPressM();
                        }
                    }
                }
                break;
        }

        // The completion handler is reassigned on every call, replacing any handler set earlier.
        Animatrix.AnimationCompleted = AttackCompleteDelgate;
    }
}
