/*
 * Serializable record that ties one player status to its particles, wait time, damage and color.
 */
using UnityEngine;

[System.Serializable]
public class StatusesBuilder
{
    public PlayerHeatlhScript.Statuses Status;
    public GameObject StatusParticles;
    public float StatusWaitTime;
    
    public int StatusDamage;
    public Color StatusColor;
}
