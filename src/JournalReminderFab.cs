/*
 * A pooled reminder that shows a cycling set of button icons matching the player's current input
 * device. It runs through these states: Finding locks the journal and schedules a delay;
 * PreHolding waits PreFadeTime; FadingIn raises alpha; Holding waits FadeHoldTime; FadingOut
 * lowers alpha, then unlocks the journal and recycles itself. Drawing goes through
 * DrawManagerScr.Drawer under one hash and is cleared when leaving the visible states or on
 * disable. Nothing runs until the player's movement component has been found.
 */
using UnityEngine;

public class JournalReminderFab : MonoBehaviour {
	Color Colort = Color.white;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	Explore_Movement Explorer;
	public int Depther;
	public Rect IconRect;
	int CurrIcon;
	public Texture2D[] ControllerTextures;
	public Texture2D[] KeyboardTextures;
	/// <summary>
	/// Used as the key of this reminder's draw entry, so a clear removes only this icon.
	/// </summary>
	int IconDrawingHash = Animator.StringToHash ("JournalReminderIconDrawingHash");
	Matrix4x4 Matrixt;
	public float PreFadeTime;
	public float FadeHoldTime;
	float FadeTimeHolder;
	public float FadeSpeed;
	float MaxTimeHolder;
	public float PerIconTime;
	public enum Staters {Finding,FadingIn,Holding,FadingOut,PreHolding};
	public Staters CurrState;
	bool ClearTheGUI;
	void Start () {
		Colort.a = 0;
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		CurrState = JournalReminderFab.Staters.Finding;
	}
	void Update () {
		UberM ();
	}
	void TaltezoGUI(){
		if (DrawManagerScr.Drawer) {
			switch (CurrState) {
			case Staters.FadingOut:
			case Staters.Holding:
			case Staters.FadingIn:
				switch (Explorer.CurrentInput) {
				case Explore_Movement.InputType.MouseAndKey:
					// The icon array follows the current input type. Both arrays share CurrIcon.
					DrawManagerScr.Drawer.DrawTextureM (IconDrawingHash, Depther,Colort, Trackingtong.CenteredRectTurnerM (IconRect), KeyboardTextures [CurrIcon % KeyboardTextures.Length]);							break;
				case Explore_Movement.InputType.PcController:
					DrawManagerScr.Drawer.DrawTextureM (IconDrawingHash, Depther,Colort, Trackingtong.CenteredRectTurnerM (IconRect), ControllerTextures [CurrIcon % ControllerTextures.Length]);							break;
				}
				ClearTheGUI = true;
				break;
			default:
				if (ClearTheGUI) {
					DrawManagerScr.Drawer.ClearSpecificFabM (IconDrawingHash);
					ClearTheGUI = false;
				}
				break;
			}
		}
	}
	void OnEnable(){
		// A pooled reminder starts again from Finding with zero alpha each time it is spawned.
		Start ();
	}
	void OnDisable(){
		if (ClearTheGUI) {
			DrawManagerScr.Drawer.ClearSpecificFabM (IconDrawingHash);
			ClearTheGUI = false;
		}
	}
	public void ActivateM(){
		// Skips any remaining PreHolding wait and fades in from the current alpha.
		if (CurrState != Staters.FadingIn && CurrState != Staters.Holding) {
			CurrState = Staters.FadingIn;
		}
	}
	public void DeactivateM(){
		// Called during PreHolding, alpha is still 0, so the next frame unlocks the journal and
		// recycles at once.
		if (CurrState != Staters.FadingOut && CurrState != Staters.Finding) {
			CurrState = Staters.FadingOut;
		}
	}
	void UberM(){
		if (Explorer == null) {
			Explorer = Trackingtong.ExploreFiller (Explorer);
		} else {
			switch (CurrState) {
			case Staters.PreHolding:
				PreHoldingM ();
				break;
			case Staters.Finding:
				FindingM ();
				break;
			case Staters.FadingIn:
				IconSwitcherM ();
				FadingInM ();
				break;
			case Staters.Holding:
				HoldingM ();
				IconSwitcherM ();
				break;
			case Staters.FadingOut:
				IconSwitcherM ();
				FadingOutM ();
				break;

			}
			TaltezoGUI ();
		}
	}
	void HoldingM(){
		if (Time.time > FadeTimeHolder) {
			CurrState = Staters.FadingOut;
		}
	}
	void PreHoldingM(){
		if (Time.time > FadeTimeHolder) {
			CurrState = Staters.FadingIn;
		}
	}
	void FindingM(){
		FadeTimeHolder = Time.time + PreFadeTime;
		Explorer.GetComponent<PlayerInventory> ().JournalLocked = true;
		CurrState = Staters.PreHolding;
	}
	void FadingOutM(){
		if (Colort.a > 0) {
			// A fade takes about 1 / FadeSpeed seconds. Example: a FadeSpeed of 2 takes half a
			// second. Alpha is not clamped and may pass the limit by one frame's step.
			Colort.a -= FadeSpeed * Time.deltaTime;
		} else {
			Explorer.GetComponent<PlayerInventory> ().JournalLocked = false;
			ObjectPool.Recycle (this.transform);
		}
	}
	void FadingInM(){
		if (Colort.a < 1) {
			Colort.a += FadeSpeed * Time.deltaTime;
		} else {
			FadeTimeHolder = Time.time + FadeHoldTime;
			CurrState = Staters.Holding;
		}
	}
	void IconSwitcherM(){
		Trackingtong.ScreenMatrixAdjuster (ref Matrixt);
		if (Time.time > MaxTimeHolder) {
			switch (Explorer.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey:
				// Wraps to the first icon after the last one, so the icons loop for as long as the
				// reminder is visible.
				if (CurrIcon < KeyboardTextures.Length - 1) {
					CurrIcon += 1;
				} else {
					CurrIcon = 0;
				}
				break;
			case Explore_Movement.InputType.PcController:
				if (CurrIcon < ControllerTextures.Length - 1) {
					CurrIcon += 1;
				} else {
					CurrIcon = 0;
				}
				break;
			}
			// Each icon stays on screen for PerIconTime seconds.
			MaxTimeHolder = Time.time + PerIconTime;
		}
	}
}
