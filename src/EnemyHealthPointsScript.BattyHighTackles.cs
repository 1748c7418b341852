/*
 * Runs the enemy's per-call combat states: a stunned hover near the player's starting combat spot,
 * a latch that moves health from the player to the enemy, a back-off-then-lunge tackle, and two
 * timed high tackles that differ only in how they pace movement. Each method advances its state by
 * one step per call, comparing Time.time with deadlines kept in the shared Values array. In this
 * code Values[0] marks when the current phase or tick ends, and Values[1] marks when a high tackle
 * began. The PlayerLeft/PlayerRight pair picks mirrored offsets, rotations and animations, and
 * several states swap it once the enemy ends up on the player's other side. States hand off
 * through BattyAttackEndCheckM or MakeCombatBattyPrepM.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    /// <summary>
    /// Holds the enemy at a stun spot measured from PlayerStartCombatPos until Time.time passes
    /// Values[0], then starts the prep state. The spot is Values[7] toward +x when the player is at
    /// or left of the enemy, and Values[7] toward -x otherwise, raised by Values[8]. For example, a
    /// start of (2, 0, 0) with Values[7]=1.5, Values[8]=1 and the player on the left gives (3.5, 1,
    /// 0.0005).
    /// </summary>
    void BattyStunnedM()
    {
        Vector3 BattyStunPos;
        BattyStunPos = new Vector3();
        Vector3 PlayerStartPos = PlayerStartCombatPos;
        // The two tests split on <= and >, so one branch assigns BattyStunPos for any ordinary x
        // value.
        if (Player.transform.position.x <= this.transform.position.x)
        {
            BattyStunPos = new Vector3(PlayerStartPos.x + Values[7].ParamValue, PlayerStartPos.y + Values[8].ParamValue, PlayerStartPos.z + 0.0005f);
            
        }
        if (Player.transform.position.x > this.transform.position.x)
        {
            BattyStunPos = new Vector3(PlayerStartPos.x - Values[7].ParamValue, PlayerStartPos.y + Values[8].ParamValue, PlayerStartPos.z + 0.0005f);
        }
        // The move runs on every call at 30% of the Values[6] speed, whether or not the stun is
        // about to end.
        MothyMoveToPos(Values[6].ParamValue * 0.3f, BattyStunPos);
        // Values[0] is the stun end time here. The side flags are refreshed from the current
        // positions before prep starts, so the next attack uses the player's actual side.
        if (Time.time > Values[0].ParamValue)
        {
            if (Player.transform.position.x <= this.transform.position.x)
            {
                PlayerLeft = true;
                PlayerRight = false;
            }
            if (Player.transform.position.x > this.transform.position.x)
            {
                PlayerLeft = false;
                PlayerRight = true;
            }
            MakeCombatBattyPrepM(true);
        } else
        {
            // While still stunned, the rotation is forced upright on every call, which clears any
            // tilt, and Anims[2] plays.
            this.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
        }       
    }

    /// <summary>
    /// Pins the enemy to the player on each call and plays the side's animation. Each time
    /// Time.time passes Values[0], it moves one attack's Damage of health from the player to the
    /// enemy and schedules the next tick. There is no timer for leaving: the state ends only when
    /// the player's Explore_Movement is no longer in BloodSucked.
    /// </summary>
    private void BattySuckingM()
    {
        Vector3 attTarge = Player.transform.position;
        // The offsets are not symmetric. The left flag uses +Values[23] in x, while the other case
        // uses half of that toward -x. Both are raised by Values[24] and moved 0.005 toward -z.
        if (PlayerLeft == true)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
            attTarge = attTarge + new Vector3(Values[23].ParamValue, Values[24].ParamValue, -0.005f);
        }
        if (PlayerLeft == false)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
            attTarge = attTarge + new Vector3(-Values[23].ParamValue * 0.5f, Values[24].ParamValue, -0.005f);
        }
        // The position is overwritten rather than blended, so the enemy follows the player exactly
        // while latched.
        this.transform.position = attTarge;
        float CurTime = Time.time;
        if (CurTime > Values[0].ParamValue)
        {
            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Attacks[AttackNumber].Damage;
                // Healing is capped at MaxHp. With MaxHp 10, HP 8 and Damage 3, the gap of 2 is
                // within 3, so HP becomes 10. With HP 5, HP becomes 8. Nothing is healed when HP
                // already equals MaxHp.
                if (HP < MaxHp)
                {
                    if (MaxHp - HP <= Attacks[AttackNumber].Damage)
                    {
                        HP = MaxHp;
                    } else
                    {
                        HP += Attacks[AttackNumber].Damage;
                    }
                }
            // The next tick is scheduled from CurTime rather than from the old deadline, so a late
            // frame pushes back later ticks instead of letting them catch up.
            Values[0].ParamValue = (CurTime + Values[25].ParamValue);//0.25 - каждый тик тратит здоровье и увиличивает своё            
        }
        // This state passes StaminaConsume to BattyAttackEndCheckM negated. The tackle states in
        // this class pass it positive.
        if (Player.GetComponent<Explore_Movement>().CurrOtherCombatState != Explore_Movement.OtherCombatStates.BloodSucked) 
        {
            BattyAttackEndCheckM(-Attacks[AttackNumber].StaminaConsume);
        }
    }

    /// <summary>
    /// Runs a two-phase lunge along MothLaunchVect. Until Values[0], the enemy backs off along the
    /// negated vector at the fixed speed Values[27]. After that it moves forward at Values[30],
    /// which grows by Values[29] on each call while below Values[28]. The attack counts as a miss
    /// once the enemy crosses the player's x.
    /// </summary>
    private void BattySuckTacklingM()
    {
        if (Time.time <= Values[0].ParamValue)
        {
            // Transform.Translate moves in the object's local space by default, so the current
            // rotation shapes the path.
            this.transform.Translate(-MothLaunchVect * Values[27].ParamValue * Time.deltaTime);
        }
        else
        {
            // While AttackLimiter is 0, the side's attack animation is played again on every call.
            // The two flag checks are separate, so nothing plays if neither flag is set.
            if (AttackLimiter == 0)
            {
                if (PlayerLeft == true)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
                }

                if (PlayerRight == true)
                {
                    EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
                }
            }
            // The ramp counts calls, not seconds, and can overshoot the cap by up to one step.
            // From 0 with cap 10 and step 3, the speed goes 3, 6, 9, 12 and then stays at 12.
            if (Values[30].ParamValue < Values[28].ParamValue)
            {
                Values[30].ParamValue += Values[29].ParamValue;
            }
            this.transform.Translate(MothLaunchVect * Values[30].ParamValue * Time.deltaTime);
        }
        // The pass test needs exactly one side flag set. With the player on the right, the enemy
        // has passed once its x exceeds the player's; the left case is the mirror image.
        bool IsBeging = false;
        if (PlayerRight == true && PlayerLeft == false)
        {            
            if (this.transform.position.x > Player.transform.position.x)
            {
                IsBeging = true;
            }
        }
        if (PlayerLeft == true && PlayerRight == false)
        {            
            if (this.transform.position.x < Player.transform.position.x)
            {
                IsBeging = true;
            }
        }
        // After a pass, StaminaRegenOnMiss is applied without checking AttackLimiter. The flags
        // then swap because the enemy now sits on the player's other side, and the end check
        // follows.
        if (IsBeging == true)
        {
            AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
            PlayerLeft = !PlayerLeft;
            PlayerRight = !PlayerRight;
            BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
        }
    }

    /// <summary>
    /// Plays a timed aerial tackle between Values[1] (start) and Values[0] (end). The span is cut
    /// into segments whose lengths are fractions of it taken from Values[18], Values[19] and
    /// Values[20]. Each call finds the segment holding Time.time and places the enemy from offsets
    /// relative to PlayerStartCombatPos, with angles passed to BattyRottInTackleM. Inside a
    /// segment, one component is paced by LerpT, which finishes callingTime early, and the rest by
    /// callingT. Here callingTime is the Values[22] share of the segment.
    /// </summary>
    private void BattyHighTackling2M()
    {
        float currTime = Time.time;
        
        // normallyCount is the total tackle duration. Values[1]=10 and Values[0]=12 give 2
        // seconds, which scales every segment fraction below.
        float normallyCount = Values[0].ParamValue - Values[1].ParamValue;
        float callingTime = 0;
        Vector3 StartLocalAttackPos = new Vector3();
        Vector3 PreUpPos = new Vector3();

        float Upper = 0;
        float Downer = 0;
        float UpperMid = 0;
        float DownerMid = 0;

        switch (CurrUpDowPos)
        {
            case UpperDownerPos.Top:
                // The Top boundaries, as fractions of the duration, are V19 - V18/2, then two of
                // V20/2 - V18/4, then V18/2, for a total of V19 + V20 - V18/2. With start 10,
                // duration 2, V19=0.3, V20=0.6 and V18=0.2, the boundaries are 10.4, 10.9, 11.4
                // and 11.6. Because that total is below 1, the last segment holds its pose until
                // 12.
                Upper = Values[1].ParamValue + normallyCount * (Values[19].ParamValue - Values[18].ParamValue / 2f);
                Downer = Upper + normallyCount * (Values[20].ParamValue / 2f - Values[18].ParamValue / 4);
                UpperMid = Downer + normallyCount * (Values[20].ParamValue / 2f - Values[18].ParamValue / 4);
                DownerMid = UpperMid + normallyCount * (Values[18].ParamValue / 2f);
                
                // The first segment moves from PlayerStartCombatPos + StartAttackPos to a point
                // Values[17] straight above PlayerStartCombatPos. x and z follow callingT across
                // the whole segment, while y follows LerpT and so settles early.
                if (currTime <= Upper)
                {
                    
                    PreUpPos = PlayerStartCombatPos + StartAttackPos;
                    StartLocalAttackPos = PlayerStartCombatPos + new Vector3(0f, Values[17].ParamValue, 0f);
                    // callingTime is the Values[22] share of the segment. A 0.4 s segment with
                    // Values[22]=0.25 gives 0.1 s, so LerpT reaches 1 after 0.3 s and
                    // InverseLerp's clamping holds it there.
                    callingTime = (Upper - Values[1].ParamValue) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(Values[1].ParamValue, Upper, currTime);
                    float LerpT = Mathf.InverseLerp(Values[1].ParamValue, Upper - callingTime, currTime);
                    this.transform.position = new Vector3(Mathf.Lerp(PreUpPos.x, StartLocalAttackPos.x, callingT), Mathf.Lerp(PreUpPos.y, StartLocalAttackPos.y, LerpT), Mathf.Lerp(PreUpPos.z, StartLocalAttackPos.z, callingT));

                    // Each side branch needs exactly one flag set; if both flags are equal, no
                    // rotation is applied. The left flag turns from 0 to -90 and the right from 0
                    // to 90, both paced by callingT.
                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                }
                else if (currTime > Upper && currTime <= Downer)
                {
                    // The second segment passes from Values[17] above to Values[16] sideways at
                    // half height, toward -x for the left flag. LerpT is the first progress
                    // argument to TackleMoverM, and the rotation returns from ±90 to 0.
                    callingTime = (Downer - Upper) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(Upper, Downer, currTime);
                    float LerpT = Mathf.InverseLerp(Upper, Downer - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT); 
                        BattyRottInTackleM(-90f, 0f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f,0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(90f, 0f, callingT);
                    }
                }
                else if (currTime > Downer && currTime <= UpperMid)
                {
                    // The third segment ends at Vector3.zero, the start offset itself. LerpT moves
                    // to the second progress argument, and the rotation turns from 0 to the
                    // opposite 90 degrees.
                    callingTime = (UpperMid - Downer) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(Downer, UpperMid, currTime);
                    float LerpT = Mathf.InverseLerp(Downer, UpperMid - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                }
                else if (currTime > UpperMid)
                {
                    // The last Top segment has no upper bound: it runs until the tackle ends.
                    // After DownerMid, callingT clamps at 1 and holds the pose at Values[16]
                    // sideways and a quarter of Values[17] up, on the opposite side from the
                    // second segment. No rotation is set here.
                    callingTime = (DownerMid - UpperMid) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(UpperMid, DownerMid, currTime);
                    float LerpT = Mathf.InverseLerp(UpperMid, DownerMid - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.25f, 0f), callingT, callingT, callingT);                        
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.25f, 0f), callingT, callingT, callingT);                        
                    }
                }

                // Past Values[0], the miss amount is applied only while AttackLimiter is still 0.
                // The Top path leaves the side flags unchanged before the end check.
                if (currTime > Values[0].ParamValue)
                {
                    if (AttackLimiter == 0)
                    {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
                }
                

                    break;
            case UpperDownerPos.Bottom:
                // The Bottom boundaries are V19/2, then four equal V20/4 segments, then V19/2,
                // summing to V19 + V20 of the duration. With start 10, duration 2, V19=0.3 and
                // V20=0.6, they fall at 10.3, 10.6, 10.9, 11.2, 11.5 and 11.8.
                UpperMid = Values[1].ParamValue + normallyCount * (Values[19].ParamValue / 2f);
                DownerMid = UpperMid + normallyCount * (Values[20].ParamValue / 4f);
                float UpperMid2 = DownerMid + normallyCount * (Values[20].ParamValue / 4f);
                float DownMid2 = UpperMid2 + normallyCount * (Values[20].ParamValue / 4f);
                float UP02 = DownMid2 + normallyCount * (Values[20].ParamValue / 4f);
                float DOWN02 = UP02 + normallyCount * (Values[19].ParamValue / 2f);

                // This is the same climb as the Top path's first segment, timed against UpperMid
                // instead of Upper.
                if (currTime <= UpperMid)
                {
                    PreUpPos = PlayerStartCombatPos + StartAttackPos;
                    StartLocalAttackPos = PlayerStartCombatPos + new Vector3(0f, Values[17].ParamValue, 0f);
                    callingTime = (UpperMid - Values[1].ParamValue) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(Values[1].ParamValue, UpperMid, currTime);
                    float LerpT = Mathf.InverseLerp(Values[1].ParamValue, UpperMid - callingTime, currTime);
                    this.transform.position = new Vector3(Mathf.Lerp(PreUpPos.x, StartLocalAttackPos.x, callingT), Mathf.Lerp(PreUpPos.y, StartLocalAttackPos.y, LerpT), Mathf.Lerp(PreUpPos.z, StartLocalAttackPos.z, callingT));

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                }
                else if (currTime > UpperMid && currTime <= DownerMid)
                {
                    // From here the offsets go from above, to one side at half height, to the
                    // start, to the other side at half height, and back above. The left flag's
                    // angles step through -90, 0, 90, 180 and 270, and the right flag's mirror
                    // them.
                    callingTime = (DownerMid - UpperMid) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(UpperMid, DownerMid, currTime);
                    float LerpT = Mathf.InverseLerp(UpperMid, DownerMid - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(-90f, 0f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(90f, 0f, callingT);
                    }
                }
                else if (currTime > DownerMid && currTime <= UpperMid2)
                {
                    // The enemy returns to the start offset with LerpT as the second progress
                    // argument, as in the Top path's third segment.
                    callingTime = (UpperMid2 - DownerMid) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(DownerMid, UpperMid2, currTime);
                    float LerpT = Mathf.InverseLerp(DownerMid, UpperMid2 - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                }
                else if (currTime > UpperMid2 && currTime <= DownMid2)
                {
                    // The fourth segment crosses to the side opposite the second segment, and
                    // LerpT is again the first progress argument. The rotation continues from ±90
                    // to ±180.
                    callingTime = (DownMid2 - UpperMid2) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(UpperMid2, DownMid2, currTime);
                    float LerpT = Mathf.InverseLerp(UpperMid2, DownMid2 - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(90f, 180f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(-90f, -180f, callingT);
                    }
                }                
                else if (currTime > DownMid2 && currTime <= UP02)
                {
                    // The fifth segment climbs back to Values[17] above the start, with LerpT as
                    // the second argument, and the rotation ends at ±270.
                    callingTime = (UP02 - DownMid2) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(DownMid2, UP02, currTime);
                    float LerpT = Mathf.InverseLerp(DownMid2, UP02 - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), new Vector3(0f, Values[17].ParamValue, 0f), callingT, LerpT, callingT);
                        BattyRottInTackleM(180f, 270f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), new Vector3(0f, Values[17].ParamValue, 0f), callingT, LerpT, callingT);
                        BattyRottInTackleM(-180f, -270f, callingT);
                    }
                }
                else if (currTime > UP02)
                {
                    // The final segment sets the position directly. It descends from above the
                    // start to StartAttackPos mirrored in x, so the enemy finishes on the opposite
                    // side of PlayerStartCombatPos from where it began. It has no upper bound, and
                    // callingT clamps once DOWN02 passes.
                    callingTime = (DOWN02 - UP02) * Values[22].ParamValue;
                    float callingT = Mathf.InverseLerp(UP02, DOWN02, currTime);
                    float LerpT = Mathf.InverseLerp(UP02, DOWN02 - callingTime, currTime);
                    StartLocalAttackPos = PlayerStartCombatPos + new Vector3(0f, Values[17].ParamValue, 0f);
                    PreUpPos = PlayerStartCombatPos + new Vector3(-StartAttackPos.x, StartAttackPos.y, StartAttackPos.z);
                    this.transform.position = new Vector3(Mathf.Lerp(StartLocalAttackPos.x, PreUpPos.x, callingT), Mathf.Lerp(StartLocalAttackPos.y, PreUpPos.y, LerpT), Mathf.Lerp(StartLocalAttackPos.z, PreUpPos.z, callingT));
                }
                if (currTime > Values[0].ParamValue)
                {
                    if (AttackLimiter == 0)
                    {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    // Swapping the flags matches the mirrored end position, so the next attack
                    // uses offsets for the new side.
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                    BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
                }


                break;
        }
    }

    /// <summary>
    /// Uses the same timeline, offsets and rotations as BattyHighTackling2M, but the early-finish
    /// share is 1 - Values[22]. A 0.4 s segment with Values[22]=0.25 gives a callingTime of 0.3 s,
    /// so LerpT finishes after only 0.1 s. In the final Bottom segment, the two progress values
    /// also trade roles.
    /// </summary>
    private void BattyHighTacklingM()
    {
        float currTime = Time.time;
        float normallyCount = Values[0].ParamValue - Values[1].ParamValue;
        float callingTime = 0;
        Vector3 StartLocalAttackPos = new Vector3();
        Vector3 PreUpPos = new Vector3();

        float Upper = 0;
        float Downer = 0;
        float UpperMid = 0;
        float DownerMid = 0;

        switch (CurrUpDowPos)
        {
            case UpperDownerPos.Top:
                // These Top boundaries are the same as in BattyHighTackling2M. Start 10, duration
                // 2, V19=0.3, V20=0.6 and V18=0.2 give 10.4, 10.9, 11.4 and 11.6.
                Upper = Values[1].ParamValue + normallyCount * (Values[19].ParamValue - Values[18].ParamValue / 2f);
                Downer = Upper + normallyCount * (Values[20].ParamValue / 2f - Values[18].ParamValue / 4);
                UpperMid = Downer + normallyCount * (Values[20].ParamValue / 2f - Values[18].ParamValue / 4);
                DownerMid = UpperMid + normallyCount * (Values[18].ParamValue / 2f);
                
                if (currTime <= Upper)
                {
                    PreUpPos = PlayerStartCombatPos + StartAttackPos;
                    StartLocalAttackPos = PlayerStartCombatPos + new Vector3(0f, Values[17].ParamValue, 0f);
                    // With Values[22] at 1, callingTime is 0 and LerpT matches callingT. With
                    // Values[22] at 0, the shortened range has zero width and Mathf.InverseLerp
                    // returns 0, so y stays at PreUpPos.y for the whole segment.
                    callingTime = (Upper - Values[1].ParamValue) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(Values[1].ParamValue, Upper, currTime);
                    float LerpT = Mathf.InverseLerp(Values[1].ParamValue, Upper - callingTime, currTime);
                    this.transform.position = new Vector3(Mathf.Lerp(PreUpPos.x, StartLocalAttackPos.x, callingT), Mathf.Lerp(PreUpPos.y, StartLocalAttackPos.y, LerpT), Mathf.Lerp(PreUpPos.z, StartLocalAttackPos.z, callingT));

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                }
                else if (currTime > Upper && currTime <= Downer)
                {
                    callingTime = (Downer - Upper) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(Upper, Downer, currTime);
                    // The second segment uses the same offsets and angles as before; only LerpT's
                    // finish point differs, through 1 - Values[22].
                    float LerpT = Mathf.InverseLerp(Upper, Downer - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT); 
                        BattyRottInTackleM(-90f, 0f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f,0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(90f, 0f, callingT);
                    }
                }
                else if (currTime > Downer && currTime <= UpperMid)
                {
                    callingTime = (UpperMid - Downer) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(Downer, UpperMid, currTime);
                    float LerpT = Mathf.InverseLerp(Downer, UpperMid - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                }
                else if (currTime > UpperMid)
                {
                    // This segment is unbounded like its counterpart: it keeps running after
                    // DownerMid with callingT clamped at 1 until Values[0] passes.
                    callingTime = (DownerMid - UpperMid) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(UpperMid, DownerMid, currTime);
                    float LerpT = Mathf.InverseLerp(UpperMid, DownerMid - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.25f, 0f), callingT, callingT, callingT);                        
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.25f, 0f), callingT, callingT, callingT);                        
                    }
                }

                // The Top path applies the miss amount only when AttackLimiter is 0 and does not
                // swap sides.
                if (currTime > Values[0].ParamValue)
                {
                    if (AttackLimiter == 0)
                    {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
                }
                

                    break;
            case UpperDownerPos.Bottom:
                // The Bottom boundaries are the same as in BattyHighTackling2M. Start 10, duration
                // 2, V19=0.3 and V20=0.6 give 10.3, 10.6, 10.9, 11.2, 11.5 and 11.8.
                UpperMid = Values[1].ParamValue + normallyCount * (Values[19].ParamValue / 2f);
                DownerMid = UpperMid + normallyCount * (Values[20].ParamValue / 4f);
                float UpperMid2 = DownerMid + normallyCount * (Values[20].ParamValue / 4f);
                float DownMid2 = UpperMid2 + normallyCount * (Values[20].ParamValue / 4f);
                float UP02 = DownMid2 + normallyCount * (Values[20].ParamValue / 4f);
                float DOWN02 = UP02 + normallyCount * (Values[19].ParamValue / 2f);

                // The climb to Values[17] above PlayerStartCombatPos matches the Top path's first
                // segment, with y paced by the 1 - Values[22] rule.
                if (currTime <= UpperMid)
                {
                    PreUpPos = PlayerStartCombatPos + StartAttackPos;
                    StartLocalAttackPos = PlayerStartCombatPos + new Vector3(0f, Values[17].ParamValue, 0f);
                    callingTime = (UpperMid - Values[1].ParamValue) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(Values[1].ParamValue, UpperMid, currTime);
                    float LerpT = Mathf.InverseLerp(Values[1].ParamValue, UpperMid - callingTime, currTime);
                    this.transform.position = new Vector3(Mathf.Lerp(PreUpPos.x, StartLocalAttackPos.x, callingT), Mathf.Lerp(PreUpPos.y, StartLocalAttackPos.y, LerpT), Mathf.Lerp(PreUpPos.z, StartLocalAttackPos.z, callingT));

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                }
                else if (currTime > UpperMid && currTime <= DownerMid)
                {
                    callingTime = (DownerMid - UpperMid) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(UpperMid, DownerMid, currTime);
                    float LerpT = Mathf.InverseLerp(UpperMid, DownerMid - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(-90f, 0f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(0f, Values[17].ParamValue, 0f), new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(90f, 0f, callingT);
                    }
                }
                else if (currTime > DownerMid && currTime <= UpperMid2)
                {
                    callingTime = (UpperMid2 - DownerMid) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(DownerMid, UpperMid2, currTime);
                    float LerpT = Mathf.InverseLerp(DownerMid, UpperMid2 - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, 90f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), Vector3.zero, callingT, LerpT, callingT);
                        BattyRottInTackleM(0f, -90f, callingT);
                    }
                }
                else if (currTime > UpperMid2 && currTime <= DownMid2)
                {
                    // Here LerpT is again the first progress argument and the rotation runs from
                    // ±90 to ±180, as in BattyHighTackling2M.
                    callingTime = (DownMid2 - UpperMid2) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(UpperMid2, DownMid2, currTime);
                    float LerpT = Mathf.InverseLerp(UpperMid2, DownMid2 - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(90f, 180f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(Vector3.zero, new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), LerpT, callingT, callingT);
                        BattyRottInTackleM(-90f, -180f, callingT);
                    }
                }
                else if (currTime > DownMid2 && currTime <= UP02)
                {
                    // The climb back above the start ends the rotation at ±270.
                    callingTime = (UP02 - DownMid2) * (1f - Values[22].ParamValue);
                    float callingT = Mathf.InverseLerp(DownMid2, UP02, currTime);
                    float LerpT = Mathf.InverseLerp(DownMid2, UP02 - callingTime, currTime);

                    if (PlayerLeft == true && PlayerRight == false)
                    {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), new Vector3(0f, Values[17].ParamValue, 0f), callingT, LerpT, callingT);
                        BattyRottInTackleM(180f, 270f, callingT);
                    }
                    if (PlayerLeft == false && PlayerRight == true)
                    {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 0.5f, 0f), new Vector3(0f, Values[17].ParamValue, 0f), callingT, LerpT, callingT);
                        BattyRottInTackleM(-180f, -270f, callingT);
                    }
                }
                else if (currTime > UP02)
                {
                    callingTime = (DOWN02 - UP02) * (1f - Values[22].ParamValue);
                    // Unlike BattyHighTackling2M, callingT uses the shortened range and LerpT the
                    // full one. As a result, x and z reach the mirrored StartAttackPos early while
                    // y descends across the whole segment.
                    float callingT = Mathf.InverseLerp(UP02, DOWN02 - callingTime, currTime);
                    float LerpT = Mathf.InverseLerp(UP02, DOWN02, currTime);
                    StartLocalAttackPos = PlayerStartCombatPos + new Vector3(0f, Values[17].ParamValue, 0f);
                    PreUpPos = PlayerStartCombatPos + new Vector3(-StartAttackPos.x, StartAttackPos.y, StartAttackPos.z);
                    this.transform.position = new Vector3(Mathf.Lerp(StartLocalAttackPos.x, PreUpPos.x, callingT), Mathf.Lerp(StartLocalAttackPos.y, PreUpPos.y, LerpT), Mathf.Lerp(StartLocalAttackPos.z, PreUpPos.z, callingT));

                }
                // Past Values[0], the miss amount applies only when AttackLimiter is 0. The flags
                // then swap to match the mirrored end position before the end check.
                if (currTime > Values[0].ParamValue)
                {
                    if (AttackLimiter == 0)
                    {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                    BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
                }                


                break;
        }        
    }
}
