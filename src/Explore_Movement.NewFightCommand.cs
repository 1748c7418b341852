/*
 * Resolves the player's sword, hammer or slingshot attack during an attack animation, and also
 * holds item use and horizontal ground movement for the same class. NewMainFightCommandMethod
 * casts one ray, or a fan of rays for the hammer, toward the enemy's side and sorts what it finds
 * into a CombatRayFoundType. It then calls MakeAttackOnFrameM, which waits for the weapon's impact
 * frame and then damages an enemy, boss, shield or wall, or runs the miss checks. The fields hit,
 * CastedHit, FoundOther and HammerFramer carry the ray result between the two methods, so the cast
 * must come before the attack in each call. ThrewSlingStone and HammerSound are latches that keep
 * the attack and the hammer thud to one per attack, and no method shown here clears them. The
 * potion, pickup and run-away methods use up inventory items, and the four ground-movement methods
 * speed MovementVector.x up toward a capped speed.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    #region New Fighting Methods

    /// <summary>
    /// Runs once per call during an attack. It picks a direction, raycasts, stores the result in
    /// shared fields and a local CombatRayFoundType, and passes that type to MakeAttackOnFrameM,
    /// which does nothing until the weapon's impact frame is reached.
    /// </summary>
    public void NewMainFightCommandMethod()
    {
        //Ray system setup

        CombatRayFoundType Fargh = CombatRayFoundType.Enemy;
        Vector3 TargerRad = new Vector3();

        // The ray points along the object's right axis when the enemy is on the right and along
        // the negated axis otherwise. A false EnemyRight therefore always casts to the left.
        if (EnemyRight == true)
        {
            TargerRad = transform.right;
        }
        else
        {
            TargerRad = -transform.right;
        }

        // Sword and slingshot use a single horizontal ray. The hammer uses the fan of rays in the
        // else branch.
        if (Attack_HUD_Select != Attack_HUD_Objects.Hammer)
        {
        
            // Range is Values[41] and only EnemMask layers are tested. The result stays in the hit
            // field because MakeAttackOnFrameM reads hit.collider later.
            if (Physics.Raycast(transform.position, TargerRad, out hit, Values[41].ParamValue, EnemMask))
            {
                CastedHit = true;

            
                // The component checks run in sequence and later matches win. An Enemy-tagged
                // object with a DuroWallScr ends up as Other even if it also carries a health
                // script.
                if (hit.collider.tag == "Enemy")
                {
                    if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                    {
                        Fargh = CombatRayFoundType.Enemy;
                    }

                    if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                    {
                        Fargh = CombatRayFoundType.Boss;
                    }

                    if (hit.collider.gameObject.GetComponent<DuroWallScr>())
                    {
                        // FoundOther is the only place the wall object is kept. The Other case in
                        // MakeAttackOnFrameM reads it to send sparks and damage to the wall.
                        FoundOther = hit.collider.gameObject;
                        Fargh = CombatRayFoundType.Other;
                    }
                }

                if (hit.collider.tag == "Shield")
                {
                    Fargh = CombatRayFoundType.Shield;
                }

                // Any other tag counts as NonCombatant, which MakeAttackOnFrameM treats the same
                // as a miss.
                if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
                {
                    Fargh = CombatRayFoundType.NonCombatant;
                }
                
            
             
            }
            else
            {
                // The ray found nothing, so the result falls back on TouchedEnemy, the enemy the
                // player is in contact with.
                CastedHit = false;

                if (TouchedEnemy != null)
                {

                
                    if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
                    {
                        // KnightPiece and TheEndsMan still count as a Boss hit when the ray
                        // misses, so they can be damaged through TouchedEnemy. The other listed
                        // bosses count as None. An unlisted boss type reaches default and keeps
                        // the starting value.
                        switch (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
                        {


                            default:
                                break;
                            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                                Fargh = CombatRayFoundType.Boss;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                                Fargh = CombatRayFoundType.Boss;
                                break;
                        }
                    } else
                    {
                        // A touched non-boss enemy gives None, which sends the attack to
                        // CheckEnemyStateForMissFought.
                        Fargh = CombatRayFoundType.None;
                    }
                }
                else
                {
                    Fargh = CombatRayFoundType.None;
                }
                
            }

        }
        else
        {
            // HammerFramer records which ray in the fan hit. MakeAttackOnFrameM uses it to move
            // the impact frame earlier.
            HammerFramer = 0;

            //new ray shooting system for dual angles

            bool ray1hit = false;

            // The loop bound is inclusive, so HammerRays = 4 casts five rays, i = 0 to 4.
            for (int i = 0; i <= Mathf.RoundToInt(HammerRays); i++)
            {
                // Set before the cast so that, after the break, it holds the index of the ray that
                // hit.
                HammerFramer = i;

                // The ray's y part rises from 0 to 1 across the fan and z is 0. With HammerRays =
                // 4, i = 2 gives InverseLerp 0.5, and Lerp(0, 1, 0.5) = 0.5, so the direction is
                // (±1, 0.5, 0). The first ray is flat and the last points 45 degrees upward.
                Vector3 Rayroy1 = new Vector3(TargerRad.x, Mathf.Lerp(0f, 1f, Mathf.InverseLerp(0f, HammerRays, (float)i)));

                if (Physics.Raycast(transform.position, Rayroy1, out hit, Values[41].ParamValue, EnemMask))
                {
                    if (hit.collider.tag == "Enemy")
                    {
                        if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
                        {
                            Fargh = CombatRayFoundType.Enemy;
                        }

                        if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
                        {
                            Fargh = CombatRayFoundType.Boss;
                        }

                        if (hit.collider.gameObject.GetComponent<DuroWallScr>())
                        {
                            FoundOther = hit.collider.gameObject;
                            Fargh = CombatRayFoundType.Other;
                        }
                    }

                    if (hit.collider.tag == "Shield")
                    {
                        Fargh = CombatRayFoundType.Shield;
                    }

                    if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
                    {
                        Fargh = CombatRayFoundType.NonCombatant;
                    }

                    CastedHit = true;
                    ray1hit = true;

                    // The lowest ray that hits wins and the rays above it are never cast.
                    break;
                }
                

            }



       
            if (ray1hit == false)
            {
                CastedHit = false;

                // Without this reset HammerFramer would keep the last loop index, and a miss would
                // shift the impact frame earlier.
                HammerFramer = 0;
                if (TouchedEnemy != null)
                {
                    if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
                    {
                        // Same boss table as the single-ray miss branch: only KnightPiece and
                        // TheEndsMan count as Boss hits without a ray hit.
                        switch (TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
                        {
                            default:
                                break;
                            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                                Fargh = CombatRayFoundType.Boss;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                                Fargh = CombatRayFoundType.None;
                                break;
                            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                                Fargh = CombatRayFoundType.Boss;
                                break;
                        }
                    } else
                    {
                        Fargh = CombatRayFoundType.None;
                    }
                }
                else
                {
                    Fargh = CombatRayFoundType.None;
                }

               
            }

        }

        //Ray Enemy System end


        AudioClip BleepBloop = null;

        AudioClip Woopwoop = null;

        // Both clip arguments are null. MakeAttackOnFrameM takes the clips it plays from
        // CharacterSounds by index.
        MakeAttackOnFrameM(Fargh, BleepBloop, Woopwoop);

        // Assigned on every call, so when the attack animation finishes it always reports through
        // AttackCompleteDelgate.
        Animatrix.AnimationCompleted = AttackCompleteDelgate;
    }

    //Enemy Miss Detection Method

    private void CheckEnemyStateForMissFought()
    {
        // Handles attacks that hit nothing or a non-combatant. It plays the hammer thud if needed,
        // then decides from the touched enemy's state and type whether the player dodged, missed,
        // or nothing happens.
        if (TouchedEnemy != null)
        {
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
            {
                // The hammer still makes its thud and dust on a miss, but only while Fight_States
                // is Attacking.
                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer && Fight_States == Fighting_States.Attacking)
                {
                    AuSource1.PlayOneShot(CharacterSounds[39].Clip);
                    SpawnHammerDustM();
                }



                EnemyHealthPointsScript EnemBalt = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
                EnemyHealthPointsScript.EnemyStates Curphero = EnemBalt.CurrEnemyState;

                // Only the listed state and type pairs react. For example, a grounded Mothys or an
                // enemy in any other state falls through with no miss shown.
                switch (Curphero)
                {
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        switch (EnemBalt.TypeOfEnemy)
                        {
                            case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
                                MissFoughtMethod();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
                                // Ant rovers can only be missed while they are in certain combat
                                // states, checked in AntRoverDetectionM.
                                AntRoverDetectionM(EnemBalt);
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.Monkan:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.PolaDroid:
                                MothyDetectionM();
                                break;
                        }
                        break;
                    // PolaDroid appears under both Grounded and Airborne, so it shows a miss in
                    // either state.
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        switch (EnemBalt.TypeOfEnemy)
                        {
                            
                            case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                                MothyDetectionM();
                                break;
                            case EnemyHealthPointsScript.TypesOfEnemies.PolaDroid:
                                MothyDetectionM();
                                break;
                        }

                        break;
                    // A hiding enemy takes the MissFoughtMethod path whatever its type.
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissFoughtMethod();
                        break;
                }


            }
            // A separate if, not else, so an object with both health scripts runs both blocks and
            // can play the thud twice.
            if (TouchedEnemy.GetComponent<BossHealthPointsScript>())
            {

                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer && Fight_States == Fighting_States.Attacking)
                {
                    AuSource1.PlayOneShot(CharacterSounds[39].Clip);
                    SpawnHammerDustM();
                }

                BossHealthPointsScript BUsh = TouchedEnemy.GetComponent<BossHealthPointsScript>();
                BossHealthPointsScript.TypesOfBosses BOss = BUsh.Boss;

                // TheEndsMan is the only boss that reacts to a miss. Every other boss gets only
                // the hammer effects above.
                if (BOss == BossHealthPointsScript.TypesOfBosses.TheEndsMan)
                {
                    MissFoughtMethod();
                }

            }
           
        }

    }
    //Individual Miss Detection Methods

    //Miss
    //Method for individual detection enemies like the Ant Rover
    private void AntRoverDetectionM(EnemyHealthPointsScript Scrrr)
    {
        // A miss only shows while the rover is moving in or out, while another enemy is attacking,
        // or while it is tired. In any other state, including a normal attack, nothing happens.
        if (Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn ||
            Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut ||
            Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking ||
            Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Tired)
        {
            MakeMissM();
        }
    }

    //Miss
    //Method for using the flying enemy miss detection
    private void MothyDetectionM()
    {
        // Needs no state check of its own. MakeMissM still requires the player to be Attacking.
        MakeMissM();
    }

    //Miss
    //Method for checking if state is fighting before showing the miss
    private void MakeMissM()
    {
        // Skips the miss text and the note-sound reset unless the player is in the Attacking
        // state, so a call outside an attack has no effect.
        if (Fight_States == Fighting_States.Attacking)
        {
            MissShowingM();
            NoteSoundsResetter();
        }
    }

   /*
   NEW FIGHTING SYSTEM END
   */
    #endregion


    private void MakeAttackOnFrameM(CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
    {
        // Called on every animation tick of an attack. Nothing happens until CurrentFrame reaches
        // the weapon's impact frame, taken from Values[24] for the sword, Values[25] for the
        // hammer and Values[26] for the slingshot. The first qualifying call applies the attack
        // once, guarded by ThrewSlingStone.
        bool FrameChecker = false;
        //Attack createtion for Hammer, Sword, and slinshot. 
        switch (Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Sword:
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[24].ParamValue))
                {
                    FrameChecker = true;
                }

                break;
            case Attack_HUD_Objects.Hammer:
                // A higher ray in the fan makes the hammer connect earlier. With Values[25] = 10
                // and a hit on ray 3, the threshold is 10 - 3 = 7.
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[25].ParamValue) - HammerFramer)
                {
                    FrameChecker = true;
                }

                break;
            case Attack_HUD_Objects.Slingshot:
                if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[26].ParamValue))
                {
                    FrameChecker = true;
                }

                break;
        }

        // Once the frame is reached this is true in every case, except a ray hit whose collider
        // has no game object.
        bool RayFound = false;

        if (FrameChecker == true)
        {

            if (FoundType != CombatRayFoundType.None)
            {
                if (CastedHit == true)
                {

                    if (hit.collider.gameObject != null)
                    {
                        RayFound = true;

                    }

                }
                else
                {
                    RayFound = true;
                }
            }
            else
            {
                RayFound = true;
            }
        }

        // ThrewSlingStone is the one-shot latch for all three weapons, not only the slingshot. It
        // is set below, so later frames of the same attack skip this block.
        if (RayFound == true && ThrewSlingStone == false)
        {

            int Pow = 0;

            switch (Attack_HUD_Select)
            {


                case Attack_HUD_Objects.Sword:

                    // Sword damage depends on the charge flags, computed in SwordDamageSetterM.
                    Pow = SwordDamageSetterM();

                    switch (FoundType)
                    {

                        case CombatRayFoundType.Enemy:
                            
                            // Damage and the hit clip go to the object the ray found, not to
                            // TouchedEnemy.
                            NewEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[5].Clip, Pow);

                            break;
                        case CombatRayFoundType.Boss:
                            

                            // Boss damage goes to TouchedEnemy, not the ray target. A boss found
                            // only by the ray while TouchedEnemy is null takes the damage itself.
                            if (TouchedEnemy != null)
                            {
                                NewBossHittingMethod(TouchedEnemy.GetComponent<BossHealthPointsScript>(), CharacterSounds[5].Clip, Pow);
                            }
                            else
                            {
                                NewBossHittingMethod(hit.collider.gameObject.GetComponent<BossHealthPointsScript>(), CharacterSounds[5].Clip, Pow);
                            }

                            break;
                        case CombatRayFoundType.Shield:

                            // A shield hit passes the ray's object and the full damage to
                            // ShieldHittingMethod, with the same spark clip as the wall.
                            ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[6].Clip, Pow);
                            break;
                        case CombatRayFoundType.NonCombatant:
                            // NonCombatant and None are handled the same way: neither deals damage
                            // and both run the miss checks.
                            CheckEnemyStateForMissFought();
                            break;
                        case CombatRayFoundType.None:
                            CheckEnemyStateForMissFought();

                            break;
                        case CombatRayFoundType.Other:

                            // FoundOther only needs to be set in the cast above. This call looks
                            // the wall component up again on it.
                            if(FoundOther.GetComponent<DuroWallScr>()){

                                SparksHitsMethod(FoundOther, CharacterSounds[6].Clip);

                                FoundOther.GetComponent<DuroWallScr>().HurtTheWall(Pow);

                               
                            }

                            break;
                    }


                    break;
                case Attack_HUD_Objects.Hammer:

                    // Hammer damage ignores the sword charge flags. With PlayerPower 3 and
                    // Values[35] = 2.4, RoundToInt gives 2, so Pow = 6.
                    Pow = (PlayerPower * Mathf.RoundToInt(Values[35].ParamValue)); //Hammer is super powered


                    switch (FoundType)
                    {
                        
                        case CombatRayFoundType.Enemy:

                            // HammerFramer 0 means the flat ray hit. Only then do the heavy thud,
                            // dust and HammerSound latch apply; a raised ray uses clip 46 and
                            // leaves the latch for the backup sound below.
                            if (HammerFramer <= 0)
                            {
                                NewEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[39].Clip, Pow);

                                SpawnHammerDustM();
                                HammerSound = true;
                            }
                            else
                            {
                                NewEnemyHittingMethod(hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[46].Clip, Pow);
                            }
                            break;
                        case CombatRayFoundType.Boss:

                            // As with the sword, a boss found only by the ray while TouchedEnemy
                            // is null takes the damage itself.
                            GameObject HammeredBoss = TouchedEnemy != null ? TouchedEnemy : hit.collider.gameObject;
                            if (HammerFramer <= 0)
                            {
                                NewBossHittingMethod(HammeredBoss.GetComponent<BossHealthPointsScript>(), CharacterSounds[39].Clip, Pow);

                                SpawnHammerDustM();
                                HammerSound = true;
                            }
                            else
                            {
                                NewBossHittingMethod(HammeredBoss.GetComponent<BossHealthPointsScript>(), CharacterSounds[46].Clip, Pow);
                            }



                            break;
                        case CombatRayFoundType.Shield:

                            // Both branches play clip 34. Only the flat-ray hit adds dust, and
                            // neither branch sets HammerSound.
                            if (HammerFramer <= 0)
                            {
                                ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[34].Clip, Pow);

                                SpawnHammerDustM();
                            }
                            else
                            {
                                ShieldHittingMethod(hit.collider.gameObject, CharacterSounds[34].Clip,Pow);
                            }

                            break;
                        case CombatRayFoundType.NonCombatant:
                            CheckEnemyStateForMissFought();
                            break;
                        case CombatRayFoundType.None:
                            CheckEnemyStateForMissFought();
                            break;
                        case CombatRayFoundType.Other:

                            if (FoundOther.GetComponent<DuroWallScr>())
                            {

                                SparksHitsMethod(FoundOther, CharacterSounds[6].Clip);

                                FoundOther.GetComponent<DuroWallScr>().HurtTheWall(Pow);
                            }
                            break;
                    }



                    // The camera shakes after every hammer swing that reaches its frame, including
                    // misses, with strength and time taken from Values[70] and Values[71].
                    Trackingtong.ShakeTheCamM(Values[70].ParamValue, Values[71].ParamValue, CombatDamageCurve);


                    break;

                case Attack_HUD_Objects.Slingshot:
                    // The stone is thrown whatever the ray found, because the projectile does its
                    // own hitting.
                    SlingStoneThrowM();

                    break;
            }

            // Latches after the weapon's branch, so the attack runs exactly once per attack.
            ThrewSlingStone = true;
        }

        //Backup Sound for Hammer
        if (HammerSound == false)
        {
            // Backup thud: if the hammer has attacked but nothing set HammerSound (a raised-ray
            // hit, a shield, or a miss), it plays once the frame reaches the normal Values[25]
            // threshold.
            if (ThrewSlingStone == true)
            {
                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                {


                    // Uses the threshold without the HammerFramer offset, so after an early
                    // raised-ray hit the thud comes on the regular impact frame.
                    if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values[25].ParamValue))
                    {
                        Trackingtong.Testtem(AuSource1, CharacterSounds[39].Clip);

                        SpawnHammerDustM();
                        HammerSound = true;
                    }
                }
            }
        }
    }

    //Check Stun Method
    //This is to check if the stun is available depending on the state of the enemy of it and if the 
    //hammer is necessary. 
    private void CheckHammerStunM()
    {
        // Stuns only when both HammerCanStun and CanStunner are true. In that case TouchedEnemy
        // must be set, because it is read without a null check. Enemies already Stunned and
        // Volcanoid types are skipped, and bosses are never stunned here.
        if (HammerCanStun == true)
        {

            if (CanStunner == true)
            {
                if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                {
                    EnemyHealthPointsScript TEnem = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();

                    if (TEnem.CurrCombatState != EnemyHealthPointsScript.CombatStates.Stunned && TEnem.TypeOfEnemy != EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
                    {
                        TEnem.StunTheEnemyM();
                    }
                }
            }

        }



    }

    //Damage Setter for sword
    private int SwordDamageSetterM()
    {
        // With no charge, damage equals PlayerPower. With ChargedSword1 alone it is scaled by
        // Values[89], and with both flags only by Values[90], because the first multiply needs
        // ChargedSword2 to be false. ChargedSword2 alone gives no bonus.
        float Powa = PlayerPower;
        if (ChargedSword1 == true)
        {
            if (ChargedSword2 == false)
            {
                Powa *= Values[89].ParamValue;
            }
        }
        // Example: PlayerPower 4 gives 6 with Values[89] = 1.5 on the first charge, and 10 with
        // Values[90] = 2.5 on the second.
        if (ChargedSword1 == true && ChargedSword2 == true)
        {
            Powa *= Values[90].ParamValue;
        }

        // RoundToInt rounds a .5 fraction to the even integer, so 2.5 becomes 2 and 3.5 becomes 4.
        return Mathf.RoundToInt(Powa);
    }
    //This method is used for when you are throwing a slingstone.
    private void SlingStoneThrowM()
    {
        // If neither EnemyRight nor EnemyLeft is set, the vector stays zero and the stone spawns
        // at the world origin.
        Vector3 VegaRes = new Vector3();

        if (EnemyRight == true)
        {
            // The stone starts Values[7] to the enemy's side and Values[8] up, with z lowered by
            // 0.001 so it sits a little apart from the player's depth.
            VegaRes = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z - 0.001f);
        }
        else if (EnemyLeft == true)
        {
            VegaRes = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z - 0.001f);
        }

        AuSource1.PlayOneShot(CharacterSounds[9].Clip);
        ObjectPool.Spawn(SlingStones, VegaRes);
    }

    /// <summary>
    /// Public version that always throws to the right, with no check of the enemy side flags.
    /// </summary>
    public void SlingStoneThrowM2()
    {
        Vector3 VegaRes = new Vector3();

      
            VegaRes = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z - 0.001f);
      
       
        AuSource1.PlayOneShot(CharacterSounds[9].Clip);
        ObjectPool.Spawn(SlingStones, VegaRes);
    }

    #region Utility Button Stuff

    //Useful Functions for battle methods

    private void CombatRunAwayMethod()
    {
        // Runs only if at least one inventory item has ItemID 2. It then starts the RunAwayTime
        // coroutine, uses up one such item and hooks the attack-complete callback. Without the
        // item nothing happens.
        RunnersCounter = 0;
        for (int i = 0; i < PInventory.Inventory.Count; i++)
        {
            if (PInventory.Inventory[i].ItemID == 2)
            {
                RunnersCounter = 1;
            }
        }

        if (RunnersCounter > 0)
        {
            StartCoroutine(RunAwayTime());

            for (int i = 0; i < PInventory.Inventory.Count; i++)
            {
                // Spent stops the loop after the first match, so only one item is removed. The
                // shift caused by removing inside the loop does not matter after that.
                if (PInventory.Inventory[i].ItemID == 2 && Spent == false)
                {

                    PInventory.Inventory.Remove(PInventory.Inventory[i]);
                    Spent = true;

                }
            }
            // Reset so the next use of Spent, such as potion removal, starts open.
            Spent = false;

            // Assigned on every run so the run-away animation finishes through
            // AttackCompleteDelgate.
            Animatrix.AnimationCompleted = AttackCompleteDelgate;
        }

    }
    /// <summary>
    /// Heals by Restorer, capped at MaxHealth, and returns true only when health was below max. At
    /// full health it shows the full-HP text and sound and returns false, with health unchanged.
    /// </summary>
    public bool LifePickupM(int Restorer)
    {
        bool Piccole = false;

        if (Lifer.CurrentHealth < Lifer.MaxHealth)
        {
            // Example: MaxHealth 20, CurrentHealth 15 and Restorer 10 would give 25, so health is
            // set to 20.
            if (Lifer.CurrentHealth + Restorer > Lifer.MaxHealth)
            {
                Lifer.CurrentHealth = Lifer.MaxHealth;
            }
            else
            {
                Lifer.CurrentHealth = Lifer.CurrentHealth + Restorer;
            }


            SpawnHealingPaticlesM();

            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[3].Clip);

            Piccole = true;
        }

        if (Piccole == false)
        {

            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[25].Clip);


            Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.FullHp);
        }
        return Piccole;
    }


    /// <summary>
    /// Same full-HP feedback as the false branch of LifePickupM, with no health check.
    /// </summary>
    public void CallFullHp()
    {
        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[25].Clip);


        Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.FullHp);
    }


    public void CombatPotionMethod()
    {
        // The potion is ItemID 0. The counter only records whether at least one exists, not how
        // many.
        PotionCounter = 0;
        for (int i = 0; i < PInventory.Inventory.Count; i++)
        {
            if (PInventory.Inventory[i].ItemID == 0)
            {
                PotionCounter = 1;
            }
        }


        if (PotionCounter > 0)
        {
            if (Lifer.CurrentHealth < Lifer.MaxHealth)
            {
                // Both side flags are checked separately. If both are set, the right-side
                // animation plays last and is the one shown.
                if (EnemyLeft == true)
                {
                    Animatrix.Play(Anims[16].Text);
                }
                if (EnemyRight == true)
                {
                    Animatrix.Play(Anims[17].Text);
                }
                // Heals half of MaxHealth, capped at max. With MaxHealth 20 and CurrentHealth 14,
                // Carrot is 10 and 24 is capped to 20.
                int Carrot = Mathf.RoundToInt(Lifer.MaxHealth / 2);
                if (Lifer.CurrentHealth + Carrot > Lifer.MaxHealth)
                {
                    Lifer.CurrentHealth = Lifer.MaxHealth;
                }
                else
                {
                    Lifer.CurrentHealth = Lifer.CurrentHealth + Carrot;
                }

                // A potion also refills stamina and resets the status to Normal, with antidote
                // particles only when the player was Poisoned.
                CurrStamina = MaxStamina;

                SpawnHealingPaticlesM();

                //Removes statusses
                if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
                {
                    SpawnAntidotePaticlesM();
                }
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);

                //Removes potions
                for (int i = 0; i < PInventory.Inventory.Count; i++)
                {
                    // Same one-item removal with the Spent guard as in CombatRunAwayMethod.
                    if (PInventory.Inventory[i].ItemID == 0 && Spent == false)
                    {

                        PInventory.Inventory.Remove(PInventory.Inventory[i]);
                        Spent = true;

                    }
                }
                Spent = false;

                // Enables the potion-count component on Poisontier.
                Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[3].Clip);
                // Only the inventory path moves the fight into the Healing state. With a potion
                // but full health, nothing at all happens.
                Fight_States = Fighting_States.Healing;
            }


        }
        else
        {
            // Having no potion shows the not-enough-stamina message, not a potion-specific one.
            NotEnoughStaminaShowM();
        }
    }

    /// <summary>
    /// Has the same heal, stamina, status and sound effects as CombatPotionMethod but never checks
    /// the inventory, always plays the right-side animation and leaves Fight_States unchanged.
    /// </summary>
    public void CombatPotionMethod2()
    {

        if (Lifer.CurrentHealth < Lifer.MaxHealth)
        {
            Animatrix.Play(Anims[17].Text);

            int Carrot = Mathf.RoundToInt(Lifer.MaxHealth / 2);
            if (Lifer.CurrentHealth + Carrot > Lifer.MaxHealth)
            {
                Lifer.CurrentHealth = Lifer.MaxHealth;
            }
            else
            {
                Lifer.CurrentHealth = Lifer.CurrentHealth + Carrot;
            }

            CurrStamina = MaxStamina;

            SpawnHealingPaticlesM();

            //Removes statusses
            if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
            {
                SpawnAntidotePaticlesM();
            }
            Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);

            //Removes potions
            Spent = false;
            // Removal goes through PInventory.RemoveItem with argument 0 instead of the Spent
            // loop.
            PInventory.RemoveItem(0);

            Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[3].Clip);
        }
    }
    #endregion

    #region Basic Movement
    //This is used for running right
    public void GroundMovementMethodRight()
    {



        // Only acts while Lefty is false. It sets Righty at the end, so the left-moving methods
        // are blocked until these flags are cleared, which none of these methods do.
        if (Lefty == false)
        {
            Animatrix.Play(Anims[19].Text);

            if (WaterBottom == false)
            {
                    // A standing start jumps straight to a quarter of Movement_Speed times
                    // StartMoveMult, then speeds up the same call. With speed 8 and StartMoveMult
                    // 1 it starts at 2.
                    if (MovementVector.x == 0f)
                    {
                        MovementVector.x = (Movement_Speed / 4f) * StartMoveMult;

                    }

                    // The cap is applied before the acceleration below, so x can end a frame above
                    // Movement_Speed by one step and is clipped on the next call.
                    if (MovementVector.x >= Movement_Speed)
                    {
                        MovementVector.x = Movement_Speed;
                    }

                    // Normal acceleration is Movement_Speed / MoveFracAddMult per second. While x
                    // is still negative, the player is turning from leftward motion, and
                    // RepiqueBooster scales the push so the turn happens faster.
                    if (MovementVector.x >= 0f)
                    {
                        MovementVector.x = MovementVector.x + (Movement_Speed / MoveFracAddMult) * 1f * Time.deltaTime;

                    }
                    else
                    {
                        MovementVector.x = MovementVector.x + (Movement_Speed / MoveFracAddMult) * RepiqueBooster * Time.deltaTime;
                    }

                SpawnDustersM(Dusters.LeftDust, true);
            }
            // In water the start speed is halved, the cap is half of Movement_Speed ((speed / 4) *
            // 2), and Values[98] is added to the divisor, so acceleration is slower.
            if (WaterBottom == true)
            {
                if (MovementVector.x == 0f)
                {
                    MovementVector.x = (Movement_Speed / 4f) * (StartMoveMult / 2f);

                }

                if (MovementVector.x >= (Movement_Speed / 4f) * 2f)
                {
                    MovementVector.x = (Movement_Speed / 4f) * 2f;
                }

                if (MovementVector.x >= 0f)
                {
                    // Example: speed 8, MoveFracAddMult 4 and Values[98] 4 give 8 / 8 = 1 unit per
                    // second, against 2 on land.
                    MovementVector.x = MovementVector.x + (Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * 1f * Time.deltaTime;

                }
                else
                {
                    MovementVector.x = MovementVector.x + ((Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * ((RepiqueBooster))) * Time.deltaTime;
                }
                SpawnDustersM(Dusters.LeftDust, true);
            }
            // The right flags are set even when only the speed changed, and they make the left
            // methods ignore input.
            right = true;
            left = false;
            Righty = true;
        }
    }

    //This is used for walking right
    private void GroundMovementMethodWalkRight()
    {

        // Walking version of the right run. Values[76] scales the start speed, the cap and the
        // forward acceleration, but not the RepiqueBooster turn term. No dust is spawned.
        if (Lefty == false)
        {
            Animatrix.Play(Anims[107].Text);
            if (WaterBottom == false)
            {
                if (MovementVector.x == 0f)
                {
                    // Example: speed 8, StartMoveMult 1 and Values[76] = 0.5 start at 1 and cap at
                    // 4.
                    MovementVector.x = (Movement_Speed / 4f) * StartMoveMult * Values[76].ParamValue;

                }

                if (MovementVector.x >= Movement_Speed * Values[76].ParamValue)
                {
                    if (OnIce == false)
                    {
                        MovementVector.x = Movement_Speed * Values[76].ParamValue;
                    }
                    else
                    {
                        MovementVector.x = Movement_Speed * Values[76].ParamValue;
                    }
                }

                if (MovementVector.x >= 0f)
                {
                    MovementVector.x = MovementVector.x + ((Movement_Speed / MoveFracAddMult) * 1f * Values[76].ParamValue * Time.deltaTime);

                }
                else
                {
                    // The turn-around push is the same as running, so walking turns as fast as
                    // running.
                    MovementVector.x = MovementVector.x + (Movement_Speed / MoveFracAddMult) * RepiqueBooster * Time.deltaTime;
                }
            }

            if (WaterBottom == true)
            {
                if (MovementVector.x == 0f)
                {
                    MovementVector.x = (Movement_Speed / 4f) * (StartMoveMult / 2f) * Values[76].ParamValue;

                }

                if (MovementVector.x >= (Movement_Speed / 4f) * 2f * Values[76].ParamValue)
                {
                    MovementVector.x = (Movement_Speed / 4f) * 2f * Values[76].ParamValue;
                }

                if (MovementVector.x >= 0f)
                {
                    MovementVector.x = MovementVector.x + ((Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * 1f * Values[76].ParamValue * Time.deltaTime);

                }
                else
                {
                    MovementVector.x = MovementVector.x + (Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * RepiqueBooster * Time.deltaTime;
                }
            }
            right = true;
            left = false;
            Righty = true;
        }
    }


    //This is used for left walking
    private void GroundMovementMethodWalkLeft()
    {

        // Mirror of the right walk with the signs flipped. It only acts while Righty is false and
        // sets Lefty to block the right methods.
        if (Righty == false)
        {
            Animatrix.Play(Anims[106].Text);
            if (WaterBottom == false)
            {
                if (MovementVector.x == 0f)
                {
                    MovementVector.x = (-Movement_Speed / 4f) * StartMoveMult * Values[76].ParamValue;

                }

                if (MovementVector.x <= -Movement_Speed * Values[76].ParamValue)
                {
                    if (OnIce == false)
                    {
                        MovementVector.x = -Movement_Speed * Values[76].ParamValue;
                    }
                    else
                    {
                        MovementVector.x = -Movement_Speed * Values[76].ParamValue;
                    }
                }

                // While x is still positive (moving right), the turn uses RepiqueBooster, as in
                // the right-moving methods.
                if (MovementVector.x <= 0f)
                {
                    MovementVector.x = MovementVector.x - ((Movement_Speed / MoveFracAddMult) * 1f * Values[76].ParamValue * Time.deltaTime);

                }
                else
                {
                    MovementVector.x = MovementVector.x - (Movement_Speed / MoveFracAddMult) * RepiqueBooster * Time.deltaTime;
                }
            }
            if (WaterBottom == true)
            {
                if (MovementVector.x == 0f)
                {
                    MovementVector.x = (-Movement_Speed / 4f) * (StartMoveMult / 2f) * Values[76].ParamValue;

                }
                if (MovementVector.x <= (Movement_Speed / 4f) * -2f * Values[76].ParamValue)
                {
                    MovementVector.x = (Movement_Speed / 4f) * -2f * Values[76].ParamValue;
                }

                if (MovementVector.x <= 0f)
                {
                    MovementVector.x = MovementVector.x - ((Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * 1f * Values[76].ParamValue * Time.deltaTime);

                }
                else
                {
                    MovementVector.x = MovementVector.x - (Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * RepiqueBooster * Time.deltaTime;
                }
            }
            left = true;
            right = false;
            Lefty = true;
        }
    }


    //This is used for left running
    private void GroundMovementMethodLeft()
    {
        // Mirror of GroundMovementMethodRight: it subtracts speed, caps at -Movement_Speed, and
        // spawns RightDust behind the player as it moves left.
        if (Righty == false)
        {
            Animatrix.Play(Anims[18].Text);
            if (WaterBottom == false)
            {
                    if (MovementVector.x == 0f)
                    {
                        MovementVector.x = (-Movement_Speed / 4f) * StartMoveMult;

                    }

                    if (MovementVector.x <= -Movement_Speed)
                    {
                        MovementVector.x = -Movement_Speed;
                    }

                    if (MovementVector.x <= 0f)
                    {
                        MovementVector.x = MovementVector.x - ((Movement_Speed / MoveFracAddMult) * 1f * Time.deltaTime);

                    }
                    else
                    {
                        MovementVector.x = MovementVector.x - (Movement_Speed / MoveFracAddMult) * RepiqueBooster * Time.deltaTime;
                    }
                SpawnDustersM(Dusters.RightDust, true);
            }
            if (WaterBottom == true)
            {
                if (MovementVector.x == 0f)
                {
                    MovementVector.x = (-Movement_Speed / 4f) * (StartMoveMult / 2f);

                }
                // The water cap for leftward running is -Movement_Speed / 2, the same size as the
                // rightward water cap.
                if (MovementVector.x <= (Movement_Speed / 4f) * -2f)
                {
                    MovementVector.x = (Movement_Speed / 4f) * -2f;
                }

                if (MovementVector.x <= 0f)
                {
                    MovementVector.x = MovementVector.x - ((Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * 1f * Time.deltaTime);

                }
                else
                {
                    MovementVector.x = MovementVector.x - (Movement_Speed / (MoveFracAddMult + Values[98].ParamValue)) * RepiqueBooster * Time.deltaTime;
                }
                SpawnDustersM(Dusters.RightDust, true);
            }
            left = true;
            right = false;
            Lefty = true;
        }

    }
    #endregion
}
