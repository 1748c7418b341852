/*
 * Drives the volcano-top elevator, which only works once the boss-defeated pref holds its value;
 * otherwise Start disables the component. Trigger callbacks track whether the player stands in the
 * zone. In Idling, an interact press locks the player, hands the camera to the elevator and calls
 * StateChangerM. That method plays dust and sounds at once, but a coroutine switches CurrState
 * only after a delay, so the previous state keeps running until then. While moving, the elevator
 * is translated each frame and the light intensity follows its height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VolcanoTopElevManager : MonoBehaviour
{
    public PrefsBuilderScript SalseroDefeatedPref;
    /// <summary>
    /// Values is read by index. 0 is the height where AscendingM stops and where the light reaches
    /// index 4's value. 1 is the height where DescendingM stops and where the light reaches index
    /// 3's value. 2 is the move speed and 5 is the state change delay, so the list needs at least
    /// six entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject ActionIcon;
    public GameObject ElevatorObj;
    public Light Lighter;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private bool PlayerHere;
    private bool Arriving;
    public AudioClip ButtonSound;
    public AudioClip StartSound;
    public AudioClip MovingSound;
    public AudioClip ArrivingSound;
    public tk2dSpriteAnimator[] Dusters;
    /// <summary>
    /// Start overwrites Sounders with every AudioSource under ElevatorObj, so any array set in the
    /// inspector is replaced.
    /// </summary>
    public AudioSource[] Sounders;

    public enum Staters { Idling, Descending, Ascending }
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	
	
	
    /// <summary>
    /// The player object and its Explore_Movement are cached only on the first player entry; later
    /// entries just set PlayerHere.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            //>Gets the player's explore object
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            //<
            if (!PlayerHere) { PlayerHere = true; }
            
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (!PlayerHere) { PlayerHere = true; }
            
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerHere) { PlayerHere = false; }
            
        }
    }




    /// <summary>
    /// The action icon is hidden and the light and audio sources are gathered before the pref
    /// check, so that setup happens even when the elevator stays locked. Disabling the component
    /// stops Update, but Unity still sends trigger messages to disabled behaviours, so PlayerHere
    /// keeps being tracked.
    /// </summary>
    void Start()
    {
 
        PlayerHere = false;
        ActionIcon.SetActive(false);

        //>ResourcesAcquirement
        Values[4].ParamValue = Lighter.intensity;
        // The light's starting intensity is stored in Values[4], so at the Values[0] height
        // LightsFadingM returns the scene's own brightness.
        Sounders = ElevatorObj.GetComponentsInChildren<AudioSource>();
        //<

        if (PlayerPrefs.GetInt(SalseroDefeatedPref.PrefName) != SalseroDefeatedPref.PrefValue) { this.enabled = false; return; }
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
            
            case Staters.Idling:
                // In Idling the action icon follows PlayerHere; in both moving states it is forced
                // off.
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                IdlingM();
                break;
            case Staters.Descending:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                DescendingM();
                LightsFadingM();
                break;
            case Staters.Ascending:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                AscendingM();
                LightsFadingM();
                break;
            default:
                break;
        }
    }

    void IdlingM()
    {
        // Until a player has entered the trigger, ExploreFiller is asked on each frame to supply
        // Explorer instead.
        if (Explorer != null)
        {
            if (PlayerHere)
            {
                if (Trackingtong.CheckIfCanInteract(Explorer))
                {
                    Trackingtong.PlayOneShotOnSecondary(ButtonSound);
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    ElevatorObj.GetComponent<tk2dSprite>().SetSprite("Volcano Elevator 1");
                    // The camera switches to following the elevator object, so the view tracks the
                    // ride rather than the player.
                    Character_Follow CamFollowScr = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
                    CamFollowScr.OtherToFollow = ElevatorObj;
                    CamFollowScr.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                    // The descent uses StartSound and the Values[5] delay; CurrState stays Idling
                    // until WaitToChange finishes.
                    StateChangerM(Staters.Descending, StartSound, Values[5].ParamValue);
                }

            }



        }
        else { Explorer = Trackingtong.ExploreFiller(Explorer); }
    }

    void AscendingM()
    {
        if (ElevatorObj.transform.position.y < Values[0].ParamValue)
        {
            ElevatorObj.transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
        }
        else if (!Arriving) { Arriving = true; StateChangerM(Staters.Idling, ArrivingSound, Values[5].ParamValue); }
    }
    void DescendingM()
    {
            // DescendingM moves down only while above the Values[1] height and then holds
            // position; it changes no state itself.
            if (ElevatorObj.transform.position.y > Values[1].ParamValue)
            {
                ElevatorObj.transform.Translate(Vector3.down * Values[2].ParamValue * Time.deltaTime);
            }
     
    }

    void StateChangerM(Staters ToState, AudioClip Sound, float Delay)
    {
        // Every dust animator plays on each state change, whichever state is the target.
        foreach (tk2dSpriteAnimator KPuff in Dusters)
        {
            KPuff.Play();
        }
        switch (ToState)
        {
            case Staters.Idling:
                StopSounders();
                break;
            case Staters.Descending:
                PlayLoopedOnSounder(MovingSound);
                break;
            case Staters.Ascending:
                PlayLoopedOnSounder(MovingSound);
                break;
            default:
                break;
        }
        // The one-shot plays on the secondary source, while any looped MovingSound runs on the
        // elevator's own sources.
        Trackingtong.PlayOneShotOnSecondary(Sound);
        StartCoroutine(WaitToChange(Delay, ToState));
    }

    void PlayLoopedOnSounder(AudioClip Sounds)
    {
        for (int i = 0; i < Sounders.Length; i++)
        {
            Trackingtong.PlayLoopedOnSpecific(Sounders[i], Sounds);
        }
    }

    void StopSounders()
    {
        for (int i = 0; i < Sounders.Length; i++)
        {
            Trackingtong.AuSourceStopper(Sounders[i]);
        }
    }

    IEnumerator WaitToChange(float Timer, Staters ToStat)
    {
        // The actual state switch waits here, and Update keeps running the previous state's code
        // until the wait ends.
        yield return new WaitForSeconds(Timer);
        switch (ToStat)
        {
            case Staters.Idling:
                Arriving = false;
                GameObject Yeeter = null;
                Yeeter = Trackingtong.PlayerFindingMethod(Yeeter);
                // Returning to Idling hands control back by setting the player's overall state to
                // Exploring.
                Yeeter.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                break;
            case Staters.Descending:
                Trackingtong.PlayLoopedOnSpecific(ElevatorObj.GetComponent<AudioSource>(), MovingSound);
                break;
            default:
                break;
        }

        //>Always for final snapping
        CurrState = ToStat;
        //<
    }

    void LightsFadingM()
    {
        // InverseLerp maps the elevator's height between the Values[1] and Values[0] heights to a
        // clamped 0 to 1 fraction, which blends Values[3] toward Values[4]. For example, with
        // heights 0 and 10, intensities 0.2 and 1, and y at 5, the fraction is 0.5 and the
        // intensity is 0.6.
        Lighter.intensity = Mathf.Lerp(Values[3].ParamValue, Values[4].ParamValue, Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, ElevatorObj.transform.position.y));
    }



}
