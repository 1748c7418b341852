/*
 * Colours a binding row's central text and its left and right arrow images each frame from two
 * public state fields that other code sets. Start resets both states to inactive, overriding
 * inspector values. Update then maps each state to the active or inactive colour for the text and
 * for each arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyBindingArrowsAndTextScr : MonoBehaviour
{
    public enum TextStates { Active, Inactive }
    public enum ArrowStates { BothInactive, LeftActive, RightActive, BothActive }

    public Color TextActiveColor;
    public Color TextInactiveColor;

    public Color ArrowActiveColor;
    public Color ArrowInactiveColor;

    public Text CentralText;
    public Image LeftArrow;
    public Image RightArrow;

    public TextStates TextState;
    public ArrowStates ArrowState;

    void Start()
    {
        TextState = TextStates.Inactive;
        ArrowState = ArrowStates.BothInactive;
    }

    void Update()
    {
        TextSetterM();
        ArrowsSettingM();
    }

    private void TextSetterM()
    {
        // Text and arrows are independent: TextState never affects the arrows, and ArrowState
        // never affects the text.
        switch (TextState)
        {
            case TextStates.Active:
                TextColorSettingM(CentralText, TextActiveColor);
                break;

            case TextStates.Inactive:
                TextColorSettingM(CentralText, TextInactiveColor);
                break;
        }
    }

    /// <summary>
    /// Writes the colour only when it differs, so a steady state causes no repeated assignment each
    /// frame.
    /// </summary>
    private void TextColorSettingM(Text TextComp, Color SetColor)
    {
        if (TextComp.color != SetColor)
        {
            TextComp.color = SetColor;
        }
    }

    /// <summary>
    /// LeftActive and RightActive light one arrow and dim the other; BothActive and BothInactive
    /// set both arrows alike.
    /// </summary>
    private void ArrowsSettingM()
    {
        switch(ArrowState)
        {
            case ArrowStates.BothInactive:
                ArrowsColorSettingM(LeftArrow, ArrowInactiveColor);
                ArrowsColorSettingM(RightArrow, ArrowInactiveColor);
                break;

            case ArrowStates.LeftActive:
                ArrowsColorSettingM(LeftArrow, ArrowActiveColor);
                ArrowsColorSettingM(RightArrow, ArrowInactiveColor);
                break;

            case ArrowStates.RightActive:
                ArrowsColorSettingM(LeftArrow, ArrowInactiveColor);
                ArrowsColorSettingM(RightArrow, ArrowActiveColor);
                break;

            case ArrowStates.BothActive:
                ArrowsColorSettingM(LeftArrow, ArrowActiveColor);
                ArrowsColorSettingM(RightArrow, ArrowActiveColor);
                break;
        }
    }

    private void ArrowsColorSettingM(Image BaseComp, Color SetColor)
    {
        if (BaseComp.color != SetColor)
        {
            BaseComp.color = SetColor;
        }
    }
}
