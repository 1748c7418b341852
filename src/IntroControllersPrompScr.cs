/*
 * Shows a controls reminder while the player stands in this trigger: entering sets the player's
 * ControlsCaseM flag and activates the reminder, and leaving clears both. While awaiting input,
 * Escape or P on the keyboard, or joystick button 7 when a controller is reported connected,
 * dismisses it for good.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class IntroControllersPrompScr : MonoBehaviour
{
    public enum Staters { Inactive, AwaitingInput, Done };

    public ElizabethReminderScr ReminderScr;
    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        // The state guard keeps repeated enter events from re-activating a reminder already shown.
        if (Detektor.gameObject.tag == "Player" && CurrState != Staters.AwaitingInput)
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().ControlsCaseM = true;
            ReminderScr.ActivateM();
            CurrState = Staters.AwaitingInput;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && CurrState != Staters.Inactive)
        {
            Detektor.gameObject.GetComponent<Explore_Movement>().ControlsCaseM = false;
            ReminderScr.DeactivateM();
            CurrState = Staters.Inactive;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        bool BoolHelper = true;

        if (CurrState == Staters.AwaitingInput)
        {
            bool ControlBool = Trackingtong.CheckBoolIfControllerConnectedM();
            if (ControlBool == false)
            {
                if(Keyboard.current.escapeKey.wasPressedThisFrame || Keyboard.current.pKey.wasPressedThisFrame)
                {
                    ReminderPressM();
                }
            }
            else if(ControlBool == BoolHelper)
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 7"))
                {
                    ReminderPressM();
                }
            }
        }
    }

    void ReminderPressM()
    {
        Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().ControlsCaseM = false;
        ReminderScr.DeactivateM();
        // Disabling the trigger collider stops further enter events, so a dismissed reminder never
        // reappears for this object.
        GetComponent<Collider>().enabled = false;
        CurrState = Staters.Inactive;
    }
}
