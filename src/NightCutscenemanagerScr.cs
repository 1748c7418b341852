/*
 * Night cutscene driven by a state machine that UberM steps each frame, while OnGUI draws a black
 * full-screen texture during the fade states. When the player stands in the trigger and presses
 * the button, the first dialogue plays. When DialogScript turns itself off, the screen fades to
 * black, the player is moved to SleepPos and plays a face-plant animation, and a note appears.
 * After 12 seconds a coroutine starts the unfade. Once other code moves the player out of
 * FacePlanting, the second dialogue plays, and its end writes PlayerPrefs and disables the door
 * collider. DialogScript.enabled serves as the shared flag for whether a dialogue is still
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NightCutscenemanagerScr : MonoBehaviour
{
    public PrefsBuilderScript PrefOnUse;
    /// <summary>
    /// Index 0 holds the first conversation and index 1 the one after waking, so the list needs at
    /// least two entries.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    private Color GuiColor = Color.white;
    /// <summary>
    /// Index 0 plays when the first talk ends and index 1 when the black wait ends.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    public GameObject ActionIcon;
    public Collider DoorColl;
    public GameObject NoteObjt;

    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    bool PlayerHere;
    DialogScript Dialogger;
    public Vector2 SleepPos;
    public Texture2D BlackFilter;
    public Staters CurrState;
    public enum Staters { Awaiting, FirstTalk, FirstFade, FirstWait, FirstUnfade, WaitToRise, SecondTalk, Done}

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerS == null) //  This is enough to set up the references you need (Explorer and Spritter at least) for the given PlayerS object, since that is what you set it up to be in the settings.
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>(); // No need to check if it's null, because the one who filled it up is always right, it means the PlayerS acutal original reference.
                Spritter = PlayerS.GetComponent<tk2dSprite>();
                Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            }
            PlayerHere = true;

        }  
    }

    void OnTriggerExit(Collider Detektor)
    {

        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    private void Start()
    {
        Dialogger = GetComponent<DialogScript>();
        Dialogger.CombatDialog = false; // Turn on the dialog text letter sound, so that it's distinguishable.
        // Starting at transparent lets FirstFadeM ramp the filter up from nothing.
        GuiColor.a = 0;
    }


    private void Update()
    {

        UberM();
    }


    void OnGUI()
    {
        switch (CurrState)
        {
            // The filter is drawn only from the fade-in through the unfade, and during FirstWait
            // it stays fully black.
            case (Staters.FirstFade):
                DrawFilterM();
                break;

            case (Staters.FirstWait):
                DrawFilterM();
                break;

            case (Staters.FirstUnfade):
                DrawFilterM();
                break;

        }
    }

    void DrawFilterM()
    {
        GUI.depth = 0;
        // GUI.color tints the texture, so GuiColor's alpha sets how opaque the filter is.
        GUI.color = GuiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Awaiting:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                AwaitingM();
                break;
            case Staters.FirstTalk:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                FirstTalkM();
                break;
            case Staters.FirstFade:
                FirstFadeM();
                break;
            case Staters.FirstUnfade:
                FirstUnfadeM();
                break;
            case Staters.WaitToRise:
                WaitToRiseM();
                break;
            case Staters.SecondTalk:
                SecondTalkM();
                break;
        }
    }

    /// <summary>
    /// Runs after the second dialogue closes. It saves progress flags and disables DoorColl, and
    /// Done then stops all further steps.
    /// </summary>
    void SecondTalkM()
    {
        if (Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(PrefOnUse.PrefName, PrefOnUse.PrefValue);
            PlayerPrefs.SetInt("NightTimeCutSceneOn", 0);
            PlayerPrefs.SetInt("GrayKidRound2", 1);
            DoorColl.enabled = false;
            CurrState = Staters.Done;
        }
    }

    void WaitToRiseM()
    {
        // Waits for other code to move the player out of FacePlanting before the second talk
        // starts.
        if (Explorer.Over_State != Explore_Movement.Player_States.FacePlanting)
        {
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.enabled = true; 
            CurrState = Staters.SecondTalk;
        }
    }

    void FirstUnfadeM()
    {
        // Lowers alpha by 0.01 per frame, so the speed depends on frame rate: about 100 frames, or
        // roughly 1.7 seconds at 60 fps.
        if (GuiColor.a > 0) 
        {
            GuiColor.a -= 0.01f; 
        }
        else
        {
            // The player is left face-planted when the screen is clear, which is what WaitToRiseM
            // waits to see change.
            Explorer.Over_State = Explore_Movement.Player_States.FacePlanting; 
            CurrState = Staters.WaitToRise; 
        }
    }

    void FirstFadeM()
    {
        if (GuiColor.a < 1) 
        {
            // Same per-frame step as the unfade. The move and animation run only once the screen
            // is fully black, so the player never sees the jump.
            GuiColor.a += 0.01f;
        }

        else
        {
            PlayerS.transform.position = new Vector3(SleepPos.x, SleepPos.y, gameObject.transform.position.z);
            Minator.Play("L Planting 2");
            // FirstWait has no handler in UberM, so the screen stays black until this coroutine
            // moves the state to FirstUnfade.
            StartCoroutine(WaiterR());
            NoteObjt.SetActive(true); 
            CurrState = Staters.FirstWait; 
        }
    }

    IEnumerator WaiterR()
    {
        yield return new WaitForSeconds(12f);
        
        Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
        CurrState = Staters.FirstUnfade;
    }

    void FirstTalkM()
    {
        
        // DialogScript is turned off once the first conversation ends, and that is the cue to
        // start the fade.
        if (Dialogger.enabled == false)
        {
            Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.InteractState = Explore_Movement.InteractingStates.FacePlanting;
            CurrState = Staters.FirstFade; 
        }
    }

    void AwaitingM()
    {


        if (PlayerS == null) //  This is enough to set up the references you need (Explorer and Spritter at least) for the given PlayerS object, since that is what you set it up to be in the settings.
        {
            // Returns straight away, so the other references are filled on a later frame.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }

        if (Explorer == null)
        {
            Spritter = PlayerS.GetComponent<tk2dSprite>();
            Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            Explorer = PlayerS.GetComponent<Explore_Movement>(); // No need to check if it's null, because the one who filled it up is always right, it means the PlayerS acutal original reference.
        }

        // Accepts the player when either Over_State or Exp_State is Free. Input types other than
        // the two below never start the cutscene.
        if (PlayerHere == true && (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded))
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:


                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                    {
                        StartPressM();
                    }

                    break;

                case Explore_Movement.InputType.PcController:


                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                    {
                        StartPressM();
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Loads the first conversation, locks the player into Interacting and turns off this object's
    /// own collider before the state moves on.
    /// </summary>
    void StartPressM()
    {
        Dialogger.Dialogs = Dialogs[0].Dialogs;
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Dialogger.enabled = true;
        GetComponent<Collider>().enabled = false;
        CurrState = Staters.FirstTalk;
    }


    // End class        
}
