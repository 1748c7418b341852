/*
 * Holds the settings of one enemy attack: an animation name for each phase, the frame where damage
 * lands, damage and status with its chance, stamina returned on a miss, and the player battle
 * states the attack can reach. The copy constructor duplicates every field, so one template can be
 * turned into separate attack objects.
 */
using UnityEngine;
[System.Serializable]
public class StitchesAttacksBuilder
{
    public enum TypesOfAttack
    {
        PlainAttack,
        VulnerabilityAttack,
        ExpulsionAttack,
        ComboAttack,
    }
    public string AttackPrepAnim = "";
    public string AttackAnim = "";
    public string AttackSuccessAnim = "";
    public string AttackFailAnims = "";
    public string AttackRecoveryAnim = "";
    public bool Hitted = false;
    public int AnimDamageFrame = 0;
    public TypesOfAttack TypeOfAttack = TypesOfAttack.PlainAttack;
    public int Damage = 0;
    public float StaminaRestoreOnMiss = 0;
    public PlayerHeatlhScript.Statuses AttackType = PlayerHeatlhScript.Statuses.Normal;
    public int StatusChance = 0;

    /// <summary>
    /// Starts as an empty array, so an attack with no entries lists no battle state it can reach.
    /// </summary>
    public Explore_Movement.PlayerBattleStates[] AreasOfHit = new Explore_Movement.PlayerBattleStates[0];

    public StitchesAttacksBuilder()
    {
    }

    public StitchesAttacksBuilder(StitchesAttacksBuilder Duppler)
    {
        AttackPrepAnim = Duppler.AttackPrepAnim;
        AttackAnim = Duppler.AttackAnim;
        AttackSuccessAnim = Duppler.AttackSuccessAnim;
        AttackFailAnims = Duppler.AttackFailAnims;
        AttackRecoveryAnim = Duppler.AttackRecoveryAnim;
        Hitted = Duppler.Hitted;
        AnimDamageFrame = Duppler.AnimDamageFrame;
        TypeOfAttack = Duppler.TypeOfAttack;
        Damage = Duppler.Damage;
        StaminaRestoreOnMiss = Duppler.StaminaRestoreOnMiss;
        AttackType = Duppler.AttackType;
        StatusChance = Duppler.StatusChance;
        // The array reference is shared, not cloned: both objects point to the same AreasOfHit, so
        // changing an element through one changes the other.
        AreasOfHit = Duppler.AreasOfHit;
    }
}
