/*
 * Shows a skip-button icon on screen while a tutorial is in a talking phase, fading it in, holding
 * it and fading it out. Each frame UberM first forces a fade-out once TutObjt is inactive, then
 * runs the current state. Inactive polls whichever numbered tutorial manager TutObjt carries;
 * FadingIn raises alpha to the pressed or unpressed target; Holding eases the colour toward the
 * pressed or unpressed look; FadinOut drops alpha until the object disables itself. OnGUI draws
 * the keyboard or controller icon picked by the player's current input type, using the colour and
 * screen matrix these states keep updated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class TutSkipGuiScr : MonoBehaviour
{
    public GameObject TutObjt;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private bool CanDraw;
    public Texture2D KeyboardIcon;
    public Texture2D ControllerIcon;
    public Rect DrawRect;
    /// <summary>
    /// Screen matrix refreshed through PlayerTrackingFunctions on each visible frame and assigned
    /// to GUI.matrix in OnGUI.
    /// </summary>
    private Matrix4x4 Matrixt;
    /// <summary>
    /// Live draw colour: the fade states change only its alpha, while Holding lerps the whole
    /// colour.
    /// </summary>
    public Color Colort;
    public Color UnpressedColor;
    public Color PressedColor;
    public float FadeSpeed;
    [Range(0, 1)]
    public float UsingAlpha;
    [Range(0, 1)]
    public float UnpressedAlpha;
    [Range(0, 1)]
    public float PressedAlpha;
    public enum Staters
    {
        FadingIn,
        Holding,
        FadinOut,
        Inactive
    }
    public Staters CurrState;

    // Start is called before the first frame update
    void Start()
    {
        UsingAlpha = 0;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Inactive;
    } //END OF 'Start()'

    // Update is called once per frame
    void Update()
    {
        UberM();
    } //END OF 'Update()'

    private void OnGUI()
    {
        // Nothing is drawn while Inactive, and an input type other than the two below also draws
        // nothing.
        if (CurrState != Staters.Inactive)
        {
            GUI.color = Colort;
            GUI.matrix = Matrixt;

            switch (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(DrawRect), KeyboardIcon);
                    break;

                case Explore_Movement.InputType.PcController:
                    GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(DrawRect), ControllerIcon);
                    break;
            } //END OF 'switch'
        }
    } //END OF 'OnGUI()'

    private void UberM()
    {
        // Runs before the state switch, so a vanished tutorial overrides every state, Inactive
        // included, on the same frame.
        DeactivatorM();
        switch (CurrState)
        {
            case Staters.Inactive:
                SelektorM();
                break;

            case Staters.FadingIn:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                FadingInM();
                break;

            case Staters.Holding:
                HoldingM();
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                break;

            case Staters.FadinOut:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
                FadingOutM();
                break;
        } //END OF 'switch'
    } //END OF 'UberM()'

    private void HoldingM()
    {
        // Escape on a keyboard, or joystick button 7 on a controller, counts as the skip button
        // being held.
        bool PressedTheBnut = false;
        float TargetAlpha = 0;
        Color TargetColor = Color.white;

        switch (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Keyboard.current.escapeKey.isPressed)
                {
                    PressedTheBnut = true;
                }
                break;

            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7"))
                {
                    PressedTheBnut = true;
                }
                break;
        } //END OF 'switch()'

        if (PressedTheBnut)
        {
            TargetAlpha = PressedAlpha;
            TargetColor = PressedColor;
        }
        else
        {
            TargetAlpha = UnpressedAlpha;
            TargetColor = UnpressedColor;
        }
        TargetColor.a = TargetAlpha;
        // Lerping by FadeSpeed * deltaTime closes a fraction of the gap each frame. With FadeSpeed
        // 2 at 60 fps that is about 3% per frame, so the colour settles gradually instead of
        // switching hard.
        Colort = Color.Lerp(Colort, TargetColor, FadeSpeed * Time.deltaTime);
    } //END OF 'HoldingM()'

    private void FadingOutM()
    {
        // Alpha falls by FadeSpeed per second; once it is at or below zero the GameObject is
        // disabled, which also stops OnGUI.
        if (Colort.a > 0)
        {
            Colort.a -= (FadeSpeed * Time.deltaTime);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    } //END OF 'FadingOutM()'

    private void FadingInM()
    {
        bool PressedTheBnut = false;
        float TargetAlpha = 0;
        switch (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Keyboard.current.escapeKey.isPressed)
                {
                    PressedTheBnut = true;
                }
                break;

            case Explore_Movement.InputType.PcController:
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM("joystick button 7"))
                {
                    PressedTheBnut = true;
                }
                break;
        } //END OF 'switch()'
        if (PressedTheBnut)
        {
            TargetAlpha = PressedAlpha;
        }
        else
        {
            TargetAlpha = UnpressedAlpha;
        }

        // Alpha is checked before it grows, so it can pass the target by up to one step before
        // Holding takes over. Example: FadeSpeed 2 at 60 fps adds about 0.033 per frame and
        // reaches 0.5 in about 15 frames. If the target is already below the current alpha,
        // Holding starts at once.
        if (Colort.a < TargetAlpha)
        {
            Colort.a += (FadeSpeed * Time.deltaTime);
        }
        else
        {
            CurrState = Staters.Holding;
        }
    } //END OF 'FadingInM()'

    private void SelektorM()
    {
        // Manager types are checked in a fixed order and the first one found is used; if TutObjt
        // has none, the icon stays Inactive.
        if (TutObjt.GetComponent<FirstTutorialManagerScr>())
        {
            FirstTutM();
        }
        else if (TutObjt.GetComponent<SecondTutorialManagerScr>())
        {
            SecondTutM();
        }
        else if (TutObjt.GetComponent<ThirdTutorialManagerScr>())
        {
            ThirdTutM();
        }
        else if (TutObjt.GetComponent<FourthTutorialManagerScr>())
        {
            FourthTutM();
        }
        else if (TutObjt.GetComponent<FifthTutorialManagerScr>())
        {
            FifthTutM();
        }
        else if (TutObjt.GetComponent<SixthTutorialManagerScr>())
        {
            SixthTutM();
        }
    } //END OF 'SelektorM()'

    private void SixthTutM()
    {
        SixthTutorialManagerScr Tuttron = TutObjt.GetComponent<SixthTutorialManagerScr>();

        // Fades in once the tutorial leaves its waiting and combat-awaiting states; the same rule
        // repeats for each manager type below.
        if (Tuttron.CurrState != SixthTutorialManagerScr.Staters.FindingPlayer &&
            Tuttron.CurrState != SixthTutorialManagerScr.Staters.AwaitingCombat &&
            Tuttron.CurrState != SixthTutorialManagerScr.Staters.AwaitingInCombat &&
            CurrState == Staters.Inactive)
        {
            CurrState = Staters.FadingIn;
        } //END OF 'if()'
    } //END OF 'SixthTutM()'

    private void FifthTutM()
    {
        FifthTutorialManagerScr Tuttron = TutObjt.GetComponent<FifthTutorialManagerScr>();

        if (Tuttron.CurrState != FifthTutorialManagerScr.Staters.FindingPlayer &&
            Tuttron.CurrState != FifthTutorialManagerScr.Staters.AwaitingCombat &&
            Tuttron.CurrState != FifthTutorialManagerScr.Staters.AwaitingInCombat &&
            CurrState == Staters.Inactive)
        {
            CurrState = Staters.FadingIn;
        } //END OF 'if()'
    } //END OF 'FifthTutM()'

    private void FourthTutM()
    {
        FourthTutorialManagerScr Tuttron = TutObjt.GetComponent<FourthTutorialManagerScr>();

        if (Tuttron.CurrState != FourthTutorialManagerScr.Staters.FindingPlayer &&
            Tuttron.CurrState != FourthTutorialManagerScr.Staters.AwaitingCombat &&
            Tuttron.CurrState != FourthTutorialManagerScr.Staters.AwaitingInCombat &&
            CurrState == Staters.Inactive)
        {
            CurrState = Staters.FadingIn;
        } //END OF 'if()'
    } //END OF 'FourthTutM()'

    private void ThirdTutM()
    {
        ThirdTutorialManagerScr Tuttron = TutObjt.GetComponent<ThirdTutorialManagerScr>();

        if (Tuttron.CurrState != ThirdTutorialManagerScr.Staters.FindingPlayer &&
            Tuttron.CurrState != ThirdTutorialManagerScr.Staters.AwaitingCombat &&
            Tuttron.CurrState != ThirdTutorialManagerScr.Staters.AwaitingInCombat &&
            CurrState == Staters.Inactive)
        {
            CurrState = Staters.FadingIn;
        } //END OF 'if()'
    } //END OF 'ThirdTutM()'

    private void SecondTutM()
    {
        SecondTutorialManagerScr Tuttron = TutObjt.GetComponent<SecondTutorialManagerScr>();

        if (Tuttron.CurrState != SecondTutorialManagerScr.Staters.FindingPlayer &&
            Tuttron.CurrState != SecondTutorialManagerScr.Staters.AwaitingCombat &&
            Tuttron.CurrState != SecondTutorialManagerScr.Staters.AwaitingInCombat &&
            CurrState == Staters.Inactive)
        {
            CurrState = Staters.FadingIn;
        } //END OF 'if()'
    } //END OF 'SecondTutM()'

    private void FirstTutM()
    {
        FirstTutorialManagerScr Tuttron = TutObjt.GetComponent<FirstTutorialManagerScr>();

        if (Tuttron.CurrState != FirstTutorialManagerScr.Staters.FindingPlayer &&
            Tuttron.CurrState != FirstTutorialManagerScr.Staters.AwaitingCombat &&
            Tuttron.CurrState != FirstTutorialManagerScr.Staters.AwaitingInCombat &&
            CurrState == Staters.Inactive)
        {
            CurrState = Staters.FadingIn;
        } //END OF 'if()'
    } //END OF 'FirstTutM()'

    private void DeactivatorM()
    {
        // Once FadinOut is set it is never left, so a tutorial object that becomes active again
        // does not bring the icon back.
        if (TutObjt.activeInHierarchy==false&& CurrState!= Staters.FadinOut)
        {
            CurrState = Staters.FadinOut;
        }
    } //END OF 'DeactivatorM()'
} //END OF FILE
