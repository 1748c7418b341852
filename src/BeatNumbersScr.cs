/*
 * A floating score number. On enable it rises at FloatSpeed for FloatTime seconds and then
 * deactivates. MakeFallM switches it to sinking at FallingSpeed and restarts its lifetime with
 * FallingTime. In the Static state it neither moves nor expires.
 */
using UnityEngine;

public class BeatNumbersScr : MonoBehaviour {

    public enum States {
        Upping,
        Failed,
        Static
    }

    public float FloatTime, FloatSpeed, FallingTime, FallingSpeed;
    float MaxTime;

    public States CurrState;

    private void OnEnable() {
        CurrState = States.Upping;
        MaxTime = Time.time + FloatTime;
    }

    private void Update() {
        UberM();
    }

    void UberM() {
        switch (CurrState) {
            case States.Upping:
                FloatingM();
                TimeKillerM();
                break;
            case States.Failed:
                FallingM();
                TimeKillerM();
                break;
            default:
                break;
        }
    }

    void FloatingM() {
        // Translate moves in the object's local space.
        transform.Translate(Vector3.up * FloatSpeed * Time.deltaTime);
    }

    void FallingM() {
        transform.Translate(Vector3.down * FallingSpeed * Time.deltaTime);
    }

    void TimeKillerM() {
        if (Time.time > MaxTime) {
            switch (CurrState) {
                case States.Upping:
                    gameObject.SetActive(false);
                    break;
                case States.Failed:
                    gameObject.SetActive(false);
                    break;

            }
        }
    }

    public void MakeFallM() {
        CurrState = States.Failed;
        // Example: a call at time 5 with FallingTime 0.8 deactivates the number after 5.8,
        // whatever rise time was left.
        MaxTime = Time.time + FallingTime;
    }


}
