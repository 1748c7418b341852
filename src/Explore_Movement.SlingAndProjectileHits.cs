/*
 * Turns a landed player attack into damage, sound and hit effects for ordinary enemies, bosses and
 * shields. It covers sling stones, sword, hammer and slingshot swings, and projectiles the player
 * sends back. Most methods pick one of two tiers from shared state: UseBeat, BeatBox.Beated and
 * NotesCounter choose between plain base damage followed by NoteSoundsResetter, or the
 * AttackRounderM value shown through NotesEffectsMethod. The base amount comes from PlayerPower or
 * from a parameter, and Attack_HUD_Select picks the melee rules and is passed on to every effects
 * call. Several methods read the field hit, or fall back to TouchedEnemy, so those must be set for
 * the current strike before the call.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour

{
    /// <summary>
    /// Resolves the target from EnemObjt first and falls back to TouchedEnemy. If both are null
    /// nothing happens: no damage, sound or streak reset.
    /// </summary>
    public void NewSlingStoneDamagerM(GameObject EnemObjt, Vector3 Pointer)
    {
        // Special only records that some target object was found. The component lookup is not
        // checked, so the object that is found must carry an EnemyHealthPointsScript before HP is
        // changed below.
        bool Special = false;
        // This value is read only when Special is true, and each branch that sets Special first
        // replaces it with the component found on the target.
        var EnemHealth = new EnemyHealthPointsScript();
        if (EnemObjt != null)
        {
            // When both EnemObjt and TouchedEnemy are set, EnemObjt wins and TouchedEnemy is
            // ignored.
            EnemHealth = EnemObjt.GetComponent<EnemyHealthPointsScript>();
            Special = true;
        }
        else if (TouchedEnemy != null)
        {
            // This fallback supplies only the health component. The effects calls below still
            // receive EnemObjt, so in this case they are given null as the target object.
            EnemHealth = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            Special = true;
        }

        if (Special)
        {
            // The damage tiers are the same in every method here. With UseBeat off, a hit always
            // does base damage and resets the note sounds. With UseBeat on, a hit on the beat
            // (BeatBox.Beated) or with NotesCounter at 10 or more does AttackRounderM damage and
            // keeps the streak. Only an off-beat hit under 10 notes does base damage and resets.
            if (UseBeat)
            {
                // Worked case with UseBeat on and the beat missed: NotesCounter 7 takes the base
                // branch, and NotesCounter 10 or 12 takes the boosted one.
                if (!BeatBox.Beated)
                {
                    // The threshold of 10 is repeated in every branch of this file, so change it
                    // everywhere at once.
                    if (NotesCounter < 10)
                    {
                        // Base damage is PlayerPower unchanged. For example, HP 20 and PlayerPower
                        // 3 leave 17.
                        EnemHealth.HP -= PlayerPower;
                        EnemHealth.MakeThemHurtM();
                        AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                        // The same CharacterSounds[14] clip plays on Trackingtong's secondary
                        // source in every tier. Only the effects call and the reset tell the tiers
                        // apart.
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                        // Only base-damage hits reset the note sounds, so a boosted hit never
                        // breaks the streak.
                        NoteSoundsResetter();
                    }
                    else
                    {
                        // AttackRounderM's return value is subtracted as it stands, so whatever it
                        // gives for PlayerPower sets the boosted damage. Nothing here clamps HP at
                        // zero.
                        EnemHealth.HP -= AttackRounderM(PlayerPower);
                        EnemHealth.MakeThemHurtM();
                        // Boosted hits use NotesEffectsMethod instead of AttackEffectsMethod,
                        // which gives the player visible feedback for the streak or beat.
                        NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                    }
                }
                else
                {
                    // An on-beat hit never reads NotesCounter, so it is boosted even with zero
                    // notes.
                    EnemHealth.HP -= AttackRounderM(PlayerPower);
                    EnemHealth.MakeThemHurtM();
                    NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                }
            }
            else
            {
                // With UseBeat off, neither BeatBox nor NotesCounter is read, and every hit is the
                // base tier.
                EnemHealth.HP -= PlayerPower;
                EnemHealth.MakeThemHurtM();
                AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                NoteSoundsResetter();
            }
        }
    }

    /// <summary>
    /// Slingstone version for shields. EnemObjt must carry a ShieldScript. Unlike the enemy path
    /// there is no null fallback, and the target takes no hurt reaction, only sparks with
    /// CharacterSounds[6].
    /// </summary>
    public void NewSlingStoneShieldDamagerM(GameObject EnemObjt, Vector3 Pointer)
    {
        // There is no null check, so EnemObjt itself must be non-null as well as carrying the
        // ShieldScript.
        var EnemShield = EnemObjt.GetComponent<ShieldScript>();
        if (UseBeat)
        {
            if (!BeatBox.Beated)
            {
                if (NotesCounter < 10)
                {
                    // Shields keep their health in a field named Hp, not HP as on enemies, so
                    // damage code for the two cannot be shared by name.
                    EnemShield.Hp -= PlayerPower;
                    // A base shield hit fires both the general attack effect and the sparks
                    // further down, so the shield shows two effects on one strike.
                    AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                    NoteSoundsResetter();
                    // The sparks call comes last in every tier and always uses the
                    // CharacterSounds[6] clip, so the spark feedback never depends on the tier.
                    SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
                }
                else
                {
                    // The boosted shield hit keeps the streak, since no reset is called, just as
                    // on the enemy path.
                    EnemShield.Hp -= AttackRounderM(PlayerPower);
                    NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                    SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
                }
            }
            else
            {
                EnemShield.Hp -= AttackRounderM(PlayerPower);
                NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
            }
        }
        else
        {
            EnemShield.Hp -= PlayerPower;
            AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
            NoteSoundsResetter();
            SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
        }
    }

    /// <summary>
    /// Applies a melee or slingshot hit according to the selected HUD weapon and the enemy's state.
    /// The sword and hammer only land on Grounded enemies, and the slingshot only on Airborne ones.
    /// Every other pairing shows a miss and resets the note sounds.
    /// </summary>
    private void EnemyHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound)
    {
        // An Attack_HUD_Select value with no case here skips straight to the stamina cost below.
        switch (Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Sword:

                // Only Grounded, Airborne and Hiding have cases. Any other CurrEnemyState value
                // produces no hit and no miss, and only the stamina cost at the end applies.
                switch (Enemy.CurrEnemyState)
                {
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        // Only Zompos go through the hide-state and name checks. Every other
                        // grounded type goes straight to the damage tiers in the outer else.
                        if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
                        {
                            // The name check compares against the GameObject name exactly. A
                            // renamed object, or an instantiated one whose name carries the
                            // "(Clone)" suffix, falls into the first branch instead.
                            if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name != "Zompo")
                            {
                                if (UseBeat)
                                {
                                    if (!BeatBox.Beated)
                                    {
                                        // This branch is the off-beat hit with fewer than 10
                                        // notes. It is the only UseBeat-on case that rolls plain
                                        // PlayerPower and resets.
                                        if (NotesCounter < 10)
                                        {
                                            // Random.Range with ints excludes the upper bound, so
                                            // this gives PlayerPower-1 to PlayerPower+1. For
                                            // PlayerPower 5 that is 4, 5 or 6.
                                            var CachedDamage = Random.Range(PlayerPower - 1, PlayerPower + 2);
                                            // The rolled value is subtracted once. With
                                            // PlayerPower 1 the roll is 0, 1 or 2, so a sword hit
                                            // can take away no HP and still count as a hit.
                                            Enemy.HP -= CachedDamage;
                                            Enemy.MakeThemHurtM();
                                            // Melee hits play HitSound on AuSource1, whereas the
                                            // slingstone methods use the secondary source on
                                            // Trackingtong.
                                            AuSource1.PlayOneShot(HitSound);
                                            // The effect target and point come from the field hit,
                                            // not from Enemy, so hit must describe the collider
                                            // that belongs to this enemy.
                                            AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                            NoteSoundsResetter();
                                        }
                                        else
                                        {
                                            // The upper bound is exclusive here as well. When both
                                            // rounded values are equal, Random.Range returns that
                                            // value.
                                            var CachedDamage = Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                            // Worked roll: if AttackRounderM gives 7 for
                                            // PlayerPower+1 and 9 for PlayerPower+2, the damage is
                                            // 7 or 8.
                                            Enemy.HP -= CachedDamage;
                                            Enemy.MakeThemHurtM();
                                            AuSource1.PlayOneShot(HitSound);
                                            NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        }
                                    }
                                    else
                                    {
                                        // The on-beat sword hit uses the same boosted roll as the
                                        // streak hit, whatever NotesCounter holds.
                                        var CachedDamage = Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                        Enemy.HP -= CachedDamage;
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    var CachedDamage = Random.Range(PlayerPower - 1, PlayerPower + 2);
                                    Enemy.HP -= CachedDamage;
                                    Enemy.MakeThemHurtM();
                                    AuSource1.PlayOneShot(HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name == "Zompo")
                            {
                                // An Outside Zompos enemy whose object is named exactly "Zompo"
                                // cannot be hurt by the sword. The hammer branch below does damage
                                // it.
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                            else
                            {
                                // Any hide state other than Outside is a miss for the sword,
                                // whatever the object's name.
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else
                        {
                            // Non-Zompos grounded enemies get the same three sword tiers with no
                            // hide or name check.
                            if (UseBeat)
                            {
                                if (!BeatBox.Beated)
                                {
                                    if (NotesCounter < 10)
                                    {
                                        // Same spread as the Zompos branch. With PlayerPower 5 the
                                        // roll is 4, 5 or 6.
                                        var CachedDamage = Random.Range(PlayerPower - 1, PlayerPower + 2);
                                        Enemy.HP -= CachedDamage;
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        var CachedDamage = Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                        Enemy.HP -= CachedDamage;
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    var CachedDamage = Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                    Enemy.HP -= CachedDamage;
                                    Enemy.MakeThemHurtM();
                                    AuSource1.PlayOneShot(HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }                                
                            }
                            else
                            {
                                // With UseBeat off, the sword always rolls the base spread and
                                // resets, and NotesCounter is never read.
                                var CachedDamage = Random.Range(PlayerPower - 1, PlayerPower + 2);
                                Enemy.HP -= CachedDamage;
                                Enemy.MakeThemHurtM();
                                AuSource1.PlayOneShot(HitSound);
                                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                NoteSoundsResetter();
                            }
                        }                        
                        break;
                    // A sword swing at an airborne enemy is a miss, and that miss resets the note
                    // sounds.
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                    // A hiding enemy is a miss for the sword in every case, apart from the
                    // hide-state checks used on Zompos.
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                }
                break;
            case Attack_HUD_Objects.Hammer:
                switch (Enemy.CurrEnemyState)
                {
                    // The hammer does flat PlayerPower damage, or the rounded boost, with no
                    // random spread, unlike the sword.
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        // For the hammer the Outside check still applies to Zompos, but the object
                        // name no longer changes whether the hit lands.
                        if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
                        {
                            if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name != "Zompo")
                            {
                                if (UseBeat)
                                {
                                    if (!BeatBox.Beated)
                                    {
                                        if (NotesCounter < 10)
                                        {
                                            // A flat hammer hit: PlayerPower 4 against HP 10
                                            // leaves 6.
                                            Enemy.HP -= PlayerPower;
                                            Enemy.MakeThemHurtM();
                                            AuSource1.PlayOneShot(HitSound);
                                            AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                            NoteSoundsResetter();
                                        }
                                        else
                                        {
                                            Enemy.HP -= AttackRounderM(PlayerPower);
                                            Enemy.MakeThemHurtM();
                                            AuSource1.PlayOneShot(HitSound);
                                            NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        }
                                    }
                                    else
                                    {
                                        Enemy.HP -= AttackRounderM(PlayerPower);
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    Enemy.HP -= PlayerPower;
                                    Enemy.MakeThemHurtM();
                                    AuSource1.PlayOneShot(HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name == "Zompo")
                            {
                                // This branch repeats the previous one line for line, so an
                                // Outside "Zompo" takes exactly the same hammer damage as any
                                // other Outside Zompos enemy.
                                if (UseBeat)
                                {
                                    if (!BeatBox.Beated)
                                    {
                                        if (NotesCounter < 10)
                                        {
                                            Enemy.HP -= PlayerPower;
                                            Enemy.MakeThemHurtM();
                                            AuSource1.PlayOneShot(HitSound);
                                            AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                            NoteSoundsResetter();
                                        }
                                        else
                                        {
                                            Enemy.HP -= AttackRounderM(PlayerPower);
                                            Enemy.MakeThemHurtM();
                                            AuSource1.PlayOneShot(HitSound);
                                            NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        }
                                    }
                                    else
                                    {
                                        Enemy.HP -= AttackRounderM(PlayerPower);
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    Enemy.HP -= PlayerPower;
                                    Enemy.MakeThemHurtM();
                                    AuSource1.PlayOneShot(HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                            }
                            else
                            {
                                // A Zompos enemy that is not Outside, for example one that is
                                // hiding, makes the hammer miss.
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else
                        {
                            // Non-Zompos grounded enemies take the hammer tiers directly.
                            if (UseBeat)
                            {
                                if (!BeatBox.Beated)
                                {
                                    if (NotesCounter < 10)
                                    {
                                        Enemy.HP -= PlayerPower;
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        // The boosted hammer hit is the rounded PlayerPower
                                        // itself, not a roll on PlayerPower+1 or PlayerPower+2 as
                                        // with the sword.
                                        Enemy.HP -= AttackRounderM(PlayerPower);
                                        Enemy.MakeThemHurtM();
                                        AuSource1.PlayOneShot(HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    }
                                }
                                else
                                {
                                    Enemy.HP -= AttackRounderM(PlayerPower);
                                    Enemy.MakeThemHurtM();
                                    AuSource1.PlayOneShot(HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                // In this branch the target takes base damage and a MakeThemHurtM
                                // call.
                                Enemy.HP -= PlayerPower;
                                Enemy.MakeThemHurtM();
                                AuSource1.PlayOneShot(HitSound);
                                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                NoteSoundsResetter();
                            }
                        }
                        break;
                    // The hammer misses airborne enemies, just as the sword does.
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                }
                break;
            case Attack_HUD_Objects.Slingshot:

                // The slingshot reverses the melee rule: only Airborne enemies take damage, and
                // Grounded and Hiding enemies count as misses.
                switch (Enemy.CurrEnemyState)
                {
                    // Grounded enemies are out of reach of the slingshot and register as a miss.
                    case EnemyHealthPointsScript.EnemyStates.Grounded:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        // Slingshot hits on airborne enemies deal damage without calling
                        // MakeThemHurtM.
                        if (UseBeat)
                        {
                            // The slingshot uses the same beat and streak tiers as the hammer,
                            // with flat PlayerPower or its rounded value.
                            if (!BeatBox.Beated)
                            {
                                if (NotesCounter < 10)
                                {
                                    Enemy.HP -= PlayerPower;
                                    AuSource1.PlayOneShot(HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    // The boosted slingshot hit keeps the streak and shows
                                    // NotesEffectsMethod, with the same HitSound on AuSource1.
                                    Enemy.HP -= AttackRounderM(PlayerPower);
                                    AuSource1.PlayOneShot(HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                }
                            }
                            else
                            {
                                Enemy.HP -= AttackRounderM(PlayerPower);
                                AuSource1.PlayOneShot(HitSound);
                                NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                            }
                        }
                        else
                        {
                            Enemy.HP -= PlayerPower;
                            AuSource1.PlayOneShot(HitSound);
                            AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                            NoteSoundsResetter();
                        }
                        break;
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        // A hiding enemy is a miss for all three weapons.
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                }
                break;
        }
        // Stamina is spent after every outcome, misses included, and for any weapon value.
        StaminaConsumeOnTypeM();
    }

    /// <summary>
    /// Same tiers as NewSlingStoneDamagerM. The UseBeat-off branch here plays no secondary hit
    /// sound.
    /// </summary>
    public void SlingStoneDamagerM(GameObject EnemObjt, Vector3 Pointer)
    {
        bool Special = false;
        // As in the other resolver methods, this value is replaced before use whenever Special is
        // set.
        var EnemHealth= new EnemyHealthPointsScript();
        if(EnemObjt != null)
        {
            // EnemObjt takes priority, and TouchedEnemy is only consulted when EnemObjt is null.
            EnemHealth = EnemObjt.GetComponent<EnemyHealthPointsScript>();
            Special = true;
        }
        else if(TouchedEnemy !=null)
        {
            EnemHealth = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            Special = true;
        }

        if (Special)
        {
            // The tier checks are the same as in NewSlingStoneDamagerM, so a threshold change must
            // be made in both.
            if (UseBeat)
            {
                if (!BeatBox.Beated)
                {
                    if (NotesCounter < 10)
                    {
                        EnemHealth.HP -= PlayerPower;
                        EnemHealth.MakeThemHurtM();
                        // This call takes EnemObjt as the target, so on the TouchedEnemy fallback
                        // it is passed null.
                        AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        EnemHealth.HP -= AttackRounderM(PlayerPower);
                        EnemHealth.MakeThemHurtM();
                        NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                    }
                }
                else
                {
                    EnemHealth.HP -= AttackRounderM(PlayerPower);
                    EnemHealth.MakeThemHurtM();
                    NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                }
            }
            else
            {
                // In this branch the base hit still calls MakeThemHurtM, and the reset follows the
                // effects call.
                EnemHealth.HP -= PlayerPower;
                EnemHealth.MakeThemHurtM();
                AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);               
                NoteSoundsResetter();
            }
        }
    }

    //Slingshot that works for both of them
    public int SLingDamageTurner()
    {
        // Every branch below overwrites this 0, so the method returns PlayerPower or
        // AttackRounderM(PlayerPower) and never 0, unless one of those is 0 itself.
        var FinalDamage = 0;
        if (UseBeat)
        {
            if (!BeatBox.Beated)
            {
                if (NotesCounter < 10)
                {
                    FinalDamage = PlayerPower;
                    // The method has a side effect as well as a result: a base-tier answer calls
                    // NoteSoundsResetter. Calling it only to preview damage still resets, and
                    // calling it twice for one hit resets twice.
                    NoteSoundsResetter();
                }
                else
                {
                    // A streak of 10 or more returns the rounded value without touching the note
                    // sounds, so the streak carries on.
                    FinalDamage = AttackRounderM(PlayerPower);
                }
            }
            else
            {
                FinalDamage = AttackRounderM(PlayerPower);
            }
        }
        else
        {
            FinalDamage = PlayerPower;
            NoteSoundsResetter();
        }
        // Worked case: UseBeat on, beat missed and PlayerPower 3 returns 3 with 4 notes, and
        // AttackRounderM(3) with 10 notes.
        return FinalDamage;
    }    

    /// <summary>
    /// Boss variant. It resolves a BossHealthPointsScript through the same EnemObjt or TouchedEnemy
    /// fallback and leaves the tiers and effects to NewBossHittingMethod, passing the slingstone
    /// sound and PlayerPower.
    /// </summary>
    public void BossStoneDamagerM(GameObject EnemObjt, Vector3 Pointer)
    {
        bool Special = false;
        // The placeholder is replaced in both branches that set Special, so only a found
        // BossHealthPointsScript reaches NewBossHittingMethod.
        var EnemHealth = new BossHealthPointsScript();
        if (EnemObjt != null)
        {
            // The object that is found must carry a BossHealthPointsScript, since the result is
            // passed on without a check.
            EnemHealth = EnemObjt.GetComponent<BossHealthPointsScript>();
            Special = true;
        }
        else if (TouchedEnemy != null)
        {
            EnemHealth = TouchedEnemy.GetComponent<BossHealthPointsScript>();
            Special = true;
        }

        if (Special)
        {
            // Nothing in this method reads UseBeat, BeatBox or NotesCounter. All tier decisions
            // happen in NewBossHittingMethod.
            NewBossHittingMethod(EnemHealth, CharacterSounds[14].Clip, PlayerPower);
        }
    }

    /// <summary>
    /// Overload with no impact point. Effects use the field hit's point, so hit must be current
    /// when this is called.
    /// </summary>
    public void SlingStoneDamagerM(GameObject EnemObjt)
    {
        bool Special = false;
        var EnemHealth = new EnemyHealthPointsScript();
        if (EnemObjt != null)
        {
            // Same resolution order as the other slingstone methods: EnemObjt first, then
            // TouchedEnemy.
            EnemHealth = EnemObjt.GetComponent<EnemyHealthPointsScript>();
            Special = true;
        }
        else if (TouchedEnemy != null)
        {
            EnemHealth = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            Special = true;
        }

        if (Special)
        {
            if (UseBeat)
            {
                if (!BeatBox.Beated)
                {
                    if (NotesCounter < 10)
                    {
                        // This overload changes HP without any MakeThemHurtM call in every tier,
                        // unlike the overload that takes a Pointer.
                        EnemHealth.HP -= PlayerPower;
                        // The effect is placed at hit.point even when EnemObjt is set, so a stale
                        // hit puts the effect in the wrong place.
                        AttackEffectsMethod(EnemObjt, hit.point, Attack_HUD_Select, true);
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        // Boosted damage and streak handling match the other overload. Only the
                        // hurt reaction and the point source differ.
                        EnemHealth.HP -= AttackRounderM(PlayerPower);
                        NotesEffectsMethod(EnemObjt, hit.point, Attack_HUD_Select, true);
                        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                    }
                }
                else
                {
                    EnemHealth.HP -= AttackRounderM(PlayerPower);
                    NotesEffectsMethod(EnemObjt, hit.point, Attack_HUD_Select, true);
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
                }
            }
            else
            {
                EnemHealth.HP -= PlayerPower;
                // This branch takes the effect target from hit.collider, not from EnemObjt as the
                // other branches do.
                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }
        }
    }

    /// <summary>
    /// Damages an enemy with a projectile the player deflected. Damagert is the base damage, and it
    /// is boosted by the usual beat and streak rules. EnemObjt must carry an
    /// EnemyHealthPointsScript.
    /// </summary>
    public void DeflectedProjectileDamagerM(GameObject EnemObjt, int Damagert, Vector3 ObjtPoint)
    {
        // There is no fallback to TouchedEnemy here, so EnemObjt must be non-null.
        var EnemHealth = EnemObjt.GetComponent<EnemyHealthPointsScript>();
        // Any sword charge is cleared as soon as a deflected hit lands.
        ChargedSword1 = false;
        ChargedSword2 = false;
        if (UseBeat)
        {
            if (!BeatBox.Beated)
            {
                if (NotesCounter < 10)
                {
                    // The base tier subtracts Damagert as given. A deflected shot worth 6 against
                    // HP 15 leaves 9.
                    EnemHealth.HP -= Damagert;
                    EnemHealth.MakeThemHurtM();
                    AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                else
                {
                    // The boosted tiers round Damagert, not PlayerPower, so the deflected
                    // projectile's own damage sets the scale.
                    EnemHealth.HP -= AttackRounderM(Damagert);
                    EnemHealth.MakeThemHurtM();
                    NotesEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
                }
            }
            else
            {
                // An on-beat deflection is boosted whatever NotesCounter holds.
                EnemHealth.HP -= AttackRounderM(Damagert);
                EnemHealth.MakeThemHurtM();
                NotesEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
            }
        }
        else
        {
            // With UseBeat off, an enemy that is not InCombat takes no damage, no effects and no
            // reset. The sword charges above are cleared anyway.
            if (EnemHealth.InCombat)
            {
                // Here the hurt call comes before the HP change, the reverse of the order in the
                // UseBeat branches.
                EnemHealth.MakeThemHurtM();
                EnemHealth.HP -= Damagert;
                AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }
        }
    }

    /// <summary>
    /// Deflected spit from the Itzy spider. Poison and Fire make an ItzySpider flinch, and Web
    /// leaves it stuck instead. Other enemy types still take damage but get no reaction call.
    /// </summary>
    public void DeflectedItzyProjectileDamagerM(GameObject EnemObjt, int Damagert, ItzySpitFabScr.Typers Type, Vector3 ObjtPoint)
    {
        // EnemObjt must be non-null and carry an EnemyHealthPointsScript, since the component is
        // used without a check.
        var EnemHealth = EnemObjt.GetComponent<EnemyHealthPointsScript>();
        // Both sword charges are cleared before any tier check, so they are gone even when the
        // UseBeat-off, not-InCombat path deals no damage.
        ChargedSword1 = false;
        ChargedSword2 = false;

        // AttackLimiter is set to 1 both before and after the damage, so it holds 1 whatever the
        // hurt or stuck calls do to it in between.
        EnemHealth.AttackLimiter = 1;

        if (UseBeat)
        {
            if (!BeatBox.Beated)
            {
                if (NotesCounter < 10)
                {
                    // HP drops for any enemy type. The type check below only decides whether a
                    // reaction call follows.
                    EnemHealth.HP -= Damagert;
                    if (EnemHealth.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                    {
                        switch (Type)
                        {
                            case ItzySpitFabScr.Typers.Poison:
                                EnemHealth.MakeThemHurtM();
                                break;
                            case ItzySpitFabScr.Typers.Fire:
                                EnemHealth.MakeThemHurtM();
                                break;
                            // Web replaces the hurt reaction with MakeItzyStuckM.
                            case ItzySpitFabScr.Typers.Web:
                                EnemHealth.MakeItzyStuckM();
                                break;
                            // Any Typers value other than Poison, Fire or Web deals its damage
                            // with no reaction call.
                            default:
                                break;
                        }
                    }
                    // Effects and the reset run for every enemy type, not only for ItzySpider.
                    AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
                    NoteSoundsResetter();

                }
                else
                {
                    // The boosted tier rounds Damagert and then applies the same type-based
                    // reactions.
                    EnemHealth.HP -= AttackRounderM(Damagert);
                    if (EnemHealth.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                    {
                        switch (Type)
                        {
                            case ItzySpitFabScr.Typers.Poison:
                                EnemHealth.MakeThemHurtM();
                                break;
                            case ItzySpitFabScr.Typers.Fire:
                                EnemHealth.MakeThemHurtM();
                                break;
                            case ItzySpitFabScr.Typers.Web:
                                EnemHealth.MakeItzyStuckM();
                                break;
                            default:
                                break;
                        }
                    }
                    NotesEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
                }
            }
            else
            {
                // The on-beat tier repeats the boosted logic, whatever NotesCounter holds.
                EnemHealth.HP -= AttackRounderM(Damagert);
                if (EnemHealth.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                {
                    switch (Type)
                    {
                        case ItzySpitFabScr.Typers.Poison:
                            EnemHealth.MakeThemHurtM();
                            break;
                        case ItzySpitFabScr.Typers.Fire:
                            EnemHealth.MakeThemHurtM();
                            break;
                        case ItzySpitFabScr.Typers.Web:
                            EnemHealth.MakeItzyStuckM();
                            break;
                        default:
                            break;
                    }
                }
                NotesEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
            }
        }
        else
        {
            // With UseBeat off, an enemy that is not InCombat takes nothing, and AttackLimiter is
            // still set below.
            if (EnemHealth.InCombat)
            {
                // In the UseBeat-off path the reaction call comes before the HP change, the
                // reverse of the UseBeat branches.
                if (EnemHealth.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
                {
                    switch (Type)
                    {
                        case ItzySpitFabScr.Typers.Poison:
                            EnemHealth.MakeThemHurtM();
                            break;
                        case ItzySpitFabScr.Typers.Fire:
                            EnemHealth.MakeThemHurtM();
                            break;
                        case ItzySpitFabScr.Typers.Web:
                            EnemHealth.MakeItzyStuckM();
                            break;
                        default:
                            break;
                    }
                }
                // Base damage only, with no rounding, when UseBeat is off.
                EnemHealth.HP -= Damagert;
                AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
                NoteSoundsResetter();
            }
        }

        EnemHealth.AttackLimiter = 1;
    }

    /// <summary>
    /// Works out a spawn point on the facing side. Values[7] is mirrored on x for left or right,
    /// and Values[8] raises y. The small z offset keeps the point just off the player's plane.
    /// </summary>
    private void SlingStoneAttackM(GameObject Enemy, int Damage)
    {
        var SlingScript = SlingStones.GetComponent<SlingStoneScr>();
        // When neither EnemyRight nor EnemyLeft is set, no point is worked out.
        if (EnemyRight)
        {
            // Worked case: player x 2 and Values[7] 1.5 give x 3.5 on the right. The left branch
            // gives 0.5.
            Vector3 SpawningPoint = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.0001f);

        }
        else if (EnemyLeft)
        {
            Vector3 SpawningPoint = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, transform.position.z + 0.0001f);
        }
    }

    /// <summary>
    /// Shield hit by the selected weapon. BaseAttack is passed in, not read from PlayerPower. The
    /// hammer and slingshot do flat or rounded damage, while the sword's boosted hit rolls between
    /// the rounded BaseAttack+1 and BaseAttack+2, upper bound excluded. A weapon with no case here
    /// leaves the shield untouched.
    /// </summary>
    public void ShieldHittingMethod(GameObject Shield, AudioClip HitSound, int BaseAttack)
    {
        // Shield must be non-null and carry a ShieldScript, since the component is used without a
        // check.
        var Timber = Shield.GetComponent<ShieldScript>();
        switch (Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Hammer:
                if (UseBeat)
                {
                    if (!BeatBox.Beated)
                    {
                        if (NotesCounter < 10)
                        {
                            // A flat hammer hit: BaseAttack 5 against Hp 12 leaves 7.
                            Timber.Hp -= BaseAttack;
                            AuSource1.PlayOneShot(HitSound);
                            // This overload of SparksHitsMethod is given no clip, unlike the
                            // slingstone shield path, which passes CharacterSounds[6].
                            SparksHitsMethod(Shield);
                            NoteSoundsResetter();
                        }
                        else
                        {
                            // The boosted hammer hit is the rounded BaseAttack, with no roll, and
                            // the note sounds are not reset.
                            Timber.Hp -= AttackRounderM(BaseAttack);
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                        }
                    }
                    else
                    {
                        {
                            // The inner braces only open a scope. This on-beat hit matches the
                            // streak branch above.
                            Timber.Hp -= AttackRounderM(BaseAttack);
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                        }
                    }
                }
                else
                {
                    // With UseBeat off, a shield hit is always flat BaseAttack followed by a
                    // reset.
                    Timber.Hp -= BaseAttack;
                    AuSource1.PlayOneShot(HitSound);
                    SparksHitsMethod(Shield);
                    NoteSoundsResetter();
                }
                break;
            case Attack_HUD_Objects.Slingshot:
                if (UseBeat)
                {
                    if (!BeatBox.Beated)
                    {
                        if (NotesCounter < 10)
                        {
                            // Slingshot shield hits follow the hammer tiers exactly, including the
                            // sparks call without a clip.
                            Timber.Hp -= BaseAttack;
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                            NoteSoundsResetter();
                        }
                        else
                        {
                            Timber.Hp -= AttackRounderM(BaseAttack);
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                        }
                    }
                    else
                    {
                        {
                            Timber.Hp -= AttackRounderM(BaseAttack);
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                        }
                    }
                }
                else
                {
                    Timber.Hp -= BaseAttack;
                    AuSource1.PlayOneShot(HitSound);
                    SparksHitsMethod(Shield);
                    NoteSoundsResetter();
                }
                break;
            case Attack_HUD_Objects.Sword:
                if (UseBeat)
                {
                    if (!BeatBox.Beated)
                    {
                        if (NotesCounter < 10)
                        {
                            Timber.Hp -= BaseAttack;
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                            NoteSoundsResetter();
                        }
                        else
                        {
                            // Only the boosted sword hit gets a random spread. Its off-beat base
                            // hit is flat BaseAttack.
                            Timber.Hp -= Random.Range(AttackRounderM(BaseAttack + 1), AttackRounderM(BaseAttack + 2));
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                        }
                    }
                    else
                    {
                        {
                            // On the beat, the sword rolls between the rounded BaseAttack+1 and
                            // BaseAttack+2. If both round to 6, every hit does 6.
                            Timber.Hp -= Random.Range(AttackRounderM(BaseAttack + 1), AttackRounderM(BaseAttack + 2));
                            AuSource1.PlayOneShot(HitSound);
                            SparksHitsMethod(Shield);
                        }
                    }
                }
                else
                {
                    // With UseBeat off, the sword's shield hit is flat BaseAttack with a reset,
                    // and there is no spread.
                    Timber.Hp -= BaseAttack;
                    AuSource1.PlayOneShot(HitSound);
                    SparksHitsMethod(Shield);
                    NoteSoundsResetter();
                }
                break;
        }
    }
}
