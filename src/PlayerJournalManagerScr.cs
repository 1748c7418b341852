/*
 * Runs a paged journal overlay that follows the camera and lets the player flip between pages
 * holding unlocked entries. Each enable shrinks child fonts once, finds the player's
 * Explore_Movement, scales the background from the stored aspect-ratio preference and picks a
 * starting page, then waits in Booting. Update drives a three-state machine: Booting keeps only
 * CurrPage visible, Moving finds the main camera, and Holding pins the overlay to that camera,
 * handles page input and listens for quit. Quitting hands control back to the player and recycles
 * this object through ObjectPool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class PlayerJournalManagerScr : MonoBehaviour
{
    /// <summary>
    /// Booting waits out the start-up frames, Moving waits for a main camera and Holding is the
    /// interactive state; transitions only go forward in this order, and every enable resets to
    /// Booting.
    /// </summary>
    public enum Staters
    {
        Booting,
        Moving,
        Holding
    }

    //These are for auto resizing the letters in-case there 
    //is a lot of letters that won't fit in the screen
    //the int size is how much smaller the letters get
    //this way I won't have to redo their size by hand
    public bool ResizeLetters = false;
    /// <summary>
    /// Stays true for the component's lifetime, so re-enabling a pooled journal doesn't shrink the
    /// fonts a second time.
    /// </summary>
    bool Resized = false;
    public int ResizeLettersSize;

    GameObject PlayerS;
    Explore_Movement Explorer;
    GameObject CameraObjt;

    /// <summary>
    /// Scales passed to BgSizeMakersM; only the 16:9 preference picks LargeSizer.
    /// </summary>
    public Vector3 NormalSizer = new Vector3(1f,1f,1f);
    public Vector3 LargeSizer = new Vector3(1.3f,1.3f,1.3f);

    /// <summary>
    /// World offset from the camera, used in orthographic view or when the camera object has no
    /// Camera; OnEnable zeroes its y.
    /// </summary>
    public Vector3 CameraOffset;
    /// <summary>
    /// Offset along the camera's own right, up and forward axes, used under a perspective camera.
    /// </summary>
    public Vector3 CameraOffset3D;
    public GameObject BgObjt;
    public GameObject CanvasObjt;
    public GameObject BlackBgObjt;
    public GameObject SquaresBgObjt;
    [Range(0f, 1f)]
    public float DoneTextAlpha;
    /// <summary>
    /// Index into Pages of the one page kept active; set on enable and changed by page switching.
    /// </summary>
    public int CurrPage;
    public float PerLineOffset;
    public GameObject[] Pages;

    //array for the control legend
    public GameObject[] ControlLegend;
    //array for the keyboard legend
    public GameObject[] KeyboardLegend;

    //the icon legend just takes one gameobject
    public GameObject IconsLegend;

    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    int FramesHolder = 0;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Staters CurrState;

    bool LegendSwitch;
    /// <summary>
    /// True for this frame when any page-switch input fired; reset at the start of every
    /// PagesSwitcherMethod call.
    /// </summary>
    bool Switcheroo;
    /// <summary>
    /// Stick latch: set when a push past 0.5 flips a page and cleared once the stick is back inside
    /// (-0.5, 0.5), so one push flips one page.
    /// </summary>
    bool LimitedAxis;
    /// <summary>
    /// Direction of the pending switch: true searches lower page indices, false higher ones.
    /// </summary>
    bool Lefter;


    void OnEnable()
    {
        //set the font size video resolution 
        if(ResizeLetters && !Resized)
        {
            // The true argument includes inactive children, so text on hidden pages gets resized
            // too.
            Text[] Letterers = GetComponentsInChildren<Text>(true);

            if(Letterers.Length != 0)
            {
                for(int i = 0; i < Letterers.Length; i++)
                {
                    Letterers[i].fontSize -= ResizeLettersSize;
                }
            }
            Resized = true;
        }


        if(Explorer == null)
        {
            // GetComponentsInChildren without true only returns active objects, so Legend has to
            // be active here to be found; the first match wins.
            if(GetComponent<JournalResizerScr>() && GetComponent<JournalResizerScr>().ObjtType == JournalResizerScr.ObjectTypes.Map)
            {
                Transform[] Tritries = GetComponentsInChildren<Transform>();
                
                if(Tritries.Length != 0)
                {
                    for(int i = 0; i < Tritries.Length; i++)
                    {
                        if(Tritries[i].name == ("Legend"))
                        {
                            IconsLegend = Tritries[i].gameObject;
                            break;
                        }
                    }
                }
                
            }


            // The player lookup only runs while Explorer is unset, so later enables reuse the
            // cached player.
            PlayerS = Trackingtong.PlayerFindingMethod3();
            
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }


        //resolution after a settings switch
        if(PlayerPrefs.GetFloat("AspectRatioPref") == 1.5f)
        {
            // Only a stored 1.777778 picks LargeSizer; every other value, including the 0 that an
            // unset preference returns, gets NormalSizer. For example a 16:9 setting scales both
            // backgrounds to 1.3.
            BgSizeMakersM(NormalSizer);
        }
        else if(PlayerPrefs.GetFloat("AspectRatioPref") == 1.333333f)
        {
            BgSizeMakersM(NormalSizer);
        }
        else if(PlayerPrefs.GetFloat("AspectRatioPref") == 1.25f)
        {
            BgSizeMakersM(NormalSizer);
        }
        else if(PlayerPrefs.GetFloat("AspectRatioPref") == 1.777778f)
        {
            BgSizeMakersM(LargeSizer);
        }
        else if(PlayerPrefs.GetFloat("AspectRatioPref") == 1.6f)
        {
            BgSizeMakersM(NormalSizer);
        }
        else
        {
            BgSizeMakersM(NormalSizer);
        }

        //resets the legend switcher
        LegendSwitch = false;

        // Each opening puts the overlay level with the camera's height in orthographic view,
        // whatever y the inspector held.
        CameraOffset.y = 0.0f;


        //activates the background
        BgObjt.SetActive(true);
        CanvasObjt.SetActive(true);

        JournalPerItemManagerScr[] TempItensForCheckThingy = new JournalPerItemManagerScr[0];


        //run through the scripts to check if any of them has the positive unlock
        //and be set in the page believe me, we need to have this, cause alot of
        //funny bugs occur without it, believe me
        for(int i = 0; i < Pages.Length; i++)
        {
            // A page is switched on just long enough to collect its items, because
            // GetComponentsInChildren without true skips inactive objects.
            Pages[i].SetActive(true); 
            
            TempItensForCheckThingy = Pages[i].GetComponentsInChildren<JournalPerItemManagerScr>();

            Pages[i].SetActive(false);

            //all the GameObjts with JournalPerItemManagerScr check whenever it's enabled
            //so here we check them and set the page all that
            if(TempItensForCheckThingy.Length != 0)
            {
                for(int e = 0; e < TempItensForCheckThingy.Length; e++)
                {
                    // No break, so the last page with any unlocked item becomes CurrPage; if none
                    // has one, CurrPage keeps its old value.
                    if(TempItensForCheckThingy[e].PrefCheckerForEnable())
                    {
                        CurrPage = i;
                    }
                }
            }
        }

        //sets the frame where it should start moving, cause of lag and the thingy
        FramesHolder = Time.frameCount + 5;

        //sound for pause menus opening
        //the sounds don't get disabled
        Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);

        // Booting ends once Time.frameCount passes FramesHolder, so enabling on frame 100 starts
        // Moving on frame 106. Sounds needs at least three clips, as index 1 plays here and index
        // 2 on quit.
        CurrState = Staters.Booting;
    }

    //super special resizer method lol
    //to the background

    void BgSizeMakersM(Vector3 MakeSizer)
    {
        //the background components that need to be resized
        Transform[] Trancy = GetComponentsInChildren<Transform>();

        //the problem is the objs aren't toghether!

        if(BlackBgObjt == null)
        {
            // The name searches only run while a reference is unset and only see active children;
            // with no break the last match wins. Both references have to end up set, since both
            // scales get written below.
            for(int i = 0; i < Trancy.Length; i++)
            {
                if(Trancy[i].name == "Black Solid Bg")
                {
                    BlackBgObjt = Trancy[i].gameObject;
                }
            }
        }

        if(SquaresBgObjt == null)
        {
            for(int i = 0; i < Trancy.Length; i++)
            {
                if(Trancy[i].name == "Black Bg")
                {
                    SquaresBgObjt = Trancy[i].gameObject;
                }
            }
        }


        BlackBgObjt.transform.localScale = MakeSizer;
        SquaresBgObjt.transform.localScale = MakeSizer;

    }



    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Runs every frame before the state step; while CameraObjt is still unset during Booting,
        // the legend choice is skipped.
        LegendsM();

        if(CurrState == Staters.Booting) 
        {
            BootingM();

        }
        else if(CurrState == Staters.Moving) 
        {
            MovingM();

        }
        else if(CurrState == Staters.Holding) 
        {
            HoldingM();
        }   
    }

    void LegendsM()
    {
        //check which one to display
        if(CameraObjt != null)
        {
            // A perspective camera hides both input legends; in orthographic view a PcController
            // shows the controller legend and no controller shows the keyboard one, while any
            // other input type leaves both as they are.
            if(!CameraObjt.GetComponent<Camera>().orthographic)
            {
                Trackingtong.ObjectCheckDisabler(KeyboardLegend);
                Trackingtong.ObjectCheckDisabler(ControlLegend);
            }
            else
            {
                Explore_Movement.InputType ConnectedInput = Trackingtong.CheckIfControllerConnectedM();

                if(ConnectedInput != Explore_Movement.InputType.None)
                {
                    if(ConnectedInput == Explore_Movement.InputType.PcController)
                    {
                        Trackingtong.ObjectCheckEnabler(ControlLegend);
                        Trackingtong.ObjectCheckDisabler(KeyboardLegend);
                    }                
                }
                else
                {
                    Trackingtong.ObjectCheckDisabler(ControlLegend);
                    Trackingtong.ObjectCheckEnabler(KeyboardLegend);
                }
            }
        }

        //if it's activated by a pressing of the e key, but this time
        //from a gamepad        

        if(Trackingtong.CheckBoolIfControllerConnectedM())
        {
            // Joystick button 0, or E on the keyboard, toggles the icon legend on press; the
            // release branches only clear LegendSwitch.
            if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0"))
            {
                if(IconsLegend != null)
                {
                    if(IconsLegend.activeInHierarchy)
                    {
                        IconsLegend.SetActive(false);
                    }
                    else
                    {
                        IconsLegend.SetActive(true);
                    }
                }
            }

            //to deactivate the legend offism
            if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
            {
                if(IconsLegend != null && LegendSwitch == true)
                {
                    LegendSwitch = false;
                }
            }
        }
        //the listener for the keyboard
        else
        {
            if(Keyboard.current.eKey.wasPressedThisFrame)
            {
                if(IconsLegend != null)
                {
                    if(IconsLegend.activeInHierarchy)
                    {
                        IconsLegend.SetActive(false);
                    }
                    else
                    {
                        IconsLegend.SetActive(true);
                    }
                }
            }

            //to deactivate the legend offism
            if(Keyboard.current.eKey.wasReleasedThisFrame)
            {
                if(IconsLegend != null && LegendSwitch == true)
                {
                    LegendSwitch = false;
                }
            }
        }

    }

    void HoldingM()
    {
        // Page input is handled before MakeAllPagesActiveBut, so a new CurrPage shows up in the
        // same frame.
        KeepMeAtposM();

        PagesSwitcherMethod();
        MakeAllPagesActiveBut();

        QuitterM();



    }


    void QuitterM()
    {
        // Joystick button 1 or 2 or Escape closes the journal, with PressedPause set before
        // control goes back to the player.
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            Trackingtong.StopLoopedInSecondary();
            Explorer.PressedPause = true;

            QuitM();
        }
    }


    void QuitM()
    {
        // Plays the closing clip, puts the player back in Exploring and returns this object to
        // ObjectPool; Explorer has to be set, which OnEnable takes care of.
        Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);

        Explorer.Over_State = Explore_Movement.Player_States.Exploring;

        
        ObjectPool.Recycle(this.transform);
    }



    void PagesSwitcherMethod()
    {
        Switcheroo = false;
        

        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5"))
        {
            Lefter = false;
            Switcheroo = true;
        }
        
        // Checked after button 5, so pressing both bumpers in one frame searches left.
        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4"))
        {
            Lefter = true;
            Switcheroo = true;
        }



        //checkers for if the stick is one axis only
        float BBBB = NewInputListenerTaltezoScr.Instance.PrimaryInputVector.x;

        // The release check runs before the push checks, so a stick swept from 0.7 to -0.7 between
        // frames doesn't flip left until it has sat one frame in the neutral band. Readings 0.2,
        // 0.7, 0.9, 0.3, 0.6 flip right on 0.7 and again on 0.6.
        if(BBBB >-0.5f && BBBB< 0.5f && LimitedAxis == true)
        {
            LimitedAxis = false;
        }

        // Stick flipping only applies to the Menu type; unlike OnEnable, there is no null check
        // here, so JournalResizerScr must be on this object.
        if(GetComponent<JournalResizerScr>().ObjtType == JournalResizerScr.ObjectTypes.Menu)
        {
            if(BBBB >= 0.5f && LimitedAxis == false)
            {
                Lefter = false;
                Switcheroo = true;
                LimitedAxis = true;
            }

            if(BBBB <= -0.5f && LimitedAxis == false)
            {
                Lefter = true;
                Switcheroo = true;
                LimitedAxis = true;
            }        
        }




        if(Switcheroo)
        {
            //allows for switching which pages the player can 
            //switch through and it includes a poison whereafter
            //it will change the pages, for speed through multiple pages
            //should also allow for skipping pages with no contents and
            //limiting it to just the available cats
            //look and see for what it does below

            bool FoundEh = false;
            bool ForRealEh = false;
            int PreCurrCacher = CurrPage;

            JournalPerItemManagerScr[] TempForChecker;
            TempForChecker = new JournalPerItemManagerScr[0];
            
            bool Firster = Lefter;

            if(Firster == false)
            {
                if(CurrPage < (Pages.Length-1))
                {

                    // Scans right for the nearest page holding an unlocked item. With CurrPage 1
                    // and page 4 the only unlocked one after it, pages 2 and 3 are checked and
                    // skipped and page 4 becomes the target.
                    for(int r = CurrPage+1; r < Pages.Length; r++)
                    {
                        Pages[r].SetActive(true);
                        TempForChecker = Pages[r].GetComponentsInChildren<JournalPerItemManagerScr>();
                        Pages[r].SetActive(false);
                        
                        if(TempForChecker.Length != 0)
                        {
                            for(int y = 0; y < TempForChecker.Length; y++)
                            {
                                if(TempForChecker[y].PrefCheckerForEnable())
                                {
                                    FoundEh = true;
                                    break;
                                }
                            }
                        }


                        if(FoundEh)
                        {
                            PreCurrCacher = r;
                            ForRealEh = true;
                            break;
                        }

                    }
                }

            }
            else if(Firster == true)
            {
                if(CurrPage > 0)
                {

                    // x counts steps back, checking CurrPage-1 down to 0; with CurrPage 3, page 2
                    // empty and page 1 unlocked, x=1 fails and x=2 picks page 1.
                    for(int x = 1; x <= CurrPage; x++)
                    {
                        Pages[CurrPage-x].SetActive(true);
                        TempForChecker = Pages[CurrPage-x].GetComponentsInChildren<JournalPerItemManagerScr>();
                        Pages[CurrPage-x].SetActive(false);
                        
                        if(TempForChecker.Length != 0)
                        {
                            for(int w = 0; w < TempForChecker.Length; w++)
                            {
                                if(TempForChecker[w].PrefCheckerForEnable())
                                {
                                    FoundEh = true;
                                    break;
                                }
                            }
                        }


                        if(FoundEh)
                        {
                            PreCurrCacher = CurrPage-x;
                            ForRealEh = true;
                            break;
                        }

                    }
                }
            }



            // When no page in that direction qualifies, nothing happens: no zoom-out, no sound,
            // and CurrPage stays put.
            if(ForRealEh)
            {
                GetComponent<JournalResizerScr>().MakeAutoZoomOutM();
                
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                CurrPage = PreCurrCacher;
            }




        }


    }

    void MovingM()
    {
        if(CameraObjt == null)
        {
            // If nothing carries the MainCamera tag this stays null and the search repeats next
            // frame; a camera that is found is first used on the following frame.
            CameraObjt = GameObject.FindWithTag("MainCamera");
            return;
        }
        else
        {
            KeepMeAtposM();
            CurrState = Staters.Holding;
        }

    }

    void KeepMeAtposM()
    {
        if(CameraObjt.GetComponent<Camera>())
        {
            // Orthographic view, or an object without a Camera, just follows at a world offset; a
            // perspective camera also lends its rotation and the offset runs along its axes, so
            // CameraOffset3D (0, 0, 2) keeps the journal two units straight ahead.
            if(CameraObjt.GetComponent<Camera>().orthographic)
            {
                transform.position = CameraObjt.transform.position+CameraOffset;
            }
            else
            {
                transform.rotation = CameraObjt.transform.rotation;

                transform.position = CameraObjt.transform.position+CameraObjt.transform.forward*CameraOffset3D.z+CameraObjt.transform.up*CameraOffset3D.y+CameraObjt.transform.right*CameraOffset3D.x;
            }
        }
        else
        {
            transform.position = CameraObjt.transform.position+CameraOffset;
        }


        if(SquaresBgObjt != null)
        {
            // The squares background only shows under an orthographic camera and is hidden under
            // perspective.
            if(CameraObjt.GetComponent<Camera>().orthographic)
            {
                if(SquaresBgObjt.activeInHierarchy == false)
                {
                    Trackingtong.ObjectCheckEnabler(SquaresBgObjt);
                    Trackingtong.ObjectCheckEnabler(SquaresBgObjt);
                    return;

                }
            }
            else
            {
                if(SquaresBgObjt.activeInHierarchy)
                {
                    Trackingtong.ObjectCheckDisabler(SquaresBgObjt);
                    Trackingtong.ObjectCheckDisabler(SquaresBgObjt);

                }
            }
        }
    }

    //just to let time for the code to update before shit happens
    void BootingM()
    {
        // Every Booting frame forces all pages off and then shows CurrPage again, so only that
        // page is visible while the start-up frames pass.
        for(int i = 0; i < Pages.Length; i++)
        {
            Pages[i].SetActive(false);
        }

        MakeAllPagesActiveBut();

        if(Time.frameCount > FramesHolder)
        {
            CurrState = Staters.Moving;
        }
    }

    void MakeAllPagesActiveBut()
    {
        // Despite the name, only CurrPage gets enabled and every other page disabled; a CurrPage
        // outside the array leaves all pages off.
        for(int i = 0; i < Pages.Length; i++)
        {
            if(i != CurrPage)
            {
                Trackingtong.ObjectCheckDisabler(Pages[i]);
            }
            else
            {
                Trackingtong.ObjectCheckEnabler(Pages[CurrPage]);    
            }
        }
    }

}
