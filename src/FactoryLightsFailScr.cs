/*
 * Plays a one-time lights-failure cutscene when the player enters the trigger. The player is held
 * in Interacting and turned left, then Update steps through the states: on landing the normal and
 * roof lights go out and a red light comes on, a first dialog plays, the lights are restored, and
 * a second dialog plays. Each wait uses Values[0] as its deadline and Values[3], [4] and [5] as
 * durations. Finishing the second dialog saves CutScenePref, so Start disables the object on later
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FactoryLightsFailScr : MonoBehaviour
{
    /// <summary>
    /// AwaitingPlayer, WhiteFlashing and Done have no case in UberM, so nothing runs each frame in
    /// them.
    /// </summary>
    public enum Staters {AwaitingPlayer,AwaitingLanding,WhiteFlashing,RedLightHolding,RedLightDialog,AfterRedTalkWaiting,NormalLightsWaiting,NormalLightsTalking,Done}
    public Staters CurrState;
    public PrefsBuilderScript CutScenePref;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    GameObject PlayerS;
    Explore_Movement Explorer;
    public GameObject NormalLight;
    public GameObject RedLight;
    public GameObject[] RoofLights;
    public GameObject DialogObjt;
    DialogScript Dialogger;
    public AudioClip LightFailureSound;
    public AudioClip LightRestoringSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (CurrState == Staters.AwaitingPlayer)
            {
               PlayerS= Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
                Explorer.left = true;
                Explorer.right = false;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrState = Staters.AwaitingLanding;
            }
        }
    }
    private void Start()
    {
        // Cached DialogScript; the two talking methods read it again from DialogObjt.
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CurrState = Staters.AwaitingPlayer;

        // The cutscene already ran when the saved int equals PrefValue.
        if (PlayerPrefs.GetInt(CutScenePref.PrefName) == CutScenePref.PrefValue)
        {
            gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch(CurrState)
        {
            case Staters.AwaitingLanding:
                AwaitingLandingM();
                break;
            case Staters.RedLightHolding:
                RedLightWaitingM();
                break;
            case Staters.RedLightDialog:
                RedLightTalkingM();
                break;
            case Staters.AfterRedTalkWaiting:
                AfterRedWaitingM();
                break;
            case Staters.NormalLightsWaiting:
                NormalLightWaitingM();
                break;
            case Staters.NormalLightsTalking:
                NormalLightTalkingM();
                break;
        }
    }
    void NormalLightTalkingM()
    {
        // A dialog counts as finished once its DialogScript has been disabled.
        if (DialogObjt.GetComponent<DialogScript>().enabled == false)
        {
            PlayerPrefs.SetInt(CutScenePref.PrefName, CutScenePref.PrefValue);
            CurrState = Staters.Done;
        }
    }
    void NormalLightWaitingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // The dialog object is moved to the player before it is enabled, as in
            // RedLightWaitingM.
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.NormalLightsTalking;
        }
    }
    void AfterRedWaitingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            NormalLight.SetActive(true);
            Trackingtong.ObjectCheckEnabler(RoofLights);
            RedLight.SetActive(false);
            Trackingtong.PlayOneShotOnSecondary(LightRestoringSound);
            // Values[1] keeps the start of the current wait and Values[0] its end; with Values[5]
            // at 2 and the time at 10, the second dialog starts after 12.
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            CurrState = Staters.NormalLightsWaiting;
        }
    }
    void RedLightTalkingM()
    {
        if (DialogObjt.GetComponent<DialogScript>().enabled == false)
        {
            // The player is held facing left and Interacting again before the lights come back.
            Explorer.left = true;
            Explorer.right = false;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            CurrState = Staters.AfterRedTalkWaiting;
        }
    }

    void RedLightWaitingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.RedLightDialog;
        }
    }
    void AwaitingLandingM()
    {
        // The light change waits until GroundBelow is true after the player entered the trigger.
        if (Explorer.GroundBelow == true)
        {
            Trackingtong.MakeWhiteFlash();
            NormalLight.SetActive(false);
            Trackingtong.ObjectCheckDisabler(RoofLights);
            RedLight.SetActive(true);
            Trackingtong.PlayOneShotOnSecondary(LightFailureSound);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
            CurrState = Staters.RedLightHolding;
        }
    }
}
