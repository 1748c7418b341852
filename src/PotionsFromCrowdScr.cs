/*
 * Runs a timed cycle while the fight manager sits in one of the listed states: a potion icon moves
 * across the screen, and then a free potion spawns near the player. Update drives UberM, which
 * first resolves the player and its components. StateSelektorM then starts or cancels the cycle
 * before the handler for CurrState runs. Values[1] holds the time a wait began and Values[0] its
 * deadline, and each handler acts once Time.time passes Values[0]. The shared flag
 * Manager.OverWrittenCrowd is raised while a throw is pending and lowered when the icon finishes
 * moving or the cycle resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class PotionsFromCrowdScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PotionHandlerScript PottHandler;
    public StitchesFinalFightManager Manager;
    /// <summary>
    /// Drops by one per throw in AwaitingThrowM. Once it is zero or less, AwaitingAtStateM disables
    /// this component instead of starting another throw.
    /// </summary>
    public int MaxPotionsPerFight;

    /// <summary>
    /// Tunable numbers by position. 0 is the current deadline and 1 the time it was set. 2–3, 4–5
    /// and 12–13 are random wait ranges, and 6–9 are the icon's random start x and y ranges. 10 is
    /// the rate y shrinks per second, 11 the y at which that stops, and 14–15 the spawn offset
    /// around the player.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private Matrix4x4 Matrixt;
    public IconAndRectBuild PotionThrow;
    private Color GuiColor = Color.black;
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Manager states during which the cycle may run. If the list is empty, StateSelektorM never
    /// starts it.
    /// </summary>
    public List<StitchesFinalFightManager.Staters> OverwriteStates = new List<StitchesFinalFightManager.Staters>();

    public enum Staters
    {
        AwaitingState,
        AwaitingAtState,
        OverWritten,
        AwaitingThrow,
        Thowing,
        AwaitingActualDrop
    }
    public Staters CurrState;
    private bool CanDoIt;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        GuiColor.a = 1;
        Manager.OverWrittenCrowd = false;
        // Filled here and refreshed on each Thowing frame before OnGUI draws with it.
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        CurrState = Staters.AwaitingState;
    }
    void Update()
    {
        UberM();
    }
    private void OnGUI()
    {
        if (CurrState == Staters.Thowing)
        {
           GUI.matrix = Matrixt;
           GUI.color = GuiColor;
           GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(PotionThrow.Recter), PotionThrow.Texturer);
        }
    }
    private void UberM()
    {
        // The lookup takes at least two frames: one to find the player and a later one to read its
        // components. The state machine does not run until Explorer is found.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
                return;
            }
            PottHandler = PlayerS.GetComponent<PotionHandlerScript>();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            return;
        }
        // Runs before the switch, so a start or cancel chosen this frame is handled by the
        // matching state in the same frame.
        StateSelektorM();
        switch (CurrState)
        {
            case Staters.AwaitingState:
                break;
            case Staters.AwaitingAtState:
                AwaitingAtStateM();
                break;
            case Staters.AwaitingThrow:
                AwaitingThrowM();
                break;
            case Staters.Thowing:
                Trackingtong.ScreenMatrixAdjuster(ref Matrixt); ThrowingM();
                break;
            case Staters.AwaitingActualDrop:
                AwaitingDropM();
                break;
            case Staters.OverWritten:
                break;
            default: break;
        }
    }
    private void AwaitingDropM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // Spawn x is the player's x plus a random offset within ±Values[14], and y is raised
            // by Values[15]. For example, with Values[14]=2 the x lands anywhere within 2 units
            // either side.
            Trackingtong.FreePotionSpawnCheckM(new Vector3(PlayerS.transform.position.x + Random.Range(-Values[14].ParamValue, Values[14].ParamValue),
                PlayerS.transform.position.y + Values[15].ParamValue, PlayerS.transform.position.z),101);
            Manager.OverWrittenCrowd = false;
            CurrState = Staters.AwaitingState;
        }
    }
    private void ThrowingM()
    {
        // Reaching the threshold schedules the actual drop using the Values[12]–[13] range. Until
        // then, y shrinks by Values[10] per second; for example, going from 500 to a threshold of
        // -100 at 200 per second takes 3 seconds.
        if (PotionThrow.Recter.y <= Values[11].ParamValue)
        {
            Manager.OverWrittenCrowd = false;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[12].ParamValue, Values[13].ParamValue);
            CurrState = Staters.AwaitingActualDrop;
            return;
        }
        PotionThrow.Recter.y -= Values[10].ParamValue * Time.deltaTime;
    }
    private void AwaitingThrowM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // Used up when the throw starts. The icon's start position is randomized within
            // Values[6]–[9], keeping its width and height.
            MaxPotionsPerFight -= 1;
            PotionThrow.Recter = new Rect(Random.Range(Values[6].ParamValue, Values[7].ParamValue),
                Random.Range(Values[8].ParamValue, Values[9].ParamValue), PotionThrow.Recter.width, PotionThrow.Recter.height);
            Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
            CurrState = Staters.Thowing;
            return;
        }
        // While waiting for the throw, the first frame only raises the flag. Later frames
        // re-enable the regular crowd script if found disabled, and also the puzzle crowd script
        // unless PuzzleManLeft.
        if (Manager.OverWrittenCrowd == false)
        {
            Manager.OverWrittenCrowd = true;
            return;
        }
        if (Manager.RegularCrowdScr.enabled == false)
        {
            Manager.RegularCrowdScr.enabled = true;
            if (Manager.PuzzleManLeft == false)
            {
                Manager.PuzzleCrowdScr.enabled = true;
            }
        }
    }

    private void AwaitingAtStateM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            // Checked only once the wait ends, so the previous throw's cycle has finished before
            // this component turns itself off.
            if (MaxPotionsPerFight <= 0)
            {
                Manager.OverWrittenCrowd = false;
                this.enabled = false;
                return;
            }
            // If inventory items of id 0 plus potions already in the scene reach the handler's
            // cap, no throw happens. The wait restarts with the Values[2]–[3] range instead.
            if (PlayerS.GetComponent<PlayerInventory>().CheckHowManyOfId(0) + Trackingtong.CheckHowManyPotionsinSceneM() >= PottHandler.MaxPotions)
            {
                Values[1].ParamValue = Time.time;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
                return;
            }
            Manager.OverWrittenCrowd = true;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            CurrState = Staters.AwaitingThrow;
        }
    }
    /// <summary>
    /// Decides each frame whether the cycle may run. It may run only when Manager.CurrState matches
    /// an entry of OverwriteStates.
    /// </summary>
    private void StateSelektorM()
    {
        CanDoIt = false;
        if (OverwriteStates.Count > 0)
        {
            for (int i = 0; i < OverwriteStates.Count; i++)
            {
                if (Manager.CurrState == OverwriteStates[i])
                {
                    CanDoIt = true;
                    break;
                }
            }
        }
        if (CanDoIt)
        {
            // Only a fresh cycle starts here. For example, at Time.time 10 with Values[2]=3 and
            // Values[3]=6, the first check falls between 13 and 16.
            if (CurrState == Staters.AwaitingState)
            {
                Manager.OverWrittenCrowd = false;
                Values[1].ParamValue = Time.time;
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue,
                    Values[3].ParamValue);
                CurrState = Staters.AwaitingAtState;
            }
        }
        else
        {
            // When not allowed, waiting states drop back to AwaitingState. An icon already moving
            // or a drop already scheduled is left to finish.
            if (CurrState != Staters.AwaitingState && CurrState != Staters.Thowing && CurrState != Staters.AwaitingActualDrop)
            {
                Manager.OverWrittenCrowd = false;
                CurrState = Staters.AwaitingState;
            }
        }
    }
}
