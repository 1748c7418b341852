/*
 * Runs the shadow figures that appear around the player as a per-frame state machine: Update
 * dispatches on CurrState, and while stalking, StalkingM dispatches on StalkMode. StalkResetM puts
 * MrBack back to idling for a random span. When that span ends, MakeCheckerM builds a sequence of
 * centre or pillar spots in TurnOns, and the checker methods show them one at a time through
 * Counter before resetting again. A jump that lands, or a player who stays inside one horizontal
 * band, interrupts with a single apparition at the nearest spot. MakeJumpScareM, called from
 * outside, leads through PreScaring to full-screen images drawn in OnGUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class MrShadowManagerScr : MonoBehaviour
{
    /// <summary>
    /// Read for the current fight phase, and through Phase2Cereza for the bomb states that set the
    /// idle timing in StalkResetM.
    /// </summary>
    public MrStitchesFightManagerScr Manager;

    #region Variables

    /// <summary>
    /// Movement script on MrBack; StalkResetM flips or forces its MovingMode and EndTheStalkM pins
    /// it to KeepingNear.
    /// </summary>
    private MrShadowBackPatrolScr BackPatrollerScr;

    /// <summary>
    /// This class only ever assigns MrBack to CurrMrShadow.
    /// </summary>
    public enum MrShadows
    {
        MrBack,
        MrsCenter,
        MrsPillar
    }

    public GameObject MrBack;
    /// <summary>
    /// Its child particle systems are collected in Start and played when a pillar checker starts.
    /// </summary>
    public GameObject ColumPartsAnchor;
    private ParticleSystem[] ColumParticlers;
    /// <summary>
    /// Its child particle systems are collected in Start and played when a centre checker starts.
    /// </summary>
    public GameObject MiddlePartsAnchor;
    private ParticleSystem[] MiddleParticlers;
    public GameObject[] MrsCenters;
    /// <summary>
    /// The row pillar builders index MrsLeftPillars and MrsRightPillars with the same index, so the
    /// right array must be at least as long as the left.
    /// </summary>
    public GameObject[] MrsLeftPillars;
    public GameObject[] MrsRightPillars;
    /// <summary>
    /// Filled by reference in Start; every stalk mode reads its position.
    /// </summary>
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    //shadow, player finding
    private float Tir;

    //jump scare
    private Texture2D[] SelectedScare;

    /// <summary>
    /// Ending is entered only through EndTheStalkM, and UberM does nothing in it, so the stalker
    /// stays frozen there.
    /// </summary>
    public Staters CurrState;
    public enum Staters
    {
        ShowingMrBack,
        Stalking,
        Ending
    }

    public MrShadows CurrMrShadow;

    /// <summary>
    /// The row and random checker modes share the same step methods and differ only in how TurnOns
    /// was built.
    /// </summary>
    public StalkingModes StalkMode;
    public enum StalkingModes
    {
        BackIdling,
        RandomCentersChecker,
        RowCentersChecker,
        RandomPillarsChecker,
        RowPillarsChecker,
        SingleChecking,
        Scaring,
        PreScaring
    }

    /// <summary>
    /// Tuning and timing slots read by fixed index. Indices 0, 1, 21 and 25 are also written at
    /// runtime as deadlines or an anchor, so the list doubles as state. Indices up to 27 are read
    /// with no count check, while index 28 is read only when it exists.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// One entry is picked per scare, and its ScareImages become the frames drawn in OnGUI; the
    /// list must not be empty when a scare starts.
    /// </summary>
    public List<JumpScareBuilder> JumpScares = new List<JumpScareBuilder>();
    public List<AudioClipsBuilder> ScareSounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Sounds[0] plays with the countdown and Sounds[1] is looped once a scare lands, so at least
    /// two entries are needed.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// The spots the current checker shows one at a time; Counter is the index of the one now
    /// active.
    /// </summary>
    private GameObject[] TurnOns;
    /// <summary>
    /// Also serves as the frame index into SelectedScare while scaring. Each builder reads
    /// TurnOns[Counter] right away, so it must be 0 then, which MakeCheckerM ensures.
    /// </summary>
    private int Counter;
    private bool CounterAnnounce;
    private int SelectedScarer;

    //booleanCounter
    private bool ScaredOnce;

    //sound jumpscare
    private bool SoundedScare;

    //advanced checker booleanCounter
    private bool Jumped;
    private bool AirScared;
    private bool DidCenterChecks;
    private bool DidPillarChecks;
    /// <summary>
    /// Set by StalkResetM; together with ScaredOnce it arms the lingering check in
    /// StillPlayerFindingM.
    /// </summary>
    private bool ResettedOnce;


    //card time
    public bool Counted1;
    /// <summary>
    /// These flags mark which countdown numbers have been shown in the current idle span;
    /// StalkResetM and an interaction near the end of the span clear them.
    /// </summary>
    public bool Counted2;
    public bool Counted3;

    //playertrackingfunctions
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    #endregion

    #region Predefined Functions

    /// <summary>
    /// MrBack starts free-moving and the state starts at ShowingMrBack, which the first Update
    /// turns into a full StalkResetM. PlayerS must be found here, because GetComponent is called on
    /// it straight after.
    /// </summary>
    void Start()
    {
        ColumParticlers = ColumPartsAnchor.GetComponentsInChildren<ParticleSystem>();
        MiddleParticlers = MiddlePartsAnchor.GetComponentsInChildren<ParticleSystem>();
        BackPatrollerScr = MrBack.GetComponent<MrShadowBackPatrolScr>();
        BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.FreeMoving;
        MrBack.SetActive(true);
        CurrMrShadow = MrShadows.MrBack;
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        CurrState = Staters.ShowingMrBack;

    }

    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Draws only in the Scaring stalk mode. GUI.depth 0 puts the image in front of OnGUI output
    /// from scripts with a higher depth.
    /// </summary>
    void OnGUI()
    {
        if(CurrState == Staters.Stalking)
        {
            if (StalkMode == StalkingModes.Scaring)
            {
                GUI.depth = 0;
                // PreScaringM sets Counter to 0 before switching to Scaring, so the first frame
                // drawn is SelectedScare[0].
                GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), SelectedScare[Counter]);

            }
        }
    }
  
    #endregion

    #region Mode Functions

    /// <summary>
    /// ShowingMrBack lasts one frame, because StalkResetM always leaves CurrState at Stalking.
    /// </summary>
    private void UberM()
    {
        switch (CurrState)
        {
            default:
                break;
            case Staters.ShowingMrBack:
                ShowingBackM();
                break;
            case Staters.Stalking:
                StalkingM();
                break;
            case Staters.Ending:

                break;
        }
    }



    //stalking modes
    private void StalkingM()
    {
        // Every stalk-mode method compares against this frame timestamp and adds its delays to it.
        Tir = Time.time;
        // Runs before the mode switch, so a lingering player can replace any current mode,
        // other than PreScaring and Scaring, with a single apparition.
        StillPlayerFindingM();

        switch (StalkMode)
        {
            default:
                break;
            case StalkingModes.BackIdling:
                BackIdlingM();
                // Only idling and the checker modes listen for jumps; a single apparition or a
                // scare ignores them.
                JumpDetectionM();
                break;
            case StalkingModes.SingleChecking:
                SingleStalkM();
                break;
            case StalkingModes.PreScaring:
                PreScaringM();
                break;
            case StalkingModes.Scaring:
                JumpScaringM();
                break;
            case StalkingModes.RandomCentersChecker:
                RandomCentersCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RandomPillarsChecker:
                RandomPillarsCheckerM();
                JumpDetectionM();
                break;
            // The row modes reuse the random-mode steppers, which read the same interval slots
            // that the row builders used.
            case StalkingModes.RowCentersChecker:
                RandomCentersCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RowPillarsChecker:
                RandomPillarsCheckerM();
                JumpDetectionM();
                break;
        }

    }

    /// <summary>
    /// Watches for a player who stays inside a horizontal band. Values[21] is the band's centre x
    /// and Values[22] its half-width. Leaving the band re-centres it on the player and pushes the
    /// deadline Values[25] to a random Values[23] to Values[24] seconds ahead. Staying until that
    /// deadline passes triggers MakeSingleStalkM and re-arms the deadline. Example: with centre 10
    /// and half-width 2, a player at 11.5 counts as staying, while a player at 12.5 moves the
    /// centre to 12.5.
    /// </summary>
    private void StillPlayerFindingM()
    {
        // Inactive until the first reset and the first finished scare, and suspended while a scare
        // is pending or running.
        if(ResettedOnce && ScaredOnce && StalkMode != StalkingModes.PreScaring && StalkMode != StalkingModes.Scaring)
        {
            if (PlayerS.transform.position.x >= Values[21].ParamValue - Values[22].ParamValue
                        && PlayerS.transform.position.x <= Values[21].ParamValue + Values[22].ParamValue) //same tile, counts down
            {
                if (Time.time > Values[25].ParamValue) //check interval
                {
                    Values[25].ParamValue = Tir + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
                    MakeSingleStalkM();
                }
            }
            else //farther than range
            {
                Values[21].ParamValue = PlayerS.transform.position.x;
                Values[25].ParamValue = Tir + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
            }

        }
    }

    private void PreAppearCounterM()
    {
        if(StalkMode == StalkingModes.BackIdling)
        {
            if (!CounterAnnounce)
            {
                if (Tir > Values[0].ParamValue - 3)
                {
                    Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                    CounterAnnounce = true;
                }

            }

        }
        else
        {
            if (CounterAnnounce) { CounterAnnounce = false; }
        }

    }
    /// <summary>
    /// Waits out the delay set by MakeJumpScareM, then starts the scare. Values[0] becomes the
    /// scare's end, Values[15] seconds on, and Values[1] the first frame change, Values[16] seconds
    /// on.
    /// </summary>
    private void PreScaringM()
    {
        if(Tir > Values[0].ParamValue)
        {
            Counter = 0;

            Values[0].ParamValue = Tir + Values[15].ParamValue;
            Values[1].ParamValue = Tir + Values[16].ParamValue;
            // The result indexes JumpScares, so an empty list cannot be used here.
            SelectedScarer = Trackingtong.RandomizerMethod(JumpScares.Count, 0, 4000 * JumpScares.Count);
            SelectedScare = JumpScares[SelectedScarer].ScareImages;
            // Cleared so that the damage and sounds in JumpScaringM fire once per scare.
            SoundedScare = false;

            StalkMode = StalkingModes.Scaring;
        }
    }
    /// <summary>
    /// Ends the scare once Values[0] passes. Until then, each time Values[1] passes, it moves to
    /// the next image, wraps to 0 after the last, and reschedules Values[1]. With three images,
    /// Counter runs 1, 2, 0, 1 at successive changes. Damage, the frighten roll and the sounds
    /// happen at the first frame change, not when the scare begins.
    /// </summary>
    private void JumpScaringM()
    {
        if (Tir > Values[0].ParamValue) //Jump scare duration up
        {
            // Re-arms the lingering check from now, so it cannot fire on the frame right after the
            // scare.
            Values[25].ParamValue = Time.time + Random.Range(Values[23].ParamValue, Values[24].ParamValue);
            ScaredOnce = true;
            if (!Explorer.GroundBelow)
            {
                AirScared = true;
            }
            Trackingtong.StopLoopedInSecondary(); //Before removing player from special states to stop Running Sounds
            // Hands control back to the player, undoing the Interacting state set by
            // MakeJumpScareM.
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            
            StalkResetM();
        }
        else if (Tir >= Values[1].ParamValue)
        {
            if (Counter < SelectedScare.Length - 1)
            {
                Counter++;
            }
            else
            {
                Counter = 0;
            }

            if (!SoundedScare)
            {
                // Values[19] is rounded to whole health points, and Values[20] is rounded before
                // it is passed as the percentage to CheckIfPercentTrueM.
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[19].ParamValue);
                if (Trackingtong.CheckIfPercentTrueM(Mathf.RoundToInt(Values[20].ParamValue)))
                {
                    Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Frightened);
                }
                if(ScareSounds.Count > 0)
                {
                    Trackingtong.PlayOneShotOnSecondary(ScareSounds[(Trackingtong.RandomizerMethod(ScareSounds.Count, 0, ScareSounds.Count * 2000))].Clip);
                }
                Trackingtong.PlayLoopedInSecondary(Sounds[1].Clip);

                SoundedScare = true;
            }
            Values[1].ParamValue = Tir + Values[16].ParamValue;
        }
    }
    /// <summary>
    /// Each time Values[0] passes, it hides the current pillar, moves to the next one and waits a
    /// random Values[11] to Values[12] seconds. After the last pillar it hides that one and resets
    /// to idling. While the player is in the Other state, a pillar within Values[18] of the player
    /// on x stays hidden for that step, though the timer still advances.
    /// </summary>
    private void RandomPillarsCheckerM()
    {
        if (Tir > Values[0].ParamValue)
        {
            if (Counter < TurnOns.Length - 1) //not last one
            {
                TurnOns[Counter].SetActive(false);
                Counter++;
                if (Explorer.Over_State == Explore_Movement.Player_States.Other)
                {
                    Vector3 PlayerPos = PlayerS.transform.position;
                    Vector3 PillarPos = TurnOns[Counter].transform.position;
                    if (!(PlayerPos.x >= PillarPos.x - Values[18].ParamValue 
                        && PlayerPos.x <= PillarPos.x + Values[18].ParamValue))
                    {
                        TurnOns[Counter].SetActive(true);
                    }    
                }
                else
                {
                    TurnOns[Counter].SetActive(true);
                }

                Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
            }
            else //last one
            {
                TurnOns[Counter].SetActive(false);
                StalkResetM();
            }
        }
    }

    /// <summary>
    /// Same stepping as the pillar checker, but with the Values[7] to Values[8] interval and no
    /// skip near the player. With three entries, entry 0 is shown at build time, the steps show 1
    /// and then 2, and the next step hides 2 and resets.
    /// </summary>
    private void RandomCentersCheckerM()
    {
        if (Tir > Values[0].ParamValue)
        {
            if (Counter < TurnOns.Length - 1) //not last one
            {
                TurnOns[Counter].SetActive(false);
                Counter++;
                TurnOns[Counter].SetActive(true);

                Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            }
            else //last one
            {
                TurnOns[Counter].SetActive(false);
                StalkResetM();
            }
        }
    }
    /// <summary>
    /// Holds the single apparition until the deadline that MakeSingleStalkM set Values[4] seconds
    /// ahead, then returns to idling.
    /// </summary>
    private void SingleStalkM()
    {
        if(Tir >  Values[0].ParamValue)
        {
            StalkResetM();
        }


    }

    //Advanced Checker
    private void JumpDetectionM()
    {
        // A jump counts when the player is airborne while exploring. If Values has a 29th entry,
        // it counts only once the player's y reaches Values[28]. The apparition appears on the
        // first grounded frame after that.
        if (!Jumped)
        {
            if(Explorer.Over_State == Explore_Movement.Player_States.Exploring 
                && Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                if(Values.Count < 29)
                {
                    Jumped = true;
                }
                else
                {
                    if(PlayerS.transform.position.y >= Values[28].ParamValue)
                    {
                        Jumped = true;
                    }
                }
                

            }

        }
        else //nonJump chceks
        {
            if (Explorer.Over_State == Explore_Movement.Player_States.Exploring
                && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                MakeSingleStalkM();
                Jumped = false;
            }
        }
    }

    private void RunningDetectionM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring
            && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            if (Explorer.Animatrix.IsPlaying(Explorer.Anims[18].Text) || Explorer.Animatrix.IsPlaying(Explorer.Anims[19].Text))
            {
                MakeSingleStalkM();
            }
        }
    }

    /// <summary>
    /// Finds the spot nearest the player among the centres and both pillar arrays, using 2D
    /// distance that ignores z. It then hides everything, shows that spot and holds it for
    /// Values[4] seconds in SingleChecking. The comparison is strict, so on a tie the spot found
    /// first wins, and centres are searched first.
    /// </summary>
    private void MakeSingleStalkM()
    {
        Vector2 PlayerPos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        // Starts empty, so nothing is activated if no spot lies within 1000 units.
        GameObject CloserAwy = null;
        float DistanceArray = 0;
        DistanceArray = 1000f;
        float NewDistance = 0;

        foreach (GameObject Obj in MrsCenters)
        {
            NewDistance = Vector2.Distance(new Vector2(Obj.transform.position.x, Obj.transform.position.y), PlayerPos);
            if (NewDistance < DistanceArray)
            {
                CloserAwy = Obj;
                DistanceArray = NewDistance;
            }
        }

        foreach (GameObject Obj in MrsLeftPillars)
        {
            NewDistance = Vector2.Distance(new Vector2(Obj.transform.position.x, Obj.transform.position.y), PlayerPos);
            if (NewDistance < DistanceArray)
            {
                CloserAwy = Obj;
                DistanceArray = NewDistance;
            }
        }

        foreach (GameObject Obj in MrsRightPillars)
        {
            NewDistance = Vector2.Distance(new Vector2(Obj.transform.position.x, Obj.transform.position.y), PlayerPos);
            if (NewDistance < DistanceArray)
            {
                CloserAwy = Obj;
                DistanceArray = NewDistance;
            }
        }

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        Values[0].ParamValue = Tir + Values[4].ParamValue;
        if (CloserAwy != null)
        {
            CloserAwy.SetActive(true);
        }
        StalkMode = StalkingModes.SingleChecking;
    }

    /// <summary>
    /// Counts down to Values[0]. At 3, 2 and 1 seconds left it shows the matching number, with a
    /// sound at 3; once the deadline passes it starts a checker. If the player is Interacting with
    /// under 3 seconds left, the flags are cleared and the deadline moves to 4 seconds from now, so
    /// the count starts again after the interaction.
    /// </summary>
    private void BackIdlingM()
    {
        if (Tir > Values[0].ParamValue)
        {
            MakeCheckerM();
        }
        else
        {
            float Remaining = Values[0].ParamValue - Tir;
            if (Explorer.Over_State == Explore_Movement.Player_States.Interacting)
            {
                if (Remaining < 3f)
                {
                    Counted1 = false;
                    Counted2 = false;
                    Counted3 = false;
                    Values[0].ParamValue = Time.time + 4f;
                }
            }
            else
            {
                if (CheckMainderM(ref Counted3, Remaining, 3f))
                {
                    Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                    Trackingtong.MakeScaryNumbers(PlayerS, "3");
                }
                // The checks run from 3 down and each one sets its flag first, so an idle span
                // that starts with under a second left shows all three numbers in the same frame.
                if (CheckMainderM(ref Counted2, Remaining, 2f) && Counted3)
                {
                    Trackingtong.MakeScaryNumbers(PlayerS, "2");
                }
                if (CheckMainderM(ref Counted1, Remaining, 1f) && Counted2)
                {
                    Trackingtong.MakeScaryNumbers(PlayerS, "1");
                }
            }
        }
    }
   

    //Math
    private bool CheckMainderM(ref bool Booler, float Mainder, float Thresh)
    {
        // Returns true only on the first call where Mainder is at or below Thresh, and latches
        // Booler so later calls return false until the flag is cleared.
        bool Answ = false;
        if (!Booler)
        {
            if (Mainder <= Thresh)
            {
                Answ = true;
                Booler = true;
            }
        }

        return Answ;
    }
    #endregion


    #region State Functions
    private void ShowingBackM()
    {
        if(Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            StalkResetM();
        }
        StalkResetM();
    }
    #endregion

    #region AppearStyle Functions

    /// <summary>
    /// Puts MrBack back to idling. It clears the countdown, picks the next idle deadline and sets
    /// MrBack's patrol mode. If MrBack was hidden, it also hides every spot, stops both particle
    /// groups and shows MrBack. Every checker, single apparition and scare ends here, and being
    /// public it can also be called from other scripts.
    /// </summary>
    public void StalkResetM()
    {
        ResettedOnce = true;
        Counted1 = false;
        Counted2 = false;
        Counted3 = false;

        StalkMode = StalkingModes.BackIdling;
        CurrMrShadow = MrShadows.MrBack;
        Tir = Time.time;

        bool ChaosType = false;
        int CountOn = 0;
        // Counts bombs in IdleOn; at least half on, by integer division, selects the chaos timing.
        // With 7 bombs, 3 on is enough since 7/2 is 3, and an empty bomb array also counts because
        // 0 >= 0.
        for(int Yy = 0; Yy < Manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().BombsScrs.Length; Yy++)
        {
            if (Manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().BombsScrs[Yy].CurrState == StitchesBombScr.Staters.IdleOn)
            {
                CountOn++;
            }
        }
        if(CountOn >= (Manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>().BombsScrs.Length/2))
        {
            ChaosType = true;
        }
        if (!ChaosType)
        {
            Values[0].ParamValue = Tir + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
            // Outside chaos the patrol mode alternates between FreeMoving and KeepingNear on each
            // reset; any other mode is left unchanged.
            switch(BackPatrollerScr.MovingMode)
            {
                case MrShadowBackPatrolScr.MoveTypes.FreeMoving:
                    BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
                    break;
                case MrShadowBackPatrolScr.MoveTypes.KeepingNear:
                    BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.FreeMoving;
                    break;
            }
        }
        else
        {
            // The idle span is the usual Values[2] to Values[3] range multiplied by a random
            // Values[26] to Values[27] factor. For example, 4 seconds times 0.5 gives 2.
            Values[0].ParamValue = Tir + Random.Range(Values[2].ParamValue, Values[3].ParamValue) * Random.Range(Values[26].ParamValue, Values[27].ParamValue);
            BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
        }

        // This cleanup runs only when MrBack is hidden, which every builder and MakeSingleStalkM
        // arrange when they show a spot.
        if (!MrBack.activeInHierarchy)
        {
            DisableArrays(MrsCenters);
            DisableArrays(MrsLeftPillars);
            DisableArrays(MrsRightPillars);
            MakeParticlersStopM(ColumParticlers);
            MakeParticlersStopM(MiddleParticlers);
            MrBack.SetActive(true);
        }
        CurrState = Staters.Stalking;
    }


    private void DisableArrays(GameObject[] ObjtsArr)
    {

        foreach (GameObject Obj in ObjtsArr)
        {
            Obj.SetActive(false);
        }
    }

    #endregion

    #region Particler Functions
    /// <summary>
    /// Null or empty arrays and null entries are skipped.
    /// </summary>
    private void MakeParticlersPlayM(ParticleSystem[] Playerts)
    {
        if (Playerts != null && Playerts.Length != 0)
        {
            for (int Tor = 0; Tor < Playerts.Length; Tor++)
            {
                if (Playerts[Tor] != null)
                {
                    Playerts[Tor].Play();
                }
            }
        }

    }

    private void MakeParticlersStopM(ParticleSystem[] Playerts)
    {
        if (Playerts != null && Playerts.Length != 0)
        {
            for (int Tor = 0; Tor < Playerts.Length; Tor++)
            {
                if (Playerts[Tor] != null)
                {
                    Playerts[Tor].Stop();
                }
            }
        }
    }
    #endregion

    #region independent
    /// <summary>
    /// Called from the pillar trigger. It locks the player in Interacting and schedules the scare
    /// Values[17] seconds later through PreScaring. Tir holds the time of the last stalking frame,
    /// so the delay counts from there.
    /// </summary>
    public void MakeJumpScareM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Values[0].ParamValue = Tir + Values[17].ParamValue;
        StalkMode = StalkingModes.PreScaring;
    }

    #endregion

    #region Checkers Functions


    /// <summary>
    /// First-phase centre row: every centre, in array order or reversed, is shown one at a time by
    /// RandomCentersCheckerM.
    /// </summary>
    private void MakeFullRowsCenterCheckerM()
    {

        List<GameObject> DirectionArregl = new List<GameObject>();
        List<GameObject> TurnOnList = new List<GameObject>();
        // 0 keeps array order and 1 reverses it.
        int DirectionIndicator = Trackingtong.RandomizerMethod(2, 0, 20000);

        switch (DirectionIndicator)
        {
            case 0: //top to bottom
                for (int Ko = 0; Ko < MrsCenters.Length; Ko++)
                {
                    DirectionArregl.Add(MrsCenters[Ko]);
                }
                break;
            case 1: //bottom to top
                for (int Ko = MrsCenters.Length - 1; Ko >= 0; Ko--)
                {
                    DirectionArregl.Add(MrsCenters[Ko]);
                }
                break;
        }

        Vector2 PlayerPos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        float ProximityThresh;
        ProximityThresh = Values[13].ParamValue;

        foreach (GameObject CurrentPotential in DirectionArregl) //loops
        {
            TurnOnList.Add(CurrentPotential);
        }

        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        TurnOns = TurnOnList.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowCentersChecker;

    }

    /// <summary>
    /// First-phase pillar row: for each row index the left or right pillar is picked at random, and
    /// the whole row is kept in left-array order.
    /// </summary>
    private void MakeFullRowPillarsCheckerM()
    {
        List<GameObject> DirectionArregl = new List<GameObject>();
        List<GameObject> TurnOnList = new List<GameObject>();
        int DirectionIndicator = Trackingtong.RandomizerMethod(2, 0, 20000);

        switch (DirectionIndicator)
        {
            case 0: //top to bottom
                for (int Ko = 0; Ko < MrsLeftPillars.Length; Ko++)
                {
                    if(Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        DirectionArregl.Add(MrsLeftPillars[Ko]);
                    }
                    else
                    {
                        DirectionArregl.Add(MrsRightPillars[Ko]);
                    }
                }
                break;
            case 1: //bottom to top
                for (int Ko = 0; Ko < MrsLeftPillars.Length; Ko++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        DirectionArregl.Add(MrsLeftPillars[Ko]);
                    }
                    else
                    {
                        DirectionArregl.Add(MrsRightPillars[Ko]);
                    }
                }
                break;
        }

        Vector2 PlayerPos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        float ProximityThresh;
        ProximityThresh = Values[14].ParamValue;

        foreach (GameObject CurrentPotential in DirectionArregl) //loops
        {
            TurnOnList.Add(CurrentPotential);
        }

        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        TurnOns = TurnOnList.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowPillarsChecker;
    }

    /// <summary>
    /// Second-phase pillar row. It is built like the full row, then culled to the pillars near the
    /// player.
    /// </summary>
    private void MakeRowPillarsCheckerM()
    {
        List<GameObject> RightOrLeft = new List<GameObject>();
        List<GameObject> CullTurnOnList = new List<GameObject>();
        int DirectionIndicator = Trackingtong.RandomizerMethod(2, 0, 20000);


        switch (DirectionIndicator)
        {
            case 0: //top to bottom
                for (int Ko = 0; Ko < MrsLeftPillars.Length; Ko++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        RightOrLeft.Add(MrsLeftPillars[Ko]);
                    }
                    else
                    {
                        RightOrLeft.Add(MrsRightPillars[Ko]);
                    }
                }
                break;
            case 1: //bottom to top
                for (int Ko = 0; Ko < MrsLeftPillars.Length; Ko++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        RightOrLeft.Add(MrsLeftPillars[Ko]);
                    }
                    else
                    {
                        RightOrLeft.Add(MrsRightPillars[Ko]);
                    }
                }
                break;
        }
        Vector2 PlayerPos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        float ProximityThresh;
        ProximityThresh = Values[14].ParamValue;

        // Keeps only pillars within Values[14] of the player. If none is that near, the whole row
        // is kept, since index Counter is read right after.
        foreach (GameObject CurrentPotential in RightOrLeft)
        {
            if (Vector2.Distance(new Vector2(CurrentPotential.transform.position.x, CurrentPotential.transform.position.y), PlayerPos) < ProximityThresh)
            {
                CullTurnOnList.Add(CurrentPotential);
            }
        }

        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        TurnOns = CullTurnOnList.Count > 0 ? CullTurnOnList.ToArray() : RightOrLeft.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowPillarsChecker;
    }

    /// <summary>
    /// Second-phase centre row, culled by Values[13] around the player; the cull keeps the chosen
    /// direction.
    /// </summary>
    private void MakeRowsCenterCheckerM()
    {

        List<GameObject> DirectionArregl = new List<GameObject>();
        List<GameObject> CullTurnOnList = new List<GameObject>();
        int DirectionIndicator = Trackingtong.RandomizerMethod(2, 0, 20000);

        switch (DirectionIndicator)
        {
            case 0: //top to bottom
                for (int Ko = 0; Ko < MrsCenters.Length; Ko++)
                {
                    DirectionArregl.Add(MrsCenters[Ko]);
                }
                break;
            case 1: //bottom to top
                for (int Ko = MrsCenters.Length - 1; Ko >= 0; Ko--)
                {
                    DirectionArregl.Add(MrsCenters[Ko]);
                }
                break;
        }

        Vector2 PlayerPos = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        float ProximityThresh;
        ProximityThresh = Values[13].ParamValue;

        // Keeps only centres within Values[13] of the player, or the whole row if none is that near.
        foreach (GameObject CurrentPotential in DirectionArregl)
        {
            if (Vector2.Distance(new Vector2(CurrentPotential.transform.position.x, CurrentPotential.transform.position.y), PlayerPos) < ProximityThresh)
            {
                CullTurnOnList.Add(CurrentPotential);
            }
        }

        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        TurnOns = CullTurnOnList.Count > 0 ? CullTurnOnList.ToArray() : DirectionArregl.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowCentersChecker;

    }

    /// <summary>
    /// Picks a random count between Values[9] and Values[10], rounded, of pillars from the combined
    /// right and left arrays. The pick is with replacement, so a pillar can repeat in the sequence.
    /// The count must round to at least 1, because TurnOns[0] is shown right away.
    /// </summary>
    private void MakeRandomPillarChecker()
    {
        List<GameObject> ChoiceList = new List<GameObject>();
        TurnOns = new GameObject[Mathf.RoundToInt(Random.Range(Values[9].ParamValue, Values[10].ParamValue))];

        for (int Ku = 0; Ku < MrsRightPillars.Length; Ku++)
        {
            ChoiceList.Add(MrsRightPillars[Ku]);
        }

        for (int Pt = 0; Pt < MrsLeftPillars.Length; Pt++)
        {
            ChoiceList.Add(MrsLeftPillars[Pt]);
        }

        for (int Bo = 0; Bo < TurnOns.Length; Bo++)
        {
            int Selectd = Trackingtong.RandomizerMethod(ChoiceList.Count, 0, ChoiceList.Count * 4000);
            TurnOns[Bo] = ChoiceList[Selectd];
        }

        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);

        StalkMode = StalkingModes.RandomPillarsChecker;

    }

    /// <summary>
    /// Same as the random pillar checker, but over the centres, with the count taken from Values[5]
    /// to Values[6] and the step interval from Values[7] to Values[8].
    /// </summary>
    private void MakeRandomCenterChecker()
    {
        TurnOns = new GameObject[Mathf.RoundToInt(Random.Range(Values[5].ParamValue, Values[6].ParamValue))];
        for (int Bo = 0; Bo < TurnOns.Length; Bo++)
        {
            int Selectd = Trackingtong.RandomizerMethod(MrsCenters.Length, 0, MrsCenters.Length * 4000);
            TurnOns[Bo] = MrsCenters[Selectd];
        }

        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);

        StalkMode = StalkingModes.RandomCentersChecker;
    }

    /// <summary>
    /// Chooses the checker that follows an idle span: in the second phase one of four, either
    /// culled rows or random picks, and otherwise a full centre or pillar row. Pillar checkers play
    /// the column particles and centre checkers the middle ones, and StalkResetM stops both.
    /// </summary>
    private void MakeCheckerM()
    {
        // Each builder shows TurnOns[Counter] straight away, so this makes every sequence start at
        // its first entry.
        Counter = 0;

        if(Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            
            int SelectedChaos = Trackingtong.RandomizerMethod(4, 0, 16000);
            switch (SelectedChaos)
            {
                default:
                    break;
                case 0:
                    MakeParticlersPlayM(ColumParticlers);
                    MakeRowPillarsCheckerM();
                    break;
                case 1:
                    MakeParticlersPlayM(MiddleParticlers);
                    MakeRowsCenterCheckerM();
                    break;
                case 2:
                    MakeParticlersPlayM(ColumParticlers);
                    MakeRandomPillarChecker();
                    break;
                case 3:
                    MakeParticlersPlayM(MiddleParticlers);
                    MakeRandomCenterChecker();
                    break;

            }

        }
        else
        {
            int SelectedChoice = Trackingtong.RandomizerMethod(2, 0, 16000);

            switch (SelectedChoice)
            {
                default:
                    break;
                case 0:
                    MakeParticlersPlayM(ColumParticlers);
                    MakeFullRowPillarsCheckerM();
                    break;
                case 1:
                    MakeParticlersPlayM(MiddleParticlers);
                    MakeFullRowsCenterCheckerM();
                    break;
            }
        }

    }
    #endregion

    #region Independent Functions

    /// <summary>
    /// Runs the same nearest-spot search as MakeSingleStalkM, but around a given position and
    /// without touching StalkMode or timers. It hides everything, then shows and returns the
    /// nearest spot. If no spot lies within 1000 units, it returns a newly created empty GameObject
    /// instead of null.
    /// </summary>
    public GameObject ActivateTheCloserOneOnCall(Vector3 BasePos)
    {
        Vector2 PlayerPos = new Vector2(BasePos.x, BasePos.y);
        GameObject CloserAwy = null;
        float DistanceArray = 0;
        DistanceArray = 1000f;
        float NewDistance = 0;


        foreach (GameObject Obj in MrsCenters)
        {
            NewDistance = Vector2.Distance(new Vector2(Obj.transform.position.x, Obj.transform.position.y), PlayerPos);
            if (NewDistance < DistanceArray)
            {
                CloserAwy = Obj;
                DistanceArray = NewDistance;
            }
        }

        foreach (GameObject Obj in MrsLeftPillars)
        {
            NewDistance = Vector2.Distance(new Vector2(Obj.transform.position.x, Obj.transform.position.y), PlayerPos);
            if (NewDistance < DistanceArray)
            {
                CloserAwy = Obj;
                DistanceArray = NewDistance;
            }
        }

        foreach (GameObject Obj in MrsRightPillars)
        {
            NewDistance = Vector2.Distance(new Vector2(Obj.transform.position.x, Obj.transform.position.y), PlayerPos);
            if (NewDistance < DistanceArray)
            {
                CloserAwy = Obj;
                DistanceArray = NewDistance;
            }
        }

        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);

        if (CloserAwy == null)
        {
            CloserAwy = new GameObject();
        }
        CloserAwy.SetActive(true);
        return CloserAwy;

    }

    /// <summary>
    /// Shows MrBack kept near, hides every spot and moves to Ending, where Update does nothing
    /// further.
    /// </summary>
    public void EndTheStalkM()
    {
        StalkMode = StalkingModes.BackIdling;
        CurrMrShadow = MrShadows.MrBack;
        BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;

        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        MrBack.SetActive(true);
        CurrState = Staters.Ending;
    }
    #endregion
}
