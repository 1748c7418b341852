/*
 * Draws a boss health bar with IMGUI that slides in, fills up, tracks the boss's health and slides
 * out. Update advances a state machine that moves BaseRect.y and sets the fill width of Icons[1]
 * from Values. OnGUI draws Icons[0] as the frame and, once filling starts, Icons[1] as the fill,
 * using the screen matrix rebuilt every frame. Rising, Starting and Active run in order, and
 * Falling follows at zero health or on MakeLeaveM.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlexandriaHealthGuiScr : MonoBehaviour
{
    private BossHealthPointsScript BossLife;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<IconAndRectBuild> Icons = new List<IconAndRectBuild>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Rect BaseRect;
    public Matrix4x4 Matrixt;
    public Staters CurrState;
    public enum Staters
    {
        Rising,Starting,Active,Ending,Falling
    }
    void Start()
    {
        BossLife = GetComponent<BossHealthPointsScript>();
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        // The starting y is kept as the resting position that Falling slides back to.
        Values[3].ParamValue = BaseRect.y;
        CurrState = Staters.Rising;
    }
    private void OnEnable()
    {
        // Re-enabling replays the slide-in from the current BaseRect.y.
        CurrState = Staters.Rising;
    }
    void Update()
    {
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        switch (CurrState)
        {
            case Staters.Rising:
                RisingM();
                break;
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Ending:
                break;
            case Staters.Falling:
                FallingM();
                break;
            default:
                break;
        }
    }
    private void OnGUI()
    {
        GUI.matrix = Matrixt;
        switch (CurrState)
        {
            case Staters.Rising:
                DrawMeM(Icons[0]);
                break;
            case Staters.Starting:
                // The fill is drawn before the frame, so the frame is drawn over it.
                DrawMeM2(Icons[1]);
                DrawMeM(Icons[0]);
                break;
            case Staters.Active:
                DrawMeM2(Icons[1]);
                DrawMeM(Icons[0]);
                break;
            case Staters.Ending:
                break;
            case Staters.Falling:
                DrawMeM(Icons[0]);
                break;
            default:
                break;
        }
    }

    public void MakeLeaveM()
    {
        if(CurrState != Staters.Falling)
        {
            CurrState = Staters.Falling;
        }
    }

    private void DrawMeM2(IconAndRectBuild ToDraw)
    {
        Rect Updater = new Rect(BaseRect.x + ToDraw.Recter.x, BaseRect.y + ToDraw.Recter.y, BaseRect.width + ToDraw.Recter.width, BaseRect.height + ToDraw.Recter.height);
        // The fill shifts right by Values[10] times the missing share. For example, Values[10] of
        // 100 at a fill of 0.25 moves it 75 units.
        GUI.DrawTexture(new Rect(Updater.x + Values[10].ParamValue * (1f - (CurrState == Staters.Active ? Values[7].ParamValue : Values[6].ParamValue)), (Updater.y / 2f) - (Updater.height / 2f), Updater.width, Updater.height), ToDraw.Texturer);
    }
    private void DrawMeM(IconAndRectBuild ToDraw)
    {
        Rect Updater = new Rect(BaseRect.x + ToDraw.Recter.x, BaseRect.y + ToDraw.Recter.y, BaseRect.width + ToDraw.Recter.width, BaseRect.height + ToDraw.Recter.height);
        // The x and y of the summed rect are halved and half the size is subtracted, so x 800 with
        // width 400 draws from x 200.
        GUI.DrawTexture(new Rect(Updater.x / 2f - Updater.width / 2f, (Updater.y / 2f) - (Updater.height / 2f), Updater.width, Updater.height), ToDraw.Texturer);
    }
    private void FallingM()
    {
        if(BaseRect.y >= Values[3].ParamValue)
        {
            enabled = false;
        }
        else
        {
            BaseRect.y += Values[4].ParamValue;
        }
    }

    private void ActiveM()
    {
        // InverseLerp clamps to 0 to 1, so 50 of 200 HP gives 0.25. Values[9] then scales the fill
        // relative to the frame width.
        Values[7].ParamValue = Mathf.InverseLerp(0f,BossLife.MaxHp,BossLife.CurrentHp);
        if(BossLife.CurrentHp <= 0)
        {
            CurrState = Staters.Falling;
        }
        Icons[1].Recter.width = Icons[0].Recter.width * Values[7].ParamValue * Values[9].ParamValue;
    }

    private void StartingM()
    {
        Values[7].ParamValue = Mathf.InverseLerp(0f, BossLife.MaxHp, BossLife.CurrentHp);
        // The fill in Values[6] grows by Values[8] per frame until it reaches the current health
        // share, so a damaged boss stops filling early.
        if(Values[6].ParamValue >= Values[7].ParamValue)
        {
            Values[6].ParamValue = Values[7].ParamValue;
            CurrState = Staters.Active;
        }
        else
        {
            Values[6].ParamValue += Values[8].ParamValue;
        }
        Icons[1].Recter.width = Icons[0].Recter.width * Values[6].ParamValue * Values[9].ParamValue;
    }

    private void RisingM()
    {
        // IMGUI y grows downward, so lowering y by Values[4] per frame moves the bar up until it
        // reaches Values[5].
        if(BaseRect.y <= Values[5].ParamValue)
        {
            Values[6].ParamValue = 0f;
            CurrState = Staters.Starting;
        }
        else
        {
            BaseRect.y -= Values[4].ParamValue;
        }
    }
}
