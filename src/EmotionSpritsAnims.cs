/*
 * Makes a sprite pulse by growing and shrinking its x and y scale between BaseSize minus and plus
 * Offsetter. Each enable starts again from BaseSize in a randomly chosen direction.
 */
using UnityEngine;

public class EmotionSpritsAnims : MonoBehaviour {
    float BaseSize;
    public float Offsetter;
    public float Speed;

    tk2dSprite Spritter;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Staters {Growing, Shrinking}
    public Staters Stater;

    /// <summary>
    /// BaseSize is read only once, so later enables reset to the scale the sprite had when it first
    /// loaded.
    /// </summary>
    void Awake() {
        Spritter = GetComponent<tk2dSprite>();
        BaseSize = Spritter.scale.x;
    }

    void OnEnable() {
        Spritter.scale = new Vector3(BaseSize, BaseSize, BaseSize);

        switch (Trackingtong.RandomizerMethod(2, 0, 500, 0)) {
            case 0:
                Stater = Staters.Growing;
            break;

            case 1:
                Stater = Staters.Shrinking;
            break;
        }        
    }

    void Update() {
        SizerM();
    }

    /// <summary>
    /// Steps are Speed per frame, not per second: with BaseSize 1, Offsetter 0.1 and Speed 0.02,
    /// growing takes about five frames to reach 1.1 before turning back.
    /// </summary>
    void SizerM() {
        switch (Stater) {
            case Staters.Growing:
                if(Spritter.scale.x < BaseSize + Offsetter) {
                    Spritter.scale = new Vector3(Spritter.scale.x + Speed, Spritter.scale.y + Speed, Spritter.scale.z);
                } else {
                    Stater = Staters.Shrinking;
                }
            break;

            case Staters.Shrinking:
                if (Spritter.scale.x > BaseSize - Offsetter) {
                    Spritter.scale = new Vector3(Spritter.scale.x - Speed, Spritter.scale.y - Speed, Spritter.scale.z);
                } else {
                    Stater = Staters.Growing;
                }
            break;

        }
    }
}
