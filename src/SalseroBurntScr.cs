/*
 * Tints a 2D Toolkit sprite toward TargetColor, holds the tint for PoisonTime seconds, then fades
 * back to white and disables itself once its particles have died out. OnEnable restarts the effect
 * from FadingIn, ExtendM prolongs the hold or reverses a fade-out, and InstaKillM stops the
 * particles and disables the script without restoring the colour.
 */
using UnityEngine;

public class SalseroBurntScr : MonoBehaviour {

    private tk2dSprite Spritter;
    public Color TargetColor;
    public float LerpSpeed;
    public float PoisonTime;
    private float TimeHolder;
    public enum Staters {FadingIn, Holding, FadingOut };
    public ParticleSystem Particler;
    public Staters CurrState = Staters.FadingIn;

	void OnEnable () {
        if(Spritter == null){
            Spritter = GetComponent<tk2dSprite>();
            }
            Particler.Stop();
            Particler.Clear();
            Particler.Play();
        CurrState = Staters.FadingIn;
    }
	
	// Update is called once per frame
	void Update () {
        switch (CurrState) {
            case Staters.FadingIn: FadingInM();
            break;
            case Staters.Holding: HoldingM();
            break;
            case Staters.FadingOut: FadingOutM();
            break;
        }
	}

    public void InstaKillM() {
        Particler.Stop();
        enabled = false;
    }

    /// <summary>
    /// During Holding the timer restarts from now; during FadingOut the particles restart and the
    /// tint fades back in, re-arming the hold once the target is reached; in FadingIn nothing
    /// changes.
    /// </summary>
    public void ExtendM() {
        if (CurrState == Staters.Holding) {
            TimeHolder = Time.time + PoisonTime;
        } else if (CurrState == Staters.FadingOut) {
            Particler.Play();
            CurrState = Staters.FadingIn;
        }
    }

    void FadingOutM() {
        // LerpSpeed is the fraction of the remaining gap closed each frame, for example 0.1 closes
        // 10% per frame, and the fade ends once Color's equality check sees white.
        if (Spritter.color != Color.white) {
            Spritter.color = Color.Lerp(Spritter.color, Color.white, LerpSpeed);
        } else {
            if (!Particler.IsAlive()) {
                enabled = false;
                }
        }

    }

    void HoldingM() {
        if (Time.time > TimeHolder) {
            Particler.Stop();
            CurrState = Staters.FadingOut;
        }
    }

    void FadingInM() {
        // The hold timer is armed only once the colour matches TargetColor, so PoisonTime counts
        // from the end of the fade-in.
        if (Spritter.color != TargetColor) {
            Spritter.color = Color.Lerp(Spritter.color, TargetColor, LerpSpeed);
        } else {
            TimeHolder = Time.time + PoisonTime;
            CurrState = Staters.Holding;
        }
    }
}
