/*
 * Runs a one-time reward scene with a character at the volcano top. Start deactivates the
 * character and its dialog object unless the reward pref is still unset and the carried-check pref
 * holds its value. Update first resolves the player and its Explore_Movement, then steps through
 * FindingPlayer, PreTalking and Talking. The player is locked facing right, and the dialog starts
 * once the player is grounded and the screen fade is gone. When the dialog ends, the reward spawns
 * and the used pref is saved, so later loads skip the scene.
 */
using UnityEngine;

public class VolcanoTopYanijoScr : MonoBehaviour
{
    public PrefsBuilderScript UsedPref;
    public PrefsBuilderScript CarriedCheckPref;
    public GameObject PlayerS;
    private Explore_Movement Explorer;
    public ScenePlayerSpawner Spawner;
    public GameObject DialogObjt;
    private DialogScript Dialogger;

    public Component RewardFab;

    public enum Staters { FindingPlayer, PreTalking, Talking, Leaving }
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	
	
	

    void Start()
    {
        //>Creating the Object Pool
        ObjectPool.CreatePool(RewardFab);
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        //<
        //>If the player has been rewarded
        if (PlayerPrefs.GetInt(UsedPref.PrefName) == UsedPref.PrefValue)
        {
            DialogObjt.SetActive(false);
            this.gameObject.SetActive(false);
        }
        //<
        //>If the player hasn't been rewarded yet
        else
        {
            // Both prefs are needed: the reward must not be given yet and the carried check must
            // hold its value, otherwise both objects are deactivated.
            if (PlayerPrefs.GetInt(CarriedCheckPref.PrefName) == CarriedCheckPref.PrefValue) { CurrState = Staters.FindingPlayer; }
            else
            {
                DialogObjt.SetActive(false);
                this.gameObject.SetActive(false);
            }
        }

        //<




    }

    // Update is called once per frame
    void Update()
    {
        UberM(); 
    }

    void UberM()
    {
        if (Explorer == null)
        {
            // No state runs until both PlayerS and Explorer are set, which takes at least two
            // frames when PlayerS starts unassigned.
            if (PlayerS == null) { PlayerS = Trackingtong.PlayerFindingMethod3(); }
            else { Explorer = PlayerS.GetComponent<Explore_Movement>(); }
        }
        else
        {
            switch (CurrState)
            {
                case Staters.FindingPlayer:
                    FindingPlayerM();
                    break;
                case Staters.PreTalking:
                    PreTalkingM();

                    break;
                case Staters.Talking:
                    TalkingM();

                    break;
                case Staters.Leaving:

                    break;
                default:
                    break;
            }
        }


    }




    void TalkingM()
    {
        if (!Dialogger.enabled)
        {
            // Camera clamping is held on every frame of the dialog and released once, when the
            // dialog disables itself.
            Trackingtong.MakeCamClampers(false);
            // The used pref is written before the reward spawns, so a reload afterwards
            // deactivates this character in Start.
            PlayerPrefs.SetInt(UsedPref.PrefName, UsedPref.PrefValue);
            ObjectPool.Spawn(RewardFab, PlayerS.transform.position);
            // Leaving has no per-frame work, which ends the sequence.
            CurrState = Staters.Leaving;
        }
        else
        {
            Trackingtong.MakeCamClampers(true);
        }
    }
    /// <summary>
    /// A GuiColor alpha of zero or less on the spawner counts as the fade being over; both this and
    /// GroundBelow must hold on the same frame.
    /// </summary>
    void PreTalkingM()
    {
        //Evaluates if the screen is clean enough for player
        if (Explorer.GroundBelow && Spawner.GuiColor.a <= 0)
        {
            // The dialog object moves halfway toward the player: with the player at x 0 and the
            // dialog at x 4, it lands at x 2.
            DialogObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, DialogObjt.transform.position, 0.5f);
            Dialogger.enabled = true;
            CurrState = Staters.Talking;
        }
    }

    void FindingPlayerM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // Setting right and clearing left makes the player face right before the dialog
            // begins.
            Explorer.right = true;
            Explorer.left = false;
            CurrState = Staters.PreTalking;
        }
    }
}
