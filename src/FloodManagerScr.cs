/*
 * Runs the scripted cellar flood as a state machine that UberM drives from Update, once the player
 * and its movement script have been found. StandingBy waits for the StartPref pref to reach 1,
 * hides the gate and shows Tims; AwaitingPlayer slides Tims left until the player enters the
 * trigger, which locks the player, points the camera at ConvAnchor and starts the dialog. During
 * the dialog Tims' animation follows the speaker, and from a set line the hose drops and the keg
 * shake starts. When the dialog turns itself off, the keg breaks and Flooding raises a beer layer
 * drawn in OnGUI while tossing the player and Tims. Done fades in a filter, saves prefs and asks
 * for NextScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloodManagerScr : MonoBehaviour {

    /// <summary>
    /// Used by index as shared state: 0 GUI depth, 1 and 2 beer x and y in pixels, 4 grows during
    /// Done, 5 to 10 surface tile layout and count, 11 seconds per surface frame, 12 pixels risen
    /// per frame, 13 toss speed, 14 fade step, 15 and 16 keg rest position, 17 and 18 shake
    /// amplitude, 19 shake period, 20 and 21 shake window start and end, 22 and 23 Tims' stop x and
    /// speed, 24 keg x shift.
    /// </summary>
    public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public string StartPref;

    public TriggerGatesScript CellarGate;

    public float GateRisingTime;

    public GameObject ConvAnchor;

    private Color GuiColorer = Color.white;

    public GameObject TheTims;

    public float TimMovingVal;

    private string Talker;
    private tk2dSprite TimsSpritter;
    private tk2dSpriteAnimator TimsAmminator;

    public GameObject TheKeg;
    private tk2dSprite KegSpritter;
    public GameObject TheHose;

    public int HoseFallNumb;
    public AnimationCurve KegShakeCurv;

    public AudioClip[] HoseSounds;

    private DialogScript Dialogger;
    public GameObject TheBeer;

    private int DialogCount;

    public enum FloodStates
    {
        Starting, StandingBy, AwaitingPlayer, Active, Flooding, Done
    }
    public FloodStates CurrState;

    public Texture2D[] SurfaceSprits;
    public Texture2D ActSurface;
    public Texture2D BeerTile;

    public GameObject[] Disabers;

    private bool StartedVib;

    public Vector3 TossVect;

    public Texture2D Filter;

    public string NextScene;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private Matrix4x4 Matrixt;

    /// <summary>
    /// Reacts only in AwaitingPlayer and only to the cached player object, so nothing happens until
    /// UberM has found the player.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (CurrState == FloodStates.AwaitingPlayer)
        {
            if (Detektor.gameObject == PlayerS)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;

                Character_Follow CamFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
                CamFollow.OtherToFollow = ConvAnchor;
                CamFollow.CurrentStates = Character_Follow.CameraStates.FollowingOther;

                Dialogger.enabled = true;
                CurrState = FloodStates.Active;
            }
        }
    }
    public AreaRelativeSfxVolScr BarMusic;
    public AudioSource ShakeSource;
    public AudioClip ShakeSound;
    public AudioSource ExploSource;
    public AudioClip ExploSound;
    public AudioSource GushSource;
    public AudioClip GushSound;


    private void Start()
    {
        GuiColorer.a = 0;
        // A pref of 0 means StandingBy; any other value leaves the state set in the inspector.
        if (PlayerPrefs.GetInt(StartPref) == 0) { CurrState = FloodStates.StandingBy; }

        Dialogger = GetComponent<DialogScript>();
        DialogCount = 0;

        TimsSpritter = TheTims.GetComponent<tk2dSprite>();
        TimsAmminator = TheTims.GetComponent<tk2dSpriteAnimator>();

        KegSpritter = TheKeg.GetComponent<tk2dSprite>();

        // Starts the beer's top edge 80 pixels below the screen bottom, so nothing shows until it
        // rises.
        FloatVals[2].ParamValue = Screen.height + 80;

        // The keg's rest x includes the shift in index 24, which KegShakeShake2M subtracts again;
        // for a keg at x 5 with a shift of 0.3, rest is 5.3, it sits at 5.0 during Active and at
        // 5.3 during Flooding.
        FloatVals[15].ParamValue = TheKeg.transform.position.x + FloatVals[24].ParamValue;
        FloatVals[16].ParamValue = TheKeg.transform.position.y;
        // The surface animation runs for the object's whole life, whatever the state.
        StartCoroutine(BeerSurfSwitch());
    }

    private void Update()
    {
        UberM();
    }
    private void OnGUI()
    {
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.depth = Mathf.RoundToInt(FloatVals[0].ParamValue);
        switch (CurrState)
        {
            case FloodStates.Flooding:
                GUI.DrawTexture(new Rect(FloatVals[1].ParamValue, FloatVals[2].ParamValue, Screen.width, Screen.height + 120), BeerTile);
                // Draws index 10 surface tiles along the beer's top edge, spaced by index 6; with
                // index 5 at 0 and index 6 at 64, tile 2 lands 128 pixels right of the beer's x.
                for (int i = 0; i < FloatVals[10].ParamValue; i++)
                {
                    GUI.DrawTexture(new Rect(FloatVals[1].ParamValue + FloatVals[5].ParamValue + (FloatVals[6].ParamValue * i), FloatVals[2].ParamValue + FloatVals[7].ParamValue, FloatVals[8].ParamValue, FloatVals[9].ParamValue), ActSurface);
                }
                break;
            case FloodStates.Done:
                GUI.color = new Color(1, 1, 1, 1);

                GUI.DrawTexture(new Rect(FloatVals[1].ParamValue, FloatVals[2].ParamValue, Screen.width, Screen.height + 120), BeerTile);
                for (int i = 0; i < FloatVals[10].ParamValue; i++)
                {
                    GUI.DrawTexture(new Rect(FloatVals[1].ParamValue + FloatVals[5].ParamValue + (FloatVals[6].ParamValue * i), FloatVals[2].ParamValue + FloatVals[7].ParamValue, FloatVals[8].ParamValue, FloatVals[9].ParamValue), ActSurface);
                }

                // The filter uses GuiColorer, whose alpha DoneM raises from 0, so it fades in over
                // the beer.
                GUI.color = GuiColorer;

                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);

                break;
            default:
                break;
        }
    }

    private void UberM()
    {
        // Finding the player and its movement script take separate frames, and no state runs until
        // both are set.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }else
        {
            if (Explorer == null) { Explorer = PlayerS.GetComponent<Explore_Movement>(); }
            else
            {
                switch (CurrState)
                {
                    case FloodStates.Starting:
                        break;
                    case FloodStates.StandingBy:
                        StandByM();
                        break;
                    case FloodStates.AwaitingPlayer:
                        AwaitingM(); break;
                    case FloodStates.Active:
                        ActiveM();
                        KegShakeShake2M();
                        break;
                    case FloodStates.Flooding:
                        FloodingM();
                        KegShakeShakeM();
                        break;
                    case FloodStates.Done:
                        DoneM();
                        break;
                    default:
                        break;
                }
            }
        }
    }
    private void DoneM()
    {
        RiseTheBeer2M();
        // The alpha grows by a fixed step each frame, so the fade length depends on frame rate; a
        // step of 0.02 takes 50 frames.
        if (GuiColorer.a < 1f) { GuiColorer.a += FloatVals[14].ParamValue; }
        else
        {
            PlayerS.transform.parent = transform;
            PlayerTempprefSaver.PrefSaver();

            PlayerPrefs.SetInt("ForestScene4SlingGate", 1);
            PlayerPrefs.SetInt("ForestScene4ShieldGate", 1);
            PlayerPrefs.SetInt("FloodedForestTree", 1);

            PlayerPrefs.SetInt("TakenByGhost", 1);
            PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
            // Runs every frame once the fade is full, rewriting the prefs and retrying the load;
            // the component disables itself only when CheckIfCanLoadM returns false, which also
            // stops OnGUI.
            if (!Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black)) { enabled = false; }
        }
    }

    private void FloodingM()
    {
        RiseTheBeerM();
        if (!StartedVib)
        {
            StartedVib = true;
        }
        Trackingtong.ShakeTheCamM2(); TossingM();
    }
    private void TossingM()
    {
        // Translate moves in each object's local space at TossVect times index 13 per second.
        PlayerS.GetComponent<Rigidbody>().transform.Translate(TossVect * FloatVals[13].ParamValue * Time.deltaTime);
        TheTims.transform.Translate(TossVect * FloatVals[13].ParamValue * Time.deltaTime);
        GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fading;
    }

    private IEnumerator FloodShakeIE(float Timer)
    {
        Trackingtong.ShakeTheCamM();

        yield return new WaitForSeconds(Timer);
        StartCoroutine(FloodShakeIE(Timer));
    }
    /// <summary>
    /// Records a window from now to now plus Timer in indexes 20 and 21, then restarts itself after
    /// Timer, so the shake methods see a fresh window each period.
    /// </summary>
    private IEnumerator KegShakeM(float Timer)
    {
        FloatVals[20].ParamValue = Time.time;
        FloatVals[21].ParamValue = FloatVals[20].ParamValue + Timer;
        
        yield return new WaitForSeconds(Timer);
        StartCoroutine(KegShakeM(Timer));
    }

    private void ActiveM()
    {
        if (Dialogger.enabled)
        {
            if (Dialogger.CurrentDialog < Dialogger.Dialogs.Count)
            {
                if (Dialogger.Dialogs[Dialogger.CurrentDialog].Name == "Timbolt" && Dialogger.CurrentDialog <= Dialogger.Dialogs.Count)
                {
                    Trackingtong.MakeAnimPlay(TimsAmminator, "Tim Timbolt Idle");

                    // Tims shifts left only on a switch from Tim to Timbolt; setting Talker
                    // afterwards stops the shift from repeating on later frames, and nothing moves
                    // Tims back.
                    if (Talker == "Tim") 
                    {
                        TheTims.transform.position = new Vector3(TheTims.transform.position.x - TimMovingVal, TheTims.transform.position.y, TheTims.transform.position.z);
                        Talker = "Timbolt";
                    }

                }
                else if (Dialogger.Dialogs[Dialogger.CurrentDialog].Name == "Tim" && Dialogger.CurrentDialog <= Dialogger.Dialogs.Count)
                {
                    Trackingtong.MakeAnimPlay(TimsAmminator, "Tim Tim Idle");

                    Talker = "Tim";
                }
                // The hose's useGravity doubles as a once-only flag, so the music change, shake
                // loop and shake sound start on the first frame the dialog reaches HoseFallNumb.
                if (Dialogger.CurrentDialog >= HoseFallNumb)
                {
                    if (!TheHose.GetComponent<Rigidbody>().useGravity)
                    {
                        Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                        BarMusic.TyperOf = AreaRelativeSfxVolScr.Typers.MusicMaker;
                        StartCoroutine(KegShakeM(FloatVals[19].ParamValue));
                        Trackingtong.PlayLoopedOnSpecific(ShakeSource, ShakeSound);
                        TheHose.GetComponent<Rigidbody>().useGravity = true;
                    }
                }
            }
        }else
        {
            // Active is entered only with the dialog enabled, so a disabled dialog here means the
            // dialog has finished.
            if (Explorer.Over_State != Explore_Movement.Player_States.Other)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Other;
            }
            // The IsPlaying check and the switch to Flooding make the keg burst run once.
            if (!TheKeg.GetComponent<tk2dSpriteAnimator>().IsPlaying("Broken Keg"))
            {
                TheKeg.GetComponent<tk2dSpriteAnimator>().Play("Broken Keg");
                Trackingtong.PlayOneShotOnSecondary(ExploSound);
                TheBeer.SetActive(true);
                Trackingtong.PlayLoopedOnSpecific(GushSource, GushSound);
                foreach (GameObject Inal in Disabers)
                {
                    Inal.SetActive(false);
                }
                // Widens the camera's vertical limits to 0 through 50.
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MinY = 0;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MaxY = 50;
                CurrState = FloodStates.Flooding;
            }
        }
    }
    private void AwaitingM()
    {
        MovingTimsM();
    }
    private void MovingTimsM()
    {
        if (TheTims.transform.position.x > FloatVals[22].ParamValue)
        {
            TheTims.transform.Translate(Vector3.left * FloatVals[23].ParamValue * Time.deltaTime);
        }
    }
    /// <summary>
    /// The pref is polled every frame until it becomes 1.
    /// </summary>
    private void StandByM()
    {
        if (PlayerPrefs.GetInt(StartPref) == 1)
        {
            CellarGate.gameObject.SetActive(false);
            CurrState = FloodStates.AwaitingPlayer;
            TheTims.SetActive(true);
        }
    }
    private IEnumerator GateRiser()
    {
        CellarGate.Rising = true;
        yield return new WaitForSeconds(GateRisingTime);
        CellarGate.Rising = false;
    }
    /// <summary>
    /// Cycles through four surface textures, index 11 seconds each, forever; SurfaceSprits needs at
    /// least four entries.
    /// </summary>
    private IEnumerator BeerSurfSwitch()
    {
        ActSurface = SurfaceSprits[0];
        yield return new WaitForSeconds(FloatVals[11].ParamValue);
        ActSurface = SurfaceSprits[1];
        yield return new WaitForSeconds(FloatVals[11].ParamValue);
        ActSurface = SurfaceSprits[2];
        yield return new WaitForSeconds(FloatVals[11].ParamValue);
        ActSurface = SurfaceSprits[3];
        yield return new WaitForSeconds(FloatVals[11].ParamValue);
        StartCoroutine(BeerSurfSwitch());
    }
    private void RiseTheBeerM()
    {
        // The beer's top moves up index 12 pixels per frame until it reaches -10; starting at 1160
        // on a 1080-pixel screen with a step of 10, that takes 117 frames.
        if (FloatVals[2].ParamValue > -10) { FloatVals[2].ParamValue -= FloatVals[12].ParamValue; }
        else
        {
            CurrState = FloodStates.Done;
        }
    }
    private void RiseTheBeer2M()
    {
        // In Done the beer keeps rising with no stopping point.
        FloatVals[4].ParamValue += FloatVals[12].ParamValue;
        FloatVals[2].ParamValue -= FloatVals[12].ParamValue;
    }

    private void KegShakeShakeM()
    {
        // InverseLerp maps the current time to 0 to 1 across the shake window, and the curve
        // scales the amplitude; with amplitude 0.1 and a curve value of 1, x is rest plus 0.1.
        // Outside the window the keg sits at rest, always 0.2 below the player's z.
        if (Time.time <= FloatVals[21].ParamValue)
        {
            TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue + (FloatVals[17].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp(FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time))), FloatVals[16].ParamValue + (FloatVals[18].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp(FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time))), PlayerS.transform.position.z - 0.2f);
        }else { TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue, FloatVals[16].ParamValue, PlayerS.transform.position.z- 0.2f);}
    }
    private void KegShakeShake2M()
    {
        if (Time.time <= FloatVals[21].ParamValue)
        {
            // Same shake as KegShakeShakeM, but offset left by index 24 so the keg shakes around
            // its original x.
            TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue + (((FloatVals[17].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp(FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time))) - FloatVals[24].ParamValue)) , FloatVals[16].ParamValue + (FloatVals[18].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp(FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time))), PlayerS.transform.position.z - 0.2f);
        }
        else { TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue - FloatVals[24].ParamValue, FloatVals[16].ParamValue, PlayerS.transform.position.z - 0.2f); }
    }

}
