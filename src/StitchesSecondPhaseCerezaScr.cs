/*
 * Runs a boss-fight character through a state machine that advances once per frame from Update. It
 * waits for the player to interact, then repeats a cycle: rise to the top, wait a random time,
 * drop at a random x, walk to a randomly drawn inactive bomb, and activate it. Once every bomb
 * object is active, it waits until each bomb script reports IdleOn. It then falls next to the
 * player, who is switched to Interacting, and reports the landing to the fight manager. Tuning
 * numbers come from Values by index, and the tk2d AnimationCompleted callback ends the Landing and
 * PlacingBomb states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class StitchesSecondPhaseCerezaScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Values indices: 2 is ground y, 6 ground z, 3 and 4 the random x range, 5 the top y, 7 the
    /// airborne z, 8 rise speed, 11 fall speed, 12 walk speed, 13 the x tolerance at a bomb, 14 the
    /// x offset from the player for the last fall, 9 and 10 the top-wait range. Entries 0 and 1 are
    /// overwritten at runtime with times.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    public MrStitchesFightManagerScr Manager;
    public MrShadowManagerScr ShadowManager;
    public GameObject TalkIcon;
    public Component LeftDuster;
    public Component RightDuster;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    BoxCollider BoxerBox;
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// True while a Player-tagged collider overlaps this trigger; AwaitingPlayerM uses it to show
    /// the talk icon and allow interaction.
    /// </summary>
    bool PlayerHere;

    public GameObject[] Bombs;

    /// <summary>
    /// Filled in Start so BombsScrs[i] is the script on Bombs[i]; both arrays share
    /// CurrBombSelection, so they must keep the same length and order.
    /// </summary>
    public StitchesBombScr[] BombsScrs;
    int CurrBombSelection;

    public enum Staters
    {
        AwaitingPlayer,
        FirstTalking,
        Rising,
        TopWaiting,
        Descending,
        MovingToBomb,
        PlacingBomb,
        Landing,
        DoneWaiting,
        FinalFalling,
        FallTalking,
        Done,
    }
    /// <summary>
    /// FallTalking and Done have no case in UberM, so in those states this component does nothing
    /// each frame.
    /// </summary>
    public Staters CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Stay also raises the flag, so it becomes true even if the player was already inside before
    /// any Enter was reported.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == true)
        {
            PlayerHere = false;
        }
    }
    void Start()
    {
        ObjectPool.CreatePool<Component>(LeftDuster);
        ObjectPool.CreatePool<Component>(RightDuster);
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerHere = false;
        BoxerBox = GetComponent<BoxCollider>();
        BoxerBox.enabled = true;
        // Starts on the ground (y Values[2], z Values[6]) at a random x between Values[3] and
        // Values[4].
        transform.position = new Vector3(UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue), Values[2].ParamValue, Values[6].ParamValue);
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);

        BombsScrs = new StitchesBombScr[Bombs.Length];

        for (int i = 0; i < Bombs.Length; i++)
        {
            BombsScrs[i] = Bombs[i].GetComponent<StitchesBombScr>();
        }
        CurrState = Staters.AwaitingPlayer;
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.AwaitingPlayer:
                AwaitingPlayerM();
                break;
            case Staters.FirstTalking:
                FirstTalkingM();
                break;
            case Staters.Rising:
                RisingM();
                break;
            case Staters.TopWaiting:
                AtTopM();
                break;
            case Staters.Descending:
                DescendingM();
                break;
            case Staters.Landing:
                LandingM();
                break;
            case Staters.MovingToBomb:
                MovingToBombM();
                break;
            case Staters.PlacingBomb:
                BombPlacingM();
                break;
            case Staters.DoneWaiting:
                DoneWaitingM();
                break;
            case Staters.FinalFalling:
                FinalFallingM();
                break;
        }
    }
    void FinalFallingM()
    {
        // Same descent as DescendingM, but landing goes to MakeLandingM2, which ends the sequence
        // instead of starting another bomb walk.
        if (transform.position.y <= Values[2].ParamValue)
        {
            MakeLandingM2();
        }
        else
        {
            transform.Translate(Vector3.down * Values[11].ParamValue * Time.deltaTime);
            Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
        }
    }
    void MakeLandingM2()
    {
        DustSpawningM(Explore_Movement.Dusters.Both);
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        Spritter.FlipX = true;
        Vector3 PosStorer = transform.position;
        // Snaps to exact ground y and z, because the last frame of falling usually carries the
        // object below Values[2].
        transform.position = new Vector3(PosStorer.x, Values[2].ParamValue, Values[6].ParamValue);


        Manager.MakeCerezaFellDialog();

        CurrState = Staters.Done;
    }
    void DoneWaitingM()
    {
        // Checked every frame with no timeout, so this state lasts until every bomb script is
        // IdleOn.
        if (CheckIfAllBombsSetM() == true)
        {
            MakeFinalFallM();
        }

    }
    void MakeFinalFallM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Manager.MakeSecondPhaseCerezaWait();
        Vector3 ActPos = transform.position;
        // Keeps the current top height and sets x to the player's x plus Values[14]; e.g. a player
        // at x 3 with an offset of -0.5 gives a drop at x 2.5.
        transform.position = new Vector3(PlayerS.transform.position.x + Values[14].ParamValue, ActPos.y, ActPos.z);

        CurrState = Staters.FinalFalling;
    }
    /// <summary>
    /// Unlike AllBombsSetCheckerM, which looks at whether the bomb objects are active, this reads
    /// each script's state; an empty array gives true.
    /// </summary>
    bool CheckIfAllBombsSetM()
    {
        bool boolStorer = true;
        for (int i = 0; i < BombsScrs.Length; i++)
        {
            if (BombsScrs[i].CurrState != StitchesBombScr.Staters.IdleOn)
            {
                boolStorer = false;
                break;
            }
        }

        return boolStorer;
    }
    void BombPlacingM()
    {
        // Reassigned every frame while placing; when the placing animation completes,
        // BombPlacingDelgator marks the bomb and starts the next rise.
        Minator.AnimationCompleted = BombPlacingDelgator;
    }
    void BombPlacingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        BombsScrs[CurrBombSelection].CurrState = StitchesBombScr.Staters.IdleOff;

        MakeRisingM();
    }
    void MovingToBombM()
    {
        Vector3 OwnPos = transform.position;
        Vector3 BombPos = Bombs[CurrBombSelection].transform.position;

        // A band rather than an exact match, because each frame moves by Values[12] times
        // deltaTime; e.g. a bomb at x 2 with tolerance 0.1 accepts x from 1.9 to 2.1.
        if (OwnPos.x >= BombPos.x - Values[13].ParamValue && OwnPos.x <= BombPos.x + Values[13].ParamValue)
        {
            MakeBombArriveM();
        }
        else
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
            // At or right of the bomb, the character walks left with FlipX true; otherwise it
            // walks right with FlipX false.
            if (OwnPos.x >= BombPos.x)
            {
                Spritter.FlipX = true;
                transform.Translate(-transform.right * Values[12].ParamValue * Time.deltaTime);
            }
            else
            {
                Spritter.FlipX = false;
                transform.Translate(transform.right * Values[12].ParamValue * Time.deltaTime);
            }
        }
    }
    void MakeBombArriveM()
    {
        Vector3 OwnPos = transform.position;
        Vector3 BombPos = Bombs[CurrBombSelection].transform.position;

        transform.position = new Vector3(BombPos.x, OwnPos.y, OwnPos.z);
        Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[2].Clip);
        // The bomb is now active, so AllBombsSetCheckerM counts it and BombChoosingM redraws if it
        // comes up again.
        Bombs[CurrBombSelection].SetActive(true);

        CurrState = Staters.PlacingBomb;
    }
    void LandingM()
    {
        // LandingDelgator switches to MovingToBomb when the landing animation finishes.
        Minator.AnimationCompleted = LandingDelgator;
    }
    void LandingDelgator(tk2dSpriteAnimator Aminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrState = Staters.MovingToBomb;
    }
    void DescendingM()
    {
        if (transform.position.y <= Values[2].ParamValue)
        {
            MakeLandingM();
        }
        else
        {
            transform.Translate(Vector3.down * Values[11].ParamValue * Time.deltaTime);
            Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
        }
    }
    void MakeLandingM()
    {
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[1].Clip);
        DustSpawningM(Explore_Movement.Dusters.Both);
        Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);
        Vector3 PosStorer = transform.position;
        transform.position = new Vector3(PosStorer.x, Values[2].ParamValue, Values[6].ParamValue);


        CurrState = Staters.Landing;
    }
    void AtTopM()
    {
        // Values[0] is the deadline that MakeAtTopM set.
        if (Time.time > Values[0].ParamValue)
        {
            MakeDescendingM();
        }
    }
    void MakeDescendingM()
    {
        // With every bomb object active there is nothing left to place, so the character stays at
        // the top in DoneWaiting.
        if (AllBombsSetCheckerM() == true)
        {
            CurrState = Staters.DoneWaiting;
        }
        else
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
            Vector3 ActPos = transform.position;
            transform.position = new Vector3(UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue), ActPos.y, ActPos.z);

            // If this returns false, the state stays TopWaiting, and because the deadline has
            // passed, the next frame tries again with a new x and a new bomb draw.
            if (BombChoosingM() == true)
            {
                CurrState = Staters.Descending;
            }
        }
    }
    bool AllBombsSetCheckerM()
    {
        bool boolStorer = true;

        for (int i = 0; i < Bombs.Length; i++)
        {
            if (Bombs[i].activeInHierarchy == false)
            {
                boolStorer = false;
                break;
            }
        }

        return boolStorer;
    }
    /// <summary>
    /// Draws an index and, if that bomb is already active, draws again recursively;
    /// CurrBombSelection keeps the last draw, and the result reflects only the first draw at this
    /// level.
    /// </summary>
    bool BombChoosingM()
    {
        bool boolstorer = false;

        CurrBombSelection = Trackingtong.RandomizerMethod(Bombs.Length, 0, 2000 * Bombs.Length, 0);

        if (Bombs[CurrBombSelection].activeInHierarchy == true)
        {
            BombChoosingM();
        }
        else
        {
            boolstorer = true;
        }

        return boolstorer;
    }
    void RisingM()
    {
        if (transform.position.y > Values[5].ParamValue)
        {
            MakeAtTopM();
        }
        else
        {
            transform.Translate(Vector3.up * Values[8].ParamValue * Time.deltaTime);
            if (Trackingtong.MakeAnimPlay2(Minator, Anims[1].Text) == false)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
            }
        }
    }
    void MakeAtTopM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        float TimeStorer = Time.time;
        Values[1].ParamValue = TimeStorer;
        // Values[1] takes the current time and Values[0] that time plus a random Values[9] to
        // Values[10]; e.g. at time 12 with a range of 2 to 4, the descent starts between 14 and
        // 16.
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);

        CurrState = Staters.TopWaiting;

    }
    void FirstTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        // Rising starts only once the fight manager reaches SecondPhase; until then the shadow's
        // stalking is reset on every frame it is not BackIdling.
        if (Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            MakeRisingM();
        }
        else
        {
            if (ShadowManager.StalkMode != MrShadowManagerScr.StalkingModes.BackIdling)
            { ShadowManager.StalkResetM(); }
        }
    }
    void MakeRisingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
        DustSpawningM(Explore_Movement.Dusters.Both);
        Vector3 PosStorer = transform.position;
        // Moves to the airborne z Values[7]; both landings restore z Values[6].
        transform.position = new Vector3(PosStorer.x, PosStorer.y, Values[7].ParamValue);
        CurrState = Staters.Rising;
    }
    void AwaitingPlayerM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        if (PlayerHere == true)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer) == true)
            {
                Manager.Phase2CerezaFinderMaker();
                // The trigger is switched off once the interaction starts and is not re-enabled in
                // this class, so PlayerHere no longer changes.
                BoxerBox.enabled = false;
                // Faces the player: FlipX is false when the player is at or to the right.
                if (PlayerS.transform.position.x >= transform.position.x)
                {
                    Spritter.FlipX = false;
                }
                else
                {
                    Spritter.FlipX = true;
                }
                CurrState = Staters.FirstTalking;
            }
        }
    }
    void DustSpawningM(Explore_Movement.Dusters Duster)
    {
        Vector3 LeftOffset;
        LeftOffset = new Vector3();
        Vector3 RightOffset;
        RightOffset = new Vector3();
        // Offsets mirror with facing: unflipped, left dust spawns 0.0923 left and right dust 0.04
        // right of this object, flipped the distances swap, and both sit 0.034 below.
        if (Spritter.FlipX == false)
        {
            LeftOffset = new Vector3(-0.0923f, -0.034f, 0f);
            RightOffset = new Vector3(0.04f, -0.034f, 0f);
        }
        else
        {
            LeftOffset = new Vector3(-0.04f, -0.034f, 0f);
            RightOffset = new Vector3(0.0923f, -0.034f, 0f);
        }
        switch (Duster)
        {
            case Explore_Movement.Dusters.LeftDust:
                ObjectPool.Spawn(LeftDuster, transform.position + LeftOffset);
                break;
            case Explore_Movement.Dusters.RightDust:
                ObjectPool.Spawn(RightDuster, transform.position + RightOffset);
                break;
            case Explore_Movement.Dusters.Both:
                ObjectPool.Spawn(LeftDuster, transform.position + LeftOffset);
                ObjectPool.Spawn(RightDuster, transform.position + RightOffset);
                break;
        }
    }
    /// <summary>
    /// Public; switches every bomb script to Exploding regardless of its current state.
    /// </summary>
    public void ExplodeThemFokas()
    {
        foreach (StitchesBombScr Hokus in BombsScrs)
        {
            Hokus.CurrState = StitchesBombScr.Staters.Exploding;
        }
    }
}
