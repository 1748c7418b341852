/*
 * Drives the bribe panel shown during a fight. A state machine fades two colour groups in and out
 * and picks which icons are drawn. Each Update queues the icons with DrawManagerScr.Drawer, then
 * moves the panel, then runs the current state. The touched enemy's EnemyBribeScr is bound when a
 * fight starts, and its BribeAmount and BribeSoFar size the progress bar. GuiColor1 tints the
 * input prompt, coin and money; GuiColor2 tints the bar and blocked icon, and their alpha carries
 * the fade progress between states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BribeGuiManagerScr : MonoBehaviour {
    public string AblingPref;
    public List< FloatsBuilder > Values = new List< FloatsBuilder >();
    Explore_Movement Explorer;
    public List< IconAndRectBuild > Icons = new List< IconAndRectBuild >();
    EnemyBribeScr CurrBribeScr;
    /// <summary>
    /// Each icon has a fixed id for the draw manager, so redrawing replaces its entry and
    /// ClearTheseSpecificsM can remove all seven.
    /// </summary>
    int Icon0Hash = Animator.StringToHash("BribeGuiManagerScrIcon0Hash");
    int Icon1Hash = Animator.StringToHash("BribeGuiManagerScrIcon1Hash");
    int Icon2Hash = Animator.StringToHash("BribeGuiManagerScrIcon2Hash");
    int Icon3Hash = Animator.StringToHash("BribeGuiManagerScrIcon3Hash");
    int Icon4Hash = Animator.StringToHash("BribeGuiManagerScrIcon4Hash");
    int Icon5Hash = Animator.StringToHash("BribeGuiManagerScrIcon5Hash");
    int Icon6Hash = Animator.StringToHash("BribeGuiManagerScrIcon6Hash");
    [Range(0f, 1f)]
    public float InactiveOppacity;
    public Vector2 BasePos;
    public Vector2 TargetPos;
    public Texture2D[] CoinTextures;
    int CurrCoin;
    public GUIStyle NumbersStyle;
    public Color NumbersBorderColor;
    public Color GuiColor1;
    public Color GuiColor2;
    public int GuiDepther;
    Matrix4x4 Matrixt;
    public enum Staters {
        Inactive,
        CombatInactive,
        StandByFadeIn,
        StandBy,
        ActiveFadeIn,
        Active,
        FadingOut,
        BlockedStandByFadeIn,
        BlockedStandBy
    }
    public Staters CurrState;
    public Component CoinParticles;
    bool Shown;

    void Start() {
        Explorer = GetComponent< Explore_Movement >();
        // Matrixt is taken once here and refreshed each frame by reference in PositionSettingM.
        Matrixt = Explorer.Trackingtong.ScreenMatrixAdjuster(Matrixt);
        // The particle pool must exist before any coin reaches its payout and calls
        // SpawnCoinPartsAtM.
        ObjectPool.CreatePool(CoinParticles);
        // Applied once; outside a fight BasePos copies TargetPos, so the panel's y is 30 less than
        // the inspector value.
        TargetPos.y -= 30f;
    }

    void Update() {
        // Drawing runs before the state update, so the icons show the state left by the previous
        // frame.
        TaltezoGUI();
        PositionSettingM();
        switch (CurrState) {
            case Staters.Inactive: { InactiveM(); break; }
            case Staters.CombatInactive: { CombatInactiveM(); break; }
            case Staters.StandByFadeIn: { StandbyFadeInM(); break; }
            case Staters.StandBy: { StandByM(); break; }
            case Staters.ActiveFadeIn: { ActiveFadeInM(); break; }
            case Staters.Active: { ActiveM(); break; }
            case Staters.BlockedStandByFadeIn: { BlockedFadeInM(); break; }
            case Staters.BlockedStandBy: { BlockedM(); break; }
            case Staters.FadingOut: { FadingOutM(); break; }
            default: break;
        }
    }

    void TaltezoGUI() {
        if (DrawManagerScr.Drawer != null) {
            if (CurrState != Staters.Inactive && CurrState != Staters.CombatInactive) {
                // Rerer is read by the Taltezo drawers as the tint: GuiColor1 for the base icons,
                // then GuiColor2 for the state-specific ones.
                Rerer = GuiColor1;
                if (Explorer.CurrentInput == Explore_Movement.InputType.PcController) {
                    TaltezoNonBarIconDrawerM(Icons[1], Icon1Hash);
                } else {
                    TaltezoNonBarIconDrawerM(Icons[0], Icon0Hash);
                }
                TaltezoNonBarIconDrawerM(Icons[2], Icon2Hash);
                TaltezoNonBarIconDrawerM(Icons[3], GetComponent< PlayerPurseScript >().PlayerMoney.ToString(), Icon3Hash);
                Rerer = GuiColor2;
                if (CurrState == Staters.ActiveFadeIn || CurrState == Staters.Active) {
                    TaltezoBarIconDrawerM(Icons[5], Icon5Hash);
                    TaltezoNonBarIconDrawerM(Icons[6], Icon6Hash);
                } else if (CurrState == Staters.BlockedStandBy || CurrState == Staters.BlockedStandByFadeIn) {
                    TaltezoNonBarIconDrawerM(Icons[4], Icon4Hash);
                }
                // Shown makes the clear run only on the first hidden frame rather than on every
                // inactive frame.
                Shown = true;
            } else {
                if (Shown) {
                    ClearTheseSpecificsM();
                    Shown = false;
                }
            }
        }
    }

    void ClearTheseSpecificsM() {
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon0Hash);
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon1Hash);
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon2Hash);
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon3Hash);
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon4Hash);
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon5Hash);
        DrawManagerScr.Drawer.ClearSpecificFabM(Icon6Hash);
    }

    /// <summary>
    /// With progress p = BribeSoFar / BribeAmount, the width is p times the icon width (capped by
    /// slot 10). The left edge shifts by slot 8 times 1 − p (capped by slot 9). Example:
    /// BribeAmount 10, BribeSoFar 4, width 40, slot 8 of 20 gives width 16 shifted by 12.
    /// CurrBribeScr is set on this path, since the active states are reached only after InactiveM
    /// binds it.
    /// </summary>
    void TaltezoBarIconDrawerM(IconAndRectBuild ToDraw, int Hash) {
        {
            Rect Reppy = new Rect();
            Reppy = ToDraw.Recter;
            // Recter's x and y are halved and the rect is centred there before BasePos is added.
            // For example, Recter (100, 40, 20, 10) gives (40, 15).
            Reppy = new Rect(Reppy.x / 2 - Reppy.width / 2, Reppy.y / 2 - Reppy.height / 2, Reppy.width, Reppy.height);
            float Preopsion = Values[8].ParamValue * Mathf.InverseLerp(CurrBribeScr.BribeAmount, 0f, CurrBribeScr.BribeSoFar);
            Preopsion = Mathf.Clamp(Preopsion, 0f, Values[9].ParamValue);
            Reppy = new Rect(Reppy.x + BasePos.x + Preopsion, Reppy.y + BasePos.y, Mathf.Clamp(Reppy.width * Mathf.InverseLerp(0f, CurrBribeScr.BribeAmount, CurrBribeScr.BribeSoFar), 0f, Values[10].ParamValue), Reppy.height);
            DrawManagerScr.Drawer.DrawTextureM(Hash, GuiDepther, Rerer, Reppy, ToDraw.Texturer);
        }
    }

    Color Rerer;

    /// <summary>
    /// Draws text (here the money) with a border of width slot 7, tinted by the style's own text
    /// colour rather than Rerer.
    /// </summary>
    void TaltezoNonBarIconDrawerM(IconAndRectBuild ToDraw, string Texter, int Hash) {
        {
            Rect Reppy = new Rect();
            Reppy = ToDraw.Recter;
            Reppy = new Rect(Reppy.x / 2 - Reppy.width / 2, Reppy.y / 2 - Reppy.height / 2, Reppy.width, Reppy.height);
            Reppy = new Rect(Reppy.x + BasePos.x, Reppy.y + BasePos.y, Reppy.width, Reppy.height);
            DrawManagerScr.Drawer.DrawTextWithBorderM(Hash, GuiDepther, NumbersStyle.normal.textColor, Reppy, Texter, NumbersStyle, Values[7].ParamValue, NumbersBorderColor);
        }
    }

    void TaltezoNonBarIconDrawerM(IconAndRectBuild ToDraw, int Hash) {
        {
            Rect Reppy = new Rect();
            Reppy = ToDraw.Recter;
            Reppy = new Rect(Reppy.x / 2 - Reppy.width / 2, Reppy.y / 2 - Reppy.height / 2, Reppy.width, Reppy.height);
            Reppy = new Rect(Reppy.x + BasePos.x, Reppy.y + BasePos.y, Reppy.width, Reppy.height);
            DrawManagerScr.Drawer.DrawTextureM(Hash, GuiDepther, Rerer, Reppy, ToDraw.Texturer);
        }
    }

    /// <summary>
    /// Immediate-mode versions of the drawers: GUI.DrawTexture and GUI.Label draw only when called
    /// during an OnGUI pass.
    /// </summary>
    void BarIconDrawerM(IconAndRectBuild ToDraw) {
        {
            Rect Reppy = new Rect();
            Reppy = ToDraw.Recter;
            Reppy = new Rect(Reppy.x / 2 - Reppy.width / 2, Reppy.y / 2 - Reppy.height / 2, Reppy.width, Reppy.height);
            float Preopsion = Values[8].ParamValue * Mathf.InverseLerp(CurrBribeScr.BribeAmount, 0f, CurrBribeScr.BribeSoFar);
            Preopsion = Mathf.Clamp(Preopsion, 0f, Values[9].ParamValue);
            Reppy = new Rect(Reppy.x + BasePos.x + Preopsion, Reppy.y + BasePos.y, Mathf.Clamp(Reppy.width * Mathf.InverseLerp(0f, CurrBribeScr.BribeAmount, CurrBribeScr.BribeSoFar), 0f, Values[10].ParamValue), Reppy.height);
            GUI.DrawTexture(Reppy, ToDraw.Texturer);
        }
    }

    void NonBarIconDrawerM(IconAndRectBuild ToDraw, string Texter) {
        {
            Rect Reppy = new Rect();
            Reppy = ToDraw.Recter;
            Reppy = new Rect(Reppy.x / 2 - Reppy.width / 2, Reppy.y / 2 - Reppy.height / 2, Reppy.width, Reppy.height);
            Reppy = new Rect(Reppy.x + BasePos.x, Reppy.y + BasePos.y, Reppy.width, Reppy.height);
            // The border is four copies of the label shifted by slot 7 left, right, down and up in
            // NumbersBorderColor. The style colour is saved and restored because NumbersStyle is
            // shared, then the label is drawn on top.
            Color TempHoldAuto = NumbersStyle.normal.textColor;
            NumbersStyle.normal.textColor = NumbersBorderColor;
            GUI.Label(RectOffsetAdderM(Reppy, Values[7].ParamValue, 0), Texter, NumbersStyle);
            GUI.Label(RectOffsetAdderM(Reppy, -Values[7].ParamValue, 0), Texter, NumbersStyle);
            GUI.Label(RectOffsetAdderM(Reppy, 0, Values[7].ParamValue), Texter, NumbersStyle);
            GUI.Label(RectOffsetAdderM(Reppy, 0, -Values[7].ParamValue), Texter, NumbersStyle);
            NumbersStyle.normal.textColor = TempHoldAuto;
            GUI.Label(Reppy, Texter, NumbersStyle);
        }
    }

    /// <summary>
    /// Rect is a struct, so BaseRect is unchanged and a moved copy is returned.
    /// </summary>
    Rect RectOffsetAdderM(Rect BaseRect, float OffsetX, float OffsetY) {
        {
            Rect HoldRep = BaseRect;
            HoldRep = new Rect(HoldRep.x + OffsetX, HoldRep.y + OffsetY, HoldRep.width, HoldRep.height);
            return HoldRep;
        }
    }

    void NonBarIconDrawerM(IconAndRectBuild ToDraw) {
        {
            Rect Reppy = new Rect();
            Reppy = ToDraw.Recter;
            Reppy = new Rect(Reppy.x / 2 - Reppy.width / 2, Reppy.y / 2 - Reppy.height / 2, Reppy.width, Reppy.height);
            Reppy = new Rect(Reppy.x + BasePos.x, Reppy.y + BasePos.y, Reppy.width, Reppy.height);
            GUI.DrawTexture(Reppy, ToDraw.Texturer);
        }
    }

    void PositionSettingM() {
        Explorer.Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        // The panel is pushed 10 units toward the enemy's side. During a fight slot 2 adds a
        // further shift that way, and BasePos eases toward the target by fraction slot 3 per
        // frame: 512 toward 600 with 0.1 gives 520.8. Outside a fight it snaps to 512 ± 10.
        float OffsetFloater = (Explorer.EnemyLeft) ? -10f : 10f;
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
            CoinsAnimM();
            TargetPos.x = 512 + OffsetFloater + Values[2].ParamValue * ((Explorer.EnemyLeft) ? -1f : 1f);
            BasePos = Vector2.Lerp(BasePos, TargetPos, Values[3].ParamValue);
        } else {
            TargetPos.x = 512 + OffsetFloater;
            BasePos = TargetPos;
        }
    }

    /// <summary>
    /// Slot 6 holds the current time, slot 5 the next switch time and slot 4 the interval. The
    /// index wraps after the last texture (four textures: 2, 3, 0, 1), and the new texture replaces
    /// Icons[2]'s.
    /// </summary>
    void CoinsAnimM() {
        Values[6].ParamValue = Time.time;
        if (Values[6].ParamValue > Values[5].ParamValue) {
            if (CurrCoin >= CoinTextures.Length - 1) {
                CurrCoin = 0;
            } else {
                CurrCoin++;
            }
            Icons[2].Texturer = CoinTextures[CurrCoin];
            Values[5].ParamValue = Values[6].ParamValue + Values[4].ParamValue;
        }
    }

    /// <summary>
    /// Blocked and active states only wait for the fight to end.
    /// </summary>
    void BlockedM() {
        CombatEndCheckerM();
    }

    /// <summary>
    /// Only GuiColor2 fades, up to InactiveOppacity, so the blocked icon shows dimmed while
    /// GuiColor1 keeps its standby level.
    /// </summary>
    void BlockedFadeInM() {
        if (GuiColor2.a < InactiveOppacity) {
            GuiColor2.a += Values[0].ParamValue;
        } else {
            GuiColor2.a = InactiveOppacity;
            CurrState = Staters.BlockedStandBy;
        }
        // CombatEndCheckerM runs after any state change, so a fight that has ended overrides a
        // transition made in the same frame.
        CombatEndCheckerM();
    }

    void ActiveM() {
        CombatEndCheckerM();
    }

    /// <summary>
    /// GuiColor1 reaches full first, then GuiColor2; GuiColor1 is not snapped and can end one step
    /// above 1.
    /// </summary>
    void ActiveFadeInM() {
        if (GuiColor1.a < 1) {
            GuiColor1.a += Values[0].ParamValue;
        } else {
            if (GuiColor2.a < 1) {
                GuiColor2.a += Values[0].ParamValue;
            } else {
                GuiColor2.a = 1;
                CurrState = Staters.Active;
            }
        }
        CombatEndCheckerM();
    }

    /// <summary>
    /// When bribing is not possible or Explorer.Incorruptible is set, the blocked display fades in.
    /// Otherwise the first coin paid (BribeSoFar above 0) starts the active fade-in.
    /// </summary>
    void StandByM() {
        if (!Explorer.CanBribe) {
            CurrState = Staters.BlockedStandByFadeIn;
        } else {
            if (Explorer.Incorruptible) {
                CurrState = Staters.BlockedStandByFadeIn;
            } else {
                if (CurrBribeScr.BribeSoFar > 0f) {
                    CurrState = Staters.ActiveFadeIn;
                }
            }
        }
        CombatEndCheckerM();
    }

    /// <summary>
    /// Alpha rises by slot 0 per frame, so the fade counts frames, not seconds. It can pass the
    /// target by one step before being snapped: with InactiveOppacity 0.5, 0.45 + 0.1 gives 0.55,
    /// then 0.5.
    /// </summary>
    void StandbyFadeInM() {
        if (GuiColor1.a < InactiveOppacity) {
            GuiColor1.a += Values[0].ParamValue;
        } else {
            GuiColor1.a = InactiveOppacity;
            CurrState = Staters.StandBy;
        }
        CombatEndCheckerM();
    }

    /// <summary>
    /// GuiColor2 fades first, then GuiColor1, each by slot 1 per frame. Both are zeroed at the end
    /// because the last step can go below 0.
    /// </summary>
    void FadingOutM() {
        if (GuiColor2.a > 0f) {
            GuiColor2.a -= Values[1].ParamValue;
            // Any frame that is back in a fight stops the fade-out and hands back to the inactive
            // state, which binds the current enemy before the standby fade-in.
            SwitToStateIfFighting(Staters.Inactive);
        } else {
            if (GuiColor1.a > 0f) {
                GuiColor1.a -= Values[1].ParamValue;
                SwitToStateIfFighting(Staters.Inactive);
            } else {
                GuiColor1.a = 0;
                GuiColor2.a = 0;
                CurrState = Staters.Inactive;
            }
        }
    }

    void SwitToStateIfFighting(Staters ToMake) {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
            CurrState = ToMake;
        }
    }

    void CombatEndCheckerM() {
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
            CurrState = Staters.FadingOut;
        }
    }

    /// <summary>
    /// Entered when AblingPref is not 1: the panel stays hidden until the fight ends, then
    /// InactiveM can bind the next enemy.
    /// </summary>
    void CombatInactiveM() {
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
            CurrState = Staters.Inactive;
        }
    }

    void InactiveM() {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
            // If the touched enemy has no EnemyBribeScr, nothing changes and the check repeats
            // next frame. AblingPref must be exactly 1 for the panel to show.
            if (Explorer.TouchedEnemy != null) {
                if (Explorer.TouchedEnemy.GetComponent< EnemyBribeScr >()) {
                    CurrBribeScr = Explorer.TouchedEnemy.GetComponent< EnemyBribeScr >();
                    if (PlayerPrefs.GetInt(AblingPref) == 1) {
                        CurrState = Staters.StandByFadeIn;
                    } else {
                        CurrState = Staters.CombatInactive;
                    }
                }
            }
        } else {
            // Outside a fight the binding is dropped, so the next fight binds its own enemy.
            if (CurrBribeScr != null) {
                CurrBribeScr = null;
            }
        }
    }

    /// <summary>
    /// Called by BribeCoinScr at each coin payout; it relies on the pool created in Start.
    /// </summary>
    public void SpawnCoinPartsAtM(Vector3 Poosing) {
        ObjectPool.Spawn(CoinParticles, Poosing);
    }
}
