/*
 * Keeps a full-screen backdrop sprite black until the watched enemy is hurting or attacking
 * another target, then flickers it through random colors at random intervals. Each frame Update
 * first sets the sprite's facing, then picks the state from the enemy's combat state, then applies
 * that state's color. While flickering and the enemy is in OtherAttacking, OnGUI also draws the
 * Filter texture over the whole screen, tinted with the sprite's current color at ScreenOppacity
 * alpha. Once the helper reports a broken state, the facing is fixed one last time and the
 * component turns itself off, which leaves the sprite in its last color.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItormonScreenBackScr : MonoBehaviour {

	public tk2dSprite EnemSpritter;
	tk2dSprite Spritter;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public EnemyHealthPointsScript EnemScr;
	/// <summary>
	/// EpilepsingM uses these entries as a timing table: [0] is the time of the next color switch,
	/// [1] the time of the last switch, [2] the current time, and [3] and [4] the minimum and
	/// maximum random gap. The list must therefore hold at least five entries.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public ItormonHelperScr HelperScr;
	public Color[] BlinkColors;
	public Texture2D Filter;
	public float ScreenOppacity;
	public enum Staters {Black,Epilepsing};
	public Staters CurrState;
	void Start () {
		Spritter = GetComponent<tk2dSprite>();
	}
	void Update(){
		SpritterManagerM();
		StatesSetterM();

		switch (CurrState) {
		case Staters.Black:
			BlackScreenM();
			break;
		case Staters.Epilepsing:
			EpilepsingM();
			break;
		}
	}
	void OnGUI(){
		if (CurrState == Staters.Epilepsing) {
			if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking) {
				// Because the filter is drawn from the sprite's color, it flickers in step with
				// the backdrop.
				GUI.depth = 4;
				Color Colorus = Spritter.color;
				Colorus.a = ScreenOppacity;
				GUI.color = Colorus;
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);
			}
			}
	}
	void StatesSetterM(){
		if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking) {
			if (CurrState != Staters.Epilepsing) {
				CurrState = Staters.Epilepsing;
			}
		} else {
			if (CurrState != Staters.Black) {
				CurrState = Staters.Black;
			}
		}
	}
	void EpilepsingM(){
		Values [2].ParamValue = Time.time;
		if (Values [2].ParamValue > Values [0].ParamValue) {
			int RandNumber = Trackingtong.RandomizerMethod (BlinkColors.Length,0,BlinkColors.Length * 2000);
			MakeColorM(BlinkColors[RandNumber]);
			Values [1].ParamValue = Values [2].ParamValue;
			// Example: a switch at time 10 with [3] = 0.05 and [4] = 0.2 schedules the next switch
			// between 10.05 and 10.2.
			Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [3].ParamValue,Values [4].ParamValue);
		}
	}
	void BlackScreenM(){
		MakeColorM (Color.black);
	}
	void MakeColorM(Color ToMake){
		Color Colorus = Spritter.color;
		if (Colorus != ToMake) {
			// Alpha is forced to 1, so only the hue of ToMake is used. The comparison above
			// includes alpha, so a ToMake with alpha below 1 never matches and is written again
			// every frame.
			Colorus = new Color (ToMake.r,ToMake.g,ToMake.b,1);
			Spritter.color = Colorus;
		}
	}
	void SpritterManagerM(){
		if (HelperScr.CurrOverState != ItormonHelperScr.OverStaters.BrokenIdle && HelperScr.CurrOverState != ItormonHelperScr.OverStaters.BrokenTalking) {
			if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting) {
				// While hurting, the backdrop faces the player's side rather than copying the
				// enemy sprite.
				if (EnemScr.PlayerLeft) {
					Spritter.FlipX = true;
				} else {
					Spritter.FlipX = false;
				}
			} else {
				Spritter.FlipX = EnemSpritter.FlipX;
			}
		} else {
			if (HelperScr.FacesLeftBroken) {
				Spritter.FlipX = true;
			} else {
				Spritter.FlipX = false;
			}
			// Disabling stops both Update and OnGUI for good, so a broken state must be final
			// before it is reached.
			this.enabled = false;
		}
	}
}
