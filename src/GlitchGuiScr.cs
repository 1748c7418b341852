/*
 * Draws a gauge whose fill width follows PosHandler.CurrGlitcher, with a border drawn over it
 * using immediate-mode GUI. The gauge stays hidden until the stored PlayerGlitchedOnce flag is
 * set. The flag is written when a fade-in, started by setting VisualState to FadingIn, reaches
 * full alpha. Update computes the matrix and fill rect that OnGUI later draws.
 */
using UnityEngine;

public class GlitchGuiScr : MonoBehaviour
{
    private PlayerTriPosHandler PosHandler;
    PlayerTrackingFunctions Trackerton = new PlayerTrackingFunctions();
    private float FadeTime = 1.6f;
    public Texture2D GuageBorder;
    public Texture2D Guage;
    public Rect GuageBorderRect;
    public Rect GuageRect;
    public float GuageMinX;
    public float GuageMaxX;
    private float GuageRealX;
    private float GaugeRealSize;
    public int GuiDepth;
    public Color GuiColor;
    private Matrix4x4 Matrixty;
    public enum VisualStates
    {
        Faded,
        FadingIn,
        Solid
    }
    public VisualStates VisualState;
    // Use this for initialization
    void Start()
    {
        PosHandler = GetComponent<PlayerTriPosHandler>();
        // GetInt returns 0 for a missing key, so a first run starts faded.
        if (PlayerPrefs.GetInt("PlayerGlitchedOnce") == 0)
        {
            GuiColor.a = 0;
            VisualState = VisualStates.Faded;
        }else
        {
            GuiColor.a = 1;
            VisualState = VisualStates.Solid;
        }
    }
    private float Modder;

    // Update is called once per frame
    void Update()
    {
        switch (VisualState)
        {
            case VisualStates.Faded:
                break;
            case VisualStates.FadingIn:
                FadingInM();
                DrawUpdateM();
                break;
            case VisualStates.Solid:
                DrawUpdateM();
                break;
            default:
                break;
        }
    }

    void FadingInM()
    {
        if (GuiColor.a >= 1)
        {
            GuiColor.a = 1;
            PlayerPrefs.SetInt("PlayerGlitchedOnce", 1);
            VisualState = VisualStates.Solid;
        }else
        {
            // Aiming slightly past 1 lets alpha reach the >= 1 check above, which then clamps it
            // and saves the flag.
            GuiColor.a = Mathf.SmoothDamp(GuiColor.a, 1.05f, ref Modder, FadeTime);
        }
    }
    void DrawUpdateM()
    {
        Matrixty = Trackerton.ScreenMatrixAdjuster(Matrixty);
        // Example: width 200 and CurrGlitcher 0.25 give a 50-wide fill whose X is a quarter of the
        // way from GuageMinX to GuageMaxX.
        if (PosHandler.CurrGlitcher >= 1)
        {
            GaugeRealSize = GuageRect.width;
            GuageRealX = GuageRect.x;
        }else
        {
            float MiddleOvery = Mathf.InverseLerp(0, 1, PosHandler.CurrGlitcher);
            GaugeRealSize = GuageRect.width * PosHandler.CurrGlitcher / 1;
            GuageRealX = Mathf.Lerp(GuageMinX, GuageMaxX, MiddleOvery);
        }
    }
    void OnGUI()
    {
        // In the Faded state nothing is drawn, and Update also skips computing the rect and
        // matrix.
        switch (VisualState)
        {
            case VisualStates.Faded:
                break;
            case VisualStates.FadingIn:
                DrawingM();
                break;
            case VisualStates.Solid:
                DrawingM();
                break;
            default:
                break;
        }
    }
    void DrawingM()
    {
        GUI.depth = GuiDepth;
        // The color, alpha included, applies to both textures, so fill and border fade together.
        GUI.color = GuiColor;
        GUI.matrix = Matrixty;
        GUI.DrawTexture(new Rect(GuageRealX, GuageRect.y, GaugeRealSize, GuageRect.height), Guage);
        // The border is drawn after the fill so it sits on top.
        GUI.DrawTexture(GuageBorderRect, GuageBorder);
    }
}
