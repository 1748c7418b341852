/*
 * Drives a bat-like enemy through its combat cycle and adds two small party ghost states.
 * BattyPreppingM picks an attack and starts its hint, and BattyHintingM fixes a start time in
 * Values[1], an end time in Values[0] and a Top or Bottom path in CurrUpDowPos. The two tackling
 * methods then run each frame, placing the enemy from Time.time alone, and they end in
 * BattyAttackEndCheckM, which returns to prepping or moves to Tired. All state is shared through
 * fields such as Values, PlayerLeft/PlayerRight, StartAttackPos and PlayerStartCombatPos, and
 * callbacks hung on EnemyAnimator.AnimationCompleted move some states forward.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
/// <summary>
/// Sets position and z rotation each frame from the current time alone, so frame rate only changes
/// how often the pose is sampled. It picks the segment that Time.time falls in, between the start
/// time in Values[1] and the end time in Values[0]. Each segment moves between two offsets from
/// PlayerStartCombatPos. The y axis gets its own progress factor, which finishes early by the
/// fraction Values[22] of the segment, so the path bends instead of running straight.
/// </summary>
void BattyLowTackling2M()
{
    var CurrTime = Time.time;
    // Length of the whole attack in seconds. Every segment boundary below is this length scaled by
    // fractions read from Values[18], Values[19] and Values[20].
    var IncRange = Values[0].ParamValue - Values[1].ParamValue;
    float IncreaserNum0 = 0f;

    Vector3 StartPosVal;
    Vector3 EndPosVal;
    var Midder01 = 0f;
    var Midder02 = 0f;
    var Midder03 = 0f;

    // CurrUpDowPos is chosen by BattyHintingM. Any value other than Top or Bottom leaves the enemy
    // untouched, and the attack never ends from here.
    switch(CurrUpDowPos)
    {
        default:
            break;
        case UpperDownerPos.Top:
            // Example: Values[1]=10, IncRange=2, Values[19]=0.5, Values[18]=0.4 and Values[20]=0.6
            // give Midder01=10.6, Midder02=11.0, Midder03=11.4 and EndPoint=11.8. If the end time
            // is 12, the last pose is held from 11.8 until 12.
            Midder01 = Values[1].ParamValue + (IncRange * (Values[19].ParamValue - (Values[18].ParamValue / 2)));
            Midder02 = Midder01 + (IncRange * ((Values[20].ParamValue / 2) - (Values[18].ParamValue / 4)));
            Midder03 = Midder02 + (IncRange * ((Values[20].ParamValue / 2) - (Values[18].ParamValue / 4)));
            var EndPoint = Midder03 + (IncRange * (Values[18].ParamValue / 2));

            // First segment: swoops from where the hint ended (PlayerStartCombatPos +
            // StartAttackPos) onto PlayerStartCombatPos.
            if(CurrTime <= Midder01)
            {
                StartPosVal =  PlayerStartCombatPos + StartAttackPos;
                EndPosVal = PlayerStartCombatPos;
                // With a 0.6 s segment and Values[22]=0.25 this is 0.15, so the y factor reaches 1
                // at 10.45 while x and z keep going until 10.6.
                IncreaserNum0 =(Midder01 - Values[1].ParamValue) * Values[22].ParamValue;
                var XBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01, CurrTime);
                var YBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01 - IncreaserNum0, CurrTime);

                // InverseLerp clamps to 0..1, so y sits at its end value for the rest of the
                // segment once its shorter window has passed.
                this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, XBack01), Mathf.Lerp(StartPosVal.y, EndPosVal.y, YBack01), Mathf.Lerp(StartPosVal.z, EndPosVal.z, XBack01));

                // The side flags are read as a pair. If both are true or both are false, no
                // rotation is applied here and the later segments do not move the enemy at all.
                if(PlayerLeft==true && PlayerRight==false)
                {
                    BattyRottInTackleM(0, -90, XBack01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    BattyRottInTackleM(0, 90, XBack01);
                } 
            } else if(CurrTime > Midder01 && CurrTime <= Midder02)
            {
                // Second segment: moves from the player start to the side and up by half of
                // Values[17] while turning another 90 degrees.
                IncreaserNum0 = (Midder02 - Midder01) * Values[22].ParamValue;
                var XForth01 = Mathf.InverseLerp(Midder01, Midder02, CurrTime);
                var YForth01 = Mathf.InverseLerp(Midder01, Midder02 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    // The y-based factor is passed as LerpX and the x-based one as LerpY, so in
                    // this segment the horizontal move finishes early and the vertical one takes
                    // the full segment.
                    TackleMoverM(Vector3.zero, 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01, XForth01,XForth01);
                    BattyRottInTackleM(-90, -180, XForth01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01, XForth01,XForth01);
                    BattyRottInTackleM(90, 180, XForth01);
                } 
            } else if(CurrTime > Midder02 && CurrTime <= Midder03)
            {
                // Third segment: climbs to straight above the player start at height Values[17],
                // turning through the third quarter turn.
                IncreaserNum0 = (Midder03 - Midder02) * Values[22].ParamValue;
                var XFive01 = Mathf.InverseLerp(Midder02, Midder03, CurrTime);
                var YFive01 = Mathf.InverseLerp(Midder02, Midder03 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    // Here the factors are passed unswapped, so the vertical move finishes early.
                    // The axis that leads alternates from segment to segment, which rounds the
                    // loop.
                    TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(-180, -270, XFive01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(180, 270, XFive01);
                }
            } else if(CurrTime > Midder03) 
            {
                // Last Top segment: no rotation. The enemy moves out to the far side and up to 1.2
                // times Values[17], with all axes sharing one factor. This branch also covers
                // every time after EndPoint, where the clamped factor holds the final pose.
                IncreaserNum0 = (EndPoint - Midder03) * Values[22].ParamValue;
                var XBack02 = Mathf.InverseLerp(Midder03, EndPoint, CurrTime);
                var YBack02 = Mathf.InverseLerp(Midder03, EndPoint - IncreaserNum0, CurrTime);

                 if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(Values[16].ParamValue, Values[17].ParamValue * 1.2f, 0),
                         XBack02 ,XBack02, XBack02);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 1.2f, 0),
                         XBack02 ,XBack02, XBack02);
                }
            }

            // Once the end time in Values[0] has passed, the attack is settled on this frame.
            // Until then the method just keeps placing the enemy.
            if(CurrTime > Values[0].ParamValue)
            {
                // BattyHintingM sets AttackLimiter to 0, so the miss stamina regen only runs if
                // the field is still 0 when the attack ends.
                if(AttackLimiter==0)
                {
                    AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                }
                BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
            }

            break;
        case UpperDownerPos.Bottom:
            // Example: Values[1]=10, IncRange=2, Values[19]=0.4 and Values[20]=0.6 give
            // Midder01=10.4, then quarter steps of 0.3 to 10.7, 11.0, 11.3 and 11.6, and
            // EndPoint2=12.0.
            Midder01 = Values[1].ParamValue + (IncRange * (Values[19].ParamValue / 2));
            Midder02 = Midder01 + (IncRange * (Values[20].ParamValue / 4));
            Midder03 = Midder02 + (IncRange * (Values[20].ParamValue / 4));
            var Midder04 = Midder03 + (IncRange * (Values[20].ParamValue / 4));
            var Midder05 = Midder04 + (IncRange * (Values[20].ParamValue / 4));
            var EndPoint2 = Midder05 + (IncRange * (Values[19].ParamValue / 2));

            // The first three Bottom segments match the Top ones. Only their timing comes from a
            // different formula.
            if(CurrTime <= Midder01)
            {
                StartPosVal = PlayerStartCombatPos + StartAttackPos;
                EndPosVal = PlayerStartCombatPos;
                IncreaserNum0 = (Midder01 - Values[1].ParamValue) * Values[22].ParamValue;
                var XBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01, CurrTime);
                var YBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01 - IncreaserNum0, CurrTime);

                this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, XBack01), Mathf.Lerp(StartPosVal.y, EndPosVal.y, YBack01), Mathf.Lerp(StartPosVal.z, EndPosVal.z, XBack01));

                if(PlayerLeft==true && PlayerRight==false)
                {
                    BattyRottInTackleM(0, -90, XBack01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    BattyRottInTackleM(0, 90, XBack01);
                } 
            } else if(CurrTime > Midder01 && CurrTime <= Midder02)
            {
                IncreaserNum0 = (Midder02 - Midder01) * Values[22].ParamValue;
                var XForth01 = Mathf.InverseLerp(Midder01, Midder02, CurrTime);
                var YForth01 = Mathf.InverseLerp(Midder01, Midder02 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(Vector3.zero, 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01 ,XForth01, XForth01);
                    BattyRottInTackleM(-90, -180, XForth01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(Vector3.zero, 
                        new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01 ,XForth01, XForth01);
                    BattyRottInTackleM(90, 180, XForth01);
                } 
            } else if(CurrTime > Midder02 && CurrTime <= Midder03)
            {
                IncreaserNum0 = (Midder03 - Midder02) * Values[22].ParamValue;
                var XFive01 = Mathf.InverseLerp(Midder02, Midder03, CurrTime);
                var YFive01 = Mathf.InverseLerp(Midder02, Midder03 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(-180, -270, XFive01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(180, 270, XFive01);
                }
            } else if(CurrTime > Midder03 && CurrTime <= Midder04) 
            {
                // Fourth segment: comes down from above to the opposite side at half height,
                // completing the full 360 degree turn.
                IncreaserNum0 = (Midder04 - Midder03) * Values[22].ParamValue;
                var XSix01 = Mathf.InverseLerp(Midder03, Midder04, CurrTime);
                var YSix01 = Mathf.InverseLerp(Midder03, Midder04 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                          YSix01, XSix01, XSix01);
                    BattyRottInTackleM(-270, -360, XSix01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                          YSix01, XSix01, XSix01);
                    BattyRottInTackleM(270, 360, XSix01);
                }
            } else if(CurrTime > Midder04 && CurrTime <= Midder05) 
            {
                // Fifth segment: returns to the player start position. Rotation restarts at 0 and
                // turns toward 90 degrees again, so the enemy is left a quarter turn in, not
                // upright.
                IncreaserNum0 = (Midder05 - Midder04) * Values[22].ParamValue;
                var XSev01 = Mathf.InverseLerp(Midder04, Midder05, CurrTime);
                var YSev01 = Mathf.InverseLerp(Midder04, Midder05 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                         Vector3.zero,
                          XSev01, YSev01, XSev01);
                    BattyRottInTackleM(0, -90, XSev01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        Vector3.zero, XSev01, YSev01, XSev01);
                    BattyRottInTackleM(0, 90, XSev01);
                }
            } else if(CurrTime > Midder05) 
            {
                // Final Bottom segment: moves from the player start out to StartAttackPos mirrored
                // in x, so the enemy leaves on the side opposite the one it came from.
                IncreaserNum0 = (EndPoint2 - Midder05) * Values[22].ParamValue;
                var YBack02 = Mathf.InverseLerp(Midder05, EndPoint2 - IncreaserNum0, CurrTime);
                var XBack02 = Mathf.InverseLerp(Midder05, EndPoint2, CurrTime);

                StartPosVal = PlayerStartCombatPos;
                EndPosVal = PlayerStartCombatPos + new Vector3(-StartAttackPos.x, StartAttackPos.y, StartAttackPos.z);

                this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, XBack02), Mathf.Lerp(StartPosVal.y, EndPosVal.y, YBack02), Mathf.Lerp(StartPosVal.z, EndPosVal.z, XBack02));
            }


            if(CurrTime > Values[0].ParamValue)
            {
                if(AttackLimiter==0)
                {
                   AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                }

                // Only the Bottom path swaps both side flags, because the enemy now sits on the
                // other side. Flipping each flag keeps them opposite only if they were opposite
                // before.
                PlayerLeft = !PlayerLeft;
                PlayerRight = !PlayerRight;
                BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
            }
            break;    
    }
}

/// <summary>
/// Same paths, timings and end handling as BattyLowTackling2M. The only difference is that the y
/// factor finishes early by (1 - Values[22]) of each segment instead of Values[22].
/// </summary>
void BattyLowTacklingM()
{
    var CurrTime = Time.time;
    var IncRange = Values[0].ParamValue - Values[1].ParamValue;
    float IncreaserNum0 = 0f;

    Vector3 StartPosVal;
    Vector3 EndPosVal;
    var Midder01 = 0f;
    var Midder02 = 0f;
    var Midder03 = 0f;

    switch(CurrUpDowPos)
    {
        default:
            break;
        case UpperDownerPos.Top:
            Midder01 = Values[1].ParamValue + (IncRange * (Values[19].ParamValue - (Values[18].ParamValue / 2)));
            Midder02 = Midder01 + (IncRange * ((Values[20].ParamValue / 2) - (Values[18].ParamValue / 4)));
            Midder03 = Midder02 + (IncRange * ((Values[20].ParamValue / 2) - (Values[18].ParamValue / 4)));
            var EndPoint = Midder03 + (IncRange * (Values[18].ParamValue / 2));

            if(CurrTime <= Midder01)
            {
                StartPosVal =  PlayerStartCombatPos + StartAttackPos;
                EndPosVal = PlayerStartCombatPos;
                // With a 0.6 s segment and Values[22]=0.25 this is 0.45, so y finishes at 10.15
                // instead of 10.45.
                IncreaserNum0 =(Midder01 - Values[1].ParamValue) * (1 - Values[22].ParamValue);
                var XBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01, CurrTime);
                var YBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01 - IncreaserNum0, CurrTime);

                this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, XBack01), Mathf.Lerp(StartPosVal.y, EndPosVal.y, YBack01), Mathf.Lerp(StartPosVal.z, EndPosVal.z, XBack01));

                if(PlayerLeft==true && PlayerRight==false)
                {
                    BattyRottInTackleM(0, -90, XBack01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    BattyRottInTackleM(0, 90, XBack01);
                } 
            } else if(CurrTime > Midder01 && CurrTime <= Midder02)
            {
                IncreaserNum0 = (Midder02 - Midder01) * (1 - Values[22].ParamValue);
                var XForth01 = Mathf.InverseLerp(Midder01, Midder02, CurrTime);
                var YForth01 = Mathf.InverseLerp(Midder01, Midder02 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(Vector3.zero, 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01, XForth01,XForth01);
                    BattyRottInTackleM(-90, -180, XForth01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01, XForth01,XForth01);
                    BattyRottInTackleM(90, 180, XForth01);
                } 
            } else if(CurrTime > Midder02 && CurrTime <= Midder03)
            {
                IncreaserNum0 = (Midder03 - Midder02) * (1 - Values[22].ParamValue);
                var XFive01 = Mathf.InverseLerp(Midder02, Midder03, CurrTime);
                var YFive01 = Mathf.InverseLerp(Midder02, Midder03 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(-180, -270, XFive01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(180, 270, XFive01);
                }
            } else if(CurrTime > Midder03) 
            {
                IncreaserNum0 = (EndPoint - Midder03) * (1 - Values[22].ParamValue);
                var XBack02 = Mathf.InverseLerp(Midder03, EndPoint, CurrTime);
                var YBack02 = Mathf.InverseLerp(Midder03, EndPoint - IncreaserNum0, CurrTime);

                 if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(Values[16].ParamValue, Values[17].ParamValue * 1.2f, 0),
                         XBack02 ,XBack02, XBack02);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 1.2f, 0),
                         XBack02 ,XBack02, XBack02);
                }
            }

            // Ends the Top path without swapping sides, as in the other tackling method.
            if(CurrTime > Values[0].ParamValue)
            {
                if(AttackLimiter==0)
                {
                    AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                }
                BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
            }

            break;
        case UpperDownerPos.Bottom:
            Midder01 = Values[1].ParamValue + (IncRange * (Values[19].ParamValue / 2));
            Midder02 = Midder01 + (IncRange * (Values[20].ParamValue / 4));
            Midder03 = Midder02 + (IncRange * (Values[20].ParamValue / 4));
            var Midder04 = Midder03 + (IncRange * (Values[20].ParamValue / 4));
            var Midder05 = Midder04 + (IncRange * (Values[20].ParamValue / 4));
            var EndPoint2 = Midder05 + (IncRange * (Values[19].ParamValue / 2));

            if(CurrTime <= Midder01)
            {
                StartPosVal = PlayerStartCombatPos + StartAttackPos;
                EndPosVal = PlayerStartCombatPos;
                IncreaserNum0 = (Midder01 - Values[1].ParamValue) * (1 - Values[22].ParamValue);
                var XBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01, CurrTime);
                var YBack01 = Mathf.InverseLerp(Values[1].ParamValue, Midder01 - IncreaserNum0, CurrTime);

                this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, XBack01), Mathf.Lerp(StartPosVal.y, EndPosVal.y, YBack01), Mathf.Lerp(StartPosVal.z, EndPosVal.z, XBack01));

                if(PlayerLeft==true && PlayerRight==false)
                {
                    BattyRottInTackleM(0, -90, XBack01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    BattyRottInTackleM(0, 90, XBack01);
                } 
            } else if(CurrTime > Midder01 && CurrTime <= Midder02)
            {
                IncreaserNum0 = (Midder02 - Midder01) * (1 - Values[22].ParamValue);
                var XForth01 = Mathf.InverseLerp(Midder01, Midder02, CurrTime);
                var YForth01 = Mathf.InverseLerp(Midder01, Midder02 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(Vector3.zero, 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01 ,XForth01, XForth01);
                    BattyRottInTackleM(-90, -180, XForth01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(Vector3.zero, 
                        new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                        YForth01 ,XForth01, XForth01);
                    BattyRottInTackleM(90, 180, XForth01);
                } 
            } else if(CurrTime > Midder02 && CurrTime <= Midder03)
            {
                IncreaserNum0 = (Midder03 - Midder02) * (1 - Values[22].ParamValue);
                var XFive01 = Mathf.InverseLerp(Midder02, Midder03, CurrTime);
                var YFive01 = Mathf.InverseLerp(Midder02, Midder03 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(-180, -270, XFive01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        new Vector3(0, Values[17].ParamValue, 0),
                         XFive01 ,YFive01, XFive01);
                    BattyRottInTackleM(180, 270, XFive01);
                }
            } else if(CurrTime > Midder03 && CurrTime <= Midder04) 
            {
                IncreaserNum0 = (Midder04 - Midder03) * (1 - Values[22].ParamValue);
                var XSix01 = Mathf.InverseLerp(Midder03, Midder04, CurrTime);
                var YSix01 = Mathf.InverseLerp(Midder03, Midder04 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                          YSix01, XSix01, XSix01);
                    BattyRottInTackleM(-270, -360, XSix01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), 
                        new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0),
                          YSix01, XSix01, XSix01);
                    BattyRottInTackleM(270, 360, XSix01);
                }
            } else if(CurrTime > Midder04 && CurrTime <= Midder05) 
            {
                IncreaserNum0 = (Midder05 - Midder04) * (1 - Values[22].ParamValue);
                var XSev01 = Mathf.InverseLerp(Midder04, Midder05, CurrTime);
                var YSev01 = Mathf.InverseLerp(Midder04, Midder05 - IncreaserNum0, CurrTime);

                if(PlayerLeft==true && PlayerRight==false)
                {
                    TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                         Vector3.zero,
                          XSev01, YSev01, XSev01);
                    BattyRottInTackleM(0, -90, XSev01);
                } 
                else if(PlayerLeft==false && PlayerRight==true)
                {
                    TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0), 
                        Vector3.zero, XSev01, YSev01, XSev01);
                    BattyRottInTackleM(0, 90, XSev01);
                }
            } else if(CurrTime > Midder05) 
            {
                IncreaserNum0 = (EndPoint2 - Midder05) * (1 - Values[22].ParamValue);
                var YBack02 = Mathf.InverseLerp(Midder05, EndPoint2 - IncreaserNum0, CurrTime);
                var XBack02 = Mathf.InverseLerp(Midder05, EndPoint2, CurrTime);

                StartPosVal = PlayerStartCombatPos;
                EndPosVal = PlayerStartCombatPos + new Vector3(-StartAttackPos.x, StartAttackPos.y, StartAttackPos.z);

                this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, XBack02), Mathf.Lerp(StartPosVal.y, EndPosVal.y, YBack02), Mathf.Lerp(StartPosVal.z, EndPosVal.z, XBack02));
            }


            if(CurrTime > Values[0].ParamValue)
            {
                if(AttackLimiter==0)
                {
                   AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                }

                // Side swap after the Bottom path, matching the other tackling method.
                PlayerLeft = !PlayerLeft;
                PlayerRight = !PlayerRight;
                BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
            }
            break;    
    }
}

/// <summary>
/// Common end of a tackle. It starts the looped sound from Sounds[5] on this object's AudioSource,
/// then charges the attack's stamina cost.
/// </summary>
void BattyAttackEndCheckM(int StaminaConsume)
{
    Trackington.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[5].Clip);
    CurrStamina-=StaminaConsume;
    // A negative cost raises stamina, so the result is capped at MaxStamina.
    if(CurrStamina>MaxStamina)
    {
        CurrStamina=MaxStamina;
    }

    // Stamina at or below zero sends the enemy to Tired instead of preparing another attack.
    if(CurrStamina>0)
    {
        MakeCombatBattyPrepM(true);
    } else
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
        // Values[0] is reused as the time the Tired state ends, which BattyTiredM compares against
        // Time.time.
        Values[0].ParamValue = Time.time + UnityEngine.Random.Range(TiredTimes[0], TiredTimes[1]);
        CurrCombatState = CombatStates.Tired;
    }
}

/// <summary>
/// Sets only the z angle, interpolated linearly between the two angles in degrees. The callers pass
/// values past 180, such as -270 and 360, so the turn always goes the long way without wrapping.
/// </summary>
void BattyRottInTackleM(float StartRott, float EndRott, float Lerper)
{
    transform.rotation =  Quaternion.Euler(0,0, Mathf.Lerp(StartRott, EndRott, Lerper));
}

/// <summary>
/// Both offsets are relative to PlayerStartCombatPos, and each axis has its own factor, so callers
/// can make one axis lead the others.
/// </summary>
void TackleMoverM(Vector3 OffsetForStarter, Vector3 OffsetForEnder, float LerpX, float LerpY, float LerpZ)
{
    Vector3 StartPosVal = PlayerStartCombatPos + OffsetForStarter;
    Vector3 EndPosVal = PlayerStartCombatPos + OffsetForEnder;

    this.transform.position = new Vector3(Mathf.Lerp(StartPosVal.x, EndPosVal.x, LerpX), Mathf.Lerp(StartPosVal.y, EndPosVal.y, LerpY), Mathf.Lerp(StartPosVal.z, EndPosVal.z, LerpZ));
}

/// <summary>
/// Runs each frame of the hint. While the timer runs it spins the enemy, and when the timer ends it
/// fixes the attack path, its timing and the next state.
/// </summary>
void BattyHintingM()
{
    var CurrTime = Time.time;
    // Progress through the hint window set by BattyPreppingM: Values[3] is its start and Values[2]
    // its end.
    var IncreaserNum0 = Mathf.InverseLerp(Values[3].ParamValue, Values[2].ParamValue, CurrTime);
    // Reset every frame of the hint, so each tackle begins with AttackLimiter at 0.
    AttackLimiter = 0;

    switch(AttackNumber)
    {
        default:
            break;
        // Attack 0 spins nearly a full turn, in a direction that depends on the player's side,
        // then moves to MovingIn.
        case 0:
            if(PlayerLeft==true && PlayerRight==false)
            {
                transform.rotation =  Quaternion.Euler(0,0, Mathf.Lerp(0, 359, IncreaserNum0));
            } else if(PlayerLeft==false && PlayerRight==true)
            {
                transform.rotation =  Quaternion.Euler(0,0, Mathf.Lerp(0, -359, IncreaserNum0));
            }

            if(CurrTime > Values[2].ParamValue)
            {
                // The z term cancels the enemy's own z, so StartAttackPos holds only the x and y
                // offset from PlayerStartCombatPos, and z is 0.
                StartAttackPos = transform.position - new Vector3(PlayerStartCombatPos.x, PlayerStartCombatPos.y, transform.position.z);

                // Random.Range with ints leaves out the maximum, giving 0 to 9999, so Top and
                // Bottom each come up exactly 5000 times in 10000.
                if(UnityEngine.Random.Range(0,10000)<5000)
                {
                    Values[1].ParamValue = CurrTime;
                    // Top lasts Values[15] * (1 + Values[18]) seconds. For example, 1.0 and 0.4
                    // give 1.4 s.
                    Values[0].ParamValue = Values[1].ParamValue + (Values[15].ParamValue + (Values[15].ParamValue * Values[18].ParamValue));
                    CurrUpDowPos = UpperDownerPos.Top;
                } else
                {
                    Values[1].ParamValue = CurrTime;
                    // Bottom always lasts twice Values[15].
                    Values[0].ParamValue = Values[1].ParamValue + (Values[15].ParamValue * 2);
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }

                if(PlayerLeft==true && PlayerRight==false)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
                } else if(PlayerLeft==false && PlayerRight==true)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
                }

                // The collider becomes a trigger for the tackle, so the enemy passes through
                // instead of colliding.
                this.GetComponent<Collider>().isTrigger = true;
                CurrCombatState = CombatStates.MovingIn;
            }
            break;
        // Attack 1 mirrors attack 0: the spin direction and the left and right animations are
        // swapped, and it moves to MovingOut.
        case 1:
            if(PlayerLeft==true && PlayerRight==false)
            {
                transform.rotation =  Quaternion.Euler(0,0, Mathf.Lerp(0, -359, IncreaserNum0));
            } else if(PlayerLeft==false && PlayerRight==true)
            {
                transform.rotation =  Quaternion.Euler(0,0, Mathf.Lerp(0, 359, IncreaserNum0));
            }

            if(CurrTime > Values[2].ParamValue)
            {
                StartAttackPos = transform.position - new Vector3(PlayerStartCombatPos.x, PlayerStartCombatPos.y, transform.position.z);

                if(UnityEngine.Random.Range(0,10000)<5000)
                {
                    Values[1].ParamValue = CurrTime;
                    Values[0].ParamValue = Values[1].ParamValue + (Values[15].ParamValue + (Values[15].ParamValue * Values[18].ParamValue));
                    CurrUpDowPos = UpperDownerPos.Top;
                } else
                {
                    Values[1].ParamValue = CurrTime;
                    Values[0].ParamValue = Values[1].ParamValue + (Values[15].ParamValue * 2);
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }

                if(PlayerLeft==true && PlayerRight==false)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
                } else if(PlayerLeft==false && PlayerRight==true)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
                }

                this.GetComponent<Collider>().isTrigger = true;
                CurrCombatState = CombatStates.MovingOut;
            }
            break;
        case 2:
            // Attack 2 has no timer. The callback is assigned on every hint frame and takes effect
            // when the running clip finishes.
            EnemyAnimator.AnimationCompleted = SuckingHintDelgator;
            break;
    }
}

/// <summary>
/// Completion callback for attack 2. It turns on the trigger, plays Sounds[3] and Anims[5], aims at
/// the player and starts the Attacking state.
/// </summary>
void SuckingHintDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
    this.GetComponent<Collider>().isTrigger = true;
    Trackington.Testtem(GetComponent<AudioSource>(), Sounds[3].Clip);
    EnemyAnimator.Play(Anims[5].Text);
    // The player's z is replaced by the enemy's own, so MothLaunchVect lies in the x-y plane and
    // runs from the enemy to the player.
    MothLaunchVect = new Vector3(Player.transform.position.x, Player.transform.position.y, this.transform.position.z) - this.transform.position;
    // Values[0] becomes the Attacking deadline, Values[26] seconds from now.
    Values[0].ParamValue = Time.time + Values[26].ParamValue;
    Values[30].ParamValue = 0;
    CurrCombatState = CombatStates.Attacking;
}

/// <summary>
/// Waits until the time in Values[0] passes, then picks an attack, plays its side-specific
/// pre-attack animation and hint sound, and enters Hinting.
/// </summary>
void BattyPreppingM()
{
    if(Time.time > Values[0].ParamValue)
    {
        AttackNumber = Trackington.RandomizerMethod(Attacks.Count, 0, Attacks.Count * 1000, 0);
        
        // The flags are checked separately. If both are true, the right animation wins because it
        // plays second.
        if(PlayerLeft==true)
        {
            EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
        } 
        
        if(PlayerRight==true)
        {
            EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
        }

        Trackington.Testtem(GetComponent<AudioSource>(), Attacks[AttackNumber].HintSound);

        // The hint window is only set for attacks before the last one in the list. For the last
        // attack, Values[2] and Values[3] keep their previous values.
        if(AttackNumber<Attacks.Count -1)
        {
            Values[3].ParamValue = Time.time;
            Values[2].ParamValue = Values[3].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        }

        CurrCombatState = CombatStates.Hinting;
    }  
}

/// <summary>
/// Replays the tired animation each frame until the time from BattyAttackEndCheckM passes, then
/// restores full stamina and returns to prepping.
/// </summary>
void BattyTiredM()
{
    EnemyAnimator.Play(Anims[6].Text);

    if(Time.time > Values[0].ParamValue)
    {
        CurrStamina = MaxStamina;
        MakeCombatBattyPrepM(true);
    } else
    {
        EnemyAnimator.Play(Anims[6].Text);
    }
}

#region party ghost
/// <summary>
/// Each frame, moves the ghost toward a point Values[4] to the player's side and Values[5] above
/// the player start, and starts prepping on arrival.
/// </summary>
void PartyGhostMovingInM()
{
    if(PlayerLeft==true)
    {
        EnemyAnimator.Play(Anims[0].Text);
    }

    if(PlayerRight==true)
    {
        EnemyAnimator.Play(Anims[1].Text);
    }

    // The offset sign follows PlayerLeft. For example, a start x of 2 and Values[4]=3 give a
    // target x of 5 when PlayerLeft is true and -1 otherwise.
    Vector3 PartyRoarStartVect = new Vector3(PlayerStartCombatPos.x + (Values[4].ParamValue * (PlayerLeft==true ? 1 : -1)),
     PlayerStartCombatPos.y + Values[5].ParamValue,
      PlayerStartCombatPos.z);

    var CurrPos = this.transform.position;
    // x must land within 0.005 of the target, while y only needs to be within Values[9]. Otherwise
    // the move continues through PartyGhostMoveToM.
    if(CurrPos.x >= PartyRoarStartVect.x -0.005f && CurrPos.x <= PartyRoarStartVect.x +0.005f  
    && CurrPos.y >= PartyRoarStartVect.y -Values[9].ParamValue && CurrPos.y <= PartyRoarStartVect.y +Values[9].ParamValue)
    {
        MakePartyGhostPrepM(true);
    } else
    {
        PartyGhostMoveToM(PartyRoarStartVect);
    }
}

/// <summary>
/// PartyGhostFarMoveM runs on every frame of this state. Once Values[0] has passed, the
/// side-specific animation starts and its completion sends the ghost back to MovingIn.
/// </summary>
void PartyGhostAfterAttackM()
{
    PartyGhostFarMoveM();

    if(Time.time > Values[0].ParamValue)
    {
        if(PlayerLeft==true)
        {
            EnemyAnimator.Play(Anims[9].Text);
        } 
        
        if(PlayerRight==true)
        {
            EnemyAnimator.Play(Anims[8].Text);
        }

        // Assigned on every frame after the deadline, so the state changes only when the current
        // clip finishes.
        EnemyAnimator.AnimationCompleted = PartyGhostAfterAttackDelgator;

    }
}

/// <summary>
/// Called by the animator when a clip completes. It ignores both arguments and only sets the combat
/// state.
/// </summary>
void PartyGhostAfterAttackDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
{
    CurrCombatState = CombatStates.MovingIn;
}

#endregion
}
