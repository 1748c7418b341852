/*
 * Shows an interaction icon while the player stands in its trigger, and starts its dialog when the
 * button is pressed while the player is standing or idle. Once that dialog turns itself off, it
 * saves a preference, enables the door collider and deactivates itself. Talked links the press to
 * that completion check.
 */
using UnityEngine;

public class NightNoteScr : MonoBehaviour
{
    public PrefsBuilderScript PrefOnUse;
    public GameObject Icon;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    DialogScript Dialogger;
    public Collider DoorColl;

    bool PlayerHere;
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Set on the press; together with the dialog being disabled it marks the note as read.
    /// </summary>
    bool Talked;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerS == null)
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
        Dialogger = GetComponent<DialogScript>();
    }

    // Update is called once per frame
    void Update()
    {
        Trackingtong.ActionIconEnabler(Icon, PlayerHere);
        AwaitingM();

        // Checked after AwaitingM, so on the press frame the dialog is still enabled and this
        // waits. Deactivating the object stops Update, so the block runs once.
        if (Talked && Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(PrefOnUse.PrefName, PrefOnUse.PrefValue);
            DoorColl.enabled = true;
            gameObject.SetActive(false);
        }
    }

    void AwaitingM()
    {
        if (Explorer != null)
        {
            // Either state allows reading: Over_State at StandUp or Exp_State at Idle.
            if (PlayerHere && (Explorer.Over_State == Explore_Movement.Player_States.Exploring
                || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded))
            {
                // Both input types listen for the same button; any other input type cannot start
                // the dialog.
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            StartPressM();
                        }

                        break;
                    case Explore_Movement.InputType.PcController:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            StartPressM();
                        }

                        break;
                }
            }
        }
    }

    void StartPressM()
    {
        // Only the sprite is hidden, so the object keeps running Update until the dialog finishes.
        GetComponent<tk2dSprite>().enabled = false;
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Dialogger.enabled = true;
        Talked = true;
    }
}
