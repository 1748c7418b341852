/*
 * The same camera settings keyed by boss type, without a combat leave distance.
 */
using UnityEngine;
[System.Serializable]
public class CameraValuesHolder2
{
    public BossHealthPointsScript.TypesOfBosses BossType;
    public float CameraSizer;
    public float CameraHeighter;
    public Vector3 PlayerOffset;
    public Character_Follow.FightCameraModes FightMode;
}
