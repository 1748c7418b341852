/*
 * Runs a three-song ice skating competition as a per-frame state machine. Each song is handed to a
 * ButtonsSequenceManager, and the averaged score is judged against a random target. Nothing runs
 * until the player object is found; after that, every frame updates the bouncer collider, the
 * action icon and the walls, then calls the handler for CurrState. Every change of place goes
 * through Moving: a full-screen filter fades in, the player and camera are placed at TargetPos,
 * the filter fades out and CurrState becomes MoverState. Each finished song, the result and the
 * prize are written to PlayerPrefs, and a saved completion flag makes Start go straight to Done.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryIceCompManager : MonoBehaviour
{
    public List<DialogPrefChooserScript>Dialogs=new List<DialogPrefChooserScript>();//0 start,1 pre2,2 pre3,3 final,4 won,5 lost
    public List<PrefsBuilderScript>CompPref=new List<PrefsBuilderScript>();//0 song1 done, 1 song2 done, 2 song3 done, 3 comp done, 4 comp lost, 5-7 comp won
    /// <summary>
    /// Values[1] is overwritten at runtime with the running score, and Values[4] holds an absolute
    /// Time.time deadline that is set before each Moving transition.
    /// </summary>
    public List<FloatsBuilder>Values=new List<FloatsBuilder>();//0 fade speed, 1 song score, 2 target min, 3 target max, 4 timer, 5-8 wait times
    public GameObject ActionIcon;
    public GameObject Winner;
    public GameObject MementoDialogPrompt;
    public float TargetScore;
    public Vector3[] PosVectors; //0 exit, 1 for songs, 2 results, 3 done
    public GameObject SongObjects;
    public ButtonsSequenceManager IceManager;
    public DialogScript Dialogger;
    public MusicBoxScript MusicBoxer;
    public GameObject AfterAMuletDialog;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    GameObject PlayerS;
    Explore_Movement Explorer;
    bool PlayerHere;
    bool GoingDone;
    public Collider BouncerColl,BackStageColl;
    public GameObject PreComBouncer;
    public List<AudioClip> Songs = new List<AudioClip>();
    public AudioClip ClapSounds,YaySounds,PickUpSound;

    public Color GuiColor;
    public Texture2D Filter;
    public GameObject Walls;


    public enum CompStates
    {
        Waiting,
        Starting,
        PreSong1,
        ReadySong1,
        PlayingSong1,
        EndedSong1,
        Moving,
        PreSong2,
        ReadySong2,
        PlayingSong2,
        EndedSong2,
        PreSong3,
        ReadySong3,
        PlayingSong3,
        EndedSong3,
        FinalWait,
        GoingOut,
        Results,
        Done,
    }
    public CompStates CurrState= CompStates.Waiting;
    /// <summary>
    /// The state MovingM switches CurrState to once the filter has faded out again.
    /// </summary>
    public CompStates MoverState = CompStates.Waiting;
    public enum MovingStates
    {
        Fading,Unfading
    }
    /// <summary>
    /// Unfading raises the filter's alpha to cover the screen and Fading lowers it. MovingM always
    /// finishes by leaving this at Unfading, so GoingOutter can enter Moving without setting it.
    /// </summary>
    public MovingStates FadeState = MovingStates.Fading;
    /// <summary>
    /// Where the player, and the camera in x and y only, are placed while the filter fully covers
    /// the screen.
    /// </summary>
    Vector3 TargetPos;
    /// <summary>
    /// DoneDid marks that results were handed out during this run of the scene. Clapped limits the
    /// applause in EndingSong3M to one play and is reset by MovingM on each arrival.
    /// </summary>
    bool DoneDid, Clapped;
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Also sets the flag while the player stays inside. This covers an enter event that happened
    /// while PlayerS was still null and so failed the comparison.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            if (!PlayerHere)
            {
                PlayerHere = true;
            }
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }
    void Start()
    {
        // Picked once per scene load, so the score needed to win changes each time the scene
        // starts.
        TargetScore = Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        PlayerHere = false;
        // A saved completion flag skips the competition and leaves the manager in Done with the
        // winner shown.
        if (PlayerPrefs.GetInt(CompPref[3].PrefName) == CompPref[3].PrefValue)
        {
            Winner.SetActive(true);
            PreComBouncer.SetActive(false);
            CurrState = CompStates.Done;
        }
        else
        {
            CurrState = CompStates.Waiting;
            IceManager.CurrState = ButtonsSequenceManager.States.Starting;
            IceManager.Track = Songs[0];
        }
        // The filter starts fully transparent, so the screen is clear until a Moving transition
        // covers it.
        GuiColor = Color.white;
        GuiColor.a = 0;
    }


    // Update is called once per frame
    void Update()
    {
        UberMethod();
    }
    /// <summary>
    /// Draws the filter every frame even while it is invisible; the fade is done only through
    /// GuiColor's alpha. Disabling this component in DoneMethod also stops the drawing.
    /// </summary>
    private void OnGUI()
    {
        GUI.color = GuiColor;
        GUI.depth = 0; //lower depth means it will draw on top of everything
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter); //draws the filter
    }
    void UberMethod()
    {
        // Until the player is found, none of the managers or state handlers run, so the
        // competition stays idle.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            CollsManager();
            ActionIconM();
            WallsM();
            switch (CurrState)
            {
                case CompStates.Waiting: WaitingMethod(); break;
                case CompStates.Starting: StartingM(); break;
                case CompStates.Moving: MovingM(); break;
                case CompStates.PreSong1: PreSong1M(); break;
                case CompStates.ReadySong1: ReadySong1M(); break;
                case CompStates.PlayingSong1: PlayingSong1M(); break;
                case CompStates.EndedSong1: EndingSong1M(); break;
                case CompStates.PreSong2: PreSong2M(); break;
                case CompStates.ReadySong2: ReadySong2M(); break;
                case CompStates.PlayingSong2: PlayingSong2M(); break;
                case CompStates.EndedSong2: EndingSong2M(); break;
                case CompStates.PreSong3: PreSong3M(); break;
                case CompStates.ReadySong3: ReadySong3M(); break;
                case CompStates.PlayingSong3: PlayingSong3M(); break;
                case CompStates.EndedSong3: EndingSong3M(); break;
                case CompStates.FinalWait: FinalizingM(); break;
                case CompStates.GoingOut: GoingOutter(); break;
                case CompStates.Results: LayingItToYou(); break;
                case CompStates.Done: DoneMethod(); break;
            }
        }
    }
    /// <summary>
    /// The walls go up on ReadySong1 and come down at FinalWait and are left as they are in
    /// between, so they stay up through all three songs.
    /// </summary>
    void WallsM()
    {
        if (CurrState == CompStates.ReadySong1)
        {
            Walls.SetActive(true);
        }
        if(CurrState==CompStates.FinalWait)
        {
            Walls.SetActive(false);
        }
    }
    /// <summary>
    /// The bouncer's collider is on only in Waiting, Starting, Done and Moving. In every song, wait
    /// and result state it is off.
    /// </summary>
    void CollsManager()
    {
        if (CurrState==CompStates.Waiting||CurrState==CompStates.Starting || CurrState == CompStates.Done || CurrState==CompStates.Moving)
        {
            if (BouncerColl.enabled == false)
            {
                BouncerColl.enabled = true;
            }
        }
        else
        {
            if (BouncerColl.enabled == true)
            {
                BouncerColl.enabled = false;
            }
        }
    }
    /// <summary>
    /// The icon shows only while the player is inside the trigger and the current state reacts to a
    /// button 2 press: ReadySong1 to 3, GoingOut and Done.
    /// </summary>
    void ActionIconM()
    {
        if(CurrState==CompStates.ReadySong1|| CurrState == CompStates.ReadySong2 || CurrState == CompStates.ReadySong3 || CurrState == CompStates.Done|| CurrState == CompStates.GoingOut)
        {
            Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        }
        else
        {
            Trackingtong.ActionIconEnabler(ActionIcon, false);
        }
    }
    void DoneMethod()
    {
        if (Dialogger.enabled)
        {
            if (Dialogger.Dialogs != Dialogs[3].Dialogs || Dialogger.Dialogs != Dialogs[4].Dialogs)
            {
                GoingDone = true;
            }
        }
        // Once the prize flag CompPref[5] is saved, both bouncers stop talking and lose their
        // colliders. The component then disables itself as soon as no dialogue is running, first
        // enabling the memento prompt if the prize was won in this run.
        if (PlayerPrefs.GetInt(CompPref[5].PrefName) == CompPref[5].PrefValue)
        {
            BouncerColl.GetComponent<NpcConversationScript>().enabled = false;
            BouncerColl.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            BouncerColl.GetComponent<NpcConversationScript>().GetComponent<Collider>().enabled = false;
            PreComBouncer.GetComponent<NpcConversationScript>().enabled = false;
            PreComBouncer.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            PreComBouncer.GetComponent<NpcConversationScript>().GetComponent<Collider>().enabled = false;
            if (Dialogger.enabled == false)
            {
                if (DoneDid)
                {
                    Trackingtong.ObjectCheckEnabler(MementoDialogPrompt);
                } 
                enabled = false;
            }
        }
        else
        {
            // Without the prize, a closed dialogue after GoingDone sends the player through Moving
            // to the exit point PosVectors[0], and a button 2 press in the trigger sends them to
            // PosVectors[3]. Both moves return to Done.
            if (Dialogger.enabled == false && GoingDone)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                MoverState = CompStates.Done;
                TargetPos = PosVectors[0];
                FadeState = MovingStates.Unfading;
                CurrState = CompStates.Moving;
            }
            if (PlayerHere)
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    MoverState = CompStates.Done;
                    TargetPos = PosVectors[3];
                    FadeState = MovingStates.Unfading;
                    CurrState = CompStates.Moving;
                }
            }
            if (Dialogger.enabled==false)
            {
                if (DoneDid)
                {
                    if (Values[1].ParamValue > TargetScore)
                    {
                        AfterAMuletDialog.SetActive(true);
                        DoneDid = false;
                    }
                }
                // Cleared only after the check at the top of this branch, so the frame a dialogue
                // closes still triggers the exit move once.
                GoingDone = false;
            }
        }
    }
    /// <summary>
    /// Runs over several frames. The first call records completion and sets up the win or loss
    /// dialogue, later calls reactivate and enable the dialogue, and once it is enabled the state
    /// moves on to Done.
    /// </summary>
    void LayingItToYou()
    {
        if (!DoneDid)
        {
            PlayerPrefs.SetInt(CompPref[3].PrefName, CompPref[3].PrefValue);
            // A win needs a final score strictly above TargetScore; with a target of 70, a score
            // of 70 loses and 70.5 wins. A win grants trophy 25 and item 38 and saves CompPref[5]
            // to [7]; a loss saves CompPref[4] and shows the winner.
            if (Values[1].ParamValue > TargetScore)
            {
                Trackingtong.UnlockTrophyM(25);
                Dialogger.gameObject.SetActive(false);
                Dialogger.Dialogs = Dialogs[4].Dialogs;
                Trackingtong.PlayOneShotOnSecondary(PickUpSound); 
                PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(38);
                PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(38);
                PlayerPrefs.SetInt(CompPref[5].PrefName, CompPref[5].PrefValue);
                PlayerPrefs.SetInt(CompPref[6].PrefName, CompPref[6].PrefValue);
                PlayerPrefs.SetInt(CompPref[7].PrefName, CompPref[7].PrefValue);
            }
            else
            {
                Dialogger.Dialogs = Dialogs[5].Dialogs;
                PlayerPrefs.SetInt(CompPref[4].PrefName, CompPref[4].PrefValue);
                Winner.SetActive(true);
            }
            // The dialogue object's collider is turned off before the object is activated, and
            // DoneDid keeps this setup to a single frame.
            Dialogger.gameObject.GetComponent<Collider>().enabled = false;
            Dialogger.gameObject.SetActive(true);
            DoneDid = true;
        }
        else if (!Dialogger.enabled)
        {
            // When the object is inactive, this call only activates it, and the script is enabled
            // on the next call.
            if (!Dialogger.gameObject.activeInHierarchy)
            {
                Dialogger.gameObject.SetActive(true);
            }
            else
            {
                Dialogger.enabled = true;
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Normal;
            }
        }
        else if(Dialogger.enabled)
        {
            CurrState = CompStates.Done;
        }
    }
    /// <summary>
    /// After the final dialogue, a button 2 press by a grounded, exploring player in the trigger
    /// moves them to the results spot at PosVectors[2].
    /// </summary>
    void GoingOutter()
    {
        if (PlayerHere)
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        MoverState = CompStates.Results;
                        TargetPos = PosVectors[2];
                        CurrState = CompStates.Moving; 
                    }
                }
            }
        }
    }
    /// <summary>
    /// Waits for the deadline set in EndingSong3M and for the player to be Exploring and Grounded,
    /// then starts the closing dialogue and moves on to GoingOut.
    /// </summary>
    void FinalizingM()
    {
        if (Time.time > Values[4].ParamValue)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    Dialogger.Dialogs = Dialogs[3].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = CompStates.GoingOut;

                }
            }
        }
    }
    /// <summary>
    /// Unlike songs 1 and 2, this checks Done before the button. The claps and cheers therefore
    /// play once as soon as the sequence is Done, even before the player confirms.
    /// </summary>
    void EndingSong3M()
    {
        if (IceManager.CurrState == ButtonsSequenceManager.States.Done)
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0")
                || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
            {
                GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                PlayerPrefs.SetInt(CompPref[2].PrefName, CompPref[2].PrefValue);
                MoverState = CompStates.FinalWait;
                EnderM();
                IceManager.Track = Songs[2];
                TargetPos = PosVectors[0];
                // The deadline counts from now, so the fade in and out of Moving use up part of
                // the Values[8] wait.
                Values[4].ParamValue = Time.time + Values[8].ParamValue;
                CurrState = CompStates.Moving;
            }
            if (Clapped == false)
            {
                Trackingtong.PlayOneShotOnSecondary( ClapSounds);
                Trackingtong.PlayOneShotOnSecondary(YaySounds);
                Clapped = true;
            }
        }
    }
    /// <summary>
    /// The first call only activates the song objects; the score is read on a later frame, once the
    /// sequence reports Finished.
    /// </summary>
    void PlayingSong3M()
    {
        if (SongObjects.activeInHierarchy == false)
        {
            SongObjects.SetActive(true);
        }
        else
        {
            if (IceManager.CurrState == ButtonsSequenceManager.States.Finished)
            {
                // Folds this song into the running score by halving. With song averages of 60, 80
                // and 90, the score goes 60, then (60+80)/2 = 70, then (70+90)/2 = 80, so the last
                // song counts for half and each of the first two for a quarter.
                Values[1].ParamValue += (IceManager.Scorers[0].ValueHolder + IceManager.Scorers[1].ValueHolder + IceManager.Scorers[2].ValueHolder) / 3;
                Values[1].ParamValue = Values[1].ParamValue / 2;
                CurrState = CompStates.EndedSong3;
            }
        }
    }
    /// <summary>
    /// Starts song 3 only when the player is in the trigger, presses button 2, and is Exploring and
    /// Grounded. The Exploring check blocks it while the player is still held in Interacting, as
    /// set when the pre-song dialogue began.
    /// </summary>
    void ReadySong3M()
    {
        if (PlayerHere)
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
                        IceManager.Track = Songs[2];
                        MakeReadyM();
                        MoverState = CompStates.PlayingSong3;
                        TargetPos = PosVectors[1];
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        CurrState = CompStates.Moving;
                    }
                }
            }
        }
    }
    /// <summary>
    /// While it waits for the deadline or for the player to be free, the music is set to
    /// LowerNormal every frame; the return skips this on the frame the dialogue starts.
    /// </summary>
    void PreSong3M()
    {
        if (Time.time > Values[4].ParamValue)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    Dialogger.Dialogs = Dialogs[2].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = CompStates.ReadySong3;
                    return;
                }
            }
        }
        MusicBoxer.SceneType = MusicBoxScript.SceneTypes.LowerNormal;
    }
    /// <summary>
    /// Needs a confirm press (button 2 or 0) and a Done sequence in the same frame. It then saves
    /// song 2's flag, shuts the minigame down and moves out, with a Values[7] deadline for
    /// PreSong3.
    /// </summary>
    void EndingSong2M()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") || 
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (IceManager.CurrState == ButtonsSequenceManager.States.Done)
            {
                GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                PlayerPrefs.SetInt(CompPref[1].PrefName, CompPref[1].PrefValue);
                MoverState = CompStates.PreSong3;
                EnderM();
                IceManager.Track = Songs[2];
                TargetPos = PosVectors[0];
                Values[4].ParamValue = Time.time + Values[7].ParamValue;
                CurrState = CompStates.Moving;
            }
        }
    }
    void PlayingSong2M()
    {
        if (SongObjects.activeInHierarchy == false)
        {
            SongObjects.SetActive(true);
        }
        else
        {
            if (IceManager.CurrState == ButtonsSequenceManager.States.Finished)
            {
                Values[1].ParamValue += (IceManager.Scorers[0].ValueHolder + IceManager.Scorers[1].ValueHolder + IceManager.Scorers[2].ValueHolder) / 3;
                Values[1].ParamValue = Values[1].ParamValue / 2;
                CurrState = CompStates.EndedSong2;
            }
        }
    }
    void ReadySong2M()
    {
        if (PlayerHere)
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
                        IceManager.Track = Songs[1];
                        MakeReadyM();
                        MoverState = CompStates.PlayingSong2;
                        TargetPos = PosVectors[1];
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        CurrState = CompStates.Moving;
                    }
                }
            }
        }
    }
    void PreSong2M()
    {
        if (Time.time > Values[4].ParamValue)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    Dialogger.Dialogs = Dialogs[1].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = CompStates.ReadySong2;
                    return;
                }
            }
        }
        MusicBoxer.SceneType = MusicBoxScript.SceneTypes.LowerNormal;
    }
    /// <summary>
    /// Works like EndingSong2M for song 1: it saves CompPref[0], loads Songs[1] and times PreSong2
    /// with Values[6].
    /// </summary>
    void EndingSong1M()
    {
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") || NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0") ||
            NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 0", 4))
        {
            if (IceManager.CurrState == ButtonsSequenceManager.States.Done)
            {
                GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                PlayerPrefs.SetInt(CompPref[0].PrefName, CompPref[0].PrefValue);
                MoverState = CompStates.PreSong2;
                EnderM();
                IceManager.Track = Songs[1];
                TargetPos = PosVectors[0];
                Values[4].ParamValue = Time.time + Values[6].ParamValue;
                CurrState = CompStates.Moving;
            }
        }
    }
    /// <summary>
    /// Shuts the minigame down between songs: it disables it, hides its objects, sets it back to
    /// Starting and restores the player's capsule height to IceManager.OriginalHeight.
    /// </summary>
    void EnderM()
    {
        IceManager.enabled = false;
        SongObjects.SetActive(false);
        IceManager.CurrState = ButtonsSequenceManager.States.Starting;
        PlayerS.GetComponent<CapsuleCollider>().height = IceManager.OriginalHeight;
    }
    void PlayingSong1M()
    {
        if (SongObjects.activeInHierarchy == false)
        {
            SongObjects.SetActive(true);
        }
        else
        {
            if(IceManager.CurrState== ButtonsSequenceManager.States.Finished)
            {
                // Song 1 starts the running score fresh as the plain average of the three scorers;
                // 50, 60 and 70 give 60, and any earlier value is dropped.
                Values[1].ParamValue = IceManager.Scorers[0].ValueHolder + IceManager.Scorers[1].ValueHolder + IceManager.Scorers[2].ValueHolder;
                Values[1].ParamValue = Values[1].ParamValue / 3;
                CurrState = CompStates.EndedSong1;
            }
        }
    }
    /// <summary>
    /// Same conditions as ReadySong3M. Songs[0] is loaded and MakeReadyM resets the sequence before
    /// the move to the rink.
    /// </summary>
    void ReadySong1M()
    {
        if(PlayerHere)
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
            {
                if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
                        IceManager.Track = Songs[0];
                        MakeReadyM();
                        MoverState = CompStates.PlayingSong1;
                        TargetPos = PosVectors[1];
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        CurrState = CompStates.Moving;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Resets the minigame before each song: Starting state, skating to the right, empty scorer
    /// texts, and transparent cards and sprites. It is enabled last, so its first update sees the
    /// reset values.
    /// </summary>
    void MakeReadyM()
    {
        Trackingtong.DeactivateHandyM();
        IceManager.CurrState = ButtonsSequenceManager.States.Starting;
        IceManager.CurrPlayerState = ButtonsSequenceManager.PlayerStates.Skating;
        IceManager.Going = ButtonsSequenceManager.Directions.GoingRight;
        for (int i = 0; i < IceManager.Scorers.Count; i++)
        {
            IceManager.Scorers[i].TextFill = "";
            IceManager.Scorers[i].Texters.text = "";
        }
        for (int i = 0; i < IceManager.Cards.Length; i++)
        {
            IceManager.Cards[i].color = new Color(255, 255, 255, 0);
        }
        for (int i = 0; i < IceManager.Spritters.Length; i++)
        {
            IceManager.Spritters[i].color = new Color(255, 255, 255, 0);
        }
        IceManager.enabled = true;
    }
    /// <summary>
    /// Unlike PreSong2M and PreSong3M, this does not set the music every frame, because StartingM
    /// has already lowered it.
    /// </summary>
    void PreSong1M()
    {
        if (Time.time > Values[4].ParamValue)
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
            {
                if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    Dialogger.Dialogs = Dialogs[0].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = CompStates.ReadySong1;
                }
            }
        }
    }
    /// <summary>
    /// A two-phase transition driven by FadeState. Unfading raises the filter alpha by Values[0]
    /// per frame, not scaled by deltaTime, and at full cover places the player and camera; Fading
    /// lowers it again and, when it is clear, switches to MoverState. With Values[0] = 0.05, each
    /// phase lasts about 20 frames.
    /// </summary>
    void MovingM()
    {
        // The player sprite is kept unflipped for the whole transition.
        if (PlayerS.GetComponent<tk2dSprite>().FlipX == true)
        {
            PlayerS.GetComponent<tk2dSprite>().FlipX = false;
        }
        switch(FadeState)
        {
            case MovingStates.Fading:
                if (GuiColor.a > 0)
                {
                    GuiColor.a -= Values[0].ParamValue;
                }
                else
                {
                    // Arriving at Results keeps the player Interacting, with left set and right
                    // cleared; every other arrival hands control back as Exploring.
                    if(MoverState==CompStates.Results)
                    {
                        Explorer.Exp_State = Explore_Movement.Exploring_States.Grounded;
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        Explorer.left = true;
                        Explorer.right = false;
                    }
                    else
                    {
                        Explorer.Exp_State = Explore_Movement.Exploring_States.Grounded;
                        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    }
                    Clapped = false;
                    CurrState = MoverState;
                    FadeState = MovingStates.Unfading;
                }
            break;
            case MovingStates.Unfading:
                if (GuiColor.a < 1)
                {
                    GuiColor.a += Values[0].ParamValue;
                }
                else
                {
                    GameObject Camerita = GameObject.FindGameObjectWithTag("MainCamera");
                    // The camera keeps its own z, so only its x and y jump to the target.
                    Camerita.transform.position = new Vector3(TargetPos.x, TargetPos.y, Camerita.transform.position.z);
                    PlayerS.transform.position = TargetPos;
                    FadeState = MovingStates.Fading;
                }
            break;
        }
    }
    /// <summary>
    /// Waits for the opening dialogue to close, then locks the player, lowers the music and moves
    /// to the exit point, with PreSong1 due Values[5] seconds from now.
    /// </summary>
    void StartingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            MusicBoxer.SceneType = MusicBoxScript.SceneTypes.LowerNormal;
            MoverState = CompStates.PreSong1;
            FadeState = MovingStates.Unfading;
            TargetPos = PosVectors[0];
            Values[4].ParamValue = Time.time + Values[5].ParamValue;
            CurrState = CompStates.Moving;
        }
    }
    /// <summary>
    /// The competition begins on the first frame the shared dialogue is enabled.
    /// </summary>
    void WaitingMethod()
    {
        if (Dialogger.enabled)
        {
            CurrState = CompStates.Starting;
        }
    }
}
