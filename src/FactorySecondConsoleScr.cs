/*
 * Runs a keyboard password console that opens a door after a series of passwords is entered in
 * order. From Idle, interacting switches it to Using, where Update reads at most one typed
 * character per frame into DispCharArrayer and OnGUI draws the buffer with a blinking cursor.
 * Enter checks the buffer against the current password: a match moves to the next password, or on
 * the last one opens the door, saves DoorPref and goes Inactive; a mismatch drops back to Idle.
 * Solved passwords are marked in CorrectPasswords so reopening resumes at the next unsolved one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class FactorySecondConsoleScr : MonoBehaviour
{
    public enum Staters { Idle,Using,Inactive}
    public Staters CurrState;

    public GameObject OpenManager;
    public GameObject ActionIcon;
    /// <summary>
    /// Set by the trigger callbacks; Idle only starts the console while this is true.
    /// </summary>
    bool PlayerHere;
    public string DoorPref;
    public GameObject Door;
    LabDoorsScr DoorScr;
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Character arrays of Passwords, built in Start in the same order; PassCounter indexes both
    /// these and Rects.
    /// </summary>
    List<char[]> PassCharArrayers = new List<char[]>();
    /// <summary>
    /// Flags set for each solved password except the last, whose success opens the door instead.
    /// </summary>
    public bool[] CorrectPasswords;
    public string[] Passwords;
    /// <summary>
    /// Input buffer in which a space means an empty slot. Slots under a password space stay empty
    /// and are passed over.
    /// </summary>
    public char[] DispCharArrayer;
    /// <summary>
    /// Index of the password currently being typed.
    /// </summary>
    int PassCounter=0;
    public List<RectListBuilder> Rects = new List<RectListBuilder>();
    public AudioClip BootingSound;
    public AudioClip[] KeysSound;
    public AudioClip CorrectEnterSound;
    public AudioClip IncorrectEnterSound;

    public int GuiLayer;
    public GUIStyle Letters;
    public float OffsetY;

    public GUISkin ConsoleSkin;
    public GUIStyle Letters2;
    public Rect HeaderRect;
    public GUIStyle Letters3;
    public Rect LowerRect;
    public GUIStyle Letters4;
    public Rect SubRect;

    /// <summary>
    /// Seconds between cursor blink toggles; Titiler holds whether the cursor is shown.
    /// </summary>
    float BlinkTime = 0.6f;
    float TargetTime;
    bool Titiler;
    /// <summary>
    /// Latch so one Enter press checks the password only once until the key is released.
    /// </summary>
    bool Checked;
    Matrix4x4 Matrixter;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if(Explorer==null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        // Repeats the enter logic so a player already inside the trigger is picked up too.
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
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

    private void Start()
    {
        // GUI styles are copied from a FactoryDoorConsoleScr on the same object. With DoorPref at
        // 1 the door was already opened, so the console stays Inactive and no passwords are
        // prepared.
        FactoryDoorConsoleScr StealFunctions = GetComponent<FactoryDoorConsoleScr>();
        Letters = StealFunctions.Letters;
        Letters2 = StealFunctions.Letters2;
        Letters3 = StealFunctions.Letters3;

        if (PlayerPrefs.GetInt(DoorPref) == 1)
        {
            GetComponent<Collider>().enabled = false;
            ActionIcon.SetActive(false);
            CurrState = Staters.Inactive;
        }
        else
        {
            DoorScr = Door.GetComponent<LabDoorsScr>();
            GetComponent<Collider>().enabled = true;
            CurrState = Staters.Idle;
            for (int DoorArray = 0; DoorArray < Passwords.Length; DoorArray++)
            {
                PassCharArrayers.Add(new char[Passwords[DoorArray].ToCharArray().Length]);
                PassCharArrayers[DoorArray] = Passwords[DoorArray].ToCharArray();
            }
        }
    }
    private void Update()
    {
        UberM();
    }

    private void OnGUI()
    {
        if (CurrState == Staters.Using)
        {
            Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);
            GUI.depth = GuiLayer;
            GUI.matrix = Matrix4x4.identity;
            // The filter texture covers the whole screen in raw pixels under the identity matrix;
            // the labels then draw under the matrix from ScreenMatrixAdjuster.
            GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), ConsoleSkin.GetStyle("Filter").normal.background);
            GUI.matrix = Matrixter;
            GUI.Label(HeaderRect, "Password Locked", Letters2);
            // PassCounter is zero-based, so the first password is shown as number 1.
            GUI.Label(SubRect, "Input Password Number " + (PassCounter + 1).ToString(), Letters4);
            GUI.Label(LowerRect, "Use your Keyboard", Letters3);
            DrawLettersM();
        }
    }
    void UberM()
    {
        switch(CurrState)
        {
            case Staters.Idle:
                Trackingtong.ActionIconEnabler(ActionIcon,PlayerHere);
                IdleM();
                break;
            case Staters.Using:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                LineBlinkerM();
                INputterM();
                break;
        }
    }

    void INputterM()
    {
        // Runs each frame while Using: types at most one character, then handles Backspace, exit
        // and Enter, in that order.
        bool LastCharFound = false;

        // The cursor is the first blank slot whose password character is not a space. Example: for
        // password "AB CD" and buffer "AB   ", index 2 is skipped and the character goes to index
        // 3.
        for (int ArrayCounter = 0; ArrayCounter < DispCharArrayer.Length; ArrayCounter++)
        {
            if (DispCharArrayer[ArrayCounter] == " ".ToCharArray()[0] && PassCharArrayers[PassCounter][ArrayCounter] != " ".ToCharArray()[0] && LastCharFound == false)
            {
                LastCharFound = true;
                char InPutSc = " ".ToCharArray()[0];

                // No character is taken while Enter or Backspace is held; the excluded characters
                // and a null result leave the slot blank.
                if (!Keyboard.current.enterKey.isPressed && !Keyboard.current.backspaceKey.isPressed)
                {
                    if (Trackingtong.RetrieveLastCharM() != "ñ" && Trackingtong.RetrieveLastCharM() != "Ñ" &&
                        Trackingtong.RetrieveLastCharM() != "°" && Trackingtong.RetrieveLastCharM() != "¬" && Trackingtong.RetrieveLastCharM() != null)
                    {
                        if (KeysSound.Length > 0)
                        {
                            Trackingtong.PlayOneShotOnSecondary(KeysSound[Trackingtong.RandomizerMethod(KeysSound.Length, 000, 1000 * KeysSound.Length, 0)]);
                        }
                        InPutSc = Trackingtong.RetrieveLastCharM().ToCharArray()[0];
                    }

                }
                if(InPutSc!= " ".ToCharArray()[0])
                {
                    DispCharArrayer[ArrayCounter] = InPutSc;
                    break;
                }
            }
        }
        // Backspace blanks the last filled slot, searching from the end; with an empty first slot
        // it closes the console instead. Example: buffer "AB C " becomes "AB   ".
        if (Keyboard.current.backspaceKey.wasPressedThisFrame)
        {
            if (DispCharArrayer[0] != " ".ToCharArray()[0])
            {
                for (int DispArrayCounter = 1; DispArrayCounter <= DispCharArrayer.Length; DispArrayCounter++)
                {
                    if (DispCharArrayer[DispCharArrayer.Length - DispArrayCounter] != " ".ToCharArray()[0])
                    {
                        if (KeysSound.Length > 0)
                        {
                            Trackingtong.PlayOneShotOnSecondary(KeysSound[Trackingtong.RandomizerMethod(KeysSound.Length, 000, 1000 * KeysSound.Length, 0)]);
                        }
                        DispCharArrayer[DispCharArrayer.Length - DispArrayCounter] = " ".ToCharArray()[0];
                        break;
                    }
                }
            }
            else
            {
                ExitPressM();
            }
        }

        // Controller button 1 only counts with no keyboard key held; Escape always closes.
        if((Explorer.CurrentInput==Explore_Movement.InputType.PcController &&
    NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"  ) && !Keyboard.current.anyKey.isPressed) ||
     Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            ExitPressM();
        }

        // The buffer is checked against PassCharArrayers[PassCounter]; a mismatch closes the
        // console.
        if (Keyboard.current.enterKey.wasPressedThisFrame&&Checked==false)
        {
            Checked = true;
            if (PasswordCheckerM(DispCharArrayer, PassCharArrayers[PassCounter]) == true)
            {
            CorrectPassEnter();
            }else
            {
        WrongPassEnterM();
            }
        }
        if (Keyboard.current.enterKey.wasReleasedThisFrame)
        {
            Checked = false;
        }
    }
    /// <summary>
    /// Fails if the lengths differ or if the last slot is still blank under a password character;
    /// otherwise compares case-insensitively, so "AbC" matches "abc".
    /// </summary>
    bool PasswordCheckerM(char[] CompareChars, char[] PasswordChars)
    {
        bool Correct = true;
        if (CompareChars.Length != PasswordChars.Length)
        {
            Correct = false;
        }
        else
        {
            if (CompareChars.Length > 0)
            {
                // Passes on when the last slot is filled, or when the password itself ends in a
                // space so that slot stays blank.
                if (CompareChars[CompareChars.Length - 1] != " ".ToCharArray()[0] ||
                    PasswordChars[PasswordChars.Length - 1] == " ".ToCharArray()[0])
                {

                    string DispCharString = "";
                    string PassCharString = "";
                    for (int CompareCounter = 0; CompareCounter < CompareChars.Length; CompareCounter++)
                    {
                        DispCharString += CompareChars[CompareCounter].ToString();
                        PassCharString += PasswordChars[CompareCounter].ToString();
                    }
                    DispCharString = DispCharString.ToLower();
                    PassCharString = PassCharString.ToLower();

                    if (DispCharString != PassCharString)
                    {
                        Correct = false;
                    }
                }
                else
                {
                    Correct = false;
                }
            }
        }
        return Correct;
    }
    /// <summary>
    /// Before the last password, progress goes into CorrectPasswords and a fresh blank buffer sized
    /// to the next password is made. On the last, the door is set to StandBy, its first animation
    /// plays, its collider is enabled, and this console shuts down with DoorPref saved.
    /// </summary>
    void CorrectPassEnter()
    {
        Trackingtong.PlayOneShotOnSecondary(CorrectEnterSound);
        if (PassCounter <PassCharArrayers.Count- 1)
        {
            CorrectPasswords[PassCounter] = true;
            PassCounter += 1;
            DispCharArrayer = new char[PassCharArrayers[PassCounter].Length];
            ClearDispChars();
        }
        else
        {
            PlayerPrefs.SetInt(DoorPref, 1);
            DoorScr.CurrDoorState = LabDoorsScr.DoorStaters.StandBy;
            Trackingtong.MakeAnimPlay(Door.GetComponent<tk2dSpriteAnimator>(), DoorScr.Anims[0].Text);
            Door.GetComponent<Collider>().enabled = true;
            GetComponent<Collider>().enabled = false;
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            OpenManager.SetActive(true);
            Trackingtong.PlayEureka();
            CurrState = Staters.Inactive;
        }
    }
    /// <summary>
    /// A wrong entry closes the console; reopening it resumes from the progress kept in
    /// CorrectPasswords.
    /// </summary>
    void WrongPassEnterM()
    {
        Trackingtong.PlayOneShotOnSecondary(IncorrectEnterSound);
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.Idle;
    }
    void ExitPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(BootingSound);
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.Idle;
    }
    /// <summary>
    /// Toggles the cursor flag every BlinkTime seconds; DrawLettersM reads it in OnGUI.
    /// </summary>
    void LineBlinkerM()
    {
        if(Time.time>TargetTime)
        {
            Titiler = !Titiler;
            TargetTime = Time.time + BlinkTime;
        }
    }
  
    /// <summary>
    /// Draws every slot of the current password from Rects[PassCounter], so that list needs at
    /// least as many rects as the password has characters. Password spaces get no underscore; the
    /// first blank slot gets the blinking one and every later slot a steady one.
    /// </summary>
    void DrawLettersM()
    {
        bool LastCharFound = false;
        for (int ArrayCounter = 0; ArrayCounter < PassCharArrayers[PassCounter].Length; ArrayCounter++)
        {
            GUI.Label(Rects[PassCounter].RectsList[ArrayCounter].IndiRects, DispCharArrayer[ArrayCounter].ToString(), Letters);
            if (PassCharArrayers[PassCounter][ArrayCounter] != " ".ToCharArray()[0])
            {
                if (LastCharFound == false)
                {
                    if (DispCharArrayer[ArrayCounter] == " ".ToCharArray()[0])
                    {
                        if (Titiler == true)
                        {
                            GUI.Label(new Rect(Rects[PassCounter].RectsList[ArrayCounter].IndiRects.x,
                                Rects[PassCounter].RectsList[ArrayCounter].IndiRects.y - OffsetY, 0, 0), "_", Letters);
                        }
                        LastCharFound = true;
                    }

                }
                else
                {
                    GUI.Label(new Rect(Rects[PassCounter].RectsList[ArrayCounter].IndiRects.x,
                                Rects[PassCounter].RectsList[ArrayCounter].IndiRects.y - OffsetY, 0, 0), "_", Letters);
                }
            }
        }
    }
    void IdleM()
    {
        // Opens the console when the player is inside and CheckIfCanInteract returns true.
        if (PlayerHere == true)
        {
            if(Trackingtong.CheckIfCanInteract(Explorer)==true)
            {
                EnterPressM();
            }
        }
    }
    void EnterPressM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        // The main camera's FactoryCameraRecScr, if present, is disabled while the console is in
        // use.
        GameObject CamraDioaramera = GameObject.FindGameObjectWithTag("MainCamera");
        if (CamraDioaramera!=null)
        {
            if (CamraDioaramera.GetComponent<FactoryCameraRecScr>())
            {
                CamraDioaramera.GetComponent<FactoryCameraRecScr>().enabled = false;
            }
        }
        // Resumes at the first unsolved password: the count of true flags is the next index, since
        // passwords are solved in order. Example: flags [true, true, false] give PassCounter 2.
        bool LastCorrect = false;
        int CorrectCounter = 0;
        for(int ArrayCounter=0;ArrayCounter<CorrectPasswords.Length;ArrayCounter++)
        {
            if(CorrectPasswords[ArrayCounter]==true)
            {
                CorrectCounter += 1;
                LastCorrect = true;
            }
        }
        if (LastCorrect == true)
        {
            PassCounter = CorrectCounter;
            DispCharArrayer = new char[PassCharArrayers[CorrectCounter].Length];
            ClearDispChars();
        }
        else
        {
            PassCounter = 0;
            DispCharArrayer = new char[PassCharArrayers[0].Length];
            ClearDispChars();
        }
        Trackingtong.PlayOneShotOnSecondary(BootingSound);
        Checked = false;
        CurrState = Staters.Using;
    }
    /// <summary>
    /// Fills the buffer with spaces, which mark slots as empty.
    /// </summary>
    void ClearDispChars()
    {
        for(int ArrayCounter=0;ArrayCounter<DispCharArrayer.Length;ArrayCounter++)
        {
            DispCharArrayer[ArrayCounter] = " ".ToCharArray()[0];
        }
    }
}
