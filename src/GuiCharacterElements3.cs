/*
 * Draws three HUD texts each frame: the player's level, a status word placed relative to the
 * level, and current over max health. Update rebuilds matrix1 to scale a 1024 by 768 layout to the
 * real screen, then calls TaltezoGUI. TaltezoGUI sets the IMGUI depth, matrix and colour and hands
 * each text to DrawManagerScr.Drawer with a fixed key. The texts appear only while the Drawer
 * exists and health is above zero. The status word takes its colour from StatusColors but its
 * alpha from ActColor, so it fades with the other texts.
 */
using UnityEngine;

public class GuiCharacterElements3 : MonoBehaviour
{
    public int GuiLayerDepth;
 
    public float HealthX;
    public float HealthY;
    public float LvlX;
    public float LvlY;
    public float StatusOffsetX;
    public float StatusOffsetY;

    public GUIStyle LvlStyle;
    public GUIStyle StatusStyle;
    public GUIStyle NumbersStyle;

    private int ScrWid;
    private int ScreHei;
    /// <summary>
    /// The virtual layout size that matrix1 maps onto the screen; at 1280 by 960 both scale factors
    /// are 1.25.
    /// </summary>
    private float VirHeigh = 768;
    private float VirWidth = 1024;

    private Matrix4x4 matrix1;
    PlayerHeatlhScript HealthChecker;
    PlayerExperienceTracker ExpChecker;

    public Color ActColor;
    public Color[] StatusColors;
    Color auxColor;

    /// <summary>
    /// Fixed keys that name each text element in the Drawer calls.
    /// </summary>
    int PlayerLevelHash = Animator.StringToHash("GuiCharacterElements3PlayerLevelHash");
    int HealthCheckerHash = Animator.StringToHash("GuiCharacterElements3HealthCheckerHash");
    int PlayerStateHash = Animator.StringToHash("GuiCharacterElements3PlayerStateHash");

    void Start()
    {
      HealthChecker = GetComponent <PlayerHeatlhScript>();
      ExpChecker = GetComponent<PlayerExperienceTracker>();

      float VirHeigh = 768;
      float VirWidth = 1024;
      matrix1 = Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity, new Vector3(Screen.width/VirWidth, Screen.height/VirHeigh, 1));
    }

    void Update()
    {
      // Rebuilt every frame from the current Screen size, so a resize shows on the next draw.
      matrix1 = Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity, new Vector3(Screen.width/VirWidth, Screen.height/VirHeigh, 1));

      ScrWid = Screen.width;
      ScreHei = Screen.height;

      TaltezoGUI();
    }

    void TaltezoGUI () {
      GUI.depth = GuiLayerDepth;
      GUI.matrix = matrix1;
      if (DrawManagerScr.Drawer != null) {
        GUI.color = ActColor;
        if (HealthChecker.CurrentHealth > 0) {

          DrawManagerScr.Drawer.DrawTextM(PlayerLevelHash, GuiLayerDepth, ActColor, new Rect (LvlX, LvlY, 0, 0), ExpChecker.PlayerLevel.ToString(), LvlStyle);

          // The status rect is offset from the level position, so moving LvlX or LvlY moves both
          // texts.
          StatusDrawerMethod(new Rect (LvlX + StatusOffsetX, LvlY + StatusOffsetY, 0, 0), ActColor.a);

          // Health reads as current slash max, for example 45/100.
          DrawManagerScr.Drawer.DrawTextM(HealthCheckerHash, GuiLayerDepth, ActColor, new Rect (HealthX, HealthY, 0, 0), HealthChecker.CurrentHealth + "/" + HealthChecker.MaxHealth, NumbersStyle);
        }

      }
    }



    /// <summary>
    /// Fade-aware variant: copies the status colour's rgb into auxColor, sets the caller's alpha,
    /// and writes that to StatusStyle before drawing, so the word matches ActColor's fade.
    /// StatusColors needs four entries, in this order: Normal, Poisoned, Burnt, Frightened.
    /// </summary>
    void StatusDrawerMethod (Rect Coord, float Alpha) {
      switch (HealthChecker.CurrStatus) {
            case PlayerHeatlhScript.Statuses.Normal:
                if (StatusStyle.normal.textColor != StatusColors[0]) {
                  StatusStyle.normal.textColor = StatusColors[0];
                }

                // auxColor is a scratch field whose four channels are all overwritten on each
                // call, so nothing left from another status shows.
                auxColor.r = StatusColors[0].r;
                auxColor.g = StatusColors[0].g;
                auxColor.b = StatusColors[0].b;
                auxColor.a = Alpha;

                // StatusStyle is a GUIStyle object, so this colour stays on the style between
                // frames and is also the text colour passed to the Drawer.
                StatusStyle.normal.textColor = auxColor;

                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Normal", StatusStyle);

              
              break;

            case PlayerHeatlhScript.Statuses.Poisoned:
                if (StatusStyle.normal.textColor != StatusColors[1]) {
                  StatusStyle.normal.textColor = StatusColors[1];
                }

                auxColor.r = StatusColors[1].r;
                auxColor.g = StatusColors[1].g;
                auxColor.b = StatusColors[1].b;
                auxColor.a = Alpha;
                
                StatusStyle.normal.textColor = auxColor;

                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Poisoned", StatusStyle);

             
              break;

            case PlayerHeatlhScript.Statuses.Burnt:
                if (StatusStyle.normal.textColor != StatusColors[2]) {
                  StatusStyle.normal.textColor = StatusColors[2];
                }

                auxColor.r = StatusColors[2].r;
                auxColor.g = StatusColors[2].g;
                auxColor.b = StatusColors[2].b;
                auxColor.a = Alpha;

                StatusStyle.normal.textColor = auxColor;

                // The Burnt status is shown to the player as Burned.
                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Burned", StatusStyle);

              
              break;
            case PlayerHeatlhScript.Statuses.Frightened:
                if (StatusStyle.normal.textColor != StatusColors[3]) {
                  StatusStyle.normal.textColor = StatusColors[3];
                }

                auxColor.r = StatusColors[3].r;
                auxColor.g = StatusColors[3].g;
                auxColor.b = StatusColors[3].b;

                auxColor.a = Alpha;
                
                StatusStyle.normal.textColor = auxColor;
                
                // The Frightened status is shown as Scared.
                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Scared", StatusStyle);

            
              break;
          }
    }

    /// <summary>
    /// Variant without a fade: draws each status with the same word but the full StatusColors
    /// entry, alpha included.
    /// </summary>
    void StatusDrawerMethod (Rect Coord) {
      switch (HealthChecker.CurrStatus) {
            case PlayerHeatlhScript.Statuses.Normal:
                if (StatusStyle.normal.textColor != StatusColors[0]) {
                  StatusStyle.normal.textColor = StatusColors[0];
                }
                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Normal", StatusStyle);
              
              break;

            case PlayerHeatlhScript.Statuses.Poisoned:
                if (StatusStyle.normal.textColor != StatusColors[1]) {
                  StatusStyle.normal.textColor = StatusColors[1];
                }
                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Poisoned", StatusStyle);

             
              break;

            case PlayerHeatlhScript.Statuses.Burnt:
                if (StatusStyle.normal.textColor != StatusColors[2]) {
                  StatusStyle.normal.textColor = StatusColors[2];
                }

                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Burned", StatusStyle);

              
              break;

            case PlayerHeatlhScript.Statuses.Frightened:
                if (StatusStyle.normal.textColor != StatusColors[3]) {
                  StatusStyle.normal.textColor = StatusColors[3];
                }

                DrawManagerScr.Drawer.DrawTextM(PlayerStateHash, GuiLayerDepth, StatusStyle.normal.textColor, Coord, "Scared", StatusStyle);

            
              break;
          }
    }
}
