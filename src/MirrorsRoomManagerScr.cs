/*
 * Runs the haunted room as a per-frame state machine. It first waits until the player is found,
 * then lets the intro doppel object finish, then waits until MrHandy's candle burns. After that it
 * repeatedly fades the lowest-index undefeated NegaKids object in at a midpoint between lamps,
 * lets it chase and fight, and fades it out again. Lit lamps drive the pacing: each lit lamp marks
 * a square the player must leave, and the count of lit lamps caps how many kids may be defeated
 * before the next one spawns. Every frame, before the state step, it checks whether all lamps are
 * lit, and if so writes the cleared-room prefs and ends. The methods share Values, an indexed list
 * of tuning floats, so its order matters.
 */
using System.Collections.Generic;
using UnityEngine;

public class MirrorsRoomManagerScr : MonoBehaviour
{
    /// <summary>
    /// Each entry's PrefName and PrefValue pair is written to PlayerPrefs once every lamp is lit.
    /// </summary>
    public PrefsBuilderScript[] ClearedRoomPrefs;
    /// <summary>
    /// Index roles as the code uses them: 0 is the wait deadline, 1 the wait start time, 2 the wait
    /// length, 3 the half-size of the square around each lit lamp, 4 the SmoothDamp smooth time, 5
    /// the SmoothDamp velocity shared by every fade, and 6 the alpha a fade-in aims for. At least
    /// seven entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    public GameObject MrHandy;
    public MrHandyCharacterScript HandyScr;
    public GameObject DoppelObjt;
    public MirrorsRoomIntroDoppelManagerScr DoppelScr;
    public GameObject[] LampObjts;
    public GhostLampScript[] LampScrs;
    public GameObject LaughObject;
    /// <summary>
    /// Index into NegaKids and its parallel arrays. MakeFadeInM sets it to NegaKids.Length when no
    /// kid is left, and in that case it also sets the state to Done.
    /// </summary>
    public int ActiveKidNumber;
    public GameObject[] NegaKids;
    /// <summary>
    /// NegaSpritters, NegaScrs and NegaDefeats are parallel to NegaKids and are built in Start.
    /// </summary>
    tk2dSprite[] NegaSpritters;
    EnemyHealthPointsScript[] NegaScrs;
    public bool[] NegaDefeats;
    public Color NegaColor;
    /// <summary>
    /// Y height recorded before a fade-in; FadingNegaInM holds the kid at this height while it
    /// fades.
    /// </summary>
    public float PosYHolder;
    public Staters CurrState;
    public enum Staters
    {
        FindingPlayer, Doppeling, AwaitingFirstBella, AwaitingOutOfBounds, OutOfBoundsWaiting, FadingNegaIn, NegaChasing, NegaFighting, NegaFadingOut, DoneFading, Done
    }
    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Tolerance band around a target alpha. Fades aim past the target by this amount so that
    /// SmoothDamp enters the band in finite time.
    /// </summary>
    float FadeDetectOffset = 0.0075f;
    /// <summary>
    /// Every NegaKids entry needs a tk2dSprite and an EnemyHealthPointsScript, and every lamp needs
    /// a GhostLampScript. Each kid starts invisible, with NegaColor's rgb at alpha 0, its health
    /// script off and its object inactive.
    /// </summary>
    void Start()
    {
        DoppelScr = DoppelObjt.GetComponent<MirrorsRoomIntroDoppelManagerScr>();
        NegaSpritters = new tk2dSprite[NegaKids.Length];
        NegaScrs = new EnemyHealthPointsScript[NegaKids.Length];
        NegaDefeats = new bool[NegaKids.Length];
        for(int i = 0; i < NegaKids.Length; i++)
        {
            NegaSpritters[i] = NegaKids[i].GetComponent<tk2dSprite>();
            NegaScrs[i] = NegaKids[i].GetComponent<EnemyHealthPointsScript>();
            NegaDefeats[i] = false;
            NegaSpritters[i].color = new Color(NegaColor.r, NegaColor.g, NegaColor.b, 0f);
            NegaScrs[i].enabled = false;
            NegaKids[i].SetActive(false);
        }

        LampScrs = new GhostLampScript[LampObjts.Length];
        for(int i = 0; i < LampObjts.Length; i++)
        {
            LampScrs[i] = LampObjts[i].GetComponent<GhostLampScript>();
        }
        CurrState = Staters.FindingPlayer;
    }

    void Update()
    {
        UberM();
    }
    /// <summary>
    /// The completion check runs before the dispatch, so lighting the last lamp overrides whatever
    /// state was active in the same frame.
    /// </summary>
    void UberM()
    {
        DoneDetectingM();

        switch(CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM();
                break;
            case Staters.Doppeling:
                DoppelingM();
                break;
            case Staters.AwaitingFirstBella:
                AwaitingFirstBellaM();
                break;
            case Staters.AwaitingOutOfBounds:
                AwaitingOutOfBoundsM();
                break;
            case Staters.OutOfBoundsWaiting:
                OutOfBoundsWaitingM();
                break;
            case Staters.FadingNegaIn:
                FadingNegaInM();
                break;
            case Staters.NegaChasing:
                NegaChasingM();
                break;
            case Staters.NegaFighting:
                NegaFightingM();
                break;
            case Staters.NegaFadingOut:
                FadingNegaOutM();
                break;
            case Staters.DoneFading:
                DoneFadingNegaOutM();
                break;
            case Staters.Done:
                break;
        }
    }

    /// <summary>
    /// Skipped while finding the player or during the doppel intro. Once every lamp is Lit (also
    /// true when there are zero lamps), it enables LaughObject and writes the prefs. If any kid is
    /// still active in the hierarchy it picks DoneFading so that kid fades first; otherwise it
    /// picks Done. It also runs in DoneFading and Done, so the pref writes repeat every frame.
    /// </summary>
    void DoneDetectingM()
    {
        if(CurrState != Staters.Doppeling && CurrState != Staters.FindingPlayer)
        {
            bool DoneSearching = true;
            for(int i = 0; i < LampScrs.Length; i++)
            {
                if(LampScrs[i].CurrLampState != GhostLampScript.LampStates.On)
                {
                    DoneSearching = false;
                    break;
                }
            }
            if(DoneSearching)
            {
                Trackingtong.ObjectCheckEnabler(LaughObject);
                bool DoneDetecting = false;
                for(int i = 0; i < NegaKids.Length; i++)
                {
                    if(NegaKids[i] != null && NegaKids[i].activeInHierarchy)
                    {
                        ActiveKidNumber = i;
                        DoneDetecting = true;
                        break;
                    }
                }
                for(int i = 0; i < ClearedRoomPrefs.Length; i++)
                {
                    PlayerPrefs.SetInt(ClearedRoomPrefs[i].PrefName, ClearedRoomPrefs[i].PrefValue);
                }
                CurrState = DoneDetecting ? Staters.DoneFading : Staters.Done;
            }
        }
    }
    /// <summary>
    /// Fades the current kid to zero alpha, then sets Done.
    /// </summary>
    void DoneFadingNegaOutM()
    {
        NegaScrs[ActiveKidNumber].CanChase = false;
        NegaScrs[ActiveKidNumber].enabled = false;
        if(FadeSpritterToM(ref NegaSpritters[ActiveKidNumber], 0f))
        {
            NegaKids[ActiveKidNumber].SetActive(false);
            CurrState = Staters.Done;
        }
    }

    /// <summary>
    /// When the alpha reaches 0, it switches the kid off and chooses the next step. If all kids are
    /// defeated it picks Done. If the player is inside a lit lamp's square it waits for the player
    /// to leave. Otherwise it fades the next undefeated kid in at once, which can be the same kid,
    /// because fading out does not mark it defeated.
    /// </summary>
    void FadingNegaOutM()
    {
        if(FadeSpritterToM(ref NegaSpritters[ActiveKidNumber], 0f))
        {
            NegaScrs[ActiveKidNumber].CanChase = false;
            NegaScrs[ActiveKidNumber].enabled = false;
            NegaKids[ActiveKidNumber].SetActive(false);
            bool AllDefeated = true;
            for(int i = 0; i < NegaDefeats.Length; i++)
            {
                if(!NegaDefeats[i])
                {
                    AllDefeated = false;
                }
            }
            if(AllDefeated)
            {
                CurrState = Staters.Done;
            }
            else if(CheckObjtForOutOfBoundsM(PlayerS))
            {
                CurrState = Staters.AwaitingOutOfBounds;
            }
            else
            {
                MakeFadeInM();
            }
        }
    }

    /// <summary>
    /// The fight counts as over when the kid object is destroyed or its EnemyHealthPointsScript has
    /// been disabled.
    /// </summary>
    void NegaFightingM()
    {
        if(NegaKids[ActiveKidNumber] == null)
        {
            DetectedFightEndM();
        }
        else if(!NegaScrs[ActiveKidNumber].enabled)
        {
            DetectedFightEndM();
        }
    }
    /// <summary>
    /// Marks the current kid defeated. If others remain, the next spawn waits until the player is
    /// outside every lit lamp's square.
    /// </summary>
    void DetectedFightEndM()
    {
        bool AllDefeated = true;
        NegaDefeats[ActiveKidNumber] = true;
        for(int i = 0; i < NegaDefeats.Length; i++)
        {
            if(!NegaDefeats[i])
            {
                AllDefeated = false;
            }
        }
        CurrState = AllDefeated ? Staters.Done : Staters.AwaitingOutOfBounds;
    }

    /// <summary>
    /// The checks run in order. The player entering a lit lamp's square cancels the chase first;
    /// then InCombat switches to fighting; then the kid itself entering a square also fades it out.
    /// </summary>
    void NegaChasingM()
    {
        if(CheckObjtForOutOfBoundsM(PlayerS))
        {
            MakeFadeOutM();
        }
        else if(NegaScrs[ActiveKidNumber].InCombat)
        {
            CurrState = Staters.NegaFighting;
        }
        else if(CheckObjtForOutOfBoundsM(NegaKids[ActiveKidNumber]))
        {
            MakeFadeOutM();
        }
    }
    /// <summary>
    /// The player entering a lit lamp's square turns the fade-in into a fade-out. While the fade
    /// toward Values[6] is still running, any change to the kid's y is reset to PosYHolder.
    /// </summary>
    void FadingNegaInM()
    {
        if(CheckObjtForOutOfBoundsM(PlayerS))
        {
            MakeFadeOutM();
        }
        else if(FadeSpritterToM(ref NegaSpritters[ActiveKidNumber], Values[6].ParamValue))
        {
            ActivateFadedKidM();
        }
        else if(NegaKids[ActiveKidNumber] != null && NegaKids[ActiveKidNumber].transform.position.y != PosYHolder)
        {
            NegaKids[ActiveKidNumber].transform.position = new Vector3(NegaKids[ActiveKidNumber].transform.position.x, PosYHolder, NegaKids[ActiveKidNumber].transform.position.z);
        }
    }

    /// <summary>
    /// Turns the faded-in kid from a talkable NPC into a chasing enemy: its conversation script is
    /// disabled, its talk icon hidden, its tag set to "Enemy" and its layer set to 10. The kid
    /// needs an NpcConversationScript.
    /// </summary>
    void ActivateFadedKidM()
    {
        NegaScrs[ActiveKidNumber].CanChase = true;
        NegaScrs[ActiveKidNumber].enabled = true;
        NegaKids[ActiveKidNumber].GetComponent<NpcConversationScript>().enabled = false;
        NegaKids[ActiveKidNumber].GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
        NegaKids[ActiveKidNumber].tag = "Enemy";
        NegaKids[ActiveKidNumber].layer = 10;
        CurrState = Staters.NegaChasing;
    }
    /// <summary>
    /// Disables chasing and the health script; the fade-out state then hides the kid and picks what
    /// follows.
    /// </summary>
    void MakeFadeOutM()
    {
        NegaScrs[ActiveKidNumber].CanChase = false;
        NegaScrs[ActiveKidNumber].enabled = false;
        CurrState = Staters.NegaFadingOut;
    }

    /// <summary>
    /// Output result is if the fading done or not
    /// </summary>
    /// <param name="ModSpritter"></param>
    /// <param name="Target"></param>
    /// <returns></returns>
    bool FadeSpritterToM(ref tk2dSprite ModSpritter, float Target)
    {
        // The ref sprite is only used to write its color back. The shared velocity Values[5] means
        // each fade starts with whatever velocity the previous fade left.
        bool OutputResult = false;
        var OGTarget = Target;
        var targetColor = ModSpritter.color;
        // Aims past the real target in the direction of travel. For example, with alpha 0.5 and
        // target 0, it aims at -0.0075 and reports done once alpha is within -0.0075 to 0.0075.
        if(Target > targetColor.a)
        {
            Target += FadeDetectOffset;
        }
        else
        {
            Target -= FadeDetectOffset;
        }
        targetColor.a = Mathf.SmoothDamp(targetColor.a, Target, ref Values[5].ParamValue, Values[4].ParamValue);
        ModSpritter.color = targetColor;
        if(targetColor.a >= (OGTarget - FadeDetectOffset) && targetColor.a <= (OGTarget + FadeDetectOffset))
        {
            OutputResult = true;
        }

        return OutputResult;
    }
    /// <summary>
    /// If the player re-enters a lit lamp's square, the wait restarts. At the Values[0] deadline it
    /// counts lit lamps, and a current index beyond that count minus one is marked defeated without
    /// a fight. For example, with 2 lamps lit and ActiveKidNumber 2, 2 &gt; 1 marks kid 2. The y is
    /// read from the current kid before MakeFadeInM picks the next one.
    /// </summary>
    void OutOfBoundsWaitingM()
    {
        if(CheckObjtForOutOfBoundsM(PlayerS))
        {
            CurrState = Staters.AwaitingOutOfBounds;
        }
        else if(Time.time > Values[0].ParamValue)
        {
            int AmountOfActivesSoFar = 0;
            for(int i = 0; i < LampScrs.Length; i++)
            {
                if(LampScrs[i].CurrLampState == GhostLampScript.LampStates.On)
                {
                    AmountOfActivesSoFar++;
                }
            }
            if(ActiveKidNumber > (AmountOfActivesSoFar - 1))
            {
                NegaDefeats[ActiveKidNumber] = true;
            }
            if(NegaKids[ActiveKidNumber] != null)
            {
                PosYHolder = NegaKids[ActiveKidNumber].transform.position.y;
            }
            MakeFadeInM();
        }
    }
    /// <summary>
    /// Picks the lowest-index undefeated kid, or Done if none is left. The candidate x positions
    /// are midpoints between neighbouring entries of LampObjts, so at least two lamps are needed.
    /// The distance uses the player's own y and z, so only x differs. For example, lamps at x 0, 4
    /// and 10 give midpoints 2 and 7; a player at x 6 is 4 and 1 away, so 7 wins. A distance of 100
    /// or more never replaces index 0.
    /// </summary>
    void MakeFadeInM()
    {
        ActiveKidNumber = NegaKids.Length;
        for(int i = 0; i < NegaKids.Length; i++)
        {
            if(!NegaDefeats[i])
            {
                ActiveKidNumber = i;
                break;
            }
        }
        if(ActiveKidNumber == NegaKids.Length)
        {
            CurrState = Staters.Done;
        }
        else
        {
            List<float> PossibleXPositions = new List<float>();
            for(int i = 0; i < LampObjts.Length - 1; i++)
            {
                PossibleXPositions.Add(Mathf.Lerp(LampObjts[i].transform.position.x, LampObjts[i + 1].transform.position.x, 0.5f));
            }
            int BestPositionIndex = 0;
            float BestDistance = 100f;
            float CurrDistance = 0f;
            for(int i = 0; i < PossibleXPositions.Count; i++)
            {
                CurrDistance = Vector3.Distance(new Vector3(PossibleXPositions[i], PlayerS.transform.position.y,PlayerS.transform.position.z), PlayerS.transform.position);
                if(CurrDistance < BestDistance)
                {
                    BestDistance = CurrDistance;
                    BestPositionIndex = i;
                }
            }

            // Resets the kid for a new round: rotation and z are frozen, chase, combat and shield
            // flags are cleared, and it is shown unflipped with both colliders on. Its alpha stays
            // as it was left, for FadingNegaInM to raise.
            NegaKids[ActiveKidNumber].transform.position = new Vector3(PossibleXPositions[BestPositionIndex], NegaKids[ActiveKidNumber].transform.position.y, NegaKids[ActiveKidNumber].transform.position.z);
            NegaKids[ActiveKidNumber].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            NegaScrs[ActiveKidNumber].CanChase = false;
            NegaScrs[ActiveKidNumber].InCombat = false;
            NegaScrs[ActiveKidNumber].SpawnedShield = false;
            NegaScrs[ActiveKidNumber].enabled = true;
            NegaKids[ActiveKidNumber].SetActive(true);
            NegaKids[ActiveKidNumber].GetComponent<tk2dSprite>().FlipX = false;
            NegaKids[ActiveKidNumber].GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            NegaKids[ActiveKidNumber].GetComponent<CapsuleCollider>().enabled = true;
            NegaKids[ActiveKidNumber].GetComponent<BoxCollider>().enabled = true;
            CurrState = Staters.FadingNegaIn;
        }
    }
    /// <summary>
    /// Once the player is outside every lit lamp's square, the timed wait starts only while defeats
    /// are fewer than lit lamps. For example, with 3 lit: 2 defeats start the wait, but 3 defeats
    /// keep waiting until another lamp is lit.
    /// </summary>
    void AwaitingOutOfBoundsM()
    {
        if(!CheckObjtForOutOfBoundsM(PlayerS))
        {
            int AmountOfActivesSoFar = 0;
            int AmountOfDefeats = 0;

            for(int i = 0; i < LampScrs.Length; i++)
            {
                if(LampScrs[i].CurrLampState == GhostLampScript.LampStates.On)
                {
                    AmountOfActivesSoFar++;
                }
            }
            for(int i = 0; i < NegaDefeats.Length; i++)
            {
                if(NegaDefeats[i])
                {
                    AmountOfDefeats++;
                }
            }
            if(AmountOfDefeats <= (AmountOfActivesSoFar - 1))
            {
                MakeOutOfBoundsWaitM();
            }
        }
    }
    /// <summary>
    /// Sets the deadline to the current time plus Values[2].
    /// </summary>
    void MakeOutOfBoundsWaitM()
    {
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
        CurrState = Staters.OutOfBoundsWaiting;
    }
    /// <summary>
    /// Returns true when the object is active, its Collider is enabled, and its x and y lie inside
    /// the square of half-size Values[3] around any lit lamp. With no lamp lit it is always false.
    /// The object needs a Collider.
    /// </summary>
    bool CheckObjtForOutOfBoundsM(GameObject ToCheck)
    {
        bool ObjectInOutOfBounds = false;
        for(int i = 0; i < LampScrs.Length; i++)
        {
            if(LampScrs[i].CurrLampState == GhostLampScript.LampStates.On && ToCheck.activeInHierarchy && ToCheck.GetComponent<Collider>().enabled)
            {
                Vector3 LaughCheckOrigin = LampObjts[i].transform.position;
                LaughCheckOrigin.z = ToCheck.transform.position.z;
                if(Trackingtong.IfObjectInBounds(false, ToCheck.transform.position, LaughCheckOrigin.x - Values[3].ParamValue, LaughCheckOrigin.x + Values[3].ParamValue, LaughCheckOrigin.y - Values[3].ParamValue, LaughCheckOrigin.y + Values[3].ParamValue))
                {
                    ObjectInOutOfBounds = true;
                    break;
                }
            }
        }
        return ObjectInOutOfBounds;
    }
    /// <summary>
    /// Takes one lookup step per frame: it first gets MrHandy from the handy manager, then caches
    /// its script. Once CandleLifeTime is above 0 it plays the lighting sound and starts the lamp
    /// cycle.
    /// </summary>
    void AwaitingFirstBellaM()
    {
        if(HandyScr == null)
        {
            if(MrHandy == null)
            {
                MrHandy = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy;
            }
            else
            {
                HandyScr = MrHandy.GetComponent<MrHandyCharacterScript>();
            }
        }
        else if(HandyScr.CandleLifeTime > 0)
        {
            Trackingtong.PlayOneShotOnSecondary(HandyScr.LittingSound);
            CurrState = Staters.AwaitingOutOfBounds;
        }
    }

    /// <summary>
    /// Waits for the intro doppel manager to report Done.
    /// </summary>
    void DoppelingM()
    {
        if(DoppelScr.CurrState == MirrorsRoomIntroDoppelManagerScr.Staters.Done)
        {
            CurrState = Staters.AwaitingFirstBella;
        }
    }
    /// <summary>
    /// Retries every frame until PlayerAndExploreFillerM fills in the player references, then
    /// activates the doppel object.
    /// </summary>
    void FindingPlayerM()
    {
        if(Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer))
        {
            DoppelObjt.SetActive(true);
            CurrState = Staters.Doppeling;
        }
    }
}
