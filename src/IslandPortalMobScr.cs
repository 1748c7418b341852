/*
 * Animates a creature that switches between normal and carrying animations depending on whether
 * the player stands on top of it. Each frame, once a player object has been found, it tests the
 * player's position against two thresholds in Values, applies facing from LookingAt, and plays the
 * clip chosen by carry state and AnimState, always indexed with the same Selektor. Nothing in this
 * class changes LookingAt or AnimState after Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class IslandPortalMobScr : MonoBehaviour
{
    public enum Directions { LookingAtRight, LookingAtLeft };
    public enum MoveStates { Idle, Walking, Leaving };
    public enum SwitchStates { NonCarrying, Carrying };

    GameObject Players;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;

    /// <summary>
    /// One index shared by all four animation arrays, so each array needs an entry at every index
    /// it can take; unequal lengths throw IndexOutOfRangeException.
    /// </summary>
    public int Selektor;
    public string[] NormalIdleAnims;
    public string[] NormalWalkAnims;
    public string[] CarryIdleAnims;
    public string[] CarryWalkAnims;

    public Directions LookingAt;
    public SwitchStates SwitchState;
    public MoveStates AnimState;


    /// <summary>
    /// Values[0] is the maximum distance and Values[1] the minimum height above the creature for
    /// carrying; at least two entries are required.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();


    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();

        Selektor = Trackingtong.RandomizerMethod(NormalIdleAnims.Length, 0, NormalIdleAnims.Length * 2000, 0);
        LookingAt = Directions.LookingAtRight;
        SwitchState = SwitchStates.NonCarrying;
        AnimState = MoveStates.Idle;
    }

    void Update()
    {        
        UberM();
    }

    void UberM()
    {
        // Until a player is found, nothing else runs, so no animation or flip is applied.
        if(Players == null)
        {
            Players = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            CarryDetectionM();
            SpriteFlippingM();
            AnimSelekPLay();
        }   
    }

    void AnimSelekPLay()
    {
        switch (SwitchState)
        {
            case SwitchStates.NonCarrying:
                {
                    switch (AnimState)
                    {
                        case MoveStates.Idle:
                            {
                                MakeAnimPlayM(NormalIdleAnims);
                            }
                            break;
                        case MoveStates.Walking:
                            {
                                MakeAnimPlayM(NormalWalkAnims);
                            }
                            break;
                        // Leaving reuses the walk clips; it differs only in that SpriteFlippingM
                        // leaves the facing untouched.
                        case MoveStates.Leaving:
                            {
                                MakeAnimPlayM(NormalWalkAnims);
                            }
                            break;
                    }
                }
                break;
            case SwitchStates.Carrying:
                {
                    switch (AnimState)
                    {
                        case MoveStates.Idle:
                            {
                                MakeAnimPlayM(CarryIdleAnims);
                            }
                            break;
                        case MoveStates.Walking:
                            {
                                MakeAnimPlayM(CarryWalkAnims);
                            }
                            break;
                        case MoveStates.Leaving:
                            {
                                MakeAnimPlayM(CarryWalkAnims);
                            }
                            break;
                    }
                }
                break;
        }
    }

    void MakeAnimPlayM(string[] AnimsArr)
    {
        Trackingtong.MakeAnimPlay(Minator, AnimsArr[Selektor]);
    }

    void SpriteFlippingM()
    {
        if(AnimState != MoveStates.Leaving)
        {
            switch (LookingAt)
            {
                // Facing right means FlipX true.
                case Directions.LookingAtRight:
                    {
                        MakeSpritter(true);
                    }
                    break;
                case Directions.LookingAtLeft:
                    {
                        MakeSpritter(false);
                    }
                    break;
            }
        }
    }

    void MakeSpritter(bool Flipper)
    {
        if(Spritter.FlipX != Flipper)
        {
            Spritter.FlipX = Flipper;
        }
    }

    void CarryDetectionM()
    {
        // The player's position gets the creature's z, so the distance is measured in the x-y
        // plane only.
        Vector3 PlayerPos = new Vector3(Players.transform.position.x, Players.transform.position.y, transform.position.z);
        // Example: with Values 1.5 and 0.3 and the creature at y 2, a player 1.2 away at y 2.4
        // passes (2.4 ≥ 2.3) and counts as carried; at y 2.2 it does not.
        if (Vector3.Distance(transform.position, PlayerPos) <= Values[0].ParamValue && PlayerPos.y >= transform.position.y + Values[1].ParamValue)
        {
            MakeSwitchState(SwitchStates.Carrying);
        }
        else
        {
            MakeSwitchState(SwitchStates.NonCarrying);
        }
    }

    void MakeSwitchState(SwitchStates MakeState)
    {
        if(SwitchState != MakeState)
        {
            SwitchState = MakeState;
        }
    }
}
