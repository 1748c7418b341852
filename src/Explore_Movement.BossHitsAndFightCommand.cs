/*
 * Resolves one player strike against a boss and the raycasts that find its target, inside the
 * player's movement behaviour. A fight command casts a ray toward the chosen side and sorts what
 * it hit into an enemy, boss, other object, shield, non-combatant or nothing. It then plays the
 * attack clip and passes that result to the attack step. BossHittingMethod reads the shared
 * RaycastHit field `hit` for the effect position and target, so a raycast must have filled `hit`
 * before it runs. Each landed boss strike then charges stamina through StaminaConsumeOnTypeM, and
 * the spark and face-plant helpers handle hit feedback and recovery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Applies damage, sound and effects to a boss by its type, then charges stamina. Most boss
    /// cases share one pattern: no selected weapon counts as a miss; otherwise beat mode picks
    /// between normal and note-boosted damage, and non-beat mode always deals normal damage. `hit`
    /// must already hold this strike's raycast, because the effect calls use its collider and
    /// point.
    /// </summary>
    void BossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound)
    {
        // The damage rules depend on Boss.Boss, so each boss type gets its own branch, even where
        // several branches are identical.
        switch (Boss.Boss)
        {
            // MothQueen has no defence check, so every selected-weapon strike lands.
            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                // With no weapon selected, the strike shows a miss and resets the note sounds, but
                // stamina is still charged after the if-chain.
                if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                else if (UseBeat)
                {
                    //Super Meter Check
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        // The normal path runs when the beat box is not beated and fewer than 10
                        // notes have been counted.
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                // Random.Range with ints excludes its upper bound, so for
                                // PlayerPower 5 this takes 4, 5 or 6: one below, equal to, or one
                                // above the hammer's damage.
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        // Reads the shared `hit` from the most recent raycast, so the effect
                        // appears on whatever that ray last struck.
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        // The boosted path runs once the beat box is beated or the note count
                        // reaches 10. Damage goes through AttackRounderM, the effect goes through
                        // NotesEffectsMethod, and unlike the other paths NoteSoundsResetter is not
                        // called here.
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                break;
                            case Attack_HUD_Objects.Sword:
                                // The int overload excludes the upper bound, so the result lies
                                // from AttackRounderM(PlayerPower + 1) up to one below
                                // AttackRounderM(PlayerPower + 2).
                                Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }
                else
                {
                    // Without beat mode, the note counter plays no part and the same damage as the
                    // normal beat path applies.
                    switch (Attack_HUD_Select)
                    {
                        case Attack_HUD_Objects.Hammer:
                            Boss.CurrentHp -= PlayerPower;
                            break;
                        case Attack_HUD_Objects.Sword:
                            Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                            break;
                        case Attack_HUD_Objects.Slingshot:
                            break;
                        default:
                            break;
                    }
                    AuSource1.PlayOneShot(HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                // Runs after every branch of this case, misses included, so each swing at this
                // boss costs stamina when the weapon check allows it.
                StaminaConsumeOnTypeM();
                break;
            // C# matches a switch by value, so placing default between cases changes nothing. Boss
            // types without a case take no damage and charge no stamina.
            default:
                break;
            // GrayKid checks Defending before damage: an undefended boss follows the shared
            // pattern, and a defending one takes no damage.
            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                else if (!Boss.Defending)
                {
                    if (UseBeat)
                    {
                        //Super Meter Check
                        if (!BeatBox.Beated && NotesCounter < 10)
                        {
                            switch (Attack_HUD_Select)
                            {
                                case Attack_HUD_Objects.Hammer:
                                    Boss.CurrentHp -= PlayerPower;
                                    break;
                                case Attack_HUD_Objects.Sword:
                                    Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                    break;
                                case Attack_HUD_Objects.Slingshot:
                                    break;
                                default:
                                    break;
                            }
                            AuSource1.PlayOneShot(HitSound);
                            AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                            NoteSoundsResetter();
                        }
                        else
                        {
                            switch (Attack_HUD_Select)
                            {
                                case Attack_HUD_Objects.Hammer:
                                    Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                    break;
                                case Attack_HUD_Objects.Sword:
                                    Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                    break;
                                case Attack_HUD_Objects.Slingshot:
                                    break;
                                default:
                                    break;
                            }
                            AuSource1.PlayOneShot(HitSound);
                            NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        }
                    }
                    else
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                }
                else if (Boss.Defending)
                {
                    // On a block, only the sword and hammer get their own clang from
                    // CharacterSounds (indices 6 and 8). Other weapons play no sound.
                    switch (Attack_HUD_Select)
                    {
                        case Attack_HUD_Objects.Sword:
                            AuSource1.PlayOneShot(CharacterSounds[6].Clip);
                            break;
                        case Attack_HUD_Objects.Hammer:
                            AuSource1.PlayOneShot(CharacterSounds[8].Clip);
                            break;
                        default:
                            break;
                    }

                    // Sparks is optional on the boss, so the null check lets bosses without a
                    // spark object still block.
                    if (Boss.Sparks != null) { Boss.Sparks.SetActive(true); }
                    NoteSoundsResetter();
                }
                StaminaConsumeOnTypeM();
                break;
            // ZombieKnight follows the shared pattern, but its normal paths use
            // AttackEffectsMetho2 instead of AttackEffectsMethod.
            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                else if (UseBeat)
                {
                    //Super Meter Check
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        // The normal-path effect here goes through AttackEffectsMetho2, as it also
                        // does for GhostKnight and KnightPiece.
                        AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }
                else
                {
                    switch (Attack_HUD_Select)
                    {
                        case Attack_HUD_Objects.Hammer:
                            Boss.CurrentHp -= PlayerPower;
                            break;
                        case Attack_HUD_Objects.Sword:
                            Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                            break;
                        case Attack_HUD_Objects.Slingshot:
                            break;
                        default:
                            break;
                    }
                    AuSource1.PlayOneShot(HitSound);
                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                StaminaConsumeOnTypeM();
                break;
            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                // While GhostKnight is defending, this case skips the miss check, damage, sound
                // and effects, and only the stamina step below runs.
                if (!Boss.Defending)
                {
                    if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                    else if (UseBeat)
                    {
                        //Super Meter Check
                        if (!BeatBox.Beated && NotesCounter < 10)
                        {
                            switch (Attack_HUD_Select)
                            {
                                case Attack_HUD_Objects.Hammer:
                                    Boss.CurrentHp -= PlayerPower;
                                    break;
                                case Attack_HUD_Objects.Sword:
                                    Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                    break;
                                case Attack_HUD_Objects.Slingshot:
                                    break;
                                default:
                                    break;
                            }
                            AuSource1.PlayOneShot(HitSound);
                            AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                            NoteSoundsResetter();
                        }
                        else
                        {
                            switch (Attack_HUD_Select)
                            {
                                case Attack_HUD_Objects.Hammer:
                                    Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                    break;
                                case Attack_HUD_Objects.Sword:
                                    Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                    break;
                                case Attack_HUD_Objects.Slingshot:
                                    break;
                                default:
                                    break;
                            }
                            AuSource1.PlayOneShot(HitSound);
                            NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        }
                    }
                    else
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                }
                // Sits outside the Defending check, so a swing at a defending GhostKnight still
                // charges stamina.
                StaminaConsumeOnTypeM();
                break;
            // KnightPiece uses the shared pattern with AttackEffectsMetho2 on its normal paths.
            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                else if (UseBeat)
                {
                    //Super Meter Check
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }
                else
                {
                    switch (Attack_HUD_Select)
                    {
                        case Attack_HUD_Objects.Hammer:
                            Boss.CurrentHp -= PlayerPower;
                            break;
                        case Attack_HUD_Objects.Sword:
                            Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                            break;
                        case Attack_HUD_Objects.Slingshot:
                            break;
                        default:
                            break;
                    }
                    AuSource1.PlayOneShot(HitSound);
                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                StaminaConsumeOnTypeM();
                break;
            // ElFuegoDragon uses the shared pattern with AttackEffectsMethod.
            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                else if (UseBeat)
                {
                    //Super Meter Check
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }
                else
                {
                    switch (Attack_HUD_Select)
                    {
                        case Attack_HUD_Objects.Hammer:
                            Boss.CurrentHp -= PlayerPower;
                            break;
                        case Attack_HUD_Objects.Sword:
                            Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                            break;
                        case Attack_HUD_Objects.Slingshot:
                            break;
                        default:
                            break;
                    }
                    AuSource1.PlayOneShot(HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                StaminaConsumeOnTypeM();
                break;
            // TheBoss has no separate miss branch. In beat mode the damage is first collected in
            // BossAttackValue so that Defending can scale it down before it is subtracted.
            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                // Starts at 0, so a selection other than hammer or sword deals no damage while the
                // sound and effects still play.
                int BossAttackValue = 0;
                if (UseBeat)
                {
                    //Super Meter Check
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        // The chain assigns a value only for the hammer or the sword and leaves 0
                        // for anything else.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer) { BossAttackValue = PlayerPower; }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Hammer) { BossAttackValue = PlayerPower; }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword) { BossAttackValue = Random.Range(PlayerPower - 1, PlayerPower + 2); }
                        AuSource1.PlayOneShot(HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer) { BossAttackValue = AttackRounderM(PlayerPower); }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword) { BossAttackValue = Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2)); }
                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                    // Integer division drops the remainder, so a defending boss takes a quarter
                    // rounded down: 7 becomes 1, and anything below 4 becomes 0.
                    if (Boss.Defending) { Boss.CurrentHp -= BossAttackValue / 4; }
                    else { Boss.CurrentHp -= BossAttackValue; }
                }
                else
                {
                    // Outside beat mode, Defending is not consulted and the damage is subtracted
                    // in full.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer) { Boss.CurrentHp -= PlayerPower; }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword) { Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2); }
                    AuSource1.PlayOneShot(HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                StaminaConsumeOnTypeM();
                break;
            // Abomination has an empty case, so strikes against it change no health and charge no
            // stamina.
            case BossHealthPointsScript.TypesOfBosses.Abomination:
                break;
            // TheEndsMan uses the shared pattern with AttackEffectsMethod.
            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                if (Attack_HUD_Select == Attack_HUD_Objects.None) { MissShowingM(); NoteSoundsResetter(); }
                else if (UseBeat)
                {
                    //Super Meter Check
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= PlayerPower;
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        switch (Attack_HUD_Select)
                        {
                            case Attack_HUD_Objects.Hammer:
                                Boss.CurrentHp -= AttackRounderM(PlayerPower);
                                break;
                            case Attack_HUD_Objects.Sword:
                                Boss.CurrentHp -= Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
                                break;
                            case Attack_HUD_Objects.Slingshot:
                                break;
                            default:
                                break;
                        }
                        AuSource1.PlayOneShot(HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    }
                }
                else
                {
                    switch (Attack_HUD_Select)
                    {
                        case Attack_HUD_Objects.Hammer:
                            Boss.CurrentHp -= PlayerPower;
                            break;
                        case Attack_HUD_Objects.Sword:
                            Boss.CurrentHp -= Random.Range(PlayerPower - 1, PlayerPower + 2);
                            break;
                        case Attack_HUD_Objects.Slingshot:
                            break;
                        default:
                            break;
                    }
                    AuSource1.PlayOneShot(HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }
                StaminaConsumeOnTypeM();
                break;
        }
    }
    /// <summary>
    /// Charges AttackStaminaConsume for the selected weapon only when OverCheckIfCanAttack accepts
    /// that weapon's setting. No weapon selected charges nothing.
    /// </summary>
    void StaminaConsumeOnTypeM()
    {
        switch (Attack_HUD_Select)
        {
            case Attack_HUD_Objects.Hammer:
                // Each weapon reads its own entry in Values (22 hammer, 20 sword, 21 slingshot).
                // Mathf.RoundToInt rounds half to even, so 2.5 gives 2 and 3.5 gives 4.
                if (OverCheckIfCanAttack(Mathf.RoundToInt(Values[22].ParamValue))) { CurrStamina -= AttackStaminaConsume; }
                break;
            case Attack_HUD_Objects.Sword:
                if (OverCheckIfCanAttack(Mathf.RoundToInt(Values[20].ParamValue))) { CurrStamina -= AttackStaminaConsume; }
                break;
            case Attack_HUD_Objects.Slingshot:
                if (OverCheckIfCanAttack(Mathf.RoundToInt(Values[21].ParamValue))) { CurrStamina -= AttackStaminaConsume; }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Shakes the player sideways around CharacterX, alternating between minus and plus recoverDiff
    /// eight times at 0.04 s each, about 0.32 s of scaled time in total. Y and Z are read fresh on
    /// every step, so vertical and depth movement during the shake is kept. It must be started as a
    /// coroutine for the waits to take effect.
    /// </summary>
    IEnumerator FacePlantingRutine(float CharacterX)
    {
        //1
        transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the shake at this step.
        yield return new WaitForSeconds(0.04f);
        //2
        transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        //3
        transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        //4
        transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        //5
        transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        //6
        transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        //7
        transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        //8
        transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.04f);
        // Clearing recovering only after the last step keeps the player in recovery for the whole
        // shake; the press counter advances once per finished shake.
        recovering = false;
        ButtonPresses++;
    }
    /// <summary>
    /// Places and fires the shared spark effect on the side of Target that faces the player, with a
    /// random tint.
    /// </summary>
    void SparksHitsMethod(GameObject Target)
    {
        if (Target.transform.position.x > transform.position.x)
        {
            // With the target to the player's right, the sparks sit SparksXoff to the target's
            // left and turn 270 degrees about Y to face back toward the player. The z offset of
            // 0.1 puts them just in front of the target along Z.
            SparksEffect.transform.position = new Vector3(Target.transform.position.x - SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
            SparksEffect.transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else
        {
            SparksEffect.transform.position = new Vector3(Target.transform.position.x + SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
            SparksEffect.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        // Each channel is drawn on its own between the matching channels of the two colours, so
        // the tint can be a mix neither colour contains. Alpha stays fixed at 1.
        float red = (Random.Range(SparksColor1.r, SparksColor2.r));
        float green = (Random.Range(SparksColor1.g, SparksColor2.g));
        float blue = (Random.Range(SparksColor1.b, SparksColor2.b));
        SparkEffectLight.color = new Color(red, green, blue, 1);
        SparkEffectLight.intensity = SparksLightIntent;
        SparksParticles.Play();
    }

    /// <summary>
    /// Public overload with the same placement and tint, which also plays SpecialSound through
    /// Trackingtong's secondary one-shot.
    /// </summary>
    public void SparksHitsMethod(GameObject Target, AudioClip SpecialSound)
    {
        if (Target.transform.position.x > transform.position.x)
        {
            SparksEffect.transform.position = new Vector3(Target.transform.position.x - SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
            SparksEffect.transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else
        {
            SparksEffect.transform.position = new Vector3(Target.transform.position.x + SparksXoff, Target.transform.position.y, Target.transform.position.z - 0.1f);
            SparksEffect.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
        float red = (Random.Range(SparksColor1.r, SparksColor2.r));
        float green = (Random.Range(SparksColor1.g, SparksColor2.g));
        float blue = (Random.Range(SparksColor1.b, SparksColor2.b));
        SparkEffectLight.color = new Color(red, green, blue, 1);
        SparkEffectLight.intensity = SparksLightIntent;
        SparksParticles.Play();

        Trackingtong.PlayOneShotOnSecondary(SpecialSound);
    }
    /// <summary>
    /// Ends a failed engagement: it frees the touched enemy, shows the miss and returns the player
    /// state to Exploring.
    /// </summary>
    void MissFoughtMethod()
    {
        if (TouchedEnemy != null)
        {
            // Clears both combat flags and re-enables the enemy's box collider, so it can be
            // touched and engaged again. Each part is skipped when the component is absent.
            if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) { TouchedEnemy.GetComponent<EnemyHealthPointsScript>().InCombat = false; TouchedEnemy.GetComponent<EnemyHealthPointsScript>().Shielded = false; }
            if (TouchedEnemy.GetComponent<BoxCollider>()) { TouchedEnemy.GetComponent<BoxCollider>().enabled = true; }
        }
        MissShowingM();
        Over_State = Player_States.Exploring;
    }

    /// <summary>
    /// Probes toward the side where an enemy was flagged and, when nothing fightable is there,
    /// starts the miss check.
    /// </summary>
    void StartAttackRayDetectionM()
    {
        CombatRayFoundType ThingFound = CombatRayFoundType.Enemy;
        Vector3 EnemDir = new Vector3();
        // EnemyLeft is tested second, so when both flags are set the ray goes left. With neither
        // set, the direction stays a zero vector.
        if (EnemyRight) { EnemDir = transform.right; }
        if (EnemyLeft) { EnemDir = -transform.right; }

        // The ray length comes from Values[41] and only layers in EnemMask are considered. The
        // result is stored in the shared `hit` for later use.
        if (Physics.Raycast(transform.position, EnemDir, out hit, Values[41].ParamValue, EnemMask))
        {
            if (hit.collider.tag == "Enemy") //if detected enemy
            {
                // These checks do not stop at the first match, so a later one overrides an earlier
                // one: a DuroWallScr outranks a boss, and a boss outranks an ordinary enemy. An
                // Enemy-tagged collider with none of them stays Enemy.
                if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>()) { ThingFound = CombatRayFoundType.Enemy; }
                if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>()) { ThingFound = CombatRayFoundType.Boss; }
                if (hit.collider.gameObject.GetComponent<DuroWallScr>())
                {
                    // The wall object is kept in FoundOther only in this probe;
                    // MainFightCommandMethod classifies walls without storing them.
                    FoundOther = hit.collider.gameObject;
                    ThingFound = CombatRayFoundType.Other;
                }
            }
            if (hit.collider.tag == "Shield")
            {
                ThingFound = CombatRayFoundType.Shield;
            }
            // Any tag other than Enemy or Shield makes the hit a non-combatant.
            if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
            {
                ThingFound = CombatRayFoundType.NonCombatant;
            }
        }
        else
        {
            ThingFound = CombatRayFoundType.None;
        }
        // Enemy, Boss, Other and Shield results end here without further action; only an empty or
        // non-combatant hit leads to the miss check.
        if (ThingFound == CombatRayFoundType.NonCombatant || ThingFound == CombatRayFoundType.None)
        {
            CheckEnemyStateForMissFought();
        }
    }
    /// <summary>
    /// Handles one fight input. It casts toward WhereTo, sorts the hit in the same order as
    /// StartAttackRayDetectionM, plays the attack clip and hands the result and both sounds to
    /// MakeAttackOnFrameM. The raycast fills the shared `hit` that the later hit handling reads.
    /// </summary>
    public void MainFightCommandMethod(string Anim, LefterRighterter WhereTo, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
    {
        CombatRayFoundType ThingFound = CombatRayFoundType.Enemy;

        Vector3 EnemDir = new Vector3();
        // A WhereTo value other than Left or Right leaves a zero direction.
        if (WhereTo == LefterRighterter.Left) { EnemDir = -transform.right; }
        else if (WhereTo == LefterRighterter.Right) { EnemDir = transform.right; }

        if (Physics.Raycast(transform.position, EnemDir, out hit, Values[41].ParamValue, EnemMask))
        {
            // CastedHit records whether the ray struck anything at all, whatever was hit.
            CastedHit = true;
            if (hit.collider.tag == "Enemy") //if detected enemy
            {
                if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>()) { ThingFound = CombatRayFoundType.Enemy; }
                if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>()) { ThingFound = CombatRayFoundType.Boss; }
                // Unlike StartAttackRayDetectionM, this marks the wall as Other without storing it
                // in FoundOther.
                if (hit.collider.gameObject.GetComponent<DuroWallScr>()) { ThingFound = CombatRayFoundType.Other; }
            }
            if (hit.collider.tag == "Shield")
            {
                ThingFound = CombatRayFoundType.Shield;
            }
            if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
            {
                ThingFound = CombatRayFoundType.NonCombatant;
            }
        }
        else
        {
            CastedHit = false;
            ThingFound = CombatRayFoundType.None;
        }
        // The clip starts before MakeAttackOnFrameM receives the classification.
        Animatrix.Play(Anim);
        MakeAttackOnFrameM(ThingFound, EnemyHitSound, ShieldHitSound);
        // Plain assignment replaces any earlier completion handler with AttackCompleteDelgate
        // instead of adding to it.
        Animatrix.AnimationCompleted = AttackCompleteDelgate;
    }

    /// <summary>
    /// Recasts the attack ray in a caller-given direction only to refresh the shared `hit`, using
    /// the same range and layer mask as the fight command.
    /// </summary>
    public void CastHitM(Vector3 Dir)
    {
        Vector3 EnemDir;
        EnemDir = new Vector3();

        EnemDir = Dir;
        // The bool result is discarded, so callers read `hit` directly.
        Physics.Raycast(transform.position, EnemDir, out hit, Values[41].ParamValue, EnemMask);
    }
}
