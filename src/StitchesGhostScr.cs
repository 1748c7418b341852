/*
 * Makes a ghost glide toward the player plus a chosen offset and, while PickedUp is set, carry the
 * player along at ObjectOffset. Each frame it first looks for the player and does nothing until
 * one is found. After that, while in MovingTo, it moves, flips its animation by side and then
 * repositions the carried object. Outside code calls MakeOffset to pick the approach, pick-up or
 * leave offset, which restarts the motion. Reaching the small box around the target switches to
 * Done, which stops both moving and carrying.
 */
using UnityEngine;

public class StitchesGhostScr : MonoBehaviour
{
    public string ToLeftAnim;
    public string ToRightAnim;

    /// <summary>
    /// Fetched in Start; SpritterFlipperM plays the left and right animations through it.
    /// </summary>
    private tk2dSpriteAnimator Minator;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public  GameObject TargetObjt;
    /// <summary>
    /// Offset added to the target's position to get the point the ghost steers to; it starts as
    /// ApproachingOffset and changes only through MakeOffset.
    /// </summary>
    private Vector3 CurrOffset;
    public Vector3 ApproachingOffset;
    public Vector3 PickingUpOffset;
    public Vector3 LeavingOffset;
    public Vector3 ObjectOffset;
    /// <summary>
    /// Half-size of the square arrival box around the target point, tested separately on x and y.
    /// </summary>
    public float PosDetectOffset;
    public float Speed;
    public bool PickedUp;

    public enum Staters
    {
        MovingTo,
        Done
    }
    public Staters CurrState;

    // Use this for initialization
    void Start ()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        CurrOffset = ApproachingOffset;
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}


    void UberM()
    {
        // The search is retried every frame, and nothing moves until a target exists.
        if (TargetObjt==null)
        {
            Trackingtong.PlayerFindingMethod2(ref TargetObjt);
            return;
        }
        // Only MovingTo does work, so in Done a carried object stays wherever it was last placed.
        switch (CurrState)
        {
            case Staters.MovingTo:
                MovingM();
                PickedUpM();
                break;
        }
    }

    void PickedUpM()
    {
        if (PickedUp)
        {
            // Runs after MovingM in the same frame, so the carried object follows the ghost's new
            // position.
            TargetObjt.transform.position = transform.position+ObjectOffset;
        }
    }

    void MovingM()
    {
        Vector3 CurrPos = transform.position;
        Vector3 TargetPos = TargetObjt.transform.position + CurrOffset;

        SpritterFlipperM(CurrPos, TargetPos);

        // The factor Speed*deltaTime closes a fraction of the remaining gap each frame; with Speed
        // 3 at 60 fps about 5% is covered per frame, so the ghost eases in and needs the box test
        // to finish.
        CurrPos = Vector3.Lerp(CurrPos, TargetPos, Speed * Time.deltaTime);
        // When the eased position is inside the box, the step is not applied: the ghost keeps its
        // previous position and only the state changes.
        if (CurrPos.x >= TargetPos.x - PosDetectOffset && CurrPos.x <= TargetPos.x + PosDetectOffset &&
            CurrPos.y >= TargetPos.y - PosDetectOffset && CurrPos.y <= TargetPos.y + PosDetectOffset)
        {
            CurrState = Staters.Done;
            return;
        }
        transform.position = CurrPos;
    }

    void SpritterFlipperM(Vector3 ThisPos, Vector3 TargetPos)
    {
        // A target at exactly the same x counts as the left side.
        if (TargetPos.x> ThisPos.x)
        {
            if (!Minator.IsPlaying(ToRightAnim))
            {
                Minator.Play(ToRightAnim);
                return;
            }
        }
        else if (!Minator.IsPlaying(ToLeftAnim))
        {
            Minator.Play(ToLeftAnim);
        }
    }

    /// <summary>
    /// Chooser 0, 1 or 2 picks the approach, pick-up or leave offset; any other value keeps the
    /// current offset but still restarts MovingTo.
    /// </summary>
    public void MakeOffset(int Chooser)
    {
        switch (Chooser)
        {
            case 0:
                CurrOffset = ApproachingOffset;
                break;
            case 1:
                CurrOffset = PickingUpOffset;
                break;
            case 2:
                CurrOffset = LeavingOffset;
                break;
        }
        CurrState = Staters.MovingTo;
    }

}
