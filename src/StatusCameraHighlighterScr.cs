/*
 * Draws an overlay texture that slides from OffScreenRect to OnScreenRect and fades up to
 * TargetOppacity when the player's health script reports Poisoned or Burnt, tinted with the
 * matching color. It slides back out once the status returns to Normal. Transitions are timed
 * against Time.time: Values[1] holds the start time, Values[0] the end time, Values[2] the show
 * duration and Values[4] the hide duration. Each frame Update runs the state step, then
 * DisablingM, then RectLerperM, then draws, so a transition started or reversed this frame already
 * shows in the drawn rect and alpha.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusCameraHighlighterScr : MonoBehaviour
{
    private PlayerHeatlhScript LiferScr;

    public Texture2D DamageFilter;
    public int GuiDepther;
    private Matrix4x4 Matrixt;

    Color GuiColor = Color.white;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    /// <summary>
    /// Animator.StringToHash turns the name into an int that keys this overlay with the draw
    /// manager, both when drawing and when clearing it in OnDisable.
    /// </summary>
    private int StatusBorderHash = Animator.StringToHash("StatusBorderHashHiglighter");
    private float Tir;
    private float Lerper;
    public Rect OnScreenRect;
    public Rect OffScreenRect;
    Rect ActDrawRect;

    public Color PoisonColor;
    public Color BurnColor;
    [Range(0, 1)]
    public float TargetOppacity;

    public enum Staters { Hidden, Unhidding, Outside, Hidding, Done}
    public Staters CurrState;
    /// <summary>
    /// Each enable starts fully hidden and transparent, whatever state the object was disabled in.
    /// </summary>
    private void OnEnable()
    {
        GuiColor.a = 0;
        ActDrawRect = OffScreenRect;

        CurrState = Staters.Hidden;
    }

    private void OnDisable()
    {
        if (DrawManagerScr.Drawer)
        {
            DrawManagerScr.Drawer.ClearSpecificFabM(StatusBorderHash);

        }
    }
    // Update is called once per frame
    void Update()
    {
        if (LiferScr == null)
        {
            // All status work waits until the health script is cached; this lookup repeats each
            // frame until then.
            LiferScr = Trackingtong.PlayerFindingMethod3().GetComponent<PlayerHeatlhScript>();
        } else
        {
            Tir = Time.time;

            switch (CurrState)
            {
                case Staters.Hidden:
                    HiddenM();
                    break;
                case Staters.Unhidding:
                    UnHiddingM();
                    break;
                case Staters.Outside:
                    OutsideM();
                    break;
                case Staters.Hidding:
                    HiddingM();
                    break;
                case Staters.Done:
                    DoneM();
                    break;
            }

            DisablingM();
            RectLerperM();
            RafaGUI();
        }
    }

    private void RafaGUI()
    {
        if(DrawManagerScr.Drawer != null)
        {
            // Submitted every frame with the current rect and color; when no draw manager exists,
            // nothing is drawn.
            DrawManagerScr.Drawer.DrawTextureM(StatusBorderHash, GuiDepther, GuiColor, ActDrawRect, DamageFilter);
        }
    }

    private void RectLerperM()
    {

        if(CurrState != Staters.Hidden)
        {
            // Progress 0..1 of the current transition, clamped by InverseLerp; start 10, end 10.5
            // and time 10.25 give 0.5. While Hidden it keeps its last value.
            Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
        }

        switch (CurrState)
        {
            default:

                break;
            case Staters.Hidden:

                ActDrawRect = OffScreenRect;
                GuiColor.a = 0;
                

                break;
            case Staters.Unhidding:

                LerpCurrRectM(OffScreenRect, OnScreenRect);
                GuiColor.a = Mathf.Lerp(0, TargetOppacity, Lerper);
                break;
            case Staters.Outside:

                ActDrawRect = OnScreenRect;
                GuiColor.a = TargetOppacity;
                break;

            case Staters.Hidding:

                LerpCurrRectM(OnScreenRect, OffScreenRect);
                // Alpha uses the mirrored progress, so it falls from TargetOppacity to 0 as the
                // rect moves off screen.
                GuiColor.a = Mathf.Lerp(0, TargetOppacity, (1 - Lerper));
                break;
            case Staters.Done:

                break;

        }

    }

    private void LerpCurrRectM(Rect From, Rect To)
    {
        ActDrawRect = new Rect(Mathf.Lerp(From.x, To.x, Lerper), Mathf.Lerp(From.y, To.y, Lerper), Mathf.Lerp(From.width, To.width, Lerper),
            Mathf.Lerp(From.height, To.height, Lerper));
    }

    private void DoneM()
    {
       
    }

    private void HiddingM()
    {
        // The state returns to Hidden only after the hide fully ends, and only from Hidden can
        // HiddenM show the overlay again for a new status.
        if(Tir > Values[0].ParamValue)
        {
            CurrState = Staters.Hidden;
        }
    }

    private void MakeHideM()
    {
        if (CurrState == Staters.Outside)
        {
            Values[1].ParamValue = Tir;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;

            CurrState = Staters.Hidding;
        } else
        {
            Values[0].ParamValue = Tir + (Values[4].ParamValue * Lerper);

            Lerper = 1 - Lerper;

            Values[1].ParamValue = Tir - (Values[4].ParamValue * Lerper);

            CurrState = Staters.Unhidding;
        }
    }

    private void OutsideM()
    {
        
    }

    private void UnHiddingM()
    {
        // Once the end time passes, Outside pins the rect and alpha to their on-screen values.
        if(Tir > Values[0].ParamValue)
        {
            CurrState = Staters.Outside;
        }
    }

    private void DisablingM()
    {
        if(LiferScr.CurrStatus == PlayerHeatlhScript.Statuses.Normal)
        {
            switch (CurrState)
            {
                case Staters.Hidden:
                    break;
                case Staters.Hidding:
                    break;
                default:
                    break;
                case Staters.Unhidding:

                    // Reverses a half-shown overlay from where it stands. With a 1s hide time and
                    // progress 0.3 at time 10, the end becomes 10.3, progress flips to 0.7 and the
                    // start becomes 9.3. The hide therefore resumes at the same rect and alpha and
                    // takes only the 0.3s the show had covered.
                    Values[0].ParamValue = Tir + (Values[4].ParamValue * Lerper);

                    Lerper = 1 - Lerper;

                    Values[1].ParamValue = Tir - (Values[4].ParamValue * Lerper);

                    CurrState = Staters.Hidding;
                    break;
                case Staters.Outside:

                    // A fully shown overlay hides over the full Values[4] seconds, starting now.
                    Values[1].ParamValue = Tir;
                    Values[0].ParamValue = Tir + Values[4].ParamValue;

                    CurrState = Staters.Hidding;
                break;
                
            }
        }
    }

    private void HiddenM()
    {
        if (LiferScr.CurrStatus != PlayerHeatlhScript.Statuses.Normal)
        {
            // Only Poisoned and Burnt start the show, each setting its tint and a Values[2]-second
            // slide-in from now; other statuses leave the overlay hidden.
            switch (LiferScr.CurrStatus)
            {
                case PlayerHeatlhScript.Statuses.Normal:
                    break;
                case PlayerHeatlhScript.Statuses.Poisoned:

                    MakeGuiColorM(PoisonColor);

                    Values[1].ParamValue = Tir;
                    Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;

                    CurrState = Staters.Unhidding;

                    break;
                case PlayerHeatlhScript.Statuses.Burnt:

                    MakeGuiColorM(BurnColor);

                    Values[1].ParamValue = Tir;
                    Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;

                    CurrState = Staters.Unhidding;
                    break;
            }
        }
    }

    private void OnDisplayColorChanger()
    {
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting)
        {
            if (GuiColor.r != PoisonColor.r || GuiColor.g != PoisonColor.g)
            {
                MakeGuiColorM(PoisonColor);
            }
        } else if (Explorer.Fight_States == Explore_Movement.Fighting_States.Healing)
        {
            if (GuiColor.r != BurnColor.r || GuiColor.g != BurnColor.g)
            {
                MakeGuiColorM(BurnColor);
            }
        }
    }

    private void MakeGuiColorM(Color Tomake)
    {
        // Replaces only the tint and keeps the current alpha, so a color change doesn't jump the
        // fade.
        GuiColor = new Color(Tomake.r, Tomake.g, Tomake.b, GuiColor.a);
    }
}
