/*
 * Resolves a player's melee hit against either a regular enemy or a boss, choosing the damage
 * amount, the visual effect and the follow-up bookkeeping. NewEnemyHammerHittingMethod switches on
 * the selected weapon, then on the enemy's state and type, so each enemy type can be hit only in
 * its vulnerable state. BurstBossHittingMethod switches on the boss type and picks a damage range
 * and an effect anchor point for each. Both methods split every hit into two paths on
 * BeatBox.Beated and NotesCounter: a plain hit, which calls NoteSoundsResetter, or a notes hit,
 * which uses NotesEffectsMethod and skips that reset. Both read shared fields (hit, TouchedEnemy,
 * PlayerPower, AuSource1) that must be set before the call.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;


public partial class Explore_Movement : MonoBehaviour
{
    //Very long function but it sees if you hit the correct box in an ideal world
    public void NewEnemyHammerHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound, int Damager)
    {
        // Only Sword and Hammer are handled here; any other Attack_HUD_Select value falls through
        // the switch and leaves the enemy, sounds and effects untouched.
        switch (Attack_HUD_Select)
        {
            // The Sword branch deals damage without any stun check; the Hammer branch below
            // repeats the same decision tree and adds CheckHammerStunM to each damaging hit.
            case Attack_HUD_Objects.Sword:
                // Only Grounded enemies can take damage; Airborne and Hiding always count as a
                // miss, and any other state does nothing at all.
                switch (Enemy.CurrEnemyState)
                {
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        // Zompos can be hurt only while CurrHideState is Outside; any other hide
                        // state is treated as a miss even though the enemy is grounded.
                        if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
                        {
                            if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside)
                            {
                                // UseBeat decides whether the beat check applies; with it off,
                                // every valid hit takes the plain path further down.
                                if (UseBeat)
                                {
                                    // The plain path runs when Beated is false and NotesCounter is
                                    // below 10; otherwise the notes path runs. For example, Beated
                                    // false with NotesCounter 10 still takes the notes path,
                                    // because both conditions must hold.
                                    if (BeatBox.Beated == false && NotesCounter < 10)
                                    {
                                        // Plain path: the full Damager is subtracted, the enemy's
                                        // hurt reaction plays, and the effect is spawned at the
                                        // shared hit's collider and point. NoteSoundsResetter then
                                        // runs, so hit must hold the current raycast result.
                                        Enemy.HP -= Damager;
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        // Notes path: damage goes through AttackRounderM, and
                                        // NotesEffectsMethod replaces AttackEffectsMethod.
                                        // NoteSoundsResetter is not called, so the note-sound
                                        // state carries over to the next hit.
                                        Enemy.HP -= AttackRounderM(Damager);
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    // With UseBeat off, the hit is always treated as a plain hit,
                                    // whatever the values of BeatBox.Beated and NotesCounter.
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else
                            {
                                // A hidden Zompos takes no HP loss; the miss indicator is shown
                                // and the note sounds reset, just as on an airborne miss.
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                        {
                            // DavidBlowie is vulnerable only while CurrCombatState is Stunned; in
                            // every other combat state the hit is a miss.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
                            {
                                if (UseBeat)
                                {
                                    if (BeatBox.Beated == false && NotesCounter < 10)
                                    {
                                        Enemy.HP -= Damager;
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        Enemy.HP -= AttackRounderM(Damager);
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
                        {
                            // Volcanoid is vulnerable only in SecondaryIdle, and this branch skips
                            // the UseBeat check, so the beat test applies even when UseBeat is
                            // false.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {
                                if (BeatBox.Beated == false && NotesCounter < 10)
                                { 
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    // Unlike the other types, this branch subtracts the unmodified
                                    // Damager rather than AttackRounderM(Damager); only the effect
                                    // and the missing reset set it apart from the plain path.
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
                        {
                            // ElDuro follows the same rules as Volcanoid: it is vulnerable only in
                            // SecondaryIdle, the beat test runs regardless of UseBeat, and both
                            // paths subtract the raw Damager.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {
                                if (BeatBox.Beated == false && NotesCounter < 10)
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                // A blocked ElDuro hit also spawns sparks with the clip at
                                // CharacterSounds[6], so that array must hold at least seven
                                // entries.
                                SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else
                        {
                            // Enemy types with no case of their own have no state gate: any
                            // grounded hit lands, following the same UseBeat logic as Zompos.
                            if (UseBeat)
                            {
                                if (BeatBox.Beated == false && NotesCounter < 10)
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    Enemy.HP -= AttackRounderM(Damager);
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                Enemy.HP -= Damager;
                                Enemy.MakeThemHurtM();
                                Trackingtong.Testtem(AuSource1, HitSound);
                                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                NoteSoundsResetter();
                            }
                        }
                        break;
                    // Airborne enemies cannot be hit by either weapon; the call only shows a miss
                    // and resets the note sounds.
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                    // Hiding is checked through CurrEnemyState here, separately from the Zompos
                    // CurrHideState check inside the Grounded case.
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                }
                break;
            // The Hammer branch mirrors the Sword branch case for case, with one addition on each
            // damaging hit.
            case Attack_HUD_Objects.Hammer:
                switch (Enemy.CurrEnemyState)
                {
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
                        {
                            if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside)
                            {
                                if (UseBeat)
                                {
                                    if (BeatBox.Beated == false && NotesCounter < 10)
                                    {
                                        Enemy.HP -= Damager;
                                        Enemy.MakeThemHurtM();
                                        // CheckHammerStunM runs after HP is reduced and the hurt
                                        // reaction has started, and only on hits that deal damage;
                                        // misses never call it.
                                        CheckHammerStunM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        Enemy.HP -= AttackRounderM(Damager);
                                        Enemy.MakeThemHurtM();
                                        CheckHammerStunM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else
                            {
                                // A hammer swing at a hidden Zompos does no damage and does not
                                // reach CheckHammerStunM.
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                        {
                            // As with the sword, DavidBlowie takes hammer damage only while
                            // Stunned.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
                            {
                                if (UseBeat)
                                {
                                    if (BeatBox.Beated == false && NotesCounter < 10)
                                    {
                                        Enemy.HP -= Damager;
                                        Enemy.MakeThemHurtM();
                                        CheckHammerStunM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        Enemy.HP -= AttackRounderM(Damager);
                                        Enemy.MakeThemHurtM();
                                        CheckHammerStunM();
                                        Trackingtong.Testtem(AuSource1, HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
                        {
                            // As with the sword, the Volcanoid hammer branch ignores UseBeat and
                            // applies the raw Damager on both paths.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {
                                if (BeatBox.Beated == false && NotesCounter < 10)
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    // The notes path here still subtracts the raw Damager and
                                    // still calls CheckHammerStunM.
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
                        {
                            // ElDuro hammer hits follow the Volcanoid rules: SecondaryIdle only,
                            // with no UseBeat check.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {
                                if (BeatBox.Beated == false && NotesCounter < 10)
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                // The blocked hammer hit plays the same sparks and
                                // CharacterSounds[6] clip as the blocked sword hit.
                                SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else
                        {
                            // Default enemy types take hammer damage with no state gate, and every
                            // damaging hit checks for a stun.
                            if (UseBeat)
                            {
                                if (BeatBox.Beated == false && NotesCounter < 10)
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    Enemy.HP -= AttackRounderM(Damager);
                                    Enemy.MakeThemHurtM();
                                    CheckHammerStunM();
                                    Trackingtong.Testtem(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                Enemy.HP -= Damager;
                                Enemy.MakeThemHurtM();
                                CheckHammerStunM();
                                Trackingtong.Testtem(AuSource1, HitSound);
                                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                NoteSoundsResetter();
                            }
                        }
                        break;
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        // Airborne enemies ignore hammer hits in the same way as sword hits.
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                }
                break;
        }
    }

    //Mondo function for all the bosses cause special case some times
    private void BurstBossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound)
    {
        // Each boss type has its own case; a boss type not listed here takes no damage and
        // triggers no sound or effect. Every listed case uses the plain/notes split, except
        // GrayKid while defending.
        switch (Boss.Boss)
        {
            
            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                // The plain path on MothQueen deals a flat 1 or 2 whatever the PlayerPower; only
                // the notes path scales with PlayerPower.
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    // UnityEngine.Random.Range with int arguments excludes the upper bound, so
                    // Range(1, 3) yields 1 or 2.
                    Boss.CurrentHp -= UnityEngine.Random.Range(1, 3);
                    Trackingtong.Testtem(AuSource1, HitSound);
                    // The effect is anchored at the left edge of TouchedEnemy's collider bounds,
                    // at the bounds' vertical center and the transform's z. TouchedEnemy must have
                    // a Collider for GetComponent to return one.
                    AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    // The plain path ends with BurstStaminaPenaltyM, while the notes path ends
                    // with BurstPenaltyResetM instead; every non-defended boss case keeps this
                    // pairing.
                    BurstStaminaPenaltyM();
                }
                else
                {
                    // With the exclusive upper bound, the damage is AttackRounderM(PlayerPower +
                    // 1) up to, but not including, AttackRounderM(PlayerPower + 2); whatever
                    // AttackRounderM returns fixes the actual spread.
                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }
                break;
            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                // GrayKid takes damage only while Defending is false; because Defending is a bool,
                // the else-if below catches every other case.
                if (Boss.Defending == false)
                {
                    if (BeatBox.Beated == false && NotesCounter < 10)
                    {
                        Boss.CurrentHp -= UnityEngine.Random.Range(1, 3);
                        Trackingtong.Testtem(AuSource1, HitSound);
                        AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                        NoteSoundsResetter();
                        BurstStaminaPenaltyM();
                    }
                    else
                    {
                        Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                        Trackingtong.Testtem(AuSource1, HitSound);
                        NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                        BurstPenaltyResetM();
                    }
                }
                else if (Boss.Defending == true)
                {
                    // A defended hit does not change CurrentHp. The block clip plays on AuSource1
                    // while the hit sound goes through Trackingtong on AuSource2, so the two do
                    // not share a source.
                    AuSource1.PlayOneShot(CharacterSounds[6].Clip); Trackingtong.Testtem(AuSource2, HitSound);
                    AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.min.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    // A blocked hit still applies the stamina penalty and resets the note sounds,
                    // the same as a plain hit.
                    BurstStaminaPenaltyM();
                    // Sparks is optional on the boss; when it is assigned it is only activated
                    // here and is not deactivated anywhere in this method.
                    if (Boss.Sparks != null)
                    {
                        Boss.Sparks.SetActive(true);
                    }
                }
                break;

            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    // Here the plain damage scales with power: Range(PlayerPower - 1, PlayerPower
                    // + 2) yields PlayerPower - 1 up to PlayerPower + 1, so a PlayerPower of 5
                    // gives 4, 5 or 6.
                    Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
                    Trackingtong.Testtem(AuSource1, HitSound);
                    // ZombieKnight anchors the effect at the horizontal center of its collider
                    // bounds rather than at the left edge used for MothQueen and GrayKid.
                    AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.center.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    BurstStaminaPenaltyM();
                }
                else
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.center.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }
                break;

            // GhostKnight uses the same damage ranges and the same bounds-center anchor as
            // ZombieKnight.
            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
                    Trackingtong.Testtem(AuSource1, HitSound);
                    AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.center.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    BurstStaminaPenaltyM();
                }
                else
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.GetComponent<Collider>().bounds.center.x, TouchedEnemy.GetComponent<Collider>().bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }
                break;
            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
                    Trackingtong.Testtem(AuSource1, HitSound);
                    // KnightPiece places the effect at the shared hit.point, so hit must hold the
                    // current raycast against this boss.
                    AttackEffectsMetho2(TouchedEnemy, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    BurstStaminaPenaltyM();
                }
                else
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, hit.point, Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }
                break;
            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
                    Trackingtong.Testtem(AuSource1, HitSound);
                    // ElFuegoDragon anchors its effect at the boss transform's position and needs
                    // no collider lookup.
                    AttackEffectsMetho2(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    BurstStaminaPenaltyM();
                }
                else
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }
                break;
            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                // For TheBoss, damage is computed into DamageDown first and applied after the
                // effects, so the subtraction sits in one place after both paths.
                int DamageDown = 0;
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    DamageDown = (UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    // TheBoss uses AttackEffectsMethod rather than AttackEffectsMetho2 on the
                    // plain path, with the shared hit.point as its anchor.
                    AttackEffectsMethod(TouchedEnemy, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    BurstStaminaPenaltyM();
                }
                else
                {
                    DamageDown = UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, hit.point, Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }

                // Both branches subtract the same DamageDown, so Defending has no effect on the
                // damage TheBoss takes here.
                if (Boss.Defending == true)
                {
                    Boss.CurrentHp -= DamageDown;
                }
                else
                {
                    Boss.CurrentHp -= DamageDown;
                }
                break;
            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                if (BeatBox.Beated == false && NotesCounter < 10)
                {
                    // TheEndsMan uses the same ranges as the knights and the transform-position
                    // anchor used by ElFuegoDragon.
                    Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
                    Trackingtong.Testtem(AuSource1, HitSound);
                    AttackEffectsMetho2(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                    BurstStaminaPenaltyM();
                }
                else
                {
                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                    Trackingtong.Testtem(AuSource1, HitSound);
                    NotesEffectsMethod(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);
                    BurstPenaltyResetM();
                }
                break;
        }
    }
}
