/*
 * Runs an arena made of several rounds. Entering the trigger closes the castle sprite, hides
 * TransObjects and plays that round's dialogue. The platform is then lowered, the round's enemy
 * group is activated, and the platform rises with the group on it. Each round's ArenaRoundScript
 * sets Passer when the group is in place, which starts Fighting. When all its enemies are dead, it
 * increases RoundCounter and sets AfterFight. After a one-second pause, the next round starts once
 * the player walks more than Values[3] from the centre. After the last round, a final dialogue
 * grants the reward: a trophy, the opened sprite and saved PlayerPrefs. Values: 0 platform top y,
 * 1 bottom y, 2 speed, 3 half-width, 4 enemy y at the bottom, 6 platform start x.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaFirstScript : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject[] TransObjects;
    public GameObject FinalDialogCameraMover;
    public List<PrefsBuilderScript> Prefers = new List<PrefsBuilderScript>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public GameObject Platform;
    public GameObject[] Enemies;
    public GameObject YanoPapiTalker;
    public GameObject LeavingCastle;
    tk2dSprite CastleSprite;
    public string ClosedSprite;
    public string OpenedSprite;
    /// <summary>
    /// Rounders[k] matches Enemies[k], and RoundCounter indexes both arrays.
    /// </summary>
    ArenaRoundScript[] Rounders;
    /// <summary>
    /// Also indexes Dialogs, which needs one more entry than Enemies for the final talk.
    /// </summary>
    public int RoundCounter;
    /// <summary>
    /// Set by the current round's ArenaRoundScript once its group is in place and live;
    /// PlatRetrievingM waits for it before starting the fight.
    /// </summary>
    public bool Passer;
    GameObject PlayerS;
    Explore_Movement Explorer;
    DialogScript Dialogger;
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public AudioSource PlatAuSource;
    public ArenaStates CurrState;
    public enum ArenaStates
    {
        Waiting,
        SendingPlat,
        RetrievingPlat,
        Fighting,
        AfterFight,
        FinalTalk,
        Done
    }

    /// <summary>
    /// The time the post-round pause ends, set by MakeTimeHold.
    /// </summary>
    private float TimerHoldert;
    private bool Setrit;

    private void OnTriggerEnter(Collider Detektor)
    {
        // Acts only in Waiting, so a later entry does nothing; PlayerS stays null until Update has
        // found the player.
        if (CurrState == ArenaStates.Waiting && Detektor.gameObject == PlayerS)
        {
            CastleSprite.SetSprite(ClosedSprite);
            ObjArrSetter(TransObjects, false);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.Dialogs = Dialogs[RoundCounter].Dialogs;
            Dialogger.enabled = true;
            CurrState = ArenaStates.SendingPlat;
        }
    }

    void Start ()
    {
        CastleSprite = LeavingCastle.GetComponent<tk2dSprite>();
        YanoPapiTalker.SetActive(false);
        Dialogger = GetComponent<DialogScript>();
        CurrState = ArenaStates.Waiting;
        // Each Enemies entry is expected to carry an ArenaRoundScript, because the round methods
        // use Rounders without null checks.
        Rounders = new ArenaRoundScript[Enemies.Length];
        for (int k = 0; k < Rounders.Length; ++k)
        {
            Rounders [k] = Enemies[k].GetComponent<ArenaRoundScript>();
        }
        RoundCounter = 0;
        Passer = false;
        // Records the platform's starting x so the platform can be snapped back to that column at
        // the top.
        Values[6].ParamValue = Platform.transform.position.x;
    }

    /// <summary>
    /// Toggles between trips: sending plays clip 2 and sets it, retrieving plays clip 3 and clears
    /// it, so each sound plays once per trip.
    /// </summary>
    private bool SOundedPlat;
    /// <summary>
    /// Called by ArenaRoundScript once for each enemy that is destroyed.
    /// </summary>
    public void SoundYayM()
    {
        Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
    }

    void Update ()
    {
        UberM();
    }

    void UberM()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            return;
        }

        else if (Explorer == null)
        {
            Explorer = Trackingtong.ExploreFiller(Explorer);
        }
        // Runs every frame before the state dispatch, so the player stays in Interacting while any
        // dialogue is open, whatever else changed their state.
        DialoggerFailsafeM();

        switch (CurrState)
        {
            case ArenaStates.SendingPlat:
                {
                    PlatSendingM();
                    break;
                }

            case ArenaStates.RetrievingPlat:
                {
                    PlatRetrievingM();
                    break;
                }

            case ArenaStates.Fighting:
                {
                    FightingM();
                    break;
                }

            case ArenaStates.AfterFight:
                {
                    AfterFightM();
                    break;
                }

            case ArenaStates.FinalTalk:
                {
                    FinalTalkM();
                    break;
                }
        }
    }

    void DialoggerFailsafeM()
    {
        if (Dialogger.enabled && Explorer.Over_State != Explore_Movement.Player_States.Interacting)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
    }

    void ObjArrSetter(GameObject [] Jects, bool Activer)
    {
        foreach (GameObject J in Jects)
        {
            J.SetActive(Activer);
        }
    }

    /// <summary>
    /// Acts once, after the final dialogue closes, and then moves to Done, which no branch handles.
    /// </summary>
    void FinalTalkM()
    {
        if (Dialogger.enabled == false)
        {
            Trackingtong.UnlockTrophyM(27);
            CastleSprite.SetSprite(OpenedSprite);
            YanoPapiTalker.SetActive(true);
            ObjArrSetter(TransObjects, true);
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            foreach (PrefsBuilderScript p in Prefers)
            {
                PlayerPrefs.SetInt(p.PrefName, p.PrefValue);
            }

            CurrState = ArenaStates.Done;
        }
    }

    public void MakeTimeHold()
    {
        // Creates a one-second pause from now before AfterFightM may act.
        TimerHoldert = Time.time + 1;
    }

    void AfterFightM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring 
            && Time.time > TimerHoldert)
        {
            // The round script has already increased RoundCounter, so reaching Enemies.Length
            // means every round is finished.
            if (RoundCounter < Enemies.Length)
            {
                // Example: arena x 10 and Values[3] 4 mean the next round starts only when the
                // player's x is below 6 or above 14.
                if (PlayerS.transform.position.x < transform.position.x - Values[3].ParamValue ||
                    PlayerS.transform.position.x > transform.position.x + Values[3].ParamValue)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                    Dialogger.Dialogs = Dialogs[RoundCounter].Dialogs;
                    Dialogger.enabled = true;
                    CurrState = ArenaStates.SendingPlat;
                }
            }

            else
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;

                // Turns the player to face the arena centre for the final talk.
                if (PlayerS.transform.position.x < transform.position.x)
                {
                    Explorer.right = true;
                    Explorer.left = false;
                }

                else
                {
                    Explorer.right = false;
                    Explorer.left = true;
                }

                FinalDialogCameraMover.SetActive(true);
                Dialogger.Dialogs = Dialogs[RoundCounter].Dialogs;
                Dialogger.enabled = true;
                CurrState = ArenaStates.FinalTalk;
            }
        }
    }

    void FightingM()
    {
        // Only for rounds with ExtraEnems set: if the last extra foe exists but is inactive, every
        // extra foe is activated, so the last entry serves as the marker for the whole set.
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting &&
                Rounders[RoundCounter].ExtraEnems)
        {
            if (Rounders[RoundCounter].ExtraFoes[Rounders[RoundCounter].ExtraFoes.Length - 1] != null)
            {
                if (!Rounders[RoundCounter].ExtraFoes[Rounders[RoundCounter].ExtraFoes.Length - 1].activeInHierarchy)
                {
                    foreach (GameObject G in Rounders[RoundCounter].ExtraFoes)
                    {
                        G.SetActive(true);
                    }
                }
            }
        }
    }

    void PlatRetrievingM()
    {
        // Plays the rising sound once, at the start of the climb.
        if (SOundedPlat == true)
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);
            SOundedPlat = !SOundedPlat;
        }

        MakePlayerState(Explore_Movement.Player_States.Interacting);

        // Moves the platform and the enemy group at the same speed so the group keeps its place on
        // the platform.
        if (Platform.transform.position.y < Values[0].ParamValue)
        {
            Setrit = false;
            Platform.transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
            Enemies[RoundCounter].transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
        }

        else
        {
            Trackingtong.AuSourceStopper(PlatAuSource);

            // AtPos tells the round script to enable its enemies' health scripts and colliders.
            if (Rounders[RoundCounter].AtPos == false)
            {
                Rounders[RoundCounter].AtPos = true;
            }

            if (Setrit == false)
            {
                // Snaps the platform once to the exact top height and its starting x, removing any
                // overshoot from the last step.
                Platform.transform.position = new Vector3(Values[6].ParamValue ,Values[0].ParamValue, Platform.transform.position.z);
                // The enemy's y becomes its y at the bottom plus the rise: 2 + (8 − 1) = 9 for a
                // top of 8 and a bottom of 1.
                Enemies[RoundCounter].transform.position = new Vector3(Enemies[RoundCounter].transform.position.x, 
            Values [4].ParamValue + (Values[0].ParamValue - Values [1].ParamValue ), Enemies[RoundCounter].transform.position.z);
                Setrit = true;

            }

            // The round script sets Passer in its own Update after it sees AtPos, so the fight
            // begins one or more frames later.
            if (Passer)
            {
                MakePlayerState(Explore_Movement.Player_States.Exploring);
                CurrState = ArenaStates.Fighting;
            }
        }
    }

    void PlatSendingM()
    {
        MakePlayerState(Explore_Movement.Player_States.Interacting);

        if (SOundedPlat == false)
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            SOundedPlat = !SOundedPlat;
        }

        // Turns the player to face the platform while it descends.
        if (PlayerS.transform.position.x < Platform.transform.position.x)
        {
            Explorer.right = true;
            Explorer.left = false;
        }

        else
        {
            Explorer.right = false;
            Explorer.left = true;
        }
        if (Platform.transform.position.y > Values[1].ParamValue)
        {
            Platform.transform.Translate(Vector3.down * Values[2].ParamValue * Time.deltaTime);
        }

        else 
        {
            // Once the platform reaches the bottom, the group is activated and its y is recorded
            // so the snap at the top can keep its offset.
            Enemies[RoundCounter].SetActive(true);
            Values [4].ParamValue = Enemies[RoundCounter].transform.position.y;
            CurrState = ArenaStates.RetrievingPlat;

        }


    }

    /// <summary>
    /// Writes the state only when it differs from the current one.
    /// </summary>
    void MakePlayerState(Explore_Movement.Player_States Stater)
    {
        if (Explorer.Over_State != Stater)
        {
            Explorer.Over_State = Stater;
        }
    }
}
