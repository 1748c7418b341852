/*
 * Switches a sprite between beat and non-beat frames by polling the Beated flag of the
 * SpectrumDetektor on the object tagged BeatBox; it searches for that object each frame until it
 * is found.
 */
using UnityEngine;

public class ElizabethBeatHelpScr : MonoBehaviour {
    SpectrumDetektor Beater;
    tk2dSprite Spritter;
    public string NonBeatSprite;
    public string BeatSprite;

    private float TimeHolder;
    public float TimeToHold;

    void Start() {
        Spritter = GetComponent<tk2dSprite>();
    }

	void Update () {
        UberM();
    }

    void UberM() {
        if (Beater == null) {
            if (GameObject.FindGameObjectWithTag("BeatBox")) {
                Beater = GameObject.FindGameObjectWithTag("BeatBox").GetComponent<SpectrumDetektor>();
            }
        } else {
            if (!Beater.Beated) {
                MakeSprite(NonBeatSprite);
            } else {
                MakeSprite(BeatSprite);
            }
        }
    }

    void MakeSprite(string Namer) {
        // A change is allowed only after TimeToHold has passed since the last one, so with
        // TimeToHold 0.2, a beat frame shown at 1.0 stays until at least 1.2.
        if (Time.time >= TimeHolder) {
            if (Spritter.CurrentSprite.name != Namer) {
                Spritter.SetSprite(Namer);
                TimeHolder = Time.time + TimeToHold;
            }
        }
    }
}
