/*
 * Moves a credits block upward until it passes TargetY, then fades it out or leaves it in place.
 * The choice depends on EndMode. Each frame, the shared OverAlpha is copied into the alpha of
 * every TextMesh and tk2dSprite in the lists. A fading block deactivates its GameObject once the
 * alpha gets close enough to zero.
 */
using UnityEngine;

public class CreditsObjtsManagerScr : MonoBehaviour {
	public float OverAlpha;
	public float AlphaLerpSpeed, AlphaZeroOffset;

	public float Speed, TargetY;
	public TextMesh[] Texters;
	public tk2dSprite[] Spritters;
	public Staters CurrState;
	public enum Staters {Rising, Fading, Done}
	public EndModes EndMode;
	public enum EndModes {Fades, Stays}

	void Start () {
		OverAlpha = 1f;
		SetTextersColorM();
		SetSprittersColorM();
	}
		
	void Update () {
		switch (CurrState) {
		case (Staters.Rising):
			RisingM();
			break;
		case (Staters.Fading):
			FadingM(0f);
			break;
		}
		SetTextersColorM();
		SetSprittersColorM();
	}

	/// <summary>
	/// Lerp moves OverAlpha a fixed fraction of the remaining gap each frame. With AlphaLerpSpeed
	/// 0.1 it goes 1 → 0.9 → 0.81, so AlphaZeroOffset sets when it counts as done.
	/// </summary>
	void FadingM(float TargetAlpha) {
		transform.Translate(transform.up * Speed * Time.deltaTime);
		if (OverAlpha <= TargetAlpha + AlphaZeroOffset && OverAlpha >= TargetAlpha - AlphaZeroOffset) {
			CurrState = Staters.Done;
			gameObject.SetActive(false);
		}
		else {
			OverAlpha = Mathf.Lerp (OverAlpha, TargetAlpha, AlphaLerpSpeed);
		}
	}

	void RisingM() {
		transform.Translate(transform.up * Speed * Time.deltaTime);
		// The check uses world y, so TargetY is a world-space height.
		if (transform.position.y > TargetY) {
			switch (EndMode) {
			case (EndModes.Fades):
				CurrState = Staters.Fading;
				break;
			case (EndModes.Stays):
				CurrState = Staters.Done;
				break;
			}
		}
	}

	/// <summary>
	/// Color is a struct, so it is copied, changed and assigned back. Editing .color.a in place
	/// would not compile.
	/// </summary>
	void SetSprittersColorM() {
		Color Colorrr;
		if (Spritters.Length != 0) {
			for (int h = 0; h < Spritters.Length; h++) {
				Colorrr = Spritters[h].color;
				Colorrr.a = OverAlpha;
				Spritters[h].color = Colorrr;
			}
		}
	}

	void SetTextersColorM() {
		Color Colorrr;
		if (Texters.Length != 0) {
			for (int h = 0; h < Texters.Length; h++) {
				Colorrr = Texters[h].color;
				Colorrr.a = OverAlpha;
				Texters[h].color = Colorrr;
			}
		}
	}
}
