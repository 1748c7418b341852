/*
 * Tints a tk2dSprite toward TargetColor while a particle system plays, holds the tint for
 * PoisonTime seconds, then fades back and disables itself. Each enable restarts the cycle from
 * FadingIn. ExtendM lets repeated poisoning refresh the hold or reverse a fade-out, and InstaKillM
 * stops the particles and disables the component at once.
 */
using UnityEngine;

public class SalseroPosionScr : MonoBehaviour {

    tk2dSprite Spritter;
    public Color TargetColor;
    public float LerpSpeed;
    public float PoisonTime;
    float TimeHolder;
    public ParticleSystem Particler;

    public Staters CurrState;
    public enum Staters { FadingIn, Holding, FadingOut };

	// Use this for initialization
	void OnEnable () {

        if(Spritter == null) { Spritter = GetComponent<tk2dSprite>(); }

        // Stop and Clear run before Play so particles left from an earlier cycle don't linger when
        // the component is enabled again.
        Particler.Stop();
        Particler.Clear();
        Particler.Play();

        CurrState = Staters.FadingIn;
	}
	
	// Update is called once per frame
	void Update () {
		
        switch (CurrState) {

            case Staters.FadingIn: FadingInM(); break;

            case Staters.Holding: HoldingM(); break;

            case Staters.FadingOut: FadingOutM(); break;

        }

	}

    public void InstaKillM() {

        Particler.Stop();

        enabled = false;
    }

    public void ExtendM() {

        if(CurrState == Staters.Holding) {

            // While holding, the deadline moves back a full PoisonTime from now. For example, at
            // Time.time 12 with PoisonTime 3 the hold now ends at 15.
            TimeHolder = PoisonTime + Time.time;

        }

        else if(CurrState == Staters.FadingOut) {

            Particler.Play();

            CurrState = Staters.FadingIn;
        }
    }

    void FadingOutM() {

        if(Spritter.color == Color.white) {

            if (!Particler.IsAlive()) {

                enabled = false;
            }
        }
        else {

            // Lerp with a fixed factor covers LerpSpeed of the remaining gap each frame, so the
            // colour eases toward white rather than moving at a constant rate.
            Spritter.color = Color.Lerp(Spritter.color, Color.white, LerpSpeed);
        }
    }

    void HoldingM() {

        if(Time.time > TimeHolder) {

            Particler.Stop();

            CurrState = Staters.FadingOut;
        }
    }

    void FadingInM() {

        if(Spritter.color == TargetColor) {

            TimeHolder = PoisonTime + Time.time;

            CurrState = Staters.Holding;
        }

        else {

            Spritter.color = Color.Lerp(Spritter.color, TargetColor, LerpSpeed);
        }

    }

}
