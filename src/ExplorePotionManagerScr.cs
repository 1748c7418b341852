/*
 * Shows and fades a potion HUD widget and lets the player drink a healing potion with a double
 * press. Each frame Update runs in a fixed order: the player's movement state picks a control
 * state, input is fed to a press state machine, the icons and potion count are drawn, and then the
 * fade state moves the shared GuiColort alpha. The Values list carries the timing numbers by
 * index, so its order matters to every method that reads it. Drawn elements are keyed by fixed
 * hashes so they can be cleared as a group when the widget has faded out.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplorePotionManagerScr : MonoBehaviour
{
    Explore_Movement Explorer;
    PlayerInventory Inventy;
    LowHealthScript Lowier;
    GuiCharacterElements Elements1;
    HudAlphaManager AlphaManager;
    /// <summary>
    /// Colour used for all three draws; its alpha is the widget's fade level, written by
    /// MakeAlphaM, MakeSolidM and MakeColorBasedOnColor.
    /// </summary>
    public Color GuiColort;
    Texture2D DrawBaser;
    Texture2D DrawButton;

    public IconAndRectBuild BaseIconUnpressed;
    public Texture2D BaseIconPressed;
    public IconAndRectBuild KeyboardIconUnpressed;
    public Texture2D KeyboardIconPressed;
    public IconAndRectBuild ControllerIconUnpressed;
    public Texture2D ControllerIconPressed;
    public Rect NumbersRect;
    public GUIStyle LettersStyle;

    /// <summary>
    /// Timing values read by index, so at least five entries are needed: [0] alpha change per
    /// second, [1] the time the widget stays held until, [2] hold length, [3] deadline for the
    /// second press, [4] press window length.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Chosen every frame by ControlStateSettingM from the player's movement state; decides which
    /// fade and press logic UberM and PressControlM run.
    /// </summary>
    public enum ControlStates
    {
        ScriptInControl,
        MimickingAlpha,
        Inactive,
        Active
    }
    public ControlStates ControlState;
    public enum FadeStates
    {
        Faded,
        FadingIn,
        Holding,
        FadingOut
    }
    public FadeStates FadeState;
    /// <summary>
    /// Steps of the double press: Null waits for a first press, ToSolid waits for its release,
    /// UsingState waits for a second press before the deadline.
    /// </summary>
    public enum PressStates
    {
        Null,
        ToSolid,
        UsingState,
    }
    public PressStates PressState;

    /// <summary>
    /// Caches sibling components; every other method dereferences them, so they must sit on the
    /// same GameObject.
    /// </summary>
    private void Start()
    {
        Explorer = GetComponent<Explore_Movement>();
        Inventy = GetComponent<PlayerInventory>();
        Lowier = GetComponent<LowHealthScript>();
        Elements1 = GetComponent<GuiCharacterElements>();
        AlphaManager = GetComponent<HudAlphaManager>();
    }

    /// <summary>
    /// Fixed ids the draw manager uses for this widget's count, base and button entries;
    /// ClearTheseSpecificsM clears by the same ids.
    /// </summary>
    int InventyHash = Animator.StringToHash("ExplorePotionManagerScrInventy");
    int DrawBaserHash = Animator.StringToHash("ExplorePotionManagerScrDrawBaserHash");
    int DrawButtonHash = Animator.StringToHash("ExplorePotionManagerScrDrawButtonHash");
    /// <summary>
    /// True once something has been drawn, so the clear runs once when the widget reaches Faded
    /// rather than every frame.
    /// </summary>
    bool Shown;
    Color RerHolder;
    /// <summary>
    /// Draws nothing until DrawManagerScr.Drawer exists. While the widget is not fully faded it
    /// picks pressed or unpressed textures from the held-button check and the input type, then
    /// draws base, button and count one depth step apart.
    /// </summary>
    void TaltezoGUI()
    {
        if (DrawManagerScr.Drawer != null)
        {
            if (FadeState != FadeStates.Faded)
            {
                if (!PressedCheckM())
                {
                    DrawBaser = BaseIconUnpressed.Texturer;
                    switch (Explorer.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            DrawButton = KeyboardIconUnpressed.Texturer;
                            break;
                        case Explore_Movement.InputType.PcController:
                            DrawButton = ControllerIconUnpressed.Texturer;
                            break;
                        case Explore_Movement.InputType.PsController:
                            DrawButton = ControllerIconUnpressed.Texturer;
                            break;
                    }
                }
                else
                {
                    DrawBaser = BaseIconPressed;
                    switch (Explorer.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            DrawButton = KeyboardIconPressed;
                            break;
                        case Explore_Movement.InputType.PcController:
                            DrawButton = ControllerIconPressed;
                            break;
                        case Explore_Movement.InputType.PsController:
                            DrawButton = ControllerIconPressed;
                            break;
                    }
                }
                DrawManagerScr.Drawer.DrawTextureM(DrawBaserHash, Elements1.GuiLayerDepth, GuiColort, Trackingtong.CenteredRectTurnerM(BaseIconUnpressed.Recter), DrawBaser);
                // The button's rect follows the keyboard icon for mouse and keyboard and the
                // controller icon for any other input type.
                DrawManagerScr.Drawer.DrawTextureM(DrawButtonHash, Elements1.GuiLayerDepth - 1, GuiColort, Trackingtong.CenteredRectTurnerM(Explorer.CurrentInput == Explore_Movement.InputType.MouseAndKey ? KeyboardIconUnpressed.Recter : ControllerIconUnpressed.Recter), DrawButton);
                // Shows how many items of id 0 the inventory holds, the same id PotionUsingM
                // spends.
                DrawManagerScr.Drawer.DrawTextM(InventyHash, Elements1.GuiLayerDepth - 2, GuiColort, Trackingtong.CenteredRectTurnerM(NumbersRect), Inventy.CheckHowManyOfId(0).ToString(), LettersStyle);
                Shown = true;
            }
            else if (Shown)
            {
                ClearTheseSpecificsM();
                Shown = false;
            }
        }
    }
    void ClearTheseSpecificsM()
    {
        DrawManagerScr.Drawer.ClearSpecificFabM(InventyHash);
        DrawManagerScr.Drawer.ClearSpecificFabM(DrawBaserHash);
        DrawManagerScr.Drawer.ClearSpecificFabM(DrawButtonHash);
    }


    private void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Order matters: the control state is set first so press handling, drawing and fading all
        // see this frame's state.
        ControlStateSettingM();
        PressControlM();
        TaltezoGUI();
        switch (ControlState)
        {
            // Copies the HUD alpha manager's alpha and leaves FadeState as it is.
            case ControlStates.MimickingAlpha:
                MakeColorBasedOnColor(AlphaManager.AlphaColor);
                break;
            case ControlStates.Inactive:
                InactiveFadeStateSettingM();
                switch (FadeState)
                {
                    case FadeStates.Faded:
                        break;
                    case FadeStates.FadingOut:
                        if (MakeAlphaM(0, false) == true)
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Faded;
                        }
                        break;
                }
                break;
            // Only FadingIn is advanced here, so once Holding the widget stays visible for as long
            // as this control state lasts.
            case ControlStates.Active:
                ActiveFadeStateSettingM();
                switch (FadeState)
                {
                    case FadeStates.FadingIn:
                        if (MakeAlphaM(1, true) == true)
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Holding;
                        }
                        break;
                }
                break;
            case ControlStates.ScriptInControl:
                switch (FadeState)
                {
                    case FadeStates.Faded:
                        break;
                    case FadeStates.FadingIn:
                        if (MakeAlphaM(1, true) == true)
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Holding;
                        }
                        break;
                    // Times out at Values[1]; a potion use or a waking press pushes that time
                    // forward by Values[2].
                    case FadeStates.Holding:
                        if (Time.time > Values[1].ParamValue)
                        {
                            FadeState = FadeStates.FadingOut;
                        }
                        break;
                    case FadeStates.FadingOut:
                        if (MakeAlphaM(0, false) == true)
                        {
                            PressState = PressStates.Null;
                            FadeState = FadeStates.Faded;
                        }
                        break;
                }
                break;
        }

    }

    void ScriptInControlM()
    {

    }

    /// <summary>
    /// Heals half of MaxHealth rounded to an int, capped at MaxHealth, refills stamina, sets the
    /// status to Normal and removes one item of id 0. Example: max 100 and current 70 give 50, and
    /// 120 exceeds 100, so health becomes 100. At full health it calls CallFullHp and spends
    /// nothing; with no item it calls NotEnoughStaminaShowM.
    /// </summary>
    void PotionUsingM()
    {
        if (Inventy.CheckHowManyOfId(0) > 0)
        {
            if (Explorer.Lifer.CurrentHealth < Explorer.Lifer.MaxHealth)
            {
                int LifeHolder;
                LifeHolder = Mathf.RoundToInt(Explorer.Lifer.MaxHealth / 2);
                if ((Explorer.Lifer.CurrentHealth + LifeHolder) > Explorer.Lifer.MaxHealth)
                {
                    Explorer.Lifer.CurrentHealth = Explorer.Lifer.MaxHealth;
                }
                else
                {
                    Explorer.Lifer.CurrentHealth += LifeHolder;
                }
                Explorer.CurrStamina = Explorer.MaxStamina;
                Explorer.SpawnHealingPaticlesM();
                // The poison check runs before the status is set to Normal; after that call the
                // antidote particles could not be triggered.
                if (GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Poisoned)
                {
                    Explorer.SpawnAntidotePaticlesM();
                }
                Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
                Inventy.RemoveItem(0);
                Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[3].Clip);
            }
            else
            {
                Explorer.CallFullHp();
            }
        }
        else
        {
            Explorer.NotEnoughStaminaShowM();
        }
    }

    /// <summary>
    /// Routes input only in Active and ScriptInControl; a press while the widget is not Holding
    /// wakes it through MakeSolidM, and only Holding accepts the double press.
    /// </summary>
    void PressControlM()
    {
        switch (ControlState)
        {
            case ControlStates.Active:
                switch (FadeState)
                {
                    case FadeStates.FadingIn:
                        MakeSolidM();
                        break;
                    case FadeStates.Holding:
                        UseablePressingM();
                        break;
                }
                break;
            case ControlStates.ScriptInControl:
                switch (FadeState)
                {
                    case FadeStates.Faded:
                        MakeSolidM();
                        break;
                    case FadeStates.FadingIn:
                        MakeSolidM();
                        break;
                    case FadeStates.Holding:
                        UseablePressingM();
                        break;
                    case FadeStates.FadingOut:
                        MakeSolidM();
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// A potion is used on press, release, press, all within Values[4] seconds of the first press.
    /// Example: window 0.4 and a press at 10.0 set the deadline to 10.4; releasing at 10.2 moves to
    /// UsingState and pressing at 10.3 uses a potion, while once 10.4 passes the state drops back
    /// to Null.
    /// </summary>
    void UseablePressingM()
    {
        switch (PressState)
        {
            case PressStates.Null:
                if (PressCheckM() == true)
                {
                    Values[3].ParamValue = Time.time + Values[4].ParamValue;
                    PressState = PressStates.ToSolid;
                }
                break;
            case PressStates.ToSolid:
                if (ReleaseCheckM() == true)
                {
                    if (Time.time <= Values[3].ParamValue)
                    {
                        PressState = PressStates.UsingState;
                    }
                    else
                    {
                        PressState = PressStates.Null;
                    }
                }
                break;
            case PressStates.UsingState:
                if (Time.time <= Values[3].ParamValue)
                {
                    if (PressCheckM() == true)
                    {
                        PotionUsingM();
                        Values[1].ParamValue = Time.time + Values[2].ParamValue;
                        PressState = PressStates.Null;
                    }
                }
                else
                {
                    PressState = PressStates.Null;
                }
                break;
        }
    }

    /// <summary>
    /// A press shows the widget at full alpha at once and restarts the hold timer. The press
    /// deadline is set already in the past, so releasing this same press sends ToSolid back to Null
    /// and it cannot count as the first press of a use.
    /// </summary>
    void MakeSolidM()
    {
        if (PressCheckM() == true)
        {
            GuiColort.a = 1;
            Values[1].ParamValue = Time.time + Values[2].ParamValue;
            Values[3].ParamValue = Time.time - Values[4].ParamValue;
            PressState = PressStates.ToSolid;
            FadeState = FadeStates.Holding;
        }
    }

    /// <summary>
    /// The three checks differ only in the listener call: PressedCheckM only picks the icon
    /// textures, while PressCheckM and ReleaseCheckM drive the state machines. Keyboard uses button
    /// index 7 and PC controller joystick button 3; any other input type returns false.
    /// </summary>
    bool PressedCheckM()
    {
        bool Returner = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(7))
                {
                    Returner = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 3"))
                {
                    Returner = true;
                }
                break;
        }
        return Returner;
    }
    bool PressCheckM()
    {
        bool Returner = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM(7))
                {
                    Returner = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 3"))
                {
                    Returner = true;
                }
                break;
        }
        return Returner;
    }
    bool ReleaseCheckM()
    {
        bool Returner = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM(7))
                {
                    Returner = true;
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 3"))
                {
                    Returner = true;
                }
                break;
        }
        return Returner;
    }

    /// <summary>
    /// Steps alpha toward TargetAlpha by Values[0] per second and clamps it, returning true on the
    /// frame it arrives. Example: Values[0] of 2 fades from 1 to 0 in half a second.
    /// </summary>
    bool MakeAlphaM(float TargetAlpha, bool Increasing)
    {
        bool bTaltezo = true;
        bool Returner = false;
        if (Increasing == false)
        {
            GuiColort.a -= Values[0].ParamValue * Time.deltaTime;
            if (GuiColort.a <= TargetAlpha)
            {
                GuiColort.a = TargetAlpha;
                Returner = true;
            }
        }
        else if (Increasing == bTaltezo)
        {
            GuiColort.a += Values[0].ParamValue * Time.deltaTime;
            if (GuiColort.a >= TargetAlpha)
            {
                GuiColort.a = TargetAlpha;
                Returner = true;
            }
        }
        return Returner;
    }

    void ScriptInControlFadeSettingM()
    {

    }

    /// <summary>
    /// Starts a fade in unless one is running or already done, so being called every frame does not
    /// restart it.
    /// </summary>
    void ActiveFadeStateSettingM()
    {
        if (FadeState != FadeStates.Holding && FadeState != FadeStates.FadingIn)
        {
            MakeFadeInM();
        }
    }
    /// <summary>
    /// Changes fade state to fading in. Meant for use when in active control state.
    /// </summary>
    public void MakeFadeInM()
    {
        PressState = PressStates.Null;
        FadeState = FadeStates.FadingIn;
    }

    /// <summary>
    /// Starts a fade out unless one is running or already done, so being called every frame does
    /// not restart it.
    /// </summary>
    void InactiveFadeStateSettingM()
    {
        if (FadeState != FadeStates.Faded && FadeState != FadeStates.FadingOut)
        {
            MakeFadeOutM();
        }
    }
    /// <summary>
    /// Changes fade state to fading out. Meant for use when in inactive control state.
    /// </summary>
    public void MakeFadeOutM()
    {
        PressState = PressStates.Null;
        FadeState = FadeStates.FadingOut;
    }

    void MakeColorBasedOnColor(Color SelectColort)
    {
        GuiColort.a = SelectColort.a;
    }

    /// <summary>
    /// Any state other than Interacting, Fighting or Climbing mimics the HUD alpha; Fighting hides
    /// the widget; Interacting or Climbing make it Active while the low health script is enabled
    /// and ScriptInControl otherwise.
    /// </summary>
    void ControlStateSettingM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting && Explorer.Over_State != Explore_Movement.Player_States.Fighting && Explorer.Over_State != Explore_Movement.Player_States.Climbing)
        {
            MakeControlStateM(ControlStates.MimickingAlpha);
        }
        else
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                MakeControlStateM(ControlStates.Inactive);
            }
            if (Explorer.Over_State == Explore_Movement.Player_States.Interacting || Explorer.Over_State == Explore_Movement.Player_States.Climbing)
            {
                if (Lowier.enabled == true)
                {
                    MakeControlStateM(ControlStates.Active);
                }
                else
                {
                    MakeControlStateM(ControlStates.ScriptInControl);
                }
            }
        }
    }
    void MakeControlStateM(ControlStates ToState)
    {
        if (ControlState != ToState)
        {
            ControlState = ToState;
        }
    }

}
