/*
 * Shows a full-screen tint when the player is hurt or healed during combat: it slides and fades
 * in, holds while hits keep coming, then slides out, and turns itself off once combat is over.
 * Update runs the current state's step, then the leave-combat check, then recomputes the drawn
 * rect and alpha from the phase progress and hands them to the shared draw manager. Each phase is
 * timed by a start and end time kept in the Values list. Reversals rescale those times so the rect
 * never jumps.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values slots as used here: [0] end time of the current phase, [1] its start time, [2] slide-in
/// length, [3] hold length, [4] slide-out length; at least five entries are needed.
/// </summary>
public class CombatDamageHighlighterSCr : MonoBehaviour {

    //COLORS:
    Color GuiColor = Color.white;

    //LISTS:

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    //TOOLS:
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //TEXTURES:
    public Texture2D DamageFilter;

    //INTS:
    public int GuiDepther;

    //MATRIX:
    private Matrix4x4 Matrixt;

    //HASH ID:
    private int DamageHighlightFilterHas = Animator.StringToHash("CombatDamageHighlighterHighlightFilterHash");

    //COMPONENTS:
    Explore_Movement Explorer;

    //FLOATS:
    private float Tir;
    /// <summary>
    /// Phase progress from 0 to 1; InverseLerp clamps it, so it stays at 1 once the end time
    /// passes.
    /// </summary>
    private float Lerper;

    //RECTS:
    public Rect OnScreenRect;
    public Rect OffScreenRect;
    /// <summary>
    /// Rect actually drawn, interpolated between OffScreenRect and OnScreenRect by Lerper.
    /// </summary>
    private Rect ActDrawRect;

    //COLORERS:
    public Color DamageColor;
    public Color HealingColor;

    //ENUMS:
    public enum Staters
    {
        Hidden,
        Unhidding,
        Outside,
        Hidding,
        Done,
    }

    //OTHERS:
    [Range(0.0f, 1.0f)]
    public float TargetOppacity;
    public Staters CurrState;

    // Use this for initialization
    void OnEnable()
    {
        GuiColor.a = 0.0f;
        ActDrawRect = OffScreenRect;
        CurrState = Staters.Hidden;
    }

    // Update is called once per frame
    void Update()
    {
        // Read once so every step this frame uses the same time.
        Tir = Time.time;
        switch (CurrState)
        {
            case Staters.Hidden: HiddenM(); break;
            case Staters.Unhidding: UnHiddingM(); break;
            case Staters.Outside: OutsideM(); break;
            case Staters.Hidding: HiddingM(); break;
            case Staters.Done: DoneM(); break;
        }
        // The leave-combat check runs after the state step so it can override a transition made
        // this frame. The rect and alpha are recomputed afterwards so the change is drawn at once.
        DisablingM();
        RectLerperM();
        RafaGUI();
    }

    void RafaGUI()
    {
        if (DrawManagerScr.Drawer != null)
        {
            DrawManagerScr.Drawer.DrawTextureM(DamageHighlightFilterHas, GuiDepther, GuiColor, ActDrawRect, DamageFilter);
        }
    }

    void RectLerperM()
    {
        if (CurrState != Staters.Hidden)
        {
            Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
        }

        switch (CurrState)
        {
            case Staters.Hidden:
                ActDrawRect = OffScreenRect;
                GuiColor.a = 0.0f;
                return;

            case Staters.Unhidding:
                LerpCurrRectM(OffScreenRect, OnScreenRect);
                GuiColor.a = Mathf.Lerp(0.0f, TargetOppacity, Lerper);
                return;

            case Staters.Outside:
                ActDrawRect = OnScreenRect;
                GuiColor.a = TargetOppacity;
                return;

            case Staters.Hidding:
                LerpCurrRectM(OnScreenRect, OffScreenRect);
                // Alpha falls as progress rises, reaching 0 at the end of the slide-out.
                GuiColor.a = Mathf.Lerp(0.0f, TargetOppacity, 1.0f - Lerper);
                return;

            case Staters.Done:
                LerpCurrRectM(OnScreenRect, OffScreenRect);
                GuiColor.a = Mathf.Lerp(0.0f, TargetOppacity, 1.0f - Lerper);
                return;
        }
    }

    void LerpCurrRectM(Rect From, Rect To)
    {
        ActDrawRect = new Rect(Mathf.Lerp(From.x, To.x, Lerper), Mathf.Lerp(From.y, To.y, Lerper), Mathf.Lerp(From.width, To.width, Lerper), Mathf.Lerp(From.height, To.height, Lerper));
    }

    void DoneM()
    {
        if (Tir > Values[0].ParamValue)
        {
            this.enabled = false;
        }
    }

    void HiddingM()
    {
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting || Explorer.Fight_States == Explore_Movement.Fighting_States.Healing)
        {
            OnDisplayColorChanger();
            // Reverses the slide-out into a slide-in from the same spot, using the Lerper from the
            // last frame. With progress 0.3 and a slide-in length of 0.5, the end becomes now +
            // 0.15 and the start now - 0.35. The new progress is then 0.7, and Lerp(Off, On, 0.7)
            // equals the current Lerp(On, Off, 0.3).
            Values[0].ParamValue = Tir + (Values[2].ParamValue * Lerper);
            Lerper = 1.0f - Lerper;        
            Values[1].ParamValue = Tir - (Values[2].ParamValue * Lerper);
            CurrState = Staters.Unhidding;
        }
        if (Tir > Values[0].ParamValue)
        {
            CurrState = Staters.Hidden;
        }
    }

    void OutsideM()
    {
        OnDisplayColorChanger();
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting || Explorer.Fight_States == Explore_Movement.Fighting_States.Healing)
        {
            // Each new hit or heal restarts the full hold time.
            Values[1].ParamValue = Tir;
            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        }
        if(Tir > Values[0].ParamValue)
        {
            Values[1].ParamValue = Tir;    
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue; 
            CurrState = Staters.Hidding;
        }
    }

    void UnHiddingM()
    {
        OnDisplayColorChanger(); 
        if (Tir > Values[0].ParamValue)
        {
            Values[0].ParamValue = Tir + Values[3].ParamValue;
            CurrState = Staters.Outside;
        }
    }

    void DisablingM()
    {
        // Nothing else here runs until the player's movement component is found.
        if (Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
            return;
        }
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            switch (CurrState)
            {
                case Staters.Hidden:
                    this.enabled = false;
                    return;
                // Same reversal as in HiddingM but with the slide-out length, so the final
                // slide-out starts from the current position.
                case Staters.Unhidding:              
                    Values[0].ParamValue = Tir + (Values[4].ParamValue * Lerper);
                    Lerper = 1.0f - Lerper;
                    Values[1].ParamValue = Tir - (Values[4].ParamValue * Lerper);
                    CurrState = Staters.Done;
                    return;
                case Staters.Outside:
                    Values[1].ParamValue = Tir;
                    Values[0].ParamValue = Tir + Values[4].ParamValue;
                    CurrState = Staters.Done;
                    return;
                // Hidding or Done keep their current timing and just finish sliding out; as Done,
                // the tint can no longer come back.
                default:
                    CurrState = Staters.Done;
                    return;
            }
        }
    }

    void HiddenM()
    {
        if (Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
            return;
        }
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting)
        {
            MakeGuiColorM(DamageColor);
            Values[1].ParamValue = Tir;
            Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
            CurrState = Staters.Unhidding;
            return;
        }
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Healing)
        {
            MakeGuiColorM(HealingColor);
            Values[1].ParamValue = Tir;
            Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
            CurrState = Staters.Unhidding;
            return;
        }
    }

    void OnDisplayColorChanger()
    {
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting)
        {
            // Only red and green are compared, so two tints that differ only in blue are treated
            // as equal.
            if (GuiColor.r != DamageColor.r || GuiColor.g != DamageColor.g)
            {
                MakeGuiColorM(DamageColor);
                return;
            }
        }
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Healing)
        {
            if (GuiColor.r != HealingColor.r || GuiColor.g != HealingColor.g)
            {
                MakeGuiColorM(HealingColor);
                return;
            }
        }
    }

    void MakeGuiColorM(Color Tomake)
    {
        // Keeps the current alpha so a colour switch does not interrupt the fade.
        GuiColor = new Color(Tomake.r, Tomake.g, Tomake.b, GuiColor.a);
    }
}
