/*
 * Drifts the camera's background colour toward a randomly picked entry of Colors, holds it for
 * TimeAtColor seconds, then picks another. Each Update first tests whether every channel is within
 * ColorOffset of the target and writes the current colour to the camera. It then either steps r, g
 * and b, or, after arrival, starts the wait coroutine. Steps are a fixed amount per frame, not
 * scaled by frame time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFillColorChangerScript : MonoBehaviour {
    public Color[] Colors;
    private Color CurrColor;
    private Color TargetColor;
    private Camera CameraColor;
    public float ChangeSpeed;
    public float TimeAtColor;
    private bool AtColor;
    private float ColorOffset;
    private bool Waiting;

    private void Start() {
        AtColor = false;
        // The tolerance is twice the step so that a channel stopping within ChangeSpeed of its
        // target counts as arrived. With a step of 0.01 and a target of 0.5, stepping stops inside
        // 0.49 to 0.51, which lies within the 0.48 to 0.52 check.
        ColorOffset = ChangeSpeed * 2;
        CurrColor = this.GetComponent<Camera>().backgroundColor;
        CameraColor = this.GetComponent<Camera>();
        TargetColor = Colors[Random.Range(0, Colors.Length)];
    }

    private void Update() {
        if (CurrColor.r >= TargetColor.r - ColorOffset && CurrColor.r <= TargetColor.r + ColorOffset
            && CurrColor.g >= TargetColor.g - ColorOffset && CurrColor.g <= TargetColor.g + ColorOffset
            && CurrColor.b >= TargetColor.b - ColorOffset && CurrColor.b <= TargetColor.b + ColorOffset
            && CurrColor.a >= TargetColor.a - ColorOffset && CurrColor.a <= TargetColor.a + ColorOffset) {
            AtColor = true;
        }
        CameraColor.backgroundColor = CurrColor;
        ColorChangingMethod();
    }

    private void ColorChangingMethod() {
        if (AtColor == false) {
            // Each channel moves at most ChangeSpeed per frame toward the target and stops once it
            // is within ChangeSpeed of it.
            if (CurrColor.r < TargetColor.r - ChangeSpeed) {
                CurrColor = new Color(CurrColor.r + ChangeSpeed, CurrColor.g, CurrColor.b);
            }
            else if (CurrColor.r > TargetColor.r + ChangeSpeed) {
                CurrColor = new Color(CurrColor.r - ChangeSpeed, CurrColor.g, CurrColor.b);
            }
            if (CurrColor.g < TargetColor.g - ChangeSpeed) {
                CurrColor = new Color(CurrColor.r, CurrColor.g + ChangeSpeed, CurrColor.b);
            }
            else if (CurrColor.g > TargetColor.g + ChangeSpeed) {
                CurrColor = new Color(CurrColor.r, CurrColor.g - ChangeSpeed, CurrColor.b);
            }
            if (CurrColor.b < TargetColor.b - ChangeSpeed) {
                CurrColor = new Color(CurrColor.r, CurrColor.g, CurrColor.b + ChangeSpeed);
            }
            else if (CurrColor.b > TargetColor.b + ChangeSpeed) {
                CurrColor = new Color(CurrColor.r, CurrColor.g, CurrColor.b - ChangeSpeed);
            }
            // Alpha is set to the target's alpha after stepping, and the arrival check compares it
            // with the target's alpha as well.
            CurrColor.a = TargetColor.a;
        }
        else if (AtColor == true && Waiting == false) {
            Waiting = true;
            StartCoroutine(TargetColorWaiter());
            AtColor = false;
        }
    }

    IEnumerator TargetColorWaiter () {
        yield return new WaitForSeconds(TimeAtColor);
        TargetColor = Colors[Random.Range(0, Colors.Length)];
        // A repeat of the current colour gets one re-roll; a second match is kept.
        if (TargetColor == CurrColor) {
            TargetColor = Colors[Random.Range(0, Colors.Length)];
        }
        AtColor = false;
        Waiting = false;
    }
}
