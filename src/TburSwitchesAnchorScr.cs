/*
 * Slides this object along x between the x it starts at (hidden) and OutsideX, using a small state
 * machine run each frame. Only the Hidding and Unhidding states move it, and nothing in this class
 * sets either one, so movement begins only when CurrState is set from outside. The child
 * TBurFightWaterSwitch components are switched active once the object arrives outside, and
 * switched inactive on every frame of the trip back.
 */
using UnityEngine;

public class TburSwitchesAnchorScr : MonoBehaviour
{
    public float Speed;
    public float OutsideX;

    /// <summary>
    /// Read from the starting position in Start, so the object must be placed at its hidden spot in
    /// the scene.
    /// </summary>
    private float HiddenX;
    private TBurFightWaterSwitch[] SwitchesScrs;

    public Staters CurrState;
    public enum Staters { Hidden, Unhidding, Active, Hidding };

    // Use this for initialization
    void Start()
    {
        HiddenX = transform.position.x;
        SwitchesScrs = GetComponentsInChildren<TBurFightWaterSwitch>();
        CurrState = Staters.Hidden;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    //All the state control methods start with Uber
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Hidding: HiddingM(); break;
            case Staters.Unhidding: UnhiddingM();break;
        }
    }

    //State's methods
    void HiddingM()
    {
        // While still moving, MakeInactiveM runs on every frame rather than once; it is not called
        // on the frame the position is reached.
        if (LerpToPos(new Vector3(HiddenX, transform.position.y, transform.position.z)))
            CurrState = Staters.Hidden;
        else
            for (int Counter = 0; Counter < SwitchesScrs.Length; Counter++)
                SwitchesScrs[Counter].MakeInactiveM();
    }

    void UnhiddingM()
    {
        if (LerpToPos(new Vector3(OutsideX, transform.position.y, transform.position.z)))
        {
            CurrState= Staters.Active;
            for (int Counter = 0; Counter < SwitchesScrs.Length; Counter++)
                SwitchesScrs[Counter].MakeActiveM();
        }
    }

    //State's methods' extra methods
    bool LerpToPos(Vector3 TargetPos)
    {
        bool HasReached = false;
        // Lerp closes only a fraction of the remaining gap, so the object would never land exactly
        // on the target; the 0.002 band on x ends the move. With Speed 5 and deltaTime 0.02, each
        // frame covers 10% of the remaining distance; if Speed*deltaTime reaches 1, Lerp snaps
        // straight to the target.
        if (transform.position.x >= TargetPos.x - .002f &&
            transform.position.x <= TargetPos.x + .002f)
            HasReached = true;
        else
            transform.position = Vector3.Lerp(transform.position, TargetPos, Speed * Time.deltaTime);
        return HasReached;
    }
}
