/*
 * Applies one player hit to a boss. NewBossHittingMethod switches on the boss's TypesOfBosses
 * value, then on UseBeat, then on whether BeatBox.Beated is false with NotesCounter below 10, and
 * finally on the weapon in Attack_HUD_Select. Damaging paths subtract from Boss.CurrentHp either
 * Damert as given or a value built from AttackRounderM. They then hand HitSound and AuSource1 to
 * Trackingtong.Testtem, spawn effects through AttackEffectsMethod, AttackEffectsMetho2 or
 * NotesEffectsMethod, and in many paths call NoteSoundsResetter. The method reads shared class
 * state (hit, TouchedEnemy, UseBeat, BeatBox, NotesCounter, Attack_HUD_Select), so those fields
 * must already describe the current hit before it is called. Some bosses add their own reaction:
 * GrayKid blocks while Defending, TheBoss cuts on-beat damage while defending in phase 0,
 * TheEndsMan takes damage only from the Lance when raised, and KnightPiece parts animate through
 * GregPieceDamageAnim.
 */
using UnityEngine;
using System;




public partial class Explore_Movement : MonoBehaviour
{
    /// <summary>
    /// Damert is the base damage. It is subtracted unchanged whenever UseBeat is off, and also in
    /// the UseBeat branch where BeatBox.Beated is false and NotesCounter is below 10. In the
    /// remaining UseBeat branch it is passed through AttackRounderM first. Nothing in this method
    /// clamps CurrentHp, so the value can go below zero here. The effect target comes from the hit
    /// field for most bosses but from TouchedEnemy for KnightPiece and TheEndsMan.
    /// </summary>
    void NewBossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound, int Damert)
    {


        // Boss.Boss selects the per-boss rules. The switch has no default, so a type without a
        // case gets no damage, sound or effect.
        switch (Boss.Boss)
        {
            case BossHealthPointsScript.TypesOfBosses.MothQueen:

                // UseBeat chooses between the two timing branches and the plain branch at the
                // bottom of this case.
                if (UseBeat)
                {
                    // Every boss that uses UseBeat applies this same test. The first branch runs
                    // only while BeatBox.Beated is false and NotesCounter is under 10; if Beated
                    // is true or NotesCounter reaches 10, the else branch with AttackRounderM
                    // damage and NotesEffectsMethod runs instead. Example: NotesCounter 9 with
                    // Beated false takes this branch, while NotesCounter 10 does not.
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        // All three weapon arms subtract the same Damert here. The split only
                        // matters for bosses where one weapon also triggers an animation call.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else
                        {
                            Boss.CurrentHp -= Damert;
                        }

                        // The hit sound goes through Trackingtong.Testtem together with AuSource1.
                        // The GrayKid block path further down instead calls PlayOneShot directly.
                        Trackingtong.Testtem(AuSource1, HitSound);

                        // The effect takes the struck collider's x and z but this object's own y,
                        // so it appears at player height rather than at the collider's pivot
                        // height. Example: a collider object at (4, 10, 2) with the player at y 1
                        // gives (4, 1, 2).
                        AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                        // For MothQueen, NoteSoundsResetter runs in this branch and in the
                        // UseBeat-off branch, but not in the AttackRounderM branch below.
                        NoteSoundsResetter();

                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            // AttackRounderM receives the base value, and its result, not Damert,
                            // is what comes off CurrentHp in this branch.
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            // Unity's integer Random.Range includes the lower bound and excludes
                            // the upper one. The sword therefore deals from AttackRounderM(Damert
                            // + 1) up to one less than AttackRounderM(Damert + 2). Example: if
                            // those calls return 6 and 8, the damage is 6 or 7; if both return the
                            // same value, that value is dealt.
                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                        }
                        else
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        Trackingtong.Testtem(AuSource1, HitSound);

                        // NotesEffectsMethod replaces AttackEffectsMethod here and receives the
                        // same target and player-height position.
                        NotesEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    }
                }
                else
                {
                    // Without UseBeat there is no final else arm, so a weapon other than Hammer or
                    // Sword deals no damage to this boss. Sound, effects and NoteSoundsResetter
                    // still run.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        Boss.CurrentHp -= Damert;

                    }
                    Trackingtong.Testtem(AuSource1, HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    NoteSoundsResetter();
                }

                break;
            // GrayKid's whole damage path depends on Defending. While Defending is set, no HP is
            // taken and the block reaction below runs instead.
            case BossHealthPointsScript.TypesOfBosses.GrayKid:
                if (!Boss.Defending)
                {
                    // When GrayKid is not defending, it follows the same timing split as
                    // MothQueen, with a damage animation added on the third weapon arm.
                    if (UseBeat)
                    {
                        if (!BeatBox.Beated && NotesCounter < 10)
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            else
                            {
                                // Only a weapon other than Hammer or Sword triggers
                                // GrayKidFightScript.DoDamageAnimsM, after HP is lowered. Hammer
                                // and Sword hits change HP without that call.
                                Boss.CurrentHp -= Damert;
                                Boss.GetComponent<GrayKidFightScript>().DoDamageAnimsM();
                            }

                            Trackingtong.Testtem(AuSource1, HitSound);

                            AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                            NoteSoundsResetter();

                        }
                        else
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {

                                Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                            }
                            else
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                                Boss.GetComponent<GrayKidFightScript>().DoDamageAnimsM();
                            }

                            Trackingtong.Testtem(AuSource1, HitSound);
                            // As in the other bosses, this rounded branch does not call
                            // NoteSoundsResetter.
                            NotesEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);
                        }
                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else
                        {
                            Boss.CurrentHp -= Damert;
                            Boss.GetComponent<GrayKidFightScript>().DoDamageAnimsM();
                        }


                        Trackingtong.Testtem(AuSource1, HitSound);

                        AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                        NoteSoundsResetter();
                    }

                }
                else if (Boss.Defending)
                {
                    // A blocked hit. Sword and Hammer each play a fixed clip from CharacterSounds
                    // (indexes 6 and 8) directly on AuSource1, while any other weapon runs
                    // DoBlockingAnimsM instead. None of the three reduces HP.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        AuSource1.PlayOneShot(CharacterSounds[6].Clip);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        AuSource1.PlayOneShot(CharacterSounds[8].Clip);
                    }
                    else
                    {
                        Boss.GetComponent<GrayKidFightScript>().DoBlockingAnimsM();
                    }

                    // The null check lets a boss with no Sparks object skip this step, and the
                    // activeInHierarchy check avoids re-enabling an object that is already active.
                    if (Boss.Sparks != null && !Boss.Sparks.activeInHierarchy)
                    {
                        Boss.Sparks.SetActive(true);
                    }

                    // NoteSoundsResetter still runs on a block, so a blocked hit ends the same way
                    // as an on-time hit or a UseBeat-off hit.
                    NoteSoundsResetter();
                }
                break;
            // ZombieKnight and GhostKnight share one structure. The Lance arm adds the boss's own
            // DamageMaker call, and outside the NotesEffectsMethod branch the effects use
            // AttackEffectsMetho2 instead of AttackEffectsMethod.
            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                if (UseBeat)
                {
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        // A weapon other than Hammer, Sword or Lance matches no arm here, so it
                        // deals no damage to this boss, though sound and effects still follow.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= Damert;
                            // GetComponent on Boss searches Boss's own GameObject, so
                            // ZombGregFightScript must sit on the same GameObject as
                            // BossHealthPointsScript or this call fails.
                            Boss.GetComponent<ZombGregFightScript>().DamageMaker();
                        }

                        Trackingtong.Testtem(AuSource1, HitSound);

                        AttackEffectsMetho2(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                        NoteSoundsResetter();

                    }
                    else
                    {
                        // In the rounded branch the Lance still triggers DamageMaker, after the
                        // AttackRounderM value has been taken off.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                            Boss.GetComponent<ZombGregFightScript>().DamageMaker();
                        }

                        Trackingtong.Testtem(AuSource1, HitSound);

                        NotesEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    }
                }
                else
                {
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                    {
                        Boss.CurrentHp -= (Damert);
                        Boss.GetComponent<ZombGregFightScript>().DamageMaker();
                    }
                    Trackingtong.Testtem(AuSource1, HitSound);

                    AttackEffectsMetho2(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    NoteSoundsResetter();
                }

                break;

            // GhostKnight mirrors ZombieKnight, except that the Lance reaction comes from
            // GhostGregFightScript.
            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                if (UseBeat)
                {
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= Damert;
                            // GhostGregFightScript must likewise be on the boss's GameObject for a
                            // Lance hit to reach DamageMaker.
                            Boss.GetComponent<GhostGregFightScript>().DamageMaker();
                        }

                        Trackingtong.Testtem(AuSource1, HitSound);

                        AttackEffectsMetho2(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                        NoteSoundsResetter();

                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                            Boss.GetComponent<GhostGregFightScript>().DamageMaker();
                        }

                        Trackingtong.Testtem(AuSource1, HitSound);

                        NotesEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);
                    }
                }
                else
                {
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                    {
                        Boss.CurrentHp -= (Damert);
                        Boss.GetComponent<GhostGregFightScript>().DamageMaker();
                    }
                    Trackingtong.Testtem(AuSource1, HitSound);

                    AttackEffectsMetho2(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    NoteSoundsResetter();
                }
                break;
            // For KnightPiece, damage goes to Boss, effects are placed on TouchedEnemy (the piece
            // actually struck), and the Lance animation goes to Boss.gameObject through
            // GregPieceDamageAnim.
            case BossHealthPointsScript.TypesOfBosses.KnightPiece:
                // Only sword hits get the height check below. Every other weapon skips to the
                // outer else and always reaches the damage code.
                if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                {

                    // Arm pieces are the only ones that can make a sword hit miss. Sword hits on
                    // other pieces take the usual damage.
                    if (TouchedEnemy.GetComponent<GranGregArm>())
                    {
                        // A miss happens when the arm's box collider starts more than 0.025 above
                        // the top of this object's collider. Example: arm min y 2.0 and player max
                        // y 1.97 give 1.995, which is below 2.0, so MissShowingM runs and no HP
                        // change, sound or NoteSoundsResetter follows. With player max y 1.98 the
                        // sum is 2.005 and the hit lands.
                        if (TouchedEnemy.GetComponent<BoxCollider>().bounds.min.y > GetComponent<Collider>().bounds.max.y + 0.025)
                        {
                            MissShowingM();
                        }
                        else
                        {
                            if (UseBeat)
                            {
                                if (!BeatBox.Beated && NotesCounter < 10)
                                {
                                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                                    {
                                        Boss.CurrentHp -= Damert;
                                    }
                                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                                    {
                                        Boss.CurrentHp -= Damert;
                                    }
                                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                                    {
                                        Boss.CurrentHp -= Damert;
                                        // GregPieceDamageAnim is given the Boss object, not
                                        // TouchedEnemy, so the animation plays on whichever
                                        // GranGreg component sits on the boss's own GameObject.
                                        GregPieceDamageAnim(Boss.gameObject);
                                    }

                                    Trackingtong.Testtem(AuSource1, HitSound);

                                    // The effect target here is TouchedEnemy, using its x and z
                                    // with this object's y, rather than the hit collider used by
                                    // most other bosses.
                                    AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);

                                    NoteSoundsResetter();

                                }
                                else
                                {
                                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                                    {
                                        Boss.CurrentHp -= AttackRounderM(Damert);
                                    }
                                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                                    {

                                        Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                                    }
                                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                                    {
                                        Boss.CurrentHp -= AttackRounderM(Damert);
                                        GregPieceDamageAnim(Boss.gameObject);
                                    }

                                    Trackingtong.Testtem(AuSource1, HitSound);

                                    NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);


                                }
                            }
                            else
                            {
                                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                                {
                                    Boss.CurrentHp -= (Damert);
                                }
                                else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                                {
                                    Boss.CurrentHp -= (Damert);
                                }
                                else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                                {
                                    Boss.CurrentHp -= (Damert);
                                    GregPieceDamageAnim(Boss.gameObject);
                                }
                                Trackingtong.Testtem(AuSource1, HitSound);

                                AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);

                                NoteSoundsResetter();

                            }

                        }

                    }
                    else
                    {
                        // A sword hit on a piece that is not an arm follows the same timing and
                        // damage rules as any other weapon.
                        if (UseBeat)
                        {

                            if (!BeatBox.Beated && NotesCounter < 10)
                            {
                                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                                {
                                    Boss.CurrentHp -= Damert;
                                }
                                else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                                {
                                    Boss.CurrentHp -= Damert;
                                }
                                else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                                {
                                    Boss.CurrentHp -= Damert;
                                    GregPieceDamageAnim(Boss.gameObject);
                                }

                                Trackingtong.Testtem(AuSource1, HitSound);

                                AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);

                                NoteSoundsResetter();

                            }
                            else
                            {
                                if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                                {
                                    Boss.CurrentHp -= AttackRounderM(Damert);
                                }
                                else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                                {

                                    Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                                }
                                else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                                {
                                    Boss.CurrentHp -= AttackRounderM(Damert);
                                    GregPieceDamageAnim(Boss.gameObject);
                                }

                                Trackingtong.Testtem(AuSource1, HitSound);

                                NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                            }
                        }
                        else
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= (Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                Boss.CurrentHp -= (Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                Boss.CurrentHp -= (Damert);
                                GregPieceDamageAnim(Boss.gameObject);
                            }
                            Trackingtong.Testtem(AuSource1, HitSound);

                            AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);

                            NoteSoundsResetter();

                        }
                    }
                }

                else
                {
                    // For weapons other than the sword there is no height test, so Hammer and
                    // Lance hits on any piece always reach the damage code.
                    if (UseBeat)
                    {
                        if (!BeatBox.Beated && NotesCounter < 10)
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                Boss.CurrentHp -= Damert;
                                GregPieceDamageAnim(Boss.gameObject);
                            }

                            Trackingtong.Testtem(AuSource1, HitSound);

                            AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
                            NoteSoundsResetter();

                        }
                        else
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {

                                Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                                GregPieceDamageAnim(Boss.gameObject);
                            }

                            Trackingtong.Testtem(AuSource1, HitSound);

                            NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);

                        }
                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= (Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= (Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= (Damert);
                            GregPieceDamageAnim(Boss.gameObject);
                        }
                        Trackingtong.Testtem(AuSource1, HitSound);

                        AttackEffectsMetho2(TouchedEnemy, new Vector3(TouchedEnemy.transform.position.x, transform.position.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);

                        NoteSoundsResetter();

                    }
                }
                break;
            // ElFuegoDragon has no boss-specific reaction; it differs from the others only in
            // where the on-time effect is placed.
            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                if (UseBeat)
                {
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Damert;
                        }


                        Trackingtong.Testtem(AuSource1, HitSound);

                        // Here the effect goes at hit.point, the contact spot stored in the hit
                        // field, instead of the player-height position used in the dragon's other
                        // branches.
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                        }

                        Trackingtong.Testtem(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);
                    }

                }
                else
                {
                    // With UseBeat off, all three weapons take Damert, and the effect falls back
                    // to the player-height position rather than hit.point.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                    {
                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Damert;
                    }



                    Trackingtong.Testtem(AuSource1, HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                break;

            // TheBoss collects damage into damTemp first, so the Defending rule can scale it once
            // at the end of the UseBeat path.
            case BossHealthPointsScript.TypesOfBosses.TheBoss:
                // damTemp starts at zero, so in the UseBeat path a weapon other than Hammer, Lance
                // or Sword leaves HP unchanged.
                int damTemp = 0;
                if (UseBeat)
                {
                    if (!BeatBox.Beated && NotesCounter < 10)
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            damTemp = Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            damTemp = Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            damTemp = Damert;
                        }
                        // Unlike the other bosses, sound and effects run before the HP change
                        // here, because damage is applied only after both timing branches merge.
                        Trackingtong.Testtem(AuSource1, HitSound);

                        AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                        NoteSoundsResetter();

                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {
                            damTemp = AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                        {
                            damTemp = AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            // Sword damage is drawn from the same random range as elsewhere, but
                            // it is stored in damTemp so it can still be quartered below.
                            damTemp = UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                        }
                        Trackingtong.Testtem(AuSource1, HitSound);

                        NotesEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    }

                    // While Defending, and only when MrStitchesSackFigthScr.Phase is 0, damage is
                    // quartered with integer division, which rounds down: 10 gives 2, 7 gives 1,
                    // and 3 gives 0. In other phases, or when the boss is not defending, damTemp
                    // is taken in full.
                    if (Boss.Defending)
                    {
                        if (Boss.GetComponent<MrStitchesSackFigthScr>().Phase == 0)
                            Boss.CurrentHp -= damTemp / 4;
                        else Boss.CurrentHp -= damTemp;
                    }
                    else
                    {
                        Boss.CurrentHp -= damTemp;
                    }
                }
                else
                {
                    // With UseBeat off, TheBoss ignores Defending and Phase and takes the full
                    // Damert.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= (Damert);
                    }

                    Trackingtong.Testtem(AuSource1, HitSound);

                    AttackEffectsMethod(hit.collider.gameObject, new Vector3(hit.collider.gameObject.transform.position.x, transform.position.y, hit.collider.gameObject.transform.position.z), Attack_HUD_Select, true);

                    NoteSoundsResetter();
                }
                break;
            // TheEndsMan's UseBeat path first checks whether TouchedEnemy is more than 0.5 units
            // above this object. The UseBeat-off path has no height check and always applies
            // Damert.
            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                if (UseBeat)
                {
                    // Example: a player at y 2.4 gives a threshold of 2.9, so a touched object at
                    // y 3.0 counts as raised and only the Lance can hurt it. With the player at y
                    // 2.6 the threshold is 3.1, and the same object takes the normal branch below.
                    if (TouchedEnemy.transform.position.y > transform.position.y + .5f) {
                        if (!BeatBox.Beated && NotesCounter < 10)
                        {
                            // In the raised case, Hammer and Sword call
                            // CheckEnemyStateForMissFought instead of dealing damage. No branch in
                            // the raised case plays the hit sound, spawns effects or calls
                            // NoteSoundsResetter, even for a Lance hit.
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                CheckEnemyStateForMissFought();
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                CheckEnemyStateForMissFought();
                            }
                        }
                        else
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                CheckEnemyStateForMissFought();
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                // An off-beat Lance hit on a raised target uses AttackRounderM
                                // like the other rounded branches. The sword's random range never
                                // applies here, because the sword never damages a raised target.
                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                CheckEnemyStateForMissFought();
                            }
                        }
                    }
                    else
                    {
                        if (!BeatBox.Beated && NotesCounter < 10)
                        {
                            // The Hammer check is a separate if, apart from the Lance/Sword chain.
                            // A selection matches at most one of them, so each weapon still
                            // subtracts Damert once.
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                Boss.CurrentHp -= Damert;
                            }
                            Trackingtong.Testtem(AuSource1, HitSound);

                            // Effects for TheEndsMan use TouchedEnemy's own position, including
                            // its y, rather than the player-height position.
                            AttackEffectsMethod(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);

                            NoteSoundsResetter();

                        }
                        else
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {

                                Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));

                            }
                            Trackingtong.Testtem(AuSource1, HitSound);

                            NotesEffectsMethod(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);

                        }
                    }




                }
                else
                {
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Lance)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= (Damert);
                    }
                    Trackingtong.Testtem(AuSource1, HitSound);

                    AttackEffectsMethod(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);

                    NoteSoundsResetter();

                }
                break;



            // Abomination has a case with an empty body, so hits on it change nothing through this
            // method.
            case BossHealthPointsScript.TypesOfBosses.Abomination:
                break;
        }
    }

    /// <summary>
    /// Picks the first GranGreg part component found on Objt, checking in the order Arm, Leg,
    /// Torso, Lance, Head, and calls its MakeDamageM. An object that carries several of these
    /// triggers only the first one, and an object with none is left unchanged.
    /// </summary>
    void GregPieceDamageAnim(GameObject Objt)
    {
        // GetComponent returns null when the component is missing, and a Unity object converts to
        // false in an if, so each test checks for presence before a second lookup fetches the same
        // component to call it.
        if (Objt.GetComponent<GranGregArm>())
        {
            Objt.GetComponent<GranGregArm>().MakeDamageM();
        }
        else if (Objt.GetComponent<GranGregLeg>())
        {
            Objt.GetComponent<GranGregLeg>().MakeDamageM();
        }
        else if (Objt.GetComponent<GranGregTorso>())
        {
            Objt.GetComponent<GranGregTorso>().MakeDamageM();

        }
        else if (Objt.GetComponent<GranGregLance>())
        {
            Objt.GetComponent<GranGregLance>().MakeDamageM();
        }
        else if (Objt.GetComponent<GranGregHead>())
        {
            Objt.GetComponent<GranGregHead>().MakeDamageM();
        }
    }
}
