/*
 * Plays a scripted character through a one-way sequence driven from Update: Appearing waits for an
 * animation-complete callback that opens the dialog; Talking waits until the dialog component is
 * disabled, then plays the final clip and sound and sets a deadline; Chasquing waits for that
 * deadline; Teleporting raises the alpha of a full-screen OnGUI overlay and, once opaque, a
 * coroutine saves prefs and loads the puzzle scene. Each frame the sprite also turns to face the
 * player and may keep the player locked in Interacting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImpromptuPuzzleManScript : MonoBehaviour
{
    /// <summary>
    /// Found by exact name in Start, which throws if no such object exists; every per-frame method
    /// assumes it is set.
    /// </summary>
    private GameObject Player;
    private Explore_Movement PlayerState;
    private tk2dSpriteAnimator Animals;
    private tk2dSprite MainSprite;
    bool StartedTalking;
    private bool Fading;
    private bool FinalWaitStarted;

    public enum ImpromptuStates { Appearing, Talking, Teleporting, Chasquing };
    public enum IdleStates { Idling, Acting};

    public string PuzzleScene;

    public string AppearingAnim;
    public string IdleAnim;

    public float MinTime;
    public float MaxTime;
    public string[] RandomAnims;
    public string FinalAnim;

    public bool FrezzesPlayer;

    private float StartTimeHolder;
    /// <summary>
    /// Absolute Time.time deadline, e.g. start 10.0 plus ChasquidoTime 1.5 gives 11.5; ChasquingM
    /// moves on once Time.time exceeds it.
    /// </summary>
    private float MaxTimeHolder ;
    public float ChasquidoTime;

    public GameObject DialogObjt;
    private DialogScript Dialogger;

    public AudioClip AppearingSound;
    public AudioClip FingersSound;

    public Texture2D Filter;
    public Component FlashFab;

    public ImpromptuStates CurrentState;
    public IdleStates IdlingState;
    public Color GuiColor = Color.white;

    /// <summary>
    /// Alpha rises by 1/FractionSpeed per Update, so 60 takes about 60 frames; zero makes the step
    /// infinite and the fade finishes at once.
    /// </summary>
    public float FractionSpeed;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        ObjectPool.CreatePool(FlashFab);
        ObjectPool.Spawn(FlashFab);
        Player = GameObject.Find("Main Character(Clone)");
        PlayerState = Player.GetComponent<Explore_Movement>();
        MainSprite = GetComponent<tk2dSprite>();
        Animals = GetComponent<tk2dSpriteAnimator>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();

        // FlipX true means the player is to the right.
        if (GameObject.Find("Main Character(Clone)").transform.position.x > transform.position.x)
        {
            MainSprite.FlipX = true;
        }

        Animals.Play(AppearingAnim);
        Trackingtong.PlayOneShotOnSecondary(AppearingSound);

        GuiColor.a = 0;
    }

    void Update()
    {
        LookLeftCheckerMethod();

        // Runs in every state, fade included, so the player stays forced into Interacting until
        // the scene changes.
        if (FrezzesPlayer == true)
        {
            KeepPlayerInteractingMethod();
        }

        switch (CurrentState)
        {
            case ImpromptuStates.Appearing:
                AppearingMethod();
                break;
            case ImpromptuStates.Talking:
                TalkingMethod();
                break;
            case ImpromptuStates.Chasquing:
                ChasquingM();
                break;
            case ImpromptuStates.Teleporting:
                TeleportingFinalMethod();
                break;
        }
    }

    void OnGUI()
    {
        GUI.depth = 0;
        GUI.color = GuiColor;

        // Start zeroes GuiColor's alpha, so the overlay begins invisible.
        if (CurrentState == ImpromptuStates.Teleporting)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    void PlayerFindMethod()
    {
    }

    void KeepPlayerInteractingMethod()
    {
        if (PlayerState.Over_State != Explore_Movement.Player_States.Interacting)
        {
            PlayerState.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }

    void LookLeftCheckerMethod()
    {
        if (Player.transform.position.x <= transform.position.x)
        {
            if (MainSprite.FlipX == true)
            {
                MainSprite.FlipX = false;
            }
        }
        else if (Player.transform.position.x > transform.position.x)
        {
            if (MainSprite.FlipX == false)
            {
                MainSprite.FlipX = true;
            }
        }
    }

    void AppearingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        // Fires for any completed clip; the state check limits the transition to a single one out
        // of Appearing.
        if(CurrentState == ImpromptuStates.Appearing)
        {
            // TalkingMethod treats the dialog component becoming disabled as the end of the
            // conversation.
            DialogObjt.transform.position = Player.transform.position;
            Dialogger.enabled = true;
            CurrentState = ImpromptuStates.Talking;
        }
    }

    void AppearingMethod()
    {
        Animals.AnimationCompleted = AppearingCompleteDelegate;
    }

    IEnumerator WaitToActTimer()
    {
        float RandomTime = Random.Range(MinTime, MaxTime);
        yield return new WaitForSeconds(RandomTime);
        IdlingState = IdleStates.Acting;
        if(RandomAnims.Length != 0)
        {
            Animals.Play(RandomAnims[Random.Range(0, RandomAnims.Length)]);
        }
        else
        {
            IdlingState = IdleStates.Idling;
        }

    }

    void ActingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        IdlingState = IdleStates.Idling;
    }

    void ChasquingM()
    {
        if (Time.time > MaxTimeHolder)
        {
            CurrentState = ImpromptuStates.Teleporting;
        }
    }

    void TalkingMethod()
    {
        switch (IdlingState)
        {
            case IdleStates.Idling:
                {
                    if (IdleAnim != null)
                    {
                        if (!Animals.IsPlaying(IdleAnim))
                        {
                            Animals.Play(IdleAnim);
                        }
                    }

                    // An open conversation keeps the character idling; the final clip starts only
                    // once the dialog is switched off.
                    if(Animals.IsPlaying(IdleAnim) && Dialogger.enabled == false)
                    {
                        Animals.Play(FinalAnim);
                        Trackingtong.PlayOneShotOnSecondary(FingersSound);
                        StartTimeHolder = Time.time;
                        MaxTimeHolder = StartTimeHolder + ChasquidoTime;
                        CurrentState = ImpromptuStates.Chasquing;
                    }
                }
                break;
            case IdleStates.Acting:
                {
                    // Returns to Idling when the next clip finishes.
                    Animals.AnimationCompleted = ActingCompleteDelegate;
                }
                break;
        }
    }

    void FinalAnimCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
    {
        Fading = true;
    }

    IEnumerator FinalWait()
    {
        yield return new WaitForSeconds(2);
        // Player data is saved and both flags written before any scene load begins.
        Player.transform.parent = transform;
        PlayerTempprefSaver.PrefSaver();
        PlayerPrefs.SetInt("TakenByGhost", 1);
        PlayerPrefs.SetInt("MrHandyLife", 0);

        // GetInt gives 0 for a missing key, so without that pref the lagged loader path is taken.
        if (PlayerPrefs.GetInt("CanLoadScenes") == 1)
        {
            Application.LoadLevel(PuzzleScene);
        }
        else
        {
            Trackingtong.SpawnLaggedLoaderFab(PuzzleScene);
        }
    }

    void FadeToScreen()
    {
        Trackingtong.FinalLerpVolToZeroM(GuiColor.a);
        if (GuiColor.a < 1)
        {
            GuiColor.a += 1f / FractionSpeed;
        }

        // Checked after the increment, so the frame reaching 1 already starts the final wait.
        if (GuiColor.a >= 1 && !FinalWaitStarted)
        {
            FinalWaitStarted = true;
            StartCoroutine(FinalWait());
        }
    }

    void TeleportingFinalMethod()
    {
        FadeToScreen();
    }
}
