/*
 * Starts the first boss encounter when the player enters this trigger: it locks the player into
 * interaction, fades the music, points the camera at an anchor and gives the matching dialog set
 * to the DialogScript on the same object. Update then waits for that DialogScript to disable
 * itself. After that it plays the start clip once on the music box, enables the fight starter,
 * returns the camera to the player and disables this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosFirstEncounterDialog : MonoBehaviour
{
    public GameObject TalkIcon;
    public string PrefToSetOnTalk;
    public int ValueToSet; //Value of Pref Wished To Set
    bool PlayerHere; //To notice Player and Interract with Them That Speech Bubble

    Explore_Movement Player;

    bool FinishedTalking; //So we Know When to set the state to Combat Mode

    public GameObject AnchorObject;
    Character_Follow CameraMan;

    public string[] PrefListToCheck;
    public List<DialogPrefChooserScript> DialogsArray = new List<DialogPrefChooserScript>();

    int DialogToSet;

    public MoothQueenFightStart FightStartingScript;

    public AudioClip StartClip;

    void OnTriggerEnter(Collider Boxer)
    {
        if(Boxer.gameObject.tag == "Player")
        {
            PlayerHere = true;

            Player.Over_State = Explore_Movement.Player_States.Interacting;

            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fading;

            // An empty pref name skips the write; otherwise the encounter records ValueToSet as
            // soon as it starts.
            if(PrefToSetOnTalk != "")
            {
                PlayerPrefs.SetInt(PrefToSetOnTalk, ValueToSet);
            }

            if(PrefListToCheck.Length != 0)
            {
                // The last pref with value 1 wins. If prefs 0 and 2 are both set, DialogToSet is
                // 2. If none is set, it keeps its previous value, 0 at first.
                for(int i = 0; i < PrefListToCheck.Length; i++)
                {
                    if(PlayerPrefs.GetInt(PrefListToCheck[i]) == 1)
                    {
                        DialogToSet = i;
                    }
                }
            }
            
            if(PrefListToCheck.Length == 0)
            {
                DialogToSet = 0;
            }

            CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
            CameraMan.OtherToFollow = AnchorObject;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            // DialogToSet must index DialogsArray, so that list needs one entry per checked pref,
            // or at least one when none are listed.
            GetComponent<DialogScript>().Dialogs = DialogsArray[DialogToSet].Dialogs;

            // Turning the trigger off makes the encounter start only once.
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<DialogScript>().enabled = true; //Call The Cutscene/Dialog Script
            // Marks that a dialog was handed off, so Update can treat the DialogScript later
            // disabling itself as the end of the talk.
            FinishedTalking = true;
        }
    }
    void OnTriggerExit(Collider Boxer)
    {
        if(Boxer.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        PlayerHere = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Player == null)
        {
            // The player is looked up by its spawned object name on every frame until the lookup
            // succeeds.
            GameObject PlayerObject = GameObject.Find("Main Character(Clone)");
            if(PlayerObject != null)
            {
                Player = PlayerObject.GetComponent<Explore_Movement>();
            }
        }

        if(FinishedTalking && GetComponent<DialogScript>().enabled == false)
        {
            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>().clip = StartClip;
            // Music volume is a tenth of the saved setting. A MusicVolume of 0.5 gives 0.05.
            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>().volume = .1f * PlayerPrefs.GetFloat("MusicVolume");
            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>().loop = false;
            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>().Play();
            FightStartingScript.enabled = true;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            // Disabling this component stops Update, so the fight start runs only once.
            enabled = false;
        }
    }
}
