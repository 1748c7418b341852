/*
 * A border that bounces the skating player. On collision it reverses IceManager's left/right
 * direction, subtracts AccumulatedReductor from AccumulatedBeats and flips the player's sprite.
 * Directions other than GoingLeft and GoingRight are left unchanged, but the beat reduction and
 * the sprite flip still apply.
 */
using UnityEngine;

public class IceSkateBorderScript : MonoBehaviour {
    public ButtonsSequenceManager IceManager;
    public int AccumulatedReductor;

    void OnCollisionEnter(Collision Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            if (IceManager.Going == ButtonsSequenceManager.Directions.GoingLeft) {
                IceManager.Going = ButtonsSequenceManager.Directions.GoingRight;
            } else if (IceManager.Going == ButtonsSequenceManager.Directions.GoingRight) {
                IceManager.Going = ButtonsSequenceManager.Directions.GoingLeft;
            }
            IceManager.AccumulatedBeats -= AccumulatedReductor;
            Detektor.gameObject.GetComponent<tk2dSprite>().FlipX = !Detektor.gameObject.GetComponent<tk2dSprite>().FlipX;
        }
    }
}
