/*
 * Runs a teleport portal as an Idle, Active, Done sequence. While the player stands in its
 * trigger, particle emission rises and the looping sound switches. In Idle, the interact button
 * starts the teleport: it freezes the player, plays a rise animation and starts two coroutines. In
 * Active and Done the player is moved toward a height that oscillates above the portal along
 * FloatCurve. After the delay in FloatVals[0] the state becomes Done, and when the fade animation
 * completes a full-screen texture fades in. Once its alpha reaches 1, the script writes prefs,
 * records the current scene and loads NextScene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BossPortalScript : MonoBehaviour
{
    /// <summary>
    /// This pref and PortalPref are both written just before NextScene loads.
    /// </summary>
    public PrefsBuilderScript PrefOnUse;

    public PrefsBuilderScript PortalPref;
    public GameObject ActionIcon;
    /// <summary>
    /// Read by position: 0 teleport delay, 1 float speed, 2 base height above the portal, 3 curve
    /// amplitude, 4 curve period, 5 and 6 period start and end times written by FloatValuer, 7 fade
    /// step per frame. At least eight entries are needed.
    /// </summary>
    public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();
    private float MaxParticles;
    private float MinParticles;
    private bool PlayerHere;
    private bool Fading;
    public AudioClip StandBySound;
    public AudioClip ActiveSound;
    public AudioClip TeleportSound;
    public string NextScene;
    public AnimationCurve FloatCurve;
    public Texture2D Filter;
    /// <summary>
    /// Alpha starts at 0 in Start and only rises in DoneM, so the overlay is invisible until the
    /// fade.
    /// </summary>
    private Color GuiColorer = Color.white;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerAmminator;

    public enum PortalStates
    {
        Idle,
        Active,
        Done,
    }

    public PortalStates CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if(Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

	// Use this for initialization
	void Start ()
    {
        MaxParticles = GetComponent<ParticleSystem>().emissionRate;
        // The inspector emission rate is taken as the maximum and a fifth of it is used at rest;
        // for example, 50 gives 10.
        MinParticles = MaxParticles / 5;
        GetComponent<ParticleSystem>().emissionRate = MinParticles;

        PlayerHere = false;
        Fading = false;
        GuiColorer.a = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        UberM();
	}

    void OnGUI()
    {
        if(CurrState == PortalStates.Done)
        {
            // Drawn only in Done, over the whole screen, with the alpha that DoneM raises.
            GUI.depth = 0;
            GUI.color = GuiColorer;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    void UberM()
    {
        if(PlayerS == null)
        {
            // Nothing else runs until the player is found, so particles, sound and state handling
            // all wait for it.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            // Called every frame in every state, so emission and sound follow PlayerHere even
            // during the teleport.
            ParticlesAmountStterMethod(PlayerHere, MaxParticles, MinParticles);

            switch (CurrState)
            {
                case PortalStates.Idle:
                    {
                        IdleM();
                        break;
                    }

                case PortalStates.Active:
                    {
                        ActiveM();
                        break;
                    }

                case PortalStates.Done:
                    {
                        DoneM();
                        break;
                    }
            }
        }
    }

    void DoneM()
    {
        // The player keeps floating only while it is active in the hierarchy.
        if(PlayerS.activeInHierarchy)
        {
            TranslateToPos(PlayerS, new Vector3(transform.position.x, transform.position.y + FloatVals[2].ParamValue + (FloatVals[3].ParamValue *
                FloatCurve.Evaluate(Mathf.InverseLerp(FloatVals[5].ParamValue, FloatVals[6].ParamValue, Time.time))), PlayerS.transform.position.z),
                FloatVals[1].ParamValue);
        }


        // Assigned with =, so it replaces any other completion handler on the player's animator.
        // Fading turns true when the current clip, the fade started by TeleportTimer, completes.
        PlayerAmminator.AnimationCompleted = Faded;

        if (Fading)
        {
            Trackingtong.FinalLerpVolToZeroM(GuiColorer.a);
            Trackingtong.LerpSfxVolToZeroM(GetComponent<AudioSource>(), GuiColorer.a);

            // Alpha rises by FloatVals[7] per frame, so the fade time depends on frame rate; a
            // step of 0.02 takes 50 frames.
            if(GuiColorer.a < 1)
            {
                GuiColorer.a += FloatVals[7].ParamValue;
            }
            else
            {
                // At full opacity, the candle lifetime is set to 0, temp prefs are saved, both
                // prefs and PastScene are written, and then the level load is requested.
                Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
                Trackingtong.DeactivateHandyM();
                PlayerTempprefSaver.PrefSaver();
                PlayerPrefs.SetInt(PrefOnUse.PrefName, PrefOnUse.PrefValue);
                PlayerPrefs.SetInt(PortalPref.PrefName, PortalPref.PrefValue);
                PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
                Application.LoadLevel(NextScene);
            }
        }
    }

    void Faded(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Fading = true;
    }

    void ActiveM()
    {
        // Target y is the portal's y + FloatVals[2] + FloatVals[3] times FloatCurve at the
        // fraction of the current period. With base 2, amplitude 0.5 and a curve value of 1, the
        // target is 2.5 above the portal.
        TranslateToPos(PlayerS, new Vector3(transform.position.x, transform.position.y + FloatVals[2].ParamValue +
            (FloatVals[3].ParamValue * FloatCurve.Evaluate(Mathf.InverseLerp(FloatVals[5].ParamValue, FloatVals[6].ParamValue, Time.time))),
            PlayerS.transform.position.z), FloatVals[1].ParamValue);
    }

    void TranslateToPos(GameObject Obj, Vector3 TargetPos, float Speed)
    {
        // Moves by Speed per second toward the target y without clamping, so the object can step
        // past it and hover around it; the target's x and z are not applied.
        if(TargetPos.y > Obj.transform.position.y)
        {
            Obj.transform.Translate(Vector3.up * Speed * Time.deltaTime);
        }
        else if(TargetPos.y < Obj.transform.position.y)
        {
            Obj.transform.Translate(Vector3.down * Speed * Time.deltaTime);
        }
    }

    void IdleM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);

        if (PlayerHere)
        {
            // Both input types check the same button; other input types can't start the portal.
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    {
                        if(NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            StartPortalM();
                        }
                        break;
                    }

                case Explore_Movement.InputType.PcController:
                    {
                        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                        {
                            StartPortalM();
                        }

                        break;
                    }

                default:
                    break;
            }
        }

    }

	void StartPortalM()
	{
		GetComponent<RelativeSfxVolScr>().enabled = false;
        PlayerAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        Explorer.Over_State = Explore_Movement.Player_States.Teleporting;
        Explorer.MovementVector = Vector3.zero;
        PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // FlipX is set false when the player faces left and true otherwise.
        if (Explorer.left)
        {
            PlayerS.GetComponent<tk2dSprite>().FlipX = false;
        }
        else
        {
            PlayerS.GetComponent<tk2dSprite>().FlipX = true;
        }
        // With gravity off, only TranslateToPos changes the player's height.
        PlayerS.GetComponent<Rigidbody>().useGravity = false;
        PlayerAmminator.Play("Portal Rise");

        // FloatValuer restarts itself every period, so FloatVals[5] and [6] keep describing the
        // current window while this component runs.
        StartCoroutine(FloatValuer(FloatVals[4].ParamValue));
        StartCoroutine(TeleportTimer());
        Trackingtong.ActionIconEnabler(ActionIcon, false);
        
        CurrState = PortalStates.Active;
    }

    IEnumerator FloatValuer(float Timer)
    {
        // InverseLerp over [start, start + Timer] gives 0 to 1 across each period. With Timer 2
        // started at time 10, time 11 maps to 0.5.
        FloatVals[5].ParamValue = Time.time;
        FloatVals[6].ParamValue = FloatVals[5].ParamValue + Timer;
        yield return new WaitForSeconds(Timer);
        StartCoroutine(FloatValuer(Timer));
    }

    IEnumerator TeleportTimer()
    {
        yield return new WaitForSeconds(FloatVals[0].ParamValue);
        CurrState = PortalStates.Done;
        // When this clip completes, Faded runs through the handler that DoneM assigns.
        PlayerAmminator.Play("Portal Fade");
        Trackingtong.PlayOneShotOnSecondary(TeleportSound);
    }

    public void ParticlesAmountStterMethod(bool OnOff, float Max, float Min)
    {
        if(OnOff)
        {
            GetComponent<ParticleSystem>().emissionRate = Max;
            
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), ActiveSound);

            // The portal sound is kept at the same sample position as the MusicBox source, so it
            // stays in step with the music. An object tagged MusicBox with an AudioSource must
            // exist.
            if (GetComponent<AudioSource>().clip == ActiveSound)
            {
                if (GetComponent<AudioSource>().timeSamples != GameObject.FindWithTag("MusicBox").GetComponent<AudioSource>().timeSamples)
                {
                    GetComponent<AudioSource>().timeSamples = GameObject.FindWithTag("MusicBox").GetComponent<AudioSource>().timeSamples;
                }
            }
                
        }
        else
        {
            GetComponent<ParticleSystem>().emissionRate = Min;

            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), StandBySound);
            
            if (GetComponent<AudioSource>().clip == StandBySound)
            {
                if (GetComponent<AudioSource>().timeSamples != GameObject.FindWithTag("MusicBox").GetComponent<AudioSource>().timeSamples)
                {
                    GetComponent<AudioSource>().timeSamples = GameObject.FindWithTag("MusicBox").GetComponent<AudioSource>().timeSamples;
                }
            }
        }
    }

}
