/*
 * Drives a floating hat sprite in a puzzle fight. Each frame it waits until the player is found,
 * then sets its facing, sprite flip, scale, tilt and animation, picks a target position for its
 * current state, and hands that position to a PuzzleFloatScr as its base position. In Idle,
 * Glitched and Ending it trails the head (HeadManager) with a facing-dependent offset. After
 * MakeDiceM or MakeBombingM it hovers over the player instead, switching on a timer between
 * tracking modes and spawning pooled die or bomb objects until a random end time returns it to
 * Idle. Timings, distances and costs come from fixed indexes of Values, so the order of entries in
 * that list matters.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleHatFightScr : MonoBehaviour
{
    public PuzzleFightManagerScr Manager;
    public PuzzleHeadFightScr HeadManager;

    public GameObject SpawnPoint;

    /// <summary>
    /// Cached in Start; receives CurrPos as its BasePos each frame and the per-state float
    /// parameters through Manager.MakeFloatVals.
    /// </summary>
    PuzzleFloatScr Floater;

    public Component DieFab;
    public Component BombFab;


    /// <summary>
    /// Target position computed each frame by the active follow method; a zero vector is treated as
    /// unset and is not passed to the floater.
    /// </summary>
    public Vector3 CurrPos;
    /// <summary>
    /// Point that PosDetectM compares against on x and z only while MoveState is Moving.
    /// </summary>
    public Vector3 MovingPos;

    public Vector3 FrontSizer;
    public Vector3 SideSizer;

    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;

    public Vector3 CenterOffset;
    public Vector3 RightSideOffset;
    public Vector3 LeftSideOffset;

    /// <summary>
    /// Index into FrontAnims: 0 for Idle and both attack states, 1 for Glitched, 2 for Ending.
    /// </summary>
    public int PlayingAnim;

    /// <summary>
    /// Copied from HeadManager by every follow method, then used by MakeFaceM to derive
    /// FacingDirection.
    /// </summary>
    public PuzzleFightManagerScr.PuzzlePositions PooserState;
    public PuzzleFightManagerScr.FacingDirections FacingDirection;
    public PuzzleFightManagerScr.MovingStaters MoveState;

    public Staters CurrState;
    /// <summary>
    /// How the hat chooses its target over the player while attacking; changed only when the
    /// Values[7] timer runs out.
    /// </summary>
    public TrackingModes TrackMode;

    /// <summary>
    /// Stays null until PlayerFindingMethod2 fills it; UberM does nothing else until then.
    /// </summary>
    GameObject PlayerS;
    Explore_Movement Explorer;

    public enum Staters
    {
        Idle,
        Glitched,
        DieTracking,
        BombTracking,
        Ending
    }
    public enum TrackingModes
    {
        OnTop,
        Predicting,
        PrePoosers
    }

    /// <summary>
    /// Read by fixed index, so it needs at least 23 entries: 0 height above the player, 1 to 6
    /// float parameter pairs per state, 7 next tracking-mode switch time, 8 and 9 the switch
    /// interval range, 10 prediction distance, 11 attack end time, 12 next spawn time, 13 to 20
    /// duration and spawn interval ranges, 21 and 22 the die and bomb costs.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Needs at least three entries, since PlayingAnim reaches 2.
    /// </summary>
    public List<StringsBuilder> FrontAnims = new List<StringsBuilder>();
    /// <summary>
    /// Entry 0 is played when a die spawns and entry 1 when a bomb spawns.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        // The pools must exist before SpawnDieM or SpawnBombM call ObjectPool.Spawn with these
        // prefabs.
        ObjectPool.CreatePool(DieFab);
        ObjectPool.CreatePool(BombFab);

        PlayingAnim = 0;

        // Update dereferences all three cached components, so they must sit on this same
        // GameObject.
        Floater = GetComponent<PuzzleFloatScr>();
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    /// <summary>
    /// The order matters: the cosmetic steps run first, the state switch then sets CurrPos, and
    /// only after that is CurrPos pushed to the floater. HatRottingM runs before SpritterFlipperM,
    /// so its tilt side follows the flip chosen on the previous frame.
    /// </summary>
    void UberM()
    {
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            HatRottingM();

            MakeFaceM();
            MakeAnimPlayM();
            MakeRottOnDir();
            SpritterFlipperM();
            SizerM();
            PlayingAnimNumbererM();
            FloatterValsSetterM();

            // A timed state can end inside DicingM or BombingM, yet the matching follow method
            // still runs once more in the same frame.
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleFollowM();
                    break;
                case Staters.Glitched:
                    IdleFollowM();
                    break;
                case Staters.DieTracking:
                    DicingM();
                    DieTrackingFollowM();
                    break;
                case Staters.BombTracking:
                    BombingM();
                    BombTrackingFollowM();
                    break;
                case Staters.Ending:
                    IdleFollowM();
                    EndingM();
                    break;
            }

            FloaterPosMakerM();
            MoveStateDetectM();
        }
    }

    void EndingM()
    {
        // The handler is re-assigned every frame in Ending. EndingDelgator restarts the current
        // clip from frame 0 each time it completes, so the ending animation loops.
        Minator.AnimationCompleted = EndingDelgator;
    }
    void EndingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.PlayFromFrame(0);
    }

    /// <summary>
    /// Starts a bomb run. Values[11] becomes the end time and Values[12] the first spawn time, each
    /// drawn from its own random range. If the first spawn falls after the end time, no bomb
    /// spawns.
    /// </summary>
    public void MakeBombingM()
    {
        Values[11].ParamValue = Time.time + Random.Range(Values[17].ParamValue, Values[18].ParamValue);
        Values[12].ParamValue = Time.time + Random.Range(Values[19].ParamValue, Values[20].ParamValue);

        // Charges Values[22] through Manager.ReduceMomory once per run, not once per bomb.
        Manager.ReduceMomory(Values[22].ParamValue);

        CurrState = Staters.BombTracking;
    }
    void BombingM()
    {
        float CurrTime = Time.time;
        // After the end time the hat goes back to Idle. Until then it spawns a bomb whenever the
        // spawn time passes and re-arms the timer from Values[19] to Values[20].
        if (CurrTime > Values[11].ParamValue)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            if (CurrTime > Values[12].ParamValue)
            {
                SpawnBombM();
                Values[12].ParamValue = CurrTime + Random.Range(Values[19].ParamValue, Values[20].ParamValue);
            }
        }
    }

    /// <summary>
    /// Same scheme as MakeBombingM for dice: duration from Values[13] to Values[14], spawn interval
    /// from Values[15] to Values[16], cost Values[21].
    /// </summary>
    public void MakeDiceM()
    {
        Values[11].ParamValue = Time.time + Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        Values[12].ParamValue = Time.time + Random.Range(Values[15].ParamValue, Values[16].ParamValue);

        Manager.ReduceMomory(Values[21].ParamValue);

        CurrState = Staters.DieTracking;
    }
    void DicingM()
    {
        float CurrTime = Time.time;
        // The same timer logic as BombingM, using the die interval range when re-arming.
        if (CurrTime > Values[11].ParamValue)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            if (CurrTime > Values[12].ParamValue)
            {
                SpawnDieM();
                Values[12].ParamValue = CurrTime + Random.Range(Values[15].ParamValue, Values[16].ParamValue);
            }
        }
    }

    void SpawnBombM()
    {
        Vector3 CurrVector = SpawnPoint.transform.position;

        // Spawns only while SpawnPoint lies inside the arena bounds, inclusive on x and z. When
        // outside, the spawn is skipped but the caller still re-arms the timer.
        if ((CurrVector.x >= Manager.PosHandler.MinX && CurrVector.x <= Manager.PosHandler.MaxX) && (CurrVector.z >= Manager.PosHandler.MinZ && CurrVector.z <= Manager.PosHandler.MaxZ))
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);

            ObjectPool.Spawn(BombFab, CurrVector);
        }
    }

    void SpawnDieM()
    {
        Vector3 CurrVector = SpawnPoint.transform.position;

        if ((CurrVector.x >= Manager.PosHandler.MinX && CurrVector.x <= Manager.PosHandler.MaxX) && (CurrVector.z >= Manager.PosHandler.MinZ && CurrVector.z <= Manager.PosHandler.MaxZ))
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);

            ObjectPool.Spawn(DieFab, CurrVector);
        }
    }

    void BombTrackingFollowM()
    {
        // On each timer expiry the mode always changes to one of the two other modes. RanNumma ≤
        // 500 covers 501 of the 1000 values, so the first listed option is picked slightly more
        // often.
        PooserState = HeadManager.PooserState;

        float CurrTime = Time.time;
        if (CurrTime > Values[7].ParamValue)
        {
            int RanNumma = Random.Range(0, 1000);

            switch (TrackMode)
            {
                case TrackingModes.OnTop:
                    if (RanNumma <= 500)
                    {
                        TrackMode = TrackingModes.PrePoosers;
                    }
                    else
                    {
                        TrackMode = TrackingModes.Predicting;
                    }
                    break;
                case TrackingModes.Predicting:
                    if (RanNumma <= 500)
                    {
                        TrackMode = TrackingModes.PrePoosers;
                    }
                    else
                    {
                        TrackMode = TrackingModes.OnTop;
                    }
                    break;
                case TrackingModes.PrePoosers:
                    if (RanNumma <= 500)
                    {
                        TrackMode = TrackingModes.OnTop;
                    }
                    else
                    {
                        TrackMode = TrackingModes.Predicting;
                    }
                    break;
            }
            Values[7].ParamValue = CurrTime + Random.Range(Values[8].ParamValue, Values[9].ParamValue);
        }

        switch (TrackMode)
        {
            case TrackingModes.OnTop:

                // OnTop hovers directly above the player, Values[0] units up.
                CurrPos = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);

                break;
            case TrackingModes.Predicting:

                float NetSpd = 0;

                Vector3 PlayerPosser = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);
                Vector3 CurrMoveVect = Explorer.MovementVector;

                // NetSpd maps only the x component of the movement vector to -1..1, relative to
                // Movement_Speed. For example, speed 4 and x = -2 give InverseLerp(0, -4, -2) =
                // 0.5, so NetSpd = -0.5.
                if (CurrMoveVect.x >= 0)
                {
                    NetSpd = Mathf.InverseLerp(0, Explorer.Movement_Speed, CurrMoveVect.x);
                }
                else
                {
                    NetSpd = -Mathf.InverseLerp(0, -Explorer.Movement_Speed, CurrMoveVect.x);
                }

                // The lead distance Values[10] × NetSpd is applied along world x or z depending on
                // the player's rotation. With Values[10] = 3 and NetSpd = -0.5 under Normal0, the
                // target moves -1.5 on x. The result is then clamped to the arena bounds.
                switch (Explorer.CurrRott)
                {
                    case Explore_Movement.PlayerRotts.Normal0:

                        PlayerPosser = PlayerPosser + new Vector3(Values[10].ParamValue * NetSpd, 0, 0);

                        break;
                    case Explore_Movement.PlayerRotts.Back180:

                        PlayerPosser = PlayerPosser + new Vector3(-Values[10].ParamValue * NetSpd, 0, 0);

                        break;
                    case Explore_Movement.PlayerRotts.Left90:

                        PlayerPosser = PlayerPosser + new Vector3(0, 0, -Values[10].ParamValue * NetSpd);

                        break;
                    case Explore_Movement.PlayerRotts.Right270:

                        PlayerPosser = PlayerPosser + new Vector3(0, 0, Values[10].ParamValue * NetSpd);

                        break;
                }


                PlayerPosser = new Vector3(Mathf.Clamp(PlayerPosser.x, Manager.PosHandler.MinX, Manager.PosHandler.MaxX), PlayerPosser.y, Mathf.Clamp(PlayerPosser.z, Manager.PosHandler.MinZ, Manager.PosHandler.MaxZ));

                CurrPos = PlayerPosser;

                break;
            case TrackingModes.PrePoosers:

                Vector3 TesterLocation = new Vector3();
                Vector3 PlayerPos = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);

                PlayerTriPosHandler Triher = Manager.PosHandler;
                // PrePoosers snaps the target to one of three bands on each axis: the middle, or
                // 1.5 × Elonger either side of it. Elonger is taken from MaxX for both axes.
                float Elonger = (Triher.MaxX * 2) / 3;


                // Example: MaxX 6 gives Elonger 4. With MiddleZ 0, a player at z 5 (≥ 4) sends the
                // hat to z 6, and a player at z 1 sends it to z 0. The boundary value z 4 itself
                // falls into the upper band.
                if (PlayerPos.z >= Triher.MiddleZ + Elonger)
                {
                    TesterLocation = new Vector3(TesterLocation.x, TesterLocation.y, Triher.MiddleZ + (Elonger * 1.5f));
                }
                else if (PlayerPos.z < (Triher.MiddleZ + Elonger) && PlayerPos.z > (Triher.MiddleZ - Elonger))
                {
                    TesterLocation = new Vector3(TesterLocation.x, TesterLocation.y, Triher.MiddleZ);
                }
                else if (PlayerPos.z <= Triher.MiddleZ - Elonger)
                {
                    TesterLocation = new Vector3(TesterLocation.x, TesterLocation.y, Triher.MiddleZ - (Elonger * 1.5f));
                }

                if (PlayerPos.x >= Triher.MiddleX + Elonger)
                {
                    TesterLocation = new Vector3(Triher.MiddleX + (Elonger * 1.5f), TesterLocation.y, TesterLocation.z);
                }
                else if (PlayerPos.x < (Triher.MiddleX + Elonger) && PlayerPos.x > (Triher.MiddleX - Elonger))
                {
                    TesterLocation = new Vector3(Triher.MiddleX, TesterLocation.y, TesterLocation.z);
                }
                else if (PlayerPos.x <= Triher.MiddleX - Elonger)
                {
                    TesterLocation = new Vector3(Triher.MiddleX - (Elonger * 1.5f), TesterLocation.y, TesterLocation.z);
                }

                // The y of the starting zero vector is discarded; the height comes from the player
                // plus Values[0].
                CurrPos = new Vector3(TesterLocation.x, PlayerPos.y, TesterLocation.z);

                break;
        }
    }

    void FloatterValsSetterM()
    {
        // BombTracking and Ending have no case, so the floater keeps whichever parameters were set
        // last.
        switch (CurrState)
        {
            case Staters.Idle:
                Manager.MakeFloatVals(Floater, Values[1].ParamValue, Values[2].ParamValue);
                break;
            case Staters.Glitched:
                Manager.MakeFloatVals(Floater, Values[3].ParamValue, Values[4].ParamValue);
                break;
            case Staters.DieTracking:
                Manager.MakeFloatVals(Floater, Values[5].ParamValue, Values[6].ParamValue);
                break;
        }
    }

    void PlayingAnimNumbererM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                PlayingAnim = 0;
                break;
            case Staters.Glitched:
                PlayingAnim = 1;
                break;
            case Staters.DieTracking:
                PlayingAnim = 0;
                break;
            case Staters.BombTracking:
                PlayingAnim = 0;
                break;
            case Staters.Ending:
                PlayingAnim = 2;
                break;
        }
    }

    void DieTrackingFollowM()
    {
        PooserState = HeadManager.PooserState;

        float CurrTime = Time.time;
        // Die tracking alternates between OnTop and Predicting, and PrePoosers is always sent to
        // Predicting. While the mode is still PrePoosers no position case matches, so CurrPos
        // keeps its previous value until the timer flips it.
        if (CurrTime > Values[7].ParamValue)
        {
            switch (TrackMode)
            {
                case TrackingModes.OnTop:
                    TrackMode = TrackingModes.Predicting;
                    break;
                case TrackingModes.Predicting:
                    TrackMode = TrackingModes.OnTop;
                    break;
                case TrackingModes.PrePoosers:
                    TrackMode = TrackingModes.Predicting;
                    break;
            }
            Values[7].ParamValue = CurrTime + Random.Range(Values[8].ParamValue, Values[9].ParamValue);
        }

        switch (TrackMode)
        {
            case TrackingModes.OnTop:

                CurrPos = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);

                break;
            case TrackingModes.Predicting:

                float NetSpd = 0;

                Vector3 PlayerPosser = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);
                Vector3 CurrMoveVect = Explorer.MovementVector;

                // Same prediction as in BombTrackingFollowM: x-speed ratio times Values[10] along
                // the player's facing axis, clamped to the arena.
                if (CurrMoveVect.x >= 0)
                {
                    NetSpd = Mathf.InverseLerp(0, Explorer.Movement_Speed, CurrMoveVect.x);
                }
                else
                {
                    NetSpd = -Mathf.InverseLerp(0, -Explorer.Movement_Speed, CurrMoveVect.x);
                }

                switch (Explorer.CurrRott)
                {
                    case Explore_Movement.PlayerRotts.Normal0:

                        PlayerPosser = PlayerPosser + new Vector3(Values[10].ParamValue * NetSpd, 0, 0);

                        break;
                    case Explore_Movement.PlayerRotts.Back180:

                        PlayerPosser = PlayerPosser + new Vector3(-Values[10].ParamValue * NetSpd, 0, 0);

                        break;
                    case Explore_Movement.PlayerRotts.Left90:

                        PlayerPosser = PlayerPosser + new Vector3(0, 0, -Values[10].ParamValue * NetSpd);

                        break;
                    case Explore_Movement.PlayerRotts.Right270:

                        PlayerPosser = PlayerPosser + new Vector3(0, 0, Values[10].ParamValue * NetSpd);

                        break;
                }


                PlayerPosser = new Vector3(Mathf.Clamp(PlayerPosser.x, Manager.PosHandler.MinX, Manager.PosHandler.MaxX), PlayerPosser.y, Mathf.Clamp(PlayerPosser.z, Manager.PosHandler.MinZ, Manager.PosHandler.MaxZ));

                CurrPos = PlayerPosser;

                break;
        }
    }

    /// <summary>
    /// Follows the head's position plus the offset chosen by FacingDirection. While the head is
    /// Shockwaving, the hat keeps its own height instead of copying the head's.
    /// </summary>
    void IdleFollowM()
    {
        PooserState = HeadManager.PooserState;

        Vector3 SamePos = HeadManager.CurrPos;

        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            SamePos = new Vector3(SamePos.x, CurrPos.y, SamePos.z);
        }

        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:

                OffsetAdderM(ref SamePos, CenterOffset);

                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:

                OffsetAdderM(ref SamePos, LeftSideOffset);

                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:

                OffsetAdderM(ref SamePos, RightSideOffset);

                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:

                OffsetAdderM(ref SamePos, CenterOffset);

                break;
        }

        CurrPos = SamePos;
    }

    /// <summary>
    /// Both RightSideToCamera and BackToCamera mirror the sprite; the other two facings leave it
    /// unflipped.
    /// </summary>
    void SpritterFlipperM()
    {
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                SpritterMaker(false);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                SpritterMaker(false);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                SpritterMaker(true);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                SpritterMaker(true);
                break;
        }
    }
    void SpritterMaker(bool Make)
    {
        Spritter.FlipX = Make;
    }

    /// <summary>
    /// Remaps the offset's x and z according to the head's PooserState before adding it. For
    /// example, offset (1, 2, 3) becomes (3, 2, -1) under Back90 and (1, 2, -3) under Back180.
    /// During Shockwaving the vertical offset is zeroed, matching IdleFollowM keeping the hat's own
    /// height.
    /// </summary>
    void OffsetAdderM(ref Vector3 RefVect, Vector3 Offsetter)
    {
        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            Offsetter = new Vector3(Offsetter.x, 0, Offsetter.z);
        }

        switch (HeadManager.PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:

                RefVect = RefVect + Offsetter;
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                RefVect = RefVect + new Vector3(Offsetter.z, Offsetter.y, -Offsetter.x);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                RefVect = RefVect + new Vector3(Offsetter.x, Offsetter.y, -Offsetter.z);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                RefVect = RefVect + new Vector3(Offsetter.z, Offsetter.y, Offsetter.x);
                break;
        }
    }
    /// <summary>
    /// Variant that adds the remapped offset straight to CurrPos, with no Shockwaving adjustment.
    /// </summary>
    void OffsetAdderM(Vector3 Offsetter)
    {
        switch (HeadManager.PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:

                CurrPos += Offsetter;
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                CurrPos += new Vector3(Offsetter.z, Offsetter.y, -Offsetter.x);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                CurrPos += new Vector3(Offsetter.x, Offsetter.y, -Offsetter.z);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                CurrPos += new Vector3(Offsetter.z, Offsetter.y, Offsetter.x);
                break;
        }
    }

    void FloaterPosMakerM()
    {
        // Skips the zero vector, so the floater's base position is untouched until a follow method
        // has produced a target.
        if (CurrPos != Vector3.zero)
        {
            Floater.BasePos = CurrPos;
        }
    }

    void MoveStateDetectM()
    {
        switch (MoveState)
        {
            case PuzzleFightManagerScr.MovingStaters.AtPos:
                break;
            case PuzzleFightManagerScr.MovingStaters.Moving:

                PosDetectM();

                break;
        }
    }
    void PosDetectM()
    {
        Vector3 CurrVect = transform.position;

        // Arrival is a 0.05 tolerance box on x and z; height is ignored. Once the hat is inside,
        // MoveState becomes AtPos.
        if (CurrVect.x >= MovingPos.x - 0.05f &&
            CurrVect.x <= MovingPos.x + 0.05f &&
            CurrVect.z >= MovingPos.z - 0.05f &&
            CurrVect.z <= MovingPos.z + 0.05f)
        {
            MoveState = PuzzleFightManagerScr.MovingStaters.AtPos;
        }
    }

    void MakeRottOnDir()
    {
        // Copies the player's x and y Euler angles but keeps this object's own z, so the tilt set
        // in HatRottingM survives.
        Vector3 PlayRot = PlayerS.transform.rotation.eulerAngles;

        if (transform.rotation.eulerAngles.y != PlayRot.y)
        {
            transform.rotation = Quaternion.Euler(PlayRot.x, PlayRot.y, transform.rotation.eulerAngles.z);
        }
    }

    void MakeAnimPlayM()
    {
        MakeAminatorPlayM(FrontAnims[PlayingAnim].Text);
    }
    /// <summary>
    /// A new clip starts at the frame index the animator is currently on, so switching clips keeps
    /// the animation's timing instead of restarting it.
    /// </summary>
    void MakeAminatorPlayM(string Anim)
    {
        bool Playing = Minator.IsPlaying(Anim);      

        if (!Playing)
        {
            int PlayFrame = Minator.CurrentFrame;
            Minator.PlayFromFrame(Anim, PlayFrame);
        }
    }

    void MakeFaceM()
    {
        Manager.MakeFacingM(ref FacingDirection, PooserState);
    }

    void SizerM()
    {
        // Attacking uses SideSizer even when facing front or back. Otherwise front and back
        // facings use FrontSizer, and side facings always use SideSizer.
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:

                if (CurrState == Staters.BombTracking || CurrState == Staters.DieTracking)
                {
                    SizeLerperM(SideSizer);
                }
                else
                {
                    SizeLerperM(FrontSizer);
                }

                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:

                SizeLerperM(SideSizer);

                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:

                SizeLerperM(SideSizer);

                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:

                if (CurrState == Staters.BombTracking || CurrState == Staters.DieTracking)
                {
                    SizeLerperM(SideSizer);
                }
                else
                {
                    SizeLerperM(FrontSizer);
                }

                break;
        }
    }
    /// <summary>
    /// Moves 5% of the remaining distance each frame, so the easing depends on frame rate. Scale 1
    /// toward target 2 becomes 1.05, then 1.0975.
    /// </summary>
    void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 CurrVect = transform.localScale;

        if (CurrVect != FeedVect)
        {
            CurrVect = Vector3.Lerp(CurrVect, FeedVect, 5 * 0.01f);

            transform.localScale = CurrVect;
        }
    }

    void HatRottingM()
    {
        Vector3 CurrRot = transform.localRotation.eulerAngles;


        // While attacking, the hat tilts 12.5 degrees on z toward the unflipped or flipped side.
        // It also mirrors SpawnPoint so its local x is positive when unflipped and negative when
        // flipped, keeping spawns on the tilted side.
        if (CurrState == Staters.BombTracking || CurrState == Staters.DieTracking)
        {
            Vector3 HaterVect = SpawnPoint.transform.localPosition;

            if (Spritter.FlipX == false)
            {
                transform.localRotation = Quaternion.Euler(CurrRot.x, CurrRot.y, -12.5f);

                if (HaterVect.x < 0)
                    SpawnPoint.transform.localPosition = new Vector3(-HaterVect.x, HaterVect.y, HaterVect.z);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(CurrRot.x, CurrRot.y, 12.5f);

                if(HaterVect.x > 0)
                    SpawnPoint.transform.localPosition = new Vector3(-HaterVect.x, HaterVect.y, HaterVect.z);
            }

        }
        else
        {
            // Outside the attack states the z tilt is reset to zero each frame.
            transform.localRotation = Quaternion.Euler(CurrRot.x, CurrRot.y, 0);
        }
    }

    /// <summary>
    /// Switches the floater mode at once: Glitched gets NoFloat, while Idle and both attack states
    /// get Idle. Ending has no case.
    /// </summary>
    void FLoaterFloatM()
    {
        switch (CurrState)
        {
            case Staters.Idle:

                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
            case Staters.Glitched:

                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
            case Staters.BombTracking:

                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
            case Staters.DieTracking:

                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
        }
    }
}
