/*
 * Runs a one-off cutscene at the volcano top. It only runs while the sequence pref holds its
 * required value; otherwise the cutscene objects are hidden and this object deactivates itself.
 * While active, it waits for the player to be left of this object and free to move. It then locks
 * the player into interacting and enables the dialog component on this object. Once that dialog
 * disables itself, the special billboard's collider is switched on and the camera countdown prefs
 * are reset.
 */
using UnityEngine;

public class VolcanoTopCutsceneManager : MonoBehaviour
{
    public PrefsBuilderScript SequencePref;
    public GameObject CutsceneObjtsAnchor;
    public GameObject ActualBillboard;
    public GameObject SpecialBillboard;
    public Collider ElevSwitch;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private DialogScript Dialogger;

    public enum Staters { Starting, Awating, Talking, Triggered }
    public Staters CurrState;
    PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
	

	
    void Start()
    {
        // DialogScript must sit on this same object, because TalkingM polls its enabled flag to
        // tell when the conversation has ended.
        Dialogger = GetComponent<DialogScript>();
        //>>Checks the sequence pref, if it isn't met, kills itself
        if (PlayerPrefs.GetInt(SequencePref.PrefName) == SequencePref.PrefValue)
        {
            // With the sequence pending, the normal billboard and the elevator switch collider are
            // turned off for this load of the scene.
            ActualBillboard.SetActive(false);
            ElevSwitch.enabled = false;
            return; 
        }
        //<<
        else { NoGoM(); }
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
            case Staters.Starting:
                AwaitingM();
                break;
            case Staters.Talking:
                TalkingM();
                break;
            default:
                break;
        }
    }

    void TalkingM()
    {
        if (!Dialogger.enabled)
        {
            //>>Turning On The Special Billboard That Doesn't Play A Sound
            SpecialBillboard.GetComponent<Collider>().enabled = true;
            //<<
            PlayerPrefs.SetFloat("CameraCountdownVal", 0);
            // After the camera countdown prefs are zeroed, the state becomes Triggered. UberM has
            // no case for Triggered, so the cutscene does nothing more for the rest of this load.
            PlayerPrefs.SetInt("CameraCountdownDone", 0);
            CurrState = Staters.Triggered; 
        }
    }

    void AwaitingM()
    {
        // The player object is looked up first and its Explore_Movement on a later frame, so the
        // trigger check starts no earlier than the frame after both are found.
        if (PlayerS == null) { PlayerS = Trackingong.PlayerFindingMethod(PlayerS); }
        else
        {
            if (Explorer == null) { Explorer = PlayerS.GetComponent<Explore_Movement>(); }
            else
            {

                // The cutscene fires only when the player is left of this object and both player
                // state enums read Exploring. The object then jumps onto the player so the dialog
                // appears there.
                if (PlayerS.transform.position.x < transform.position.x)
                {
                    if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                        transform.position = PlayerS.transform.position;
                        Dialogger.enabled = true;
                        CurrState = Staters.Talking;
                    }
                }

            }


        }



    }

    void NoGoM()
    {
        CutsceneObjtsAnchor.SetActive(false);
        this.gameObject.SetActive(false);

    }

}
