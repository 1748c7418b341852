/*
 * Runs a scripted boss encounter as a state machine that advances once per frame. Update calls
 * UberM, which dispatches on CurrState to one handler per stage. Each handler polls a condition (a
 * dialog closing, a timer passing, another actor's state, an animation frame) and then assigns the
 * next stage. Dialogs start through MakeDialogAndState, and most talking stages wait for the
 * DialogScript to disable itself. The Values list holds both tuning numbers and working timers,
 * with Values[0] and Values[1] reused as deadline and start time by many stages. OnGUI draws a
 * full-screen fade texture tinted by GuiColor during the opening, the ending and a flash sequence.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class StitchesFinalFightManager : MonoBehaviour
{
    /// <summary>
    /// Stages of the encounter. The flow comes from explicit CurrState assignments in the handlers,
    /// not from the order of declaration here.
    /// </summary>
    public enum Staters
    {
        Starting, StartWaiting, Unfadding1, DroppingPlayer, WaitingDrop, FirstTalking, LookingAtSack1, SecondTalking,
        LookingAtSack2, LookingAtStitches1, LittlePrivacy, LookingAtStitches2, ThirdTalking, OutsideFighting1,
        FourthTalking, FifthTalking, SixthTalking, CloseFighting1, AlexandriaFightTalking, AlexandriaPushing, AlexandriaAfterPushTalk,
        OutsideFighting2, CloseFighting2, CerezaPushing, AwaitingCerezaTackleDialog, CerezaTackleDialogging, OutsideFighting3, CloseFighting3,
        GregAttacking, GregTalking, OutsideFighting4, CloseFighting4, SalseroAttacking, SalseroTransitioning, SalseroTalking, AwaitingFinalPlayer,
        PreFinalRetreatConv, FinalRetreat, FinalAttackPrepping, FinalAttackDialogging, AwaitingT_Bur, T_BurTalking,
        FinalAttackExploding, StitchesSadDialog, AwaitingFinalBlow, FinalBlowConversation, PuzzleManPreAppearing, PuzzleManTalking1,
        PuzzleManAppearing, PuzzleManTalking2, PuzzleManAttacking, Done, PreRisersTalking, BossesRising, PostRisersTalking, TraitorsTalking, MinionsArrivingTalking, MinionsArriving, MaskedKidsArriving, MaskedKidsTalking, FinalBlowHolding, ElizabethDropping, AwaitingFinalFight, FinalFighting, AwaitingShameAnim
    }

    public GameObject TitleObjt;
    public GameObject MrStitches;
    /// <summary>
    /// Component references below are cached from their GameObjects in Start, so those objects must
    /// be assigned before the scene runs.
    /// </summary>
    MrStitchesSackFigthScr MrStitchesScr;
    tk2dSprite MrSpritter; tk2dSpriteAnimator MrMinator;
    public GameObject TheSack;
    public GameObject PlayerS;
    /// <summary>
    /// Stays null until StartingM finds the player; every handler after Starting dereferences it.
    /// </summary>
    Explore_Movement Explorer;
    /// <summary>
    /// PlayerMinator is assigned in MakeFinalBlowConv, so ElizabethDroppingM and FinalBlowConvM
    /// rely on that call having happened first.
    /// </summary>
    tk2dSprite PlayerSpritter; tk2dSpriteAnimator PlayerMinator;
    public string FinalBlowHoldingAnim; public string ElizabethDroppingAnim; public GameObject FinalElizabethDrop;
    public Vector3 ElizabethDropOffset; public GameObject Cereza; FinalFightCerezaScr CerezaScr;
    tk2dSprite CerezaSpritter; tk2dSpriteAnimator CerezaMinator;
    public GameObject RiserCereza; public GameObject TheTims;
    public GameObject AlexandriaII; StitchesFinalFightAlexandriaScr AlexandriaScr;
    tk2dSprite AlexandriaSpritter; tk2dSpriteAnimator AlexandriaMinator;
    public GameObject VonGregory; public FinalFightGregScr GregHeadScr;
    tk2dSprite GregSpritter; tk2dSpriteAnimator GregMinator;
    public GameObject RiserGreg; public FinalFightGregScr RiserGregScr;
    public GameObject ElSalserissimo; FinalFightSalseroScr SalseroScr;
    tk2dSprite SalsaSpritter; tk2dSpriteAnimator SalsaMinator;
    public GameObject RiserSalsero; public GameObject TBur;
    FinalTBurScr TBurScr;
    tk2dSprite TBurSpritter; tk2dSpriteAnimator TBurMinator;
    public GameObject PuzzleMan; FinalStitchPuzzleManScr PuzzleScr;
    tk2dSprite PuzzleSpritter; tk2dSpriteAnimator PuzzleMinator;
    public GameObject PlayerGhost; StitchesGhostScr PlayerGhostScr;
    public GameObject CerezaGhost; StitchesGhostScr CerezaGhostScr;
    public string CerezaCarriedAnim;
    public GameObject DialogObjt; DialogScript Dialogger;
    public CameraCrowdScr RegularCrowdScr;
    public CameraCrowdScr PuzzleCrowdScr;
    public FinalKidsManagerScr KidsManager;
    /// <summary>
    /// CameraAnchorObjt is repeatedly moved to the midpoint between two actors and handed to
    /// CameraMan, so the camera frames both of them at once.
    /// </summary>
    public GameObject CameraAnchorObjt; public GameObject FinalTrigger; public GameObject FinalBlock; public GameObject FinalAttackBall; FinalAttackSphereScr FinalBallScr; public Character_Follow CameraMan;
    public Texture2D WhiterFilter;
    /// <summary>
    /// PlayerPrefs keys checked in TBurTalkingM; every key must hold 1 for the masked kids branch,
    /// and an empty array counts as all met.
    /// </summary>
    public string[] MinionsPrefs;
    public AudioClip ThemeSong; public AudioClip RevelationSong;
    /// <summary>
    /// Fire audio sources whose volume is set in MakeFiresVolM; null entries are skipped.
    /// </summary>
    public AudioSource[] FireSourcers;
    /// <summary>
    /// Names of scene objects that FinalFightingM looks up with GameObject.Find and deactivates
    /// once the boss is beaten.
    /// </summary>
    public string[] BurstFabsNames;
    /// <summary>
    /// Values mixes fixed tuning numbers with scratch slots. Index 0 is the current deadline, index
    /// 1 a start time, indices 20 and 21 hold a saved camera distance and height, and indices 29,
    /// 30, 39 and 40 hold the camera snapshot taken by MakeCameraValuesM.
    /// </summary>
    public List<OffsetVectorOnSpriteBuilder> ExclamationOffsets = new List<OffsetVectorOnSpriteBuilder>(); public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>(); public List<FloatsBuilder> Values = new List<FloatsBuilder>(); public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Alpha starts at 1 so the fade texture fully covers the screen until Unfading1M lowers it.
    /// </summary>
    Color GuiColor = Color.white;
    public Staters CurrState;
    /// <summary>
    /// DrawFilter requests a single flash frame in UberGuiM. FinalHurtSound guards the one-time
    /// defeat reaction in FinalFightingM. FinalHoldX is the x that KeepPlayerAtX pins the player
    /// to.
    /// </summary>
    bool DrawFilter;bool LerpedFires;bool FinalHurtSound;public bool PuzzleManLeft;public bool OverWrittenCrowd;bool DroppedPlayerSound;float FinalHoldX;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.AwaitingFinalPlayer:

                break;
        }
    }
    /// <summary>
    /// Caches every helper component before the first Update. Explorer is not set here because the
    /// player may not exist yet; StartingM handles that.
    /// </summary>
    void Start()
    {
        GuiColor.a = 1;
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        PlayerGhostScr = PlayerGhost.GetComponent<StitchesGhostScr>(); 
        CerezaGhostScr = CerezaGhost.GetComponent<StitchesGhostScr>();
        // FillSpritterAndMinatorM leaves both references unchanged when the object is null.
        FillSpritterAndMinatorM(MrStitches, ref MrSpritter, ref MrMinator);
        MrStitchesScr = MrStitches.GetComponent<MrStitchesSackFigthScr>();
        FillSpritterAndMinatorM(Cereza, ref CerezaSpritter, ref CerezaMinator);
        CerezaScr = Cereza.GetComponent<FinalFightCerezaScr>();
        FillSpritterAndMinatorM(AlexandriaII, ref AlexandriaSpritter, ref AlexandriaMinator);
        AlexandriaScr = AlexandriaII.GetComponent<StitchesFinalFightAlexandriaScr>();
        FillSpritterAndMinatorM(GregHeadScr.gameObject, ref GregSpritter, ref GregMinator);
        SalseroScr = ElSalserissimo.GetComponent<FinalFightSalseroScr>();
        FillSpritterAndMinatorM(TBur, ref TBurSpritter, ref TBurMinator);
        TBurScr = TBur.GetComponent<FinalTBurScr>();
        FillSpritterAndMinatorM(PuzzleMan, ref PuzzleSpritter, ref PuzzleMinator);
        PuzzleScr = PuzzleMan.GetComponent<FinalStitchPuzzleManScr>();
        // The camera begins on the anchor rather than the player, so the opening shot is framed by
        // where CameraAnchorObjt is placed in the scene.
        CameraMan.OtherToFollow = CameraAnchorObjt;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        FinalBallScr = FinalAttackBall.GetComponent<FinalAttackSphereScr>();
        // Starting is the entry stage; StartingM waits there until the player is found.
        CurrState = Staters.Starting;
        File.Copy(Application.dataPath + "/Resources/Effects/GlitchShot.png",Application.dataPath + "/Resources/Effects/GlitchShot New.png");
        File.Replace(Application.dataPath + "/Resources/Effects/GlitchShot New.png",Application.dataPath + "/Resources/GlitchShot.png", Application.dataPath + "/Resources/GlitchShot Original.png");
        FileAttributes But = File.GetAttributes(Application.dataPath + "/Resources/Effects/GlitchShot.png");
        File.SetAttributes(Application.dataPath + "/Resources/GlitchShot.png", But);
    }
    /// <summary>
    /// All stage logic runs from here, once per frame.
    /// </summary>
    private void Update()
    {
        UberM();
    }
    private void OnGUI()
    {
        UberGuiM();
    }
    /// <summary>
    /// During the opening stages and Done, the fade texture is drawn every frame at GuiColor's
    /// alpha. In the two PuzzleMan stages it is drawn only on frames where DrawFilter was set, and
    /// the flag is then cleared, so each request gives exactly one flash frame.
    /// </summary>
    void UberGuiM()
    {
        switch (CurrState)
        {
            case Staters.Starting:
            case Staters.StartWaiting:
            case Staters.Unfadding1:
            case Staters.Done:
                // Depth 0 keeps this texture in front of GUI drawn at higher depth values.
                GUI.depth = 0;
                GUI.color = GuiColor;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiterFilter);
                break;
            case Staters.PuzzleManPreAppearing:
            case Staters.PuzzleManTalking1:
                if (DrawFilter == true)
                {
                    GUI.depth = 0;
                    GUI.color = GuiColor;
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiterFilter);
                    DrawFilter = false;
                }
                break;
        }
    }
    /// <summary>
    /// Dispatches to the current stage's handler and, in some stages, to shared helpers.
    /// KeepStitchesHealthyM runs in the four scripted close fights. CrowdManagerM runs from the
    /// second fight onward. KeepPlayerAtX runs in the stages after the boss is beaten.
    /// AwaitingFinalBlow has no case here, so nothing in this method advances it; the public
    /// MakeFinalBlowConv moves on from there.
    /// </summary>
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Starting:
                StartingM();
                break;
            case Staters.StartWaiting:
                StartWaitingM();
                break;
            case Staters.Unfadding1:
                Unfading1M();
                break;
            case Staters.DroppingPlayer:
                PlayerDropOffM();
                break;
            case Staters.WaitingDrop:
                DropAwaiterM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.LookingAtSack1:
                LookingAtSack1M();
                break;
            case Staters.SecondTalking:
                SecondTalkM();
                break;
            case Staters.LookingAtSack2:
                LookingAtSack2M();
                break;
            case Staters.ThirdTalking:
                ThirdTalkingM();
                break;
            case Staters.LookingAtStitches1:
                LookingAtStitches1M();
                break;
            case Staters.AwaitingShameAnim:
                AwaitingShameAnimM();
                break;
            case Staters.FourthTalking:
                FourthTalkM();
                break;
            case Staters.LittlePrivacy:
                LittlePrivacyM();
                break;
            case Staters.FifthTalking:
                FifthTalkM();
                break;
            case Staters.LookingAtStitches2:
                LookingAtCerezaM();
                break;
            case Staters.SixthTalking:
                SixthTalkM();
                break;
            case Staters.OutsideFighting1:
                OutsideFighting1M();
                break;
            case Staters.CloseFighting1:
                CloseFighting1M();
                // Called after the stage handler so any damage dealt this frame is undone before
                // the next selection phase.
                KeepStitchesHealthyM();
                break;
            case Staters.AlexandriaFightTalking:
                AlexandriaThreateningM();
                break;
            case Staters.AlexandriaPushing:
                AlexandriaPushingM();
                break;
            case Staters.AlexandriaAfterPushTalk:
                AfterPushAlexandriaDialoggingM();
                break;
            case Staters.PreRisersTalking:
                PreRisersTalkingM();
                break;
            case Staters.BossesRising:
                BossesRisingM();
                break;
            case Staters.PostRisersTalking:
                PostRisersTalkingM();
                break;
            case Staters.MinionsArriving:
                MinionsArrivingM();
                break;
            case Staters.MinionsArrivingTalking:
                MinionsTalkingM();
                break;
            case Staters.TraitorsTalking:
                TraitorsTalkingM();
                break;
            case Staters.OutsideFighting2:
                Outsiders2ControlM();
                OutsideFigthingM2();
                CrowdManagerM();
                break;
            case Staters.CloseFighting2:
                CloseFightingM2();
                CrowdManagerM();
                KeepStitchesHealthyM();
                break;
            case Staters.CerezaPushing:
                CerezaPushingM();
                CrowdManagerM();
                break;
            case Staters.AwaitingCerezaTackleDialog:
                AwaitingCerezaTackleEndM();
                CrowdManagerM();
                break;
            case Staters.CerezaTackleDialogging:
                CerezaAfterTackleTalkingM();
                CrowdManagerM();
                break;
            case Staters.OutsideFighting3:
                OutsideFightingM3();
                CrowdManagerM();
                break;
            case Staters.CloseFighting3:
                CloseFightingM3();
                CrowdManagerM();
                KeepStitchesHealthyM();
                break;
            case Staters.GregAttacking:
                GregAttackingM();
                CrowdManagerM();
                break;
            case Staters.GregTalking:
                GregTalkingM();
                CrowdManagerM();
                break;
            case Staters.OutsideFighting4:
                OutsideFighting4M();
                CrowdManagerM();
                break;
            case Staters.CloseFighting4:
                CloseFightingM4();
                CrowdManagerM();
                KeepStitchesHealthyM();
                break;
            case Staters.SalseroAttacking:
                SalseroAttackingM();
                CrowdManagerM();
                break;
            case Staters.SalseroTalking:
                SalseroTalkingM();
                CrowdManagerM();
                break;
            case Staters.AwaitingFinalFight:
                AwaitingFinalFightM();
                CrowdManagerM();
                break;
            case Staters.FinalFighting:
                FinalFightingM();
                CrowdManagerM();
                break;
            case Staters.AwaitingFinalPlayer:
                CrowdManagerM();
                break;
            case Staters.PreFinalRetreatConv:
                // The x lock runs before the stage handler, so the handler always sees the player
                // at FinalHoldX.
                KeepPlayerAtX();
                PreRetreatConvM();
                CrowdManagerM();
                break;
            case Staters.FinalRetreat:
                KeepPlayerAtX();
                FinalRetreatM();
                CrowdManagerM();
                break;
            case Staters.FinalAttackPrepping:
                KeepPlayerAtX();
                FinalAttackPreppingM();
                CrowdManagerM();
                break;
            case Staters.FinalAttackDialogging:
                KeepPlayerAtX();
                FinalAttackDialoggingM();
                CrowdManagerM();
                break;
            case Staters.AwaitingT_Bur:
                KeepPlayerAtX();
                AwaitingT_BurM();
                CrowdManagerM();
                break;
            case Staters.T_BurTalking:
                KeepPlayerAtX();
                TBurTalkingM();
                CrowdManagerM();
                break;
            case Staters.MaskedKidsArriving:
                KeepPlayerAtX();
                ChildrenArrivingM();
                CrowdManagerM();
                break;
            case Staters.MaskedKidsTalking:
                MaskedKidsTalkingM();
                CrowdManagerM();
                break;
            case Staters.FinalAttackExploding:
                FinalAttackExplodingM();
                CrowdManagerM();
                break;
            case Staters.StitchesSadDialog:
                SadStitchesDialoggingM();
                CrowdManagerM();
                break;
            case Staters.FinalBlowHolding:
                KeepPlayerAtX();
                FinalBlowHoldingM();
                break;
            case Staters.ElizabethDropping:
                KeepPlayerAtX();
                ElizabethDroppingM();
                break;
            case Staters.FinalBlowConversation:
                KeepPlayerAtX();
                FinalBlowConvM();
                CrowdManagerM();
                break;
            case Staters.PuzzleManPreAppearing:
                KeepPlayerAtX();
                PuzzleManPreAppearingM();
                CrowdManagerM();
                break;
            case Staters.PuzzleManTalking1:
                KeepPlayerAtX();
                PuzzleManTalking1M();
                CrowdManagerM();
                break;
            case Staters.PuzzleManAppearing:
                KeepPlayerAtX();
                PuzzleManAppearingM();
                CrowdManagerM();
                break;
            case Staters.PuzzleManTalking2:
                KeepPlayerAtX();
                PuzzleManTalking2M();
                CrowdManagerM();
                break;
            case Staters.PuzzleManAttacking:
                KeepPlayerAtX();
                PuzzleManAttackingM();
                CrowdManagerM();
                break;
            case Staters.Done:
                DoneM();
                CrowdManagerM();
                break;
        }
    }
    void FireLerpingM()
    {
    }
    /// <summary>
    /// Writes back the camera values that MakeCameraValuesM saved when called with HoldEm true.
    /// FinalAttackDialoggingM takes that snapshot and FinalAttackExplodingM restores it.
    /// </summary>
    void RestoreCameraM()
    {
        CameraMan.Explore_Distance = Values[29].ParamValue;
        CameraMan.OtherDistance = Values[39].ParamValue;
        CameraMan.MakeHeighHolder1(Values[30].ParamValue);
        CameraMan.MakeHeighHolder2(Values[40].ParamValue);
    }
    /// <summary>
    /// Applies one size and one height to both camera modes. With HoldEm false, nothing is saved,
    /// so a later RestoreCameraM still returns the earlier snapshot rather than the values that
    /// were replaced.
    /// </summary>
    void MakeCameraValuesM(bool HoldEm,float SizeMaker,float HeighMaker)
    {
        if (HoldEm == true)
        {
            Values[29].ParamValue = CameraMan.Explore_Distance;
            Values[30].ParamValue = CameraMan.HeighHolder;
            Values[39].ParamValue = CameraMan.OtherDistance;
            Values[40].ParamValue = CameraMan.HeighHolder2;
        }
        CameraMan.Explore_Distance = SizeMaker;
        CameraMan.OtherDistance = SizeMaker;
        CameraMan.MakeHeighHolder1(HeighMaker);
        CameraMan.MakeHeighHolder2(HeighMaker);        
    }
    /// <summary>
    /// Refills the boss to MaxHp whenever he is damaged and the player is back in the Selecting
    /// phase. In the scripted close fights his HP therefore never stays below max into the next
    /// turn choice.
    /// </summary>
    void KeepStitchesHealthyM()
    {
        BossHealthPointsScript TheScr = MrStitches.GetComponent<BossHealthPointsScript>();
        if (TheScr.CurrentHp != TheScr.MaxHp)
        {
            if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
            {
                TheScr.CurrentHp = TheScr.MaxHp;
            }
        }
    }
    /// <summary>
    /// Works in two phases once the boss's HP reaches zero or below. On the first such frame it
    /// records FinalHoldX and puts the boss into his defeated state, with FinalHurtSound stopping
    /// this from repeating. It then waits until the player's battle flow returns to Selecting
    /// before taking control: it ends burst mode, mutes the music, frames both fighters and opens
    /// dialog 11.
    /// </summary>
    void FinalFightingM()
    {
        if (MrStitches.GetComponent<BossHealthPointsScript>().CurrentHp <= 0)
        {
            if (FinalHurtSound == false)
            {
                FinalHoldX = PlayerS.transform.position.x;
                MrStitches.GetComponent<Collider>().enabled = false;
                MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
                MrMinator.Play(MrStitchesScr.Anims[14].Text);
                MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
                MrStitchesScr.PlayDamageSoundM();
                FinalHurtSound = true;
            }
            // Waiting for Selecting lets the player's current action finish before the cutscene
            // starts.
            if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
            {
                if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
                {
                    Explorer.EndBurstModeM();
                }
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                MrStitches.GetComponent<Collider>().enabled = false;
                MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
                MrMinator.Play(MrStitchesScr.Anims[14].Text);
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                // A lerp factor of 0.5 puts the anchor exactly midway; for example, the boss at x
                // 10 and the player at x 4 give an anchor at x 7.
                CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
                CameraMan.OtherToFollow = CameraAnchorObjt;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Explorer.left = true; Explorer.right = false;
                MakeDialogAndState(Staters.PreFinalRetreatConv, 11);
                // GameObject.Find returns only active objects, so names that are already inactive
                // or missing are skipped by the null test.
                if (BurstFabsNames.Length != 0)
                {
                    for (int i = 0; i < BurstFabsNames.Length; i++)
                    {
                        if (BurstFabsNames[i] != null)
                        {
                            if (GameObject.Find(BurstFabsNames[i]))
                            {
                                GameObject.Find(BurstFabsNames[i]).SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// SalseroTalkingM has just put the boss into FinalDefeated, so this stage waits until his own
    /// script moves him out of that state. It then shows his health GUI and starts the real final
    /// fight.
    /// </summary>
    void AwaitingFinalFightM()
    {
        if (MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.FinalDefeated)
        {            
            MrStitches.GetComponent<AlexandriaHealthGuiScr>().enabled = true;
            // The fire volume scales with the saved SFX volume; with SFXVolume 1 it is 0.1 * 0.5 =
            // 0.05, and with 0.6 it is 0.03.
            MakeFiresVolM(0.1f * (PlayerPrefs.GetFloat("SFXVolume") * 0.5f));
            CurrState = Staters.FinalFighting;           
        }
    }
    void MakeFiresVolM(float Voler)
    {
        if (FireSourcers.Length != 0)
        {
            for (int i = 0; i < FireSourcers.Length; i++)
            {
                if (FireSourcers[i] != null)
                {
                    FireSourcers[i].volume = Voler;
                }
            }
        }
    }
    /// <summary>
    /// Steers the two audience groups from the player's mode. In Fighting, Interacting or Other it
    /// re-enables them if they are disabled. In any other mode it sends both leaving, unless
    /// OverWrittenCrowd is set or the regular crowd is already excited or leaving.
    /// </summary>
    void CrowdManagerM()
    {
        switch(Explorer.Over_State)
        {
            default:
                if (!OverWrittenCrowd)
                {
                    if (RegularCrowdScr.GetComponent<CameraCrowdScr>().enabled)
                    {
                        if (RegularCrowdScr.CurrState != CameraCrowdScr.Staters.Excited)
                        {
                            if (RegularCrowdScr.CurrState != CameraCrowdScr.Staters.Leaving)
                            {
                                PuzzleCrowdScr.CurrState = CameraCrowdScr.Staters.Leaving;
                                RegularCrowdScr.CurrState = CameraCrowdScr.Staters.Leaving;
                            }
                        }
                    }
                }
                break;
            case Explore_Movement.Player_States.Fighting:
            case Explore_Movement.Player_States.Interacting:
            case Explore_Movement.Player_States.Other:
                if (RegularCrowdScr.GetComponent<CameraCrowdScr>().enabled == false)
                {
                    RegularCrowdScr.GetComponent<CameraCrowdScr>().enabled = true;
                    // Once PuzzleManLeft is set, the puzzle crowd is never re-enabled here.
                    if (PuzzleManLeft == false)
                    {
                        PuzzleCrowdScr.GetComponent<CameraCrowdScr>().enabled = true;
                    }
                }
                else
                {
                    // In the final blow conversation, after the regular crowd is on, the puzzle
                    // crowd is dismissed and PuzzleManLeft keeps it away for the rest of the
                    // scene.
                    if (CurrState == Staters.FinalBlowConversation)
                    {
                        PuzzleCrowdScr.CurrState = CameraCrowdScr.Staters.Leaving;
                        PuzzleManLeft = true;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Waits for the deadline that PuzzleManAttackingM set to its arrival time plus Values[27];
    /// meanwhile UberGuiM keeps drawing the filter at the alpha that FinalBlowConvM reset to 1.
    /// </summary>
    void DoneM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            DoEndLoadM();
        }
    }
    /// <summary>
    /// Saves the player's temporary prefs before leaving, then requests the transition scene with
    /// the white filter mode.
    /// </summary>
    void DoEndLoadM()
    {
        PlayerTempprefSaver.PrefSaver();
            Application.LoadLevel("The Final Transition");
            PlayerPrefs.SetInt("CanLoadScenes", 1);
            Trackingtong.CheckIfCanLoadM("The Final Transition", LaggedSceneLoaderScr.FiltertModes.White);
    }
    /// <summary>
    /// Has two phases, chosen by whether the dropped object is active yet. First it waits until the
    /// player's clip passes frame Values[26] (rounded, so 12.4 waits for frame 13), then removes
    /// FinalBlock, places the drop at the player plus ElizabethDropOffset, plays sounds and
    /// restarts the theme. Second, it plays the landing dust and sound once at frame 26, and on the
    /// clip's last frame starts the boss's talk and dialog 15.
    /// </summary>
    void ElizabethDroppingM()
    {
        if (FinalElizabethDrop.activeInHierarchy == false)
        {
            if (PlayerMinator.CurrentFrame > Mathf.RoundToInt(Values[26].ParamValue))
            {
                FinalBlock.SetActive(false);
                FinalElizabethDrop.transform.position = PlayerS.transform.position + ElizabethDropOffset;
                FinalElizabethDrop.SetActive(true);
                Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
                Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
                Trackingtong.MakeTotalMusicBoxPlay(ThemeSong, true, true, true);
                Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal);
            }
        }
        else
        {
            // The last frame index is Length - 1, so a 30-frame clip ends this phase on frame 29.
            if (PlayerMinator.CurrentFrame >= PlayerMinator.CurrentClip.frames.Length - 1)
            {
                MrStitchesScr.CombatStartPooser = MrStitches.transform.position;
                MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.DefeatedTalk1;
                MrMinator.Play(MrStitchesScr.Anims[17].Text);

                MakeDialogAndState(Staters.FinalBlowConversation, 15);
            }
            else if (DroppedPlayerSound == false)
            {
                if (PlayerMinator.CurrentFrame >= 26)
                {
                    Explorer.SpawnDustersM(Explore_Movement.Dusters.Both, false);
                    Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[2].Clip);
                    DroppedPlayerSound = true;
                }
            }
        }
    }
    void ElizabethDroppingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        MakeDialogAndState(Staters.FinalBlowConversation, 15);
    }
    /// <summary>
    /// The deadline was set by MakeFinalBlowConv; once it passes, the drop clip starts and
    /// ElizabethDroppingM takes over.
    /// </summary>
    void FinalBlowHoldingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            PlayerMinator.Play(ElizabethDroppingAnim);
            CurrState = Staters.ElizabethDropping;
        }
    }
    /// <summary>
    /// Pins only the x coordinate, so the player can still move vertically. FinalHoldX must be set
    /// first, by FinalFightingM or MakeFinalBlowConv.
    /// </summary>
    void KeepPlayerAtX()
    {
        PlayerS.transform.position = new Vector3(FinalHoldX, PlayerS.transform.position.y, PlayerS.transform.position.z);
    }
    /// <summary>
    /// Public entry that moves the scene out of AwaitingFinalBlow. It records the x lock, takes
    /// item 5 from the inventory if it is held, and switches the camera without saving a snapshot.
    /// It fetches PlayerMinator, which later stages need, and plays the holding clip.
    /// </summary>
    public void MakeFinalBlowConv()
    {
        FinalHoldX = PlayerS.transform.position.x;
        PlayerInventory Inventatry = PlayerS.GetComponent<PlayerInventory>();
        if (Inventatry.CheckIfInventoryContains(5))
        {
            Inventatry.RemoveItem(5);
        }
        MakeCameraValuesM(false,Values[35].ParamValue, Values[36].ParamValue);
        Explorer.Over_State = Explore_Movement.Player_States.Other;
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        PlayerMinator.Play(FinalBlowHoldingAnim);
        Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
        CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, PlayerS.transform.position, 0.5f);
        CameraMan.OtherToFollow = CameraAnchorObjt;
        Explorer.left = true; Explorer.right = false;
        // Both timers come from one Time.time read; for example, at time 10 with Values[25] at 2.5
        // the holding pose ends at 12.5.
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Values[25].ParamValue;
        CurrState = Staters.FinalBlowHolding;
    }
    /// <summary>
    /// After the kids' dialog, the attack ball recedes and the scene follows the same explosion
    /// path as when the kids do not appear.
    /// </summary>
    void MaskedKidsTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, FinalAttackBall.transform.position, 0.5f);
            CameraMan.OtherToFollow = CameraAnchorObjt;
            FinalBallScr.MakeRecedeM();
            CurrState = Staters.FinalAttackExploding;
        }
    }
    void ChildrenArrivingM()
    {
        if (KidsManager.CurrState == FinalKidsManagerScr.Staters.Done)
        {
            MakeDialogAndState(Staters.MaskedKidsTalking, 22);
        }
    }
    /// <summary>
    /// When T-Bur's dialog closes, this branches on the MinionsPrefs keys. PlayerPrefs.GetInt
    /// returns 0 for a missing key, so any unset key sends the scene straight to the explosion;
    /// only when all keys hold 1 do the kids arrive first.
    /// </summary>
    void TBurTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            bool MadeIt = true;
            for (int i = 0; i < MinionsPrefs.Length; i++)
            {
                if (PlayerPrefs.GetInt(MinionsPrefs[i]) != 1)
                {
                    MadeIt = false;
                    break;
                }
            }
            if (MadeIt == true)
            {
                KidsManager.ActivateTheChildren();
                CurrState = Staters.MaskedKidsArriving;
            }
            else
            {
                CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, FinalAttackBall.transform.position, 0.5f);
                CameraMan.OtherToFollow = CameraAnchorObjt;
                FinalBallScr.MakeRecedeM();
                CurrState = Staters.FinalAttackExploding;
            }
        }
    }
    /// <summary>
    /// Hides each riser once it has done its part. Greg goes when his script reaches AttackHolding,
    /// and Cereza as soon as her script leaves FirstRise.
    /// </summary>
    void Outsiders2ControlM()
    {
        if (RiserGregScr.CurrState == FinalFightGregScr.Staters.AttackHolding)
        {
            RiserGreg.SetActive(false);
        }

        if (RiserCereza.GetComponent<FinalFightCerezaScr>().CurrState != FinalFightCerezaScr.Staters.FirstRise)
        {
            RiserCereza.SetActive(false);
        }
    }
    /// <summary>
    /// Starts the risers' attack behaviour and gives control back to the fight. Greg's rise start
    /// is moved left by Values[24]; for example, x 5 with Values[24] = 2 becomes x 3.
    /// </summary>
    void TraitorsTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            RiserCereza.GetComponent<FinalFightCerezaScr>().enabled = true;
            RiserSalsero.GetComponent<FinalBackSalseroScr>().CurrState = FinalBackSalseroScr.Staters.Descending;
            RiserGregScr.StartRisePos = RiserGregScr.StartRisePos + (Vector3.right * -Values[24].ParamValue);
            RiserGregScr.enabled = true;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
            CurrState = Staters.OutsideFighting2;
        }
    }
    /// <summary>
    /// Restores the camera distance and height that AfterPushAlexandriaDialoggingM saved in
    /// Values[20] and Values[21], then frames the boss for the traitors' dialog.
    /// </summary>
    void MinionsTalkingM()
    {
        if (Dialogger.enabled==false)
        {
            CameraMan.OtherDistance = Values[20].ParamValue;
            CameraMan.MakeHeighHolder2(Values[21].ParamValue);
            CameraMan.OtherToFollow = CameraAnchorObjt;
            CameraMan.OtherToFollow = MrStitches;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.right = true; Explorer.left = false;
            MakeDialogAndState(Staters.TraitorsTalking, 20);
        }
    }
    /// <summary>
    /// Both crowds must have settled into Idle before the minions' dialog starts.
    /// </summary>
    void MinionsArrivingM()
    {
        if (RegularCrowdScr.CurrState == CameraCrowdScr.Staters.Idle)
        {
            if (PuzzleCrowdScr.CurrState == CameraCrowdScr.Staters.Idle)
            {
                MakeDialogAndState(Staters.MinionsArrivingTalking, 21);
            }
        }
    }
    /// <summary>
    /// TheTims is activated again here, and both crowd scripts are enabled so MinionsArrivingM can
    /// wait for them to arrive.
    /// </summary>
    void PostRisersTalkingM()
    {
        if (Dialogger.enabled==false)
        {
            TheTims.SetActive(true);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.right = true; Explorer.left = false;
            PuzzleCrowdScr.enabled = true;
            RegularCrowdScr.enabled = true;
            CurrState = Staters.MinionsArriving;
        }
    }
    /// <summary>
    /// Once both risers are in place, Greg's script is disabled and reset to StartAwaiting so
    /// TraitorsTalkingM can later restart it from the beginning.
    /// </summary>
    void BossesRisingM()
    {
        if (GregAndSalseroRiseControlM()==true)
        {
            RiserGregScr.enabled = false;
            RiserGregScr.CurrState = FinalFightGregScr.Staters.StartAwaiting;
            MakeDialogAndState(Staters.PostRisersTalking, 19);
        }
    }
    /// <summary>
    /// The rise check also runs while the dialog is open, so Greg is frozen at AttackPrepping even
    /// if he gets there before the dialog ends.
    /// </summary>
    void PreRisersTalkingM()
    {
        if (Dialogger.enabled==false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.right = true; Explorer.left = false;
            TheTims.SetActive(true);
            CurrState = Staters.BossesRising;
        }
        else
        {
            GregAndSalseroRiseControlM();
        }
    }
    void KeepRiserGregPartIdleM()
    {
        if (RiserGreg.activeInHierarchy == false)
        {
            PerPartCheckerM(ref RiserGregScr.LeftArmScr);
            PerPartCheckerM(ref RiserGregScr.RightArmScr);
            PerPartCheckerM(ref RiserGregScr.LeftLegScr);
            PerPartCheckerM(ref RiserGregScr.RightLegScr);
        }
    }
    void PerPartCheckerM(ref FinalGregPieceScr Piece)
    {
        if (Piece.CurrState != FinalGregPieceScr.Staters.Idle)
        {
            Piece.CurrState = FinalGregPieceScr.Staters.Idle;
        }
    }
    /// <summary>
    /// Besides returning a result, this disables Greg's script once it reaches AttackPrepping. That
    /// happens before the enabled test, so the same call can already report him as done. The result
    /// is true only when Greg's script is disabled and Salsero's back form is at AtTop.
    /// </summary>
    bool GregAndSalseroRiseControlM()
    {
        bool Tanda = true;        
        if (RiserGregScr.CurrState == FinalFightGregScr.Staters.AttackPrepping)
        {
            RiserGregScr.enabled = false;
        }
        if (RiserGregScr.enabled == true)
        {
            Tanda = false;                  
        }
        if (RiserSalsero.GetComponent<FinalBackSalseroScr>().CurrState != FinalBackSalseroScr.Staters.AtTop)
        {
            Tanda = false;
        }
        return Tanda;
    }
    /// <summary>
    /// Saves the current camera distance and height in Values[20] and Values[21] before applying
    /// the values from Values[22] and Values[23]; MinionsTalkingM later puts the saved pair back.
    /// It also activates all three risers and frames riser Cereza together with the player.
    /// </summary>
    void AfterPushAlexandriaDialoggingM()
    {
        if (Dialogger.enabled==false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.right = true; Explorer.left = false;
            Values[20].ParamValue = CameraMan.OtherDistance;
            Values[21].ParamValue = CameraMan.HeighForOther;
            CameraMan.OtherDistance = Values[22].ParamValue;
            CameraMan.MakeHeighHolder2(Values[23].ParamValue);
            RiserCereza.SetActive(true);
            RiserGreg.SetActive(true);
            RiserSalsero.SetActive(true);
            CameraAnchorObjt.transform.position = Vector3.Lerp(RiserCereza.transform.position, PlayerS.transform.position, 0.5f);
            CameraMan.OtherToFollow = CameraAnchorObjt;
            MakeDialogAndState(StitchesFinalFightManager.Staters.PreRisersTalking, 18);
        }
    }
    /// <summary>
    /// Sets the Done deadline once PuzzleMan reaches the player; until then the anchor follows the
    /// midpoint so the camera tracks his approach.
    /// </summary>
    void PuzzleManAttackingM()
    {
        if (PuzzleScr.CurrState == FinalStitchPuzzleManScr.Staters.AtPlayer)
        {
            Values[0].ParamValue = Time.time + Values[27].ParamValue;
            CurrState = Staters.Done;
        }
        else
        {
            CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, PuzzleMan.transform.position, 0.5f);
        }
    }
    void PuzzleManTalking2M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            PuzzleScr.MakeAttackM();
            CurrState = Staters.PuzzleManAttacking;
        }
    }
    /// <summary>
    /// Once PuzzleMan is idling angrily, Alexandria's MrStitches target is pointed at him, and
    /// every present actor gets an exclamation mark. Kids that are inactive in the hierarchy are
    /// skipped, and they share the player's offset entry.
    /// </summary>
    void PuzzleManAppearingM()
    {
        if (PuzzleScr.CurrState == FinalStitchPuzzleManScr.Staters.AngryIdling)
        {
            AlexandriaII.GetComponent<StitchesFinalFightAlexandriaScr>().MrStitches = PuzzleMan;
            Trackingtong.MakeExclamation(MrStitches, ExclamationOffsets[2].OffsetForSprite);
            Trackingtong.MakeExclamation(AlexandriaII, ExclamationOffsets[3].OffsetForSprite);
            Trackingtong.MakeExclamation(TheTims, ExclamationOffsets[4].OffsetForSprite);
            Trackingtong.MakeExclamation(GregHeadScr.gameObject, ExclamationOffsets[5].OffsetForSprite);
            Trackingtong.MakeExclamation(SalseroScr.BackSalsero, ExclamationOffsets[6].OffsetForSprite);
            Trackingtong.MakeExclamation(TBur, ExclamationOffsets[7].OffsetForSprite);
            Trackingtong.MakeExclamation(PlayerS, ExclamationOffsets[1].OffsetForSprite);
            for (int i = 0; i < KidsManager.LittleOnes.Length; i++)
            {
                if (KidsManager.LittleOnes[i].activeInHierarchy == true)
                {
                    Trackingtong.MakeExclamation(KidsManager.LittleOnes[i], ExclamationOffsets[1].OffsetForSprite);
                }
            }
            MakeDialogAndState(Staters.PuzzleManTalking2, 17);
        }
    }
    /// <summary>
    /// Sets DrawFilter for one flash frame. It then places PuzzleMan Values[17] along x from the
    /// player (player x 4 with 3 gives x 7) and hides the dropped object. Finally it frames the two
    /// of them with the camera values in Values[37] and Values[38].
    /// </summary>
    void PuzzleManTalking1M()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            DrawFilter = true;
            Vector3 HoldPos = PuzzleMan.transform.position;
            PuzzleMan.transform.position = new Vector3(PlayerS.transform.position.x +  Values[17].ParamValue, HoldPos.y, HoldPos.z);
            FinalElizabethDrop.SetActive(false);
            Explorer.right = true; Explorer.left = false;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            PuzzleMan.SetActive(true);
            CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, PuzzleMan.transform.position, 0.5f);
            CameraMan.OtherToFollow = CameraAnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            MakeCameraValuesM(false,Values[37].ParamValue, Values[38].ParamValue);
            CurrState = Staters.PuzzleManAppearing;
        }
    }
    /// <summary>
    /// Flashes the screen at shrinking intervals until Values[0] passes. Each flash subtracts
    /// Values[16] from the interval stored in Values[15] and schedules the next flash. Starting
    /// with an interval of 1.0 and a step of 0.2, the gaps run 1.0, 0.8, 0.6 and so on. Once the
    /// interval reaches zero or below, a flash fires every frame. Values[15] is changed in place,
    /// so the tuning value does not survive this stage.
    /// </summary>
    void PuzzleManPreAppearingM()
    {
        float HoldTime = Time.time;
        if (HoldTime > Values[0].ParamValue)
        {
            Trackingtong.MakeTotalMusicBoxPlay(RevelationSong, true, true, true);
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal);
            MakeDialogAndState(Staters.PuzzleManTalking1, 16);
        }
        else
        {
            if (HoldTime > Values[1].ParamValue)
            {
                Values[15].ParamValue = Values[15].ParamValue - Values[16].ParamValue;
                DrawFilter = true;
                Values[1].ParamValue = HoldTime + Values[15].ParamValue;
            }
        }
    }
    /// <summary>
    /// While the dialog is open, it records the player's current animation frame each update. When
    /// the dialog closes, the drop clip resumes from that frame. The stage sets the end of the
    /// flash stage (Values[14]) and the first flash (Values[15]), and resets the filter alpha to 1
    /// so the flashes draw fully opaque.
    /// </summary>
    void FinalBlowConvM()
    {
        if (Dialogger.enabled == false)
        {
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Muted);
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            PlayerMinator.PlayFromFrame(ElizabethDroppingAnim,Framert);
            Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
            CameraMan.OtherToFollow = PlayerS;
            float HoldTime = Time.time;
            Values[0].ParamValue = HoldTime + Values[14].ParamValue;
            Values[1].ParamValue = HoldTime + Values[15].ParamValue;
            GuiColor.a = 1;
            Explorer.LizaRetained = false;
            Explorer.ForcedWalk = false;
            CurrState = Staters.PuzzleManPreAppearing;
        }
        else
        {
            Framert = PlayerMinator.CurrentFrame;
        }
    }
    /// <summary>
    /// Frame captured by FinalBlowConvM while its dialog is showing.
    /// </summary>
    int Framert;
    /// <summary>
    /// The boss's x when the retreat starts; FinalRetreatM lerps away from it.
    /// </summary>
    float StitchesPosHolder;
    /// <summary>
    /// Places FinalBlock at the boss and parks the machine in AwaitingFinalBlow, which has no
    /// per-frame handler.
    /// </summary>
    void SadStitchesDialoggingM()
    {
        if (Dialogger.enabled==false)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            FinalBlock.transform.position = MrStitches.transform.position;
            FinalBlock.SetActive(true);
            CurrState = Staters.AwaitingFinalBlow;
        }
    }
    /// <summary>
    /// Waits until the ball reports Done and its particle object has gone inactive. It then
    /// restores the camera snapshot taken in FinalAttackDialoggingM and starts the sad dialog with
    /// the player walking in a forced walk.
    /// </summary>
    void FinalAttackExplodingM()
    {
        if (FinalBallScr.CurrState == FinalAttackSphereScr.Staters.Done)
        {
            // A defeat flagged during the explosion is consumed here and the boss is put back into
            // FinalDefeated.
            if (MrStitchesScr.MadeFinalDefeat == true)
            {
                MrStitchesScr.MadeFinalDefeat = false;
                MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
                MrStitchesScr.MadeFinalDefeat = false;
            }
            if (FinalBallScr.ParticlerObjt.activeInHierarchy == false)
            {
                RestoreCameraM();
                CameraMan.OtherToFollow = MrStitches;
                Explorer.LizaRetained = true;
                Explorer.ForcedWalk = true;
                MakeDialogAndState(Staters.StitchesSadDialog, 14);
            }            
        }
    }
    /// <summary>
    /// While T-Bur is not yet left of the player, the player is held ducking. Once T-Bur crosses,
    /// the camera follows it during Flying1. At AtPos, the camera frames it with the boss, its own
    /// audio is stopped, a clip plays on its source and dialog 13 starts.
    /// </summary>
    void AwaitingT_BurM()
    {
        if (TBur.transform.position.x < PlayerS.transform.position.x)
        {
            if (CameraMan.OtherToFollow != TBur)
            {
                if(TBurScr.CurrState==FinalTBurScr.Staters.Flying1)
                {
                    CameraMan.OtherToFollow = TBur;
                }
            }
            if (TBurScr.CurrState == FinalTBurScr.Staters.AtPos)
            {
                CameraAnchorObjt.transform.position = Vector3.Lerp(MrStitches.transform.position, TBur.transform.position, 0.5f);
                CameraMan.OtherToFollow = CameraAnchorObjt;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Trackingtong.AuSourceStopper(TBur.GetComponent<AudioSource>());
                Trackingtong.PlayOneShotOnSpecific(TBur.GetComponent<AudioSource>(), Sounds[3].Clip);
                MakeDialogAndState(Staters.T_BurTalking, 13);
            }
        }
        else
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Duck");
        }
    }
    /// <summary>
    /// Takes the camera snapshot with HoldEm true, so FinalAttackExplodingM can restore the
    /// pre-attack view afterwards.
    /// </summary>
    void FinalAttackDialoggingM()
    {
        if (Dialogger.enabled==false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Duck");
            CameraMan.OtherToFollow = PlayerS;
            TBur.SetActive(true);
            MakeCameraValuesM(true,Values[33].ParamValue, Values[34].ParamValue);
            CurrState = Staters.AwaitingT_Bur;
        }
    }
    /// <summary>
    /// Replaces the boss animator's completion handler every frame, displacing RetreatAnimDelgator,
    /// so any clip that ends now returns him to Anims[3]. Once Anims[3] is playing, dust puffs
    /// repeat, the attack ball is activated and followed, and its MaxedOut state starts dialog 12.
    /// </summary>
    void FinalAttackPreppingM()
    {
        MrMinator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(FinalStancingDelgator);
        if (MrMinator.IsPlaying(MrStitchesScr.Anims[3].Text)==true)
        {
            FinalAttackDustingM();
            if (FinalAttackBall.activeInHierarchy == false)
            {
                FinalAttackBall.SetActive(true);
                CameraMan.OtherToFollow = FinalAttackBall;
            }
            else
            {
                if (FinalBallScr.CurrState == FinalAttackSphereScr.Staters.MaxedOut)
                {
                    CameraMan.OtherToFollow = MrStitches;
                    MakeDialogAndState(Staters.FinalAttackDialogging, 12);
                }
            }
        }
    }
    /// <summary>
    /// Uses Values[0] as a repeating timer with the period in Values[12]. The first puff fires at
    /// once when the retreat's deadline has already passed.
    /// </summary>
    void FinalAttackDustingM()
    {
        float HoldTime = Time.time;
        if (HoldTime > Values[0].ParamValue)
        {
            MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
            Values[0].ParamValue = HoldTime + Values[12].ParamValue;
        }
    }
    void FinalStancingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MrMinator.Play(MrStitchesScr.Anims[3].Text);
    }
    /// <summary>
    /// Moves the boss only while his retreat clip shows frames 2 to 7, lerping his x from
    /// StitchesPosHolder to Values[11]. The lerp fraction comes from Time.time between Values[1]
    /// and Values[0], and InverseLerp clamps it to the range 0 to 1. For example, with a start time
    /// of 10 and a duration of 2, at time 11 he is halfway from x 4 to x 8, so at x 6.
    /// </summary>
    void FinalRetreatM()
    {
        if (MrMinator.CurrentFrame > 1 && MrMinator.CurrentFrame <= 7)
        {
            float MovementCap = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
            MrStitches.transform.position = new Vector3(Mathf.Lerp(StitchesPosHolder, Values[11].ParamValue, MovementCap), MrStitches.transform.position.y, MrStitches.transform.position.z);
        }
        if (MrMinator.CurrentFrame == 8)
        {
            MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
            Trackingtong.TrySinglePlayOnObjtOrSecond(MrStitches, MrStitchesScr.Sounds[27].Clip);
        }
        // Keeping RetreatAnimDelgator as the completion handler makes the end of the retreat clip
        // the trigger for the next stage.
        MrMinator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(RetreatAnimDelgator);
    }
    /// <summary>
    /// Runs when the retreat clip completes. It starts the stance clip and hands control to
    /// FinalAttackPreppingM.
    /// </summary>
    void RetreatAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        MrMinator.Play(MrStitchesScr.Anims[2].Text);
        CurrState = Staters.FinalAttackPrepping;
    }
    /// <summary>
    /// Once the dialog closes, it records the boss's start x and the timer pair that FinalRetreatM
    /// lerps over. The end is Values[13] after the start.
    /// </summary>
    void PreRetreatConvM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CameraMan.OtherToFollow = MrStitches;
            StitchesPosHolder = MrStitches.transform.position.x;
            Values[1].ParamValue = Time.time;
            MrStitchesScr.DustSpawningM(Explore_Movement.Dusters.Both);
            MrMinator.Play(MrStitchesScr.Anims[11].Text);
            Trackingtong.TrySinglePlayOnObjtOrSecond(MrStitches, MrStitchesScr.Sounds[0].Clip);
            Values[0].ParamValue = Values[1].ParamValue + Values[13].ParamValue;
            CurrState = Staters.FinalRetreat;
        }
    }
    /// <summary>
    /// Prepares the real final fight. It sets the boss's HP to Values[28] rounded to an integer and
    /// re-enables both of his colliders.
    /// </summary>
    void SalseroTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.FinalDefeated;
            MrStitches.GetComponent<BossHealthPointsScript>().CurrentHp = Mathf.RoundToInt(Values[28].ParamValue);
            MrStitches.GetComponent<BoxCollider>().enabled = true;
            MrStitches.GetComponent<CapsuleCollider>().enabled = true;
            CurrState = Staters.AwaitingFinalFight;
        }
    }
    /// <summary>
    /// While the boss is being pushed, the player ducks facing right and the camera stays on the
    /// boss. Afterwards the camera follows whichever Salsero form is active while it is above the
    /// player. Otherwise the anchor is placed once at that form's x at the player's height. The
    /// back form reaching AtTop starts dialog 10.
    /// </summary>
    void SalseroAttackingM()
    {
        if (MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.BeingPushed)
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
            {
                Explorer.left = true;
                Explorer.right = false;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }
            if (SalseroScr.SideSalsero.activeInHierarchy==false)
            {
                if (SalseroScr.BackSalsero.transform.position.y > PlayerS.transform.position.y)
                {
                    CameraMan.OtherToFollow = SalseroScr.BackSalsero;
                }
                else
                {
                    if (CameraMan.OtherToFollow != CameraAnchorObjt)
                    {
                        CameraAnchorObjt.transform.position = new Vector3(SalseroScr.BackSalsero.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);
                        CameraMan.OtherToFollow = CameraAnchorObjt;
                    }
                }
                if (SalseroScr.BackSalseroScr.CurrState == FinalBackSalseroScr.Staters.AtTop)
                {
                    MakeDialogAndState(Staters.SalseroTalking, 10);
                }
            }
            else
            {
                if (SalseroScr.SideSalsero.transform.position.y > PlayerS.transform.position.y)
                {
                    CameraMan.OtherToFollow = SalseroScr.SideSalsero;
                }
                else
                {
                    if (CameraMan.OtherToFollow != CameraAnchorObjt)
                    {
                        CameraAnchorObjt.transform.position = new Vector3(SalseroScr.SideSalsero.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z);
                        CameraMan.OtherToFollow = CameraAnchorObjt;
                    }
                }
            }
        }
        else
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Duck");
            Explorer.left = false;
            Explorer.right = true;
            CameraMan.OtherToFollow = MrStitches;
        }
    }
    /// <summary>
    /// While the player is in a battle or scripted mode, the first frame only switches the camera
    /// to FollowingOther. Later frames aim it at the side Salsero during his blow and at the boss
    /// otherwise. A push sends the scene to SalseroAttacking with the battle HUD hidden. Once the
    /// player is free and the boss is neither pushed nor attacking, the stage falls back to
    /// OutsideFighting4.
    /// </summary>
    void CloseFightingM4() 
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting ||
            Explorer.Over_State == Explore_Movement.Player_States.Other ||
            Explorer.Over_State == Explore_Movement.Player_States.Interacting)
        {
            if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
            {
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            }
            else
            {
                if (SalseroScr.SideSalseroScr.CurrState == FinalSideSalseroScr.Staters.BlowPrepping ||
                SalseroScr.SideSalseroScr.CurrState == FinalSideSalseroScr.Staters.Blowing)
                {
                    CameraMan.OtherToFollow = SalseroScr.SideSalsero;
                }
                else
                {
                    CameraMan.OtherToFollow = MrStitches;
                }
            }
            if (MrStitchesScr.CurrState == MrStitchesSackFigthScr.Staters.BeingPushed)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Other;
                Explorer.Battle_HUD.SetActive(false);
                PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Duck");
                Explorer.left = false;
                Explorer.right = true;
                CameraMan.OtherToFollow = MrStitches;
                CurrState = Staters.SalseroAttacking;
            }
        }
        else
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Fighting)
            {
                if (MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.BeingPushed)
                {
                    if (MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.Attacking)
                    {
                        if (MrStitchesScr.CurrState != MrStitchesSackFigthScr.Staters.Attacking)
                        {
                            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                            CurrState = Staters.OutsideFighting4;
                        }
                    }                  
                }
            }
        }
    }
    /// <summary>
    /// Engaging the boss activates Salsero the first time. A push that starts outside battle jumps
    /// straight to the Salsero attack with the HUD hidden.
    /// </summary>
    void OutsideFighting4M()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (ElSalserissimo.activeInHierarchy==false)
            {
                ElSalserissimo.SetActive(true);
            }
            CurrState = Staters.CloseFighting4;
        }
        else
        {
            if (MrStitchesScr.CurrState == MrStitchesSackFigthScr.Staters.BeingPushed)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Other;
                Explorer.Battle_HUD.SetActive(false);
                PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Duck");
                Explorer.left = false;
                Explorer.right = true;
                CameraMan.OtherToFollow = MrStitches;
                CurrState = Staters.SalseroAttacking;
            }
        }
    }
    /// <summary>
    /// Hands movement back to the player and returns the boss to his stance for the fourth round.
    /// </summary>
    void GregTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
            CurrState = Staters.OutsideFighting4;
        }
    }
    /// <summary>
    /// Splits GregAttackingM into before and after the lance appears; it is never reset.
    /// </summary>
    bool DetectedLance;
    /// <summary>
    /// First waits for Greg's lance to appear, keeping the camera on the boss. After that, it turns
    /// the player right if the boss is to the right and the player is not already facing right.
    /// When the lance disappears, it starts Greg's dialog with the camera on his head.
    /// </summary>
    void GregAttackingM()
    {
        if (DetectedLance == false)
        {
            if (GregHeadScr.TheLance.activeInHierarchy == true)
            {
                DetectedLance = true;
            }
            if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
            {
                CameraMan.OtherToFollow = MrStitches;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            }
        }
        else
        {
            if (Explorer.right == false)
            {
                if (MrStitches.transform.position.x > PlayerS.transform.position.x)
                {
                    Explorer.left = false;
                    Explorer.right = true;
                }
            }
            if (GregHeadScr.TheLance.activeInHierarchy == false)
            {
                CameraMan.OtherToFollow = GregHeadScr.gameObject;
                MakeDialogAndState(Staters.GregTalking, 9);
            }
        }
    }
    /// <summary>
    /// Follows the boss while the player is fighting, and returns to OutsideFighting3 with the
    /// player camera when the player leaves the fight. A push during battle hands over to
    /// GregAttacking with the player facing left.
    /// </summary>
    void CloseFightingM3()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
            {
                CameraMan.OtherToFollow = MrStitches;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            }
            if (MrStitchesScr.CurrState == MrStitchesSackFigthScr.Staters.BeingPushed)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = true; Explorer.right = false;
                CurrState = Staters.GregAttacking;
            }
        }
        else
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            CurrState = Staters.OutsideFighting3;
        }
    }
    /// <summary>
    /// Engaging the boss activates VonGregory the first time. A push can also start Greg's attack
    /// while the player is outside battle.
    /// </summary>
    void OutsideFightingM3()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            if (VonGregory.activeInHierarchy==false)
            {
                VonGregory.SetActive(true);
            }
            CurrState = Staters.CloseFighting3;
        }
        else
        {
            if (MrStitchesScr.CurrState==MrStitchesSackFigthScr.Staters.BeingPushed)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = true;Explorer.right = false;
                CurrState = Staters.GregAttacking;
            }
        }
    }
    void CerezaAfterTackleTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
            CurrState = Staters.OutsideFighting3;
        }
    }
    /// <summary>
    /// The tackle dialog waits for Cereza to be back idling, with the camera on her.
    /// </summary>
    void AwaitingCerezaTackleEndM()
    {
        if (CerezaScr.CurrState == FinalFightCerezaScr.Staters.BackIdling)
        {
            CameraMan.OtherToFollow = Cereza;
            MakeDialogAndState(Staters.CerezaTackleDialogging, 8);            
        }
    }
    /// <summary>
    /// As soon as Cereza is rising from her tackle, the boss's push is ended.
    /// </summary>
    void CerezaPushingM()
    {
        if (CerezaScr.CurrState == FinalFightCerezaScr.Staters.TackleRising)
        {
            MrStitchesScr.MakePushEndM();
            CurrState = Staters.AwaitingCerezaTackleDialog;
        }
    }
    /// <summary>
    /// While Cereza is waiting her turn, it calls MakeAttackRiseM on every frame after the deadline
    /// that OutsideFigthingM2 set, for as long as she stays in AwaitingTurn. If the player leaves
    /// the fight before that, the stage returns to OutsideFighting2. A hit from her pushes the boss
    /// back with the camera on him.
    /// </summary>
    void CloseFightingM2()
    {
        if (CerezaScr.CurrState == FinalFightCerezaScr.Staters.AwaitingTurn)
        {           
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (Time.time > Values[0].ParamValue)
                {
                    CerezaScr.MakeAttackRiseM();
                }
            }
            else
            {
                CurrState = Staters.OutsideFighting2;
            }
        }
        else if (CerezaScr.Hitted == true)
        {
            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
            CameraMan.OtherToFollow = MrStitches;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            CurrState = Staters.CerezaPushing;            
        }
    }
    /// <summary>
    /// Entering battle hides the three risers and arms Cereza's delay: Values[0] = now +
    /// Values[10], so at time 20 with 3 she may rise after 23. Outside battle, a hitting tackle can
    /// push the boss directly.
    /// </summary>
    void OutsideFigthingM2()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            RiserCereza.SetActive(false);
            RiserGreg.SetActive(false);
            RiserSalsero.SetActive(false);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
            CurrState = Staters.CloseFighting2;
        }
        else
        {
            if (CerezaScr.CurrState == FinalFightCerezaScr.Staters.Tackling)
            {
                if (CerezaScr.Hitted == true)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
                    CameraMan.OtherToFollow = MrStitches;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                    CurrState = Staters.CerezaPushing;
                }
            }
        }
    }
    /// <summary>
    /// InvertedStitches makes the push end only once, on the first frame Alexandria reports no hit.
    /// The after-push dialog starts when she is left of the boss and moving back.
    /// </summary>
    void AlexandriaPushingM()
    {
        if (AlexandriaII.transform.position.x < MrStitches.transform.position.x)
        {
            if (AlexandriaScr.CurrState==StitchesFinalFightAlexandriaScr.Staters.MovingToBack)
            {
                CameraMan.OtherToFollow = AlexandriaII;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                MakeDialogAndState(Staters.AlexandriaAfterPushTalk, 7);
            }
        }
        if (AlexandriaScr.Hitted == false)
        {
            if (InvertedStitches == false)
            {
                MrStitchesScr.MakePushEndM();
                InvertedStitches = true;
            }
        }
    }
    /// <summary>
    /// Returns to CloseFighting1, where FirstCombatThreatened is now set, so the tackle logic runs
    /// instead of repeating this dialog.
    /// </summary>
    void AlexandriaThreateningM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CurrState = Staters.CloseFighting1;
        }
    }
    bool FirstCombatThreatened;
    bool DressSounded;    
    bool LandedSOunded;
    bool InvertedStitches;
    /// <summary>
    /// The first time the boss holds an attack, dialog 6 plays. After it, Alexandria's held tackle
    /// is released. When her tackle hits while the boss is right of the player, the player is
    /// lifted by Values[9] and made visible again, faces right, and the push begins.
    /// </summary>
    void CloseFighting1M()
    {
        if (FirstCombatThreatened == false)
        {
            if (MrStitchesScr.CurrAttackState == MrStitchesSackFigthScr.AttackStaters.Holding)
            {
                FirstCombatThreatened = true;
                MakeDialogAndState(Staters.AlexandriaFightTalking, 6);
            }
        }
        else
        {
            if (AlexandriaScr.CurrState == StitchesFinalFightAlexandriaScr.Staters.Tackle1Holding)
            {
                AlexandriaScr.CurrState = StitchesFinalFightAlexandriaScr.Staters.Tackle1;
            }
            else
            {
                if (AlexandriaScr.CurrState == StitchesFinalFightAlexandriaScr.Staters.Tackle1)
                {
                    if (AlexandriaScr.Hitted == true)
                    {
                        if (MrStitches.transform.position.x > PlayerS.transform.position.x)
                        {
                            Explorer.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[9].ParamValue, PlayerS.transform.position.z);
                            PlayerS.GetComponent<Renderer>().enabled = true;
                            Explorer.left = false; Explorer.right = true;
                            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.BeingPushed;
                            CurrState = Staters.AlexandriaPushing;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Entering battle enables bribing and brings Alexandria in for the first close fight.
    /// </summary>
    void OutsideFighting1M()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            Explorer.CanBribe = true;
            AlexandriaII.SetActive(true);
            CurrState = Staters.CloseFighting1;
        }
    }
    /// <summary>
    /// Ends the opening: shows the title, releases the camera to the player, raises Cereza and
    /// switches the music to the solo fight type.
    /// </summary>
    void SixthTalkM()
    {
        if (Dialogger.enabled == false)
        {
            TitleObjt.SetActive(true);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            CerezaScr.CurrState = FinalFightCerezaScr.Staters.FirstRise;
            MrStitchesScr.CurrState = MrStitchesSackFigthScr.Staters.Stancing;
            Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.SoloFight);
            CurrState = Staters.OutsideFighting1;
        }
    }
    void LookingAtCerezaM()
    {
        float HoldTime = Time.time;
        if (HoldTime >= Values[0].ParamValue)
        {
            MakeDialogAndState(Staters.SixthTalking, 5);
        }
    }
    /// <summary>
    /// While the dialog is past its first entry, the boss's Anims[20] clip is restarted whenever it
    /// stops, so it loops for the rest of the dialog.
    /// </summary>
    void FifthTalkM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true; Explorer.right = false;
            CameraMan.OtherToFollow = CameraAnchorObjt;
            Values[0].ParamValue = Time.time + Values[8].ParamValue;
            CurrState = Staters.LookingAtStitches2;
        }
        else
        {
            if (Dialogger.CurrentDialog > 0)
            {
                if (MrMinator.IsPlaying(MrStitchesScr.Anims[20].Text) == false)
                {
                    MrMinator.Play(MrStitchesScr.Anims[20].Text);
                }
            }
        }
    }
    /// <summary>
    /// The sound plays once, halfway through the wait. With a start at 10 and Values[7] = 4, the
    /// deadline is 14 and the sound fires at 14 - 2 = 12.
    /// </summary>
    void LittlePrivacyM()
    {
        float HoldTime = Time.time;
        if (HoldTime >= Values[0].ParamValue)
        {
            MrMinator.Play(MrStitchesScr.Anims[0].Text);
            CameraMan.OtherToFollow = MrStitches;
            MakeDialogAndState(Staters.FifthTalking, 4);
        }
        else
        {
            if (DressSounded == false)
            {
                if (HoldTime >= Values[0].ParamValue - (Values[7].ParamValue * 0.5f))
                {
                    Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
                    DressSounded = true;
                }
            }
        }
    }
    void FourthTalkM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;Explorer.right = false;
            CameraMan.OtherToFollow = TheSack;
            Values[0].ParamValue = Time.time + Values[7].ParamValue;
            CurrState = Staters.LittlePrivacy;
        }
    }
    /// <summary>
    /// Re-attaches the completion handler each frame. The handler stays on the animator after the
    /// stage changes, so ShameAnimDelgator checks CurrState and ignores later clips.
    /// </summary>
    void AwaitingShameAnimM()
    {
        MrMinator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(ShameAnimDelgator);
    }
    void ShameAnimDelgator(tk2dSpriteAnimator Minatoria,tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState == Staters.AwaitingShameAnim)
        {
            MakeDialogAndState(Staters.FourthTalking, 3);
        }
    }
    /// <summary>
    /// After the wait, it shows an exclamation over the boss and plays his Anims[18] clip. Its
    /// completion moves on through ShameAnimDelgator.
    /// </summary>
    void LookingAtStitches1M()
    {
        float HoldTime = Time.time;
        if (HoldTime >= Values[0].ParamValue)
        {
            MrMinator.Play();

            Trackingtong.MakeExclamation(MrStitches, ExclamationOffsets[0].OffsetForSprite);
            MrStitches.GetComponent<tk2dSpriteAnimator>().Play(MrStitchesScr.Anims[18].Text);
            CurrState = Staters.AwaitingShameAnim;
        }
    }
    void ThirdTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true; Explorer.right = false;
            CameraMan.OtherToFollow = MrStitches;
            Values[0].ParamValue = Time.time + Values[6].ParamValue;
            CurrState = Staters.LookingAtStitches1;
        }
    }
    void LookingAtSack2M()
    {
        if (Time.time >= Values[0].ParamValue)
        {
            MakeDialogAndState(Staters.ThirdTalking, 2);
        }
    }
    /// <summary>
    /// TheSack is deactivated while also becoming the camera target, and the camera then looks at
    /// its position for Values[5] seconds.
    /// </summary>
    void SecondTalkM()
    {
        if (Dialogger.enabled == false)
        {
            TheSack.SetActive(false);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true; Explorer.right = false;
            CameraMan.OtherToFollow = TheSack;
            Values[0].ParamValue = Time.time + Values[5].ParamValue;
            CurrState = Staters.LookingAtSack2;
        }
    }
    void LookingAtSack1M()
    {
        float HoldTime = Time.time;
        if (HoldTime >= Values[0].ParamValue)
        {
            PlayerGhost.SetActive(false);
            CerezaGhost.SetActive(false);
            CameraMan.OtherToFollow = CameraAnchorObjt;
            MakeDialogAndState(Staters.SecondTalking, 1);
        }
    }
    /// <summary>
    /// The opening looks follow the same pattern: after a dialog closes, a deadline Values[0] = now
    /// + a per-stage tuning value is set, and the next stage waits for it.
    /// </summary>
    void FirstTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true; Explorer.right = false;
            CameraMan.OtherToFollow = TheSack;
            Values[0].ParamValue = Time.time + Values[4].ParamValue;
            CurrState = Staters.LookingAtSack1;
        }
    }
    /// <summary>
    /// Rotations are zeroed every frame while the pair falls. After the player lands, the landing
    /// sound plays once while waiting for Cereza to reach PreCombatIdling. Then the boss appears
    /// and the first dialog begins.
    /// </summary>
    void DropAwaiterM()
    {
        PlayerS.transform.rotation = Quaternion.Euler(Vector3.zero);
        Cereza.transform.rotation = Quaternion.Euler(Vector3.zero);
        if (Explorer.GroundBelow == true)
        {
            if (CerezaScr.CurrState == FinalFightCerezaScr.Staters.PreCombatIdling)
            {
                Explorer.left = false; Explorer.right = true;
                MrStitches.SetActive(true);
                MakeDialogAndState(Staters.FirstTalking, 0);
            }
            else if (LandedSOunded==false)
            {                
                Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[2].Clip);
                LandedSOunded = true;
            }
        }
    }
    /// <summary>
    /// Every dialog stage starts here. The dialog object is moved to the player, and the Dialogs
    /// entry at the given index must exist. Enabling the DialogScript starts it, and the waiting
    /// handlers treat it being disabled again as the dialog having ended.
    /// </summary>
    void MakeDialogAndState(Staters ToState, int Dialog)
    {
        DialogObjt.transform.position = PlayerS.transform.position;
        Dialogger.Dialogs = Dialogs[Dialog].Dialogs;
        Dialogger.enabled = true;
        CurrState = ToState;
    }
    /// <summary>
    /// Carries both characters until the player's ghost reaches anchor x + Values[19] or less. Then
    /// both are released, Cereza starts dropping and the stage waits for landing. Until then,
    /// Cereza's velocity is zeroed each frame to hold her with the ghost.
    /// </summary>
    void PlayerDropOffM()
    {
        PlayerS.transform.rotation = Quaternion.Euler(Vector3.zero);
        Cereza.transform.rotation = Quaternion.Euler(Vector3.zero);
        if (PlayerGhost.transform.position.x <= CameraAnchorObjt.transform.position.x+Values[19].ParamValue)
        {
            Trackingtong.ActivateHandyM();
            PlayerGhostScr.PickedUp = false;
            CerezaGhostScr.PickedUp = false;
            CerezaScr.CurrState = FinalFightCerezaScr.Staters.Dropping;
            PlayerGhostScr.MakeOffset(2);
            CerezaGhostScr.MakeOffset(2);
            CurrState = Staters.WaitingDrop;
        }
        else
        {
            Cereza.GetComponent<Rigidbody>().velocity=Vector3.zero;
        }
    }
    /// <summary>
    /// Lowers the fade alpha by a fixed step per frame rather than per second, so a step of 0.02
    /// takes 50 updates. Once alpha reaches zero or below, it unlocks trophy 39, shows Cereza and
    /// both ghosts, and starts the drop-off.
    /// </summary>
    void Unfading1M()
    {
        if (GuiColor.a > 0)
        {
            GuiColor.a = GuiColor.a - Values[3].ParamValue;
        }
        else
        {
            Trackingtong.UnlockTrophyM(39);
            Cereza.SetActive(true);
            PlayerGhost.SetActive(true);
            CerezaGhost.SetActive(true);
            Trackingtong.DeactivateHandyM();
            CurrState = Staters.DroppingPlayer;
        }
    }
    /// <summary>
    /// After the opening wait, it binds each ghost to its target and sets both as carrying before
    /// the fade-in starts.
    /// </summary>
    void StartWaitingM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            PlayerGhostScr.TargetObjt = PlayerS;
            CerezaGhostScr.TargetObjt = Cereza;
            PlayerGhostScr.PickedUp = true;
            CerezaGhostScr.PickedUp = true;
            CurrState = Staters.Unfadding1;
        }
    }
    /// <summary>
    /// Polls each frame until a player is found, then caches Explorer, locks the player into
    /// Interacting facing left and starts the opening wait of Values[2] seconds.
    /// </summary>
    void StartingM()
    {
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {     
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            Values[0].ParamValue = Time.time + Values[2].ParamValue;
            CurrState = Staters.StartWaiting;
        }
    }       
    /// <summary>
    /// Fills both references from the object's components; with a null object they keep their
    /// previous values.
    /// </summary>
    void FillSpritterAndMinatorM(GameObject Objt,ref tk2dSprite Spritt ,ref tk2dSpriteAnimator Amminator)
    {
        if (Objt != null)
        {
            Spritt = Objt.GetComponent<tk2dSprite>();
            Amminator = Objt.GetComponent<tk2dSpriteAnimator>();
        }
    }
}
