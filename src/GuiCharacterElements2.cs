/*
 * Draws the player's health bar through DrawManagerScr.Drawer while health is above zero, sliding
 * and narrowing the bar as health drops.
 */
using UnityEngine;

public class GuiCharacterElements2 : MonoBehaviour
{
    public int GuiLayerDepth;

    public Texture2D HealthBar;
    public float HealthBarMaxX;
    public float HealthBarMinX;
    public float HealthBarY;
    public float HealthBarSizeX;
    public float HealthBarSizeY;
    private float RealX;
    private float RealSize;

 

    private float Lerper;

    private int ScrWid;
    private int ScreHei;

    private Matrix4x4 matrix;
    PlayerHeatlhScript HealthChecker;
    PlayerExperienceTracker ExpChecker;

    public Color ActColor;
    int HealthBarHash = Animator.StringToHash("GuiCharacterElements2HealthBarHash");



    void Start()
    {
      HealthChecker = GetComponent <PlayerHeatlhScript>();
      ExpChecker = GetComponent<PlayerExperienceTracker>();

      // Scales a 1024 by 768 layout to the screen: at 1920 by 1080 this gives 1.875 by 1.40625.
      float VirHeigh = 768;
      float VirWidth = 1024;
      matrix = Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity, new Vector3(Screen.width/VirWidth, Screen.height/VirHeigh, 1));
    }

    void Update()
    {
      ScrWid = Screen.width;
      ScreHei = Screen.height;

      float VirHeigh = 768;
      float VirWidth = 1024;
      matrix = Matrix4x4.TRS(new Vector3(0,0,0),Quaternion.identity, new Vector3(Screen.width/VirWidth, Screen.height/VirHeigh, 1));

      // InverseLerp clamps, so Lerper stays from 0 to 1 and the bar never exceeds full width. With
      // HealthBarMinX 100, HealthBarMaxX 300, HealthBarSizeX 200 and 50 of 100 health, Lerper 0.5
      // places the bar at x 200 with width 100.
      Lerper = Mathf.InverseLerp (0, HealthChecker.MaxHealth, HealthChecker.CurrentHealth);
      // At or above max health the bar sits at HealthBarMaxX, the same place a Lerper of 1 gives.
      if (HealthChecker.CurrentHealth >= HealthChecker.MaxHealth) {
        RealX = HealthBarMaxX;
        RealSize = HealthBarSizeX * 1;
      }
      if (HealthChecker.CurrentHealth < HealthChecker.MaxHealth) {
        RealX = Mathf.Lerp (HealthBarMinX, HealthBarMaxX, Lerper);
      }
 
      TaltezoGUI();
    }

    void TaltezoGUI () {
      if (DrawManagerScr.Drawer != null && HealthChecker.CurrentHealth > 0) {
      
        DrawManagerScr.Drawer.DrawTextureM(HealthBarHash, GuiLayerDepth, ActColor, new Rect (RealX, HealthBarY, HealthBarSizeX * Lerper, HealthBarSizeY), HealthBar);

      }
    }
}
