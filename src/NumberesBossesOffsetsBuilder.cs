/*
 * Serializable record that pairs an enemy name and a boss type with a Vector3 offset.
 */
using UnityEngine;

[System.Serializable]
public class NumberesBossesOffsetsBuilder
{
    public string Enemy;
    public Vector3 Offset;
    public BossHealthPointsScript.TypesOfBosses Type;
}
