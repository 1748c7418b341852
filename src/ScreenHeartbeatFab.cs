/*
 * Captures a screenshot, then draws it once as a full-screen image that grows and fades over a
 * random time span before returning its transform to ObjectPool. It uses the same Booting,
 * Glitching and Drawing cycle driven from Update, but times Drawing in seconds. UberM stores
 * Time.time in Values[2] on every update, GlitchPrepM records the start in Values[1] and the end
 * in Values[0], and DrawingM maps the current time between them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = System.Random;

public class ScreenHeartbeatFab : MonoBehaviour
{
    public int GuiDepth;
    public Color GuiColor;

    public Texture2D ScreenImager;
    int ScreenFrame;
    /// <summary>
    /// Created only if the screenshot cannot be loaded, and destroyed in OnDestroy.
    /// </summary>
    Texture2D FallbackImager;
    Color GlitchColorHolder;
    public Color[] GlitchScreenColors;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    Rect HeartbeatRect;

    public enum Staters
    {
        Booting,
        Glitching,
        Drawing
    }

    public Staters CurrState;

    void OnEnable()
    {
        ScreenCapture.CaptureScreenshot("Assets/Resources/GlitchShot.png");
        ScreenFrame = Time.frameCount + 2;
        CurrState = Staters.Booting;
    }
    void Update()
    {
        UberM();
    }

    void OnDestroy()
    {
        if (FallbackImager != null)
        {
            Destroy(FallbackImager);
        }
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        GUI.color = GuiColor;
        switch (CurrState)
        {
            case Staters.Drawing:
                HeartbeatDrawM();
                break;
        }
    }

    void HeartbeatDrawM()
    {
        GUI.DrawTexture(HeartbeatRect, ScreenImager);
    }

    void UberM()
    {
        // Values[2] acts as the clock, so DrawingM and GlitchPrepM read the time set during this
        // update.
        Values[2].ParamValue = Time.time;

        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;
            case Staters.Glitching:
                GlitchingM();
                break;
            case Staters.Drawing:
                DrawingM();
                break;
        }
    }
    void DrawingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {     
            ObjectPool.Recycle(transform);

        }else
        {
            // t runs from 0 to 1 across the span; start 10, end 10.5 and now 10.25 give 0.5.
            float CurrValue =       Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);

   // The screen is enlarged by Values[5]*t and Values[6]*t and kept centred: with width 1920,
   // Values[5] 200 and t 0.5 it is 2020 wide at x = 960 - 1010 = -50, while alpha falls from 1 to
   // 0.
   HeartbeatRect = new Rect(  Screen.width/2-(Screen.width + (Values[5].ParamValue*CurrValue))/2,Screen.height/2-(Screen.height  + (Values[6].ParamValue*CurrValue))/2, Screen.width + (Values[5].ParamValue*CurrValue), Screen.height  + (Values[6].ParamValue*CurrValue));
   GuiColor.a = 1-CurrValue;
        }
    }
    void GlitchingM()
    {
        if (Time.frameCount > ScreenFrame)
        {
            GlitchPrepM();
        }
    }
    void GlitchPrepM()
    {
        ScreenImager =Resources.Load<Texture2D>("GlitchShot");
        if(ScreenImager ==null)
        {
            if (FallbackImager == null)
            {
                FallbackImager = new Texture2D(Screen.width,Screen.height);
            }
            ScreenImager= FallbackImager;
        }
        GlitchColorHolder = GlitchScreenColors[UnityEngine.Random.Range(0, GlitchScreenColors.Length - 1)];

        Values[1].ParamValue = Values[2].ParamValue;
        // The duration is a random number of seconds in [Values[3], Values[4]].
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue,Values[4].ParamValue);

        // The first Drawing frame starts fully opaque and exactly screen-sized; the x and y terms
        // below cancel to 0.
        GuiColor.a = 1;
        HeartbeatRect = new Rect(  Screen.width/2-Screen.width/2,Screen.height/2-Screen.height/2, Screen.width, Screen.height);

        CurrState = Staters.Drawing;
    }
    void BootingM()
    {
        if (Time.frameCount > ScreenFrame)
        {
            ScreenFrame = Time.frameCount;
            CurrState = Staters.Glitching;
        }
    }
}
