/*
 * Runs a one-time return cutscene for TheTims, unless the saved cutscene flag already matches.
 * Update drives a state machine each frame. First it waits for the first dialog to be enabled.
 * After that dialog closes, it walks TheTims right while the player keeps facing it. Once TheTims
 * is far enough ahead, it starts the second dialog. When that dialog closes, it writes the
 * PrefOnDone flags and hides TheTims. PlayerS and Explorer are filled only in AwaitingDialogM, and
 * every later state relies on them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimsReturningManagerScr : MonoBehaviour
{
    [Header("Prefs")]
    public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();
    public PrefsBuilderScript CutscenePref;

    /// <summary>
    /// The list must hold at least two entries, because TimGoingM reads both indices every frame.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    // 0 Tims move speed
    // 1 Tims distance from Player

    [Header("Levels")]
    public DialogScript Dialogger;
    public DialogScript Dialogger2;

    [Header("Objts")]
    public GameObject TheTims;
    /// <summary>
    /// Stays null until the first dialog starts, so FirstTalkingM and TimGoingM must only be
    /// reached through AwaitingDialogM.
    /// </summary>
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    [Header("Others")]
    public DialogPrefChooserScript AfterTimDialog;


    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters { AwaitingDialog, FirstTalking, TimGoing, SecondTalking, Done }
    public Staters CurrState;







    private void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a PrefValue of 0 counts as already
        // seen on a fresh save.
        if (PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue)
        {
            gameObject.SetActive(false);
            return;
        }

        CurrState = Staters.AwaitingDialog;
    }

    private void Update()
    {
        UberM();
    }



    #region FSM


    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.AwaitingDialog:
                AwaitingDialogM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.TimGoing:
                TimGoingM();
                break;
            case Staters.SecondTalking:
                SecondTalkingM();
                break;
            case Staters.Done:
                // ded
                break;
        }
    }


    void SecondTalkingM()
    {
        // A disabled DialogScript is read as finished here, while AwaitingDialogM reads the same
        // enabled flag as the start signal.
        if (Dialogger2.enabled == false)
        {
            if (PrefOnDone.Count > 0)
            {
                foreach (var item in PrefOnDone)
                {
                    PlayerPrefs.SetInt(item.PrefName, item.PrefValue);
                }
            }

            TheTims.SetActive(false);
            CurrState = Staters.Done;
        }
    }


    void TimGoingM()
    {
        Trackingtong.ObjectCheckEnabler(TheTims);
        // The speed is per second along the object's local right axis; for example, 2 at 60 fps
        // moves about 0.033 units each frame.
        TheTims.transform.Translate(Vector3.right * Values[0].ParamValue * Time.deltaTime);

        // Points the player toward TheTims each frame, and an equal x counts as left.
        if (TheTims.transform.position.x <= PlayerS.transform.position.x)
        {
            Explorer.left = true;
            Explorer.right = false;
        }
        else
        {
            Explorer.left = false;
            Explorer.right = true;
        }

        // Player at x 5 with Values[1] 3 ends the walk once TheTims reaches x 8 or more, so only
        // rightward travel can finish this state.
        if (TheTims.transform.position.x >= PlayerS.transform.position.x + Values[1].ParamValue)
        {
            TheTims.SetActive(true);
            // The dialog list is copied when TheTims arrives, so AfterTimDialog decides the
            // content at that moment.
            Dialogger2.Dialogs = AfterTimDialog.Dialogs;
            Dialogger2.enabled = true;

            CurrState = Staters.SecondTalking;
        }
    }


    void FirstTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            // The player is left in Interacting; nothing in this class sets Over_State back.
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            Trackingtong.ObjectCheckEnabler(TheTims);
            CurrState = Staters.TimGoing;
        }
    }


    void AwaitingDialogM()
    {
        if (Dialogger.enabled)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.left = true;
            Explorer.right = false;

            CurrState = Staters.FirstTalking;
        }
    }


    #endregion FSM
}
