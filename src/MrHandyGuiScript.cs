/*
 * Draws the helper's fuel gauge through the shared draw manager every frame, sizing the fill from
 * CandleLifeTime against MaxCandleLife and shaking both textures while fuel is being consumed.
 * Update cannot fade the gauge until the helper script has a player, because the HUD alpha manager
 * is read from that player. Once it has one, each frame runs the shake, then picks the gauge alpha
 * from the player's state, then recomputes the fill width and x. The alpha rises by ReAlphaColor
 * per frame while fighting or consuming and otherwise copies the HUD alpha. Disabling clears both
 * drawn entries by their hashes.
 */
using UnityEngine;

public class MrHandyGuiScript : MonoBehaviour {

  MrHandyCharacterScript HandyScript;
	PlayerTrackingFunctions Trackerton = new PlayerTrackingFunctions();

  public Texture2D GuageBorder;
  public Texture2D Guage;

  public Rect BaseRect;
  public Rect GuageBorderRect;
  public Rect GuageRect;

  public float GuageMinX;
  public float GuageMaxX;

  private float GuageRealX;
  private float GaugeRealSize;

  public int GuiDepth;
  public Color GuiColor;
  public float ReAlphaColor;
  private Matrix4x4 Matrixty;

  public float ShakeTime;
  private float StartTimeHolder;
  private float ShakeTimeHolder;
  public float ShakeOffset;
  public AnimationCurve CurveX;
  public AnimationCurve CurveY;

  HudAlphaManager PlayerAlphaScr;

  int GaugeHash = Animator.StringToHash("GuiCharacterElementsHandyBarBackHash");
  int GaugeBackHash = Animator.StringToHash("GuiCharacterElementsHandyBarBorderHash");

  void Start () {
    Trackerton.ScreenMatrixAdjuster(ref Matrixty);
    HandyScript = GetComponent<MrHandyCharacterScript>();
  }

  void OnDisable(){
    if (DrawManagerScr.Drawer){
      DrawManagerScr.Drawer.ClearSpecificFabM(GaugeHash);
      DrawManagerScr.Drawer.ClearSpecificFabM(GaugeBackHash);
    }
  }

  void Update () {
    Trackerton.ScreenMatrixAdjuster(ref Matrixty);
    if (PlayerAlphaScr == null){
      if (HandyScript.PlayerS != null){
        PlayerAlphaScr = HandyScript.PlayerS.GetComponent<HudAlphaManager>();
      }
    }
    else {
      ShakerM();

      if (HandyScript.Inputter != null){
        if ((HandyScript.Inputter.Over_State) == Explore_Movement.Player_States.Exploring){
          if (HandyScript.Consuming){
            if (GuiColor.a < 1){
              GuiColor.a += ReAlphaColor;
            }
          }
          else {
            GuiColor.a = PlayerAlphaScr.AlphaColor.a;
          }
        }
        else if (HandyScript.Inputter.Over_State == Explore_Movement.Player_States.Fighting){
          if (GuiColor.a < 1){
            GuiColor.a += ReAlphaColor;
          }
        }
        else {
            GuiColor.a = PlayerAlphaScr.AlphaColor.a;
        }

        // Full fuel uses the configured rect unchanged, and lower fuel scales it: with
        // MaxCandleLife 100, CandleLifeTime 25 and a width of 200, the fill is 50 wide and its x
        // sits a quarter of the way from GuageMinX to GuageMaxX. Fuel above the maximum matches
        // neither branch, so the last size is kept.
        if (HandyScript.CandleLifeTime == HandyScript.MaxCandleLife){
          GaugeRealSize = GuageRect.width;
          GuageRealX = GuageRect.x;
        }
        else if (HandyScript.CandleLifeTime < HandyScript.MaxCandleLife){
          float LerpPerc = Mathf.InverseLerp(0, HandyScript.MaxCandleLife, HandyScript.CandleLifeTime);
          GaugeRealSize = (GuageRect.width * HandyScript.CandleLifeTime) / HandyScript.MaxCandleLife;
          GuageRealX = Mathf.Lerp(GuageMinX, GuageMaxX, LerpPerc);
        }
      }


    }
    TaltezoGUI();
  }

  float CompLifer;
  void ShakerM(){
    if (HandyScript.Consuming){
      if ((GuiColor.a > 0) && (!HandyScript.Charging)){
        ShakeItM();
      }
      else {
        BaseRect = new Rect(0, 0, 0, 0);
      }
    }
    else {
      CompLifer = HandyScript.CandleLifeTime;
      BaseRect = new Rect(0, 0, 0, 0);
    }
  }

  void ShakeItM(){
    // Each shake cycle lasts ShakeTime seconds. On the frame after a cycle ends, a new one starts
    // and BaseRect is left as it was. On other frames BaseRect becomes an x and y offset of
    // ShakeOffset times the two curves, read at the fraction of the cycle that has passed, and
    // that offset is added to both drawn rects.
    if (Time.time > ShakeTimeHolder){
      StartTimeHolder = Time.time;
      ShakeTimeHolder = StartTimeHolder + ShakeTime;
      return;
    }

    float LerpPerc = Mathf.InverseLerp(StartTimeHolder, ShakeTimeHolder, Time.time);
    BaseRect = new Rect(ShakeOffset * CurveX.Evaluate(LerpPerc), ShakeOffset *CurveY.Evaluate(LerpPerc), 0, 0);
  }

  void TaltezoGUI(){
    if (DrawManagerScr.Drawer != null){
      DrawManagerScr.Drawer.DrawTextureM(GaugeHash, GuiDepth, GuiColor, Trackerton.RectsAdderM(new Rect(GuageRealX, GuageRect.y, GaugeRealSize, GuageRect.height), BaseRect), Guage);
      DrawManagerScr.Drawer.DrawTextureM(GaugeBackHash, GuiDepth, GuiColor, Trackerton.RectsAdderM(GuageBorderRect, BaseRect), GuageBorder);
    }
  }

}
