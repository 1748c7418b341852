using UnityEngine;

/// <summary>
/// This script is set as part of the 'shooting point' child object of Puzzle enemy hand
/// - it moves to match the hand's current 'facing' direction, ensuring that any
/// target seeking missiles are within the proper area to follow.
/// </summary>

public class ShootingPointOffsetSetter : MonoBehaviour
{

    private PuzzleHandFightScr HandScr;

    public Vector3 FrontOffset;
    public Vector3 LeftSideOffset;
    public Vector3 RightSideOffset;
    public Vector3 BackOffset;

    private void Start()
    {
        HandScr = GetComponentInParent<PuzzleHandFightScr>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (HandScr.FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                this.transform.localPosition = FrontOffset;
                break;

            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                this.transform.localPosition = LeftSideOffset;
                break;

            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                this.transform.localPosition = RightSideOffset;
                break;

            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                this.transform.localPosition = BackOffset;
                break;
        }
    }
}
