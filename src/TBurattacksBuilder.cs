/*
 * Serializable row describing one attack: its name and animation, its TBurFightManager.Attacks
 * value, five Enables flags, and the TburFightScr state to set.
 */
using System;

[Serializable]
public class TBurattacksBuilder
{
    public string AttackName;
    public string AttackAnim;
    public TBurFightManager.Attacks Attack;
    public bool EnablesWall;
    public bool EnablesCeiling;
    public bool EnablesFloor;
    public bool EnablesTesla;
    public bool EnablesMajor;
    public TburFightScr.Staters TburToState;
}
