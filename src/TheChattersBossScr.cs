/*
 * Runs a repeating boss chatter loop. Starting picks a random deadline, Waiting hands the current
 * dialog set to the AutoDialogScript once that deadline passes, and Talking keeps the dialog
 * object on the player until the script disables itself. Talking then moves to the next set. The
 * object deactivates after the last set, or as soon as the manager reports Defeated. Vals needs at
 * least three entries: a minimum delay, a maximum delay and the stored deadline.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheChattersBossScr : MonoBehaviour
{
    [SerializeField] private TBurFightManager Manager;

    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();

    public List<DialogPrefChooserScript> Dialogs= new List<DialogPrefChooserScript>();
    private int Counter;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    public GameObject DiagObjt;
    private AutoDialogScript Dialogger;

    /// <summary>
    /// Starting is the enum's zero value, so the loop begins there unless another state is
    /// assigned.
    /// </summary>
    public States CurrState;
    public enum States { Starting, Waiting, Talking };
    // Use this for initialization
    void Start()
    {
        Counter = 0;
        Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Runs before the state step, so a defeat ends the chatter even in the middle of a dialog.
        ShutDownM();
        switch (CurrState)
        {
            case States.Starting: StartingM();break;
            case States.Waiting: WaitingM(); break;
            case States.Talking: TalkingM(); break;
        }
    }

    void ShutDownM()
    {
        if(Manager.CurrDamageLevel == TBurFightManager.DamageLevels.Defeated)
            gameObject.SetActive(false);
    }

    void TalkingM()
    {
        // The dialog script disabling itself is the only signal that a set has finished.
        if (!Dialogger.enabled)
        {
            // With three dialog sets, finishing index 2 deactivates the object instead of
            // restarting the loop.
            if (Counter == Dialogs.Count - 1)//You just said the last line. 
            {
                gameObject.SetActive(false);
                return;
            }

            CurrState = States.Starting;
            Counter++;
        }
        else
            Dialogger.gameObject.transform.position = PlayerS.transform.position;
    }

    void WaitingM()
    {
        if (Time.time > Vals[2].ParamValue)
        {
            // The player reference is fetched from the manager the first time a deadline passes,
            // before Talking needs it.
            if (PlayerS == null)
                PlayerS = Manager.PlayerS;
            Dialogger.Dialogs = Dialogs[Counter].Dialogs;
            Dialogger.enabled = true;
            CurrState = States.Talking;
        }
    }

    void StartingM()
    {
        // Random.Range with floats includes both ends. With Vals[0]=2, Vals[1]=5 and a current
        // time of 10, the deadline falls between 12 and 15.
        Vals[2].ParamValue = Time.time + Random.Range(Vals[0].ParamValue, Vals[1].ParamValue);
        CurrState = States.Waiting;
    }
}
