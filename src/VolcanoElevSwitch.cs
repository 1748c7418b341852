/*
 * Switch the player presses to send the inner elevator up or down. The triggers track whether a
 * Player-tagged object is inside and cache its Explore_Movement on first entry. Update shows the
 * action icon while the player is present. When the player stands on the ground exploring and
 * presses joystick button 2, it calls the manager's up or down handler according to SwitchType.
 */
using UnityEngine;

public class VolcanoElevSwitch : MonoBehaviour
{
    public enum Typest
    {
        UpSwitch,
        DownSwitch
    }

    public VolcanoInsideElevManager Manager;
    GameObject PlayerS;
    Explore_Movement Explorer;
    public GameObject ActionIcon;

    bool PlayerHere;

    public Typest SwitchType;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Cached only once; later entries reuse the first player found.
            if(Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            if (PlayerHere == false)
                PlayerHere = true;
        }
    }

    private void OnTriggerStay(Collider Detektor)
    {
        // Keeps PlayerHere set while the player is inside, so it returns after OnEnable clears it.
        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerHere == false)
                PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (PlayerHere == true)
                PlayerHere = false;
        }
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // Each enable starts with no player recorded until the next trigger callback reports one.
        PlayerHere = false;
    }

    // Update is called once per frame
    void Update()
    {
        Trackingtong.ActionIconEnabler(ActionIcon,PlayerHere);

        // Explorer stays null until the first entry, so no press is checked before the player has
        // touched the switch.
        if (Explorer != null)
            if (PlayerHere == true && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                {
                    switch(SwitchType)
                    {
                        case Typest.UpSwitch:

                            Manager.UpSwitchPressM();

                            break;

                        case Typest.DownSwitch:

                            Manager.DownSwitchPressM();

                            break;
                    }
                }
    }
}
