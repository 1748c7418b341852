/*
 * A battle HUD prompt that mirrors one input button. Each frame, when an Explore_Movement is
 * assigned, it works out a state from input, shows the pressed or unpressed sprite for the current
 * device, eases alpha toward the target, and can move to a position for that device. Prompts
 * listed in ArrayButtons act as siblings: while one of them is pressed, an idle prompt fades.
 * While the player is Bursting, only the prompt marked TheOneButton responds and all the others
 * fade. A shield prompt stays faded while the saved shield flag reads as broken.
 */
using UnityEngine;

public class BattleHudButtonManagerScr : MonoBehaviour {

    tk2dSprite Spritter;

    [SerializeField]
    Explore_Movement Explorer;

    public string UnpressedControlSprite, PressedControlSprite, 
        UnpressedKeyboardSprite, PressedKeyboardSprite, ButtonName;
    public KeyCode KeyBoardKey, SecKeyBoardKey;
    public float FadedAlpha, FadeSpeed;
    /// <summary>
    /// Marks the single prompt that still reacts to presses while the player is Bursting.
    /// </summary>
    public bool TheOneButton;
    /// <summary>
    /// Sibling prompts whose Pressed state fades this one. Unity does not fix the update order
    /// between prompts, so a sibling's press may be seen a frame later.
    /// </summary>
    public BattleHudButtonManagerScr[] ArrayButtons;

    /// <summary>
    /// When set, the prompt jumps to KeyBoardPos or ControllerPos depending on the active input
    /// type.
    /// </summary>
    public bool Moves;
    public Vector3 KeyBoardPos, ControllerPos;

    public enum Staters {
        IdleButton,
        PressedButton,
        FadedButton
    }

    public Staters CurrState;

    public enum SpecialCases {
        None,
        ShieldNormal
    }

    public SpecialCases PerCase;
    public bool BrokenShield;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    // Start is called before the first frame update
    void Start() {
        Spritter = GetComponent<tk2dSprite>();
        CurrState = Staters.IdleButton;
    }

    private void OnEnable() {
        // The pref is re-read on every enable, so a shield repaired between battles shows
        // correctly.
        RefreshBoolsM();
    }

    public void RefreshBoolsM() {
        switch (PerCase) {
            case SpecialCases.ShieldNormal:
                // Any value other than 1 counts as broken, including a missing key, for which
                // GetInt returns 0.
                if (PlayerPrefs.GetInt("UnbrokenShield") == 1) {
                    BrokenShield = false;
                } else {
                    BrokenShield = true;
                }
                break;
        }
    }

    // Update is called once per frame
    void Update() {
        // Explorer is only set through the serialized field; without it the prompt never changes.
        if (Explorer != null) {
            StateSetterM();
            SpriteSetterM();
            AlphaSetterM();
            MovingM();
        }
        
    }

    void MovingM() {
        if (Moves) {
            // A PlayStation controller matches no case here, so the position is left as it is.
            switch (Explorer.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:
                    MakePosM(KeyBoardPos);
                    break;
                case Explore_Movement.InputType.PcController:
                    MakePosM(ControllerPos);
                    break;
            }
        }
        
    }

    void MakePosM(Vector3 TargetPos) {
        if (transform.localPosition != TargetPos) {
            transform.localPosition = TargetPos;
        }
    }

    void AlphaSetterM() {
        switch (CurrState) {
            case Staters.IdleButton:
                AlphaMakerM(1);
                break;
            case Staters.PressedButton:
                AlphaMakerM(1);
                break;
            case Staters.FadedButton:
                AlphaMakerM(FadedAlpha);
                break;
        }
    }

    void AlphaMakerM(float ToMake) {

        // Each frame moves alpha a FadeSpeed fraction of the way, so the easing depends on frame
        // rate. Example: from 1 toward 0.3 with FadeSpeed 0.5 gives 0.65, then 0.475.
        if (Spritter.color.a != ToMake) {
            Color Target = Spritter.color;
            Target.a = Mathf.Lerp(Target.a, ToMake, FadeSpeed);
            Spritter.color = Target;
        }
    }

    void SpriteSetterM() {
        switch (CurrState) {
            case Staters.IdleButton:
                // The faded state reuses the unpressed art; only its alpha differs.
                SetSpritterM(UnpressedControlSprite, UnpressedKeyboardSprite);
                break;
            case Staters.PressedButton:
                SetSpritterM(PressedControlSprite, PressedKeyboardSprite);
                break;
            case Staters.FadedButton:
                SetSpritterM(UnpressedControlSprite, UnpressedKeyboardSprite);
                break;
            default:
                break;
        }
    }

    void SetSpritterM(string ControlSpriteName, string KeyBoardSpriteName) {
        switch (Explorer.CurrentInput) {
            case Explore_Movement.InputType.MouseAndKey:
                // The current name is compared first so SetSprite runs only when the art actually
                // changes.
                if (Spritter.CurrentSprite.name != KeyBoardSpriteName) {
                    Spritter.SetSprite(KeyBoardSpriteName);
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (Spritter.CurrentSprite.name != ControlSpriteName) {
                    Spritter.SetSprite(ControlSpriteName);
                }
                break;
            case Explore_Movement.InputType.PsController:
                if (Spritter.CurrentSprite.name != ControlSpriteName) {
                    Spritter.SetSprite(ControlSpriteName);
                }
                break;
            default:
                break;
        }
    }

    void StateSetterM() {
        // Bursting overrides the normal and shield logic entirely.
        if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting) {
            switch (PerCase) {
                case SpecialCases.None:
                    NormalInputCheckerM();
                    break;
                case SpecialCases.ShieldNormal:
                    if (BrokenShield == false) {
                        NormalInputCheckerM();
                    } else {
                        if (CurrState != Staters.FadedButton) {
                            CurrState = Staters.FadedButton;
                        }
                    }
                    break;
            }
        } else {
            if (TheOneButton) {
                // During a burst the chosen button flips between pressed and idle directly,
                // skipping the sibling fade check.
                if (CheckIfThisPressed()) {
                    CurrState = Staters.PressedButton;
                } else {
                    CurrState = Staters.IdleButton;
                }
            } else {
                CurrState = Staters.FadedButton;
            }
        }
    }

    void NormalInputCheckerM() {
        switch (CurrState) {

            // Idle goes to Pressed on its own press or to Faded on a sibling's press. Pressed
            // returns to Idle on release. Faded returns to Idle once no sibling is pressed.
            case Staters.IdleButton:
                if (CheckIfThisPressed()) {
                    CurrState = Staters.PressedButton;
                } else if (CheckIfOthersPressedM()) {
                    CurrState = Staters.FadedButton;
                }
                break;
            case Staters.PressedButton:
                if (CheckIfThisPressed() == false) {
                    CurrState = Staters.IdleButton;
                }
                break;
            case Staters.FadedButton:
                if (CheckIfOthersPressedM() == false) {
                    CurrState = Staters.IdleButton;
                }
                break;
        }
    }

    bool CheckIfOthersPressedM() {
        bool Answerster = false;
        if (ArrayButtons.Length != 0) {
            for (int Go = 0; Go < ArrayButtons.Length; Go++) {
                if (ArrayButtons[Go].CurrState == Staters.PressedButton) {
                    Answerster = true;
                    break;
                }
            }
        }
        return Answerster;
    }

    bool CheckIfThisPressed() {
        bool Answerster = false;

        // A ButtonName containing 0 is checked with argument 2, one containing 1, 2 or 3 with
        // argument 1, and any other name with no extra argument. A name containing both 0 and 1
        // takes the 0 branch.
        if (ButtonName.Contains("0") || ButtonName.Contains("1") || ButtonName.Contains("2") || ButtonName.Contains("3")) {
            if (ButtonName.Contains("0")) {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(ButtonName, 2)) {
                    Answerster = true;
                }
            } else {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(ButtonName, 1)) {
                    Answerster = true;
                }
            }
        } else {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonPressedM(ButtonName)) {
                Answerster = true;
            }
        }

        return Answerster;
    }
}
