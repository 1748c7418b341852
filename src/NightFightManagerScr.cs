/*
 * Runs a night encounter as a three-state machine that Update advances each frame. The first state
 * waits for the player at a note. The second runs a conversation. The third is the fight. The
 * trigger callbacks cache the player's components and keep the PlayerHere flag. AwaitingM reads
 * that flag, and an interaction calls StartPressM, which loads the first dialog set, closes off
 * the area, swaps the floors and moves to FirstTalk. TalkingM holds the opponent still and steers
 * the camera while the DialogScript component stays enabled, and switches to Fighting once it
 * turns off. FightingM keeps the opponent inside its MinX..MaxX range until it reports Stuck, then
 * runs the stage-break sequence once.
 */
using System.Collections.Generic;
using UnityEngine;

public class NightFightManagerScr : MonoBehaviour
{
    /// <summary>
    /// Indices used: 0 and 1 receive the camera's explore distance and height at Start, 2 and 3
    /// replace them for the fight, 4 and 5 bound the dialog range that frames GrayKid, 6 and 7
    /// frame ConvAnchor; at least eight entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Only the first entry is ever loaded into the dialog component.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public PrefsBuilderScript PrefOnUse;
    public GameObject GrayKid;
    GrayKidFightScript GrayFighter;
    public GameObject ActionSprite;
    public GameObject NoteSprt;
    public GameObject AuxFloor;
    public GameObject PlatFloor;
    public GameObject[] SideBlockers;
    public GameObject ConvAnchor;
    public GameObject StageObjt;
    tk2dSprite StageSpritter;
    public ParticleSystem[] Patriclers;
    public Collider[] FloorColls;

    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Set by the trigger callbacks, cleared when the player strays from the note and forced false
    /// during the talk so the action icon stays hidden.
    /// </summary>
    bool PlayerHere;
    public float FightPitch;

    Vector3 GrayPos;

    [SerializeField] Character_Follow CameraMan;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    DialogScript Dialogger;

    public Staters CurrState;
    public enum Staters
    {
        AwatingPlayer, FirstTalk, Fighting,
    }

    /// <summary>
    /// Keeps the break sequence to a single run.
    /// </summary>
    bool Ended;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Components are cached on the first entry only; until then Explorer is null and
            // AwaitingM does nothing.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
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

    // Start is called before the first frame update
    void Start()
    {
        GrayPos = GrayKid.transform.position;
        GrayFighter = GrayKid.GetComponent<GrayKidFightScript>();
        Values[0].ParamValue = CameraMan.Explore_Distance;
        Values[1].ParamValue = CameraMan.Heigh_for_Explore;
        Dialogger = GetComponent<DialogScript>();
        StageSpritter = StageObjt.GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.AwatingPlayer:
                AwaitingM();
                break;
            case Staters.FirstTalk:
                TalkingM();
                break;
            case Staters.Fighting:
                FightingM();
                break;
        }
    }

    void FightingM()
    {
        // Stuck ends the fight; until then the else branch only keeps the opponent moving and in
        // bounds.
        if (GrayFighter.CurrMode == GrayKidFightScript.AttackModes.Stuck && !Ended)
        {
            PlayerS.transform.parent = transform;
            // Puts the stage sprite at a fixed depth of -0.15 while keeping its x and y.
            StageObjt.transform.position = new Vector3(StageObjt.transform.position.x, StageObjt.transform.position.y, -0.15f);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // With these colliders and AuxFloor's collider turned off, those surfaces stop
            // colliding with anything.
            foreach (Collider Cold in FloorColls)
            {
                Cold.enabled = false;
            }

            AuxFloor.GetComponent<Collider>().enabled = false;
            GrayFighter.CurrMode = GrayKidFightScript.AttackModes.SkyDive;
            StageSpritter.SetSprite("Theater 2 broken Stage");
            foreach (ParticleSystem Praty in Patriclers)
            {
                Praty.Play();
            }

            Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
            // Writes 0 under the "GrayKidRound2" key.
            PlayerPrefs.SetInt("GrayKidRound2", 0);
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
            Ended = true;
        }
        else
        {
            // The enum's zero value is swapped for Moving, so the opponent never stays in that
            // mode during the fight.
            if (GrayFighter.CurrMode == 0)
            {
                GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Moving;
            }

            // For example, with MinX -3 and the opponent at x -3.4, it is put back at -3 with y
            // and z unchanged.
            if (GrayKid.transform.position.x < GrayFighter.MinX)
            {
                GrayKid.transform.position = new Vector3(GrayFighter.MinX, GrayKid.transform.position.y,
                GrayKid.transform.position.z);
            }

            if (GrayKid.transform.position.x > GrayFighter.MaxX)
            {
                GrayKid.transform.position = new Vector3(GrayFighter.MaxX, GrayKid.transform.position.y,
                GrayKid.transform.position.z);
            }
        }
    }

    void TalkingM()
    {
        if (Dialogger.enabled)
        {
            // Refreshed every frame of the talk, so this stays half a second ahead of the clock
            // while the dialog runs; GrayFighter.Values needs at least 33 entries.
            GrayFighter.Values[32].ParamValue = Time.time + 0.5f;
            GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Idling;
            PlayerHere = false;
            Trackingtong.ActionIconEnabler(ActionSprite, PlayerHere);
            // For example, with Values[4] 3 and Values[5] 7, dialogs 3 to 6 turn the player right
            // and follow GrayKid, and from 7 on the camera follows ConvAnchor with distances 6 and
            // 7.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[4].ParamValue)
                && Dialogger.CurrentDialog < Mathf.RoundToInt(Values[5].ParamValue)) //Grey on front
            {
                Explorer.right = true;
                Explorer.left = false;
                if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
                {
                    CameraMan.OtherToFollow = GrayKid;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                }
            }
            else if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[5].ParamValue)
                && CameraMan.OtherToFollow != ConvAnchor) //Player on front
            {
                CameraMan.OtherDistance = Values[6].ParamValue;
                CameraMan.HeighForOther = Values[7].ParamValue;
                CameraMan.OtherToFollow = ConvAnchor;
            }

            // Snapped back to its starting position every frame so nothing moves it during the
            // talk.
            GrayKid.transform.position = GrayPos;
        }
        else
        {
            // The dialog component turning itself off marks the end of the conversation; this
            // branch runs once because the state changes to Fighting.
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Action, 0);
            Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Specific, FightPitch);
            CameraMan.Explore_Distance = Values[2].ParamValue;
            CameraMan.Heigh_for_Explore = Values[3].ParamValue;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            CurrState = Staters.Fighting;
            GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Moving;
        }
    }

    void AwaitingM()
    {
        if (Explorer != null)
        {
            Trackingtong.ActionIconEnabler(ActionSprite, PlayerHere);

            if (PlayerHere) //Check to Start
            {
                if (Trackingtong.CheckIfCanInteract(Explorer))
                {
                    StartPressM();
                }

                // Distance uses the note's x and y with the player's own z, so depth is ignored;
                // for example, a note at (2,1) and a player at (2.4,1) gives 0.4 > 0.3 and clears
                // the flag until the next trigger entry.
                if (NoteSprt.activeInHierarchy
                    && Vector3.Distance(new Vector3(NoteSprt.transform.position.x, NoteSprt.transform.position.y,
                    Explorer.gameObject.transform.position.z), Explorer.gameObject.transform.position) > 0.3f)
                {
                    PlayerHere = false;
                }
            }
        }
    }

    void StartPressM()
    {
        PlayerPrefs.SetInt(PrefOnUse.PrefName, PrefOnUse.PrefValue);
        Dialogger.Dialogs = Dialogs[0].Dialogs;
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Dialogger.enabled = true;
        // A disabled collider gets no more trigger callbacks, so PlayerHere cannot be set again.
        GetComponent<Collider>().enabled = false;
        NoteSprt.SetActive(false);
        PlayerHere = false;
        foreach (GameObject Oby in SideBlockers)
        {
            Oby.SetActive(true);
        }

        PlatFloor.SetActive(false);
        AuxFloor.SetActive(true);
        GrayFighter.Values[32].ParamValue = Time.time + 0.5f;
        GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Idling;
        // GrayKid is set to Idling with the same half-second value before it is activated.
        GrayKid.SetActive(true);
        CurrState = Staters.FirstTalk;
    }
}
