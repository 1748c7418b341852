/*
 * Draws an on-screen audience of randomly chosen sprites with IMGUI and animates it as a state
 * machine. Rising shrinks each member's vertical offset to zero, Idle optionally bobs the members,
 * Excited makes them jump, and Leaving grows the offsets back until Away disables the component.
 * Awake builds Crowd once; OnEnable sizes the per-member timer and offset arrays to it and
 * restarts at Rising. Update advances the state and fades GuiColor alpha, while OnGUI draws each
 * member's rect shifted in y by the offsets the state selects. The parallel arrays share Crowd's
 * index, and Values entries are tuning ranges read by position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraCrowdScr : MonoBehaviour {
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters { Away, Rising, Idle, Excited, Leaving };
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<IconAndRectBuild> Audience = new List<IconAndRectBuild>();
    public List<CrowdDrawerBuilder> Crowd = new List<CrowdDrawerBuilder>();
    public enum Oppacities { Solid, Transparent };
    public int GuiDepth;
    public Color GuiColor;
    private Matrix4x4 Matrixt;
    public AnimationCurve Curver;
    public float[] MinTimers;
    public float[] MaxTimers;
    public float[] BaseOffsitters;
    public float[] JumpOffsitters;
    public float[] JumpOffsittersHolder;
    public float[] Zeroes;
    public int[] RepsCounter;
    public int[] RepsHolder;
    public enum OverModes { Old, New}
    public Oppacities CurrOppacity;
    public Staters CurrState;
    public OverModes OverMode;

    private void Awake() {
        // Forced here, so whatever mode was set before Awake is replaced by New.
        OverMode = OverModes.New;
        int Rnd = 0;
        // The crowd size is a random value between Values[13] and Values[14], rounded; for
        // example, a range of 4 to 9 gives 4 to 9 members.
        int WannaRep = Mathf.RoundToInt(Random.Range(Values[13].ParamValue, Values[14].ParamValue));
        // Clearing replaces any entries already in the list with freshly generated ones.
        Crowd.Clear();
        for (int i = 0; i < WannaRep; i++) {
            // The result is used directly as an index into Audience for this member's sprite and
            // base size.
            Rnd = Trackingtong.RandomizerMethod(Audience.Count, 0, Audience.Count * 4000, 0);
            Crowd.Add(new CrowdDrawerBuilder());
            Crowd[i].Spritter = Audience[Rnd].Texturer;
            int RightOrLeft;
            // The first member always gets a positive width, and the rest get a 50/50 sign; -1
            // produces a negative rect width.
            if (i == 0) {
                RightOrLeft = 1;
            }
            else {
                if (Trackingtong.RandomizerMethod(2, 0, 20000, 0) == 0) {
                    RightOrLeft = 1;
                }
                else {
                    RightOrLeft = -1;
                }
            }
            // x comes from Values[11..12] and y from Values[17..18]. The width is the sprite width
            // times the sign plus jitter within ±Values[15], and the height gets ±Values[16]; for
            // example, width 100, sign -1 and jitter 5 give -95.
            Crowd[i].DrawRect = new Rect(Random.Range(Values[11].ParamValue, Values[12].ParamValue), Random.Range(Values[17].ParamValue, Values[18].ParamValue), Audience[Rnd].Recter.width * RightOrLeft + Random.Range(-Values[15].ParamValue, Values[15].ParamValue), Audience[Rnd].Recter.height + Random.Range(-Values[16].ParamValue, Values[16].ParamValue));
        }
    }

    private void OnEnable() {
        GuiColor.a = 1;
        // The arrays are rebuilt on every enable to match Crowd.Count, and Zeroes supplies the
        // Old-mode idle offsets.
        Zeroes = new float[Crowd.Count];
        MinTimers = new float[Crowd.Count];
        MaxTimers = new float[Crowd.Count];
        BaseOffsitters = new float[Crowd.Count];
        JumpOffsitters = new float[Crowd.Count];
        JumpOffsittersHolder = new float[Crowd.Count];
        RepsHolder = new int[Crowd.Count];
        RepsCounter = new int[Crowd.Count];
        for (int i = 0; i < Crowd.Count; i++) {
            Zeroes[i] = 0;
            JumpOffsitters[i] = 0;
            JumpOffsittersHolder[i] = 0;
            // Each member starts offset by a value in Values[0..1], which RisingM counts down to
            // zero.
            BaseOffsitters[i] = Random.Range(Values[0].ParamValue, Values[1].ParamValue);
        }
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.Rising;
    }
    void Update() {
        UberM();
    }
    private void OnGUI() {
        GUI.depth = GuiDepth;
        GUI.color = GuiColor;
        GUI.matrix = Matrixt;
        switch (CurrState) {
            case Staters.Away:
                break;
            case Staters.Rising:
                BaseCrowdDrawerM(BaseOffsitters);
                break;
            case Staters.Idle:
                switch (OverMode) {
                    case OverModes.Old:
                        BaseCrowdDrawerM(Zeroes);
                        break;
                    case OverModes.New:
                        // In New mode, Idle draws base plus jump offsets just like Excited, so the
                        // idle bob shows; Old mode draws members at rest.
                        float[] OldOffsitters = new float[JumpOffsitters.Length];
                        for (int i = 0; i < OldOffsitters.Length; i++) {
                            OldOffsitters[i] = JumpOffsitters[i] + BaseOffsitters[i];
                        }
                        BaseCrowdDrawerM(OldOffsitters);
                        break;
                    default:
                        break;
                }
                break;
            case Staters.Excited:
                float[] Offsitters = new float[JumpOffsitters.Length];
                for (int i = 0; i < Offsitters.Length; i++) {
                    Offsitters[i] = JumpOffsitters[i] + BaseOffsitters[i];
                }
                BaseCrowdDrawerM(Offsitters);
                break;
            case Staters.Leaving:
                BaseCrowdDrawerM(BaseOffsitters);
                break;
            default:
                break;
        }
    }

    private void BaseCrowdDrawerM(float[] POffset) {
        for (int i = 0; i < Crowd.Count; i++) {
            // POffset[i] is added to the member's y, so the array must hold at least Crowd.Count
            // entries.
            GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(new Rect(Crowd[i].DrawRect.x, Crowd[i].DrawRect.y + POffset[i], Crowd[i].DrawRect.width, Crowd[i].DrawRect.height)), Crowd[i].Spritter, ScaleMode.ScaleToFit);
        }
    }

    private void UberM() {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        switch (CurrState) {
            case Staters.Away:
                break;
            case Staters.Rising:
                RisingM();
                break;
            case Staters.Idle:
                IdleM();
                break;
            case Staters.Excited:
                ExcitedM();
                break;
            case Staters.Leaving:
                LeavingM();
                break;
            default:
                break;
        }
        ColorMakingM();
    }

    private void IdleM() {
        // Pressing the keyboard's 9 key starts an excited burst from Idle.
        if (Keyboard.current != null && Keyboard.current.digit9Key.wasPressedThisFrame) {
            MakeExcitedM();
        }
        switch (OverMode) {
            case OverModes.Old:
                break;
            case OverModes.New:
                // Each member gets its own bob window. Once the window's end has passed, a new
                // height (Values[21..22]), start delay (Values[23..24]) and duration
                // (Values[19..20]) are chosen. After OnEnable, MaxTimers are all 0, so the first
                // Idle frame schedules every member.
                float TimeHolder = Time.time;
                for (int i = 0; i < Crowd.Count; i++) {
                    if (TimeHolder > MaxTimers[i]) {
                        JumpOffsittersHolder[i] = Random.Range(Values[21].ParamValue, Values[22].ParamValue);
                        MinTimers[i] = TimeHolder + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
                        MaxTimers[i] = MinTimers[i] + Random.Range(Values[19].ParamValue, Values[20].ParamValue);
                    }
                    else {
                        // Progress through the window shapes the offset. With Min 10, Max 12 and
                        // time 11, progress is 0.5, so a height of 20 gives 20 × Curver(0.5);
                        // before Min, progress clamps to 0.
                        JumpOffsitters[i] = JumpOffsittersHolder[i] * Curver.Evaluate(Mathf.InverseLerp(MinTimers[i], MaxTimers[i], TimeHolder));
                    }
                }
                break;
            default:
                break;
        }
    }

    private void ColorMakingM() {
        switch (CurrOppacity) {
            case Oppacities.Solid:
                // Solid raises alpha by Values[10] per second until it reaches 1, and Transparent
                // lowers it until it reaches the floor Values[9].
                if (GuiColor.a < 1) {
                    GuiColor.a += Values[10].ParamValue * Time.deltaTime;
                }
                break;
            case Oppacities.Transparent:
                if (GuiColor.a > Values[9].ParamValue) {
                    GuiColor.a -= Values[10].ParamValue * Time.deltaTime;
                }
                break;
            default:
                break;
        }
    }

    private void LeavingM() {
        bool Changer = true;
        for (int i = 0; i < BaseOffsitters.Length; i++) {
            // Each offset grows at Values[2] per second back to Values[0] (the low end of the
            // starting range) and is clamped there; only when every member has arrived does the
            // state become Away.
            if (BaseOffsitters[i] < Values[0].ParamValue) {
                BaseOffsitters[i] += Values[2].ParamValue * Time.deltaTime;
                Changer = false;
            }
            else {
                BaseOffsitters[i] = Values[0].ParamValue;
            }
        }
        if (Changer) {
            // Disabling stops both Update and OnGUI, and a later enable runs OnEnable, which
            // restarts the crowd at Rising with new offsets.
            CurrState = Staters.Away;
            this.enabled = false;
        }
    }

    public void MakeExcitedM() {
        // Calls made while the crowd is Rising, Leaving or Away are ignored.
        if (CurrState == Staters.Idle || CurrState == Staters.Excited) {
            float TimeHolder = Time.time;
            switch (OverMode) {
                // Old mode gives each member one jump, with height from Values[3..4], delay from
                // Values[7..8] and duration from Values[5..6].
                case OverModes.Old:
                    for (int i = 0; i < Crowd.Count; i++) {
                        JumpOffsittersHolder[i] = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                        MinTimers[i] = TimeHolder + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
                        MaxTimers[i] = MinTimers[i] + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                    }
                    CurrState = Staters.Excited;
                    break;
                case OverModes.New:
                    // New mode resets the jump count and picks Values[25..26] extra jumps per
                    // member. It scales the delay by the member's progress through its current
                    // bob, so a member halfway through (0.5) waits half its random delay and one
                    // not yet started (0) jumps at once.
                    float InBeta = 0;
                    for (int i = 0; i < Crowd.Count; i++) {
                        RepsCounter[i] = 0;
                        RepsHolder[i] = Mathf.RoundToInt(Random.Range(Values[25].ParamValue, Values[26].ParamValue));
                        InBeta = Mathf.InverseLerp(MinTimers[i], MaxTimers[i], TimeHolder);
                        JumpOffsittersHolder[i] = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                        MinTimers[i] = TimeHolder + Random.Range(Values[7].ParamValue, Values[8].ParamValue) * InBeta;
                        MaxTimers[i] = MinTimers[i] + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                    }
                    CurrState = Staters.Excited;
                    break;
                default:
                    break;
            }
        }
    }

    public void MakeDescendM() {
        // This switches to Leaving from any state; LeavingM then runs on each Update while the
        // component stays enabled.
        CurrState = Staters.Leaving;
    }

    private void ExcitedM() {
        float TimeHolder = Time.time;
        // Old mode returns to Idle once every window has ended. In New mode, a member whose window
        // ended schedules another jump while reps remain, so it jumps RepsHolder + 1 times in
        // total (2 reps give 3 jumps); Idle follows only when all members are done.
        bool ReturntoIdle = true;
        for (int i = 0; i < JumpOffsittersHolder.Length; i++) {
            // This is computed before the timing check, so once a window ends the offset stays at
            // height × Curver(1) until the member is rescheduled.
            JumpOffsitters[i] = JumpOffsittersHolder[i] * Curver.Evaluate(Mathf.InverseLerp(MinTimers[i], MaxTimers[i], TimeHolder));
            switch (OverMode) {
                case OverModes.Old:
                    if (MaxTimers[i] > TimeHolder) {
                        ReturntoIdle = false;
                    }
                    break;
                case OverModes.New:
                    if (MaxTimers[i] < TimeHolder) {
                        if (RepsCounter[i] < RepsHolder[i]) {
                            JumpOffsittersHolder[i] = Random.Range(Values[3].ParamValue, Values[4].ParamValue);
                            MinTimers[i] = TimeHolder + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
                            MaxTimers[i] = MinTimers[i] + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                            RepsCounter[i] += 1;
                            ReturntoIdle = false;
                        }
                    }
                    else {
                        ReturntoIdle = false;
                    }
                    break;
                default:
                    break;
            }
        }
        if (ReturntoIdle) {
            CurrState = Staters.Idle;
        }
    }

    private void RisingM() {
        bool ChangerCheck = true;
        for (int i = 0; i < BaseOffsitters.Length; i++) {
            // Offsets shrink at Values[2] per second and are clamped to 0; an offset of 50 at a
            // speed of 100 reaches 0 in 0.5 s, and once all are 0 the state becomes Idle.
            if (BaseOffsitters[i] > 0) {
                BaseOffsitters[i] -= Values[2].ParamValue * Time.deltaTime;
                ChangerCheck = false;
            }
            else {
                BaseOffsitters[i] = 0;
            }
        }
        if (ChangerCheck) {
            CurrState = Staters.Idle;
        }
    }
}
