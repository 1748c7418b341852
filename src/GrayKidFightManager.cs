/*
 * Runs a one-off boss encounter as a state machine that Update steps every frame. A player
 * touching the trigger locks the player, aims the camera at an anchor between player and boss, and
 * starts the first dialog. Once the dialog component is no longer enabled, the fight starts: the
 * arena cubes and music are switched on and the platforms are turned off. When the boss script is
 * disabled and its HP is at or below zero, a second dialog plays while the boss rises. After that
 * dialog the arena reopens, PlayerPrefs are written, the camera settings saved on entry are
 * restored, and a coroutine finally disables this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GrayKidFightManager : MonoBehaviour
{
    /// <summary>
    /// The states run in the order Waiting, FirstTalk, Figting, SecondTalk, Done, which is not the
    /// order they are declared in.
    /// </summary>
    public enum GrayManagerStates
    {
        Waiting,
        Figting,
        Done,
        FirstTalk,
        SecondTalk
    }
    public GameObject CamerAnchorObjt;
    public List <DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List <PrefsBuilderScript> PrefOnDefeat = new List<PrefsBuilderScript>();
    public GameObject GrayKid;
    public string GrayKneeAnim;
    public GameObject TitleObjt;
    /// <summary>
    /// Helper used to set the music scene type, hide action icons, find the player and unlock a
    /// trophy.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Makes the first-fight setup that hands control back to the player and sets the boss to
    /// Moving run only once.
    /// </summary>
    private bool TalkedOnce;
    /// <summary>
    /// SecondTalkMethod runs every frame while the dialog sits on EndDialogNumbers[0], so this flag
    /// starts the rise and its coroutine just once.
    /// </summary>
    private bool TalkedTwice;
    private GrayKidFightScript GrayKidScript;
    private BossHealthPointsScript GrayKidHealth;
    private DialogScript Dialogger;
    private Character_Follow CameraMan;
    /// <summary>
    /// Slot 0 is the midpoint camera anchor, slot 1 is shown with the boss and hidden at the end,
    /// slot 2 is the TrullasZoom target, and slots 3 and 4 are shown during the first talk.
    /// </summary>
    public GameObject[] FollowingOthers;
    /// <summary>
    /// While true, OverControlMethod moves the boss upward each frame, whatever the current state.
    /// </summary>
    private bool Upping;
    public GrayManagerStates CurrManage;
    public GameObject[] Platforms;
    [HideInInspector]
    public PlatformScript[] PlatformScripts;
    [HideInInspector]
    public BoxCollider[] PlatformsColls;
    public GameObject NoEscapeCubes;
    /// <summary>
    /// Three dialog indices at which the first talk swaps the camera target and distance.
    /// </summary>
    public int[] FollowDialogNumbers;
    public float TrullasZoom;
    public float CloseUpZoom;
    public float CloseUpHeigh;
    /// <summary>
    /// Keeps the camera's MinY from before the encounter so DoneMethod can put it back.
    /// </summary>
    private float NormalY;
    private float NormalZoom;
    private Explore_Movement PlayerExp;
    /// <summary>
    /// Dialog indices that start the rise, move the camera to slot 2, and end the talk.
    /// </summary>
    public int[] EndDialogNumbers;
    public GameObject [] LosTerrybles;

    public GameObject NonCombatEliDialogSwitch;
    public GameObject InCombatEliDialogSwitch;
    void OnTriggerEnter (Collider Detektor)
    {
        // Only the Waiting state reacts, and the trigger collider is switched off below, so the
        // encounter starts once.
        if(Detektor.gameObject.tag == "Player" && CurrManage == GrayManagerStates.Waiting)
        {
            PlayerExp = Detektor.gameObject.GetComponent<Explore_Movement>();
            PlayerExp.Over_State = Explore_Movement.Player_States.Interacting;
            PlayerExp.gameObject.GetComponent <PlayerExperienceTracker>().Retained = true;
            // The anchor sits halfway between boss and player; with the boss at x=10 and the
            // player at x=4 it lands at x=7.
            FollowingOthers[0].transform.position = Vector3.Lerp(GrayKid.transform.position,PlayerExp.gameObject.transform.position,0.5f);
            
            CameraMan.OtherToFollow = FollowingOthers[0];
            NormalY = CameraMan.MinY;
            // The old value is kept in NormalY first so it can be restored once the encounter is
            // over.
            CameraMan.MinY = -99999f;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Dialogger.enabled = true;
            GetComponent <Collider>().enabled = false;
            CurrManage = GrayManagerStates.FirstTalk;
        }
    }
    /// <summary>
    /// The boss's x-position, recorded as it is activated; Waiting and FirstTalk pin the boss to
    /// it.
    /// </summary>
    private float GrayHoldX;







    /// <summary>
    /// Sets up CameraMan and Dialogger, which OnTriggerEnter uses later, and records the explore
    /// distance as NormalZoom for later restores.
    /// </summary>
    void Start()
    {
        Upping = false;
        CurrManage = GrayManagerStates.Waiting;
        GrayKidScript = GrayKid.GetComponent<GrayKidFightScript>();
        GrayKidHealth = GrayKid.GetComponent<BossHealthPointsScript>();
        GrayKidScript.CurrMode = GrayKidFightScript.AttackModes.Inactive;
        Dialogger = GetComponent<DialogScript>();
        Dialogger.Dialogs = Dialogs[0].Dialogs;
        Dialogger.CombatDialog = false;
        TalkedOnce = false;
        CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent <Character_Follow>();
        NormalZoom = CameraMan.Explore_Distance;
        CameraMan.OtherDistance = CloseUpZoom;
        if(Platforms.Length > 0)
        {
            for(int On = 0; On < Platforms.Length; On++)
            {
                PlatformsColls[On] = Platforms[On].GetComponent <BoxCollider>();
                PlatformScripts[On] = Platforms[On].GetComponent<PlatformScript>();
            }
        }
    }

    void Update()
    {

        OverControlMethod();
    }
    /// <summary>
    /// Dispatches on the current state, then applies the upward movement separately whenever Upping
    /// is set.
    /// </summary>
    private void OverControlMethod()
    {
        switch (CurrManage)
        {
            case GrayManagerStates.Waiting:
                WaitingMethod();
                break;
            
            case GrayManagerStates.FirstTalk:
                FirstTalkMethod();
            break;

            case GrayManagerStates.Figting:
                FightingMethod();

                break;
            case GrayManagerStates.SecondTalk:
        // In SecondTalk and Done the anger decays and the music stays muted every frame.
        AngerReduxingM();
                SecondTalkMethod();
           Trackingtong.MakeSceneTypeM (MusicBoxScript.SceneTypes.Muted);
            break;
                case GrayManagerStates.Done:
        AngerReduxingM();
           Trackingtong.MakeSceneTypeM (MusicBoxScript.SceneTypes.Muted);
                DoneMethod();
                break;
        }
        if(Upping == true)
        {
            // Values[6].ParamValue is treated as a speed in units per second, since it is scaled
            // by Time.deltaTime.
            GrayKid.transform.Translate(Vector3.up * GrayKidScript.Values [6].ParamValue * Time.deltaTime);
        }
    }
    public void AngerReduxingM ()
    {
        // Anger falls by Values[53].ParamValue per second. At a rate of 5, an anger of 10 reaches
        // zero after about two seconds. A value that overshoots below zero is set to 0 on the next
        // frame.
        if(GrayKidScript.CurrentAnger > 0)        {GrayKidScript.CurrentAnger -= GrayKidScript.Values [53].ParamValue * Time.deltaTime;}
        else                                    {GrayKidScript.CurrentAnger = 0;}
        GrayKidScript.AngrySmokePartM ();
        GrayKidScript.AngryColorerM();
 Trackingtong.ActionIconEnabler (GrayKidScript.VulnerableBalloon, false);
		Trackingtong.ActionIconEnabler (GrayKidScript.AngryBalloon, false);
    }
    private void WaitingMethod()
    {
        // The x-position is taken on the frame the boss is first activated; on later frames the
        // boss is held at that x.
        if(GrayKid.activeInHierarchy == false)
        {
            GrayHoldX = GrayKid.transform.position.x;
            FollowingOthers[1].SetActive(true);
            GrayKid.SetActive(true);
        }
        else
        {
            GrayKid.transform.position = new Vector3 (GrayHoldX,GrayKid.transform.position.y,GrayKid.transform.position.z);
        }
        // Only the x-velocity is cleared, so y and z motion such as falling keep working.
        GrayKid.GetComponent <Rigidbody>().velocity = 
        new Vector3 (0,GrayKid.GetComponent <Rigidbody>().velocity.y,GrayKid.GetComponent <Rigidbody>().velocity.z);
    }

    private void FirstTalkMethod()
    {
        GrayKid.transform.position = new Vector3 (GrayHoldX,GrayKid.transform.position.y,GrayKid.transform.position.z);
        GrayKid.GetComponent <Rigidbody>().velocity = 
        new Vector3 (0,GrayKid.GetComponent <Rigidbody>().velocity.y,GrayKid.GetComponent <Rigidbody>().velocity.z);
        if(Dialogger.CurrentDialog == FollowDialogNumbers[0])
        {
            CameraMan.OtherDistance = NormalZoom;
            CameraMan.OtherToFollow = FollowingOthers[1];
        }
        else if(Dialogger.CurrentDialog == FollowDialogNumbers[1])
        {
            FollowingOthers[3].SetActive (true);
            FollowingOthers[4].SetActive (true);
            CameraMan.OtherDistance = TrullasZoom;
            CameraMan.OtherToFollow = FollowingOthers[2];
        }
        else if(Dialogger.CurrentDialog == FollowDialogNumbers[2])
        {
            CameraMan.OtherDistance = CloseUpZoom;
            CameraMan.OtherToFollow = FollowingOthers[0];
        }
        // The end of the first dialog starts the fight: the health GUI, the title and the
        // LosTerrybles objects are shown, and the camera goes back to the player.
        if(Dialogger.enabled == false)
        {
                        GrayKid.GetComponent <AlexandriaHealthGuiScr>().enabled = true;
            TitleObjt.SetActive (true);
            GrayKidScript.CurrMode = GrayKidFightScript.AttackModes.Idling;
           CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            foreach (GameObject Objt in LosTerrybles)
            {
                Objt.SetActive (true);
            }
            NonCombatEliDialogSwitch.SetActive (false);
            InCombatEliDialogSwitch.SetActive (true);
            CurrManage = GrayManagerStates.Figting;
        }
    }



    private void FightingMethod()
    {
        // The cube check makes the cubes and the music box switch on only on the first fight
        // frame.
        if(NoEscapeCubes.activeInHierarchy == false)
        {
            NoEscapeCubes.SetActive (true);
            GameObject.FindWithTag ("MusicBox").GetComponent <MusicBoxScript>().enabled = true;
        }
        // Collider 3 serves as the flag for whether the platforms are already disabled, so
        // Platforms needs at least four entries.
        if(PlatformsColls[3].enabled == true)
        {
            for(int On = 0; On < Platforms.Length; On++)
            {
                PlatformScripts[On].enabled = false;
                PlatformsColls[On].enabled = false;
            }
        }
        // Without TalkedOnce, this would force the boss back to Moving each time its script left
        // that mode.
        if(GrayKidScript.CurrMode != GrayKidFightScript.AttackModes.Moving && TalkedOnce == false)
        {
            TalkedOnce = true;
            PlayerExp.Over_State = Explore_Movement.Player_States.Exploring;
            GrayKidScript.CurrMode = GrayKidFightScript.AttackModes.Moving;
        }
        // A defeat needs both conditions: the boss script has disabled itself and its HP is at or
        // below zero.
        if(GrayKidScript.enabled == false && GrayKidHealth.CurrentHp <= 0)
        {
            FollowingOthers[1].transform.parent = FollowingOthers[3].transform;
            GrayKid.GetComponent <tk2dSpriteAnimator>().Play(GrayKneeAnim);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.CombatDialog = false;
            FollowingOthers[0].transform.position = Vector3.Lerp(GrayKid.transform.position,PlayerExp.gameObject.transform.position,0.5f);
            // The anchor is lifted 0.155 units above the midpoint for the closing talk.
            FollowingOthers[0].transform.position += new Vector3(0,0.155f,0);
            CameraMan.OtherToFollow = FollowingOthers[0];
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Dialogger.enabled = true;
            PlayerExp.LizaRetained = true;
                        foreach (GameObject Objt in LosTerrybles)
            {
                Objt.SetActive (false);
            }
            CameraMan.IgnoreClampers = true;
            NonCombatEliDialogSwitch.SetActive (true);
            InCombatEliDialogSwitch.SetActive (false);
            CurrManage = GrayManagerStates.SecondTalk;
        }
    }

    private void SecondTalkMethod()
    {
        // The player is locked again on each frame in case something else changed the state.
        if(PlayerExp.Over_State != Explore_Movement.Player_States.Interacting)
        {
            PlayerExp.Over_State = Explore_Movement.Player_States.Interacting;
        }
        if(Dialogger.CurrentDialog == EndDialogNumbers[0])
        {
            if (TalkedTwice == false)
            {
                TalkedTwice = true;
                Upping = true;
                StartCoroutine (GrayKidDisper());
            }

        }
        else if (Dialogger.CurrentDialog == EndDialogNumbers[1])
        {
            CameraMan.OtherDistance = TrullasZoom;
            CameraMan.OtherToFollow = FollowingOthers[2];
        }
        else if (Dialogger.CurrentDialog == EndDialogNumbers[2])
        {
            
            CameraMan.OtherDistance = NormalZoom;
            CameraMan.OtherToFollow = PlayerExp.gameObject;
            // Done waits in DoneMethod until the dialog component is disabled.
            CurrManage = GrayManagerStates.Done;
        }
        // Makes the boss face the player; with the player at x=5 and the boss at x=3, FlipX
        // becomes false.
        if(GrayKid.GetComponent <tk2dSprite>())
        {
            tk2dSprite Sprtt = GrayKid.GetComponent <tk2dSprite>();
            if(Sprtt.FlipY == true){Sprtt.FlipY = false;}
            if(Trackingtong.PlayerFindingMethod3 ().transform.position.x > GrayKid.transform.position.x)       {if(Sprtt.FlipX == true)    {Sprtt.FlipX = false;}}
            else                                                                                    {if(Sprtt.FlipX == false)   {Sprtt.FlipX = true;}}
        }
    }

    private void DoneMethod()
    {
        // Runs every frame until LetLevelUp disables the component. The cube check starts the
        // coroutine once, but the prefs and camera restores repeat over those three seconds.
        if(Dialogger.enabled == false)
        {
            if(NoEscapeCubes.activeInHierarchy == true)
            {
                Trackingtong.MakeSceneTypeM (MusicBoxScript.SceneTypes.Muted);
                PlayerExp.Over_State = Explore_Movement.Player_States.Exploring;
                StartCoroutine (LetLevelUp());
                NoEscapeCubes.SetActive (false);
            }
            if(PlatformsColls[3].enabled == false)
            {
                for (int D = 0; D < Platforms.Length; D++)
                {
                    PlatformScripts[D].enabled = true;
                    PlatformsColls[D].enabled = true;
                }
            }
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            FollowingOthers[1].SetActive (false);
            for(int On = 0; On < PrefOnDefeat.Count; On++)
                    {
                        PlayerPrefs.SetInt(PrefOnDefeat[On].PrefName,PrefOnDefeat[On].PrefValue);
                    }
            CameraMan.IgnoreClampers = false;
            CameraMan.MinY = NormalY;
        }
    }

    /// <summary>
    /// After three seconds, releases the player's retained flags, hides the boss, unlocks trophy 24
    /// and disables this component, which stops Update.
    /// </summary>
    IEnumerator LetLevelUp()
    {
        yield return new WaitForSeconds (3);
        PlayerExp.gameObject.GetComponent <PlayerExperienceTracker>().Retained = false;
        PlayerExp.LizaRetained = false;
        GrayKid.SetActive (false);
        Trackingtong.UnlockTrophyM (24);
        enabled = false;
    }

    /// <summary>
    /// Plays Anims[7] unless it is already playing, then stops the rise after four seconds.
    /// </summary>
    IEnumerator GrayKidDisper ()
    {
        if(GrayKid.GetComponent <tk2dSpriteAnimator>().IsPlaying (GrayKidScript.Anims [7].Text) == false)
        {GrayKid.GetComponent <tk2dSpriteAnimator>().Play (GrayKidScript.Anims [7].Text);}
        yield return new WaitForSeconds (4);
        Upping = false;
    }
}
