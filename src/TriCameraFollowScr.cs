/*
 * Positions and aims this object as a camera each frame, but only after a player object has been
 * found. Update calls UberM, which looks for the player, parents the object returned by
 * MusicBoxFinder to it, builds the two CameraPositions points once, and then hands off to one of
 * three follow routines chosen by Mode. Each routine builds a target position from a tracked
 * transform plus offsets read by index from CameraVals, eases toward it with SmoothPos and turns
 * the camera with LookAt. LerpingM and MakerLerpM write Lerper, Lerper2, FollowingOffsetVect and
 * CameraVals entries 4 and 7 in the same frame, before MiddlePosFinder and StaticOffsetMaker read
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriCameraFollowScr : MonoBehaviour
{
    //Scripts Grab
    [SerializeField] PlayerTriPosHandler PosHandler;
    [SerializeField] PuzzleFightManagerScr PuzzleManager;
    [SerializeField] Transform ThirdPersonFollow;

    //Base vars
    private CameraPositions AnchorPoint;
    /// <summary>
    /// LookAtPoint is built on the player and CenterAtPoint on PosHandler.BattleArena; the follow
    /// routines read their Transformer transforms.
    /// </summary>
    private CameraPositions LookAtPoint, CenterAtPoint;
    private Vector3 TargetMovePos;
    /// <summary>
    /// StaticPooserOffsetVect.x is scaled by Lerper2 for the sideways shift in StaticPooser mode,
    /// and its y is scaled by how high the player stands.
    /// </summary>
    public Vector3 LookAtPointOffsetVect, LookAtStaticOffsetVect, StaticPooserOffsetVect;
    private Vector3 LookDirection;
    //Changing vars
    private Vector3 FollowingOffsetVect;
    public Vector3 FollowingOffsetVectCenter, FollowingOffsetVectSides;
    /// <summary>
    /// Entries are read by position up to index 14, so the list needs at least 15 entries. Entries
    /// 4 and 7 are working slots that MakerLerpM overwrites from entries 5/6 and 8/9.
    /// </summary>
    public List<FloatsBuilder> CameraVals = new List<FloatsBuilder>();

    //Internal vars
    private GameObject PlayerS;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Explore_Movement Explorer;
    private Vector3 VelocityCameraSmooth = Vector3.zero;
    public enum FollowModes { Centered, Sided, StaticPooser};
    public FollowModes Mode;
    /// <summary>
    /// Makes the two InitializerM calls happen once; each call creates a new empty GameObject.
    /// </summary>
    private bool Setted;
    private bool SettedBoxer;
    /// <summary>
    /// Signed fractions between -1 and 1 that MakerLerpM computes from where the player stands
    /// along the current axis.
    /// </summary>
    private float Lerper, Lerper2;

    // Start is called before the first frame update
    private void Start()
    {
        SettedBoxer = false;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // Until a player is found the camera does not move; the search runs again every frame.
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            if (PlayerS != null && Trackingtong.MusicBoxFinder() != null)
            {
                // Zeroing the local position and rotation after parenting puts the music box at
                // the player's origin and lines it up with the player.
                Trackingtong.MusicBoxFinder().gameObject.transform.parent = PlayerS.transform;
                Trackingtong.MusicBoxFinder().gameObject.transform.localPosition = Vector3.zero;
                Trackingtong.MusicBoxFinder().gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                SettedBoxer = true;
            }
        }
        else
        {
            if (!Setted)
            {
                // PosHandler must already be assigned here, because CenterAtPoint reads
                // PosHandler.BattleArena.
                LookAtPoint.InitializerM("Looking at Spot", LookAtPointOffsetVect, new GameObject().transform, PlayerS.transform);
                CenterAtPoint.InitializerM("Center at Spot", LookAtStaticOffsetVect, new GameObject().transform, PosHandler.BattleArena.transform);
                Setted = true;
            }
            // Covers a music box that shows up only after the player has been found.
            if (!SettedBoxer && Trackingtong.MusicBoxFinder() != null)
            {
                Trackingtong.MusicBoxFinder().gameObject.transform.parent = PlayerS.transform;
                Trackingtong.MusicBoxFinder().gameObject.transform.localPosition = Vector3.zero;
                Trackingtong.MusicBoxFinder().gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                SettedBoxer = true;
            }
            switch (Mode)
            {
                // Mode has only the three named values, so this branch runs only for a value cast
                // from an integer.
                default:
                    break;

                case FollowModes.Centered:
                    {
                        CenteredFollowM();
                    }
                    break;
                case FollowModes.Sided:
                    {
                        SidedFollowM();
                    }
                    break;
                case FollowModes.StaticPooser:
                    {
                        StaticPooserM();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// StaticOffsetMaker must run first, because it calls LerpingM and refreshes Lerper2 before the
    /// position is computed. The camera then looks at the shifted arena centre, not at the player.
    /// </summary>
    private void StaticPooserM()
    {
        //OffsetOnes
        Vector3 OffsetVect = StaticOffsetMaker();
        //StaticOnes
        TargetMovePos = StaticPosFinder(CenterAtPoint.Transformer, LookAtPoint.Transformer, OffsetVect);
        //Set Position
        Vector3 FromPos = transform.position;
        SmoothPos(ref FromPos, TargetMovePos);

        transform.position = FromPos;
        transform.LookAt(CenterAtPoint.Transformer.position + OffsetVect);
    }

    /// <summary>
    /// Result = arena centre + offset + centre.up × CameraVals[10], minus the flattened forward of
    /// LookAtPoint × CameraVals[14] while Fighting, or × CameraVals[11] otherwise.
    /// </summary>
    private Vector3 StaticPosFinder(Transform Center, Transform Forwarder, Vector3 Offsetter)
    {
        //TargetFinding
        Vector3 FindPos = new Vector3(Center.position.x, Center.position.y, Center.position.z);
        FindPos += Offsetter;
        LookDirection = Forwarder.forward;
        // The flattened forward is not renormalised, so tilt shortens the pull-back. For example,
        // forward (0, 0.6, 0.8) becomes (0, 0, 0.8), and with a distance of 10 the camera sits 8
        // units back.
        LookDirection.y = 0;
        Vector3 ReturnPos = Vector3.zero;
        // On the first call the Explore_Movement is cached and the non-fighting distance is used,
        // whatever the player's state.
        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            ReturnPos = FindPos + Center.up * CameraVals[10].ParamValue - LookDirection * CameraVals[11].ParamValue;
        }
        else
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                ReturnPos = FindPos + Center.up * CameraVals[10].ParamValue - LookDirection * CameraVals[14].ParamValue;
            }
            else
            {
                ReturnPos = FindPos + Center.up * CameraVals[10].ParamValue - LookDirection * CameraVals[11].ParamValue;
            }
        }
        //TargetCompensation
        return ReturnPos;
    }

    /// <summary>
    /// Lerper2 scales StaticPooserOffsetVect.x along world x when facing Normal0 or Back180, and
    /// along world z when facing Left90 or Right270, with the sign flipped for Right270. For any
    /// other facing the sideways part stays zero.
    /// </summary>
    private Vector3 StaticOffsetMaker()
    {
        Vector3 VectReturner = new Vector3();
        //PlayerRotationTracking -> RelativeStaticOffset
        LerpingM();
        // When LerpingM returned early, Lerper2 still holds its value from an earlier frame.
        switch (PosHandler.Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                {
                    VectReturner = new Vector3(StaticPooserOffsetVect.x * Lerper2, 0, 0);
                }
                break;
            case Explore_Movement.PlayerRotts.Back180:
                {
                    VectReturner = new Vector3(StaticPooserOffsetVect.x * Lerper2, 0, 0);
                }
                break;
            case Explore_Movement.PlayerRotts.Left90:
                {
                    VectReturner = new Vector3(0, 0, StaticPooserOffsetVect.x * Lerper2);
                }
                break;
            case Explore_Movement.PlayerRotts.Right270:
                {
                    VectReturner = new Vector3(0, 0, StaticPooserOffsetVect.x * -Lerper2);
                }
                break;
        }

        StaticHeighOffsetterM(ref VectReturner);

        return VectReturner;
    }

    /// <summary>
    /// Sets y to StaticPooserOffsetVect.y × the player's fraction between two heights above the
    /// arena. Example: arena y 0, CameraVals[12] 2, CameraVals[13] 6, player y 4 gives 0.5. Above 6
    /// the fraction clamps to 1; below 2 the method returns and y stays 0.
    /// </summary>
    private void StaticHeighOffsetterM(ref Vector3 ToMod)
    {
        //Calc
        float PlayerHeight = PlayerS.transform.position.y;
        float StaticBaseHight = CenterAtPoint.Transformer.position.y + CameraVals[12].ParamValue;
        float StaticPos = CenterAtPoint.Transformer.position.y + CameraVals[13].ParamValue;
        //StaticYFoller
        if (PlayerHeight < StaticBaseHight) { return; }
        ToMod = new Vector3(ToMod.x, StaticPooserOffsetVect.y * Mathf.InverseLerp(StaticBaseHight, StaticPos, PlayerHeight), ToMod.z);
    }

    /// <summary>
    /// LerpingM runs first so that MiddlePosFinder gets this frame's Lerper, Lerper2,
    /// FollowingOffsetVect and clamp limits.
    /// </summary>
    private void SidedFollowM()
    {
        //PlayerRotationTracking -> RelativeOffset
        LerpingM();

        //OffsetingOfTarget
        TargetMovePos = MiddlePosFinder(LookAtPoint.Transformer, FollowingOffsetVect, Lerper);
        //Set Position
        Vector3 FromPos = transform.position;
        SmoothPos(ref FromPos, TargetMovePos);

        transform.position = FromPos;
        transform.LookAt(LookAtPoint.Transformer.position);
    }

    /// <summary>
    /// Picks world x as the player's axis for Normal0 and Back180, and world z for the other two
    /// facings. It orders the min and max bounds per facing and passes the puzzle position that
    /// counts as centre, left or right for that facing. Early returns keep the previous frame's
    /// values.
    /// </summary>
    private void LerpingM()
    {
        if (PosHandler == null) { return; }
        if (PosHandler.Explorer == null) { return; }
        switch (PosHandler.Explorer.CurrRott)
        {
            default:
                return;
            case Explore_Movement.PlayerRotts.Normal0:
                {
                    MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back0, PuzzleFightManagerScr.PuzzlePositions.Back270, PuzzleFightManagerScr.PuzzlePositions.Back90,
                        PosHandler.Explorer.gameObject.transform.position.x, PosHandler.MinX, PosHandler.MaxX);
                }
                break;
            case Explore_Movement.PlayerRotts.Left90:
                {
                    MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back90, PuzzleFightManagerScr.PuzzlePositions.Back0, PuzzleFightManagerScr.PuzzlePositions.Back180,
                        PosHandler.Explorer.gameObject.transform.position.z, PosHandler.MaxZ, PosHandler.MinZ);
                }
                break;
            case Explore_Movement.PlayerRotts.Back180:
                {
                    MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back180, PuzzleFightManagerScr.PuzzlePositions.Back90, PuzzleFightManagerScr.PuzzlePositions.Back270,
                        PosHandler.Explorer.gameObject.transform.position.x, PosHandler.MaxX, PosHandler.MinX);
                }
                break;
            case Explore_Movement.PlayerRotts.Right270:
                {
                    MakerLerpM(PuzzleFightManagerScr.PuzzlePositions.Back270, PuzzleFightManagerScr.PuzzlePositions.Back180, PuzzleFightManagerScr.PuzzlePositions.Back0,
                        PosHandler.Explorer.gameObject.transform.position.z, PosHandler.MinZ, PosHandler.MaxZ);
                }
                break;
        }
    }

    /// <summary>
    /// If the puzzle position matches none of the three, this zeroes the fractions, the two clamp
    /// slots and the follow offset. Otherwise the fractions come from where Pooser falls relative
    /// to the midpoint of the axis.
    /// </summary>
    private void MakerLerpM(PuzzleFightManagerScr.PuzzlePositions CenterVal, PuzzleFightManagerScr.PuzzlePositions LeftVal, PuzzleFightManagerScr.PuzzlePositions RightVal, float Pooser, float AxisMin, float AxisMax)
    {
        if (PuzzleManager.OverPos != CenterVal && PuzzleManager.OverPos != LeftVal && PuzzleManager.OverPos != RightVal)
        {
            Lerper = 0; Lerper2 = 0;
            CameraVals[4].ParamValue = 0; CameraVals[7].ParamValue = 0; FollowingOffsetVect = Vector3.zero; return;
        }
        // Midpoint of the axis; for example, bounds 0 and 10 give 5.
        float Poison = Mathf.Lerp(AxisMin, AxisMax, .5f);
        if (PuzzleManager.OverPos == CenterVal)
        {
            // For the centre position, Lerper is -1 at the midpoint and 0 at either end. Lerper2
            // is 0 at the midpoint, negative toward AxisMin and positive toward AxisMax. With
            // bounds 0 and 10: Pooser 7.5 gives Lerper -0.5 and Lerper2 0.5; Pooser 2.5 gives -0.5
            // and -0.5. The else branch mirrors this for reversed bounds.
            if (AxisMax > AxisMin)
            {
                if (Pooser >= Poison)
                {
                    Lerper = -Mathf.InverseLerp(AxisMax, Poison, Pooser);
                    Lerper2 = Mathf.InverseLerp(Poison, AxisMax, Pooser);
                }
                else
                {
                    Lerper = -Mathf.InverseLerp(AxisMin, Poison, Pooser);
                    Lerper2 = -Mathf.InverseLerp(Poison, AxisMin, Pooser);
                }
            }
            else
            {
                if (Pooser >= Poison)
                {
                    Lerper = -Mathf.InverseLerp(AxisMin, Poison, Pooser);
                    Lerper2 = -Mathf.InverseLerp(Poison, AxisMin, Pooser);
                }
                else
                {
                    Lerper = -Mathf.InverseLerp(AxisMax, Poison, Pooser);
                    Lerper2 = Mathf.InverseLerp(Poison, AxisMax, Pooser);
                }
            }
            // The centre position takes the clamp limits from entries 5 and 8; both side positions
            // take them from entries 6 and 9.
            CameraVals[4].ParamValue = CameraVals[5].ParamValue; CameraVals[7].ParamValue = CameraVals[8].ParamValue;
            FollowingOffsetVect = FollowingOffsetVectCenter;
        }
        else if (PuzzleManager.OverPos == LeftVal)
        {
            // For the left position, both fractions rise from 0 at the midpoint to 1 at the
            // AxisMin end, and they stay 0 on the other half.
            if (AxisMin > AxisMax)
            {
                if (Pooser >= Poison)
                {
                    Lerper = Mathf.InverseLerp(Poison, AxisMin, Pooser);
                    Lerper2 = Mathf.InverseLerp(Poison, AxisMin, Pooser);
                }
                else
                {
                    Lerper = 0;
                    Lerper2 = 0;
                }
            }
            else
            {
                if (Pooser <= Poison)
                {
                    Lerper = Mathf.InverseLerp(Poison, AxisMin, Pooser);
                    Lerper2 = Mathf.InverseLerp(Poison, AxisMin, Pooser);
                }
                else
                {
                    Lerper = 0;
                    Lerper2 = 0;
                }
            }
            CameraVals[4].ParamValue = CameraVals[6].ParamValue; CameraVals[7].ParamValue = CameraVals[9].ParamValue;
            FollowingOffsetVect = FollowingOffsetVectSides;
        }
        else if (PuzzleManager.OverPos == RightVal)
        {
            // For the right position, Lerper rises to 1 toward the AxisMax end while Lerper2 falls
            // to -1, and both stay 0 on the other half.
            if (AxisMax < AxisMin)
            {
                if (Pooser <= Poison)
                {
                    Lerper = Mathf.InverseLerp(Poison, AxisMax, Pooser);
                    Lerper2 = -Mathf.InverseLerp(Poison, AxisMax, Pooser);
                }
                else
                {
                    Lerper = 0;
                    Lerper2 = 0;
                }
            }
            else
            {
                if (Pooser >= Poison)
                {
                    Lerper = Mathf.InverseLerp(Poison, AxisMax, Pooser);
                    Lerper2 = -Mathf.InverseLerp(Poison, AxisMax, Pooser);
                }
                else
                {
                    Lerper = 0;
                    Lerper2 = 0;
                }
            }
            CameraVals[4].ParamValue = CameraVals[6].ParamValue; CameraVals[7].ParamValue = CameraVals[9].ParamValue;
            FollowingOffsetVect = FollowingOffsetVectSides;
        }
    }

    /// <summary>
    /// Lerperper is the Lerper value passed in. Sideways = Offsetter.x × Lerper2, clamped to
    /// ±CameraVals[4]; vertical = Offsetter.y × Lerper, clamped to ±CameraVals[7]; depth =
    /// Offsetter.z × Lerperper. Axes are swapped and signs flipped per facing. Example for Normal0
    /// with Offsetter (4,2,3), Lerper2 0.5, Lerper -1, limits 1 and 5: the result is (1, -2, -3).
    /// </summary>
    private Vector3 MiddlePosFinder(Transform Center, Vector3 Offsetter, float Lerperper)
    {
        //TargetFinding
        Vector3 FindPos = new Vector3(Center.position.x, Center.position.y, Center.position.z);
        Vector3 OffsetVect = new Vector3();
        switch (PosHandler.Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                {
                    OffsetVect = new Vector3(Mathf.Clamp(Offsetter.x * Lerper2, -CameraVals[4].ParamValue, CameraVals[4].ParamValue), Mathf.Clamp(Offsetter.y * Lerper, -CameraVals[7].ParamValue, CameraVals[7].ParamValue), Offsetter.z * Lerperper);
                }
                break;
            case Explore_Movement.PlayerRotts.Back180:
                {
                    OffsetVect = new Vector3(Mathf.Clamp(-Offsetter.x * Lerper2, -CameraVals[4].ParamValue, CameraVals[4].ParamValue), Mathf.Clamp(Offsetter.y * Lerper, -CameraVals[7].ParamValue, CameraVals[7].ParamValue), Offsetter.z * -Lerperper);
                }
                break;
            case Explore_Movement.PlayerRotts.Left90:
                {
                    OffsetVect = new Vector3(Offsetter.z * Lerperper, Mathf.Clamp(Offsetter.y * Lerper, -CameraVals[7].ParamValue, CameraVals[7].ParamValue), Mathf.Clamp(-Offsetter.x * Lerper2, -CameraVals[4].ParamValue, CameraVals[4].ParamValue));
                }
                break;
            case Explore_Movement.PlayerRotts.Right270:
                {
                    OffsetVect = new Vector3(Offsetter.z * -Lerperper, Mathf.Clamp(Offsetter.y * Lerper, -CameraVals[7].ParamValue, CameraVals[7].ParamValue), Mathf.Clamp(Offsetter.x * Lerper2, -CameraVals[4].ParamValue, CameraVals[4].ParamValue));
                }
                break;
        }
        LookDirection = Center.forward;
        LookDirection.y = 0;
        // Uses the same base formula as TargetPosFinder, plus the facing-dependent offset.
        Vector3 ReturnPos = FindPos + Center.up * CameraVals[1].ParamValue + OffsetVect - LookDirection * CameraVals[2].ParamValue;
        //TargetCompensation
        return ReturnPos;
    }

    /// <summary>
    /// Follows the player directly, with no offset from the puzzle position.
    /// </summary>
    private void CenteredFollowM()
    {
        //OffsetingOfTarget
        TargetMovePos = TargetPosFinder(LookAtPoint.Transformer);
        //Set Position
        Vector3 FromPos = transform.position;
        SmoothPos(ref FromPos, TargetMovePos);

        transform.position = FromPos;
        transform.LookAt(LookAtPoint.Transformer.position);
    }

    private Vector3 TargetPosFinder(Transform Target)
    {
        //TargetFinding
        Vector3 FindPos = new Vector3(Target.position.x, Target.position.y, Target.position.z);
        LookDirection = Target.forward;
        LookDirection.y = 0;
        // Example: target at the origin facing +z, CameraVals[1] 3, CameraVals[2] 5 gives (0, 3,
        // -5).
        Vector3 ReturnPos = FindPos + Target.up * CameraVals[1].ParamValue - LookDirection * CameraVals[2].ParamValue;
        //TargetCompensation
        return ReturnPos;
    }

    /// <summary>
    /// When the line from FromPos to ToPos hits a collider, x and z are moved to the hit point and
    /// stepped CameraVals[4] back on each axis toward the far side from ToPos. Height is kept.
    /// </summary>
    private void WallCompensating3rdPM(Vector3 FromPos, ref Vector3 ToPos)
    {
        //LOlCompensDis
        RaycastHit HitLOl;
        if (Physics.Linecast(FromPos, ToPos, out HitLOl))
        {
            ToPos = new Vector3(HitLOl.point.x + (ToPos.x >= HitLOl.point.x ? - CameraVals[4].ParamValue : CameraVals[4].ParamValue), ToPos.y, HitLOl.point.z + (ToPos.z >= HitLOl.point.z ? - CameraVals[4].ParamValue : CameraVals[4].ParamValue));
        }
    }

    private void SmoothPos(ref Vector3 fromPos, Vector3 targetPos)
    {
        // Moves a fixed fraction CameraVals[3] of the remaining gap each frame. With 0.1 and a gap
        // of 10, the gap becomes 9, then 8.1. Because the step is per frame, a higher frame rate
        // closes the gap sooner. Vector3.Lerp clamps the fraction, so 1 snaps to the target and 0
        // never moves.
        fromPos = Vector3.Lerp(fromPos, targetPos, CameraVals[3].ParamValue);
    }
}
