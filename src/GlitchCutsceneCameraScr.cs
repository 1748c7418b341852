/*
 * Moves and turns a cutscene camera each frame in one of three modes: idle, following a player
 * object found at run time, or following an assigned other object. While following, a target point
 * is built above the followed object along its up axis. The point is then offset either along a
 * world direction picked by LookingDir or behind the object's own forward. The camera eases there
 * with SmoothDamp and then turns toward a point above the object. All tuning is read by index from
 * Values: 0 and 1 are shared, 3 to 5 serve the player and 6 to 8 the other object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlitchCutsceneCameraScr : MonoBehaviour
{
    public GameObject PlayerObjt;
    public GameObject OtherObjt;
    /// <summary>
    /// SmoothDamp velocity carried between frames; one field serves every move call, so switching
    /// targets keeps the current speed instead of restarting from rest.
    /// </summary>
    private Vector3 RefSpeeder = Vector3.zero;
    /// <summary>
    /// Indexed tuning list that needs at least nine entries, because indices up to 8 are read every
    /// following frame.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Vector3 CustomLookAtVect;
    private float LookAtVect = 0.5f;
    public bool WorkLookAt;
    private Vector3 LookAtForward;
    public enum CameraStaters
    {
        Idle,
        FollowingPlayer,
        FollowingOther
    }
    public CameraStaters CameraFollow;

    public enum LookingAtStates
    {
        Controlled,
        FollowedForward
    }
    public LookingAtStates LookAtState;

    public enum LookArDirs
    {
        Free,
        Forward,
        Backward,
        Right,
        Left,
        Custom
    }
    public LookArDirs LookingDir;

    public enum LookAtModes
    {
        Inmediate,
        Slow
    }
    public LookAtModes LookMode;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (CameraFollow)
        {
            case CameraStaters.Idle:
                break;
            case CameraStaters.FollowingPlayer:
                // The first frame the player is found only reparents the music box; the camera
                // starts moving on the next frame.
                if (PlayerObjt == null)
                {
                    PlayerObjt = Trackingtong.PlayerFindingMethod3();
                    if (PlayerObjt != null)
                    {
                        // The music box is parented to the player and zeroed in local position and
                        // rotation, so it rides exactly at the player's pivot.
                        Trackingtong.MusicBoxFinder().gameObject.transform.parent = PlayerObjt.transform;
                        Trackingtong.MusicBoxFinder().gameObject.transform.localPosition = Vector3.zero;
                        Trackingtong.MusicBoxFinder().gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    }
                }
                else
                {
                    PlayerFollowingM();
                }
                break;
            case CameraStaters.FollowingOther:
                // There is no search for the other object: with OtherObjt null the camera simply
                // holds still.
                if (OtherObjt != null)
                {
                    OtherFollowingM();
                    break;
                }
                break;
            default:
                break;
        }
    }
    void OtherFollowingM()
    {
        switch (LookAtState)
        {
            case LookingAtStates.Controlled:
                // Free leaves the target at the camera's own position, so the camera holds its place
                // while still turning to face the object.
                Vector3 TargetPos = transform.position;
                // These directions are world axes, not the object's own; Forward puts the camera
                // on the world -Z side so it looks toward +Z.
                switch (LookingDir)
                {
                    case LookArDirs.Free:                            
                        break;
                    case LookArDirs.Forward:
                        TargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, -Vector3.forward);
                        break;
                    case LookArDirs.Backward:
                        TargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, Vector3.forward);
                        break;
                    case LookArDirs.Right:
                        TargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, -Vector3.right);
                        break;
                    case LookArDirs.Left:
                        TargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, Vector3.right);
                        break;
                    case LookArDirs.Custom:
                        // CustomLookAtVect is not normalized, so its length scales the distance:
                        // (0,0,2) with distance 5 lands 10 units away.
                        TargetPos = PosFinderForSpecifiedM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue, CustomLookAtVect);
                        break;
                    default:
                        break;
                }
                // CheckIfNotInBounds returns false for every input, so this move is applied on
                // every frame.
                if (!CheckIfNotInBounds(TargetPos))
                {
                    // Values[0] is the smooth time in seconds; larger values make the camera lag
                    // further behind.
                    transform.position = Vector3.SmoothDamp(transform.position, TargetPos, ref RefSpeeder, Values[0].ParamValue);
                }
                // Index 7 lifts the look point for the other object; the player uses index 3
                // instead.
                ForwardLookAtM(OtherObjt, Values[7].ParamValue);
                break;
            case LookingAtStates.FollowedForward:
                // Example: object at (0,0,0) facing +Z, offset 2 and distance 5 gives (0,2,-5),
                // trailing the object as it turns.
                Vector3 TargetPos2 = PosFinderForForwardM(OtherObjt, Values[8].ParamValue, Values[6].ParamValue);
                if (!CheckIfNotInBounds(TargetPos2))
                {
                    transform.position = Vector3.SmoothDamp(transform.position, TargetPos2, ref RefSpeeder, Values[0].ParamValue);
                }
                ForwardLookAtM(OtherObjt, Values[7].ParamValue);
                break;
            default:
                break;
        }
    }

    void PlayerFollowingM()
    {
        switch (LookAtState)
        {
            case LookingAtStates.Controlled:
                Vector3 TargetPos = transform.position;
                switch (LookingDir)
                {
                    case LookArDirs.Free:                            
                        break;
                    case LookArDirs.Forward:
                        // For the player, index 4 is the height offset and 5 the distance, so
                        // heights and distances for the two targets are tuned separately.
                        TargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.back);
                        break;
                    case LookArDirs.Backward:
                        TargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.forward);
                        break;
                    case LookArDirs.Right:
                        TargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.left);
                        break;
                    case LookArDirs.Left:
                        TargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, Vector3.right);
                        break;
                    case LookArDirs.Custom:
                        TargetPos = PosFinderForSpecifiedM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue, CustomLookAtVect);
                        break;
                    default:
                        break;
                }
                if (!CheckIfNotInBounds(TargetPos))
                {
                    transform.position = Vector3.SmoothDamp(transform.position, TargetPos, ref RefSpeeder, Values[0].ParamValue);
                }
                ForwardLookAtM(PlayerObjt, Values[3].ParamValue);
                break;
            case LookingAtStates.FollowedForward:
                Vector3 TargetPos2 = PosFinderForForwardM(PlayerObjt, Values[4].ParamValue, Values[5].ParamValue);
                if (!CheckIfNotInBounds(TargetPos2))
                {
                    transform.position = Vector3.SmoothDamp(transform.position, TargetPos2, ref RefSpeeder, Values[0].ParamValue);
                }
                ForwardLookAtM(PlayerObjt, Values[3].ParamValue);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Aims at the object's pivot raised along its own up axis, so a tilted object tilts the look
    /// point with it.
    /// </summary>
    void ForwardLookAtM(GameObject BaseObjt, float LookAtOffsetY)
    {
        Vector3 ModLookAt = BaseObjt.transform.position;
        ModLookAt += BaseObjt.transform.up * LookAtOffsetY;
        switch (LookMode)
        {
            case LookAtModes.Inmediate:
                transform.LookAt(ModLookAt);
                break;
            case LookAtModes.Slow:
                // Slow mode closes a fixed fraction of the remaining angle each frame; with
                // Values[1] at 0.1 a tenth of the gap is turned per frame, so the turn rate
                // follows frame rate.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation((ModLookAt - transform.position).normalized), Values[1].ParamValue);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Result is base position plus up times offset plus direction times distance; for example
    /// (1,0,0), offset 2, distance 3 and direction (0,0,-1) give (1,2,-3).
    /// </summary>
    Vector3 PosFinderForSpecifiedM(GameObject BaseObjt, float LookAtOffsetY, float LookAtDistance, Vector3 LookingDir)
    {
        Vector3 JoytStick = BaseObjt.transform.position;
        JoytStick += BaseObjt.transform.up * LookAtOffsetY;
        JoytStick += LookingDir * LookAtDistance;
        return JoytStick;
    }
    bool CheckIfNotInBounds(Vector3 TargetPos)
    {
        bool ImInBounds = false;
        return ImInBounds;
    }
    /// <summary>
    /// Same as PosFinderForSpecifiedM, but the direction is the object's negative local forward.
    /// </summary>
    Vector3 PosFinderForForwardM(GameObject BaseObjt, float LookAtOffsetY, float LookAtDistance)
    {
        Vector3 JoytStick = BaseObjt.transform.position;
        JoytStick += BaseObjt.transform.up * LookAtOffsetY;
        JoytStick -= BaseObjt.transform.forward * LookAtDistance;
        return JoytStick;
    }
}
