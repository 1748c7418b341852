/*
 * Runs a scripted room cutscene as a per-frame state machine. Update calls UberM, which dispatches
 * on CurrState. States advance either directly inside a state method or through coroutines that
 * set CurrState after a delay. The first part is an NPC that walks to a stop point and can be
 * chatted with. After the player interacts there, the player is walked to a fixed spot and locked
 * in place while a chain of lord dialogs, figure moves and a cage-and-princess sequence plays out.
 * Scene cuts are done by raising and lowering the alpha of a full-screen overlay drawn in OnGUI,
 * and the last fade loads the "Castle Main HUB" scene. Tuning floats, one-shot flags, target
 * points, clips and dialog sets all live in inspector lists that are read by fixed index.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Because of the fixed indexes, the inspector lists need at least these sizes: Vals 19 entries
/// (index 0 to 18), Boolers 19, HiddersPos 3, AuClips 12 and LordDialogs 6. AminoDialogs needs at
/// least one entry.
/// </summary>
public class NeddleRoOmIntroManager : MonoBehaviour {

    public GameObject PlayerS;
    private Explore_Movement Explorer;
    tk2dSpriteAnimator PAmminator;

    /// <summary>
    /// Progression: AwaitingAmino and TalkingAmino alternate until AminoAtPos. From there the chain
    /// is StartTalk, StartTrans, HiddenTalk, HiddenTrans, CageTalk, CageTrans1, CageTrans2,
    /// KillerTalk, KillerTrans1, KillerTrans2, EmptyTalk, EmptyTrans1, EmptyTrans2, SittingTalk and
    /// finally FinalFade, which loads another scene.
    /// </summary>
    public enum ManagerStates
    {
        AwaitingAmino,
        TalkingAmino,
        AminoAtPos,
        StartTalk,
        StartTrans,
        HiddenTalk,
        HiddenTrans,
        CageTalk,
        CageTrans1,
        CageTrans2,
        KillerTalk,
        KillerTrans1,
        KillerTrans2,
        EmptyTalk,
        EmptyTrans1,
        EmptyTrans2,
        SittingTalk,
        FinalFade,
    }
    /// <summary>
    /// Tuning floats looked up by index: speeds, thresholds, delays, the player's stop range and
    /// the fade step, Vals[10].
    /// </summary>
    public List <FloatsBuilder> Vals = new List<FloatsBuilder>();
    /// <summary>
    /// One-shot latches. Each flag is set true once its guarded action has run, and nothing in this
    /// class sets one back to false, so each guarded action happens at most once per scene load.
    /// </summary>
    public List<BoolsBuilder> Boolers = new List<BoolsBuilder>();
    /// <summary>
    /// Index 0 is HiddenLord's target in StartTrans, and its z pins HiddenLord every frame. Index 1
    /// is HiddenLord's target in HiddenTalk. Index 2 is CageLord's target in HiddenTrans and also
    /// supplies CageLord's pinned z.
    /// </summary>
    public List<UnityEngine.Vector3> HiddersPos = new List<Vector3>();

    public GameObject TheAminowana;
    private PlayerDetektorScript AminoDetect;
    private DialogScript AminoDialogger;
    public List <DialogPrefChooserScript> AminoDialogs = new List<DialogPrefChooserScript>();
    tk2dSpriteAnimator AminoAmminator;

    public GameObject Cage;
    tk2dSpriteAnimator CageAmminator;
    public GameObject Princess;
    tk2dSpriteAnimator PrincessAmminator;

    /// <summary>
    /// Index into AminoDialogs. It advances on each idle chat and stops at the last entry.
    /// </summary>
    int AminoCounter;
    public GameObject HiddenLord;
    public GameObject CageLord;
    public GameObject KillerLord;
    public GameObject SittingLord;
    public GameObject GreenStone;
    public GameObject BlueStone;
    public GameObject RedStone;
    public List<DialogPrefChooserScript> LordDialogs = new List<DialogPrefChooserScript>();
    DialogScript Dialogger;

    /// <summary>
    /// Tint applied to Filter when it is drawn over the whole screen. Only its alpha changes after
    /// Awake: 1 covers the screen with the texture and 0 leaves the scene visible.
    /// </summary>
    Color GuiColorer;
    public Texture2D Filter;

    public GameObject ConvAnchor;
    public GameObject ChairPlatform;

    /// <summary>
    /// Prefab for the pool created in Awake. It is spawned in SittingTalkM when the stones first
    /// appear.
    /// </summary>
    public Component FlashFab;

    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public AudioClip MrStitchesTheme;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Public, so the starting state comes from the serialized value. UberM reads it every frame.
    /// </summary>
    public ManagerStates CurrState;

    // Use this for initialization
    void Awake () {

        // The pool has to exist before SittingTalkM calls ObjectPool.Spawn on the same prefab.
        ObjectPool.CreatePool<Component> (FlashFab);

        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();

        AminoDetect = TheAminowana.GetComponent<PlayerDetektorScript>();
        AminoDialogger = TheAminowana.GetComponent<DialogScript>();
        AminoAmminator = TheAminowana.GetComponent<tk2dSpriteAnimator>();

        CageAmminator = Cage.GetComponent<tk2dSpriteAnimator>();
        PrincessAmminator = Princess.GetComponent<tk2dSpriteAnimator>();

        // The lord dialogs run on this object's own DialogScript. Aminowana's idle chats use a
        // separate one.
        Dialogger = GetComponent<DialogScript>();
        // The overlay starts opaque. UnFadeGuiM then clears it while the NPC states run.
        GuiColorer = Color.white;
        GuiColorer.a = 1.0f;
        AminoCounter = 0;

    }
	
	// Update is called once per frame
	void Update () {

        // Movement below is scaled by Time.deltaTime, but the overlay alpha changes by a fixed
        // amount per frame. Fade lengths are therefore counted in frames, not seconds.
        UberM();
		
	}
    void OnGUI()
    {
        GUI.depth = 0;
        // GUI.color tints the texture, so GuiColorer.a alone controls how much of the scene the
        // overlay hides.
        GUI.color = GuiColorer;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
    }
    void UberM()
    {
        // Every state from StartTalk onward first calls KeepPlayerInOther. That keeps the player
        // walked to, and frozen at, the conversation spot for the whole cutscene.
        switch (CurrState)
        {
            case ManagerStates.AwaitingAmino:
                AwaitingAminoM();
                break;
            case ManagerStates.TalkingAmino:
                TalkingAminoM();
                break;
            case ManagerStates.AminoAtPos:
                AminoAtPosM();
                break;
            case ManagerStates.StartTalk:
                KeepPlayerInOther();
                StartTalkM();
                break;
            case ManagerStates.StartTrans:
                KeepPlayerInOther();
                StartTransM();
                break;
            case ManagerStates.HiddenTalk:
                KeepPlayerInOther();
                HiddenTalkM();
                break;
            case ManagerStates.HiddenTrans:
                KeepPlayerInOther();
                HiddenTransM();
                break;
            case ManagerStates.CageTalk:
                KeepPlayerInOther();
                CageTalkM();
                // The failsafe runs only in the three cage states, while the princess may be
                // running.
                PrincessFailsafeM();
                break;
            case ManagerStates.CageTrans1:
                KeepPlayerInOther();
                CageTrans1M();
                PrincessFailsafeM();
                break;
            case ManagerStates.CageTrans2:
                KeepPlayerInOther();
                CageTrans2M();
                PrincessFailsafeM();
                break;
            case ManagerStates.KillerTalk:
                KeepPlayerInOther();
                KillerTalkM();
                break;
            case ManagerStates.KillerTrans1:
                KeepPlayerInOther();
                KillerTrans1M();
                break;
            case ManagerStates.KillerTrans2:
                KeepPlayerInOther();
                KillerTrans2M();
                break;
            case ManagerStates.EmptyTalk:
                KeepPlayerInOther();
                EmptyTalkM();
                break;
            case ManagerStates.EmptyTrans1:
                KeepPlayerInOther();
                EmptyTrans1M();
                break;
            case ManagerStates.EmptyTrans2:
                KeepPlayerInOther();
                EmptyTrans2M();
                break;
            case ManagerStates.SittingTalk:
                KeepPlayerInOther();
                SittingTalkM();
                break;
            case ManagerStates.FinalFade:
                KeepPlayerInOther();
                FinalFadeM();
                break;
            default:
                break;
        }
        // After the state logic, each frame forces the z of both lords back to their HiddersPos z.
        // This undoes the z component of the Translate calls in HiddenTransM.
        HiddenLord.transform.position = new Vector3(HiddenLord.transform.position.x, HiddenLord.transform.position.y, HiddersPos[0].z);
        CageLord.transform.position = new Vector3(CageLord.transform.position.x, CageLord.transform.position.y, HiddersPos[2].z);

    }
    void PrincessFailsafeM()
    {
        // Applies only after the princess has started running (Boolers[4]). Whenever her velocity
        // no longer equals x = Vals[8], her own y, z = 0, it is set back to that value.
        if (Boolers[4].Booler == true && Princess.GetComponent<Rigidbody>().velocity != new Vector3(Vals[8].ParamValue, Princess.GetComponent<Rigidbody>().velocity.y, 0))
        {
            Princess.GetComponent<Rigidbody>().velocity = new Vector3(Vals[8].ParamValue, Princess.GetComponent<Rigidbody>().velocity.y, 0);
        }
    }
    void FinalFadeM()
    {
        Trackingtong.FinalLerpVolToZeroM(GuiColorer.a);
        // Fades in at one fifth of Vals[10] per frame. For example, a step of 0.05 adds 0.01 per
        // frame, so going from 0 to 1 takes 100 frames. The scene only loads once alpha is at
        // least 1.
        if (GuiColorer.a < 1)
        {
            GuiColorer.a += Vals[10].ParamValue * 0.2f;
        }
        else
        {
            Application.LoadLevel("Castle Main HUB");
        }
    }
    void SittingTalkM()
    {
        // After the last dialog closes, FinalFade starts only once GreenStone is inactive in the
        // hierarchy. Nothing in this class deactivates GreenStone.
        if (Dialogger.enabled == false)
        {
            if (GreenStone.activeInHierarchy == false)
            {
                CurrState = ManagerStates.FinalFade;
            }
        }
        else
        {
            Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Normal);
            // Dialog window is from round(Vals[16]) inclusive to round(Vals[17]) exclusive; for
            // example 3 and 5 cover dialogs 3 and 4. Checking RedStone first makes the flash, the
            // sound and the stone activation happen only once, because this block itself activates
            // RedStone.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Vals[16].ParamValue) && Dialogger.CurrentDialog < Mathf.RoundToInt(Vals[17].ParamValue ))
            {
                if (RedStone.activeInHierarchy == false)
                {
                    ObjectPool.Spawn<Component>(FlashFab);
                    Trackingtong.PlayOneShotOnSecondary(AuClips[11].Clip);
                    GreenStone.SetActive(true);
                    BlueStone.SetActive(true);
                    RedStone.SetActive(true);
                }
            }
            // From round(Vals[17]) onward, GreenStone is switched once from its float script to
            // its lerp script. The enabled check keeps this from repeating.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Vals[17].ParamValue) && GreenStone.activeInHierarchy == true)
            {
                if (GreenStone.GetComponent<TransformLerperScr>().enabled == false)
                {
                    GreenStone.GetComponent<ShieldFloatScript>().enabled = false;
                    GreenStone.GetComponent<TransformLerperScr>().enabled = true;
                }
            }
        }

    }
    void EmptyTrans2M()
    {
        // Fades out by the full Vals[10] per frame. Alpha can end slightly below zero, which the >
        // 0 test still treats as done.
        if (GuiColorer.a > 0)
        {
            GuiColorer.a -= Vals[10].ParamValue;
        }
        else
        {
            Dialogger.Dialogs = LordDialogs[5].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            // The sitting scene's loop plays on SittingLord's AudioSource, since KillerLord is
            // disabled in KillerTrans1M.
            AudioSource SittingSource = SittingLord.GetComponent<AudioSource>();
            // Adds an AudioSource if the sitting figure has none, so the loop below has a source
            // to play on.
            if (SittingSource == null)
            {
                SittingSource = SittingLord.AddComponent<AudioSource>();
            }
            Trackingtong.PlayLoopedOnSpecific(SittingSource, AuClips[10].Clip);
            CurrState = ManagerStates.SittingTalk;
        }
    }
    void EmptyTrans1M()
    {
        // Fades the overlay in and plays the transition sound on its first frame only.
        if (GuiColorer.a < 1)
        {
            GuiColorer.a += Vals[10].ParamValue;
            if (Boolers[16].Booler == false)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                Boolers[16].Booler = true;
            }
        }
        else
        {

            // The sitting figure appears while the screen is fully covered.
            SittingLord.SetActive(true);
            // The latch starts the one-second switch coroutine only once. Without it, a new
            // coroutine would start on every opaque frame during the wait.
            if (Boolers[10].Booler == false)
            {
                StartCoroutine(WaitToSwitch(ManagerStates.EmptyTrans2, 1));
                Boolers[10].Booler = true;
            }
        }
    }
    void EmptyTalkM()
    {
        // Waits for the LordDialogs[4] conversation to close.
        if (Dialogger.enabled == false)
        {
            CurrState = ManagerStates.EmptyTrans1;
        }
    }
    void KillerTrans2M()
    {
        if (GuiColorer.a > 0)
        {
            GuiColorer.a -= Vals[10].ParamValue;
        }
        else
        {
            // Starts the LordDialogs[4] conversation once the overlay has cleared.
            Dialogger.Dialogs = LordDialogs[4].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            CurrState = ManagerStates.EmptyTalk;
        }
    }
    void KillerTrans1M()
    {
        if (GuiColorer.a < 1)
        {
            GuiColorer.a += Vals[10].ParamValue;
            if (Boolers[15].Booler == false)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                Boolers[15].Booler = true;
            }
        }
        else
        {
            // The death sound plays only while KillerLord is still active. The next line
            // deactivates it, so the sound plays on the first opaque frame only.
            if (KillerLord.activeInHierarchy == true)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip);
            }
            KillerLord.SetActive(false);
            // Latched so the wait coroutine starts once.
            if (Boolers[9].Booler == false)
            {
                StartCoroutine(WaitToSwitch(ManagerStates.KillerTrans2, 1));
                Boolers[9].Booler = true;
            }
        }
    }
    void KillerTalkM()
    {
        if (Dialogger.enabled == false)
        {
            CurrState = ManagerStates.KillerTrans1;
        }
        else
        {
            // While the killer dialog is open, the music helper is held at the Zero pitch mode
            // every frame.
            Trackingtong.MakePitchTypeM(MusicBoxScript.PitchModes.Zero);
        }
    }
    void CageTrans2M()
    {
        if (GuiColorer.a > 0)
        {
            GuiColorer.a -= Vals[10].ParamValue;
        } 
        else
        {
            Dialogger.Dialogs = LordDialogs[3].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            // Needs an AudioSource on KillerLord, which was activated in CageTrans1M. GetComponent
            // returns null otherwise.
            Trackingtong.PlayLoopedOnSpecific(KillerLord.GetComponent<AudioSource>(), AuClips[9].Clip);
            CurrState = ManagerStates.KillerTalk;
        }
    }
    void CageTrans1M()
    {
        if (GuiColorer.a < 1)
        {
            GuiColorer.a += Vals[10].ParamValue;
            if (Boolers[14].Booler == false)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                Boolers[14].Booler = true;
            }
        }
        else
        {
            // Behind the opaque overlay, this removes CageLord and Aminowana, silences Aminowana
            // and shows KillerLord.
            CageLord.SetActive(false);
            TheAminowana.SetActive(false);
            TheAminowana.GetComponent<AudioSource>().Stop();
            KillerLord.SetActive(true);
            // Latched so the coroutine that switches to CageTrans2 starts only once.
            if (Boolers[8].Booler == false)
            {
                StartCoroutine(WaitToSwitch(ManagerStates.CageTrans2, 1));
                Boolers[8].Booler = true;
            }
        }
    }
    void CageTalkM()
    {
        // Once the cage animation has started, its completion callback is assigned on every frame.
        // Assigning with = instead of += keeps only this one handler.
        if (Boolers[6].Booler)
        {
            CageAmminator.AnimationCompleted = PrincessCageDelgator;
        }
        if (Dialogger.enabled == true)
        {
            // Vals[7] is compared here without rounding, unlike the other dialog thresholds.
            if (Dialogger.CurrentDialog >= Vals[7].ParamValue)
            {
                // Plays the cage animation once and its sound once.
                if (Boolers[6].Booler == false)
                {
                    CageAmminator.Play();
                    if (Boolers[17].Booler == false)
                    {
                        Trackingtong.PlayOneShotOnSecondary(AuClips[6].Clip);
                        Boolers[17].Booler = true;
                    }
                    Boolers[6].Booler = true;
                }
            }
        }
        else
        {
            // After the dialog closes, waits until the princess passes x = Vals[9], then hides
            // her.
            if (Boolers[5].Booler == false)
            {
                if (Princess.transform.position.x >= Vals[9].ParamValue)
                {
                    Princess.SetActive(false);
                    Boolers[5].Booler = true;
                }
            }
            else
            {
                // On the next frame after she is hidden, this starts the timer once, sets the
                // LowerNormal scene type and moves straight to CageTrans1.
                if (Boolers[7].Booler == false)
                {
                    StartCoroutine(WaitToKillTime());
                    Boolers[7].Booler = true;
                }
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.LowerNormal);
                CurrState = ManagerStates.CageTrans1;
            }
        }
        

    }
    IEnumerator WaitToKillTime()
    {
        yield return new WaitForSeconds(Vals[11].ParamValue);
        CurrState = ManagerStates.CageTrans1;
    }
    /// <summary>
    /// Completion callback of the cage animator. The first completion starts the princess running,
    /// with her looped sound and her x velocity, and schedules the gate closing. Boolers[4] makes
    /// later completions do nothing, including the end of the "Princess Cage Close" clip.
    /// </summary>
    void PrincessCageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (Boolers[4].Booler == false)
        {
            PrincessAmminator.Play("Princess Run");
            Trackingtong.PlayLoopedOnSpecific(Princess.GetComponent<AudioSource>(), AuClips[8].Clip);
            Princess.GetComponent<Rigidbody>().velocity = new Vector3(Vals[8].ParamValue, Princess.GetComponent<Rigidbody>().velocity.y, 0);
            StartCoroutine(GateClosingTimer());
            Boolers[4].Booler = true;
        }
    }
    IEnumerator GateClosingTimer()
    {
        // The gate closes 1.6 seconds after the princess starts running. Its sound plays once.
        yield return new WaitForSeconds(1.6f);
        CageAmminator.Play("Princess Cage Close");
        if (Boolers[18].Booler == false)
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[7].Clip);
            Boolers[18].Booler = true;
        }
    }
    void HiddenTransM()
    {
        // Moves CageLord toward HiddersPos[2] at Vals[4] per second. It goes diagonally while both
        // x and y are short of the target, then along whichever axis is still short. It only moves
        // in the positive direction, so a start already at or past the target latches at once.
        if (Boolers[3].Booler == false)
        {
            if (CageLord.transform.position.x < HiddersPos[2].x && CageLord.transform.position.y < HiddersPos[2].y)
            {
                // Translate here uses the object's local axes. The z part is cancelled each frame
                // by the z pin in UberM.
                CageLord.transform.Translate(new Vector3(1, 1, 1) * Vals[4].ParamValue * Time.deltaTime);
            }
            else if (CageLord.transform.position.x < HiddersPos[2].x && CageLord.transform.position.y >= HiddersPos[2].y)
            {
                CageLord.transform.Translate(new Vector3(1, 0, 1) * Vals[4].ParamValue * Time.deltaTime);
            }
            else if (CageLord.transform.position.x >= HiddersPos[2].x && CageLord.transform.position.y < HiddersPos[2].y)
            {
                CageLord.transform.Translate(new Vector3(0, 1, 1) * Vals[4].ParamValue * Time.deltaTime);
            }
            else if (CageLord.transform.position.x >= HiddersPos[2].x && CageLord.transform.position.y >= HiddersPos[2].y && Boolers[3].Booler == false)
            {
                Boolers[3].Booler = true;
            }

            // The movement sound plays once, on the first frame of the state.
            if (Boolers[13].Booler == false)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
                Boolers[13].Booler = true;
            }
        }
        else
        {
            // The frame after arrival starts the LordDialogs[2] conversation and the cage scene.
            Dialogger.Dialogs = LordDialogs[2].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            CurrState = ManagerStates.CageTalk;
        }
    }
    void HiddenTalkM()
    {
        if (Dialogger.enabled == true)
        {
            // Once the dialog reaches round(Vals[6]), HiddenLord moves down and left toward
            // HiddersPos[1]. It goes diagonally first, then along the remaining axis. The move
            // sound plays once.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Vals[6].ParamValue))
            {
                if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y)
                {
                    HiddenLord.transform.Translate(new Vector3(-1, -1, 0) * Vals[4].ParamValue * Time.deltaTime);
                }
                else if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y)
                {
                    HiddenLord.transform.Translate(new Vector3(-1, 0, 0) * Vals[4].ParamValue * Time.deltaTime);
                }
                else if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y)
                {
                    HiddenLord.transform.Translate(new Vector3(0, -1, 0) * Vals[4].ParamValue * Time.deltaTime);
                }
                else if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y && Boolers[2].Booler == false)
                {
                    Boolers[2].Booler = true;

                }
                
                if (Boolers[12].Booler == false)
                {
                    Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);
                    Boolers[12].Booler = true;
                }
                
            }
        }
        else
        {
            // If the dialog closes before HiddenLord arrives, the move carries on here until
            // arrival. The state changes only after Boolers[2] is set.
            if (Boolers[2].Booler == false)
            {
                if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y)
                {
                    HiddenLord.transform.Translate(new Vector3(-1, -1, 0) * Vals[4].ParamValue * Time.deltaTime);
                }
                else if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y)
                {
                    HiddenLord.transform.Translate(new Vector3(-1, 0, 0) * Vals[4].ParamValue * Time.deltaTime);
                }
                else if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y)
                {
                    HiddenLord.transform.Translate(new Vector3(0, -1, 0) * Vals[4].ParamValue * Time.deltaTime);
                }
                else if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y && Boolers[2].Booler == false)
                {
                    Boolers[2].Booler = true;

                }
            }
            else
            {
                CurrState = ManagerStates.HiddenTrans;
            }
        }
            
        
    }
    void StartTransM()
    {
        // Moves HiddenLord up and right toward HiddersPos[0] at Vals[4] per second, in the same
        // diagonal-then-axis pattern.
        if (HiddenLord.transform.position.x < HiddersPos[0].x && HiddenLord.transform.position.y < HiddersPos[0].y)
        {
            HiddenLord.transform.Translate(new Vector3(1, 1, 0) * Vals[4].ParamValue * Time.deltaTime);
        }
        else if (HiddenLord.transform.position.x < HiddersPos[0].x && HiddenLord.transform.position.y >= HiddersPos[0].y)
        {
            HiddenLord.transform.Translate(new Vector3(1, 0, 0) * Vals[4].ParamValue * Time.deltaTime);
        }
        else if (HiddenLord.transform.position.x >= HiddersPos[0].x && HiddenLord.transform.position.y < HiddersPos[0].y)
        {
            HiddenLord.transform.Translate(new Vector3(0, 1, 0) * Vals[4].ParamValue * Time.deltaTime);
        }
        else if (HiddenLord.transform.position.x >= HiddersPos[0].x && HiddenLord.transform.position.y >= HiddersPos[0].y && Boolers[1].Booler == false)
        {
            // On arrival, the scene music type is set using Vals[18], and the delayed start of the
            // next dialog is scheduled once.
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, Vals[18].ParamValue);
            StartCoroutine(WaitToTalk1());
            Boolers[1].Booler = true;

        }
        // The movement sound plays once, on the first frame of StartTrans.
        if (Boolers[11].Booler == false)
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            Boolers[11].Booler = true;
        }
    }
    /// <summary>
    /// General delay helper used by the transition states. It sets the given state after WaitTime
    /// seconds.
    /// </summary>
    IEnumerator WaitToSwitch(ManagerStates NextState, float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        CurrState = NextState;
    }

    IEnumerator WaitToTalk1()
    {
        // After Vals[5] seconds, starts the LordDialogs[1] conversation and moves to HiddenTalk.
        yield return new WaitForSeconds(Vals[5].ParamValue);
        Dialogger.Dialogs = LordDialogs[1].Dialogs;
        Dialogger.CurrentDialog = 0;
        Dialogger.enabled = true;
        CurrState = ManagerStates.HiddenTalk;
    }

    void StartTalkM()
    {
        // When the opening dialog closes, the delay to StartTrans is started once.
        if (Dialogger.enabled == false)
        {
            if (Boolers[0].Booler == false)
            {
                StartCoroutine(WaitToUnhide1()); 
                Boolers[0].Booler = true;
            }
        }
        else
        {
            // While the dialog is open, the player is held idle as soon as they reach the spot.
            if (TakePlayerToPos() == true)
            {
                Trackingtong.KeepPlayerIdleAndStaticM();
            }
        }
    }
    IEnumerator WaitToUnhide1()
    {
        yield return new WaitForSeconds(Vals[3].ParamValue);
        CurrState = ManagerStates.StartTrans;
    }

    /// <summary>
    /// Aminowana stands idle at the stop point. Its walk audio is stopped through the helper on
    /// every frame.
    /// </summary>
    void AminoAtPosM()
    {
        AminoAmminator.Play("Aminowana L Idle");
        Trackingtong.AuSourceStopper(TheAminowana.GetComponent<AudioSource>());
        if (AminoDetect.HeIsHere == true)
        {
            // Both listed input types run the same check. Any other input type never starts the
            // cutscene.
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (Trackingtong.CheckIfCanInteract(Explorer) == true)
                    {
                        StartPressM();
                    }break;
                case Explore_Movement.InputType.PcController:
                    if (Trackingtong.CheckIfCanInteract(Explorer) == true)
                    {
                        StartPressM();
                    }break;
                default:
                    break;
            }
        }
        
    }
    /// <summary>
    /// Hands control to the cutscene. This disables the chair platform through the helper, turns
    /// off the NPC detectors and icons of Aminowana and the princess, and points the camera at
    /// ConvAnchor. It then opens the first lord dialog and faces the player left. It needs an
    /// object tagged MainCamera that carries Character_Follow.
    /// </summary>
    void StartPressM()
    {
        Trackingtong.ObjectCheckDisabler(ChairPlatform);
        Explorer.ForcedWalk = true;
        AminoDetect.enabled = false;
        AminoDetect.TalkIcon.SetActive(false);
        AminoDetect.TransIcon.SetActive(false);
        Princess.GetComponent<NpcConversationScript>().enabled = false;
        Princess.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
        Character_Follow Follower = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        Follower.OtherToFollow = ConvAnchor;
        Follower.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        Dialogger.Dialogs = LordDialogs[0].Dialogs;
        Dialogger.CurrentDialog = 0;
        Dialogger.enabled = true;
        Explorer.Over_State = Explore_Movement.Player_States.Other;
        Trackingtong.KeepPlayerIdleAndStaticM();
        Explorer.left = true;
        Explorer.right = false;
        CurrState = ManagerStates.StartTalk;
    }

    /// <summary>
    /// While the chat is open, Aminowana faces the player each frame. When the chat closes, control
    /// returns to AwaitingAmino, which resumes the walk if it is unfinished.
    /// </summary>
    void TalkingAminoM()
    {
        UnFadeGuiM();
        if (AminoDialogger.enabled == false)
        {
            CurrState = ManagerStates.AwaitingAmino;
        }
        else
        {
            if (PlayerS.transform.position.x < TheAminowana.transform.position.x)
            {
                AminoAmminator.Play("Aminowana L Idle");
            }
            else
            {
                AminoAmminator.Play("Aminowana R Idle");
            }
            Trackingtong.AuSourceStopper(TheAminowana.GetComponent<AudioSource>());
        }
    }
    /// <summary>
    /// Aminowana walks left at Vals[1] per second until its x is at most Vals[0]. It then shifts
    /// its collider centre by Vals[2] and stops at AminoAtPos.
    /// </summary>
    void AwaitingAminoM()
    {
        UnFadeGuiM();
        if (AminoDetect.HeIsHere == true)
        {
            if (TheAminowana.transform.position.x > Vals[0].ParamValue)
            {
                AminoAmminator.Play("Aminowana L Walk");
                // The looped walk sound is requested only on frames where the walk clip is
                // actually playing.
                if (AminoAmminator.IsPlaying("Aminowana L Walk"))
                {
                    Trackingtong.PlayLoopedOnSpecific(TheAminowana.GetComponent<AudioSource>(), AuClips[0].Clip);
                }
                TheAminowana.transform.Translate(Vector3.left * Vals[1].ParamValue * Time.deltaTime);
            }
            else
            {
                TheAminowana.GetComponent<BoxCollider>().center = new Vector3(TheAminowana.GetComponent<BoxCollider>().center.x + Vals[2].ParamValue, TheAminowana.GetComponent<BoxCollider>().center.y, TheAminowana.GetComponent<BoxCollider>().center.z);
                CurrState = ManagerStates.AminoAtPos;
            }
            // While the player is in range, pressing "joystick button 2" opens an idle chat. The
            // press only counts when the player is exploring and grounded. Both listed input types
            // check the same button.
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true)
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            IdlePressM();
                        }
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") == true)
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            IdlePressM();
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (TheAminowana.transform.position.x > Vals[0].ParamValue)
            {
                AminoAmminator.Play("Aminowana L Walk");
                if (AminoAmminator.IsPlaying("Aminowana L Walk"))
                {
                    Trackingtong.PlayLoopedOnSpecific(TheAminowana.GetComponent<AudioSource>(), AuClips[0].Clip);
                }
                TheAminowana.transform.Translate(Vector3.left * Vals[1].ParamValue * Time.deltaTime);
            }
            else
            {
                // Arriving with no player in range also widens the collider by Vals[15] and
                // switches to the AuClips[1] loop. The in-range arrival path above does neither.
                TheAminowana.GetComponent<BoxCollider>().center = new Vector3(TheAminowana.GetComponent<BoxCollider>().center.x + Vals[2].ParamValue, TheAminowana.GetComponent<BoxCollider>().center.y, TheAminowana.GetComponent<BoxCollider>().center.z);
                TheAminowana.GetComponent<BoxCollider>().size = new Vector3(TheAminowana.GetComponent<BoxCollider>().size.x + Vals[15].ParamValue, TheAminowana.GetComponent<BoxCollider>().size.y, TheAminowana.GetComponent<BoxCollider>().size.z);
                TheAminowana.GetComponent<AudioSource>().Stop();
                Trackingtong.PlayLoopedOnSpecific(TheAminowana.GetComponent<AudioSource>(), AuClips[1].Clip);
                CurrState = ManagerStates.AminoAtPos;
            }
        }
        
    }
    /// <summary>
    /// Opens the current idle chat and turns the player and Aminowana to face each other: the
    /// player faces right when left of the NPC.
    /// </summary>
    void IdlePressM()
    {
        AminoDialogger.Dialogs = AminoDialogs[AminoCounter].Dialogs;

        AminoDialogger.enabled = true;
        CurrState = ManagerStates.TalkingAmino;
        KeepPlayerInOther2();
        if (PlayerS.transform.position.x < TheAminowana.transform.position.x)
        {
            Explorer.right = true;
            Explorer.left = false;
            AminoAmminator.Play("Aminowana L Idle");
        }
        else
        {
            Explorer.right = false;
            Explorer.left = true;
            AminoAmminator.Play("Aminowana R Idle");
        }
        Trackingtong.AuSourceStopper(TheAminowana.GetComponent<AudioSource>());

        Trackingtong.AuSourceStopper(TheAminowana.GetComponent<AudioSource>());

        // The counter stops at the last index, so that chat repeats. With 3 dialogs the sequence
        // is 0, 1, 2, 2, 2 and so on.
        if (AminoCounter < (AminoDialogs.Count - 1))
        {
            AminoCounter += 1;
        }
    }

    /// <summary>
    /// Clears the overlay at one fifth of Vals[10] per frame. For example, Vals[10] = 0.05 takes
    /// 100 frames to go from 1 to 0.
    /// </summary>
    void UnFadeGuiM()
    {
        if (GuiColorer.a > 0)
        {
            GuiColorer.a -= Vals[10].ParamValue * 0.2f;
        }
    }

    /// <summary>
    /// Used for the idle chat. It only changes the player state and does not move the player.
    /// </summary>
    void KeepPlayerInOther2()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }
    /// <summary>
    /// Runs every frame in the cutscene states. Facing and the Interacting state are set when the
    /// player first reaches the spot. Because TakePlayerToPos sets Other while outside the range, a
    /// player pushed out is walked back and set to Interacting again.
    /// </summary>
    void KeepPlayerInOther()
    {

        if (TakePlayerToPos() == true)
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
            {
                Explorer.left = true;
                Explorer.right = false;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            }
        }
    }
    /// <summary>
    /// Returns true only on frames where the player's x is within [Vals[13], Vals[14]]. Inside the
    /// range, the rigidbody is stopped and fully frozen and x is snapped to the midpoint; for
    /// example 10 and 12 give 11. Nothing here removes the freeze.
    /// </summary>
    bool TakePlayerToPos()
    {
        bool Arrived = false;
        if (PlayerS.transform.position.x >= Vals[13].ParamValue && PlayerS.transform.position.x <= Vals[14].ParamValue)
        {
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            PlayerS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            PlayerS.transform.position = new Vector3(Mathf.Lerp(Vals[13].ParamValue, Vals[14].ParamValue, 0.5f), PlayerS.transform.position.y, PlayerS.transform.position.z);
            PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Arrived = true;
        }
        else
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Other)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Other;
            }
            // Outside the range, the player is moved in world space toward it at 0.45 times
            // Vals[12] per second, with the matching run animation.
            if (PlayerS.transform.position.x < Vals[13].ParamValue)
            {
                PlayerS.transform.Translate(Vector3.right * Vals[12].ParamValue * Time.deltaTime * 0.45f, Space.World);
                Trackingtong.MakeAnimPlay(PAmminator, "R Run");
            }
            else if (PlayerS.transform.position.x > Vals[14].ParamValue)
            {
                PlayerS.transform.Translate(Vector3.right * -Vals[12].ParamValue * Time.deltaTime * 0.45f, Space.World);
                Trackingtong.MakeAnimPlay(PAmminator, "L Run");
            }
        }
        return Arrived;
    }
}
