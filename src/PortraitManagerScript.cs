/*
 * Runs an interactable portrait with four slots that the player fills with inventory items 37 to
 * 40, and fades the portrait to black once all four are filled. The trigger callbacks set
 * PlayerHere. Update finds the player and then drives a per-frame state machine on CurrMode, and
 * OnGUI draws the selection screen only while CurrMode is Offering. PlayerPrefs keys record each
 * placed item, whether the player has ever offered, and whether the portrait is finished, and
 * Start rebuilds the scene from them. Placing an item runs a timed white-overlay reveal, using the
 * Values list as its timer slots, and then returns to Idle, which checks for completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortraitManagerScript : MonoBehaviour
{
    public enum Modes
    {
        Idle, Offering, Fading, Faded, StarTing, Talking, AppearingMemento
    }

    public enum OfferingSelection
    {
        None, Helmet, Amulet, Ring, Hilt
    }

    public enum OfferingStates
    {
        Appearing, Unfading
    }

    /// <summary>
    /// Indexed by position: 0 plays on a selection move, 1 on placing an item, 3 on the reveal
    /// flash, and 4 when the faded state first activates the transition.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    /// <summary>
    /// Timer slots shared by the reveal states: 0 holds the end time, 1 the start time, 2 the
    /// current Time.time, 3 the 0-to-1 progress, 4 the appear duration and 5 the unfade duration.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// When its stored int equals PrefValue, Start shows the saved items and then turns this script
    /// off entirely.
    /// </summary>
    public PrefsBuilderScript T_BurPref;
    public GameObject Transitioner, AppearParticlerObjt;

    private tk2dSprite Portrait;
    /// <summary>
    /// Saved as 1 once the fade to black completes; Start then goes straight to Faded.
    /// </summary>
    public string OverPref;

    public GameObject HelmetObject;
    public string HelmetPref;
    private tk2dSprite HelmetSpritter;
    /// <summary>
    /// White overlay for the helmet slot, and the same pattern holds for the other three: its alpha
    /// is animated during the reveal, and HelmetObject is activated only once the overlay is fully
    /// opaque.
    /// </summary>
    public tk2dSprite HelmetWhite;

    public GameObject AmuletObject;
    public string AmuletPref;
    private tk2dSprite AmuletSpritter;
    public tk2dSprite AmuletWhite;


    public GameObject RingObject;
    public string RingPref;
    private tk2dSprite RingSpritter;
    public tk2dSprite RingWhite;


    public GameObject HiltObject;
    public string HiltPref;
    private tk2dSprite HiltSpritter;
    public tk2dSprite HiltWhite;


    /// <summary>
    /// Index 0 is the full-screen backdrop, 1 to 4 the helmet, amulet, ring and hilt icons, 5 and 6
    /// the selection arrows, and 7 and 8 the input legends for mouse-and-keyboard and controller.
    /// </summary>
    public Texture2D[] Icons;
    /// <summary>
    /// Entries 0 to 3 place the helmet, hilt, amulet and ring icons, 4 to 7 the arrows for helmet,
    /// hilt, amulet and ring, and 8 the legend.
    /// </summary>
    public Rect[] IconsRects;

    private bool PlayerHere;
    private GameObject PlayerS;
    private Explore_Movement Explorert;
    private PlayerInventory InventP;
    public GameObject InteractingIcon;
    /// <summary>
    /// Saved as 1 the first time the offering screen opens while the player holds one of the items,
    /// so UsedOnce survives reloads.
    /// </summary>
    public string HadMementoPref;
    /// <summary>
    /// Once true, interacting opens the offering screen directly and skips both the inventory check
    /// and the dialog.
    /// </summary>
    private bool UsedOnce;

    private DialogScript Dialogger;
    public Component WhiteFlashFab;

    public Modes CurrMode;
    public OfferingSelection CurrSelec;
    /// <summary>
    /// Slot being revealed. It is copied from CurrSelec when an item is placed, because CurrSelec
    /// is cleared right after.
    /// </summary>
    private OfferingSelection EnablingSelect;
    public OfferingStates CurrOfferState;

    /// <summary>
    /// Subtracted from each colour channel per frame; from white the fade takes about 50 frames (1
    /// / 0.02).
    /// </summary>
    private float FadeSpeed = 0.02f;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private Matrix4x4 Matrixt;
    /// <summary>
    /// LimitedMove blocks further selection changes until the stick returns inside the dead zone,
    /// so one push moves the selection once.
    /// </summary>
    private bool LimitedSelc, LimitedMove;
    private void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Sets the flag on any frame it is still false while the player overlaps, so the player counts
    /// as present even when no enter was received.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    // Use this for initialization
    void Start()
    {

        // The overlays start invisible in both Start branches; the reveal raises them from zero.
        MakeSpritterAlphaColorM(HelmetWhite, 0.0f);
        MakeSpritterAlphaColorM(HiltWhite, 0.0f);
        MakeSpritterAlphaColorM(RingWhite, 0.0f);
        MakeSpritterAlphaColorM(AmuletWhite, 0.0f);

        // A matching saved value short-circuits everything: the saved items are shown and the
        // portrait becomes inert.
        if (PlayerPrefs.GetInt(T_BurPref.PrefName) == T_BurPref.PrefValue)
        {
            if (PlayerPrefs.GetInt(this.HelmetPref) == 1)
            {
                HelmetObject.SetActive(true);
            }
            if (PlayerPrefs.GetInt(AmuletPref) == 1)
            {
                AmuletObject.SetActive(true);
            }
            if (PlayerPrefs.GetInt(RingPref) == 1)
            {
                RingObject.SetActive(true);
            }
            if (PlayerPrefs.GetInt(HiltPref) == 1)
            {
                HiltObject.SetActive(true);
            }
            CurrMode = Modes.Idle;
            // With the collider, icon and component off, neither Update nor OnGUI runs for this
            // portrait again in this scene.
            this.GetComponent<Collider>().enabled = false;
            InteractingIcon.SetActive(false);
            enabled = false;

        }
        else
        {
            // This value is replaced below by Faded or Idle before Start returns, so Update never
            // sees StarTing from this path.
            CurrMode = Modes.StarTing;

            // Sprite references are cached only in this branch; the other branch disables the
            // script before any state method could use them.
            Portrait = this.GetComponent<tk2dSprite>();
            HelmetSpritter = HelmetObject.GetComponent<tk2dSprite>();
            AmuletSpritter = AmuletObject.GetComponent<tk2dSprite>();
            RingSpritter = RingObject.GetComponent<tk2dSprite>();
            HiltSpritter = HiltObject.GetComponent<tk2dSprite>();

            Dialogger = this.GetComponent<DialogScript>();

            if (WhiteFlashFab != null)
            {
                ObjectPool.CreatePool(WhiteFlashFab);
            }

            // All four start hidden and are shown again only from their saved prefs, and only when
            // the portrait is not finished.
            HelmetObject.SetActive(false);
            AmuletObject.SetActive(false);
            RingObject.SetActive(false);
            HiltObject.SetActive(false);

            if (PlayerPrefs.GetInt(OverPref) == 1)
            {
                Transitioner.SetActive(true);
                if (this.GetComponent<BoxCollider>().enabled == true)
                {
                    Trackingtong.ActionIconEnabler(InteractingIcon, false);
                    this.GetComponent<BoxCollider>().enabled = false;
                }
                // Jumps straight to the finished black colour at full alpha instead of replaying
                // the fade.
                Portrait.color = new Color(0, 0, 0, 1);
                // Transitioner is already active here, so FadedMethod skips its sound and only
                // disables the collider and the script.
                CurrMode = Modes.Faded;
            }
            else
            {
                CurrMode = Modes.Idle;
                Transitioner.SetActive(false);
                if (PlayerPrefs.GetInt(HelmetPref) == 1)
                {
                    HelmetObject.SetActive(true);
                }
                if (PlayerPrefs.GetInt(AmuletPref) == 1)
                {
                    AmuletObject.SetActive(true);
                }
                if (PlayerPrefs.GetInt(RingPref) == 1)
                {
                    RingObject.SetActive(true);
                }
                if (PlayerPrefs.GetInt(HiltPref) == 1)
                {
                    HiltObject.SetActive(true);
                }
                if (PlayerPrefs.GetInt(HadMementoPref) == 1)
                {
                    UsedOnce = true;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the sprite's RGB and replaces only its alpha.
    /// </summary>
    private void MakeSpritterAlphaColorM(tk2dSprite Pritter, float ToMake)
    {
        Pritter.color = new Color(Pritter.color.r, Pritter.color.g, Pritter.color.b, ToMake);
    }

    void Update()
    {

        // Until the player is found, nothing else runs; the lookup is retried every frame.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);

        }
        else
        {
            // InventP doubles as the flag that the player's components were fetched, so this fetch
            // runs once after the player appears.
            if (InventP == null)
            {
                Explorert = PlayerS.GetComponent<Explore_Movement>();
                InventP = PlayerS.GetComponent<PlayerInventory>();
            }

            UberControlMethod();
        }
    }



    /// <summary>
    /// OnGUI can run more than once per frame; drawing only in Offering makes the screen vanish as
    /// soon as the mode changes.
    /// </summary>
    void OnGUI()
    {
        if (CurrMode == Modes.Offering)
        {
            GuiDrawMethod();
        }
    }
    #region Controls
    /// <summary>
    /// StarTing has no case and falls to the default, which does nothing.
    /// </summary>
    private void UberControlMethod()
    {
        switch (CurrMode)
        {
            case Modes.Idle:
                IdlingMethod();
                return;
            case Modes.Offering:
                OfferingMethod();
                return;
            case Modes.AppearingMemento:
                MementoAppearingM();
                return;
            case Modes.Fading:
                FadingMethod();
                return;
            case Modes.Faded:
                FadedMethod();
                return;
            case Modes.Talking:
                TalkingM();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Time.time is written first, so both reveal phases measure progress against this frame's
    /// time.
    /// </summary>
    private void MementoAppearingM()
    {
        Values[2].ParamValue = Time.time;
        switch (CurrOfferState)
        {
            case OfferingStates.Appearing:
                MemAppearingM();
                return;
            case OfferingStates.Unfading:
                MemFadingM();
                return;
            default:
                return;
        }
    }

    #region MementoStates
    /// <summary>
    /// Second reveal phase: the overlay alpha falls from 1 to 0 as progress goes from 0 to 1 over
    /// Values[5] seconds. Once the time passes the end, the player is released and Idle resumes,
    /// and Idle then checks whether all four slots are filled.
    /// </summary>
    private void MemFadingM()
    {
        Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);

        switch (EnablingSelect)
        {
            case OfferingSelection.Helmet:
                MakeSpritterAlphaColorM(HelmetWhite, 1 - Values[3].ParamValue);
                break;
            case OfferingSelection.Amulet:
                MakeSpritterAlphaColorM(AmuletWhite, 1 - Values[3].ParamValue);
                break;
            case OfferingSelection.Hilt:
                MakeSpritterAlphaColorM(HiltWhite, 1 - Values[3].ParamValue);
                break;
            case OfferingSelection.Ring:
                MakeSpritterAlphaColorM(RingWhite, 1 - Values[3].ParamValue);
                break;
            default:
                break;
        }
        // The test uses time rather than progress. InverseLerp clamps to 1 on this frame, so alpha
        // is already 0 when the mode changes.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Explorert.Over_State = Explore_Movement.Player_States.Exploring;
            CurrMode = Modes.Idle;
        }
    }

    /// <summary>
    /// First reveal phase: the overlay alpha rises with progress. Example: start 10, Values[4] = 2
    /// gives end 12; at time 11, InverseLerp(10, 12, 11) = 0.5, so the overlay is half opaque.
    /// </summary>
    private void MemAppearingM()
    {
        Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);

        switch (EnablingSelect)
        {
            case OfferingSelection.Helmet:
                MakeSpritterAlphaColorM(HelmetWhite, Values[3].ParamValue);
                break;
            case OfferingSelection.Amulet:
                MakeSpritterAlphaColorM(AmuletWhite, Values[3].ParamValue);
                break;
            case OfferingSelection.Hilt:
                MakeSpritterAlphaColorM(HiltWhite, Values[3].ParamValue);
                break;
            case OfferingSelection.Ring:
                MakeSpritterAlphaColorM(RingWhite, Values[3].ParamValue);
                break;
            default:
                break;
        }
        // InverseLerp clamps at 1, so this fires on the first frame at or after the end time.
        if (Values[3].ParamValue >= 1)
        {
            switch (EnablingSelect)
            {
                case OfferingSelection.Helmet:
                    HelmetObject.SetActive(true);
                    AppearParticlerObjt.transform.position = HelmetWhite.gameObject.transform.position;
                    break;
                case OfferingSelection.Amulet:
                    AmuletObject.SetActive(true);
                    AppearParticlerObjt.transform.position = AmuletWhite.gameObject.transform.position;
                    break;
                case OfferingSelection.Hilt:
                    HiltObject.SetActive(true);
                    AppearParticlerObjt.transform.position = HiltWhite.gameObject.transform.position;
                    break;
                case OfferingSelection.Ring:
                    RingObject.SetActive(true);
                    AppearParticlerObjt.transform.position = RingWhite.gameObject.transform.position;
                    break;
                default:
                    break;
            }
            // Offsets the particles one unit along negative z from the overlay's position.
            AppearParticlerObjt.transform.position += Vector3.back * 1f;

            Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);

            ObjectPool.Spawn(WhiteFlashFab);
            AppearParticlerObjt.GetComponent<ParticleSystem>().Play();

            // Restarts the timer from now for the unfade phase. Example: reaching 1 at time 12
            // with Values[5] = 1.5 gives a window from 12 to 13.5. The overlay stays fully opaque
            // until the next frame recomputes it.
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            CurrOfferState = OfferingStates.Unfading;
        }
    }


    #endregion

    private void FadedMethod()
    {
        // Sound and music change only when the transition isn't active yet, which happens when the
        // portrait has just finished fading in this session.
        if (!Transitioner.activeInHierarchy)
        {
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
            Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);

            Transitioner.SetActive(true);
        }
        if (this.GetComponent<BoxCollider>().enabled == true)
        {
            Trackingtong.ActionIconEnabler(InteractingIcon, false);
            this.GetComponent<BoxCollider>().enabled = false;
        }
        // Disabling the component stops Update, so Faded runs once per scene load.
        enabled = false;
    }

    private void FadingMethod()
    {
        if (this.GetComponent<BoxCollider>().enabled == true)
        {
            Trackingtong.ActionIconEnabler(InteractingIcon, false);
            this.GetComponent<BoxCollider>().enabled = false;
        }
        // Each channel stops decreasing once it is no longer above 0, and alpha is held at 1
        // throughout.
        if (Portrait.color.r > 0)
        {
            Portrait.color = new Color(Portrait.color.r - FadeSpeed, Portrait.color.g,
                   Portrait.color.b, 1);
        }
        if (Portrait.color.g > 0)
        {
            Portrait.color = new Color(Portrait.color.r, Portrait.color.g - FadeSpeed,
                   Portrait.color.b, 1);
        }
        if (Portrait.color.b > 0)
        {
            Portrait.color = new Color(Portrait.color.r, Portrait.color.g,
                   Portrait.color.b - FadeSpeed, 1);
        }
        // Placed items copy the portrait colour, so they darken in step with it.
        HelmetSpritter.color = Portrait.color;
        AmuletSpritter.color = Portrait.color;
        RingSpritter.color = Portrait.color;
        HiltSpritter.color = Portrait.color;

        // Only red decides completion. Saving OverPref makes the next load start in Faded.
        if (Portrait.color.r <= 0)
        {
            PlayerPrefs.SetInt(OverPref, 1);
            CurrMode = Modes.Faded;
        }

    }

    private void IdlingMethod()
    {
        SetForOfferingM();
    }

    private void SetForOfferingM()
    {
        // All four active means the portrait is complete. This is reached in the first Idle frame
        // after the last reveal ends.
        if (HelmetObject.activeInHierarchy
            && AmuletObject.activeInHierarchy
            && RingObject.activeInHierarchy
            && HiltObject.activeInHierarchy)
        {
            CurrMode = Modes.Fading;
        }
        else
        {
            // The icon follows proximity on every Idle frame.
            Trackingtong.ActionIconEnabler(InteractingIcon, PlayerHere);

            if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorert))
            {
                if (!UsedOnce)
                {
                    bool CheckForMementos = false;
                    // These are the same ids the four slots consume below: 37 ring, 38 amulet, 39
                    // helmet, 40 hilt.
                    for (int i = 37; i <= 40; i++)
                    {
                        if (InventP.CheckIfInventoryContains(i))
                        {
                            CheckForMementos = true;
                        }
                    }
                    // On the first interaction while holding any of them, HadMementoPref is saved
                    // and the offering screen opens. Without one, the dialog runs instead and
                    // UsedOnce stays false, so this check repeats on the next interaction.
                    if (CheckForMementos == true)
                    {
                        PlayerPrefs.SetInt(HadMementoPref, 1);
                        UsedOnce = true;
                        // Every path that leaves Idle here freezes the player, both by state and
                        // by zeroing the velocity.
                        Explorert.Over_State = Explore_Movement.Player_States.Interacting;
                        PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        CurrSelec = OfferingSelection.None;
                        CurrMode = Modes.Offering;
                    }
                    else
                    {
                        Explorert.Over_State = Explore_Movement.Player_States.Interacting;
                        PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        Dialogger.enabled = true;
                        CurrSelec = OfferingSelection.None;
                        CurrMode = Modes.Talking;
                    }
                }
                else
                {
                    // After the first offering the screen opens even if the player holds none of
                    // the items; their icons then draw as black silhouettes.
                    Explorert.Over_State = Explore_Movement.Player_States.Interacting;
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    CurrSelec = OfferingSelection.None;
                    CurrMode = Modes.Offering;
                }
            }
        }
    }

    /// <summary>
    /// Waits for DialogScript to be turned off, then returns to Idle. UsedOnce is unchanged, so the
    /// inventory check runs again on the next interaction.
    /// </summary>
    private void TalkingM()
    {
        if (!Dialogger.enabled)
        {
            CurrMode = Modes.Idle;
        }
    }
    #endregion
    #region Drawing
    /// <summary>
    /// Any other input type draws no legend.
    /// </summary>
    private void LegendChangerIcon()
    {
        switch (Explorert.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                GUI.DrawTexture(IconsRects[8], Icons[7]);
                return;
            case Explore_Movement.InputType.PcController:
                GUI.DrawTexture(IconsRects[8], Icons[8]);
                return;
            default:
                return;
        }
    }
    private void GuiDrawMethod()
    {
        // The backdrop is drawn with the identity matrix so it covers the real screen; the
        // adjusted matrix then scales the icons, arrows and legend.
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrix4x4.identity;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Icons[0]);

        GUI.matrix = Matrixt;


        IconDrawingMethod(HelmetObject, Icons[1], IconsRects[0], 39);
        IconDrawingMethod(AmuletObject, Icons[2], IconsRects[2], 38);
        IconDrawingMethod(RingObject, Icons[3], IconsRects[3], 37);
        IconDrawingMethod(HiltObject, Icons[4], IconsRects[1], 40);
        ArrowDrawingMethod();

        LegendChangerIcon();



    }

    /// <summary>
    /// Placed items get no icon; unplaced ones draw white when held and black when not. GUI.color
    /// is left as set here, which is why ArrowDrawingMethod resets it to white.
    /// </summary>
    private void IconDrawingMethod(GameObject Objecto, Texture2D Icon, Rect Pos, int ItemId)
    {
        if (Objecto.activeInHierarchy == false)
        {

            if (InventP.CheckIfInventoryContains(ItemId))
            {
                GUI.color = Color.white;
            }
            else
            {
                GUI.color = Color.black;
            }
            GUI.DrawTexture(Pos, Icon);
        }
    }
    /// <summary>
    /// With CurrSelec at None no arrow is drawn.
    /// </summary>
    private void ArrowDrawingMethod()
    {
        GUI.color = Color.white;
        switch (CurrSelec)
        {
            case OfferingSelection.Helmet:
                GUI.DrawTexture(IconsRects[4], Icons[6]);
                return;
            case OfferingSelection.Hilt:
                GUI.DrawTexture(IconsRects[5], Icons[6]);
                return;
            case OfferingSelection.Amulet:
                GUI.DrawTexture(IconsRects[6], Icons[5]);
                return;
            case OfferingSelection.Ring:
                GUI.DrawTexture(IconsRects[7], Icons[5]);
                return;
        }
    }

    #endregion


    /// <summary>
    /// Navigation runs before the button check in the same frame, so a stick push and a confirm
    /// together act on the newly chosen slot.
    /// </summary>
    private void OfferingMethod()
    {
        OfferingSwitchingMethod(OfferingSelection.Helmet, OfferingSelection.Ring, OfferingSelection.Amulet,
            OfferingSelection.Hilt);
        OfferingSelectMethod();
    }

    /// <summary>
    /// Each slot is paired with the item id it consumes and the pref saved when it is filled.
    /// </summary>
    private void OfferingSelectMethod()
    {
        switch (CurrSelec)
        {
            case OfferingSelection.None:
                SelectPressMethod();
                return;
            case OfferingSelection.Helmet:
                SelectPressMethod(HelmetObject, HelmetPref, 39);
                return;
            case OfferingSelection.Amulet:
                SelectPressMethod(AmuletObject, AmuletPref, 38);
                return;
            case OfferingSelection.Ring:
                SelectPressMethod(RingObject, RingPref, 37);
                return;
            case OfferingSelection.Hilt:
                SelectPressMethod(HiltObject, HiltPref, 40);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// With nothing selected, only cancel is handled.
    /// </summary>
    private void SelectPressMethod()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            Explorert.Over_State = Explore_Movement.Player_States.Exploring;
            CurrMode = Modes.Idle;
        }
    }

    private void SelectPressMethod(GameObject TargetObject, string ObjectPress, int ItemID)
    {
        // Confirm does nothing unless the selected slot's item is in the inventory; cancel still
        // works either way.
        if (InventP.CheckIfInventoryContains(ItemID))
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2")
                || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")
                || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
            {
                // The pref is saved before the reveal plays, so a reload during the reveal shows
                // the item as already placed.
                PlayerPrefs.SetInt(ObjectPress, 1);
                InventP.RemoveItem(ItemID);
                Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);

                // Sets up the timer for the appearing phase: start and current are now, and the
                // end is now plus Values[4].
                Values[2].ParamValue = Time.time;
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
                CurrOfferState = OfferingStates.Appearing;
                EnablingSelect = CurrSelec;
                CurrSelec = OfferingSelection.None;
                CurrMode = Modes.AppearingMemento;
            }
        }
        // This cancel check is skipped on the frame of an offering. Pressing both buttons at once
        // keeps the appearing state running.
        if (CurrMode == Modes.Offering && NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
        {
            Explorert.Over_State = Explore_Movement.Player_States.Exploring;
            CurrMode = Modes.Idle;
        }
    }

    /// <summary>
    /// Returns true only when all three objects are active; the incoming Turner value is ignored
    /// and overwritten.
    /// </summary>
    private bool CheckForLast(bool Turner, GameObject Check1, GameObject Check2, GameObject Check3)
    {
        Turner = true;
        if (Check1.activeInHierarchy == false)
        {
            Turner = false;
        }
        if (Check2.activeInHierarchy == false)
        {
            Turner = false;
        }
        if (Check3.activeInHierarchy == false)
        {
            Turner = false;
        }
        return Turner;
    }

    /// <summary>
    /// Returns true only when all four objects are active.
    /// </summary>
    private bool CheckForLast(GameObject Check1, GameObject Check2, GameObject Check3, GameObject Check4)
    {
        bool Turner = true;
        if (Check1.activeInHierarchy == false)
        {
            Turner = false;
        }
        if (Check2.activeInHierarchy == false)
        {
            Turner = false;
        }
        if (Check3.activeInHierarchy == false)
        {
            Turner = false;
        }
        if (Check4.activeInHierarchy == false)
        {
            Turner = false;
        }
        return Turner;
    }

    /// <summary>
    /// Each parameter is the slot chosen for one stick direction. A slot whose object is already
    /// active cannot be selected.
    /// </summary>
    private void OfferingSwitchingMethod(OfferingSelection Up, OfferingSelection Down, OfferingSelection Left, OfferingSelection Right)
    {
        // Inside the ±0.5 box on both axes, the stick counts as released.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y <= 0.5f
                    && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y >= -0.5f
                    && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x <= 0.5f
                    && NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x >= -0.5f)
        {
            LimitedMove = false;
        }

        // Vertical is tested first. When it changes the selection, LimitedMove blocks the
        // horizontal test in the same frame. Example: an up-left diagonal with the helmet unplaced
        // selects Up only. With the helmet already placed, LimitedMove stays false and Left can be
        // chosen.
        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y > 0.5f && !LimitedMove)
        {
            if (HelmetObject.activeInHierarchy == false)
            {
                CurrSelec = Up;
                Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
                LimitedMove = true;
            }
        }
        else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y < -0.5f && !LimitedMove)
        {
            if (RingObject.activeInHierarchy == false)
            {
                CurrSelec = Down;
                Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
                LimitedMove = true;
            }
        }

        if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x < -0.5f && !LimitedMove)
        {
            if (AmuletObject.activeInHierarchy == false)
            {
                CurrSelec = Left;
                Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
                LimitedMove = true;
            }
        }
        else if (NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x > 0.5f && !LimitedMove)
        {
            if (HiltObject.activeInHierarchy == false)
            {
                CurrSelec = Right;
                Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
                LimitedMove = true;
            }
        }
    }
}
