using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Automated dialogs that bounce onto the screen, type out their lines and bounce away again
public class AutoDialogScript : MonoBehaviour
{
    public enum DialogsTypes
    {
        Normal,             // Normal bounce and mobile phone model.
        Queen,

    }

    public int GuiDepth;    // The depth of the GUI portion of the conversation

    // Values for reahping the UI after it's used from NGUI
    int ScrWid = 0;
    int ScreHei = 0;
    Matrix4x4 matrix1;

    // Values for dialog timings
    public float DialogWaitTime; // how much timer between coversation that the display waits before displaying the next

    // Values for how the dialos displays on screen  
    public float OffScreenOffset;  // how far offscreen the dialog will first appear                                       
    public float MinBaseOffsetX;        // Minimum X screen position value
    public float MaxBaseOffsetX;        // Maximum X screen position value
    public float MinBaseOffsetY;        // Minimum Y screen position value
    public float MaxBaseOffsetY;        // Maximum Y screen position value
    public float OffsetterDifferY = 80;     // Max/Min differendce in values for the target value
    float TargetX;                    // Target X screen position
    float TargetY;                    // Target Y screen position
    float OffTarget;                // Where the dialog starts its animation offscreen
    public Rect BaseRect;               // The GUI Rect for the moving dialog elements to move around
    public List<GuiXYoffsets> Offsets = new List<GuiXYoffsets>(); // Offsets of each GUI element from the base rect
    // Values of the dialog display objects
    public Texture2D DialogBox; // the dialog box object
    public float LettersTime;     //  how long it takes before new letters are displayed in the dialog

    // Values for the main dialog display
    public GUIStyle LettersStyle; // Displays the lines of the dialog, along with it's positions
    public GUIStyle NameStyle; // Displays the name of the speaker 

    // Values for the icon display
    public int IconNumber;          // The icon number in the display schemes
    public List<Texture2D> Icons = new List<Texture2D>(); // Internal list of Icon textures to use
    public int LetterPerIcon;       // The Amount of letters displayed for each time the icon is switched to another icon in a time
    int LettersIconCounter;         // Counter to switch between letters to change animated icons

    // Values for the Dialogs themselves
    int DialogsNumber = 0;          // The amount of dialogs that will be displayed (Usually 1, but can be more)
    public int CurrentDialog = 0;   // The current dialog being displayed on screen
    public string Name;                    // Name of the speaker that the text will appear as

    // Values for the Dialog array
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>(); //A list of dialog objects that's presaved into the object

    // Values for the dialog itself
    string FirstLine;       // Holder of the complete values froma  new line
    string SecondLine;      // Holder of the complete values from a new line
    string ThirdLine;       // Holder of the complete values from a new line
    bool Skipped;           // Flack to know if  the user skipped the dialog ot not
    bool StartedFirst;      // Checks to see if the first line of dialog has started yet
    bool FirstLineComplete; // Checks to see if the first line of dialog has finished its typping appearance
    bool StartedSecond;     // Checks to see if the second line of the dialog has started yet
    bool SecondLineComplete;// Checks to see if the second line of dialog has finished its typping appearance
    bool StartedThird;      // Checks to see if the third line of dialog has started yet
    bool ThirdLineComplete; // Checks to see if the third line of dialog has finished its typping appearance
    bool NextDialog;        // Checks to se if the next dialgo in queue can be typped or not

    // States
    Explore_Movement.Player_States State;

    //Object accessors
    public DialogIconScript Iconner;    // The DialogIcon Component on calling object if it has it.
    public DialogBoxScript Boxer;       // The DialogBox Component on calling object if it has it.

    // Values for sound typping   
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>(); // Values for the lettrs that are passed
    string Letter; // Letter holder for the value when passed

    // Values for the bounce function
    public AnimationCurve BounceCurve;  // The bounce curve that bounces down to the lowest position
    public float[] ObjectsYs;                 // The Resting YPosition on each GUI object

    public float BounceTime;    // How much time is available for teh bounce of the textbox
    public bool Bounced;        // Bool for debouncing between the end of the dialog
    public bool StartDebounce;  // Flag for starting the debounce function & deactivating of the GUIs 
    public bool DeBounced;      // Flag for when the debounce has completed each target. The Code can then move to the disabling the GUIs and disabling itself

    // Variables for the character pitch shifts in the components
    DialogPitchShiftBuilder ActingPitcher;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Values for the type of dialog used
    public DialogsTypes TypeOfDialog;

    /// <summary>
    ///  Set the charbacter icons before we do anything. Make sure the bounce curve is roadied as well
    /// </summary>
    void Awake()
    {
        // Awake copies the letter sounds and bounce curve from a DialogScript on the same object,
        // so that component must be present or this throws.
        LetterSounds = GetComponent<DialogScript>().LetterSounds; // Set the Jetter sounds before starting
        // This bounce curve is overwritten a few lines below by the one on the "Item Database"
        // object, so that one is what the bounce actually uses.
        BounceCurve = GetComponent<DialogScript>().BounceCurve;   // Set the bounce curve as well
        // Get the dialog speeds before anything else
        if(PlayerPrefs.GetInt("DialogsLetterSpeed") == 1)
        {
            // With LetterPerIcon at 1 the portrait swaps on every second letter, because the
            // counter must reach 1 before a swap and is then reset to 0.
            LettersTime = 0.04f; // Preffered Speed.
            LetterPerIcon = 1; // Letters to show before switching icons
        }
        else
        {
            // With LetterPerIcon at 0 the portrait swaps on every letter, which combines with the
            // slower 0.06 second pace per letter.
            LettersTime = 0.06f; // Slower than preferred Speed.
            LetterPerIcon = 0; // Letters to show before switching icons
        }
        // Load the icon textures from the resources
        Icons.Clear();
        // Icons are loaded by index from "Character Icons/Icon 0" through "Icon 163"; a missing
        // file adds a null entry, so the list indexes still line up with the dialog Icon numbers.
        for (int i = 0; i < 164; i++)
        {
            Icons.Add(Resources.Load<Texture2D>("Character Icons/Icon " + i));
        }

        // Bounce Curve time + targets
        DialogCurveHolder  CurveValueHolder = GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = CurveValueHolder.BounceCurve;
        BounceTime = CurveValueHolder.BounceTime;

        // Check if these variables exist before we do anything.
        if (GetComponent<DialogIconScript>() && GetComponent<DialogBoxScript>())
        {
            Iconner = GetComponent<DialogIconScript>();
            Boxer = GetComponent<DialogBoxScript>();
            TestUpM(); // Test the type prior to enabling

            // ObjectsYs needs at least four slots: 0 and 1 hold resting Y values, 2 and 3 hold the
            // start and end times of the bounce and debounce.
            ObjectsYs = new float[5];
            ObjectsYs[0] = Iconner.IconPosY;
            ObjectsYs[1] = Boxer.BoxPosY;
        }
    }

    /// <summary>
    /// Placeholder for setting up values that depend on the type of dialog
    /// </summary>
    void TestUpM()
    {
        switch (TypeOfDialog)
        {
            case DialogsTypes.Normal:
                break;

            case DialogsTypes.Queen:
                break;
        }
    }

    /// <summary>
    /// When this componetn is enabled the visible dialog screen will always start from the top or the bottom of the screen.
    /// Set up the coordinates for the gui elements too
    /// </summary>
    void OnEnable()
    {
        CurrentDialog = 0;

        // Bounce target stuff
        Bounced = false;
        StartDebounce = false;
        DeBounced = false;

        LettersIconCounter = 0;
        // DialogsNumber is refreshed here, but the update loop reads Dialogs.Count directly.
        DialogsNumber = Dialogs.Count;

        // Set up the GUI positioning values again in case they're changed

        TargetX = UnityEngine.Random.Range(MinBaseOffsetX, MaxBaseOffsetX); // Same as TargetY
        // The result picks which side of MinBaseOffsetY the target lands on; only the values 0 and
        // 1 are handled, and any other value leaves TargetY as it was from the previous run.
        int dontCameFromTheBottom = Trackingtong.RandomizerMethod(2,0,2000);
            
        switch(dontCameFromTheBottom)
        {
            case 0:
                // Case 0 biases the target downward, for example with OffsetterDifferY at 80 the
                // offset is between -20 and +80.
                TargetY = MinBaseOffsetY + UnityEngine.Random.Range(-OffsetterDifferY*0.25f, OffsetterDifferY);
                break;
            case 1:
                // Case 1 biases it upward, for example with OffsetterDifferY at 80 the offset is
                // between -80 and +20.
                TargetY = MinBaseOffsetY + UnityEngine.Random.Range(-OffsetterDifferY , OffsetterDifferY*0.25f);
                break;

        }
        BaseRect.x = TargetX;

        // Random.Range(0, 100) returns 0 to 99, so the values 0 through 50 give 51 chances in 100
        // of entering from above the screen instead of below.
        if (UnityEngine.Random.Range(0, 100) <= 50)
        {
            OffTarget = 0 - OffScreenOffset;
        }
        else
        {
            OffTarget = UnityEngine.Screen.height + OffScreenOffset;
        }
        BaseRect.y = OffTarget; // Then the target Y
        // Offsets must hold at least seven entries: 0 to 2 are the text lines, 3 is the name, 4 is
        // the icon, 5 is the box, and 6 is the bounce overshoot used in Update.
        Rect FirstLinePosition = new Rect(BaseRect.x + Offsets[0].OffsetX, BaseRect.y + Offsets[0].OffsetY, 0, 0); // The top line
        Rect SecondLinePosition = new Rect(BaseRect.x + Offsets[1].OffsetX, BaseRect.y + Offsets[1].OffsetY, 0, 0);// Second Line
        Rect ThirdLinePosition = new Rect(BaseRect.x + Offsets[2].OffsetX, BaseRect.y + Offsets[2].OffsetY, 0, 0);// The Third
        Rect NamePosition = new Rect(BaseRect.x + Offsets[3].OffsetX, BaseRect.y + Offsets[3].OffsetY, 0, 0); // The name position

        Rect IconPosition = new Rect(BaseRect.x + Offsets[4].OffsetX, BaseRect.y + Offsets[4].OffsetY, 0 + Iconner.IconSizeX, 0 + Iconner.IconSizeY); // The Icon Position
        Rect BoxPosition = new Rect(BaseRect.x + Offsets[5].OffsetX, BaseRect.y + Offsets[5].OffsetY, 0 + Iconner.IconSizeX, 0 + Iconner.IconSizeY);// The Box Position

        // Set the letters to be empty
        FirstLine = "";
        SecondLine = "";
        ThirdLine = "";
        Name = "";

        Iconner.IconPosX = IconPosition.x;   // Set the original X position of the icon that we want it to have
        Iconner.IconPosY = IconPosition.y;   // Set the original Y position of the icon that we want it to have
        Boxer.BoxPosX = BoxPosition.x;       // Set the original X position of the box that we want it to have
        Boxer.BoxPosY = BoxPosition.y;       // Set the original Y position of the box that we want it to have

        // set the icon to the regular first icon. Find if which icon index it is
        for (int i = 0; i < Icons.Count; i++)
        {
            // This search keeps the last match, so if the same texture appears at several indexes,
            // the highest index wins.
            if (Iconner.Icon == Icons[i])
            {
                IconNumber = i;
            }
        }
        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
        Iconner.Icon = null;
        Boxer.enabled = true;
        Iconner.enabled = true;
        // Dialogs must not be empty when the component is enabled, because the first entry's Icon
        // is read here without a check.
        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];

        // The bounce-in runs from this moment for BounceTime seconds; Update leaves the text
        // hidden until it finishes.
        ObjectsYs[2] = Time.time; // The starting TIme target
        ObjectsYs[3] = Time.time + BounceTime; // The ending time target

        FirstLine = ""; // Clean up all the text / lines whenever the dialog is reset at the beginning
        SecondLine = "";
        ThirdLine = "";
        Skipped = false;
        StartedFirst = false;
        FirstLineComplete = false;
        StartedSecond = false;
        SecondLineComplete = false;
        StartedThird = false;
        ThirdLineComplete = false;
        NextDialog = false;

        // Create a pitchholder that will find the acting PitchController
        ActingPitcMakerM();
    }

    /// <summary>
    /// Method reference for this object, uses the list of overriding pitchers to find the acting
    /// pitcher that will be used here. The speaker name of the current dialog is checked against the
    /// character pitch dialogs, and a default pitcher is created when none matches.
    /// </summary>
    void ActingPitcMakerM()
    {
        // Set the flag of the pitch just in case
        bool CorrectPitcherFlat = false;

        // Check to see if the current dialog is empty or not incase nothing is overriden
        if (CurrentDialog <= Dialogs.Count - 1)
        {
            // This looks up whether the current speaker has its own pitch; only the first entry
            // with a matching SpeakerName is used.
            List<DialogPitchShiftBuilder> ListOfOverPitchers = Trackingtong.FindListOfOverPitcherM();

            // Check if there's even a list within to being with
            if (ListOfOverPitchers.Count > 0)
            {
                // go through the list as well to find the pitchers whom have overriden characters
                for (int i = 0; i < ListOfOverPitchers.Count; i++)
                {
                    // When the track type matches with the dialog speaker we have a winner
                    if (Dialogs[CurrentDialog].Name == ListOfOverPitchers[i].SpeakerName)
                    {
                        ActingPitcher = ListOfOverPitchers[i];
                        CorrectPitcherFlat = true; // Set the flag so that the dialog won't generate its own
                        break; // break from the loop when found
                    }
                }
            }
        }
        if (!CorrectPitcherFlat) // if nothing is found, create a new one
        {
            // When no speaker matches, or the dialog list is empty, a fresh default builder is
            // used so that ActingPitcher is never left unset.
            ActingPitcher = new DialogPitchShiftBuilder();
        }
    }

    /// <summary>
    ///  Update the GUI for this dialog so that it's always in the screen resolution size
    /// </summary>
    void Update()
    {
        float ResHei = 768f;
        float ResWid = 1024f;
        // Everything is laid out for a 1024 by 768 screen and scaled to the real one; for example,
        // at 2048 by 1536 the scale is 2 on both axes.
        matrix1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / ResWid, Screen.height / ResHei, 1));

        // Set the Current SCreen Width & Height
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        // Bounce prior to anything
        if (Bounced == false && Time.time <= ObjectsYs[3])
        {
            switch (TypeOfDialog)
            {   // Bounce settings are at NORMAL
                case DialogsTypes.Normal:
                    // Progress t runs from 0 to 1 across the bounce time. The box moves from off
                    // screen toward TargetY, plus an overshoot of Offsets[6].OffsetY scaled by the
                    // curve at t.
                    BaseRect.y = Mathf.Lerp(OffTarget, TargetY + Offsets[6].OffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time)), Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time));
                    break;
            }
            // Returning here stops typing from starting until the bounce has finished.
            return; // Exit after bounced has not completed 
        }
        else if (Bounced == false && Time.time > ObjectsYs[3])
        {
            // End the bounce
            switch (TypeOfDialog)
            {
                case DialogsTypes.Normal:
                    // This snaps the box to its exact resting Y, because the last frame of the
                    // lerp may have stopped short of it.
                    BaseRect.y = TargetY;
                    break;
            }
            Bounced = true;
        }
        else if (Bounced == true && StartDebounce == false)
        {
            if (NextDialog == false)
            {
                // Do the default text
                if (StartedFirst == false && CurrentDialog < Dialogs.Count)
                {
                    // Set the values for the small icons and letter sounds
                    Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];
                    // get the number of the icon that's occuring in our animation cycle for the letters
                    for (int i = 0; i < Icons.Count; i++)
                    {
                        if (Iconner.Icon == Icons[i])
                        {
                            IconNumber = i; // The icon we currently stored
                        }
                    }
                }
                // Update the name of the current speaker
                Name = Dialogs[CurrentDialog].Name;
                // These three checks start each line's typing once, in order. The Started flags
                // are set inside the coroutines before their first yield, which stops a second
                // copy starting on the next frame.
                if (FirstLineComplete == false && StartedFirst == false)
                {
                    StartCoroutine(FirstLineTypping());
                }
                if (FirstLineComplete == true && StartedSecond == false)
                {
                    StartCoroutine(SecondLineTypping());
                }
                if (SecondLineComplete == true && StartedThird == false)
                {
                    StartCoroutine(ThirdLineTypping());
                }
            }

            if (NextDialog == true)
            {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }

                // On the last entry the box leaves instead of advancing, and the debounce runs in
                // half the time of the bounce-in.
                if (CurrentDialog == Dialogs.Count - 1)
                {
                    ObjectsYs[2] = Time.time; // The starting TIme target
                    ObjectsYs[3] = ObjectsYs[2] + BounceTime/2; // The ending time target (Debouce will be twice quicker)
                    StartDebounce = true; // Start debounce to finsih the dialog and call it complete
                    return; // just incase we exit the debounce all at once
                }
                // CurrentDialog only grows by one per finished entry, and the previous check ends
                // the run before it can pass the last index.
                if (CurrentDialog < Dialogs.Count)
                {
                    Skipped = false;
                    CurrentDialog++;

                    // Clean up all the text / lines whenever the dialog is reset at the beginning
                    FirstLine = "";
                    SecondLine = "";
                    ThirdLine = "";

                    StartedFirst = false;
                    FirstLineComplete = false;
                    StartedSecond = false;
                    SecondLineComplete = false;
                    StartedThird = false;
                    ThirdLineComplete = false;
                    NextDialog = false;
                }
            }
        }
        else if (Bounced == true && StartDebounce == true)
        {
            // Bounce prior to anything
            if (DeBounced == false)
            {
                if (Time.time <= ObjectsYs[3])
                {
                    // This mirrors the bounce-in, moving from TargetY back toward the same
                    // off-screen side the box came in from.
                    BaseRect.y = Mathf.Lerp(TargetY, OffTarget + Offsets[6].OffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time)), Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time));
                    return; // Exit after debounced has not completed 
                }
                else
                {
                    DeBounced = true;
                }
            }
            else
            {
                // Do either the level complete or regular movement dialog complete and end
                EndingM();
            }
        }
    }

    /// <summary>
    /// When the dialog is complete, turn off everything except maybe for the values. In which later we can have different kinds of characters
    /// appear.
    /// </summary>
    void EndingM()
    {
        Iconner.enabled = false;
        Boxer.enabled = false;
        // Disabling this component ends the run, and other scripts wait for that; enabling it
        // again calls OnEnable, which resets all the state.
        this.enabled = false;
    }
    /// <summary>
    /// When a valuie needs to be changed or assinged then we can call this method
    /// </summary>
    /// <param name="CheckValue"></param>
    /// <param name="MakeValue"></param>
    void MakeValueM(float CheckValue, float MakeValue)
    {
        // The parameters are passed by value, so this assignment has no effect outside the method.
        if (CheckValue != MakeValue)
        {
            CheckValue = MakeValue;
        }
    }

    void IconsSwitchingM()
    {
        // The portrait alternates between Icons[IconNumber] and the texture at the next index, so
        // each talking portrait needs its alternate frame stored directly after it.
        if (LettersIconCounter >= LetterPerIcon)
        {
            // The last icon in the list has no next frame, so that portrait stays fixed.
            if (Icons.Count > IconNumber + 1)
            {
                // If the currwnt icon is the first one, swallow it for the one that's a difference numebr and then switch it back to the first icon for the next lette
                if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber + 1];
                }
                else if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber + 1])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }
            else
            {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }

            // Reset the LettersIconCounter to zero obviouslyl
            LettersIconCounter = 0;
        }
        else
        {
            LettersIconCounter++;
        }
    }

    // Types out the word for the specified character and dialog
    IEnumerator FirstLineTypping()
    {
        // An empty line is marked as complete at once, so the next line starts on the following
        // frame.
        if (Dialogs[CurrentDialog].Line1 == "")
        {
            StartedFirst = true;
            FirstLineComplete = true;
        }
        else
        {
            // foreach loop reads off each character in a string one at a time until it's complete
            StartedFirst = true;
            foreach (char AddChar in Dialogs[CurrentDialog].Line1.ToCharArray())
            {
                // A single += would be enough here; the extra assignment just stores the same
                // string again.
                FirstLine = FirstLine += AddChar; // Add a character one at a time to our string till the string matches the character length
                IconsSwitchingM(); // Call the method that switches the icons l8r

                Letter = AddChar.ToString(); // Conver this to a string

                // if we have this component on the object, then play the effect sounds when playng
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter); // call the letter sound start
                    // An object with an AudioSource gets one more frame of delay per letter, on
                    // top of LettersTime.
                    yield return 0; // Start the music again at the next frame
                }
                // How fast the Time on time will wait before typping another letter
                yield return new WaitForSeconds(LettersTime);

                // If the FirstLine length is the same as the dialog line with it's character turn the completed flag for that on so that the next one can start up
                if (FirstLine.ToCharArray().Length == Dialogs[CurrentDialog].Line1.ToCharArray().Length)
                {
                    FirstLineComplete = true;
                }
            }
        }
    }

    // Typpes out the word for the specified character and dialog
    IEnumerator SecondLineTypping()
    {
        if (Dialogs[CurrentDialog].Line2 == "")
        {
            StartedSecond = true;
            SecondLineComplete = true;
        }
        else
        {
            // foreach loop reads off each character in a string one at a time until it's complete
            StartedSecond = true;
            foreach (char AddChar in Dialogs[CurrentDialog].Line2.ToCharArray())
            {
                SecondLine = SecondLine += AddChar; // Add a character one at a time to our string till the string matches the character length
                IconsSwitchingM(); // Call the method that switches the icons l8r

                Letter = AddChar.ToString(); // Conver this to a string

                // if we have this component on the object, then play the effect sounds when playng
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter); // call the letter sound start
                    yield return 0; // Start the music again at the next frame
                }
                // How fast the Time on time will wait before typping another letter
                yield return new WaitForSeconds(LettersTime);

                // If the Secondline length is the same as the dialog line with it's character turn the completed flag for that on so that the next one can start up
                if (SecondLine.ToCharArray().Length == Dialogs[CurrentDialog].Line2.ToCharArray().Length)
                {
                    SecondLineComplete = true;
                }
            }
        }
    }

    // Typpes out the word for the specified character and dialog
    IEnumerator ThirdLineTypping()
    {
        if (Dialogs[CurrentDialog].Line3 == "")
        {
            StartedThird = true;
            // This guard keeps WaitToNext from being started more than once for the same entry.
            if (ThirdLineComplete == false)
            {
                StartCoroutine(WaitToNext());
            }
            ThirdLineComplete = true;

            // At the end of the Dialog icons and sounds stop and thew wait till the next dialog appears to designate which icon to display
            // Set the icon to the original icon and remake the sound
            if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
            {
                GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
            }
        }
        else
        {
            // foreach loop reads off each  character in a string one at a time until it's complete

            StartedThird = true;
            foreach (char AddChar in Dialogs[CurrentDialog].Line3.ToCharArray())
            {
                ThirdLine = ThirdLine += AddChar; // Add a character one at a time to our string till the string matches the character length
                IconsSwitchingM(); // Call the method that switches the icons l8r

                Letter = AddChar.ToString(); // Conver this to a string
                // if we have this component on the object, then play the effect sounds when playng
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter); // call the letter sound start
                    yield return 0; // Start the music again at the next frame
                }
                // How fast the Time on time will wait before typping another letter
                yield return new WaitForSeconds(LettersTime);

                if (ThirdLine.ToCharArray().Length == Dialogs[CurrentDialog].Line3.ToCharArray().Length)
                {
                    if (ThirdLineComplete == false)
                    {
                        StartCoroutine(WaitToNext());
                    }
                    ThirdLineComplete = true;
                    // At the end of the Dialog icons and sounds stop and thew wait till the next dialog appears to designate which icon to display
                    // Set the icon to the original icon and remake the sound
                    if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                    {
                        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                    }
                }
            }
        }
    }

    // Wait for the dialog wait time before the next dialog shows up
    IEnumerator WaitToNext()
    {
        // GottaWait is never read afterward.
        int GottaWait = CurrentDialog;
        yield return new WaitForSeconds(DialogWaitTime);
        // Setting NextDialog lets Update either move to the next entry or start the debounce on
        // its next pass.
        NextDialog = true;
    }

    /// <summary>
    /// Draw the components for the dialog players.
    /// </summary>
    void OnGUI()
    {
        GUI.depth = GuiDepth;
        // The matrix is still all zero until the first Update runs, so nothing is drawn on that
        // first GUI pass.
        if (matrix1 != Matrix4x4.zero)
        {
            GUI.matrix = matrix1;

            Rect FirstLinePosition = new Rect(BaseRect.x + Offsets[0].OffsetX, BaseRect.y + Offsets[0].OffsetY, 0, 0); // The top line
            Rect SecondLinePosition = new Rect(BaseRect.x + Offsets[1].OffsetX, BaseRect.y + Offsets[1].OffsetY, 0, 0);// Second Line
            Rect ThirdLinePosition = new Rect(BaseRect.x + Offsets[2].OffsetX, BaseRect.y + Offsets[2].OffsetY, 0, 0);// The Third Line
            Rect NamePosition = new Rect(BaseRect.x + Offsets[3].OffsetX, BaseRect.y + Offsets[3].OffsetY, 0, 0); // The name position

            Rect IconPosition = new Rect(BaseRect.x + Offsets[4].OffsetX, BaseRect.y + Offsets[4].OffsetY, 0 + Iconner.IconSizeX, 0 + Iconner.IconSizeY); // The Icon Position
            // The box uses its own size here, while OnEnable gave it the icon's size for its
            // starting position.
            Rect BoxPosition = new Rect(BaseRect.x + Offsets[5].OffsetX, BaseRect.y + Offsets[5].OffsetY, 0 + Boxer.BoxSizeX, 0 + Boxer.BoxSizeY);// The Box Position

            // Set the fixed X and Y to the correct positon based on the X of center screen and the Y from the Bounce
            Iconner.IconPosX = IconPosition.x;   // Set the original X position of the icon that we want it to have
            Iconner.IconPosY = IconPosition.y;   // Set the original Y position of the icon that we want it to have
            Boxer.BoxPosX = BoxPosition.x;       // Set the original X position of the box that we want it to have
            Boxer.BoxPosY = BoxPosition.y;       // Set the original Y position of the box that we want it to have

            // If the Debounce has not yet started then we are able to draw these gui elements
            if (Bounced && !StartDebounce)
            {
                // Draw the text letters
                GUI.Label(FirstLinePosition, FirstLine, LettersStyle);
                GUI.Label(SecondLinePosition, SecondLine, LettersStyle);
                GUI.Label(ThirdLinePosition, ThirdLine, LettersStyle);
                GUI.Label(NamePosition, Name, NameStyle);
            }
        }
    }

    /// <summary>
    /// For the second attempt at the Dialog system, the sound will be played manually in the case that the single string letter is the same as the ABC array letter.
    /// </summary>
    /// <param name="EnteredLetter">Used to pass the letter so we can see if it corresponds to the letters stored</param>
    void LetterSoundSelect(string EnteredLetter)
    {
        // Search the list for the pertinent letter and audio value
        for (int i = 0; i < LetterSounds.Count; i++)
        {
            // If the letter of the array corresponds, and the test clip has a value then play it.
            if (EnteredLetter == LetterSounds[i].Letter && LetterSounds[i].Sound != null)
            {
                Trackingtong.PlayOneShotOnSecondaryPitch(LetterSounds[i].Sound, ActingPitcher.Pitcher);
                break;
            }
        }
    }
}
