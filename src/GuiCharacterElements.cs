/*
 * Draws the HUD face mask and the health bar backing through DrawManagerScr.Drawer every frame.
 * Update picks one of five masks by health quarter. TaltezoGUI then tints the mask with the colour
 * of the player's status and the backing with the Normal colour, both keeping ActColor's alpha so
 * the two fade together. Nothing is drawn once health is zero or below.
 */
using UnityEngine;

public class GuiCharacterElements : MonoBehaviour
{
    public int GuiLayerDepth;
    public Texture2D Mask1;
    public Texture2D Mask2;
    public Texture2D Mask3;
    public Texture2D Mask4;
    public Texture2D Mask5;
    public float MaskX;
    public float MaskY;
    public float MaskSizeX;
    public float MaskSizeY;
    public Texture2D DisplayMask;

    public Texture2D HealthBarBack;
    public float HealthBarBackX;
    public float HealthBarBackY;
    public float HealthBarBackSizeX;
    public float HealthBarBackSizeY;

    private int ScrWid;
    private int ScreHei;

    public Matrix4x4 matrix;
    PlayerHeatlhScript HealthChecker;

    public Color ActColor;
    public Color[] StatusColors;

    /// <summary>
    /// Fixed keys that name each drawn element in the Drawer calls.
    /// </summary>
    int HealthBarBackHash = Animator.StringToHash("GuiCharacterElementsHealthBarBackHash");
    int MaskHash = Animator.StringToHash("GuiCharacterElementsHealthMaskHash");

    void Start()
    {
      HealthChecker = GetComponent <PlayerHeatlhScript>();
      GetComponent <Explore_Movement>().Trackingtong.ScreenMatrixAdjuster(ref matrix);
    }

    void Update()
    {
      GetComponent <Explore_Movement>().Trackingtong.ScreenMatrixAdjuster(ref matrix);
      // Masks go by quarter of MaxHealth: with MaxHealth 100, a health of 80 takes Mask1, 60 takes
      // Mask2, 30 takes Mask3, 10 takes Mask4 and 0 takes Mask5.
      if (HealthChecker.CurrentHealth >= HealthChecker.MaxHealth/4 * 3) {
        DisplayMask = Mask1;
      }
      if (HealthChecker.CurrentHealth >= HealthChecker.MaxHealth/4 * 2 && HealthChecker.CurrentHealth < HealthChecker.MaxHealth/4 * 3) {
        DisplayMask = Mask2;
      }

      if (HealthChecker.CurrentHealth >= HealthChecker.MaxHealth/4 && HealthChecker.CurrentHealth < HealthChecker.MaxHealth/4 * 2) {
        DisplayMask = Mask3;
      }
      if (HealthChecker.CurrentHealth > 0 && HealthChecker.CurrentHealth < HealthChecker.MaxHealth/4) {
        DisplayMask = Mask4;
      }
      if (HealthChecker.CurrentHealth <= 0) {
        DisplayMask = Mask5;
      }
      TaltezoGUI();
    }

    void TaltezoGUI () {
      if (DrawManagerScr.Drawer != null && HealthChecker.CurrentHealth > 0) {
        // ColorSelectOnStatus supplies only the rgb; the alpha stays ActColor's own.
        ActColor = new Color (ColorSelectOnStatus().r, ColorSelectOnStatus().g, ColorSelectOnStatus().b, ActColor.a);
        
        DrawManagerScr.Drawer.DrawTextureM(MaskHash, GuiLayerDepth, ActColor, new Rect (MaskX, MaskY, MaskSizeX, MaskSizeY), DisplayMask);

        ActColor = new Color (StatusColors[0].r, StatusColors[0].g, StatusColors[0].b, ActColor.a);

        DrawManagerScr.Drawer.DrawTextureM(HealthBarBackHash, GuiLayerDepth, ActColor, new Rect (HealthBarBackX, HealthBarBackY, HealthBarBackSizeX, HealthBarBackSizeY), HealthBarBack);

  
      }
    }

   Color ColorSelectOnStatus () {
      // Normal, Poisoned and Burnt use StatusColors 0 to 2, so the array needs three entries; any
      // other status draws white.
      Color Thiscolor = Color.white;
      switch (HealthChecker.CurrStatus) {
          case PlayerHeatlhScript.Statuses.Normal:
            Thiscolor = StatusColors[0];
            break;
          case PlayerHeatlhScript.Statuses.Poisoned:
            Thiscolor = StatusColors[1];
            break;
          case PlayerHeatlhScript.Statuses.Burnt:
            Thiscolor = StatusColors[2];
            break;
      }
      return Thiscolor;
   }
}
