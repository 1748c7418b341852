/*
 * Shows a translucent background texture and a label of BaseText followed by the sibling spawner's
 * StoredPlats count, and fades the tint's alpha in once that count is positive. Update runs
 * StateSetterM first, then advances the Faded, FadingIn, Solid and FadingOut states. OnGUI draws
 * only outside Faded, using OverColor and the GUI matrix that Start and the non-Faded states
 * refresh.
 */
using UnityEngine;

public class DialogPlatsVisualGuiScr : MonoBehaviour
{
    //https://forum.unity.com/threads/easy-way-to-make-a-gui-label-translucent.366492/


    private DialogPlatsSpawnerScr SpawnScr;

    public string BaseText;
    public float FadeSpeed;
    /// <summary>
    /// Velocity carried between Mathf.SmoothDamp calls, shared by fade-in and fade-out.
    /// </summary>
    private float RefFader;
    /// <summary>
    /// Half-width of the band around a target alpha in which the fade snaps to the target and
    /// changes state.
    /// </summary>
    private float FadingOffset = 0.025f;

    [Range(0,1)]public float SolidAlpha;
    public Color OverColor;
        
    public Rect DrawRect;
    public GUIStyle LettersStyle;
    
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public IconAndRectBuild DrawBG;
    private Matrix4x4 Matrixt;

    public Staters CurrState;
    public enum Staters { Faded, FadingIn, Solid, FadingOut, }
    // Start is called before the first frame update
    void Start()
    {
        // StateSetterM and OnGUI read StoredPlats from this component every frame.
        SpawnScr = GetComponent<DialogPlatsSpawnerScr>();
        OverColor.a = 0;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Faded;

    }

    // Update is called once per frame
    void Update()
    {
        StateSetterM();
        switch(CurrState)
        {
            case Staters.Faded:
                break;
            case Staters.FadingIn:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                AlphaMakerM(Staters.Solid, SolidAlpha);
                break;
            case Staters.Solid:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

                break;
            case Staters.FadingOut:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                AlphaMakerM(Staters.Faded, 0);

                break;
        }
    }

    private void OnGUI()
    {
        if (CurrState != Staters.Faded)
        {

            GUI.color = OverColor;
            GUI.matrix = Matrixt;
            GUI.DrawTexture(DrawBG.Recter, DrawBG.Texturer);
            GUI.Label(DrawRect, BaseText + SpawnScr.StoredPlats, LettersStyle);
        }
    }

    private void AlphaMakerM(Staters ToState, float TargetAlpha)
    {
        // With SolidAlpha 0.8, any alpha from 0.775 to 0.825 snaps to exactly 0.8 and moves to
        // ToState; otherwise SmoothDamp eases it toward the target over about FadeSpeed seconds.
        if (OverColor.a >= TargetAlpha - FadingOffset && OverColor.a <= TargetAlpha + FadingOffset)
        {
            OverColor.a = TargetAlpha;
            CurrState = ToState;
        }
        else
        {
            OverColor.a = Mathf.SmoothDamp(OverColor.a, TargetAlpha, ref RefFader, FadeSpeed);
        }
    }

    private void StateSetterM()
    {
        // A positive count restarts the fade-in from Faded or FadingOut, while FadingIn and Solid
        // are left alone.
        if (SpawnScr.StoredPlats > 0 && CurrState != Staters.FadingIn && CurrState != Staters.Solid)
        {
            CurrState = Staters.FadingIn;
        }
    }

    private void MakeColorAlphaM(float ToMake)
    {
        Color MakeItAlpha = OverColor;
        MakeItAlpha.a = ToMake;
        OverColor = MakeItAlpha;
    }
}
