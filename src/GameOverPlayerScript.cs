/*
 * Runs the game-over menu on the player object. When enabled it freezes the player, then lets them
 * pick Continue, Load or Quit with the stick and face buttons. CheckMade is set on enable from the
 * current save file's total-save count; it decides whether Continue appears, and without it only
 * Load and Quit are offered. Update routes input to the handler for the current
 * GameOverSelectState, and OnGUI draws the matching labels, cursor and help panel. Accepting
 * Continue or Load starts a delayed coroutine that loads and then disables this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameOverPlayerScript : MonoBehaviour
{

    /// <summary>
    /// Component pooled through ObjectPool and spawned at the player's position and rotation on
    /// each enable, except in the one scene excluded below.
    /// </summary>
    public Component Elizabetha;
    /// <summary>
    /// Cleared in Start and set in OnDisable, so it reads true once the menu has been disabled.
    /// </summary>
    public bool UsedDone;

    public int GuiDepth;
    public Texture2D GameOverIcon, CursorArrow;
    public float CursorSizeX, CursorSizeY;
    public float CursorY1, CursorY2, CursorY3, CursorY4, CursorY5,
        CursorY6, CursorY7;
    public float CursorContinueX, CursorQuitX, CursorLoadX;
    public float CursorQuitX2, CursorLoadX2;
    public float CursorYesX, CursorNoX;
    public float ContinueX, ContinueY, LoadX, LoadY, QuitX, QuitY;
    public float LoadX2, LoadY2, QuitX2, QuitY2;
    public float NoY, YesY, NoX, YesX;

    public AudioSource AuSource;
    private AudioClip SelectSound, AcceptSound, BackSound;
    private GUIStyle LettersStyle;

    public float LinesDiff;
    public GUIStyle HelpStyler;
    public List<PauseGUiBuilderScr> Helpers = new List<PauseGUiBuilderScr>();
    public enum AtOverStates { Continue, Load, Quit }
	public AtOverStates CurrOverGameSelect;
    public enum AtQuitStates {Yes, No }
	public AtQuitStates CurrQuitGameSelect = AtQuitStates.No;
    /// <summary>
    /// True when the current save file has at least one save. It gates the Continue option and
    /// chooses which OnGUI layout and input table are used.
    /// </summary>
    bool CheckMade;
    /// <summary>
    /// Scenes listed here are reloaded whole on Continue instead of going through the checkpoint
    /// load.
    /// </summary>
    public string[] JustReloadScenes;

    /// <summary>
    /// Loading has no Update or OnGUI branch, so once a load coroutine starts the menu stops taking
    /// input and draws nothing.
    /// </summary>
    public enum GameOverSelectState { AtOver, AtQuit, Loading }
    public GameOverSelectState CurrGameOverState;
    int ScrWid;
	int ScreHei;
    Matrix4x4 matrix;
	/// <summary>
	/// Latch for the stick. It is set when a push changes the selection and cleared only when y
	/// returns inside (-0.5, 0.5), so holding the stick moves the cursor one step per push.
	/// </summary>
	bool LimitedStick, LimitedButton;
    
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void Start()
    {
        // Unity runs Start after the first OnEnable, so on first activation this overrides the
        // Loading check there and begins at AtOver.
        UsedDone = false;
        CurrGameOverState = GameOverSelectState.AtOver;
    }

    void OnDisable()
    {
        UsedDone = true;
    }
    void OnEnable()
    {
        Trackingtong.ScreenMatrixAdjuster(ref matrix);
        // Reparents under the object returned by FindHandyManager. The movement script, rigidbody
        // and collider are then stopped so the player stays put behind the menu.
        this.transform.parent = Trackingtong.FindHandyManager().transform;
        this.GetComponent<Explore_Movement>().enabled = false;
        this.GetComponent<Explore_Movement>().TiredBalloonMakerM(false);
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        this.GetComponent<CapsuleCollider>().enabled = false;
        ObjectPool.CreatePool(Elizabetha);
        // Skips the spawn in this one scene, matched by its exact name.
        if(Application.loadedLevelName != "Factory T-Bur Scene Small")
        {
        ObjectPool.Spawn(Elizabetha, transform.position,transform.rotation);
        }
        this.GetComponent<MenuBlackScreenScript>().enabled = true;
        // Style and sounds are taken from the PauseMenuScript on this object, so that component
        // must be present whenever this one is enabled.
        LettersStyle = GetComponent<PauseMenuScript>().LettersStyle;
        // A re-enable while a load is pending keeps the Loading state instead of reopening the
        // menu.
        if(CurrGameOverState != GameOverSelectState.Loading)
        {
            CurrGameOverState = GameOverSelectState.AtOver;
        }
        CheckMade = false;
        
        // Reads TotalGameSaves from the list for CurrentFile 1, 2 or 3. Any other file number, or
        // a null Database, leaves CheckMade false.
        if (GamePlayerPrefList.Database != null)
        {
            switch (GamePlayerPrefList.Database.CurrentFile)
            {
                case 1:
                    if (GamePlayerPrefList.Database.File1Lists.GeneralList[(int)GamePlayerPrefList.GeneralFileCounterLists.TotalGameSaves].PrefValue > 0)
                    {
                        
                            CheckMade = true;
                        
                    }
                    break;
                case 2:
                    if (GamePlayerPrefList.Database.File2Lists.GeneralList[(int)GamePlayerPrefList.GeneralFileCounterLists.TotalGameSaves].PrefValue > 0)
                    {
                        
                            CheckMade = true;
                        
                    }
                    break;
                case 3:
                    if (GamePlayerPrefList.Database.File3Lists.GeneralList[(int)GamePlayerPrefList.GeneralFileCounterLists.TotalGameSaves].PrefValue > 0)
                    {
                        
                            CheckMade = true;
                        
                    }
                    break;
            }
        }
        // The default selection must be an option the current layout shows: Continue when saves
        // exist, otherwise Load.
        if(CheckMade)
        {
            CurrOverGameSelect = AtOverStates.Continue;
        }
        else
        {
            CurrOverGameSelect = AtOverStates.Load;
        }
		CurrQuitGameSelect = AtQuitStates.No;
        SelectSound = GetComponent<PauseMenuScript>().Selectioner;
        AcceptSound = GetComponent<PauseMenuScript>().Accept;
        BackSound = GetComponent<PauseMenuScript>().Back;

        Explore_Movement.InputType AlteredInput = Explore_Movement.InputType.MouseAndKey;
        Trackingtong.CheckIfControllerConnectedM(  ref AlteredInput);
    }

    void Update()
    {
        Trackingtong.ScreenMatrixAdjuster(ref matrix);
        switch (CurrGameOverState)
        {
            case GameOverSelectState.AtOver:
                AtGameOverSelectFunction();
                break;
            case GameOverSelectState.AtQuit:
                AtQuitSelectOption();
                break;
        }
    }

	void OnGUI()
	{
        GUI.depth = GuiDepth;
		GUI.matrix = matrix;
		switch(CurrGameOverState)
		{
            case GameOverSelectState.AtOver:
                if(CheckMade)
                {
    				GUI.Label(new Rect(ContinueX,ContinueY,1,1),"Continue",LettersStyle);
    				GUI.Label(new Rect(LoadX,LoadY,1,1),"Load",LettersStyle);
    				GUI.Label(new Rect(QuitX,QuitY,1,1),"Quit?",LettersStyle);
    			switch(CurrOverGameSelect)
    			{
    				case AtOverStates.Continue:
    					GUI.DrawTexture(new Rect(CursorContinueX,CursorY1,CursorSizeX,CursorSizeY),CursorArrow);
                        // The Continue help panel is Helpers[3] when an object named "Player Pos
                        // Handler" exists, and Helpers[0] otherwise. Quit uses 1 and Load uses 2,
                        // so Helpers needs at least four entries for this layout.
                        if(GameObject.Find("Player Pos Handler"))
                        {
                            DrawHelpersM(3);
                        }
                        else
                        {
                            DrawHelpersM(0);
                        }
                        break;
    				case AtOverStates.Quit:
    					GUI.DrawTexture(new Rect(CursorQuitX,CursorY2,CursorSizeX,CursorSizeY),CursorArrow);
    					DrawHelpersM(1);
    					break;
    				case AtOverStates.Load:
    					GUI.DrawTexture(new Rect(CursorLoadX,CursorY3,CursorSizeX,CursorSizeY),CursorArrow);
    					DrawHelpersM(2);
    					break;
                }
                }
                else
                {
                    // Second layout with its own label and cursor positions, used when no save
                    // exists and Continue is hidden.
                    GUI.Label(new Rect(LoadX2,LoadY2,1,1),"Load",LettersStyle);
                    GUI.Label(new Rect(QuitX2,QuitY2,1,1),"Quit?",LettersStyle);
                    switch (CurrOverGameSelect)
                    {
                        case AtOverStates.Load:
                            GUI.DrawTexture(new Rect(CursorLoadX2, CursorY5, CursorSizeX, CursorSizeY), CursorArrow);
                            DrawHelpersM(2);
                            break;
                        case AtOverStates.Quit:
                           GUI.DrawTexture(new Rect(CursorQuitX2, CursorY4, CursorSizeX, CursorSizeY), CursorArrow);
                            DrawHelpersM(1);
                            break;
                    }
                }
				break;

            // Confirmation screen: Yes and No labels with the cursor on CurrQuitGameSelect; no
            // help panel is drawn here.
            case GameOverSelectState.AtQuit:
                GUI.Label(new Rect(NoX,NoY,1,1),"No",LettersStyle);
                GUI.Label(new Rect(YesX,YesY,1,1),"Yes",LettersStyle);
                switch (CurrQuitGameSelect)
                {
                    case AtQuitStates.Yes:
                        GUI.DrawTexture(new Rect(CursorYesX, CursorY7, CursorSizeX, CursorSizeY), CursorArrow);
                        break;
                    case AtQuitStates.No:
                        GUI.DrawTexture(new Rect(CursorNoX, CursorY6, CursorSizeX, CursorSizeY), CursorArrow);
                        break;
                }
				break;
        }

	}

	/// <summary>
	/// Draws entry WhichWitch's icon and 1 to 3 text lines centred on LinesBaseRect.y. Any other
	/// line count draws the icon only.
	/// </summary>
	void DrawHelpersM(int WhichWitch)
	{
		GUI.DrawTexture(Helpers[WhichWitch].IconRect,Helpers[WhichWitch].DrawIcon);
		switch(Helpers[WhichWitch].Lines.Length)
		{
		case 1:
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,Helpers[WhichWitch].LinesBaseRect.y,0,0),Helpers[WhichWitch].Lines[0],HelpStyler);
			break;
		case 2:
			// Two lines sit half a LinesDiff above and below the base: with y 300 and LinesDiff 20
			// they land at 290 and 310.
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,Helpers[WhichWitch].LinesBaseRect.y-LinesDiff/2,0,0),Helpers[WhichWitch].Lines[0],HelpStyler);
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,Helpers[WhichWitch].LinesBaseRect.y+LinesDiff/2,0,0),Helpers[WhichWitch].Lines[1],HelpStyler);
			break;
		case 3:
			// Three lines are a full LinesDiff apart around the base: y 300 and LinesDiff 20 give
			// 280, 300 and 320.
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,Helpers[WhichWitch].LinesBaseRect.y-LinesDiff,0,0),Helpers[WhichWitch].Lines[0],HelpStyler);
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,Helpers[WhichWitch].LinesBaseRect.y,0,0),Helpers[WhichWitch].Lines[1],HelpStyler);
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x,Helpers[WhichWitch].LinesBaseRect.y+LinesDiff,0,0),Helpers[WhichWitch].Lines[2],HelpStyler);
			break;

		}
	}
	/// <summary>
	/// Waits 0.8 s of scaled time, then loads the current file. The PlayerPrefs key is built from
	/// CurrentFilePref, so file 2 reads "File2SaveScene".
	/// </summary>
	IEnumerator WaitToLoad()
    {
        yield return new WaitForSeconds(.8f);
        // A non-empty saved scene name selects the full load. An empty or missing key, for which
        // GetString returns "", falls back to the quick load; both paths then disable the menu.
        if (PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene") != "")
        {
            GamePlayerPrefList.Database.LoadGameFunction();
        this.enabled = false;
        }
		else
        {
            GamePlayerPrefList.Database.QuickLoadGameFunction();
        this.enabled = false;
        }
    }



    /// <summary>
    /// Continue path. After the same 0.8 s delay it reloads the active scene if its name is in
    /// JustReloadScenes, and otherwise loads from the checkpoint. An empty list goes straight to
    /// the checkpoint load.
    /// </summary>
    IEnumerator WaitToCheck()
    {
        yield return new WaitForSeconds(.8f);
        if (JustReloadScenes.Length > 0)
        {
            bool JR = false;
            for (int i = 0; i < JustReloadScenes.Length; i++)
            {
                if (JustReloadScenes[i] == Application.loadedLevelName)
                {
                    JR = true;
                    break;

                }
            }
            if (JR)
            {
                Application.LoadLevel(Application.loadedLevelName);
            }
            else
            {
                GamePlayerPrefList.Database.CheckpointLoadFunction();
            }
        }
        else
        {
            GamePlayerPrefList.Database.CheckpointLoadFunction();
        }
        // Disabling here triggers OnDisable, which sets UsedDone.
        this.enabled = false;
    }
    /// <summary>
    /// Handles the main list. Each case reads the stick to move the selection and the accept
    /// buttons to act on it. Accept means joystick button 0 or 2, ignored while
    /// UniversalAcceptLimiter is set.
    /// </summary>
    void AtGameOverSelectFunction()
    {

      
        if (CheckMade)
        {
            // With saves the three options form a loop: negative y steps Continue to Load to Quit
            // to Continue, and positive y steps the other way.
            switch (CurrOverGameSelect)
            {
                case AtOverStates.Continue:
					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
    					(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
    				{
    					LimitedStick = false;
    				}

    				// The up check sets LimitedStick before the down check runs, so one frame
    				// moves the selection at most one step.
    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Quit;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Load;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				// The switch case is fixed for the frame. An accept pressed in the same frame
    				// as a stick move therefore acts on the option selected when the frame began.
    				if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
    					NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
    					(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
    				{
    					// Entering Loading stops further Update handling, so a second press cannot
    					// start another coroutine.
    					CurrGameOverState = GameOverSelectState.Loading;
    					AuSource.PlayOneShot(AcceptSound);
                        // The AudioListener on this object is switched off before the delayed load
                        // begins.
                        GetComponent<AudioListener>().enabled = false;
    					StartCoroutine(WaitToCheck());
    				}

                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
                    {
                        LimitedButton = false;
                    }
                    break;
                case AtOverStates.Load:
					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
    					(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
    				{
    					LimitedStick = false;
    				}

    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Continue;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Quit;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
    					NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
    					(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
    				{
                        
    					CurrGameOverState = GameOverSelectState.Loading;
    					AuSource.PlayOneShot(AcceptSound);
                        GetComponent<AudioListener>().enabled = false;
    					// Load uses WaitToLoad, which reads the saved scene for the current file,
    					// unlike Continue's checkpoint path.
    					StartCoroutine(WaitToLoad());
    				}
                 if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
                    {
                        LimitedButton = false;
                    }
                    break;
                case AtOverStates.Quit:
					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
    					(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
    				{
    					LimitedStick = false;
    				}

    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Load;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Continue;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}

    				if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
    					NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
    					(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
    				{
    					AuSource.PlayOneShot(AcceptSound);
    					// Quit does not leave the menu; it opens the Yes/No confirmation.
    					CurrGameOverState = GameOverSelectState.AtQuit;
    					LimitedButton = true;
    				}
                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
                    {
                        LimitedButton = false;
                    }
                    break;
            }
        }
        else
        {
            // Without saves Continue is absent, so either stick direction toggles between Load and
            // Quit.
            switch (CurrOverGameSelect)
            {

                case AtOverStates.Load:
					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
    					(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
    				{
    					LimitedStick = false;
    				}

    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Quit;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
    					(!LimitedStick))
    				{
    					CurrOverGameSelect = AtOverStates.Quit;
    					AuSource.PlayOneShot(SelectSound);
    					LimitedStick = true;
    				}
    				if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
    					NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
    					(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
    				{
    					CurrGameOverState = GameOverSelectState.Loading;
    					AuSource.PlayOneShot(AcceptSound);
                        GetComponent<AudioListener>().enabled = false;
    					StartCoroutine(WaitToLoad());
    				}
                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
                    {
                        LimitedButton = false;
                    }
                    break;
                case AtOverStates.Quit:
					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
						(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
					{
						LimitedStick = false;
					}

					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
						(!LimitedStick))
					{
						CurrOverGameSelect = AtOverStates.Load;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
					if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
						(!LimitedStick))
					{
						CurrOverGameSelect = AtOverStates.Load;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}

					if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
						NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
						(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
					{
						AuSource.PlayOneShot(AcceptSound);
						CurrGameOverState = GameOverSelectState.AtQuit;
						LimitedButton = true;
					}
                    if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
                        NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
                    {
                        LimitedButton = false;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Yes/No confirmation. Either stick direction toggles the choice. Joystick button 1 goes back
    /// to the main list with No reselected, and accepting No does the same. Accepting Yes loads the
    /// "Main Menu" scene.
    /// </summary>
    void AtQuitSelectOption()
    {
	
	switch(CurrQuitGameSelect)

        {
            case AtQuitStates.No:

				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
					(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
				{
					LimitedStick = false;
				}

					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
						NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
					{
						LimitedButton = false;
					}

				// Button 1 is read without the UniversalAcceptLimiter check that guards the accept
				// buttons.
				if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
				{
					AuSource.PlayOneShot(BackSound);
                    CurrQuitGameSelect = AtQuitStates.No;
                    CurrGameOverState = GameOverSelectState.AtOver;
				}

				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
					(!LimitedStick))
				{
					CurrQuitGameSelect = AtQuitStates.Yes;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
					(!LimitedStick))
				{
					CurrQuitGameSelect = AtQuitStates.Yes;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
				if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
					NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
					(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
				{
					AuSource.PlayOneShot(AcceptSound);
					CurrQuitGameSelect = AtQuitStates.No;
					CurrGameOverState = GameOverSelectState.AtOver;
				}
				break;

            case AtQuitStates.Yes:

				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < .5f) &&
	(NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > -.5f))
				{
					LimitedStick = false;
				}
					if(NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 2") || 
						NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 0"))
					{
						LimitedButton = false;
					}

				if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 1"))
				{
					AuSource.PlayOneShot(BackSound);
                    CurrQuitGameSelect = AtQuitStates.No;
                    CurrGameOverState = GameOverSelectState.AtOver;
				}

				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= .5f) && 
					(!LimitedStick))
				{
					CurrQuitGameSelect = AtQuitStates.No;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
				if ((NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= -.5f) && 
					(!LimitedStick))
				{
					CurrQuitGameSelect = AtQuitStates.No;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
				if ((NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || 
					NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")) &&
					(!NewInputListenerTaltezoScr.Instance.UniversalAcceptLimiter))
				{
					AuSource.PlayOneShot(AcceptSound);
					// Loads by scene name with Application.LoadLevel, without changing this menu's
					// state.
					Application.LoadLevel("Main Menu");
				}
				break;
        }
    }


}
