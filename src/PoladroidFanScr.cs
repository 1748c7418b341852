/*
 * Sways a fan sprite around its starting z rotation in repeated random cycles shaped by Curver, at
 * half amplitude while the parent enemy is stunned. When the parent helper is in a broken state it
 * plays the broken animation and disables itself. Every frame it also flips the fan's local z so
 * each side stays in front or behind according to the parent sprite's FlipX.
 */
using UnityEngine;

public class PoladroidFanScr : MonoBehaviour
{
    //Scripts
    tk2dSpriteAnimator Minator; EnemyHealthPointsScript EnemScr; ItormonHelperScr DeadScr;
    //Movements
    float BaseRott; public string NormalAnim; public string StunAnim; public string BrokenAnim;
    /// <summary>
    /// Range for the random length of one sway cycle, in seconds.
    /// </summary>
    public float MinRottTime, MaxRottTime;
    /// <summary>
    /// StartTimeHolder and MaxTimeHolder bound the current cycle; both modes share them, so
    /// switching in or out of stun continues the same cycle.
    /// </summary>
    float Tir, StartTimeHolder, MaxTimeHolder;
    /// <summary>
    /// Peak angle of the current cycle, picked at random from the Min/Max range.
    /// </summary>
    float RottOffset; public float MinRottOffset, MaxRottOffset;
    public AnimationCurve Curver;
    public enum Sides {LeftFan, RightFan}
    public Sides FanSide;

    void Start()
    {
        // Captured once, so all sway is relative to the rotation the fan had at start.
        BaseRott = transform.localRotation.eulerAngles.z;
        Minator = GetComponent<tk2dSpriteAnimator>();
        EnemScr = GetComponentInParent<EnemyHealthPointsScript>();
        DeadScr = GetComponentInParent<ItormonHelperScr>();
    }
    #region Easiers the movements
    void Update()
    {
        // Disabling the script stops all further sway and z flipping.
        if(DeadScr.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || DeadScr.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking) 
        { EnemScr.Trackington.MakeAnimPlay(Minator, BrokenAnim); this.enabled = false; }
        else if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned) 
        { SlowWorkM(); EnemScr.Trackington.MakeAnimPlay(Minator, StunAnim); }
        else { NormalWorkM(); EnemScr.Trackington.MakeAnimPlay(Minator, NormalAnim); }

        //If dead model is flipped, will get clockwise/countwise inverted. Add the flip, God please save us the math
        bool FlipMeBoss = DeadScr.GetComponent<tk2dSprite>().FlipX;
        // Unflipped, the left fan is kept at z of zero or below and the right fan at zero or
        // above; for example a left fan at z 0.1 moves to -0.1.
        if (!FlipMeBoss)
        {
            switch (FanSide)
            {
                case Sides.LeftFan: if (transform.localPosition.z > 0f) { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z* -1f); } break;
                case Sides.RightFan: if (transform.localPosition.z < 0f) { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f); } break;
            }
        }
        else if (FlipMeBoss == true)
        {
            // Flipped, the sides swap.
            switch (FanSide)
            {
                case Sides.LeftFan: if (transform.localPosition.z < 0f) { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f); } break;
                case Sides.RightFan: if (transform.localPosition.z > 0f) { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f); } break;
            }
        }
    }
    void SlowWorkM()
    {
        Tir = Time.time;
        // MaxTimeHolder starts at zero, so the first frame opens a cycle; on any frame that opens
        // a cycle, no rotation is applied.
        if(Tir > MaxTimeHolder) {StartTimeHolder = Tir; MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinRottTime, MaxRottTime); RottOffset = UnityEngine.Random.Range(MinRottOffset,MaxRottOffset);  }
        else
        { transform.localRotation = Quaternion.Euler(0f, 0f, BaseRott + (RottOffset * .5f * Curver.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir)))); }
    }
    void NormalWorkM()
    {
        Tir = Time.time;
        if (Tir > MaxTimeHolder) { StartTimeHolder = Tir; MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinRottTime, MaxRottTime); RottOffset = UnityEngine.Random.Range(MinRottOffset, MaxRottOffset); }
        else
        { transform.localRotation = Quaternion.Euler(0f, 0f, BaseRott + (RottOffset * Curver.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir)))); }
    }
    #endregion
}
