/*
 * Shows a fading text notice: it fades in, holds for a set time, fades out, then returns itself to
 * the pool. OnGUI draws Text at Values[5], Values[6] in a colour whose alpha the state machine
 * drives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuiCheckSaveScr : MonoBehaviour {
	public enum Staters {
    FadingIn,
    Holding,
    FadingOut
  }
  public string Text;
  public GUIStyle LettersStyle;
  public int GuiDepther;
  Color GuiColor = Color.white;

  Matrix4x4 Matrixt;


  public Staters CurrState;
	
  void OnEnable () {
    GuiColor.a = 0;
    Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
    CurrState = Staters.FadingIn;  
  }

  void Update () {
    switch (CurrState) {
      default:
        break;
      case Staters.FadingIn:
        if (GuiColor.a < 1) {
          // The step is per frame, not per second: a Values[3] of 0.05 reaches full alpha in about
          // 20 frames, whatever the frame rate.
          GuiColor.a += Values[3].ParamValue;
        } else {
          Values[2].ParamValue = Time.time;
          Values[1].ParamValue = Values[2].ParamValue;
          // The hold starts when fade-in completes and lasts Values[4] seconds.
          Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
          CurrState = Staters.Holding;
        }
        break;

      case Staters.Holding:
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue) {
          CurrState = Staters.FadingOut;           
        }
        break;

      case Staters.FadingOut:
        if (GuiColor.a > 0) {
          // Values[7] is the per-frame fade-out step; the object recycles on the first frame that
          // alpha is at or below zero.
          GuiColor.a -= Values[7].ParamValue;
        } else {
          ObjectPool.Recycle<Transform>(transform);
        }
      break;
    }
	}

  void OnGUI () {
    GUI.depth = GuiDepther;
    GUI.color = GuiColor;
    Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
    GUI.matrix = Matrixt;
    GUI.Label(new Rect (Values[5].ParamValue, Values[6].ParamValue, 1, 1), Text, LettersStyle);
  }


	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
  public List<FloatsBuilder> Values = new List<FloatsBuilder>();
}
