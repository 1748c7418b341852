/*
 * Pooled on-screen saving indicator. It fades in, shows its textures one after another every
 * PerFrameTime seconds, and holds while the CanLoadScenes pref is not 1, checking every
 * CheckEveryFrames frames. When the pref is 1 it fades out and recycles itself into the object
 * pool. Start calls the helper's accelerate methods and the hold state calls the matching
 * decelerate pair before fading out. OnGUI draws four black offset copies as an outline under the
 * tinted texture, all with the current alpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavingGameVisualFabScr : MonoBehaviour {

    public List<IconAndRectBuild> Textures = new List<IconAndRectBuild>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public int GuiDepth;
    /// <summary>
    /// Number of frames between checks of CanLoadScenes while holding.
    /// </summary>
    public int CheckEveryFrames;
    int FramesHolder;
    /// <summary>
    /// Seconds each texture stays on screen before the next one.
    /// </summary>
    public float PerFrameTime;
    float FrameTimeHolder;
    public Color Colort;
    public float FadeSpeed;
    public float BorderOffsetX;
    public float BorderOffsetY;
   
    
    Matrix4x4 Matrixt;
    int CurrText;
    public enum Staters { FadingIn, Holding, FadingOut, Faded }
    public Staters CurrState;
    // Use this for initialization
	void Start () {
        CurrText = 0;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        FramesHolder = Time.frameCount + CheckEveryFrames;
        FrameTimeHolder = Time.time + PerFrameTime;
        // Alpha starts at 0, so the indicator fades in from invisible.
        Colort.a = 0;
        CurrState = Staters.FadingIn;
        Trackingtong.AccelerateSavingM();
        Trackingtong.AccelerateCommittingM();
	}
	// Update is called once per frame
	void Update () {

        FadeManagingM();
        TextureManagingM();
	}

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        GUI.matrix = Matrixt;
        Color lColor = Color.black;
        lColor.a = Colort.a;
        GUI.color = lColor;
        // Position and size always come from Textures[0].Recter; only the texture changes. Black
        // copies shifted by ±BorderOffsetX and ±BorderOffsetY form an outline, e.g. an offset of 2
        // draws copies 2 units left and right.
        GUI.DrawTexture(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures[0].Recter),BorderOffsetX,0), Textures[CurrText].Texturer);
        GUI.DrawTexture(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures[0].Recter), -BorderOffsetX, 0), Textures[CurrText].Texturer);
        GUI.DrawTexture(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures[0].Recter), 0, BorderOffsetY), Textures[CurrText].Texturer);
        GUI.DrawTexture(Trackingtong.RectOffsetsAdderM(Trackingtong.CenteredRectTurnerM(Textures[0].Recter), 0, -BorderOffsetY), Textures[CurrText].Texturer);
        GUI.color = Colort;
        // Drawn last so the tinted texture sits on top of the outline.
        GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(Textures[0].Recter), Textures[CurrText].Texturer);
    }

    void TextureManagingM()
    {
        // The GUI matrix is recomputed every frame so it follows screen size changes.
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        if (Time.time > FrameTimeHolder)
        {
            // Wraps round: with 3 textures CurrText runs 0, 1, 2, 0.
            if (CurrText >= (Textures.Count - 1) ) { CurrText = 0; }
            else { CurrText++; }
            FrameTimeHolder = Time.time + PerFrameTime;
        }
    }
    void FadeManagingM()
    {
        switch (CurrState) { 
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            case Staters.FadingOut:
                FadingOutM();
                break;
        }
    }
    void FadingOutM() {

        if (Colort.a > 0)
        {
            // The fade lasts about 1/FadeSpeed seconds, e.g. FadeSpeed 2 gives 0.5 s; alpha may
            // dip below 0 before the next frame recycles the object.
            Colort.a -= FadeSpeed * Time.deltaTime;
        }
        else {
            CurrState = Staters.Faded;
            ObjectPool.Recycle(this.transform);
        }
    }

    void HoldingM() {
        if (Time.frameCount > FramesHolder)
        {
            // If the pref is not yet 1, the check is rescheduled CheckEveryFrames frames later.
            if (PlayerPrefs.GetInt("CanLoadScenes") == 1)
            {
                // The decelerate calls are made only when leaving Holding, matching the accelerate
                // calls in Start.
                Trackingtong.DecelerateSavingM();
                Trackingtong.DecelerateComittingM();
                CurrState = Staters.FadingOut;
            }
            else {
                
                
                FramesHolder = Time.frameCount + CheckEveryFrames;
            }
        }
    }
    void FadingInM() {
        if (Colort.a < 1)
        {
            Colort.a += FadeSpeed * Time.deltaTime;
        }
        else { CurrState = Staters.Holding; }
    }
    
}
