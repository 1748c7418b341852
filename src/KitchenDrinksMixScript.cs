/*
 * Runs a three-slot drink-mixing minigame at a trigger zone: Update drives a state machine and
 * OnGUI draws it. Once the player object is found, OverControlMethod dispatches on
 * CurrKitchenState each frame. Inactive waits for an interaction, and Active moves a cursor over
 * an ingredient grid and fills Mix. Mixing shakes the mixer, MixLeaving and DrinkEntering slide
 * graphics, DrinkHolding waits, and Talking adds the cocktail and opens its dialog before
 * returning to Inactive. Timers and offsets live in the shared Values list, which the state
 * methods write and the drawing methods read. The machine only advances while the player holds
 * fewer cocktails than MaxAllowedDrinks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Must sit on an object with a trigger Collider and a DialogScript, since Start, the talking step
/// and the dialog checks fetch both with GetComponent.
/// </summary>
public class KitchenDrinksMixScript : MonoBehaviour
{

            /// <summary>
            /// Ingredient titles and texts, indexed in enum order from Rum at 0 to Cola at 7; for
            /// OrangeJuice only the Text of entry 6 is read, because its name is written out as two
            /// fixed lines.
            /// </summary>
            public List<StringsBuilder> ItemsStrings = new List<StringsBuilder>();

            /// <summary>
            /// Recipes are checked in list order by DrinkMixingMethod, and the last entry is taken
            /// whenever no earlier recipe matches, so it acts as the fallback drink. Each DrinkIcon
            /// is loaded in Start from the Cocktail name.
            /// </summary>
            public List<CocktailsBuilder> Cocktails = new List<CocktailsBuilder>();

            /// <summary>
            /// Sounds by index: 0 on opening the table, 1 on leaving it, 2 on each cursor move, 3
            /// to 10 for Beer, Rum, Vodka, Tequila, Salt, Lime, Cola and OrangeJuice, 11 when
            /// mixing starts and 12 when the drink finishes sliding in.
            /// </summary>
            public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

            //PLayer Pref Checker

            public PrefsBuilderScript ClearedBlowie;

            public PrefsBuilderScript IntoxicatedBlowie;

            //Blow warp


            public GameObject ThirdFloorWarp;



            //Gui Bits...((Gui)Drinks Mixer))

            public Texture2D[] GuiElements;//0=GuiMixFull, 1 = Checkmark, 2 = Button, 3 = Mixbubbles, 4 = Rum, 5 = Vodka, 6 = Tequila, 7 = Beer, 8 = Salt, 9 = Lime, 10 = OrangeJuice, 11 = Cola, 12 = MixScreen, 13 = Crouch, 14 = ControllerX
            /// <summary>
            /// Indexes 5 to 12 follow ingredient order, so an ingredient's rect is its enum value
            /// plus 4. ItemsDrawMethod uses 13 for the prompt shown on the Mix button and 14 for
            /// the prompt shown on an ingredient.
            /// </summary>
            public Rect[] BaseGuiRects;//0=MixingTable, 1 = M1, 2 = M2, 3 = M3, 4 = Mixbubbles, 5 = RumRect, 6 = VodkaRect, 7 = TequilaRect, 8 = BeerRect, 9 = SaltRect, 10 = LimeRect, 11 = OrangeJuiceRect, 12 = ColaRect, 13 = Crouch, 14 = ControllerX
            /// <summary>
            /// Highlight rects for the cursor, indexed by ingredient enum value minus one, so Rum
            /// uses 0 and Cola 7; None and Mix draw no highlight.
            /// </summary>
            public Rect[] ButtonsRects;//0, 1, 2, 3, 4, 5, 6, 7
            /// <summary>
            /// Places an ingredient's icon in the first mix slot, indexed like ButtonsRects by enum
            /// value minus one. SlotRects2 and SlotRects3 do the same for slots two and three, so
            /// each slot can place each icon differently.
            /// </summary>
            public Rect[] SlotRects1;//0, 1, 2, 3, 4, 5, 6, 7
            public Rect[] SlotRects2;//0, 1, 2, 3, 4, 5, 6, 7
            public Rect[] SlotRects3;//0, 1, 2, 3, 4, 5, 6, 7

            public Rect[] StringRects;//0 = rum, 1 = vodka, 2 = tequila, 3 = beer, 4 = salt, 5 = Lime, 6 = OrangeJuice, 7 = juice, 8 = cola

            /// <summary>
            /// Style 0 is used for one-line ingredient names and style 1 for the two-line orange
            /// juice name.
            /// </summary>
            public GUIStyle[] LetterStyles;//0, 1, 

            /// <summary>
            /// OnGUI reads this to choose what to draw; Inactive and Talking draw nothing.
            /// </summary>
            public KitchenStates CurrKitchenState;

            /// <summary>
            /// Cursor position on the mixing table: None before the first move, an ingredient, or
            /// Mix for the mix button, which stays selected only while slot 0 holds something.
            /// </summary>
            public KitchenItems CurrSelection;

            /// <summary>
            /// Three ingredient slots filled front to back; slot 0 accepts only Rum, Vodka, Tequila
            /// or Beer, and None marks an empty slot. The code reads indexes 0 to 2 directly and
            /// MixAdderMethod skips arrays of four or more, so the array needs exactly three
            /// entries.
            /// </summary>
            public KitchenItems[] Mix;
            /// <summary>
            /// Index into Cocktails picked by DrinkMixingMethod and read by the drink drawing
            /// methods.
            /// </summary>
            private int FinalDrinkNumb;

            /// <summary>
            /// Explorer, Pinventory, Amminator and PlayerS are found at run time: Update fills
            /// Explorer and PlayerS, then OverControlMethod takes the other two from PlayerS.
            /// </summary>
            private Explore_Movement Explorer;

            private PlayerInventory Pinventory;

            private tk2dSpriteAnimator Amminator;

            private GameObject PlayerS;

            /// <summary>
            /// Shown while the player stands in the trigger with the table closed, and hidden
            /// otherwise through ActionIconEnabler.
            /// </summary>
            public GameObject ActionIcon;

            /// <summary>
            /// Name of the clip played on the player's sprite animator when mixing starts.
            /// </summary>
            public string MixingAnim;

            /// <summary>
            /// True while a Player-tagged collider overlaps this trigger.
            /// </summary>
            private bool PlayerHere;

            /// <summary>
            /// Screen-scaling matrix rebuilt by ScreenMatrixAdjuster on every draw pass.
            /// </summary>
            private Matrix4x4 Matrixt;

            private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

            /// <summary>
            /// Item id of the chosen cocktail; TalkingKitchenMethod adds it to the inventory and
            /// also subtracts 12 from it to pick the Dialogs entry.
            /// </summary>
            private int IdToAdd;

            /// <summary>
            /// With a limit of 1, a single cocktail in the inventory is enough to lock the table.
            /// </summary>
            private int MaxAllowedDrinks = 1;
            /// <summary>
            /// Cocktail count as returned by the inventory each frame.
            /// </summary>
            private int PlayerHasDrinks;

            /// <summary>
            /// Set once the post-drink dialog starts. While it is set, the first frame that finds
            /// DialogScript disabled may activate ThirdFloorWarp, and then it is cleared.
            /// </summary>
            public bool InactiveDialogWaiting;

            /// <summary>
            /// False until MixingStateMethod has started the animation and sound for the current
            /// mix; reset when the drink is handed over.
            /// </summary>
            private bool Mixed;

            /// <summary>
            /// Latch for the back button: set on press and cleared on release, so a press acts once
            /// until the button is let go.
            /// </summary>
            private bool LimitedDel;

            private bool LimitedAccept;

            /// <summary>
            /// Latch for directional input: set when the cursor moves and cleared only once the
            /// stick returns inside the ±0.5 dead zone, so one push moves one step.
            /// </summary>
            private bool LimitedStick;

            /// <summary>
            /// Lefter and Dupper record which of the four ingredient columns the cursor last stood
            /// in, so moving up or down off the Mix button returns to that column. Lefter is true
            /// for the spirits and beer, and Dupper for the Rum/Tequila and Lime/Cola columns.
            /// </summary>
            private bool Lefter;

            private bool Dupper;

            /// <summary>
            /// Dialog sets indexed by cocktail item id minus 12. For example, IdToAdd 14 reads
            /// Dialogs[2], so the list order must follow the item ids.
            /// </summary>
            public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

            /// <summary>
            /// Scratch name strings refilled on each draw pass for the current selection and
            /// blanked for None and Mix.
            /// </summary>
            public string[] ItemNamer;

            public string[] ItemDescr;

            /// <summary>
            /// Shared settings and timers by index: 0 end time, 1 start time, 2 current time, 3
            /// shake amplitude, 4 current shake offset, 5 mix duration, 6 slide offset, 7 slide
            /// step per frame, 8 hold duration, 9 slide distance, 10 name label offset, 11 alpha
            /// for mixer icons while slot 0 is empty, 12 extra drink icon width.
            /// </summary>
            public List<FloatsBuilder> Values = new List<FloatsBuilder>();

            /// <summary>
            /// Pixels the selected ingredient icon is raised above its resting rect.
            /// </summary>
            private float SelectUpper = 3f;

            /// <summary>
            /// Maps mix progress from 0 to 1 to a factor on the shake amplitude in Values[3].
            /// </summary>
            public AnimationCurve ShakeCurve;

            /// <summary>
            /// Mixer texture and rect; the rect also anchors the drink icon and name drawn after
            /// mixing.
            /// </summary>
            public IconAndRectBuild GuiMixer;

            /// <summary>
            /// Style for the cocktail name shown under the finished drink.
            /// </summary>
            public GUIStyle DrinkNameStyle;

    /// <summary>
    /// After an interaction the states are visited in this order: Inactive, Active, Mixing,
    /// MixLeaving, DrinkEntering, DrinkHolding, Talking, then back to Inactive. Active can also
    /// return straight to Inactive when the player backs out with an empty mix.
    /// </summary>
    public enum KitchenStates
            {
                Inactive, 
                Active, 
                Mixing, 
                Talking,
                MixLeaving,
                DrinkEntering,
                DrinkHolding
            }

            /// <summary>
            /// Rum through Cola are ingredients; None and Mix are cursor states only. Ingredient
            /// values drive index math: value minus one picks ButtonsRects and SlotRects, value
            /// plus three picks the GuiElements icon, and value plus four the BaseGuiRects entry.
            /// For example, Tequila is 3, so it uses rect 2, icon 6 and base rect 7.
            /// </summary>
            public enum KitchenItems
            { 
                None, 
                Rum, 
                Vodka, 
                Tequila, 
                Beer, 
                Salt, 
                Lime, 
                OrangeJuice, 
                Cola, 
                Mix
            }

    /// <summary>
    /// Flags the player's arrival; any other tag is ignored.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {

        if (Detektor.gameObject.tag == "Player")
        {
            if (!PlayerHere)
            {
                PlayerHere = true;
            }
        }
    }

    /// <summary>
    /// Keeps PlayerHere true for the whole overlap, independent of the enter event.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {

        if (Detektor.gameObject.tag == "Player")
        {
            if (!PlayerHere)
            {
                PlayerHere = true;
            }
        }
    }

    /// <summary>
    /// Clears the flag when the player walks out, which hides the action icon on the next Inactive
    /// frame.
    /// </summary>
    private void OnTriggerExit(Collider Detektor)
    {

        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerHere)
            {
                PlayerHere = false;
            }
        }
    }

    

    /// <summary>
    /// Loads each cocktail's icon. If the cleared preference already holds its target value, it
    /// shuts the table down: collider off, icon hidden and this component disabled, so Update and
    /// OnGUI stop.
    /// </summary>
    void Start()
    {
            InactiveDialogWaiting = false;

            for (int y = 0; y < Cocktails.Count; y++)
            {
                // Loads from a Resources path built from the cocktail name; a missing asset leaves
                // DrinkIcon null.
                Cocktails[y].DrinkIcon = (Texture2D)Resources.Load("Item Icons/" + Cocktails[y].Cocktail);
            }


            CurrKitchenState = KitchenStates.Inactive;
            // PlayerPrefs.GetInt returns 0 for an unknown key, so a PrefValue of 0 would match
            // before anything is saved.
            if(PlayerPrefs.GetInt(ClearedBlowie.PrefName)== ClearedBlowie.PrefValue)
            {
                // Turning off the collider stops trigger events, and PlayerHere is cleared before
                // hiding the icon so the flag agrees with the hidden icon.
                GetComponent<Collider>().enabled = false;
                PlayerHere = false;
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                this.enabled = false;
            }

    }

        /// <summary>
        /// Until the player object is found, each frame retries the lookup; afterwards all
        /// per-frame logic goes through OverControlMethod.
        /// </summary>
        void Update()
        {
            if (PlayerS == null)
            {
                Explorer = Trackingtong.ExploreFiller(Explorer);
                PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            }
            else
            {
                OverControlMethod();
            }
        }


        

        /// <summary>
        /// On the first frame after PlayerS is found it only fetches the player's animator and
        /// inventory. After that it runs the talking step and counts the player's cocktails. Below
        /// the limit it dispatches on the state; at the limit it only watches for the dialog to end
        /// and keeps the action icon hidden.
        /// </summary>
        private void OverControlMethod()
        {
            

                // Both components come from PlayerS itself, so the player object must carry them.
                if (Pinventory == null)
                {
                   Amminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Pinventory = PlayerS.GetComponent<PlayerInventory>();
            }
                else
                {
                    // Handled before the count below, so the cocktail TalkingKitchenMethod adds is
                    // counted in this same frame and the table locks at once.
                    if(CurrKitchenState == KitchenStates.Talking)
                    {
                    	Trackingtong.KeepPlayerIdleAndStaticM();
                    	TalkingKitchenMethod();
                    }


                    PlayerHasDrinks = Pinventory.CheckHowManyOfType(ItemAspects.ItemType.Cocktail, PlayerHasDrinks);
                    // With the limit of 1, zero cocktails runs the state machine and one or more
                    // takes the else branch.
                    if (PlayerHasDrinks < MaxAllowedDrinks)
                    {
                        switch (CurrKitchenState)
                        {
                            default:
                                {

                                    break;
                                }
                            case KitchenStates.Inactive:
                                {
                                    InactiveKitchenMethod();
                                    break;
                                }
                            case KitchenStates.Active:
                                {
                                    ActiveKitchenMethod();
                                
                                    break;
                                }
                            case KitchenStates.Mixing:
                                {

                                    MixingStateMethod();
                                    break;
                                }

                            case KitchenStates.MixLeaving:
                                {
                                    // The slide and hold states keep the player idle and still
                                    // after their step, so the player stays put while the graphics
                                    // animate.
                                    MixerLeavingM();

                                    Trackingtong.KeepPlayerIdleAndStaticM();
                                    break;
                                }

                            case KitchenStates.DrinkEntering:
                                {
                                    DrinkEnteringM();
                                    
                                    Trackingtong.KeepPlayerIdleAndStaticM();
                                    break;
                                    
                                }

                            case KitchenStates.DrinkHolding:
                                {
                                    
                                    DrinkHoldingM();
                                    Trackingtong.KeepPlayerIdleAndStaticM();

                                    break;
                                }

                            case KitchenStates.Talking:
                                {
                                    break;
                                }
                        }
                    }
                    else
                    {
                    	// Same end-of-dialog handling as InactiveKitchenMethod; it is needed here
                    	// because the state switch no longer runs once the player holds a
                    	// cocktail.
                    	if((InactiveDialogWaiting)&&(!GetComponent<DialogScript>().enabled))
                        {
                            
                            if(PlayerPrefs.GetInt(ClearedBlowie.PrefName)!= ClearedBlowie.PrefValue)
                            {
                                ThirdFloorWarp.SetActive(true);
                            }
                            InactiveDialogWaiting = false;
                        }
                        Trackingtong.ActionIconEnabler(ActionIcon, false);
                    }
            }

        }

        private void KeepPlayerIdleAndHeldM()
        {

        }

        /// <summary>
        /// Hands the result over: points DialogScript at the cocktail's dialog set and enables it,
        /// empties the mix, adds the cocktail and returns to Inactive. InactiveDialogWaiting is set
        /// so the warp check waits for the dialog to close.
        /// </summary>
        private void TalkingKitchenMethod()
        {
        // For example, IdToAdd 13 gives index 1; ids below 12 or beyond the list fall outside
        // Dialogs.
        int NumbtoAdd = IdToAdd-12;

            GetComponent<DialogScript>().CombatDialog = false;

            GetComponent<DialogScript>().Dialogs = Dialogs[NumbtoAdd].Dialogs;

            GetComponent<DialogScript>().enabled = true;

            // Clearing Mixed lets the next mix start its animation again.
            Mixed = false;
            for (int k = 0; k < Mix.Length; k++)
            {
                // Every slot is cleared so the next visit starts with an empty mix.
                Mix[k] = KitchenItems.None;
            }
                Pinventory.InventoryAdderMethod(IdToAdd);
            InactiveDialogWaiting = true;
            CurrKitchenState = KitchenStates.Inactive;
        }

        /// <summary>
        /// Waits until the deadline DrinkEnteringM stored in Values[0]. For example, arriving at 10
        /// s with a hold of 2 s in Values[8] moves to Talking after 12 s, and UnlockTrophyM is
        /// called on that same frame.
        /// </summary>
        private void DrinkHoldingM()
        {
            Values[2].ParamValue = Time.time;

            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                Trackingtong.UnlockTrophyM(21);
                CurrKitchenState = KitchenStates.Talking;
            }
        }

        /// <summary>
        /// Slides the drink icon back up: Values[6] drops by Values[7] each frame, so the speed
        /// depends on frame rate. For example, from 90 with a step of 30 it takes three frames to
        /// reach 0. Once at or below 0, the hold timer starts and the reveal sound plays.
        /// </summary>
        private void DrinkEnteringM()
        {
            if (Values[6].ParamValue > 0)
            {
                Values[6].ParamValue -= Values[7].ParamValue;
            }
            else
            {
                Values[2].ParamValue = Time.time;
                Values[1].ParamValue = Values[2].ParamValue;

                // Values[1] and Values[2] both record the start; Values[0] becomes the time to
                // leave DrinkHolding.
                Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue;

                Trackingtong.PlayOneShotOnSecondary(AuClips[12].Clip);
                CurrKitchenState = KitchenStates.DrinkHolding;
            }
        }

        /// <summary>
        /// Slides the mixer down by Values[7] per frame from 0 until Values[6] reaches Values[9].
        /// The last step can overshoot: with a step of 30 and a limit of 100 it runs 0, 30, 60, 90,
        /// 120, and DrinkEntering then starts from 120.
        /// </summary>
        private void MixerLeavingM()
        {
            if (Values[6].ParamValue < Values[9].ParamValue)
            {
                Values[6].ParamValue += Values[7].ParamValue;
            }
            else
            {
                CurrKitchenState = KitchenStates.DrinkEntering;
            }
        }


        /// <summary>
        /// Idle state: finishes the wait for the post-drink dialog, resets the cursor, and opens
        /// the table when the player is inside the trigger and CheckIfCanInteract agrees.
        /// </summary>
        private void InactiveKitchenMethod()

        {
        // Once the dialog component is disabled, ThirdFloorWarp is activated unless the cleared
        // preference already matches, and the wait ends so this runs once per dialog.
        if((InactiveDialogWaiting) && (!GetComponent<DialogScript>().enabled))
            {
            
                if(PlayerPrefs.GetInt(ClearedBlowie.PrefName)!= ClearedBlowie.PrefValue)
                {
                    ThirdFloorWarp.SetActive(true);
                }
            
            InactiveDialogWaiting = false;
            }


            // Resets the cursor so a reopened table starts with nothing highlighted.
            if (CurrSelection != KitchenItems.None)
            {
                CurrSelection = KitchenItems.None;
            }



            if (Mix.Length > 0)
            {
                Mix.Initialize();
            }





            // Opening the table stops the player dead and moves the explorer to the Other state,
            // which ItemsSelectionMethod sets back to Exploring when the player leaves the table.
            if (PlayerHere)
            {
                if (Trackingtong.CheckIfCanInteract(Explorer))
                {
                    Explorer.MovementVector = Vector3.zero;
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;

                    Explorer.Over_State = Explore_Movement.Player_States.Other;
                    CurrKitchenState = KitchenStates.Active;
                    Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
                }


            }

        // Shows the action icon only while the player is in range.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        }

        /// <summary>
        /// Each active frame hides the action icon, then moves the cursor before handling buttons,
        /// so a press applies to the item the cursor reached this frame.
        /// </summary>
        private void ActiveKitchenMethod()
        {
        Trackingtong.ActionIconEnabler(ActionIcon, false);

        


        SelectionMethod();
        ItemsSelectionMethod();
        }

        /// <summary>
        /// Handles the back and accept buttons for the open table. Back removes the last filled
        /// slot, or closes the table when the mix is empty. Accept adds the selected ingredient, or
        /// starts mixing when Mix is selected.
        /// </summary>
        private void ItemsSelectionMethod()
        {
            // The Mix button cannot stay selected once slot 0 is empty, for example after the last
            // ingredient was removed.
            if (CurrSelection == KitchenItems.Mix)
            {
                if (Mix[0] == KitchenItems.None)
                {
                    CurrSelection = KitchenItems.None;
                }
            }



            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0", 4))
            {
                if (LimitedAccept)
                {
                    LimitedAccept = false;
                }
            }

            // Releasing the back button re-arms it.
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 1"))
            {
                if (LimitedDel)
                {
                    LimitedDel = false;
                }
            }


            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
            {
                if (!LimitedDel)
                {
                    LimitedDel = true;
                    if (Mix[0] != KitchenItems.None)
                    {
                        // Scans from slot 2 down so only the newest ingredient is removed; for
                        // example, Vodka, Lime, Salt becomes Vodka, Lime.
                        for (int k = 2; k >= 0; k--)
                        {
                            if (Mix[k] != KitchenItems.None)
                            {
                                Mix[k] = KitchenItems.None;
                                // Removing slot 0 empties the mix, so a cursor on a mixer moves to
                                // the base item in the same row: Salt and Lime go to Vodka,
                                // OrangeJuice and Cola to Beer.
                                if (k == 0)
                                {
                                    if ((CurrSelection == KitchenItems.Lime) || (CurrSelection == KitchenItems.Salt))
                                    {
                                        CurrSelection = KitchenItems.Vodka;
                                    }
                                    else
                                    {
                                        if ((CurrSelection == KitchenItems.OrangeJuice) || (CurrSelection == KitchenItems.Cola))
                                        {
                                            CurrSelection = KitchenItems.Beer;
                                        }
                                    }
                                }
                                break;
                            }
                        }

                        
                    }
                    else
                    {
                        // Backing out with nothing in the mix hands control back to the player and
                        // closes the table.
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                        CurrKitchenState = KitchenStates.Inactive;
                        Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
                    }

                    
                }
            }






            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
            {
                // Both shared input limiters on the listener must be clear before an accept
                // counts.
                if ((NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter == false) && (NewInputListenerTaltezoScr.Instance.UniversalInteractLimiter == false))
                {
                    if (!LimitedAccept)
                    {
                        switch (CurrSelection)
                        {
                            default:
                                {
                                    break;
                                }
                            case KitchenItems.Rum:
                                {
                                    MixAdderMethod(KitchenItems.Rum);
                                    break;
                                }

                            case KitchenItems.Vodka:
                                {
                                    MixAdderMethod(KitchenItems.Vodka);
                                    break;
                                }

                            case KitchenItems.Tequila:
                                {
                                    MixAdderMethod(KitchenItems.Tequila);
                                    break;
                                }

                            case KitchenItems.Beer:
                                {
                                    MixAdderMethod(KitchenItems.Beer);
                                    break;
                                }

                            case KitchenItems.Salt:
                                {
                                    MixAdderMethod(KitchenItems.Salt);
                                    break;
                                }

                            case KitchenItems.Lime:
                                {
                                    MixAdderMethod(KitchenItems.Lime);
                                    break;
                                }

                            case KitchenItems.OrangeJuice:
                                {
                                    MixAdderMethod(KitchenItems.OrangeJuice);
                                    break;
                                }

                            case KitchenItems.Cola:
                                {
                                    MixAdderMethod(KitchenItems.Cola);
                                    break;
                                }

                            case KitchenItems.Mix:
                                {
                                    // Mixing can start with one, two or three slots filled, since
                                    // Mix is selectable as soon as slot 0 holds an ingredient.
                                    DrinkMixingMethod();
                                    break;
                                }
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Starts the mix timer, switches to Mixing and picks the cocktail. Values[1] holds the
        /// start time and Values[0] the end, Values[5] seconds later; for example, a start at 10 s
        /// with 2 s gives 12 s.
        /// </summary>
        private void DrinkMixingMethod()
        {
            Values[1].ParamValue = Time.time;

            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            CurrKitchenState = KitchenStates.Mixing;

            // Recipes are compared slot by slot, so order counts: Rum, Lime, Salt does not match a
            // recipe listed as Rum, Salt, Lime, and each Recipe needs at least three entries. The
            // last entry is chosen without comparing. With an empty list, FinalDrinkNumb and
            // IdToAdd keep their previous values.
            for(int y = 0; y < Cocktails.Count; y++)
            {
                if(y == (Cocktails.Count-1))
                {
                    FinalDrinkNumb = y;
                    IdToAdd = Cocktails[FinalDrinkNumb].ItemId;
                }
                else
                {
                    if ((Mix[0] == Cocktails[y].Recipe[0]) && (Mix[1] == Cocktails[y].Recipe[1]) && (Mix[2] == Cocktails[y].Recipe[2]))
                    {
                        FinalDrinkNumb = y;
                        IdToAdd = Cocktails[FinalDrinkNumb].ItemId;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// The first Mixing frame starts the player's mixing clip and sound. Later frames shake the
        /// mixer until Values[0] passes, then reset the slide offset and go to MixLeaving.
        /// </summary>
        private void MixingStateMethod()
        {
            if (!Mixed)
            { 
            Mixed = true;
                    Amminator.Play(MixingAnim);
            Trackingtong.PlayOneShotOnSecondary(AuClips[11].Clip);
            }
            else
            {
                Values[2].ParamValue = Time.time;
                if (Values[2].ParamValue > Values[0].ParamValue)
                {
                    // Starting the slide offset at 0 makes MixerLeavingM begin from the mixer's
                    // resting position.
                    Values[6].ParamValue = 0;

                    CurrKitchenState = KitchenStates.MixLeaving;
                   
                }
                else
                {
                    // Progress is the share of the mix time gone; for example, start 10, end 12
                    // and now 11 give 0.5, so the offset is Values[3] times the curve value at
                    // 0.5.
                    Values[4].ParamValue = Values[3].ParamValue *ShakeCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
                }
            }
        }

        /// <summary>
        /// Logs, waits 1.8 seconds and then sets the Talking state.
        /// </summary>
        private IEnumerator WaitToMix()
        {
            Debug.Log("Delegated");
            yield return new WaitForSeconds(1.8f);

            CurrKitchenState = KitchenStates.Talking;
        }

        /// <summary>
        /// Puts ToAdd into the first empty slot and plays its sound. Slot 0 refuses anything but
        /// Rum, Vodka, Tequila or Beer and leaves the mix unchanged. A full mix ignores the press,
        /// and once slot 2 is filled the cursor jumps to Mix.
        /// </summary>
        private void MixAdderMethod(KitchenItems ToAdd)
        {
        // With exactly three slots the loop and the Mix[2] check stay in range; four or more slots
        // skip the method entirely.
        if (Mix.Length < 4)
        {
            for (int u = 0; u < 3; u++)
            {

                if (Mix[u] == KitchenItems.None)
                {
                    // For example, an empty mix with Salt selected breaks here, so salt cannot
                    // start a drink.
                    if ((u == 0) && ((ToAdd != KitchenItems.Rum) && (ToAdd != KitchenItems.Vodka) && (ToAdd != KitchenItems.Tequila) && (ToAdd != KitchenItems.Beer)))
                    {
                        break;
                    }
                            Mix[u] = ToAdd;
                    
                            
                            switch (ToAdd)
                            {

                        

                                case KitchenItems.Beer:
                                    {
                                        
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);
                                        break;
                                    }

                                case KitchenItems.Rum:
                                    {
                                        
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                                        break;
                                    }

                                case KitchenItems.Vodka:
                                    {
                                        
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
                                        break;
                                    }

                                case KitchenItems.Tequila:
                                    {
                                        
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[6].Clip);
                                        break;
                                    }

                                case KitchenItems.Salt:
                                    {
                                        
                                       Trackingtong.PlayOneShotOnSecondary(AuClips[7].Clip);
                                        break;
                                    }

                                case KitchenItems.Lime:
                                    {
                                        
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[8].Clip);
                                        break;
                                    }

                                case KitchenItems.Cola:
                                    {
                                       
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[9].Clip);
                                        break;
                                    }

                                case KitchenItems.OrangeJuice:
                                    {
                                       
                                        Trackingtong.PlayOneShotOnSecondary(AuClips[10].Clip);
                                        break;
                                    }

                            }
                            // Stops after one slot so a single press fills a single slot.
                            break;
                }
            }

            if (Mix[2] != KitchenItems.None)
            {
                CurrSelection = KitchenItems.Mix;
            }
        }
        }

        /// <summary>
        /// Moves the cursor one step per push. It first re-arms the stick once the input is back
        /// within ±0.5 on both axes, then records the current column in Lefter and Dupper, and
        /// finally passes the current item's four neighbours to SelectionSwitcherMethod.
        /// </summary>
        private void SelectionMethod()
        {
            if (Explorer.CurrentInput == Explore_Movement.InputType.MouseAndKey)
            {
                if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f) && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f) && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f) && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f))
                {
                    if (LimitedStick)
                    {
                        LimitedStick = false;
                    }

                }
            }
            else if (Explorer.CurrentInput == Explore_Movement.InputType.PcController)
            {
                if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f) && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f) && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f) && (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f))
                {
                    if (LimitedStick)
                    {
                        LimitedStick = false;
                    }

                }
            }

            // Rum, Vodka, Tequila and Beer set Lefter; Rum, Tequila, Lime and Cola set Dupper.
            // None and Mix leave both unchanged, which lets Mix remember the column it was entered
            // from.
            if ((CurrSelection == KitchenItems.Vodka) || (CurrSelection == KitchenItems.Beer))
            {
                Lefter = true;
                Dupper = false;
            }
            else
            {
                if ((CurrSelection == KitchenItems.Rum) || (CurrSelection == KitchenItems.Tequila))
                {
                    Lefter = true;
                    Dupper = true;
                }
            }



            if ((CurrSelection == KitchenItems.Salt) || (CurrSelection == KitchenItems.OrangeJuice))
            {
                Lefter = false;
                Dupper = false;
            }
            else
            {
                if ((CurrSelection == KitchenItems.Lime) || (CurrSelection == KitchenItems.Cola))
                {
                    Lefter = false;
                    Dupper = true;
                }
            }


            // The ingredients form two rows of four that wrap sideways: Rum, Vodka, Salt, Lime on
            // top and Tequila, Beer, OrangeJuice, Cola below. While slot 0 is empty, the base
            // items keep up and down inside their column and sideways moves skip the mixers. Once
            // slot 0 is filled, moving up from the top row or down from the bottom row reaches
            // Mix.
            switch (CurrSelection)
            {
                default:
                    {
                        break;
                    }


                // From no selection, right picks Rum, left or up picks Vodka, and down picks Beer.
                case KitchenItems.None:
                    {

                        SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Vodka, KitchenItems.Vodka, KitchenItems.Beer);


                        break;
                    }

                case KitchenItems.Vodka:
                    {

                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Rum, KitchenItems.Beer, KitchenItems.Beer);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Salt, KitchenItems.Rum, KitchenItems.Mix, KitchenItems.Beer);
                        }

                        break;
                    }

                case KitchenItems.Rum:
                    {

                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Vodka, KitchenItems.Vodka, KitchenItems.Tequila, KitchenItems.Tequila);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Vodka, KitchenItems.Lime, KitchenItems.Mix, KitchenItems.Tequila);
                        }
                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Beer, KitchenItems.Beer, KitchenItems.Rum, KitchenItems.Rum);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Beer, KitchenItems.Cola, KitchenItems.Rum, KitchenItems.Mix);

                        }
                        break;
                    }

                case KitchenItems.Beer:
                    {
                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Tequila, KitchenItems.Tequila, KitchenItems.Vodka, KitchenItems.Vodka);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Tequila, KitchenItems.Vodka, KitchenItems.Mix);
                        }
                        break;
                    }

                case KitchenItems.Salt:
                    {
                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Lime, KitchenItems.Vodka, KitchenItems.OrangeJuice, KitchenItems.OrangeJuice);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Lime, KitchenItems.Vodka, KitchenItems.Mix, KitchenItems.OrangeJuice);
                        }
                        break;
                    }

                case KitchenItems.Lime:
                    {
                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Salt, KitchenItems.Cola, KitchenItems.Cola);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Rum, KitchenItems.Salt, KitchenItems.Mix, KitchenItems.Cola);

                        }
                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Cola, KitchenItems.Beer, KitchenItems.Salt, KitchenItems.Salt);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Cola, KitchenItems.Beer, KitchenItems.Salt, KitchenItems.Mix);
                        }
                        break;
                    }

                case KitchenItems.Cola:
                    {
                        if (Mix[0] == KitchenItems.None)
                        {
                            SelectionSwitcherMethod(KitchenItems.Tequila, KitchenItems.OrangeJuice, KitchenItems.Lime, KitchenItems.Lime);
                        }
                        else
                        {
                            SelectionSwitcherMethod(KitchenItems.Tequila, KitchenItems.OrangeJuice, KitchenItems.Lime, KitchenItems.Mix);

                        }
                        break;
                    }

                // Left and right always go to Beer and OrangeJuice. Up goes to the bottom item and
                // down to the top item of the remembered column; for example, after leaving from
                // Lime, down returns to Lime and up goes to Cola.
                case KitchenItems.Mix:
                    {
                        if (Lefter)
                        {
                            if (!Dupper)
                            {
                                SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.Beer, KitchenItems.Vodka);

                            }
                            else
                            {
                                SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.Tequila, KitchenItems.Rum);
                            }
                        }
                        else
                        {
                            if (!Dupper)
                            {
                                SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.OrangeJuice, KitchenItems.Salt);
                            }
                            else
                            {
                                SelectionSwitcherMethod(KitchenItems.OrangeJuice, KitchenItems.Beer, KitchenItems.Cola, KitchenItems.Lime);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Applies the first direction past 0.5 in the order right, left, up, down, and only while
        /// the stick latch is clear, so a diagonal push moves sideways. Each move sets the latch
        /// and plays the cursor sound.
        /// </summary>
        private void SelectionSwitcherMethod(KitchenItems Right, KitchenItems Left, KitchenItems Up, KitchenItems Down)
        {
            if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f) && (!LimitedStick))
            {
                LimitedStick = true;
                CurrSelection = Right;
                Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            }
            else
            {
                if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f) && (!LimitedStick))
                {
                    LimitedStick = true;
                    CurrSelection = Left;
                Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            }


                else
                {
                    if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5F) && (!LimitedStick))
                    {
                        LimitedStick = true;
                        CurrSelection = Up;
                Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            }

                    else
                    {
                        if ((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5F) && (!LimitedStick))
                        {
                            LimitedStick = true;
                            CurrSelection = Down;
                Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            }


                    }
                }
            }
        }


    /// <summary>
    /// Immediate-mode drawing runs on every GUI event, so everything is redrawn from the current
    /// state on each call.
    /// </summary>
    private void OnGUI()
    {
        GuiOverMethod();
    }

        /// <summary>
        /// Inactive and Talking draw nothing; the other states draw the table first and then their
        /// own overlay on top.
        /// </summary>
        private void GuiOverMethod()
        {
            switch (CurrKitchenState)
            {

                case KitchenStates.Active:
                    {


                        OverDrawingM();

                    break;
                    }

                case KitchenStates.Mixing:
                    {
                        OverDrawingM();
                        MixingDrawM();
                        break;
                    }

                case KitchenStates.MixLeaving:
                    {
                        OverDrawingM();
                        MixLeaveDrawM();
                        break;
                    }

                case KitchenStates.Talking:
                    {
                        break;
                    }

                case KitchenStates.DrinkEntering:
                    {
                        OverDrawingM();
                        DrinkEnterDrawM();
                        break;
                    }

                case KitchenStates.DrinkHolding:
                    {
                        OverDrawingM();
                        DrinkHoldingDrawM();
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws the drink icon at its resting place, then the cocktail name Values[10] below the
        /// mixer's top edge, widened the same way as the icon.
        /// </summary>
        private void DrinkHoldingDrawM()
        {
            DrinkEnterDrawM();

        GUI.Label(new Rect((GuiMixer.Recter.x - (Values[12].ParamValue*0.5f)), (GuiMixer.Recter.y + Values[10].ParamValue), (GuiMixer.Recter.width + Values[12].ParamValue), GuiMixer.Recter.height), Cocktails[FinalDrinkNumb].Cocktail, DrinkNameStyle);
        }

        /// <summary>
        /// Widens the icon by Values[12] and shifts it left by half that amount so it stays
        /// centred. For example, x 100, width 50 and 20 extra give x 90 and width 70, both centred
        /// at 125. Values[6] lowers the icon while it slides in.
        /// </summary>
        private void DrinkEnterDrawM()
        {
        GUI.DrawTexture(new Rect((GuiMixer.Recter.x-(Values[12].ParamValue*0.5f)), (GuiMixer.Recter.y + Values[6].ParamValue), (GuiMixer.Recter.width+ Values[12].ParamValue), GuiMixer.Recter.height), Cocktails[FinalDrinkNumb].DrinkIcon);
        }

        /// <summary>
        /// Draws the mixer pushed down by the slide offset while it leaves.
        /// </summary>
        private void MixLeaveDrawM()
        {


        GUI.DrawTexture(new Rect(GuiMixer.Recter.x, (GuiMixer.Recter.y + Values[6].ParamValue), GuiMixer.Recter.width, GuiMixer.Recter.height), GuiMixer.Texturer);

        }

        /// <summary>
        /// Draws the mixer offset vertically by the current shake value.
        /// </summary>
        private void MixingDrawM()
        {
        GUI.DrawTexture(new Rect(GuiMixer.Recter.x, (GuiMixer.Recter.y + Values[4].ParamValue), GuiMixer.Recter.width, GuiMixer.Recter.height), GuiMixer.Texturer);
        }

        /// <summary>
        /// Draws the full table: the backdrop is stretched over the whole screen under the identity
        /// matrix, then the scaled matrix applies to everything else. Draw order sets layering:
        /// table, slot checkmarks, cursor highlight, ingredient icons, slot contents, and the name
        /// label last.
        /// </summary>
        private void OverDrawingM()
        {
        GUI.depth = 2;
            Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);

            GUI.matrix = Matrix4x4.identity;

            // Index 12 is the backdrop, drawn before any scaling.
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GuiElements[12]);

            GUI.matrix = Matrixt;

            GUI.DrawTexture(BaseGuiRects[0], GuiElements[0]);

            GuiMixSlotsPainter();

            ButtonsDrawMethod();

            ItemsDrawMethod(CurrSelection);



            GuiMixSlotsFiller1();

            GuiMixSlotsFiller2();

            GuiMixSlotsFiller3();

            ItemStringsDrawMethod();

        }

        /// <summary>
        /// Shows the name of the selected ingredient in its rect. OrangeJuice is split into two
        /// fixed lines drawn with the second style. None and Mix blank the scratch strings without
        /// drawing.
        /// </summary>
        private void ItemStringsDrawMethod()
        {
            switch (CurrSelection)
            {
                default:
                    {
                        break;
                    }

                case KitchenItems.None:
                    {
                        for (int k = 0; k < ItemNamer.Length; k++)
                        {
                            ItemNamer[k] = "";
                        }
                        for (int z = 0; z < ItemDescr.Length; z++)
                        {
                            ItemDescr[z] = "";
                        }
                        break;
                    }

                case KitchenItems.Mix:
                    {
                        for (int k = 0; k < ItemNamer.Length; k++)
                        {
                            ItemNamer[k] = "";
                        }

                        for (int z = 0; z < ItemDescr.Length; z++)
                        {
                            ItemDescr[z] = "";
                        }

                        break;
                    }

                case KitchenItems.Rum:
                    {
                        ItemNamer[0] = ItemsStrings[0].Title;

                        ItemDescr[0] = ItemsStrings[0].Text;

                        GUI.Label(StringRects[0], ItemNamer[0], LetterStyles[0]);
                        break;
                    }

                case KitchenItems.Vodka:
                    {
                        ItemNamer[0] = ItemsStrings[1].Title;

                        ItemDescr[0] = ItemsStrings[1].Text;

                        GUI.Label(StringRects[1], ItemNamer[0], LetterStyles[0]);
                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        ItemNamer[0] = ItemsStrings[2].Title;

                        ItemDescr[0] = ItemsStrings[2].Text;

                        GUI.Label(StringRects[2], ItemNamer[0], LetterStyles[0]);
                        break;
                    }

                case KitchenItems.Beer:
                    {
                        ItemNamer[0] = ItemsStrings[3].Title;

                        ItemDescr[0] = ItemsStrings[3].Text;

                        GUI.Label(StringRects[3], ItemNamer[0], LetterStyles[0]);
                        break;
                    }

                case KitchenItems.Salt:
                    {
                        ItemNamer[0] = ItemsStrings[4].Title;

                        ItemDescr[0] = ItemsStrings[4].Text;

                        GUI.Label(StringRects[4], ItemNamer[0], LetterStyles[0]);
                        break;
                    }

                case KitchenItems.Lime:
                    {
                        ItemNamer[0] = ItemsStrings[5].Title;

                        ItemDescr[0] = ItemsStrings[5].Text;

                        GUI.Label(StringRects[5], ItemNamer[0], LetterStyles[0]);
                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        ItemNamer[0] = "Orange";
                        ItemNamer[1] = "Juice";

                        ItemDescr[0] = ItemsStrings[6].Text;

                        GUI.Label(StringRects[6], ItemNamer[0], LetterStyles[1]);
                        GUI.Label(StringRects[7], ItemNamer[1], LetterStyles[1]);
                        break;
                    }

                case KitchenItems.Cola:
                    {
                        ItemNamer[0] = ItemsStrings[7].Title;

                        ItemDescr[0] = ItemsStrings[7].Text;

                        GUI.Label(StringRects[8], ItemNamer[0], LetterStyles[0]);
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws slot 0's ingredient at the place SlotRects1 gives for that ingredient; an empty
        /// slot draws nothing.
        /// </summary>
        private void GuiMixSlotsFiller1()
        {


            switch (Mix[0])
            {

                default:
                    {
                        break;
                    }


                case KitchenItems.Rum:
                    {
                        GUI.DrawTexture(SlotRects1[0], GuiElements[4]);
                        break;
                    }

                case KitchenItems.Vodka:
                    {
                        GUI.DrawTexture(SlotRects1[1], GuiElements[5]);
                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        GUI.DrawTexture(SlotRects1[2], GuiElements[6]);
                        break;
                    }

                case KitchenItems.Beer:
                    {
                        GUI.DrawTexture(SlotRects1[3], GuiElements[7]);
                        break;
                    }

                case KitchenItems.Salt:
                    {
                        GUI.DrawTexture(SlotRects1[4], GuiElements[8]);
                        break;
                    }

                case KitchenItems.Lime:
                    {
                        GUI.DrawTexture(SlotRects1[5], GuiElements[9]);
                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        GUI.DrawTexture(SlotRects1[6], GuiElements[10]);
                        break;
                    }

                case KitchenItems.Cola:
                    {
                        GUI.DrawTexture(SlotRects1[7], GuiElements[11]);
                        break;
                    }

                case KitchenItems.None:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Same mapping as slot 0, using SlotRects2 for the second slot.
        /// </summary>
        private void GuiMixSlotsFiller2()
        {
            switch (Mix[1])
            {

                default:
                    {
                        break;
                    }


                case KitchenItems.Rum:
                    {
                        GUI.DrawTexture(SlotRects2[0], GuiElements[4]);
                        break;
                    }

                case KitchenItems.Vodka:
                    {
                        GUI.DrawTexture(SlotRects2[1], GuiElements[5]);
                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        GUI.DrawTexture(SlotRects2[2], GuiElements[6]);
                        break;
                    }

                case KitchenItems.Beer:
                    {
                        GUI.DrawTexture(SlotRects2[3], GuiElements[7]);
                        break;
                    }

                case KitchenItems.Salt:
                    {
                        GUI.DrawTexture(SlotRects2[4], GuiElements[8]);
                        break;
                    }

                case KitchenItems.Lime:
                    {
                        GUI.DrawTexture(SlotRects2[5], GuiElements[9]);
                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        GUI.DrawTexture(SlotRects2[6], GuiElements[10]);
                        break;
                    }

                case KitchenItems.Cola:
                    {
                        GUI.DrawTexture(SlotRects2[7], GuiElements[11]);
                        break;
                    }

                case KitchenItems.None:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Same mapping again for the last slot with SlotRects3, the slot MixAdderMethod fills
        /// last.
        /// </summary>
        private void GuiMixSlotsFiller3()
        {
            switch (Mix[2])
            {

                default:
                    {
                        break;
                    }


                case KitchenItems.Rum:
                    {
                        GUI.DrawTexture(SlotRects3[0], GuiElements[4]);
                        break;
                    }

                case KitchenItems.Vodka:
                    {
                        GUI.DrawTexture(SlotRects3[1], GuiElements[5]);
                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        GUI.DrawTexture(SlotRects3[2], GuiElements[6]);
                        break;
                    }

                case KitchenItems.Beer:
                    {
                        GUI.DrawTexture(SlotRects3[3], GuiElements[7]);
                        break;
                    }

                case KitchenItems.Salt:
                    {
                        GUI.DrawTexture(SlotRects3[4], GuiElements[8]);
                        break;
                    }

                case KitchenItems.Lime:
                    {
                        GUI.DrawTexture(SlotRects3[5], GuiElements[9]);
                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        GUI.DrawTexture(SlotRects3[6], GuiElements[10]);
                        break;
                    }

                case KitchenItems.Cola:
                    {
                        GUI.DrawTexture(SlotRects3[7], GuiElements[11]);
                        break;
                    }

                case KitchenItems.None:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Ticks each filled slot, and shows the bubbles on the Mix button only while it is
        /// selected with slot 0 filled.
        /// </summary>
        private void GuiMixSlotsPainter()
        {
            if (Mix.Length > 0)
            {
                if (Mix[0] != KitchenItems.None)
                {
                    GUI.DrawTexture(BaseGuiRects[1], GuiElements[1]);
                }
                if (Mix[1] != KitchenItems.None)
                {
                    GUI.DrawTexture(BaseGuiRects[2], GuiElements[1]);
                }
                if (Mix[2] != KitchenItems.None)
                {
                    GUI.DrawTexture(BaseGuiRects[3], GuiElements[1]);
                }


                if ((Mix[0] != KitchenItems.None) && (CurrSelection == KitchenItems.Mix))
                {
                    GUI.DrawTexture(BaseGuiRects[4], GuiElements[3]);
                }
            }
        }

        /// <summary>
        /// Draws the highlight behind the selected ingredient; None and Mix have no highlight.
        /// </summary>
        private void ButtonsDrawMethod()
        {
            switch (CurrSelection)
            {

                default:
                    {
                        break;
                    }


                case KitchenItems.Rum:
                    {
                        GUI.DrawTexture(ButtonsRects[0], GuiElements[2]);

                        break;
                    }

                case KitchenItems.Vodka:
                    {
                        GUI.DrawTexture(ButtonsRects[1], GuiElements[2]);

                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        GUI.DrawTexture(ButtonsRects[2], GuiElements[2]);

                        break;
                    }

                case KitchenItems.Beer:
                    {
                        GUI.DrawTexture(ButtonsRects[3], GuiElements[2]);

                        break;
                    }

                case KitchenItems.Salt:
                    {
                        GUI.DrawTexture(ButtonsRects[4], GuiElements[2]);

                        break;
                    }

                case KitchenItems.Lime:
                    {
                        GUI.DrawTexture(ButtonsRects[5], GuiElements[2]);

                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        GUI.DrawTexture(ButtonsRects[6], GuiElements[2]);

                        break;
                    }

                case KitchenItems.Cola:
                    {
                        GUI.DrawTexture(ButtonsRects[7], GuiElements[2]);

                        break;
                    }



                case KitchenItems.None:
                    {

                        break;
                    }

                case KitchenItems.Mix:
                    {
                        break;
                    }
            }
        }



        /// <summary>
        /// Draws all eight ingredient icons, raises the selected one by SelectUpper, and finishes
        /// with the button prompt.
        /// </summary>
        private void ItemsDrawMethod(KitchenItems CurrSelect)
        {


            switch (CurrSelect)
            {
                case KitchenItems.None:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        // With slot 0 empty the mixers cannot be added, so they are drawn with the
                        // alpha in Values[11]. GUI.color is restored afterwards so later draws are
                        // not tinted.
                        if (Mix[0] == KitchenItems.None)
                        {
                            Color PrevColor = GUI.color;
                            GUI.color = new Color(PrevColor.r, PrevColor.g, PrevColor.b, Values[11].ParamValue);
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                            GUI.color = PrevColor;
                        }
                        else
                        {
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        }
                        break;
                    }

                case KitchenItems.Mix:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        if (Mix[0] == KitchenItems.None)
                        {
                            Color PrevColor = GUI.color;
                            GUI.color = new Color(PrevColor.r, PrevColor.g, PrevColor.b, Values[11].ParamValue);
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                            GUI.color = PrevColor;
                        }
                        else
                        {
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        }
                        break;
                    }

                // Same layout with the Rum icon raised; the other ingredient cases differ only in
                // which icon is raised.
                case KitchenItems.Rum:
                    {
                        
                        GUI.DrawTexture(new Rect(BaseGuiRects[5].x, (BaseGuiRects[5].y - SelectUpper), BaseGuiRects[5].width, BaseGuiRects[5].height), GuiElements[4]);


                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        if (Mix[0] == KitchenItems.None)
                        {
                            Color PrevColor = GUI.color;
                            GUI.color = new Color(PrevColor.r, PrevColor.g, PrevColor.b, Values[11].ParamValue);
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                            GUI.color = PrevColor;
                        }
                        else
                        {
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        }
                        break;
                    }

                case KitchenItems.Vodka:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(new Rect(BaseGuiRects[6].x, (BaseGuiRects[6].y - SelectUpper), BaseGuiRects[6].width, BaseGuiRects[6].height), GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        if (Mix[0] == KitchenItems.None)
                        {
                            Color PrevColor = GUI.color;
                            GUI.color = new Color(PrevColor.r, PrevColor.g, PrevColor.b, Values[11].ParamValue);
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                            GUI.color = PrevColor;
                        }
                        else
                        {
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        }
                        break;
                    }

                case KitchenItems.Tequila:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(new Rect(BaseGuiRects[7].x, (BaseGuiRects[7].y - SelectUpper), BaseGuiRects[7].width, BaseGuiRects[7].height), GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        if (Mix[0] == KitchenItems.None)
                        {
                            Color PrevColor = GUI.color;
                            GUI.color = new Color(PrevColor.r, PrevColor.g, PrevColor.b, Values[11].ParamValue);
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                            GUI.color = PrevColor;
                        }
                        else
                        {
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        }
                        break;
                    }

                case KitchenItems.Beer:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(new Rect(BaseGuiRects[8].x, (BaseGuiRects[8].y - SelectUpper), BaseGuiRects[8].width, BaseGuiRects[8].height), GuiElements[7]);
                        if (Mix[0] == KitchenItems.None)
                        {
                            Color PrevColor = GUI.color;
                            GUI.color = new Color(PrevColor.r, PrevColor.g, PrevColor.b, Values[11].ParamValue);
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                            GUI.color = PrevColor;
                        }
                        else
                        {
                            GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);
                            GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                            GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                            GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        }
                        break;
                    }

                // With a mixer selected, all four mixers are drawn at full opacity without
                // checking slot 0.
                case KitchenItems.Salt:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        GUI.DrawTexture(new Rect(BaseGuiRects[9].x, (BaseGuiRects[9].y - SelectUpper), BaseGuiRects[9].width, BaseGuiRects[9].height), GuiElements[8]);

                        GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);
                        GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                        GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        break;
                    }

                case KitchenItems.Lime:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);

                        GUI.DrawTexture(new Rect(BaseGuiRects[10].x, (BaseGuiRects[10].y - SelectUpper), BaseGuiRects[10].width, BaseGuiRects[10].height), GuiElements[9]);

                        GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);
                        GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        break;
                    }

                case KitchenItems.OrangeJuice:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);

                        GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);

                        GUI.DrawTexture(new Rect(BaseGuiRects[11].x, (BaseGuiRects[11].y - SelectUpper), BaseGuiRects[11].width, BaseGuiRects[11].height), GuiElements[10]);

                        GUI.DrawTexture(BaseGuiRects[12], GuiElements[11]);
                        break;
                    }

                case KitchenItems.Cola:
                    {
                        GUI.DrawTexture(BaseGuiRects[5], GuiElements[4]);
                        GUI.DrawTexture(BaseGuiRects[6], GuiElements[5]);
                        GUI.DrawTexture(BaseGuiRects[7], GuiElements[6]);
                        GUI.DrawTexture(BaseGuiRects[8], GuiElements[7]);
                        GUI.DrawTexture(BaseGuiRects[9], GuiElements[8]);

                        GUI.DrawTexture(BaseGuiRects[10], GuiElements[9]);

                        GUI.DrawTexture(BaseGuiRects[11], GuiElements[10]);

                        GUI.DrawTexture(new Rect(BaseGuiRects[12].x, (BaseGuiRects[12].y - SelectUpper), BaseGuiRects[12].width, BaseGuiRects[12].height), GuiElements[11]);

                        break;
                    }
            }

            // The prompt is skipped while nothing is selected and while mixing. The Mix button
            // gets rect 13 and ingredients get rect 14, with texture 14 for mouse and keyboard and
            // 13 for a controller; other input types draw no prompt.
            if ((CurrSelect != KitchenItems.None) && (CurrKitchenState != KitchenStates.Mixing))
            {
                if (CurrSelect == KitchenItems.Mix)
                {
                    switch (Explorer.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            {
                                GUI.DrawTexture(BaseGuiRects[13], GuiElements[14]);
                                break;
                            }

                        case Explore_Movement.InputType.PcController:
                            {
                                GUI.DrawTexture(BaseGuiRects[13], GuiElements[13]);
                                break;
                            }
                    }
                }
                else
                {
                    switch (Explorer.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            {
                                GUI.DrawTexture(BaseGuiRects[14], GuiElements[14]);
                                break;
                            }

                        case Explore_Movement.InputType.PcController:
                            {
                                GUI.DrawTexture(BaseGuiRects[14], GuiElements[13]);
                                break;
                            }
                    }

                }
            }
        }
}
