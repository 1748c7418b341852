/*
 * Acts as a camera room. While the player lies inside this object's BoxCollider bounds in x and y,
 * the room writes its limits onto the follow camera, can swap the camera's ChuteHeighMult, and
 * applies the chosen Explore_Distance rule once per entry. When the player leaves, the chute value
 * is restored and the distance rule re-armed for the next entry, but the limits stay as set. The
 * player and camera are looked up each frame until found. SetsSceneBasic waits TimeToFeedSizer
 * seconds after Start before recording the camera's distance as the scene base.
 */
using UnityEngine;

public class CameraRoomLimiterScript : MonoBehaviour {
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private BoxCollider BoxerColl;
    private GameObject PlayerS;
    private Character_Follow CameraMan;
    public bool InBounds;
    public float CameraMinX;
    public float CameraMaxX;
    public float CameraMinY;
    public float CameraMaxY;
    // For the wings of state
    public bool ModsChute;
    private bool ModdedChute;
    private float ChuteOffsetHolder;
    public float ChuteOffset;
    // Explore Distance Modders
    public enum SizerModes { None, WorksWithHold, ForcedSpecific, SetsSceneBasic};
    public SizerModes SizerMode;
    private bool HolderSize;
    private bool SetHold;
    private float SizerHolder;
    public float ForcedSize;
    public float SceneBaseSizer;
    private float TimeToFeedSizer = 3;
    private float TimeFeedHolder;

    private void Start() {
        // Reset to 0 here, which marks the scene base as not yet recorded.
        SceneBaseSizer = 0;
        TimeFeedHolder = Time.time + TimeToFeedSizer;
        HolderSize = false;
        ModdedChute = false;
        BoxerColl = this.GetComponent<BoxCollider>();
    }
    private void Update() {
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        if (CameraMan == null) {
            CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        }

        // Modes other than SetsSceneBasic set the base to 1 only to mark it done, since they never
        // read it.
        if (SceneBaseSizer == 0) {
            switch (SizerMode) {
                case SizerModes.SetsSceneBasic:
                    // With Start at t = 2, the base is recorded on the first frame after t = 5.
                    if (Time.time > TimeFeedHolder) {
                        if(CameraMan != null) {
                            SceneBaseSizer = CameraMan.Explore_Distance;
                        }
                    }
                    break;
                default:
                    SceneBaseSizer = 1;
                    break;
            }
        }
        if (CameraMan != null) {
            if (PlayerS != null) {
                InBounds = Trackingtong.IfObjectInBounds(InBounds, PlayerS, BoxerColl.bounds.min.x, BoxerColl.bounds.max.x, BoxerColl.bounds.min.y, BoxerColl.bounds.max.y);
                if (InBounds) {
                    // Each limit is written only when it differs from the camera's current value.
                    if (CameraMan.MinX != CameraMinX) {
                        CameraMan.MinX = CameraMinX;
                    }
                    if (CameraMan.MaxX != CameraMaxX) {
                        CameraMan.MaxX = CameraMaxX;
                    }
                    if (CameraMan.MinY != CameraMinY) {
                        CameraMan.MinY = CameraMinY;
                    }
                    if (CameraMan.MaxY != CameraMaxY) {
                        CameraMan.MaxY = CameraMaxY;
                    }
                    // ModdedChute keeps the save and swap to once per entry, so ChuteOffsetHolder
                    // holds the camera's own value and not ChuteOffset.
                    if (ModsChute == true && ModdedChute == false) {
                        ChuteOffsetHolder = CameraMan.ChuteHeighMult;
                        CameraMan.ChuteHeighMult = ChuteOffset;
                        ModdedChute = true;
                    }
                    // SetHold applies the sizer once per entry, so later changes to
                    // Explore_Distance while inside are not overwritten.
                    if (SetHold == false) {
                        switch (SizerMode) {
                            case SizerModes.None:
                                break;
                            case SizerModes.WorksWithHold:
                                // HolderSize is never reset, so the distance captured on the first
                                // entry is reused on every later entry.
                                if (HolderSize == false) {
                                    SizerHolder = CameraMan.Explore_Distance;
                                    HolderSize = true;
                                }
                                CameraMan.Explore_Distance = SizerHolder;
                                break;
                            case SizerModes.ForcedSpecific:
                                CameraMan.Explore_Distance = ForcedSize;
                                break;
                            case SizerModes.SetsSceneBasic:
                                // Before the base is recorded it is 0, so an entry then skips the
                                // resize but still sets SetHold, and no resize happens until the
                                // player leaves and re-enters.
                                if (SceneBaseSizer != 0) {
                                    CameraMan.Explore_Distance = SceneBaseSizer;
                                }
                                break;
                            default:
                                break;
                        }
                        SetHold = true;
                    }
                }
                else {
                    if(ModdedChute == true) {
                        CameraMan.ChuteHeighMult = ChuteOffsetHolder;
                        ModdedChute = false;
                    }
                    if (SetHold == true) {
                        SetHold = false;
                    }
                }
            }
        }
    }
}
