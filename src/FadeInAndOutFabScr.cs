/*
 * Shows a full-screen overlay that fades in, then either holds for a set time or fades in text and
 * waits for a button, and finally fades out. The player is locked in Interacting and turned to
 * face LookAt for the whole sequence. Alpha changes by the fixed amount Values[4] each frame. At
 * the end it either enables ToEnablers and a dialog at the player's position, or returns the
 * player to Exploring, and then deactivates itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Object = System.Object;

public class FadeInAndOutFabScr : MonoBehaviour
{
    public enum ObjtModes
    {
        SimpleFader,
        FadeAnText
    }
    
    /// <summary>
    /// Update runs one method per state. FadingIn leads to Holding in SimpleFader mode, or to the
    /// Text states in FadeAnText mode, and every path ends in FadingOut.
    /// </summary>
    public enum Staters
    {
        FadingIn,
        Holding,
        FadingOut,
        TextFadingIn,
        TextHolding,
        TextFadingOut
    }
    
    public enum LookAtDirs
    {
        Left,
        Right
    }

    /// <summary>
    /// Values[0] is the hold end time, Values[1] the hold start, Values[2] the current time,
    /// Values[3] the hold length and Values[4] the per-frame alpha step.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    
    public List<TextAndRectBuilder> Text = new List<TextAndRectBuilder>();

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    
    public Texture2D Filtert;
    public Color GuiColor;
    public int GuiDepther;
    public Color GuiColor2;
    public Color GuiColor3;

    public Matrix4x4 Matrixt;

    public IconAndRectBuild KeyboardPromp;
    public IconAndRectBuild ControllerPromp;
    
    public bool Enablest;
    public GameObject[] ToEnablers;
    public DialogScript Dialogger;
    public ObjtModes Mode;
    public Staters CurrState;
    public LookAtDirs LookAt;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        PlayerS = Trackingtong.PlayerFindingMethod3();
        Explorer = PlayerS.GetComponent<Explore_Movement>();

        Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        switch (LookAt)
        {
            case LookAtDirs.Left:
                Explorer.right = false;
                Explorer.left = true;
                break;
            case LookAtDirs.Right:
                Explorer.right = true;
                Explorer.left = false;
                break;
        }
        
        // All three layers start invisible. The prompt alpha, GuiColor3, only rises in
        // TextHolding, so in SimpleFader mode the prompt is never visible.
        GuiColor.a = 0;
        GuiColor2.a = 0;
        GuiColor3.a = 0;

        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

        CurrState = Staters.FadingIn;
    }

    void Update()
    {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        
        switch (CurrState)
        {
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.TextFadingIn:
                TextFadingInM();
                break;
            case Staters.TextHolding:
                TextHoldingM();
                break;
            case Staters.TextFadingOut:
                TextFadingOutM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            case Staters.FadingOut:
                FadingOutM();
                break;
        }
    }

    void OnGUI()
    {
        GUI.depth = GuiDepther;
        
        GUI.color = GuiColor;
        // The overlay is drawn in raw screen pixels with the identity matrix, and the text and
        // prompt then use the scaled Matrixt, which is refreshed every Update.
        GUI.matrix = Matrix4x4.identity;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filtert);
        
        GUI.matrix = Matrixt;

        if(Text.Count > 0)
        {
            GUI.color = GuiColor2;
            for (int x = 0; x < Text.Count; x++)
            {
                GUI.Label(Text[x].DrawRect, Text[x].ParamText, Text[x].TextStyle);
            }
        }
        
        GUI.color = GuiColor3;
        if (Trackingtong.CheckBoolIfControllerConnectedM())
        {
            GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(ControllerPromp.Recter), ControllerPromp.Texturer);
        }
        else
        {
            GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(KeyboardPromp.Recter), KeyboardPromp.Texturer);
        }
    }

    private void TextFadingOutM()
    {
        GuiColor2.a -= Values[4].ParamValue;

        // The prompt fades 1.5 times faster than the text and may drop below zero; the state moves
        // on once the text alpha reaches 0.
        if (GuiColor3.a > 0)
        {
            GuiColor3.a -= Values[4].ParamValue * 1.5f;
        }

        if (GuiColor2.a <= 0)
        {
            CurrState = Staters.FadingOut;
        }
    }

    private void TextHoldingM()
    {
        // Escape or joystick buttons 0 to 2 dismiss the text; until then the prompt alpha keeps
        // rising to 1.
        if (Keyboard.current.escapeKey.wasPressedThisFrame || 
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
        {
            CurrState = Staters.TextFadingOut;
            return;
        }

        if (GuiColor3.a < 1)
        {
            GuiColor3.a += Values[4].ParamValue;
        }
    }

    private void TextFadingInM()
    {
        GuiColor2.a += Values[4].ParamValue;

        if (GuiColor2.a > 1)
        {
            CurrState = Staters.TextHolding;
        }
    }
    
    private void FadingOutM()
    {
        GuiColor.a -= Values[4].ParamValue;

        if (GuiColor.a < 0)
        {
            // Fading out ends on the first frame the alpha drops below 0. Enablest decides whether
            // control passes to the dialog or back to the player.
            if (Enablest)
            {
                Trackingtong.ObjectCheckEnabler(ToEnablers);
                Dialogger.gameObject.transform.position = PlayerS.transform.position;
                Dialogger.enabled = true;
            }
            else
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
            
            gameObject.SetActive(false);
        }
    }

    private void HoldingM()
    {
        // Ends the hold once the current time passes the end time set in FadingInM.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CurrState = Staters.FadingOut;
        }
    }

    private void FadingInM()
    {
        GuiColor.a += Values[4].ParamValue;
                
        if (GuiColor.a > 1)
        {
            switch (Mode)
            {
                case ObjtModes.SimpleFader:
                    // For example, full opacity reached at t = 10 with Values[3] = 2 sets
                    // Values[0] to 12, so fading out begins once Time.time exceeds 12.
                    Values[2].ParamValue = Time.time;
                    Values[1].ParamValue = Values[2].ParamValue;
                    Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
                    CurrState = Staters.Holding;
                    break;
                    
                case ObjtModes.FadeAnText:
                    CurrState = Staters.TextFadingIn;
                    break;
            }
        }
    }
}
