/*
 * Moves this object every frame to the main camera's x, its y or both, keeping its own values on
 * the other axes, then optionally adds Offset. The camera is found by tag once, in Start.
 */
using UnityEngine;

public class CameraFollowScr : MonoBehaviour {
    private GameObject CamrObjt;
    public Vector3 Offset;
    public enum FolowTypes { Instant, Followed};
    public FolowTypes Type;
    public enum FollowTyper { JustX, JustY, Both };
    public FollowTyper Follow;
    public enum Addits { None, Offset};
    public Addits Addit;
    private Vector3 AppliedOffset;
    private void Start() {
        CamrObjt = GameObject.FindGameObjectWithTag("MainCamera");
    }
    private void Update() {
        this.transform.position -= AppliedOffset;
        AppliedOffset = Vector3.zero;
        // Only the Instant type fills PoseHolder; for any other type it stays zero, so the object
        // goes to the origin, plus Offset when that is on.
        Vector3 PoseHolder = Vector3.zero;
        switch (Type) {
            case FolowTypes.Instant:
                switch (Follow) {
                    case FollowTyper.JustX:
                        PoseHolder = new Vector3(CamrObjt.transform.position.x, this.transform.position.y, this.transform.position.z);
                        break;
                    case FollowTyper.JustY:
                        PoseHolder = new Vector3(this.transform.position.x, CamrObjt.transform.position.y, this.transform.position.z);
                        break;
                    case FollowTyper.Both:
                        PoseHolder = new Vector3(CamrObjt.transform.position.x, CamrObjt.transform.position.y, this.transform.position.z);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        switch (Addit) {
            case Addits.None:
                break;
            case Addits.Offset:
                // Offset is added after the axis choice, so it also shifts z.
                PoseHolder += Offset;
                AppliedOffset = Offset;
                break;
            default:
                break;
        }
        this.transform.position = PoseHolder;
    }
}
