/*
 * Serializable entry pairing an enemy name with two offsets and type.
 */
using UnityEngine;

[System.Serializable]
public class NumberersEnemyOffsetsBuilder
{
	public string Enemy;
	public Vector3 Offset;
	public Vector3 BallonOffset;
	public EnemyHealthPointsScript.TypesOfEnemies Type;
}
