/*
 * Drives a floating boss head through idle, glitched, hurt, shockwave and ending states,
 * rebuilding its look from the current state and facing every frame. Update first waits until the
 * player is found, then refreshes facing, picks an animation, toggles the eye objects, toggles the
 * collider, plays the clip and copies the player's rotation. After that it runs the handler for
 * the current state and pushes CurrPos into the float component. Shockwave phases move CurrPos
 * rather than the transform, so the head's height follows them through the float component's
 * BasePos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleHeadFightScr : MonoBehaviour
{
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
                                         // 0=MaxTime, 1=CurrTime, 2=MinSpawnTime, 3=MaxSpawnTime, 
                                         // 4=Speed, 5=MinSpeed, 6=MaxSpeed, 7=RiseHeight,           
                                         // 8=MinHeight, 9=MaxHeight -> 10=DownSpeed, 11=DownLimit, 12=BattleArenaTop, 
                                         // -> 13=MomReduce, 14=PitchAdd
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public List<StringsBuilder> FrontAnims = new List<StringsBuilder>();     //0=Idle, 1=Glitched, 2=Hurting, 3=Ending
    public List<StringsBuilder> RightSideAnims = new List<StringsBuilder>();
    public List<StringsBuilder> LeftSideAnims = new List<StringsBuilder>();
    public PuzzleFightManagerScr Manager;
    private PuzzleFloatScr Floater;
    public Component ShockwaveFab;
    public Vector3 CurrPos;
    public Vector3 MovingPos;
    public Vector3 FrontSizer;
    public Vector3 SideSizer;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    private int PlayingAnim;
    public GameObject FrontEyes;
    public GameObject RightSideEyes;
    public GameObject LeftSideEyes;
    public bool Died;
    public GameObject[] DeathRays;

    #region Controllers

    public PuzzleFightManagerScr.PuzzlePositions PooserState;
    public PuzzleFightManagerScr.FacingDirections FacingDirection;
    public PuzzleFightManagerScr.MovingStaters MoveState;

    /// <summary>
    /// Combat states. Idle and Ending switch the collider off, and only Idle shows the eye objects.
    /// </summary>
    public enum Staters
    {
        Idle,
        Shockwaving,
        Glitched,
        InCombatIdle,
        Hurting,
        Ending
    }
    public Staters CurrState;

    public enum StatersShockwaves
    {
        Dropping,
        Rising
    }
    /// <summary>
    /// Phase inside Shockwaving. Dropping lowers the head to the arena and spawns a wave, then
    /// Rising lifts it again, and the two alternate until the attack time runs out.
    /// </summary>
    public StatersShockwaves Shockwaver;

    #endregion
    //##############################################ALL UBER METHODS################################################

    #region Universal

    void Start()
    {
        Died = false;
        PlayingAnim = 0;
        Floater = GetComponent<PuzzleFloatScr>();
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        ObjectPool.CreatePool(ShockwaveFab);
    }
    void Update()
    {
        UberM();
    }


    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public Texture2D WhiteFilter;
    private void OnGUI()
    {
        // The white overlay is drawn only while the ending clip sits on one particular frame, so
        // it shows as a single flash.
        if (CurrState == Staters.Ending && Minator.CurrentFrame == 17)
        {
            GUI.depth = 0;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
        }
    }

    void UberM()
    {
        // Every other step reads PlayerS or Explorer, so the whole update is skipped until a
        // player object is found.
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            return;
        }
        if (Explorer == null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }


        // Facing must be decided before the animation, eyes and scale steps below, because they
        // all read FacingDirection in the same frame.
        MakeFaceM();
        AnimsSetterM();
        EyesAblingM();
        CollHandlingM();
        MakeAnimPlayM();
        MakeRottOnDir();
        switch (CurrState)
        {
            case Staters.Hurting:
                HurtingM();
                break;
            case Staters.Shockwaving:
                ShockwavingM();
                break;
            case Staters.Ending:
                EndingM();
                break;
        }
        FloaterPosMakerM();
        FloatSetterM();
        MoveStateDetectM();
        SizerM();
        HealthGuiCheckerM();
    }

    private void CollHandlingM()
    {
        if (CurrState == Staters.Idle || CurrState == Staters.Ending)
        {
            if (GetComponent<Collider>().enabled == true)
            {
                GetComponent<Collider>().enabled = false;

                // Turning off the collider also hands a fighting player back to exploring. This
                // runs only on the frame the collider changes, so another script can set Fighting
                // again later.
                if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                }
            }
        }
        else
        {
            if (GetComponent<Collider>().enabled == false)
            {
                GetComponent<Collider>().enabled = true;
            }
        }
    }

    private void HealthGuiCheckerM()
    {
        if (CurrState == Staters.Glitched || CurrState == Staters.Hurting || CurrState == Staters.InCombatIdle)
        {
            // The health bar is only switched on while the player is fighting. Outside combat
            // states it is asked to leave, unless it is already falling out.
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (GetComponent<AlexandriaHealthGuiScr>().enabled == false)
                {
                    GetComponent<AlexandriaHealthGuiScr>().enabled = true;
                }
            }
        }
        else
        {
            if (GetComponent<AlexandriaHealthGuiScr>().enabled == true && GetComponent<AlexandriaHealthGuiScr>().CurrState != 
                AlexandriaHealthGuiScr.Staters.Falling)
            {
                GetComponent<AlexandriaHealthGuiScr>().MakeLeaveM();
            }
        }
    }

    private void FloaterPosMakerM()
    {
        // A zero CurrPos counts as unset, and the float component keeps whatever base position it
        // already had.
        if (CurrPos != Vector3.zero)
        {
            Floater.BasePos = CurrPos;
        }
    }

    private void MoveStateDetectM()
    {
        switch (MoveState)
        {
            case PuzzleFightManagerScr.MovingStaters.Moving:
                PosDetectM();
                break;
        }
    }

    private void PosDetectM()
    {
        Vector3 CurrentPos = this.transform.position;
        // Only x and z are compared, within 0.05 either way, so the height does not matter. With
        // MovingPos.x = 3, any x from 2.95 to 3.05 counts as arrived.
        if (CurrentPos.x >= MovingPos.x - 0.05f && CurrentPos.x <= MovingPos.x + 0.05f &&
            CurrentPos.z >= MovingPos.z - 0.05f && CurrentPos.z <= MovingPos.z + 0.05f)
        {
            MoveState = PuzzleFightManagerScr.MovingStaters.AtPos;
        }
    }

    private void MakeRottOnDir()
    {
        // Copying the player's rotation keeps the sprite plane turned the same way as the player.
        if (this.transform.rotation != PlayerS.transform.rotation)
        {
            this.transform.rotation = PlayerS.transform.rotation;
        }
    }

    private void MakeFaceM()
    {
        Manager.MakeFacingM(ref FacingDirection, PooserState);
    }

    private void AnimsSetterM()
    {
        // PlayingAnim indexes FrontAnims, LeftSideAnims and RightSideAnims, so each list needs at
        // least four entries. Shockwaving reuses the idle clip.
        switch (CurrState)
        {
            case Staters.Idle:
                PlayingAnim = 0;
                break;
            case Staters.Glitched:
                PlayingAnim = 1;
                break;
            case Staters.InCombatIdle:
                PlayingAnim = 1;
                break;
            case Staters.Hurting:
                PlayingAnim = 2;
                break;
            case Staters.Shockwaving:
                PlayingAnim = 0;
                break;
            case Staters.Ending:
                PlayingAnim = 3;
                break;
        }
    }

    private void MakeAnimPlayM()
    {
        switch (FacingDirection)
        {
            // BackToCamera has no case, so the clip chosen for the previous facing keeps playing.
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                MakeAminatorPlayM(FrontAnims[PlayingAnim].Text);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                MakeAminatorPlayM(LeftSideAnims[PlayingAnim].Text);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                MakeAminatorPlayM(RightSideAnims[PlayingAnim].Text);
                break;
        }
    }

    private void EyesAblingM()
    {
        if (CurrState == Staters.Idle)
        {
            switch (FacingDirection)
            {
                case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                    CheckAbler(FrontEyes, true);
                    CheckAbler(LeftSideEyes, false);
                    CheckAbler(RightSideEyes, false);
                    break;
                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                    CheckAbler(FrontEyes, false);
                    CheckAbler(LeftSideEyes, true);
                    CheckAbler(RightSideEyes, false);
                    break;
                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                    CheckAbler(FrontEyes, false);
                    CheckAbler(LeftSideEyes, false);
                    CheckAbler(RightSideEyes, true);
                    break;
                case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                    CheckAbler(FrontEyes, false);
                    CheckAbler(LeftSideEyes, false);
                    CheckAbler(RightSideEyes, false);
                    break;
            }
        }
        else
        {
            CheckAbler(FrontEyes, false);
            CheckAbler(LeftSideEyes, false);
            CheckAbler(RightSideEyes, false);

        }
    }

    private void CheckAbler(GameObject Checker, bool Maker)
    {
        // SetActive is called only when the wanted state differs from the object's current active
        // state.
        if (Checker.activeInHierarchy != Maker)
        {
            Checker.SetActive(Maker);
        }
    }

    private void MakeAminatorPlayM(string Anim)
    {
        // The new clip starts from the old clip's frame index, so turning to a new side does not
        // restart the animation. Both clips must have at least that many frames.
        if (Minator.IsPlaying(Anim) == false)
        {
            int CurrFrame = Minator.CurrentFrame;
            Minator.PlayFromFrame(Anim, CurrFrame);
        }
    }

    private void FloatSetterM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
            case Staters.Glitched:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
            case Staters.InCombatIdle:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
            case Staters.Hurting:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
            case Staters.Shockwaving:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
            case Staters.Ending:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
        }
    }

    private void SizerM()
    {
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                SizeLerperM(FrontSizer);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                SizeLerperM(SideSizer);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                SizeLerperM(SideSizer);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                SizeLerperM(FrontSizer);
                break;
        }
    }

    /// <summary>
    /// Moves 5% of the remaining gap each frame, so speed depends on frame rate. Going from a scale
    /// of 1 to 2 gives 1.05 after one frame and about 1.40 after ten.
    /// </summary>
    private void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 CurrSize = this.transform.localScale;
        if (CurrSize != FeedVect)
        {
            CurrSize = Vector3.Lerp(CurrSize, FeedVect, 0.05f);
            this.transform.localScale = CurrSize;
        }
    }
    #endregion

    #region Hurting

    private void HurtingM()
    {
       // The callback is set again every frame while Hurting, and when the hurt clip finishes the
       // head falls back to InCombatIdle.
       Minator.AnimationCompleted = HurtingDelgator;
    }

    private void HurtingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrState = Staters.InCombatIdle;
    }

    #endregion

    #region Ending

    private void EndingM()
    {
        Minator.AnimationCompleted = EndingDelgator;
    }

    /// <summary>
    /// Each time the ending clip completes, the next inactive death ray is turned on, a sound plays
    /// and the pitch goes up. The clip then restarts from frame 0, so it completes again and fires
    /// this callback for the next ray. Once no inactive ray is left, Died is set.
    /// </summary>
    void EndingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {

        bool bleh = true;
        for (int lpc = 0; lpc < DeathRays.Length; lpc++)
        {
            if (DeathRays[lpc].activeInHierarchy == false)
            {
                DeathRays[lpc].SetActive(true);
                Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
                GetComponent<AudioSource>().pitch += Values[14].ParamValue;
                bleh = false;
                break;
            }
        }
        if (bleh == true)
        {
            Died = true;
        }
        Minator.PlayFromFrame(0);
    }

    #endregion

    #region Shockwaving

    private void ShockwavingM()
    {
        float Timer = Time.time;
        // Values[0] holds an absolute end time set in MakeShockwavingM. Once Time.time passes it,
        // the attack ends and the head returns to Idle.
        if (Timer > Values[0].ParamValue)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            switch (Shockwaver)
            {
                case StatersShockwaves.Dropping:
                    ShockDroppingM();
                    break;
                case StatersShockwaves.Rising:
                    ShockRisingM();
                    break;
            }
        }
    }

    private void ShockDroppingM()
    {
        // The collider's lowest point is compared with the arena height stored in Values[12] plus
        // the drop limit. With an arena at y 0 and a DownLimit of 0.2, the head falls until its
        // bottom reaches 0.2.
        float HighestPoint = GetComponent<Collider>().bounds.min.y;
        if (HighestPoint > Values[12].ParamValue + Values[11].ParamValue)
        {
            CurrPos += Vector3.down * (Values[10].ParamValue * Time.deltaTime);
        }
        else
        {
            // CurrPos.y is snapped to where the transform actually is, then a new rise speed and
            // rise height are rolled for the climb that follows.
            CurrPos = new Vector3(CurrPos.x, this.transform.position.y, CurrPos.z);
            Values[4].ParamValue = UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            Values[7].ParamValue = UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            CreateShockWaveM();
            Shockwaver = StatersShockwaves.Rising;
        }
    }

    private void ShockRisingM()
    {
        float HighestPoint = GetComponent<Collider>().bounds.min.y;

        if (HighestPoint < Values[12].ParamValue + Values[7].ParamValue)
        {
            CurrPos += Vector3.up * (Values[4].ParamValue * Time.deltaTime);
         
        }
        else
        {
            Shockwaver = StatersShockwaves.Dropping;
        }
    }

    private void CreateShockWaveM()
    {
        // The wave spawns at the arena collider's top surface, and only when the head's bottom has
        // come down to within the drop limit of that surface.
        float ArenaHeight = Manager.PosHandler.BattleArena.GetComponent<Collider>().bounds.max.y;
        float CurrentHeight = GetComponent<Collider>().bounds.min.y;
        if (CurrentHeight <= ArenaHeight + Values[11].ParamValue)
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
            ObjectPool.Spawn(ShockwaveFab, new Vector3(this.transform.position.x, ArenaHeight, this.transform.position.z));
        }
        
    }

    /// <summary>
    /// Starts the attack. It stores the arena height, records the start time, and sets the end time
    /// to the start plus a random span between Values[2] and Values[3]. Starting at 10 s with a
    /// span of 3 to 5 s, the attack ends somewhere between 13 and 15 s.
    /// </summary>
    public void MakeShockwavingM()
    {
        float Timer = Time.time;
        Values[12].ParamValue = Manager.PosHandler.BattleArena.GetComponent<Collider>().bounds.max.y;
        Values[1].ParamValue = Timer;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, 
            Values[3].ParamValue);
       
        // Only results 0 and 1 choose a phase. Result 0 first rolls a rise speed and height and
        // starts by climbing, and result 1 starts by dropping. Any other result keeps the previous
        // phase.
        switch (Trackingtong.RandomizerMethod(2, 0, 2 * 2000, 0))
        {
            case 0:
                Values[4].ParamValue = UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
                Values[7].ParamValue = UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
                Shockwaver = StatersShockwaves.Rising;
                break;
            case 1:
                Shockwaver = StatersShockwaves.Dropping;
                break;
        }
        Manager.ReduceMomory(Values[13].ParamValue);
        CurrState = Staters.Shockwaving;
    }

    #endregion

}
