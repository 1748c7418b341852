/*
 * Each frame, mirrors this object's local x position to the other side and sets its z rotation to
 * -45 or 45 degrees so that it matches whether the tk2dSprite on this object or a parent is
 * flipped horizontally.
 */
using UnityEngine;

public class MrShadowBackSighAnchorScr : MonoBehaviour {

    private tk2dSprite MrSpritter;

    // Start is called before the first frame update
    void Start() {
        // GetComponentInParent checks this object first, then its parents; the result is used
        // every frame without a null check.
        MrSpritter = GetComponentInParent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update() {
        PosAndRottHandlerM();
    }

    private void PosAndRottHandlerM() {
        bool YesFlip = true;
        Vector3 TempV = transform.localPosition;

        bool SpriteIsFlipped = MrSpritter.FlipX;
        if (SpriteIsFlipped == false) {

            // Mirroring happens only when x is on the wrong side, so later frames leave it alone:
            // unflipped with x = 0.3 becomes -0.3 once.
            if (TempV.x >= 0) {

                TempV = new Vector3(-TempV.x, TempV.y, TempV.z);
                transform.localRotation = Quaternion.Euler(0, 0, -45);
                transform.localPosition = TempV;

            }

        }else if (SpriteIsFlipped == YesFlip) {

            if (TempV.x < 0) {

                TempV = new Vector3(-TempV.x, TempV.y, TempV.z);
                transform.localRotation = Quaternion.Euler(0, 0, 45);
                transform.localPosition = TempV;

            }

        }

    }

}
