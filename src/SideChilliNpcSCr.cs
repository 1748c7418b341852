/*
 * Runs a villager who trades a reward for a set of inventory items, as a state machine advanced
 * from Update. Idle finds the player over several frames, then shows the talk icon while the
 * player is in the trigger. Interacting makes MakeTalkM pick one of four dialogs from saved
 * PlayerPrefs flags and the inventory. Each talking state waits for the DialogScript to disable
 * itself, then saves its progress, flips the sprite and returns to Idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideChilliNpcSCr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerInventory Inventy;
    private tk2dSprite Spritter;
    /// <summary>
    /// MakeTalkM indexes this list 0 to 3: first talk, items missing, items handed over, already
    /// done. It needs at least four entries.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public PrefsBuilderScript FirstTalkPref, DonePref;
    /// <summary>
    /// Item ids that must all be in the inventory for the trade; an empty array counts as having
    /// everything.
    /// </summary>
    public int[] IDsOfWant;

    public GameObject[] ShowcaseChillies;

    private bool PlayerHere;


    public GameObject TalkIcon, TransIcon;

    private DialogScript Dialogger;
    /// <summary>
    /// Reset in Start and set right after the single spawn, so the reward appears at most once per
    /// load of this object.
    /// </summary>
    public bool YieldedReward;
    public Component RewardFab;

    public enum Staters
    {
        Idle,
        FirstTalking,
        NoChilliesTalking,
        ChilliesTalking,
        DoneTalking
    }
    public Staters CurrState;

    void OnTriggerEnter(Collider Detekor)
    {
        // PlayerS stays null until IdleM finds the player, so trigger entries before that are
        // ignored.
        if (Detekor.gameObject == PlayerS)
        {

            PlayerHere = true;

        }
    }
    void OnTriggerExit(Collider Detekor)
    {
        if (Detekor.gameObject == PlayerS)
        {

            PlayerHere = false;

        }
    }
    // Use this for initialization
    void Start()
    {
        ObjectPool.CreatePool(RewardFab);
        YieldedReward = false;
        Spritter = GetComponent<tk2dSprite>();

        Dialogger = GetComponent<DialogScript>();
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);
        // A trade finished in an earlier session makes the same showcase call as a fresh trade, so
        // the scene matches its state right after the trade.
        if (PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue)
        {
            Trackingtong.ObjectCheckEnabler(ShowcaseChillies);
        }
        CurrState = Staters.Idle;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;

            case Staters.FirstTalking:
                FirstTalkingM();
                break;

            case Staters.NoChilliesTalking:
                NoChilliesTalkingM();
                break;

            case Staters.ChilliesTalking:
                ChilliesTalkingM();
                break;

            case Staters.DoneTalking:
                DoneTalkingM();
                break;
        }
    }
    void DoneTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);
        if (!Dialogger.enabled)
        {
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }
    void ChilliesTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);
        if (!Dialogger.enabled)
        {
            // The trophy, the done flag and the reward come only after the dialog closes. The
            // saved flag sends every later conversation to dialog 3.
            Trackingtong.UnlockTrophyM(28);
            PlayerPrefs.SetInt(DonePref.PrefName, DonePref.PrefValue);
            if (!YieldedReward)
            {
                ObjectPool.Spawn(RewardFab, PlayerS.transform.position);
                YieldedReward = true;
            }
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }
    void NoChilliesTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);
        if (!Dialogger.enabled)
        {
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }
    void FirstTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);
        if (!Dialogger.enabled)
        {
            // The first-talk flag is saved only after dialog 0 closes, so the next interaction
            // moves on to the item check.
            PlayerPrefs.SetInt(FirstTalkPref.PrefName, FirstTalkPref.PrefValue);
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }
    void IdleM()
    {
        // Lookup spans frames: one frame finds the player, a later one reads its movement and
        // inventory, and interaction stays off until the inventory is cached.
        if (Inventy == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
                Inventy = PlayerS.GetComponent<PlayerInventory>();
            }
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            Trackingtong.ActionIconEnabler(TransIcon, !PlayerHere);
            if (PlayerHere)
            {
                if (Trackingtong.CheckIfCanInteract(Explorer))
                    MakeTalkM();
            }
        }
    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void MakeTalkM()
    {
        int Dialognum = 0;
        Staters TempStater = Staters.Idle;
        // Priority order: a saved done flag wins, then an unsaved first-talk flag, then the item
        // check.
        if (PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue)
        {
            Dialognum = 3;
            TempStater = Staters.DoneTalking;
        }
        else
        {
            if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue)
            {
                Dialognum = 0;
                TempStater = Staters.FirstTalking;
            }
            else
            {

                bool ChilliChecker = true;
                // All-or-nothing check: one missing id selects dialog 1 and nothing is taken.
                if (IDsOfWant.Length > 0)
                {
                    for (int B = 0; B < IDsOfWant.Length; B++)
                    {
                        if (!Inventy.CheckIfInventoryContains(IDsOfWant[B]))
                        {
                            ChilliChecker = false;
                            break;
                        }
                    }
                }

                if (ChilliChecker)
                {
                    Dialognum = 2;
                    if (IDsOfWant.Length > 0)
                    {
                        for (int B = 0; B < IDsOfWant.Length; B++)
                        {
                            // Each id is checked again before removal, so an id listed twice is
                            // removed a second time only while the inventory still contains it.
                            if (Inventy.CheckIfInventoryContains(IDsOfWant[B]))
                            {
                                Inventy.RemoveItem(IDsOfWant[B]);
                            }
                        }

                    }
                    Trackingtong.ObjectCheckEnabler(ShowcaseChillies);
                    TempStater = Staters.ChilliesTalking;
                }
                else
                {
                    Dialognum = 1;
                    TempStater = Staters.NoChilliesTalking;
                }
            }
        }
        // The player is locked into Interacting and turned toward the villager. A player right of
        // or level with it faces left, and the sprite flips toward them.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        if (PlayerS.transform.position.x >= transform.position.x)
        {
            Explorer.left = true;
            Explorer.right = false;
            Spritter.FlipX = true;
        }
        else
        {
            Explorer.left = false;
            Explorer.right = true;
            Spritter.FlipX = false;
        }
        // Dialogs are set before the DialogScript is enabled, and the talking state set last is
        // the one that waits for it to disable.
        Dialogger.Dialogs = Dialogs[Dialognum].Dialogs;
        Dialogger.enabled = true;
        CurrState = TempStater;
    }
}
