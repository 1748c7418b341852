/*
 * Runs a gated encounter. When the player stands in the trigger, it locks them into interaction
 * and plays the first dialogue. It then waits for OtherToCheck to go inactive, starts a timer once
 * the dialogue is closed, and after the timer plays a second dialogue. Finally it raises Gate to a
 * set height, switches the gate sound and disables itself. States run StandBy → PreCounting →
 * Counting → Announcing → Done. Values[0] holds the computed deadline, Values[1] the delay,
 * Values[2] the gate's top height and Values[3] its rise speed; Dialogs[0] and Dialogs[1] are the
 * two dialogues.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaCageManager : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public bool Started;
    public List <FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public GameObject Gate;
    DialogScript Dialogger;
    GameObject PlayerS;
    Explore_Movement Explorer;
    public AudioSource GateSource;
    public GameObject OtherToCheck;
    public ScriptStates CurrState;
    public enum ScriptStates
    {
        StandBy,
        Counting,
        Announcing,
        Done,
        PreCounting
    }
   /// <summary>
   /// Makes sure the player is switched to FacePlanting only once after the first dialogue closes.
   /// </summary>
   private bool Setted;

    /// <summary>
    /// Set once the deadline in Values[0] has been written, so the deadline is not pushed back
    /// every frame.
    /// </summary>
    private bool AddedCounter;
    private void OnTriggerStay(Collider Detektor)
    {
        // Needs PlayerS and Explorer, which Update fills in, so an overlap during the first frames
        // is ignored until a later stay. Started keeps the sequence from running twice.
        if (PlayerS != null && Explorer != null && Detektor.gameObject == PlayerS && Started == false && CurrState == ScriptStates.StandBy)
        {
            Started = true;
            Explorer.InteractState = Explore_Movement.InteractingStates.FacePlanting;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = ScriptStates.PreCounting;
        }
    }

    void Start ()
    {
        Dialogger = GetComponent<DialogScript>();

        if (Gate.activeInHierarchy)
        {
            Trackingtong.PlayOneShotOnSpecific(GateSource, AuClips[0].Clip);
        }
    }

    void Update ()
    {
        UberM();
    }

    void UberM()
    {
        // Returns on the frame the player is found, so the state work begins on the next frame.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }

        else if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        switch (CurrState)

        {
            case ScriptStates.PreCounting:
                {
                    PreCountingM();
                    break;

                }
            case ScriptStates.Counting:
                {
                    CountingM();
                    break;

                }

            case ScriptStates.Announcing:
                {
                    AnnoincingM();
                    break;
                }
            case ScriptStates.Done:
                {
                    DoneM();

                    break;
                }
        }
    }

    void PreCountingM()
    {

        // Counting begins only after the first dialogue has closed and the player has been
        // switched to FacePlanting.
        if (!OtherToCheck.activeInHierarchy && Setted)
        {
            CurrState = ScriptStates.Counting;
        }

        if (!Dialogger.enabled && Setted == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
            Setted = true;
        }
    }

    void DoneM()
    {

        // Example: gate at y 2, Values[2] 5 and speed 1.5 take about 2 s. Because the test is <=,
        // the gate stops up to one frame's step above Values[2].
        if (Gate.transform.position.y <= Values[2].ParamValue)
        {
            Trackingtong.PlayLoopedOnSpecific(GateSource, AuClips[1].Clip);
            Gate.transform.Translate(Vector3.up * Values[3].ParamValue * Time.deltaTime);

        }

        else
        {
            Trackingtong.AuSourceStopper(GateSource);
            Trackingtong.PlayLoopedOnSpecific(GateSource, AuClips[0].Clip);
            Trackingtong.MakeFollowPlayer();
            // Disabling the component stops Update, so this branch runs only once.
            this.enabled = false;
        }



    }

    void AnnoincingM()
    {
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrState = ScriptStates.Done;
        }
    }

    void CountingM()
    {
        if (Dialogger.enabled == false)
        {
            if (AddedCounter == false)
            {
                // The deadline is fixed on the first frame the dialogue is closed: Time.time 30
                // plus a Values[1] of 10 gives 40.
                Values[0].ParamValue = Time.time + Values[1].ParamValue;
                AddedCounter = true;
            }

            else if (Explorer.Over_State == Explore_Movement.Player_States.Exploring &&
                Time.time > Values[0].ParamValue)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                Dialogger.enabled = true;
                CurrState = ScriptStates.Announcing;
            }
        }
    }

}
