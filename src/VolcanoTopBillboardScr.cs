/*
 * A sign that, while Idling, shows the action icon whenever the player is inside its trigger. When
 * the player presses the button while grounded in free roam, the camera follows the sign,
 * FinalBlocker hides, the sprite becomes UsedSprite and the player starts lava boarding going
 * left. In Used the icon is always hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VolcanoTopBillboardScr : MonoBehaviour
{
    public GameObject ActionIcon;
    /// <summary>
    /// Set and cleared by the trigger callbacks, only for objects tagged Player.
    /// </summary>
    bool PlayerHere;
    public string UsedSprite;
    public GameObject FinalBlocker;
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSprite Spritter;
    public enum Staters { Idling, Used };
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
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
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                IdlingM();
                break;
            case Staters.Used:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
            default:
                break;
        }
    }

    void IdlingM()
    {
        // The player is fetched through PlayerFindingMethod until found, and Explore_Movement is
        // cached on the following frame. Input is therefore checked only after both are set.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            if (PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring
                && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                // Both input types test the same button name through
                // NewInputListenerTaltezoScr.Instance; any other input type does nothing.
                switch (Explorer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            MakeSkateM();
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            MakeSkateM();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Finds the camera by the MainCamera tag and points its follow target at this sign. The skate
    /// direction is set before Over_State becomes LavaBoarding.
    /// </summary>
    void MakeSkateM()
    {
        GameObject Camera = GameObject.FindGameObjectWithTag("MainCamera");
        Character_Follow Follower = Camera.GetComponent<Character_Follow>();
        Follower.OtherToFollow = this.gameObject;
        Follower.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        FinalBlocker.SetActive(false);
        Spritter.SetSprite(UsedSprite);
        Explorer.SkateDirection = Explore_Movement.SkatingDirections.GoingLeft;
        Explorer.Over_State = Explore_Movement.Player_States.LavaBoarding;
        CurrState = Staters.Used;
    }
}
