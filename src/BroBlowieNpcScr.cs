/*
 * Runs a spirit NPC that the player can talk to once. While the player stands in its trigger a
 * talk icon shows, and pressing the talk button opens its dialog and saves a pref recording the
 * request. When the dialog closes, the sprite and lights fade out and the object deactivates.
 * PlayerHere, which the trigger callbacks set, gates the input, and CurrState moves through Idle,
 * Talking and Fading in that order. Saved prefs decide in Start whether the NPC appears at all.
 */
using UnityEngine;

public class BroBlowieNpcScr : MonoBehaviour
{
    public enum Staters
    { 
        Idle,
        Talking,
        Fading
    }

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject TalkIcon;
    public PrefsBuilderScript EnablingPref;
    public PrefsBuilderScript RequestedHelpPref;
    private DialogScript Dialogger;
    public string FadingAnim;
    /// <summary>
    /// Sets the length of the fade in seconds, since TalkingM sets MaxTime to StartTime plus this
    /// value.
    /// </summary>
    public float FadeTime;
    private float StartTime;
    private float MaxTime;
    public AudioClip LaughSound;
    public Light FrontLight;
    private float FrontIntent;
    public Light BackLight;
    private float BackIntent;
    private bool PlayerHere;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public Staters CurrState;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")//Player
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    /// <summary>
    /// Repeats the enter logic so that PlayerHere and the cached player are restored on every
    /// physics step while the player overlaps the trigger.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")//Player
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")//Player
        {
            PlayerHere = false;
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        // Components and light intensities are read before the pref checks, and FadingM later
        // fades these intensities down to zero.
        Dialogger = GetComponent<DialogScript>();
        FrontIntent = FrontLight.intensity;
        BackIntent = BackLight.intensity;

        if (PlayerPrefs.GetInt(EnablingPref.PrefName) != EnablingPref.PrefValue)
        {
            gameObject.SetActive(false);
            return;
        }
        // TalkPressM saves this pref when a talk starts, so the NPC stays hidden on later loads.
        if (PlayerPrefs.GetInt(RequestedHelpPref.PrefName) == RequestedHelpPref.PrefValue)
        {
            gameObject.SetActive( false);
            return;
        }
        CurrState = Staters.Idle;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }


    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;

            case Staters.Talking:
                TalkingM();
                break;
            case Staters.Fading:
                FadingM();
                break;
        }
    }


    /// <summary>
    /// Fades the alpha and lights from StartTime to MaxTime. For example, with a FadeTime of 2
    /// starting at 5, time 6 gives a Fraction of 0.5. After MaxTime the player returns to Exploring
    /// and the NPC deactivates.
    /// </summary>
    private void FadingM()
    {
        float Presend = Time.time;
        if (Presend > MaxTime)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            gameObject.SetActive(false);
            return;
        }

        float Fraction = Mathf.InverseLerp(StartTime, MaxTime, Presend);
        tk2dSprite Spriteria = GetComponent<tk2dSprite>();
        Color Colloria = Spriteria.color;
        Colloria.a = Mathf.Lerp(1f, 0f, Fraction);
        Spriteria.color = Colloria;
        FrontLight.intensity = Mathf.Lerp(FrontIntent, 0, Fraction);
        BackLight.intensity = Mathf.Lerp(BackIntent, 0, Fraction);
    }


    /// <summary>
    /// Once the dialog is disabled, this starts the fading clip and the laugh and opens the fade
    /// window, while keeping the player in Interacting.
    /// </summary>
    private void TalkingM()
    {
        if (Dialogger.enabled == false)
        {
            GetComponent<tk2dSpriteAnimator>().Play(FadingAnim);
            Trackingtong.PlayOneShotOnSecondary(LaughSound);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            StartTime = Time.time;
            MaxTime = FadeTime + StartTime;
            CurrState = Staters.Fading;
        }
    }

    /// <summary>
    /// The icon follows PlayerHere on every Idle frame. A talk needs the player to be inside the
    /// trigger, exploring and idle, and both input types check the same button name.
    /// </summary>
    private void IdleM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        if (PlayerHere == true && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && PlayerHere == true)
                    {
                        TalkPressM();
                    }
                    break;

                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && PlayerHere == true)
                    {
                        TalkPressM();
                    }
                    break;
            }
            
        }
    }

    private void TalkPressM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        // The player turns to face the NPC. When the player is at or to the right of it, the NPC
        // sprite flips as well; otherwise its facing stays as it is.
        if (PlayerS.transform.position.x >= transform.position.x)
        {
            Explorer.left = true;
            Explorer.right = false;
            GetComponent<tk2dSprite>().FlipX = true;
        }
        else
        {
            Explorer.left = false;
            Explorer.right = true;
        }
        Dialogger.enabled = true;
        CurrState = Staters.Talking;
        // The request is saved as soon as the talk begins, before the dialog ends.
        PlayerPrefs.SetInt(RequestedHelpPref.PrefName, RequestedHelpPref.PrefValue);
    }
}
