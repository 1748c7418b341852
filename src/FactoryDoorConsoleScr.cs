/*
 * Runs a password console that unlocks a door. Trigger callbacks track whether the player is in
 * range and cache the player's movement component. Update drives a three-state machine: Idle waits
 * for an interact press, Using reads typed characters into a display array that OnGUI draws, and
 * Inactive does nothing. A matching password writes DoorPref as 1 to PlayerPrefs, opens the door
 * and enables the listed objects. Start reads that same key on later loads and leaves the console
 * switched off. The display array must be filled with spaces before Using starts, because a space
 * is what marks a slot as empty.
 */
using UnityEngine;

public class FactoryDoorConsoleScr : MonoBehaviour
{
    #region Variables
    #region GameObjects
    /// <summary>
    /// Shown while Idle and the player is in range, hidden while Using, and switched off in Start
    /// when the door is already unlocked.
    /// </summary>
    public GameObject ActionIcon;
    #endregion
    #region General
    /// <summary>
    /// Set true on trigger enter and stay, and false on exit, so IdleM accepts interaction only
    /// while the player is inside the trigger.
    /// </summary>
    bool PlayerHere;
    /// <summary>
    /// PlayerPrefs key where a stored 1 means solved; CorrectPassEnter writes it and Start checks
    /// it. A missing key reads as 0, so a fresh save starts Idle.
    /// </summary>
    public string DoorPref;

    /// <summary>
    /// Update handles Idle and Using; Inactive falls through the switch with no work, and OnGUI
    /// draws only in Using.
    /// </summary>
    public enum Staters
    {
        Idle
        ,Using
        ,Inactive
    }
    #endregion
    #region Things
    
    public GameObject Door;
    /// <summary>
    /// Fetched in Start only while the door is still locked; CorrectPassEnter uses it to switch the
    /// door to StandBy.
    /// </summary>
    LabDoorsScr DoorScr;
    GameObject PlayerS;
    /// <summary>
    /// Cached on the first player trigger contact and reused by INputterM, CorrectPassEnter and the
    /// exit paths, which all change its Over_State.
    /// </summary>
    Explore_Movement Explorer;
    #endregion
    #region PasswordStuff
    public string Password;
    float BlinkTime = 0.6f;
    /// <summary>
    /// One slot per password character, where a space means empty. Start allocates it with default
    /// chars, so ClearDispChars in EnterPressM must fill it with spaces before input begins.
    /// </summary>
    public char[] DispCharArrayer;
    /// <summary>
    /// A space in the password makes that slot permanently empty: input skips it and no cursor is
    /// ever drawn there.
    /// </summary>
    char[] PassCharArrayer;
    #endregion
    #region GUI
    public Staters CurrState;
    public int GuiLayer;
    public GUIStyle Letters;
    /// <summary>
    /// One rectangle per password slot, indexed like the password, so it needs at least as many
    /// entries as the password has characters.
    /// </summary>
    public Rect[] Rects;
    /// <summary>
    /// Underscore labels are drawn this far above each slot rectangle.
    /// </summary>
    public float OffsetY;
    public GUISkin ConsoleSkin;
    public GUIStyle Letters2;
    public Rect HeaderRect;
    public GUIStyle Letters3;
    public Rect LowerRect;
    #endregion
    #region Actions
    public GameObject[] EnableOnUnlock;

    #endregion
    #region Times
    /// <summary>
    /// Time.time at which LineBlinkerM next flips Titiler.
    /// </summary>
    float TargetTime;
    #endregion
    #region Sounds
    public AudioClip BootingSound;
    public AudioClip[] KeysSound;
    public AudioClip CorrectEnterSound;
    public AudioClip IncorrectEnterSound;
    #endregion
    #region Matricies
    /// <summary>
    /// Rebuilt on every OnGUI call from ScreenMatrixAdjuster and applied to everything drawn after
    /// the full-screen filter.
    /// </summary>
    Matrix4x4 Matrixter;
    #endregion
    #region Scalars
    /// <summary>
    /// Blink phase: the cursor underscore on the first empty slot is drawn only while this is true.
    /// </summary>
    bool Titiler;
    #endregion
    #region VectorsAndQuats
    #endregion
    #region Enumatorators
    #endregion
    #region Booleaniacs
    #endregion
    #region Functions
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    #endregion
    #endregion
    #region OtsideClasses
    #endregion
    /// <summary>
    /// Only the first contact pays for GetComponent; later entries just set PlayerHere.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            #region Optimization
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            #endregion

            PlayerHere = true;
        }
    }
    /// <summary>
    /// Mirrors OnTriggerEnter on every physics step, so PlayerHere is re-asserted for as long as
    /// the player overlaps the trigger.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        #region OnEnteribatorstayInite
        if (Detektor.gameObject.tag == "Player")
        {
            #region Optimization
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            #endregion

            PlayerHere = true;
        }
        #endregion
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    private void Start()
    {
        // A stored 1 means the door was solved earlier, so the console disables its collider and
        // icon and goes Inactive. DoorScr and both char arrays are left unset, and Inactive never
        // reaches the code that reads them.
        if(PlayerPrefs.GetInt(DoorPref) == 1)
        {
            #region ProperDeactivation
            GetComponent<Collider>().enabled = false;
            ActionIcon.SetActive(false);
            CurrState = Staters.Inactive;
            #endregion
        }
        else
        {
            DoorScr = Door.GetComponent<LabDoorsScr>();
            GetComponent<Collider>().enabled = true;
            CurrState = Staters.Idle;
            // The display length follows the password length, so the length test in
            // PasswordCheckerM passes as long as the password is unchanged since Start.
            PassCharArrayer = Password.ToCharArray();
            DispCharArrayer = new char[PassCharArrayer.Length];
        }
    }
    private void Update()
    {
        UberM();
    }
    void OnGUI()
    {
        #region PasswordStuff
        if (CurrState == Staters.Using)
        {
            // The identity matrix is set first so the filter texture covers the real screen size;
            // the adjusted matrix then scales the header, hint and slot labels.
            Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);
            GUI.depth = GuiLayer;
            #region Matricies
            GUI.matrix = Matrix4x4.identity;
            GUI.DrawTexture
            (new Rect(0, 0, Screen.width, Screen.height), ConsoleSkin.GetStyle("Filter").normal.background);
            GUI.matrix = Matrixter;
            #endregion
            #region Label
            GUI.Label(HeaderRect, "Password Locked", Letters2);
            GUI.Label(LowerRect, "Use your Keyboard", Letters3);
            #endregion
            #region Letters
            DrawLettersM();
            #endregion
        }
        #endregion
    }
    void UberM()
    {
        #region StateManager
        switch (CurrState)
        {
            #region Idle
            case Staters.Idle:
                // The icon follows PlayerHere while Idle and is forced off while the console is in
                // use.
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                IdleM();
                break;
            #endregion
            case Staters.Using:

                Trackingtong.ActionIconEnabler(ActionIcon, false);
                #region Password
                // Timing lives in Update, while OnGUI, which Unity may call several times per
                // frame, only reads Titiler.
                LineBlinkerM();
                INputterM();
                #endregion
                break;
        }
        #endregion
    }
    #region Password
    /// <summary>
    /// Each frame handles, in order, one typed character, backspace, exit and then Enter. Character
    /// entry is skipped while Enter or Escape is held, so the frame that submits or leaves does not
    /// also type a character.
    /// </summary>
    void INputterM()
    {
        #region Inputter
        // Only the first empty slot may take a character, so a key can never skip ahead to a later
        // slot. Slots under a password space stay empty and are passed over.
        bool Flagger = false;
        for (int i = 0; i < DispCharArrayer.Length; i++)
        {
            if (DispCharArrayer[i] == " ".ToCharArray()[0] && PassCharArrayer[i] != " ".ToCharArray()[0] && !Flagger)
            {
                Flagger = true;
                char WhiteSpacer = new char();
                WhiteSpacer = " ".ToCharArray()[0];
                #region Keysetter
                if (!UnityEngine.InputSystem.Keyboard.current.enterKey.isPressed &&
                    !UnityEngine.InputSystem.Keyboard.current.escapeKey.isPressed)
                {
                    // The first result is only screened against the four listed characters, which
                    // never fill a slot; RetrieveLastCharM is called again below to take the
                    // character.
                    string HolderString = Trackingtong.RetrieveLastCharM();
                    #region AraaesExceptions
                    if (HolderString != "ñ"  && HolderString != "Ñ" && HolderString != "°" && HolderString != "¬"
                        )
                    {
                        // A null result means no character this frame, and the slot stays empty;
                        // otherwise a random key clip plays and the first character of the string
                        // is taken.
                        if(Trackingtong.RetrieveLastCharM() != null)
                        {
                            if (KeysSound.Length > 0)
                            {
                                Trackingtong.PlayOneShotOnSecondary(KeysSound[Trackingtong.RandomizerMethod
                                (KeysSound.Length, 0, 1000 * KeysSound.Length)]);
                            }
                            WhiteSpacer = Trackingtong.RetrieveLastCharM().ToCharArray()[0];
                        }
                    }

                    #endregion

                }

                #endregion
                // A typed space leaves the variable at its space value, so nothing is written and
                // the slot stays empty.
                if (WhiteSpacer != " ".ToCharArray()[0])
                {
                    DispCharArrayer[i] = WhiteSpacer;
                    break;
                }
            }
        }
        #endregion
        #region Backspace
        // Backspace clears the rightmost filled slot. Example: with password length 4 and display
        // "ab  ", the backward scan checks index 3, then 2, then clears index 1, giving "a   ".
        // Once slot 0 is empty, the next backspace leaves the console instead.
        if (UnityEngine.InputSystem.Keyboard.current.backspaceKey.wasPressedThisFrame)
        {
            if (DispCharArrayer[0] != " ".ToCharArray()[0])
            {
                for (int i = 1; i <= DispCharArrayer.Length; i++)
                {
                    if (DispCharArrayer[DispCharArrayer.Length - i] != " ".ToCharArray()[0])
                    {
                        if (KeysSound.Length > 0)
                        {
                            Trackingtong.PlayOneShotOnSecondary(KeysSound[Trackingtong.RandomizerMethod
                            (KeysSound.Length, 0, 1000 * KeysSound.Length)]);
                        }
                        DispCharArrayer[DispCharArrayer.Length - i] = " ".ToCharArray()[0];
                        break;
                    }
                }
            }
            else
            {
                ExitPressM();
            }
        }
        #endregion
        #region Exitables
        // Controller button 1 counts only on PcController input and while no keyboard key is held;
        // Escape exits on any input type.
        if ( (Explorer.CurrentInput == Explore_Movement.InputType.PcController &&
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1") &&
            !UnityEngine.InputSystem.Keyboard.current.anyKey.isPressed) ||

            UnityEngine.InputSystem.Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            ExitPressM();
        }
        #endregion
        #region PasswordSend
        if (UnityEngine.InputSystem.Keyboard.current.enterKey.wasPressedThisFrame)
        {
            if (PasswordCheckerM(DispCharArrayer, PassCharArrayer))
            {
                CorrectPassEnter();
            }
            else
            {
                WrongPassEnterM();
            }
        }
        #endregion
    }
    /// <summary>
    /// True only when the lengths match and the last slot is filled or under a password space. The
    /// comparison ignores case, so "AbC" matches "abc". Equal lengths of 0 return true.
    /// </summary>
    bool PasswordCheckerM(char[] CompareChars, char[] PasswordChars)
    {
        bool FlagaCheck = true;
        #region NullChecker
        if (CompareChars.Length != PasswordChars.Length)
        {
            FlagaCheck = false;
        }
        else if (CompareChars.Length > 0)
        {
            // Slots fill left to right, so a filled last slot means every slot is filled. A last
            // slot under a password space stays empty, and the full comparison below decides.
            if (CompareChars[CompareChars.Length - 1] != " ".ToCharArray()[0] ||
                PasswordChars[PasswordChars.Length - 1] == " ".ToCharArray()[0])
            {
                string CompareCharHolder = "";
                string PasswordCharHolder = "";
                #region CharAdder
                // The length test above makes both arrays the same size, so index i is valid in
                // both.
                for (int i = 0; i < CompareChars.Length; i++)
                {
                    CompareCharHolder += CompareChars[i].ToString();
                    PasswordCharHolder += PasswordChars[i].ToString();
                }
                #endregion
                #region StringHamMaker
                CompareCharHolder = CompareCharHolder.ToLower();
                PasswordCharHolder = PasswordCharHolder.ToLower();
                #endregion
                #region String Comparer
                if (CompareCharHolder != PasswordCharHolder)
                {
                    FlagaCheck = false;
                }
                #endregion

            }
            else
            {
                FlagaCheck = false;
            }
        }
        #endregion

        return FlagaCheck;
    }
    /// <summary>
    /// The unlock is saved before the door opens, so Start finds DoorPref as 1 on any later load.
    /// The door's collider is enabled and the console's own collider disabled, which stops this
    /// trigger from reporting the player.
    /// </summary>
    void CorrectPassEnter()
    {
        Trackingtong.PlayOneShotOnSecondary(CorrectEnterSound);
        PlayerPrefs.SetInt(DoorPref, 1);
        #region FinalSetters
        DoorScr.CurrDoorState = LabDoorsScr.DoorStaters.StandBy;
        Trackingtong.MakeAnimPlay(Door.GetComponent<tk2dSpriteAnimator>(), DoorScr.Anims[0].Text);
        Door.GetComponent<Collider>().enabled = true;
        GetComponent<Collider>().enabled = false;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        #endregion
        #region EnableOnUnlock
        if (EnableOnUnlock.Length > 0)
        {
            Trackingtong.ObjectCheckEnabler(EnableOnUnlock);
        }
        #endregion
        Trackingtong.PlayEureka();
        // Inactive stops both Update and OnGUI from doing any further console work.
        CurrState = Staters.Inactive;
    }
    /// <summary>
    /// The typed characters are left in place; EnterPressM clears them when the console is opened
    /// again.
    /// </summary>
    void WrongPassEnterM()
    {
        Trackingtong.PlayOneShotOnSecondary(IncorrectEnterSound);
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.Idle;
    }
    /// <summary>
    /// Shared by Escape, the controller exit and backspace on an empty display; it hands control
    /// back to the player without clearing the slots.
    /// </summary>
    void ExitPressM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.Idle;
    }
    void LineBlinkerM()
    {
        // Example: with BlinkTime 0.6 and a toggle at Time.time 10.0, TargetTime becomes 10.6, and
        // the next toggle happens on the first frame after that.
        if(Time.time > TargetTime)
        {
            Titiler = !Titiler;
            #region TimeReset
            TargetTime = Time.time + BlinkTime;

            #endregion
        }
    }
    /// <summary>
    /// Draws the character of every slot, then underscores on non-space password slots from the
    /// first empty one onward. That first empty slot gets the blinking cursor and each later one a
    /// steady underscore; filled slots before it get none.
    /// </summary>
    void DrawLettersM()
    {
        bool FlagaCheck = false;
        // Bounded by the password length, so Rects and the display array must have at least that
        // many entries.
        for (int i = 0; i < PassCharArrayer.Length; i++)
        {
            GUI.Label(Rects[i], DispCharArrayer[i].ToString(), Letters);
            if (PassCharArrayer[i] != " ".ToCharArray()[0])
            {
                if (!FlagaCheck)
                {
                    if (DispCharArrayer[i] == " ".ToCharArray()[0])
                    {
                        if (Titiler)
                        {
                            GUI.Label(
                                new Rect(
                                    Rects[i].x,
                                    Rects[i].y - OffsetY,
                                    0,
                                    0
                                    ),
                                "_"
                                , Letters);
                        }
                        FlagaCheck = true;
                    }
                }
                else
                {
                    GUI.Label(
                                new Rect(
                                    Rects[i].x,
                                    Rects[i].y - OffsetY,
                                    0,
                                    0
                                    ),
                                "_"
                                , Letters);
                }
            }
        }
    }
    #endregion
    #region States
    #region Idling
    void IdleM()
    {
        #region Entrable
        if (PlayerHere)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                EnterPressM();
            }
        }
        #endregion

    }
    /// <summary>
    /// Locks the player into Interacting, disables FactoryCameraRecScr on the MainCamera-tagged
    /// object when one has it, clears the slots and plays the boot sound before switching to Using.
    /// </summary>
    void EnterPressM()
    {
        #region PlayerChange
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        #endregion
        #region CameraDeactivate
        GameObject CameraObj = GameObject.FindGameObjectWithTag("MainCamera");
        if (CameraObj != null)
        {
            if (CameraObj.GetComponent<FactoryCameraRecScr>())
            {
                CameraObj.GetComponent<FactoryCameraRecScr>().enabled = false;
            }
        }
        #endregion
        ClearDispChars();
        Trackingtong.PlayOneShotOnSecondary(BootingSound);
        CurrState = Staters.Using;
    }
    #endregion
    #region Usings
    /// <summary>
    /// Writes a space into every slot, which INputterM, PasswordCheckerM and DrawLettersM all read
    /// as empty.
    /// </summary>
    void ClearDispChars()
    {
        for (int i = 0; i < DispCharArrayer.Length; i++)
        {
            DispCharArrayer[i] = " ".ToCharArray()[0];
        }
    }
    #endregion
    #endregion
}
