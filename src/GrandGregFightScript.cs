/*
 * Runs a boss built from separate pieces: a head, a torso, two arms, two legs and a lance. Each
 * frame it counts how many pieces are attacking or vulnerable and sets a manager state from that
 * count, then sends every idle piece to a spot around its own transform. While all pieces are
 * idle, an idle cycle walks the body to a random edge and picks a new side. It then picks a random
 * attack whose piece still exists and hands it to that piece's script. When the torso, arms, legs
 * and lance are all gone, the head's final attack fires and this component disables itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Several values are read by fixed index: Values up to index 7 and PiecesOffsets up to index 14.
/// Pieces must reference the piece objects and their scripts. The public helpers further down
/// (movement, animation, colliders, balloons, knockback) are never called from inside this class.
/// </summary>
public class GrandGregFightScript : MonoBehaviour
{
    /// <summary>
    /// CheckForStates sets this from the number of busy pieces. AllIdle means none are busy and
    /// some remain, SimplePieceAttack means exactly one, MultiPieceAttack means two or more, and
    /// LastStand means the torso, both arms, both legs and the lance are all gone.
    /// </summary>
    public enum ManagerStates
    {
        AllIdle,
        SimplePieceAttack,
        MultiPieceAttack,
        LastStand,
    }

    /// <summary>
    /// Intended cycle order is Waiting, then Moving, then AtPos, then Prepping. Waiting is
    /// explicitly 4, so the numeric value 3 has no name here.
    /// </summary>
    public enum IdleStates
    {
        Moving,
        AtPos,
        Prepping, // Chooses the attack
        Waiting = 4,
    }

    /// <summary>
    /// The edge the body walks to in GoingToPosMethod. Left stops at Values[0] and Right stops at
    /// Values[1]. TorsoBodySlamM and LanceStingerM also read it to choose their side.
    /// </summary>
    public enum IdlePost
    {
        Left, 
        Right,
    }

    /// <summary>
    /// Stored in PrevAttack by CheckIfNotPrevAttack to block the same move twice in a row. None is
    /// set only by Start, so the first pick can never be blocked as a repeat.
    /// </summary>
    public enum AttackModes
    {
        None,
        LeftArmTackle,
        LeftArmPunch,
        RightArmTackle,
        RightArmPunch,
        DualTackles,
        LancePiking,
        LanceCutting,
        BodySlamming,
        LeftLegStomp,
        RightLegStomp,
        PowerWalking,
    }

    /// <summary>
    /// Read from each piece script's CurrState. CheckForStates counts both Attacking and Vulnerable
    /// as busy. SetPiecesIdlesPos only moves pieces that are Idle.
    /// </summary>
    public enum PieceStates
    {
        Idle,
        Attacking,
        Vulnerable,
    }

    /// <summary>
    /// When true, SetPiecesIdlesPos mirrors the head, arms and lance to the other side of the body.
    /// GoingToPosMethod sets it once the body crosses the midpoint between the two edges.
    /// </summary>
    public bool IdleFlip;
    public GrandGregPiecesHold Pieces;

    /// <summary>
    /// Indices used here: [0] left edge x, [1] right edge x, [2] walk speed, [3] and [4] far arm
    /// hold x for left and right, [5] arm hold y, [6] and [7] close-up arm hold x for left and
    /// right.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Indices used here: [0] base z step, [1] and [2] head x and y, [3] and [4] arm x, [5] arm y,
    /// [6] and [7] leg spread and leg y, [8] and [9] lance x and y, [10] and [11] flipped-arm
    /// multipliers, [12] and [13] extra per-leg x, [14] torso z.
    /// </summary>
    public List<FloatsBuilder> PiecesOffsets;
    public List<ObjectsArrayBuilder> PiecesArray = new List<ObjectsArrayBuilder>();
    /// <summary>
    /// All non-null lamps are lit in Start and stopped once, five seconds later, in Update.
    /// </summary>
    public LightStarterScript[] Lights;
    private Dictionary<string, Action> Methods;

    /// <summary>
    /// Balloon objects placed over an arm by ArmsBallongCallingM. At most one is meant to be
    /// active, because that call hides every other index.
    /// </summary>
    public GameObject[] ArmsBallons;
    public Vector3 ArmsBallonOffset;

    /// <summary>
    /// Supplies the random rolls, the player lookup and the music scene switch used by LastAttackM.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Tackle progression flags. A first tackle unlocks second tackles; a second tackle unlocks
    /// punches and dual tackles. Both are set false in Start, and nothing in this class clears them
    /// after that.
    /// </summary>
    private bool DidTackle1;
    private bool DidTackle2;
    public ManagerStates CurrState;
    /// <summary>
    /// The manager state last recorded by the attack handlers or by WaitingMethod. WaitingMethod
    /// only moves the idle cycle on when this differs from AllIdle. That means an attack phase must
    /// have been recorded since the last time Waiting advanced.
    /// </summary>
    private ManagerStates PreState;
    public IdleStates CurrIdle;
    private IdlePost StandPos;
    /// <summary>
    /// The last attack that passed CheckIfNotPrevAttack. Last-piece branches and forced fallbacks
    /// start an attack without updating it.
    /// </summary>
    public AttackModes PrevAttack;
    /// <summary>
    /// Cleared at the start of every AttackChoosingMethod call. It becomes true when a new,
    /// non-repeated attack was accepted or a fallback attack was forced. It decides whether the
    /// choice counts as done.
    /// </summary>
    private bool DiffAttacked;

    /// <summary>
    /// Found once in Start. Power walk, body slam, both lance attacks and the last attack read its
    /// position, so they need the player to have been found.
    /// </summary>
    private GameObject PlayerS;
    private bool LightsSetted;
    private float StartLightsTimeHolder;

    /// <summary>
    /// Inspector toggles that fire one attack directly, outside the normal selection. They are
    /// handled in TestMethod.
    /// </summary>
    public bool Test1;
    public bool Test2;
    public bool Test3;
    /// <summary>
    /// Chooses which pool AttackChoosingMethod draws from. It flips after every choice that sets
    /// DiffAttacked, so the normal and vulnerable pools take turns.
    /// </summary>
    public bool VulnerAttacker;

    /// <summary>
    /// Set true only for dual tackles, which makes ArmTackleM and ArmTacklesM use the close-up hold
    /// x values Values[6] and Values[7] instead of Values[3] and Values[4].
    /// </summary>
    private bool CloseUpTackle;
    

    // Start is called before the first frame update
    void Start()
    {
        // StandPosSelektor2 picks the first side without touching CurrIdle, so the cycle starts in
        // Waiting. PreState is AllIdle, so WaitingMethod holds the cycle there until an attack
        // state has been recorded.
        LightsSetted = false;
        PrevAttack = AttackModes.None;
        CurrIdle = IdleStates.Waiting;
        PreState = ManagerStates.AllIdle;
        StandPosSelektor2();
        DidTackle1 = false;
        DidTackle2 = false;

        // The returned player object is kept for the whole fight; nothing in this class looks it
        // up again.
        PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        for (int i = 0; i < Lights.Length; i++)
        {
            if (Lights[i] != null)
            {
                Lights[i].LampLitter();
            }
        }

        // Lamps lit above stay on until Update passes this time, which is five seconds after
        // Start.
        StartLightsTimeHolder = Time.time + 5;
    }

    // Update is called once per frame
    void Update()
    {
        // OverMethod runs before TestMethod, so a test attack fires after this frame's state
        // check. It is first counted by CheckForStates on the next frame.
        OverMethod();
        TestMethod();
        

        // LightsSetted makes this block run once; after that the lamps are left alone.
        if (!LightsSetted && Time.time > StartLightsTimeHolder)
        {
            for (int i = 0; i < Lights.Length; i++)
            {
                if (Lights[i] != null)
                {
                    Lights[i].LampStopper();
                }
            }

            LightsSetted = true;
        }
    }

    /// <summary>
    /// Each toggle fires once and then clears itself. Test1 calls LastAttackM, which also disables
    /// this component.
    /// </summary>
    void TestMethod()
    {
        if (Test1)
        {
            LastAttackM();
            Test1 = false;
        }

        if (Test2)
        {
            TorsoBodySlamM();
            Test2 = false;
        }

        if (Test3)
        {
            LegsPowerWalkM(Pieces.GregLeftLegScr, Pieces.GregRightLegScr);
            Test3 = false;
        }
    }

    /// <summary>
    /// CheckForStates runs first so the switch below acts on the pieces' states as they are this
    /// frame. SetPiecesIdlesPos runs every frame so idle pieces keep following the body as it
    /// walks.
    /// </summary>
    void OverMethod()
    {
        CheckForStates();
        SetPiecesIdlesPos();

        switch (CurrState)
        {
            case ManagerStates.AllIdle:
                // The idle cycle only runs while no piece is busy. An attack picked in Prepping
                // makes a piece busy, CheckForStates then moves CurrState away from AllIdle, and
                // this switch is skipped until the piece returns to Idle.
                switch (CurrIdle)
                {
                    case IdleStates.Moving:
                        GoingToPosMethod();
                        break;

                    case IdleStates.AtPos:
                        StandPosSelektor();
                        break;

                    case IdleStates.Prepping:
                        AttackChoosingMethod();
                        break;
                    case IdleStates.Waiting:
                        WaitingMethod();
                        break;
                }

                break;

            // The attack states only record PreState. The piece scripts carry out the attack.
            // CurrState returns to AllIdle once CheckForStates finds no busy piece.
            case ManagerStates.SimplePieceAttack:
                SimplePieceAttackM();
                break;

            case ManagerStates.MultiPieceAttack:
                MultiPieceAttackM();
                break;

            // LastAttackM disables this component, so this case runs at most once.
            case ManagerStates.LastStand:
                LastAttackM();
                break;
        }
    }

    ///#######################################################################
    /// ###########################   BALLON STUFF
    

    public bool ArmsBallongCallingM(Vector3 Pooser, int BallonNumber, bool Flipped)

    {
        // Hides every balloon except BallonNumber, then moves that one to Pooser plus
        // ArmsBallonOffset and sets its flip. The result is true only when this call switched it
        // on; if it was already active, it is moved but false is returned.
        bool ReturnBool = false;

        if (ArmsBallons.Length != 0)
        {
            for (int i = 0; i < ArmsBallons.Length; i++)
            {
                if (ArmsBallons[i] != null)
                {
                    if (i != BallonNumber)
                    {
                        ArmsBallons[i].SetActive(false);
                    }
                }
            }
        }

        if (ArmsBallons[BallonNumber] != null)
        {
            ArmsBallons[BallonNumber].transform.position = Pooser + ArmsBallonOffset;
            ArmsBallons[BallonNumber].GetComponent<tk2dSprite>().FlipX = Flipped;

            if (!ArmsBallons[BallonNumber].activeInHierarchy)
            {
                ArmsBallons[BallonNumber].SetActive(true);
                ReturnBool = true;
            }
        }

        return ReturnBool;
    }

    /// <summary>
    /// Hides every assigned balloon; null slots are skipped.
    /// </summary>
    public void DeactivateBallonsM()
    {
        if (ArmsBallons.Length != 0)
        {
            for (int i = 0; i < ArmsBallons.Length; i++)
            {
                if (ArmsBallons[i] != null)
                {
                    ArmsBallons[i].SetActive(false);
                }
            }
        }
    }
    ///#######################################################################
    /// ###########################   Attacks Manager



    void MultiPieceAttackM()
    {
        // Records the state in PreState so a later WaitingMethod call sees that an attack phase
        // happened.
        if (PreState != ManagerStates.MultiPieceAttack)
        {
            MakeOverState(ManagerStates.MultiPieceAttack);
        }
    }

    void SimplePieceAttackM()
    {
        if (PreState != ManagerStates.SimplePieceAttack)
        {
            MakeOverState(ManagerStates.SimplePieceAttack);
        }
    }

    /// <summary>
    /// Example: a punch makes CurrState SimplePieceAttack, and that handler sets PreState to
    /// SimplePieceAttack. When the arm becomes Idle again, CurrState is AllIdle and CurrIdle is
    /// Waiting. This method then sees PreState differs, starts Moving and records AllIdle, so it
    /// fires once per attack phase.
    /// </summary>
    void WaitingMethod()
    {
        if (PreState != ManagerStates.AllIdle)
        {
            CurrIdle = IdleStates.Moving;
            MakeOverState(ManagerStates.AllIdle);
        }
    }

    /// <summary>
    /// The guard does not change the result; PreState ends equal to TargetState either way.
    /// </summary>
    void MakeOverState(ManagerStates TargetState)
    {
        if (PreState != TargetState)
        {
            PreState = TargetState;
        }
    }

    /// <summary>
    /// True when Armie is the only piece left besides the head, which this check ignores. The
    /// torso, legs and lance must be null, and each arm must be null or be Armie. Example: right
    /// arm destroyed, everything else but the left arm and head gone, so passing the left arm
    /// returns true.
    /// </summary>
    bool CheckIfArmIsLastM(GameObject Armie)
    {
        bool ReturnBool = true;

        if (Pieces.GregTorsoObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregLeftLegObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregRightLegObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregLanceObj != null)
        {
            ReturnBool = false;
        }

        if ((Armie != Pieces.GregLeftArmObj) && (Pieces.GregLeftArmObj != null))
        {
            ReturnBool = false;
        }

        if ((Armie != Pieces.GregRightArmObj) && (Pieces.GregRightArmObj != null))
        {
            ReturnBool = false;
        }

        return ReturnBool;
    }

    /// <summary>
    /// True when the torso, both legs and both arms are all null, so the lance alone remains apart
    /// from the head.
    /// </summary>
    bool CheckIfLanceIsLastM()
    {
        bool ReturnBool = true;

        if (Pieces.GregTorsoObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregLeftLegObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregRightLegObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregLeftArmObj != null)
        {
            ReturnBool = false;
        }

        if (Pieces.GregRightArmObj != null)
        {
            ReturnBool = false;
        }

        return ReturnBool;
    }

    /// <summary>
    /// Accepts an attack only when it differs from PrevAttack. On success it sets the caller's flag
    /// through Modder and stores the new attack. On a repeat it changes nothing, so the caller's
    /// flag stays false.
    /// </summary>
    bool CheckIfNotPrevAttack(AttackModes Comparert, ref bool Modder)
    {
        bool ReturnBool = false;

        if (PrevAttack != Comparert)
        {
            Modder = true;
            ReturnBool = true;
            PrevAttack = Comparert;
        }

        return ReturnBool;
    }

    /// <summary>
    /// Starts true, and any other non-null piece among the torso, lance, arms and legs makes it
    /// false. Example: only the torso and CheckPiece remain, so the torso entry clears it. The head
    /// is not checked.
    /// </summary>
    bool CheckLastPieceM(GameObject CheckPiece)
    {
        bool ReturnBool = true;

        CheckPieceIfNotCompareM(ref ReturnBool, Pieces.GregTorsoObj, CheckPiece);
        CheckPieceIfNotCompareM(ref ReturnBool, Pieces.GregLanceObj, CheckPiece);
        CheckPieceIfNotCompareM(ref ReturnBool, Pieces.GregLeftArmObj, CheckPiece);
        CheckPieceIfNotCompareM(ref ReturnBool, Pieces.GregRightArmObj, CheckPiece);
        CheckPieceIfNotCompareM(ref ReturnBool, Pieces.GregLeftLegObj, CheckPiece);
        CheckPieceIfNotCompareM(ref ReturnBool, Pieces.GregRightLegObj, CheckPiece);

        return ReturnBool;
    }

    /// <summary>
    /// Clears Boolert when BasePiece is a different, still existing piece. Matching or null pieces
    /// leave it as it was.
    /// </summary>
    void CheckPieceIfNotCompareM(ref bool Boolert, GameObject BasePiece, GameObject CheckPiece)
    {
        if (BasePiece != CheckPiece)
        {
            if (BasePiece != null)
            {
                Boolert = false;
            }
        }
    }

    /// <summary>
    /// Returns the player from Fighting to Exploring before each pick. Then one attack is tried
    /// from the normal or vulnerable pool.
    /// </summary>
    void AttackChoosingMethod()
    {
        DiffAttacked = false;
        
        if (PlayerS != null && PlayerS.GetComponent<Explore_Movement>())
        {
            Explore_Movement ExploStat = PlayerS.GetComponent<Explore_Movement>();

            if (ExploStat.Over_State == Explore_Movement.Player_States.Fighting)
            {
                ExploStat.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }

        if (!VulnerAttacker)
        {
            NormalAttackSelektor();
        }
        else
        {
            VulnerAttackSelektor();
        }

        // Only when DiffAttacked is true does the CurrIdle value set by the selector survive.
        // Otherwise StandPosSelektor rolls a new side and sets Prepping, so the next idle frame
        // tries again. This also happens after a last-piece attack, which never sets DiffAttacked.
        if (DiffAttacked)
        {
            VulnerAttacker = !VulnerAttacker;

            return;
        }
        else
        {
            StandPosSelektor();
        }
    }

    void VulnerAttackSelektor()
    {
        // The switch handles rolls 0 to 5, one per piece. A roll whose piece is gone, or whose
        // attack repeats PrevAttack, starts nothing, and the choice is retried next idle frame.
        switch (Trackingtong.RandomizerMethod(6, 0, 6000, 0))
        {
            case 0:
                if (Pieces.GregLeftArmObj != null)
                {
                    // When this arm is the only remaining body piece, the repeat check is skipped
                    // so the last piece can keep attacking. DiffAttacked stays false here, so
                    // VulnerAttacker does not flip.
                    if (CheckLastPieceM(Pieces.GregLeftArmObj))
                    {
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LeftArmPunch, ref DiffAttacked))
                    {
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 1:
                if (Pieces.GregRightArmObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregRightArmObj))
                    {
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.RightArmPunch, ref DiffAttacked))
                    {
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 2:
                if (Pieces.GregLeftLegObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregLeftLegObj))
                    {
                        LegSingleStompM(Pieces.GregLeftLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LeftLegStomp, ref DiffAttacked))
                    {
                        LegSingleStompM(Pieces.GregLeftLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 3:
                if (Pieces.GregRightLegObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregRightLegObj))
                    {
                        LegSingleStompM(Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.RightLegStomp, ref DiffAttacked))
                    {
                        LegSingleStompM(Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 4:
                if (Pieces.GregTorsoObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregTorsoObj))
                    {
                        TorsoBodySlamM();
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.BodySlamming, ref DiffAttacked))
                    {
                        TorsoBodySlamM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;

            case 5:
                if (Pieces.GregLanceObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregLanceObj))
                    {
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LancePiking, ref DiffAttacked))
                    {
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
        }
    }

    void NormalAttackSelektor()
    {
        // Twenty cases, with several moves on more than one case. Punches sit on 2 and 16 (left)
        // and 5 and 17 (right). Dual tackles sit on 6 to 8, lance spin on 14 and 15, and power
        // walk on 11, 18 and 19. Arm moves depend on the tackle flags.
        switch (Trackingtong.RandomizerMethod(20, 0, 18000, 0))
        {
            case 0:
                if (Pieces.GregLeftArmObj != null)
                {
                    // A first-stage tackle needs some other body piece to remain. If this arm is
                    // the last, it punches instead.
                    if (!CheckIfArmIsLastM(Pieces.GregLeftArmObj))
                    {
                        if (CheckIfNotPrevAttack(AttackModes.LeftArmTackle, ref DiffAttacked))
                        {
                            CloseUpTackle = false;
                            ArmTackleM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, 1);

                            if (!DidTackle1)
                            {
                                DidTackle1 = true;
                            }
                        }
                    }
                    else
                    {
                        // Forced so the fallback punch counts as a finished choice even though
                        // PrevAttack is not updated.
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }

                    // Set even when the repeat check refused the tackle. AttackChoosingMethod then
                    // overrides it with Prepping because DiffAttacked stayed false.
                    CurrIdle = IdleStates.Waiting;
                }

                break;
            case 1:
                if (Pieces.GregLeftArmObj != null)
                {
                    // The second-stage tackle is only offered after any first-stage tackle has
                    // happened, from either arm.
                    if (DidTackle1)
                    {
                        if (!CheckIfArmIsLastM(Pieces.GregLeftArmObj))
                        {
                            if (CheckIfNotPrevAttack(AttackModes.LeftArmTackle, ref DiffAttacked))
                            {
                                CloseUpTackle = false;
                                ArmTackleM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, 2);

                                if (!DidTackle2)
                                {
                                    DidTackle2 = true;
                                }
                            }
                        }
                        else
                        {
                            DiffAttacked = true;
                            ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }

                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 2:
                if (Pieces.GregLeftArmObj != null)
                {
                    // Punches from this pool only unlock after a second-stage tackle has happened.
                    if (DidTackle2)
                    {
                        if (CheckLastPieceM(Pieces.GregLeftArmObj))
                        {
                            ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                        else if (CheckIfNotPrevAttack(AttackModes.LeftArmPunch, ref DiffAttacked))
                        {
                            ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
            case 3:
                if (Pieces.GregRightArmObj != null)
                {
                    if (!CheckIfArmIsLastM(Pieces.GregRightArmObj))
                    {
                        if (CheckIfNotPrevAttack(AttackModes.RightArmTackle, ref DiffAttacked))
                        {
                            CloseUpTackle = false;
                            ArmTackleM(Pieces.GregRightArmObj, Pieces.GregRightArmScr, 1);

                            if (!DidTackle1)
                            {
                                DidTackle1 = true;
                            }
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }

                    CurrIdle = IdleStates.Waiting;
                }

                break;
            case 4:
                if (Pieces.GregRightArmObj != null)
                {
                    if (DidTackle1)
                    {
                        if (!CheckIfArmIsLastM(Pieces.GregRightArmObj))
                        {
                            if (CheckIfNotPrevAttack(AttackModes.RightArmTackle, ref DiffAttacked))
                            {
                                CloseUpTackle = false;
                                ArmTackleM(Pieces.GregRightArmObj, Pieces.GregRightArmScr, 2);

                                if (!DidTackle2)
                                {
                                    DidTackle2 = true;
                                }
                            }
                        }
                        else
                        {
                            DiffAttacked = true;
                            ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }

                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 5:
                if (Pieces.GregRightArmObj != null)
                {
                    if (DidTackle2)
                    {
                        if (CheckLastPieceM(Pieces.GregRightArmObj))
                        {
                            ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                        else if (CheckIfNotPrevAttack(AttackModes.RightArmPunch, ref DiffAttacked))
                        {
                            ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
            case 6:
                if (Pieces.GregLeftArmObj != null)
                {
                    if (Pieces.GregRightArmObj != null)
                    {
                        // Dual tackles need both arms and an earlier second-stage tackle. Cases 6,
                        // 7 and 8 all store DualTackles, so two dual tackles in a row are refused
                        // whatever the variant.
                        if (DidTackle2)
                        {
                            if (CheckIfNotPrevAttack(AttackModes.DualTackles, ref DiffAttacked))
                            {
                                CloseUpTackle = true;
                                // The last argument picks the variant: 1 makes both arms do the
                                // first tackle, 2 makes both do the second, and 3 mixes them at
                                // random.
                                ArmTacklesM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, Pieces.GregRightArmObj, Pieces.GregRightArmScr, 1);
                                CurrIdle = IdleStates.Waiting;
                            }
                        }
                    }
                }

                break;
            case 7:
                if (Pieces.GregLeftArmObj != null)
                {
                    if (Pieces.GregRightArmObj != null)
                    {
                        if (DidTackle2)
                        {
                            if (CheckIfNotPrevAttack(AttackModes.DualTackles, ref DiffAttacked))
                            {
                                CloseUpTackle = true;
                                ArmTacklesM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, Pieces.GregRightArmObj, Pieces.GregRightArmScr, 2);
                                CurrIdle = IdleStates.Waiting;
                            }
                        }
                    }
                }

                break;
            case 8:
                if (Pieces.GregLeftArmObj != null)
                {
                    if (Pieces.GregRightArmObj != null)
                    {
                        if (DidTackle2)
                        {
                            if (CheckIfNotPrevAttack(AttackModes.DualTackles, ref DiffAttacked))
                            {
                                CloseUpTackle = true;
                                ArmTacklesM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, Pieces.GregRightArmObj, Pieces.GregRightArmScr, 3);
                                CurrIdle = IdleStates.Waiting;
                            }
                        }
                    }
                }

                break;
            case 9:
                if (Pieces.GregLeftLegObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregLeftLegObj))
                    {
                        LegSingleStompM(Pieces.GregLeftLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LeftLegStomp, ref DiffAttacked))
                    {
                        LegSingleStompM(Pieces.GregLeftLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 10:
                if (Pieces.GregRightLegObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregRightLegObj))
                    {
                        LegSingleStompM(Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.RightLegStomp, ref DiffAttacked))
                    {
                        LegSingleStompM(Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 11:
                // Power walk needs both legs present.
                if (Pieces.GregLeftLegObj != null)
                {
                    if (Pieces.GregRightLegObj != null)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.PowerWalking, ref DiffAttacked))
                        {
                            LegsPowerWalkM(Pieces.GregLeftLegScr, Pieces.GregRightLegScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
            case 12:
                if (Pieces.GregTorsoObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregTorsoObj))
                    {
                        TorsoBodySlamM();
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.BodySlamming, ref DiffAttacked))
                    {
                        TorsoBodySlamM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 13:
                if (Pieces.GregLanceObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregLanceObj))
                    {
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LancePiking, ref DiffAttacked))
                    {
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 14:
                if (Pieces.GregLanceObj != null)
                {
                    // The spin is used while any other body piece remains. Once the lance is last,
                    // it falls back to the stinger and forces DiffAttacked so the choice still
                    // counts.
                    if (!CheckIfLanceIsLastM())
                    {
                        if (CheckIfNotPrevAttack(AttackModes.LanceCutting, ref DiffAttacked))
                        {
                            LanceSpinM();
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;
            case 15:
                if (Pieces.GregLanceObj != null)
                {
                    if (!CheckIfLanceIsLastM())
                    {
                        if (CheckIfNotPrevAttack(AttackModes.LanceCutting, ref DiffAttacked))
                        {
                            LanceSpinM();
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }

                break;

            case 16:
                if (Pieces.GregLeftArmObj != null)
                {
                    if (DidTackle2)
                    {
                        if (CheckLastPieceM(Pieces.GregLeftArmObj))
                        {
                            ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                        else if (CheckIfNotPrevAttack(AttackModes.LeftArmPunch, ref DiffAttacked))
                        {
                            ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
            case 17:
                if (Pieces.GregRightArmObj != null)
                {
                    if (DidTackle2)
                    {
                        if (CheckLastPieceM(Pieces.GregRightArmObj))
                        {
                            ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                        else if (CheckIfNotPrevAttack(AttackModes.RightArmPunch, ref DiffAttacked))
                        {
                            ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
            case 18:
                if (Pieces.GregLeftLegObj != null)
                {
                    if (Pieces.GregRightLegObj != null)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.PowerWalking, ref DiffAttacked))
                        {
                            LegsPowerWalkM(Pieces.GregLeftLegScr, Pieces.GregRightLegScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
            
            case 19:
                if (Pieces.GregLeftLegObj != null)
                {
                    if (Pieces.GregRightLegObj != null)
                    {
                        if (CheckIfNotPrevAttack(AttackModes.PowerWalking, ref DiffAttacked))
                        {
                            LegsPowerWalkM(Pieces.GregLeftLegScr, Pieces.GregRightLegScr);
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Walks toward the edge chosen in StandPos at Values[2] units per second and sets AtPos once
    /// the edge is reached or passed. IdleFlip changes only while the body is on the far side of
    /// the midpoint.
    /// </summary>
    void GoingToPosMethod()
    {
        switch (StandPos)
        {
            case IdlePost.Left:
                if (transform.position.x > Values[0].ParamValue)
                {
                    // Transform.Translate defaults to the object's local space, so this moves
                    // along the body's own left axis.
                    transform.Translate(Vector3.left * Values[2].ParamValue * Time.deltaTime);
                }
                else
                {
                    CurrIdle = IdleStates.AtPos;
                }

                // The midpoint is Values[0] + (Values[1] - Values[0]) / 2. Example: edges -4 and 6
                // give a midpoint of 1, so heading left sets IdleFlip once x drops below 1.
                if (transform.position.x < (Values[0].ParamValue + ((Values[1].ParamValue - Values[0].ParamValue) / 2)))
                {
                    IdleFlip = true;
                }

                break;
            case IdlePost.Right:
                if (transform.position.x < Values[1].ParamValue)
                {
                    transform.Translate(Vector3.right * Values[2].ParamValue * Time.deltaTime);
                }
                else
                {
                    CurrIdle = IdleStates.AtPos;
                }

                if (transform.position.x > (Values[0].ParamValue + ((Values[1].ParamValue - Values[0].ParamValue) / 2)))
                {
                    IdleFlip = false;
                }

                break;
        }
    }

    private void UnBoolerMethod(bool Booler, bool Target)
    {
        if (Booler != Target)
        {
            Booler = Target;
            Debug.Log("Switch");
        }
    }

    /// <summary>
    /// Rolls a new side and moves the cycle to Prepping, so the next idle frame runs
    /// AttackChoosingMethod. The side picked here is where the body walks after the next attack,
    /// and what TorsoBodySlamM and LanceStingerM read.
    /// </summary>
    void StandPosSelektor()
    {
        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
        {
            case 0:
                StandPos = IdlePost.Left;
                break;
            case 1:
                StandPos = IdlePost.Right;
                break;
        }

        CurrIdle = IdleStates.Prepping;
    }
    /// <summary>
    /// Same roll as StandPosSelektor but leaves CurrIdle alone. Start uses it so the initial
    /// Waiting state is kept.
    /// </summary>
    void StandPosSelektor2()
    {
        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
        {
            case 0:
                StandPos = IdlePost.Left;
                break;
            case 1:
                StandPos = IdlePost.Right;
                break;
        }
    }

    /// <summary>
    /// Only pieces whose state is Idle are given a target, so attacking or vulnerable pieces keep
    /// their own targets. The head, arms and lance swap sides with IdleFlip. The legs use the same
    /// layout either way.
    /// </summary>
    void SetPiecesIdlesPos()
    {
        if (IdleFlip == false)
        {
            if (Pieces.GregHeadScr.CurrState == PieceStates.Idle)
            {
                // The head gets a target but no immediate z snap, unlike the other pieces.
                Pieces.GregHeadScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[1].ParamValue,
                    transform.position.y + PiecesOffsets[2].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            }

            if (Pieces.GregTorsoScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregTorsoScr.TargetPos = new Vector3(transform.position.x, transform.position.y,
                    transform.position.z);
                // The torso sits exactly on the body's x and y; only its z is pushed by
                // PiecesOffsets[14].
                ModderZMethod(Pieces.GregTorsoObj, PiecesOffsets[14].ParamValue);
            }

            if (Pieces.GregLeftArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLeftArmScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[4].ParamValue,
                    transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z - PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregLeftArmObj, -PiecesOffsets[0].ParamValue);
            }

            if (Pieces.GregRightArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregRightArmScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[3].ParamValue,
                    transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregRightArmObj, PiecesOffsets[0].ParamValue);
            }

            if (Pieces.GregLanceScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLanceScr.TargetPos = new Vector3(transform.position.x - PiecesOffsets[8].ParamValue,
                    transform.position.y + PiecesOffsets[9].ParamValue, transform.position.z + (PiecesOffsets[0].ParamValue * 2));
                ModderZMethod(Pieces.GregLanceObj, PiecesOffsets[0].ParamValue * 2);
            }
        }
        else if (IdleFlip == true)
        {
            if (Pieces.GregHeadScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregHeadScr.TargetPos = new Vector3(transform.position.x - PiecesOffsets[1].ParamValue,
                    transform.position.y + PiecesOffsets[2].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            }

            if (Pieces.GregTorsoScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregTorsoScr.TargetPos = new Vector3(transform.position.x, transform.position.y,
                    transform.position.z);
                ModderZMethod(Pieces.GregTorsoObj, PiecesOffsets[14].ParamValue);
            }

            if (Pieces.GregLeftArmScr.CurrState == PieceStates.Idle)
            {
                // In the flipped layout each arm takes the other arm's unflipped x offset, scaled
                // by PiecesOffsets[11] for the left arm and PiecesOffsets[10] for the right arm.
                Pieces.GregLeftArmScr.TargetPos = new Vector3(transform.position.x - (PiecesOffsets[3].ParamValue * PiecesOffsets[11].ParamValue),
                    transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z - PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregLeftArmObj, PiecesOffsets[0].ParamValue);
            }

            if (Pieces.GregRightArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregRightArmScr.TargetPos = new Vector3(transform.position.x - (PiecesOffsets[4].ParamValue * PiecesOffsets[10].ParamValue),
                    transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregRightArmObj, -PiecesOffsets[0].ParamValue);
            }

            if (Pieces.GregLanceScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLanceScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[8].ParamValue,
                    transform.position.y + PiecesOffsets[9].ParamValue, transform.position.z + (PiecesOffsets[0].ParamValue * 2));
                ModderZMethod(Pieces.GregLanceObj, PiecesOffsets[0].ParamValue * 2);
            }
        }

        // Legs straddle the body: the left leg goes at x minus ([6] + [12]) and the right leg at x
        // plus ([6] + [13]).
        if (Pieces.GregLeftLegScr.CurrState == PieceStates.Idle)
        {
            Pieces.GregLeftLegScr.TargetPos = new Vector3(transform.position.x - (PiecesOffsets[6].ParamValue + PiecesOffsets[12].ParamValue),
                transform.position.y + PiecesOffsets[7].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            ModderZMethod(Pieces.GregLeftLegObj, PiecesOffsets[0].ParamValue);
        }

        if (Pieces.GregRightLegScr.CurrState == PieceStates.Idle)
        {
            Pieces.GregRightLegScr.TargetPos = new Vector3(transform.position.x + (PiecesOffsets[6].ParamValue + PiecesOffsets[13].ParamValue),
                transform.position.y + PiecesOffsets[7].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            ModderZMethod(Pieces.GregRightLegObj, PiecesOffsets[0].ParamValue);
        }
    }

    /// <summary>
    /// Snaps only z, at once, relative to this body's z. x and y are left for the piece to reach
    /// through its TargetPos.
    /// </summary>
    void ModderZMethod(GameObject Objecto, float OffsetZ)
    {
        Objecto.transform.position = new Vector3(Objecto.transform.position.x,
            Objecto.transform.position.y, transform.position.z + OffsetZ);
    }

    /// <summary>
    /// Counts busy pieces, the head included, and records which of the six non-head pieces are
    /// gone. The head never counts toward the last stand.
    /// </summary>
    void CheckForStates()
    {
        bool TrueLastPiece = true;
        int PiecesCoutHold = 0;
        // Slots: 0 torso, 1 left arm, 2 right arm, 3 left leg, 4 right leg, 5 lance. A slot is
        // true when that piece is gone.
        bool[] Oblij = new bool[6];

        if (Pieces.GregHeadObj != null)
        {
            if (Pieces.GregHeadScr.CurrState == PieceStates.Attacking ||
                Pieces.GregHeadScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }

        if (Pieces.GregTorsoObj != null)
        {
            if (Pieces.GregTorsoScr.CurrState == PieceStates.Attacking ||
                Pieces.GregTorsoScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }
        else
        {
            Oblij[0] = true;
        }

        if (Pieces.GregLeftArmObj != null)
        {
            if (Pieces.GregLeftArmScr.CurrState == PieceStates.Attacking ||
                Pieces.GregLeftArmScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }
        else
        {
            Oblij[1] = true;
        }

        if (Pieces.GregRightArmObj != null)
        {
            if (Pieces.GregRightArmScr.CurrState == PieceStates.Attacking ||
                Pieces.GregRightArmScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }
        else
        {
            Oblij[2] = true;
        }

        if (Pieces.GregLeftLegObj != null)
        {
            if (Pieces.GregLeftLegScr.CurrState == PieceStates.Attacking ||
                Pieces.GregLeftLegScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }
        else
        {
            Oblij[3] = true;
        }

        if (Pieces.GregRightLegObj != null)
        {
            if (Pieces.GregRightLegScr.CurrState == PieceStates.Attacking ||
                Pieces.GregRightLegScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }
        else
        {
            Oblij[4] = true;
        }

        if (Pieces.GregLanceObj != null)
        {
            if (Pieces.GregLanceScr.CurrState == PieceStates.Attacking ||
                Pieces.GregLanceScr.CurrState == PieceStates.Vulnerable)
            {
                PiecesCoutHold++;
            }
        }
        else
        {
            Oblij[5] = true;
        }

        // Example: the left arm attacking and the torso vulnerable give a count of 2, so
        // MultiPieceAttack. With nothing busy and the lance still present, the state is AllIdle.
        // With nothing busy and all six slots gone, it is LastStand.
        if (PiecesCoutHold == 0)
        {
            bool AllGone = true;

            for (int i = 0; i < Oblij.Length; i++)
            {
                if (!Oblij[i])
                {
                    AllGone = false;
                    break;
                }
            }

            if (AllGone == false)
            {
                MakeCurrState(ManagerStates.AllIdle);
            }
            else if (AllGone == TrueLastPiece)
            {
                MakeCurrState(ManagerStates.LastStand);
            }
        }
        else if (PiecesCoutHold == 1)
        {
            MakeCurrState(ManagerStates.SimplePieceAttack);
        }
        else if (PiecesCoutHold > 1)
        {
            MakeCurrState(ManagerStates.MultiPieceAttack);
        }
    }

    /// <summary>
    /// The guard does not change the result; CurrState ends equal to State.
    /// </summary>
    void MakeCurrState(ManagerStates State)
    {
        if (CurrState != State)
        {
            CurrState = State;
        }
    }

    ///#################################################################################
    /// ###################        MOVING PIECES

    public bool GregPartFollowerMethod2(Vector3 CurrPos, Vector3 TargetPos, Vector3 PrePos, float Speed, tk2dSprite Pritter, bool Flip, float Offset,
        Rigidbody RigiBod, bool Booler)
    {
        // The incoming Booler is overwritten, so the answer comes only from the return value: true
        // when the position lies strictly inside a square of half-size Offset around TargetPos on
        // x and y. On that frame nothing is moved.
        bool TrueToFlip = true;
        Booler = false;

        // So the Bossinator stops when on the positor
        if (CurrPos.x > TargetPos.x - Offset && CurrPos.x < TargetPos.x + Offset &&
            CurrPos.y > TargetPos.y - Offset && CurrPos.y < TargetPos.y + Offset)
        {
            Booler = true;
        }
        else
        {
            RigiBod.velocity = Vector3.zero;
            // Speed works as a fraction of the remaining gap, and Mathf.Lerp clamps it to between
            // 0 and 1. Example: x at 0, target 10, Speed 0.1 moves to 1 this call, then to 1.9
            // next. z is kept.
            var PngX = Mathf.Lerp(CurrPos.x, TargetPos.x, Speed);
            var PngY = Mathf.Lerp(CurrPos.y, TargetPos.y, Speed);

            RigiBod.gameObject.transform.position = new Vector3(PngX, PngY, CurrPos.z);
        }

        // The nested checks come down to setting the sprite's FlipX equal to Flip.
        if (Flip)
        {
            if (Flip == TrueToFlip)
            {
                if (Pritter.FlipX == false)
                {
                    Pritter.FlipX = true;
                }
            }
        }
        else
        {
            if (Pritter.FlipX == true)
            {
                Pritter.FlipX = false;
            }
        }

        return Booler;
    }

    /// <summary>
    /// Velocity-driven mover. Inside the Offset square it stops the body. Outside it, it drives
    /// toward TargetPos at Speed, with z at a tenth of that. The comparisons are strict, so an
    /// Offset of 0 never stops it.
    /// </summary>
    public void GregPartFollowerMethod(Vector3 CurrPos, Vector3 TargetPos, float Speed, tk2dSprite Pritter, bool Flip, float Offset,
        Rigidbody RigiBod)
    {
        bool TrueToFlip = true;

        // So the Bossinator stops when on the positor
        if (CurrPos.x > TargetPos.x - Offset && CurrPos.x < TargetPos.x + Offset &&
            CurrPos.y > TargetPos.y - Offset && CurrPos.y < TargetPos.y + Offset)
        {
            RigiBod.velocity = Vector3.zero;
        }
        else
        {
            // Example: from (0,0,0) toward (3,4,0) the direction is (0.6,0.8,0). With Speed 5 the
            // velocity becomes (3,4,0).
            Vector3 PosVector = (TargetPos - CurrPos).normalized;
            RigiBod.velocity = new Vector3(PosVector.x * Speed, PosVector.y * Speed, PosVector.z * (Speed / 10));
        }

        if (Flip)
        {
            if (Flip == TrueToFlip)
            {
                if (Pritter.FlipX == false)
                {
                    Pritter.FlipX = true;
                }
            }
        }
        else
        {
            if (Pritter.FlipX == true)
            {
                Pritter.FlipX = false;
            }
        }
    }

    ///#####################################################################################
    /// #############################    Animation Methodos

    public void MakeAnimPlay(tk2dSpriteAnimator Ammin, string Anim)
    {
        // Restarts nothing when Anim is already playing, so this can be called every frame.
        if (Ammin.IsPlaying(Anim) == false)
        {
            Ammin.Play(Anim);
        }
    }

    /// <summary>
    /// AnimsList holds pairs: BaseAnim is the unflipped clip and BaseAnim + 1 is the flipped one.
    /// Example: with BaseAnim 2, index 2 plays when FlipX is false and index 3 when it is true.
    /// </summary>
    public void ChooseAnimAndPlay(tk2dSprite Pritter, tk2dSpriteAnimator Minator, int BaseAnim, List<StringsBuilder> AnimsList)
    {
        bool TrueToFlip = true;

        if (Pritter.FlipX == false)
        {
            if (!Minator.IsPlaying(AnimsList[BaseAnim].Text))
            {
                Minator.Play(AnimsList[BaseAnim].Text);
            }

            return;
        }
        else if (Pritter.FlipX == TrueToFlip)
        {
            if (!Minator.IsPlaying(AnimsList[BaseAnim + 1].Text))
            {
                Minator.Play(AnimsList[BaseAnim + 1].Text);
            }
        }
    }

    ///#####################################################################################
    /// ############# Player general Damage and toss

    public void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health,
        int Damage, Vector3 PushVector, float PushForce)
    {
        // Health is reduced without a lower bound in this method. The player's state stays Tossed
        // until PlayerResetter runs.
        Health.CurrentHealth -= Damage;
        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
        StartCoroutine(PlayerResetter(Explorer));
    }

    private IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        // After 0.35 seconds the player is set back to Exploring, whatever state it is in by then.
        yield return new WaitForSeconds(0.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }
    ///######################################################################################
    /// ######## Collider Managor

    public void CollsManagerMethod(Collider Coll, bool Triggert, bool Activar)
    {
        // Activating enables the collider and sets its trigger mode. Deactivating only disables it
        // and leaves isTrigger as it was.
        if (Activar)
        {
            if (Coll.enabled == false)
            {
                Coll.enabled = true;
            }

            if (Coll.isTrigger != Triggert)
            {
                Coll.isTrigger = Triggert;
            }
        }
        else
        {
            if (Coll.enabled == true)
            {
                Coll.enabled = false;
            }
        }
    }
    public void TiredBallonManagerMethod ( GameObject Ballon, Vector3 BasePos, Vector3 PlayerPos,
       PieceStates CurrPieceState, float OffsetX, float OffsetY)
    {
        // for detecting what rotation Should the ballon be in and what offset it should have
        if (PlayerPos.x > BasePos.x)
        {
            if (Ballon.GetComponent<tk2dSprite>().FlipX == true)
            {
                Ballon.GetComponent<tk2dSprite>().FlipX = false;
            }
            
            // The tiny negative z offset keeps the balloon at a slightly different depth from the
            // piece at BasePos.
            Ballon.transform.position = new Vector3(BasePos.x - OffsetX, BasePos.y + OffsetY, BasePos.z - 0.00001f);
        }
        else
        {
            if (Ballon.GetComponent<tk2dSprite>().FlipX == false)
            {
                Ballon.GetComponent<tk2dSprite>().FlipX = true;
            }
            
            Ballon.transform.position = new Vector3(BasePos.x + OffsetX, BasePos.y + OffsetY, BasePos.z - 0.00001f);
        }

        //for detecting if the ballon should appear or not
        if (CurrPieceState == PieceStates.Vulnerable)
        {
            if (!Ballon.activeInHierarchy)
            {
                Ballon.SetActive(true);
            }
        }
        else
        {
            if (Ballon.activeInHierarchy)
            {
                Ballon.SetActive(false);
            }
        }
    }

    private void MethodsStarter()
    {
        Methods = new Dictionary<string, Action>();
    }

    /// <summary>
    /// Sets where the arm holds during an attack and snaps its z to the body's z plus twice
    /// PiecesOffsets[0]. The x and y are reached later through TargetPos.
    /// </summary>
    private void SetArmsHold(GameObject Objecto, GranGregArm ArmScr, GranGregArm.StandingPos HoldPos, float HoldX, float HoldY)
    {
        ArmScr.HoldPos = HoldPos;
        ArmScr.TargetPos = new Vector3(HoldX, HoldY, transform.position.z + (PiecesOffsets[0].ParamValue * 2));
        ModderZMethod(Objecto, (PiecesOffsets[0].ParamValue * 2));
    }
    private void ArmTackleM(GameObject Arm, GranGregArm ArmieScript,  int Tackle)
    {
        // Random side: AtLeft uses Values[3], or Values[6] when CloseUpTackle is set. AtRight uses
        // Values[4] or Values[7]. The height is always Values[5].
        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
        {
            case 0:
                if (CloseUpTackle == true)
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtLeft, Values[6].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                }
                break;
            case 1:
                if (CloseUpTackle == true)
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtRight, Values[7].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                }
                break;
        }

        // Only 1 and 2 start a tackle; any other value sets the hold position and does nothing
        // more.
        switch (Tackle)
        {
            case 1:
                ArmieScript.MakeTackle1();
                break;
            case 2:
                ArmieScript.MakeTackle2();
                break;
        }
    }

    private void ArmTacklesM(GameObject Arm1, GranGregArm ArmieScript1, GameObject Arm2, GranGregArm ArmieScript2,
        int Tackle)
    {
        // One roll decides which arm takes the left hold. The other arm always takes the right
        // hold, so the two never share a side.
        int RandomNum = Trackingtong.RandomizerMethod(2, 0, 200, 0);

        switch (RandomNum)
        {
            case 0:
                if (CloseUpTackle == true)
                {
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtLeft, Values[6].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtRight, Values[7].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                }

                break;

            case 1:
                if (CloseUpTackle == true)
                {
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtLeft, Values[6].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtRight, Values[7].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                }

                break;
        }

        switch (Tackle)
        {
            case 1:
                ArmieScript1.MakeTackle1();
                ArmieScript2.MakeTackle1();
                break;
            case 2:
                ArmieScript1.MakeTackle2();
                ArmieScript2.MakeTackle2();
                break;
            case 3:
                // Variant 3 rolls again to decide which arm does the first tackle; the other arm
                // does the second.
                switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                {
                    case 0:
                        ArmieScript1.MakeTackle1();
                        ArmieScript2.MakeTackle2();
                        break;
                    case 1:
                        ArmieScript1.MakeTackle2();
                        ArmieScript2.MakeTackle1();
                        break;
                }

                break;
        }
    }
    private void ArmPunchM (GameObject Arm, GranGregArm ArmieScript)
    {
        // Punches always use the far hold x values Values[3] and Values[4], whatever CloseUpTackle
        // holds.
        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
        {
            case 0:
                SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                break;
            case 1:
                SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                break;
        }
        ArmieScript.MakePunchMethod();
    }

    private void LegSingleStompM(GranGregLeg LeggyScript)
    {
        // Only the side is chosen here. The leg script's stomp call starts the attack from that
        // side.
        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
        {
            case 0:
                LeggyScript.StandPos = GranGregLeg.StandingPost.AtLeft;
                break;
            case 1:
                LeggyScript.StandPos = GranGregLeg.StandingPost.AtRight;
                break;
        }

        LeggyScript.MakeStompMethod();
    }

    private void LegsPowerWalkM(GranGregLeg Leggy1, GranGregLeg Leggy2)
    {
        // Two independent rolls: the first puts both legs on the same side, the second decides
        // which leg goes to the outer x.
        var RandomNum = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        var AnotherRandomnum = Trackingtong.RandomizerMethod(2, 0, 200, 0);

        switch (RandomNum)
        {
            case 0:
                Leggy1.StandPos = GranGregLeg.StandingPost.AtLeft;
                Leggy2.StandPos = GranGregLeg.StandingPost.AtLeft;

                switch (AnotherRandomnum)
                {
                    case 0:
                        // x comes from each leg's own Values[8] for the left side (Values[9] for
                        // the right), plus or minus its Values[10]. Example: [8]=2 and [10]=1 put
                        // the legs at 1 and 3. Both y values use the second leg's Values[11] added
                        // to the player's y.
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[8].ParamValue - Leggy1.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[8].ParamValue + Leggy2.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        break;
                    case 1:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[8].ParamValue + Leggy1.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[8].ParamValue - Leggy2.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        break;
                }

                break;
            case 1:
                Leggy1.StandPos = GranGregLeg.StandingPost.AtRight;
                Leggy2.StandPos = GranGregLeg.StandingPost.AtRight;

                switch (AnotherRandomnum)
                {
                    case 0:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[9].ParamValue - Leggy1.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[9].ParamValue + Leggy2.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        break;
                    case 1:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[9].ParamValue + Leggy1.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[9].ParamValue - Leggy2.Values[10].ParamValue, (PlayerS.transform.position.y + Leggy2.Values[11].ParamValue),
                            (PlayerS.transform.position.z));
                        break;
                }

                break;
        }

        Leggy1.MakeWalkerMethod();
        Leggy2.MakeWalkerMethod();
    }

    private void TorsoBodySlamM()
    {
        // The side comes from StandPos, which StandPosSelektor set during the AtPos step.
        switch (StandPos)
        {
            case IdlePost.Left:
                Pieces.GregTorsoScr.StandPos = GranGregTorso.StandingPosters.AtLeft;
                break;
            case IdlePost.Right:
                Pieces.GregTorsoScr.StandPos = GranGregTorso.StandingPosters.AtRight;
                break;
        }

        // Moves the torso onto the player's z before the slam; x and y are left to the torso
        // script.
        Pieces.GregTorsoObj.transform.position = new Vector3(Pieces.GregTorsoObj.transform.position.x,
            Pieces.GregTorsoObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregTorsoScr.MakeSlammingMethod();
    }

    private void LanceStingerM()
    {
        switch (StandPos)
        {
            case IdlePost.Left:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopLeft;
                break;
            case IdlePost.Right:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopRight;
                break;
        }

        Pieces.GregLanceObj.transform.position = new Vector3(Pieces.GregLanceObj.transform.position.x,
            Pieces.GregLanceObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregLanceScr.MakeStingerMeth();
    }

    private void LanceSpinM()
    {
        // One of four corners at random, unlike the stinger, which uses a top corner on the
        // StandPos side.
        switch (Trackingtong.RandomizerMethod(4, 0, 800, 0))
        {
            case 0:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtBottomLeft;
                break;
            case 1:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopLeft;
                break;
            case 2:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtBottomRight;
                break;
            case 3:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopRight;
                break;
        }

        Pieces.GregLanceObj.transform.position = new Vector3(Pieces.GregLanceObj.transform.position.x,
            Pieces.GregLanceObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregLanceScr.MakeSpinMethod();
    }

    private void LastAttackM()
    {
        // The head is brought onto the player's z before its launch call, and the music scene type
        // is set to Muted.
        Pieces.GregHeadObj.transform.position = new Vector3(Pieces.GregHeadObj.transform.position.x,
            Pieces.GregHeadObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregHeadScr.LauncherMehtor();
        Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
        // Disabling this component stops Update, so OverMethod, the state checks and the idle
        // positioning all end here.
        enabled = false;
    }
}
