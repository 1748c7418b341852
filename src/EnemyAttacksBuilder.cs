/*
 * Serializable description of one enemy attack: wind-up and attack animation names for each
 * facing, hint and attack sounds, and damage with a status and its chance. It also holds stamina
 * values, the battle areas it hits, and the player attacks that cancel or negate it.
 */
using System;
using UnityEngine;
[Serializable]
public class EnemyAttacksBuilder
{
	public string AttackName;

	public string PreAttackAnimLeft;

	public string PreAttackAnimRight;

	public AudioClip HintSound;

	public string AttackAnimLeft;

	public string AttackAnimRight;

	public int AnimDamageFrame;

	public AudioClip AttackSound;

	public EnemyAttacksBuilder.TypesOfAttack TypeOfAttack;

	public int Damage;

	public float StaminaRegenOnMiss;

	public PlayerHeatlhScript.Statuses AttackType;

	public int StatusChance;

	public Explore_Movement.PlayerBattleStates[] AreasOfHit;

	public Explore_Movement.Attack_HUD_Objects[] CancellingAttacks;

	public Explore_Movement.Attack_HUD_Objects[] NegatingAttacks;

	public int StaminaConsume;

	public enum TypesOfAttack
	{
		NormalAttack,
		HeavyAttack
	}
}
