/*
 * An arrow that shows which way a belt runs. When BeltScr.MoveSpeed changes, it turns over
 * TurnTime seconds between 180° and 0° on z and blends its colour. Positive speed ends at 0° and
 * PositiveColor, and zero or negative speed ends at 180° and NegativeColor.
 */
using UnityEngine;

public class BeltsArrowScr : MonoBehaviour {

    tk2dSprite Spritter;
    public FactoryBeltMoverScr BeltScr;
    float CompareSpeed;

    public Color PositiveColor, NegativeColor;

    public float TurnTime;
    float StartTime, MaxTime;
    bool Turning;
    

    // Start is called before the first frame update
    void Start() {
        CompareSpeed = 0;
        Spritter = GetComponent<tk2dSprite>();
        // Shifts the arrow 0.002 units against its forward axis, once at start.
        transform.localPosition += transform.forward * -0.002f;
    }

    // Update is called once per frame
    void Update() {

        // The frame that sees a change only records timing, and the turn starts on the next frame.
        // A belt that stays at speed 0 never starts a turn.
        if (CompareSpeed != BeltScr.MoveSpeed) {
            StartTime = Time.time;
            MaxTime = StartTime + TurnTime;
            CompareSpeed = BeltScr.MoveSpeed;
            Turning = true;
        } else {
            if (MaxTime > Time.time || Turning) {
                Turning = MaxTime > Time.time;
                float Lerpster = Turning ? Mathf.InverseLerp(StartTime, MaxTime, Time.time) : 1f;
                if (CompareSpeed > 0) {
                    // The turn always starts from the opposite pose, so a speed change in mid-turn
                    // jumps to that pose before turning again.
                    transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 180), Quaternion.Euler(Vector3.zero), Lerpster);
                    Spritter.color = Color.Lerp(NegativeColor, PositiveColor, Lerpster);
                } else {
                    transform.rotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero), Quaternion.Euler(0, 0, 180), Lerpster);
                    Spritter.color = Color.Lerp(PositiveColor, NegativeColor, Lerpster);
                }
            }
        }
    }
}
