/*
 * Runs an in-world shop overlay as a state machine that Update and OnGUI share through CurrState.
 * OnEnable resets the fades, the coin timer and the selection, then starts at BgFadingIn. UberM
 * moves the background alpha up to Values[6], then the icon alpha up to 1, and enters Selecting.
 * Selecting reads stick and button input to move between up to three offers, buy one or close.
 * Closing fades the icons, then the background, and disables the component. UberGuiM reads the
 * same state to choose what to draw. Every list is read by fixed index, so each must hold enough
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

//Tracking-Sistem

public class BachaqueroStoreScr : MonoBehaviour
{
    /// <summary>
    /// Fetched together on the first enable only, because a null Poisontier is the one trigger for
    /// the lookup.
    /// </summary>
    private PlayerInventory Invent;
    private PlayerPurseScript Cartera;
    private PotionHandlerScript Poisontier;

    /// <summary>
    /// Read by index: 0-1 offset the selected icon, 2-3 offset the others, 4 holds the time of the
    /// next coin frame change (written at runtime), 5 is the gap between coin frames, 6 is the
    /// background alpha target, 7 is the fade rate per second and 9 is the alpha cap for the lines,
    /// so at least ten entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Read by index: 0-2 are the item square rects (0's texture is also the unselected square), 3
    /// is the selected square texture, 4-5 are lines and 6-8 are the option icons.
    /// </summary>
    public List<IconAndRectBuild> DrawObjts = new List<IconAndRectBuild>();
    /// <summary>
    /// Entries 0-2 hold the heading per option, with 0 also giving rect and style; 3-8 hold two
    /// bottom lines per option, where 3 and 4 also give the two line rects and 3 the style for
    /// both.
    /// </summary>
    public List<TextAndRectBuilder> Texters = new List<TextAndRectBuilder>();
    /// <summary>
    /// Frames cycled by CoinSwitchingM; every frame is drawn in entry 0's rect.
    /// </summary>
    public List<IconAndRectBuild> CoinIcons = new List<IconAndRectBuild>();
    /// <summary>
    /// Entry 0 gives the price rect and the style used when the price is affordable or the offer is
    /// unavailable; entry 1 gives the style used when it is not affordable.
    /// </summary>
    public List<TextAndRectBuilder> CoinStyles = new List<TextAndRectBuilder>();
    /// <summary>
    /// Used by index: 0 when the selection moves, 2 when the shop closes, 3 after a successful
    /// purchase.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    /// <summary>
    /// Hint sprites drawn at their raw rects, without CenteredRectTurnerM; only the set matching
    /// the current input type is shown.
    /// </summary>
    public List<IconAndRectBuild> KeyboardSprites = new List<IconAndRectBuild>();
    public List<IconAndRectBuild> ControllerSprites = new List<IconAndRectBuild>();
    
    public BachaqueroManagerScr ManagerScr;
    /// <summary>
    /// Cleared on every enable and set by any successful purchase, so it reports whether this visit
    /// bought something.
    /// </summary>
    public bool Purchased = false;

    public int GuiDepth;
    /// <summary>
    /// Matrix applied to everything but the background filter; refreshed on enable and again every
    /// Update.
    /// </summary>
    private Matrix4x4 Matrixt;

    public Texture2D BgFilter;
    public Color BgGuiColor;
    public Color ObjtsGuiColor;
    /// <summary>
    /// Index into CoinIcons; CoinSwitchingM wraps it back to 0 after the last frame.
    /// </summary>
    private int CurrCoin;

    public IconAndRectBuild MaskIcon;
    public TextAndRectBuilder PlayerMoneyStyle;

    public enum AvailableOptions { One, Two, Three };
    public enum SelectionActions { PotionRefill, ItemPurchase, UpgradePurchase, Null }
    public enum Selections { FirstSelection, SecondSelection, ThirdSelection, None }
    public enum Staters { BgFadingIn, IconsFadingIn, Selecting, Buying, IconsFadingOut, BgFadingOut }

    public Staters CurrState;
    public AvailableOptions OptionsAmount;
    public Selections CurrSelection;

    public int FirstSelectionPrice;
    public int FirstSelectionId;
    public SelectionActions FirstSelectionAction;

    public int SecondSelectionPrice;
    public int SecondSelectionId;
    public SelectionActions SecondSelectionAction;

    public int ThirdSelectionPrice;
    public int ThirdSelectionId;
    public SelectionActions ThirdSelectionAction;

    /// <summary>
    /// Set after each move so a held stick steps only once; cleared only when both axes come back
    /// inside ±0.5.
    /// </summary>
    private bool LimitedStick;

    void OnEnable()
    {
        if (Poisontier == null)
        {
            Invent = ManagerScr.PlayerS.GetComponent<PlayerInventory>();
            Cartera = ManagerScr.PlayerS.GetComponent<PlayerPurseScript>();
            Poisontier = ManagerScr.PlayerS.GetComponent<PotionHandlerScript>();
        }
        
        Purchased = false;

        // Computed here so the first OnGUI after enabling already has a matrix, before any Update
        // runs.
        ManagerScr.Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

        // Both alphas start at 0, so every opening fades in from fully transparent.
        BgGuiColor.a = 0;
        ObjtsGuiColor.a = 0;
        CurrCoin = 0;

        // Schedules the first coin change one interval ahead; otherwise the time left from the
        // last visit would already have passed and the coin would flip on the first frame.
        Values[4].ParamValue = Time.time + Values[5].ParamValue;

        // Every option count opens on the first offer.
        switch (OptionsAmount)
        {
            case AvailableOptions.One:
                CurrSelection = Selections.FirstSelection;
                break;
            case AvailableOptions.Two:
                CurrSelection = Selections.FirstSelection;
                break;
            case AvailableOptions.Three:
                CurrSelection = Selections.FirstSelection;
                break;
        }

        CurrState = Staters.BgFadingIn;
    }

    void OnGUI()
    {
        UberGuiM();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Draws the dimming filter first under the identity matrix so it covers the whole real screen,
    /// then switches to Matrixt and ObjtsGuiColor, whose alpha carries the icon fade for everything
    /// drawn after it.
    /// </summary>
    private void UberGuiM()
    {
        GUI.depth = GuiDepth;

        GUI.matrix = Matrix4x4.identity;

        GUI.color = BgGuiColor;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BgFilter);

        GUI.matrix = Matrixt;

        GUI.color = ObjtsGuiColor;

        // The fade states draw the frame with no highlight, texts, price or money. Selecting and
        // Buying add those. Call order sets layering: squares, lines, icons, texts, coin, price,
        // mask, money, and the input hints on top.
        switch (CurrState)
        {
            case Staters.BgFadingIn:
                break;
            case Staters.IconsFadingIn:
                SquaresDrawingM(Selections.None);
                LinesDrawingM();
                SelectionsDrawingM(Selections.None);
                CoinDrawingM();
                MaskIconDrawerM();
                OtherSpritesDrawingM();
                break;
            case Staters.Selecting:
                SquaresDrawingM(CurrSelection);
                LinesDrawingM();
                SelectionsDrawingM(CurrSelection);
                OverheadTextDrawingM();
                BottomTextDrawingSelectM();
                CoinDrawingM();
                PriceDrawingDrawingM();
                MaskIconDrawerM();
                PlayerMoneyDrawerM();
                OtherSpritesDrawingM();
                break;
            case Staters.Buying:
                SquaresDrawingM(CurrSelection);
                LinesDrawingM();
                SelectionsDrawingM(CurrSelection);
                OverheadTextDrawingM();
                BottomTextDrawingSelectM();
                CoinDrawingM();
                PriceDrawingDrawingM();
                MaskIconDrawerM();
                PlayerMoneyDrawerM();
                OtherSpritesDrawingM();
                break;
            case Staters.IconsFadingOut:
                SquaresDrawingM(Selections.None);
                LinesDrawingM();
                SelectionsDrawingM(Selections.None);
                CoinDrawingM();
                MaskIconDrawerM();
                OtherSpritesDrawingM();
                break;
            case Staters.BgFadingOut:
                break;
        }
    }

    //Gui Drawings

    private void OtherSpritesDrawingM()
    {
        // Every input type except MouseAndKey gets the controller hints.
        switch(ManagerScr.Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                ListDrawerM(KeyboardSprites);
                break;
            default:
                ListDrawerM(ControllerSprites);
                break;
        }
    }

    private void ListDrawerM(List<IconAndRectBuild> DrawList)
    {
        if(DrawList.Count > 0)
        {
            for(int i = 0; i < DrawList.Count; i++)
            {
                if(DrawList[i].Texturer != null)
                {
                    GUI.DrawTexture(DrawList[i].Recter, DrawList[i].Texturer);
                }
            }
        }
    }

    private void PlayerMoneyDrawerM()
    {
        // Amounts above 9999 are shown as the style's ParamText followed by the amount in
        // brackets, e.g. 12000 gives ParamText + " (12000)"; 500 shows as "500".
        if(Cartera.PlayerMoney > 9999)
        {
            GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(PlayerMoneyStyle.DrawRect), PlayerMoneyStyle.ParamText + " (" + Cartera.PlayerMoney.ToString() + ")", PlayerMoneyStyle.TextStyle);
        }
        else
        {
            GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(PlayerMoneyStyle.DrawRect), Cartera.PlayerMoney.ToString(), PlayerMoneyStyle.TextStyle);
        }
        
    }

    private void MaskIconDrawerM()
    {
        GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(MaskIcon.Recter), MaskIcon.Texturer);
    }

    /// <summary>
    /// Chooses the text and style for the current offer's price. Only the first offer, and only
    /// when it is a PotionRefill, checks fullness. A non-empty Unavailable replaces the price.
    /// Otherwise the price uses style 0 when affordable and style 1 when not; e.g. price 50 with 30
    /// coins uses style 1.
    /// </summary>
    private void PriceDrawingDrawingM()
    {
        int ParamPrice = 0;
        string Unavailable = "";

        switch (CurrSelection)
        {
            case Selections.FirstSelection:
                if(FirstSelectionAction == SelectionActions.PotionRefill)
                {
                    if(Invent != null)
                    {
                        // Potions are counted as inventory id 0, the same id ProcessBuyM adds on a
                        // refill, and are compared against the PotionHandlerScript on the
                        // inventory's own object.
                        if(Invent.CheckHowManyOfId(0) >= Invent.gameObject.GetComponent<PotionHandlerScript>().MaxPotions)
                        {
                            Unavailable = "Full Potions";
                        }
                        else
                        {
                            ParamPrice = FirstSelectionPrice;
                        }
                    }
                    else
                    {
                        ParamPrice = FirstSelectionPrice;
                    }
                }
                else
                {
                    ParamPrice = FirstSelectionPrice;
                }
                
                break;
            case Selections.SecondSelection:
                ParamPrice = SecondSelectionPrice;
                break;
            case Selections.ThirdSelection:
                ParamPrice = ThirdSelectionPrice;
                break;
        }

        if(Unavailable != "")
        {
            GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinStyles[0].DrawRect), Unavailable, CoinStyles[0].TextStyle);
        }
        else if(Cartera.PlayerMoney >= ParamPrice)
        {
            GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinStyles[0].DrawRect), ParamPrice.ToString(), CoinStyles[0].TextStyle);
        }
        else
        {
            GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinStyles[0].DrawRect), ParamPrice.ToString(), CoinStyles[1].TextStyle);
        }
    }

    private void CoinDrawingM()
    {
        // The rect always comes from entry 0, so all frames share one position and only the
        // texture changes with CurrCoin.
        GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(CoinIcons[0].Recter), CoinIcons[CurrCoin].Texturer);
    }

    private void BottomTextDrawingSelectM()
    {
        switch (CurrSelection)
        {
            case Selections.FirstSelection:
                BottomTextDrawM(Texters[3].ParamText, Texters[4].ParamText);
                break;
            case Selections.SecondSelection:
                BottomTextDrawM(Texters[5].ParamText, Texters[6].ParamText);
                break;
            case Selections.ThirdSelection:
                BottomTextDrawM(Texters[7].ParamText, Texters[8].ParamText);
                break;
        }
    }

    /// <summary>
    /// Two non-empty lines each get their own rect. If one line is empty, the other is drawn in the
    /// rect RectsHalferM makes from both rects. If both are empty, nothing is drawn. Texters[3]'s
    /// style is used for either line.
    /// </summary>
    private void BottomTextDrawM(string Liner1, string Liner2)
    {
        if(Liner1.Length > 0 && Liner2.Length > 0)
        {
            GUI.Label(Texters[3].DrawRect, Liner1, Texters[3].TextStyle);
            GUI.Label(Texters[4].DrawRect, Liner2, Texters[3].TextStyle);
        }
        else if(Liner1.Length <= 0 && Liner2.Length > 0)
        {
            GUI.Label(ManagerScr.Trackingtong.RectsHalferM(Texters[3].DrawRect, Texters[4].DrawRect), Liner2, Texters[3].TextStyle);
        }
        else if(Liner1.Length > 0 && Liner2.Length <= 0)
        {
            GUI.Label(ManagerScr.Trackingtong.RectsHalferM(Texters[3].DrawRect, Texters[4].DrawRect), Liner1, Texters[3].TextStyle);
        }
    }

    /// <summary>
    /// Only the heading text changes per offer; rect and style always come from entry 0.
    /// </summary>
    private void OverheadTextDrawingM()
    {
        switch (CurrSelection)
        {
            case Selections.FirstSelection:
                GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(Texters[0].DrawRect), Texters[0].ParamText, Texters[0].TextStyle);
                break;
            case Selections.SecondSelection:
                GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(Texters[0].DrawRect), Texters[1].ParamText, Texters[0].TextStyle);
                break;
            case Selections.ThirdSelection:
                GUI.Label(ManagerScr.Trackingtong.CenteredRectTurnerM(Texters[0].DrawRect), Texters[2].ParamText, Texters[0].TextStyle);
                break;
        }
    }

    /// <summary>
    /// One offer draws icon 6's texture in entry 7's rect. Two offers use the rects RectsHalferM
    /// makes from 6/7 and 7/8. Three offers use each icon's own rect. This matches the square
    /// layout in SquaresDrawingM.
    /// </summary>
    private void SelectionsDrawingM(Selections ChooseSelection)
    {
        switch (OptionsAmount)
        {
            case AvailableOptions.One:
                DrawSelectionIcon(DrawObjts[6].Texturer, DrawObjts[7].Recter, ChooseSelection, Selections.FirstSelection);
                break;
            case AvailableOptions.Two:
                DrawSelectionIcon(DrawObjts[6].Texturer, ManagerScr.Trackingtong.RectsHalferM(DrawObjts[6].Recter, DrawObjts[7].Recter), ChooseSelection, Selections.FirstSelection);
                DrawSelectionIcon(DrawObjts[7].Texturer, ManagerScr.Trackingtong.RectsHalferM(DrawObjts[7].Recter, DrawObjts[8].Recter), ChooseSelection, Selections.SecondSelection);
                break;
            case AvailableOptions.Three:
                DrawSelectionIcon(DrawObjts[6].Texturer, DrawObjts[6].Recter, ChooseSelection, Selections.FirstSelection);
                DrawSelectionIcon(DrawObjts[7].Texturer, DrawObjts[7].Recter, ChooseSelection, Selections.SecondSelection);
                DrawSelectionIcon(DrawObjts[8].Texturer, DrawObjts[8].Recter, ChooseSelection, Selections.ThirdSelection);
                break;
        }
    }

    /// <summary>
    /// Offsets are added before centring, e.g. a rect at (100, 200) with Values[0] = 0 and
    /// Values[1] = -10 draws the selected icon at (100, 190). Passing Selections.None offsets every
    /// icon by Values[2] and Values[3].
    /// </summary>
    private void DrawSelectionIcon(Texture2D DrawIcon, Rect DrawRect, Selections CompareSelection, Selections ThisSelection)
    {
        if (CompareSelection == ThisSelection)
        {
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(new Rect(DrawRect.x + Values[0].ParamValue, DrawRect.y + Values[1].ParamValue, DrawRect.width, DrawRect.height)), DrawIcon);
        }
        else
        {
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(new Rect(DrawRect.x + Values[2].ParamValue, DrawRect.y + Values[3].ParamValue, DrawRect.width, DrawRect.height)), DrawIcon);
        }
    }

    /// <summary>
    /// Lines follow the icon fade but never exceed Values[9]: with Values[9] = 0.4, icon alpha 0.2
    /// draws them at 0.2 and icon alpha 0.8 draws them at 0.4. GUI.color is then restored so later
    /// elements keep the full fade.
    /// </summary>
    private void LinesDrawingM()
    {
        if(ObjtsGuiColor.a <= Values[9].ParamValue)
        {
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(DrawObjts[4].Recter), DrawObjts[4].Texturer);
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(DrawObjts[5].Recter), DrawObjts[5].Texturer);

        }
        else
        {
            GUI.color = new Color(ObjtsGuiColor.r, ObjtsGuiColor.g, ObjtsGuiColor.b, Values[9].ParamValue);
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(DrawObjts[4].Recter), DrawObjts[4].Texturer);
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(DrawObjts[5].Recter), DrawObjts[5].Texturer);
            GUI.color = ObjtsGuiColor;
        }
    }

    //Space/Square Drawers

    private void SquaresDrawingM(Selections ChooseSelection)
    {
        switch (OptionsAmount)
        {
            case AvailableOptions.One:
                DrawItemSquareM(DrawObjts[1].Recter, ChooseSelection, Selections.FirstSelection);
                break;
            case AvailableOptions.Two:
                DrawItemSquareM(ManagerScr.Trackingtong.RectsHalferM(DrawObjts[0].Recter, DrawObjts[1].Recter), ChooseSelection, Selections.FirstSelection);
                DrawItemSquareM(ManagerScr.Trackingtong.RectsHalferM(DrawObjts[1].Recter, DrawObjts[2].Recter), ChooseSelection, Selections.SecondSelection);
                break;
            case AvailableOptions.Three:
                DrawItemSquareM(DrawObjts[0].Recter, ChooseSelection, Selections.FirstSelection);
                DrawItemSquareM(DrawObjts[1].Recter, ChooseSelection, Selections.SecondSelection);
                DrawItemSquareM(DrawObjts[2].Recter, ChooseSelection, Selections.ThirdSelection);
                break;
        }
    }

    /// <summary>
    /// The selected slot uses DrawObjts[3]'s texture and all others use DrawObjts[0]'s;
    /// Selections.None matches no slot.
    /// </summary>
    private void DrawItemSquareM(Rect DrawRect, Selections CompareSelection, Selections ThisSelection)
    {
        if(CompareSelection == ThisSelection)
        {
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(DrawRect), DrawObjts[3].Texturer);
        }
        else
        {
            GUI.DrawTexture(ManagerScr.Trackingtong.CenteredRectTurnerM(DrawRect), DrawObjts[0].Texturer);
        }
    }

    //Uber Methods

    private void UberM()
    {
        ManagerScr.Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        // The coin animation runs in every state, including the fades.
        CoinSwitchingM();

        // Each state method moves its fade at most one step per frame and sets the next state
        // itself once the fade reaches its target.
        switch (CurrState)
        {
            case Staters.BgFadingIn:
                FadingInM();
                break;
            case Staters.IconsFadingIn:
                IconsFadingInM();
                break;
            case Staters.Selecting:
                SelectingM();
                break;
            case Staters.IconsFadingOut:
                IconsFadingOutM();
                break;
            case Staters.BgFadingOut:
                FadingOutM();
                break;
        }
    }

    /// <summary>
    /// Example with four frames: CurrCoin 3 goes back to 0. The next time is measured from now, so
    /// at most one frame advances per Update even after a long pause.
    /// </summary>
    private void CoinSwitchingM()
    {
        if (Time.time > Values[4].ParamValue)
        {
            if (CurrCoin >= CoinIcons.Count - 1)
            {
                CurrCoin = 0;
            }
            else
            {
                CurrCoin += 1;
            }

            Values[4].ParamValue = Time.time + Values[5].ParamValue;
        }
    }

    private void SelectingM()
    {
        float RightStickHor = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x;
        float RightStickVer = NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;

        //      (-0,5 0,5)         |                     (0,5, 0,5)        
        //----------------------------o------------------------------------
        //          (-0,5 -0,5)      |             (0,5 -0,5)              

        if (RightStickHor > -0.5f && RightStickHor < 0.5f && RightStickVer > -0.5f && RightStickVer < 0.5f)
        {
            if (LimitedStick == true)
            {
                LimitedStick = false;
            }
        }

        // Right is tested before left; both can't fire in one frame, since x can't be both ≥ 0.5
        // and ≤ -0.5.
        if (LimitedStick == false)
        {
            if (RightStickHor >= 0.5f)
            {
                MoveRightM(CurrSelection);
            }

            if (RightStickHor <= -0.5f)
            {
                MoveLeftM(CurrSelection);
            }
        }

        // PcController buys on button 0, and MouseAndKey buys on button 2 or button 0; both
        // require the two universal limiters to be false. Any other input type can't buy from
        // here.
        switch (ManagerScr.Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:

                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") && NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
                {
                    ProcessBuyM();
                }

                break;
            case Explore_Movement.InputType.MouseAndKey:

                // Button 0 is ignored while the S key is held.
                if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") && !Keyboard.current.sKey.isPressed)))
                {
                    if (NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false && NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false)
                    {
                        ProcessBuyM();
                    }
                }

                break;
        }
            
        

        // Closing works in every input type and ignores the limiters. It plays the closing sound
        // and starts the icon fade-out, which leads to the background fade and finally disables
        // the component.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") || Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
            CurrState = Staters.IconsFadingOut;
        }
    }

    /// <summary>
    /// Copies the current offer's price, id and action. Money is taken only when the action reports
    /// that something was added. So an unaffordable price, a full potion refill, or an action with
    /// no case here costs nothing and plays no sound.
    /// </summary>
    private void ProcessBuyM()
    {
        int DaPrice = 0;
        int DaId = 0;
        SelectionActions DaAction = SelectionActions.Null;

        switch (CurrSelection)
        {
            case Selections.FirstSelection:
                DaPrice = FirstSelectionPrice;
                DaId = FirstSelectionId;
                DaAction = FirstSelectionAction;

                break;
            case Selections.SecondSelection:
                DaPrice = SecondSelectionPrice;
                DaId = SecondSelectionId;
                DaAction = SecondSelectionAction;

                break;
            case Selections.ThirdSelection:
                DaPrice = ThirdSelectionPrice;
                DaId = ThirdSelectionId;
                DaAction = ThirdSelectionAction;

                break;
        }

        if(Cartera.PlayerMoney >= DaPrice)
        {
            bool BuyingBought = false;

            switch (DaAction)
            {
                case SelectionActions.PotionRefill:
                    int TempAmount = Invent.CheckHowManyOfId(0);
                    if (TempAmount < Invent.gameObject.GetComponent<PotionHandlerScript>().MaxPotions)
                    {
                        // A refill tops up to the maximum for one price: MaxPotions 5 while
                        // holding 2 adds three id-0 items.
                        TempAmount = Invent.gameObject.GetComponent<PotionHandlerScript>().MaxPotions - TempAmount;

                        for(int i = 0; i< TempAmount; i++)
                        {
                            Invent.InventoryAdderNoLetterMethod(0);
                        }

                        BuyingBought = true;
                    }
                    
                    break;
                case SelectionActions.ItemPurchase:
                    // Item purchases have no stock or duplicate check; every buy adds another
                    // DaId.
                    Invent.InventoryAdderNoLetterMethod(DaId);
                    BuyingBought = true;
                    break;
                case SelectionActions.UpgradePurchase:
                    break;
            }

            if (BuyingBought)
            {
                Purchased = true;
                Cartera.PlayerMoney -= DaPrice;

                ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
            }
        }
    }

    /// <summary>
    /// With three offers, left steps backwards and wraps from the first to the third. With two, it
    /// just toggles. With one, the selection stays, but the sound still plays and the stick still
    /// locks.
    /// </summary>
    private void MoveLeftM(Selections Seleckt)
    {
        switch (OptionsAmount)
        {
            case AvailableOptions.One:
                break;
            case AvailableOptions.Two:
                switch (Seleckt)
                {
                    case Selections.FirstSelection:
                        CurrSelection = Selections.SecondSelection;
                        break;
                    case Selections.SecondSelection:
                        CurrSelection = Selections.FirstSelection;
                        break;
                }
                break;
            case AvailableOptions.Three:
                switch (Seleckt)
                {
                    case Selections.FirstSelection:
                        CurrSelection = Selections.ThirdSelection;
                        break;
                    case Selections.SecondSelection:
                        CurrSelection = Selections.FirstSelection;
                        break;
                    case Selections.ThirdSelection:
                        CurrSelection = Selections.SecondSelection;
                        break;
                }
                break;
        }

        ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
        LimitedStick = true;
    }

    /// <summary>
    /// With three offers, right steps forwards and wraps from the third to the first; with two, it
    /// toggles just as MoveLeftM does.
    /// </summary>
    private void MoveRightM(Selections Seleckt)
    {
        switch (OptionsAmount)
        {
            case AvailableOptions.One:
                break;
            case AvailableOptions.Two:
                switch (Seleckt)
                {
                    case Selections.FirstSelection:
                        CurrSelection = Selections.SecondSelection;
                        break;
                    case Selections.SecondSelection:
                        CurrSelection = Selections.FirstSelection;
                        break;
                }
                break;
            case AvailableOptions.Three:
                switch (Seleckt)
                {
                    case Selections.FirstSelection:
                        CurrSelection = Selections.SecondSelection;
                        break;
                    case Selections.SecondSelection:
                        CurrSelection = Selections.ThirdSelection;
                        break;
                    case Selections.ThirdSelection:
                        CurrSelection = Selections.FirstSelection;
                        break;
                }
                break;
        }

        ManagerScr.Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
        LimitedStick = true;
    }

    //GuiIcon Fadings

    private void IconsFadingOutM()
    {
        // Alpha falls by Values[7] per second; the last step may go just below 0, which ends the
        // state on the next frame.
        if(ObjtsGuiColor.a > 0.0f)
        {
            ObjtsGuiColor.a -= Values[7].ParamValue * Time.deltaTime;
        }
        else
        {
            CurrState = Staters.BgFadingOut;
        }
    }

    private void FadingOutM()
    {
        if (BgGuiColor.a > 0.0f)
        {
            BgGuiColor.a -= Values[7].ParamValue * Time.deltaTime;
        }
        else
        {
            // Disabling stops both Update and OnGUI; the next enable restarts at BgFadingIn.
            enabled = false;
        }
    }

    private void IconsFadingInM()
    {
        // With Values[7] = 2, the icons take about half a second to go from 0 to 1.
        if (ObjtsGuiColor.a < 1.0f)
        {
            ObjtsGuiColor.a += Values[7].ParamValue * Time.deltaTime;
        }
        else
        {
            CurrState = Staters.Selecting;
        }
    }

    private void FadingInM()
    {
        // The background stops at Values[6] rather than 1; e.g. target 0.6 at rate 2 takes about
        // 0.3 seconds.
        if(BgGuiColor.a < Values[6].ParamValue)
        {
            BgGuiColor.a += Values[7].ParamValue * Time.deltaTime;
        }
        else
        {
            CurrState = Staters.IconsFadingIn;
        }
    }
}
