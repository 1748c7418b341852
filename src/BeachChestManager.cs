/*
 * Reveals a hidden chest once the player has kept walking inside this object's collider long
 * enough. Unless the saved pref already holds the target value, Start makes the chest transparent,
 * turns its collider off and deactivates it. Update first finds the player and its animator, then
 * runs Idle → PlayerOn → DetectingWalk → ChestFadingIn → Done. Leaving the collider's x/y bounds
 * returns the chest to Idle, and stopping walking returns it to PlayerOn, which restarts the
 * timer. When the fade finishes the pref is saved, so later loads start in Done.
 */
using System.Collections.Generic;
using UnityEngine;




public class BeachChestManager : MonoBehaviour {

    public PrefsBuilderScript HiddenPref;

    public GameObject HiddenChest;

    tk2dSprite ChestSpritter;

    public enum Staters {
        Idle,
        PlayerOn,
        DetectingWalk,
        ChestFadingIn,
        Done

    }

    public Staters CurrState;

    /// <summary>
    /// Values[0] is overwritten at run time with the reveal deadline, Values[1] is the walking time
    /// needed in seconds, and Values[2] is the fade rate in alpha per second.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    GameObject PlayerS;
    Explore_Movement Explorer;

    tk2dSpriteAnimator Minator;

    /// <summary>
    /// Indices into Explorer.Anims; any one of these clips playing counts as walking.
    /// </summary>
    public int[] PlayerWalkAnimsNumbers;

    public AudioClip AppearingSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    // Start is called before the first frame update
    void Start() {
        ChestSpritter = HiddenChest.GetComponent<tk2dSprite>();
        if (PlayerPrefs.GetInt(HiddenPref.PrefName) != HiddenPref.PrefValue) {
            Color Colorster = ChestSpritter.color;

            ChestSpritter.color = new Color(Colorster.r, Colorster.g, Colorster.b, 0);
            HiddenChest.GetComponent<Collider>().enabled = false;
            HiddenChest.SetActive(false);
            CurrState = Staters.Idle;
        } else {
            CurrState = Staters.Done;
        }
    }

    // Update is called once per frame
    void Update() {
        UberM();
    }

    void UberM() {
        // The player object is found first, and its animator and movement script are read on a
        // later frame.
        if (Explorer == null) {
            if (PlayerS == null) {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            } else {
                Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        } else {
            switch (CurrState) {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.PlayerOn:
                    PlayerOnM();
                    break;
                case Staters.DetectingWalk:
                    DetectingWalkM();
                    break;
                case Staters.ChestFadingIn:
                    ChestFadingInM();
                    break;
                default:
                    break;
            }
        }
    }

    void ChestFadingInM() {
        Color Colorster = ChestSpritter.color;

        if (Colorster.a < 1) {
            // Example: with a rate of 0.5, alpha goes from 0 to 1 in about two seconds.
            Colorster.a += (Time.deltaTime * Values[2].ParamValue);
        }

        ChestSpritter.color = Colorster;

        // Alpha can pass 1 slightly on the last step. Completion grants trophy 29, saves the pref
        // and makes the chest collider usable.
        if (Colorster.a >= 1) {
            Trackingtong.UnlockTrophyM(29);
            PlayerPrefs.SetInt(HiddenPref.PrefName, HiddenPref.PrefValue);
            HiddenChest.GetComponent<Collider>().enabled = true;
            Trackingtong.PlayEureka();
            CurrState = Staters.Done;
        }
    }

    void DetectingWalkM() {
        // Only the x and y extents of the bounds are checked; depth is ignored.
        if (!Trackingtong.IfObjectInBounds(false, PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x,
            GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y)) {
            CurrState = Staters.Idle;
        } else {
            if (CheckPlayerWalk()) {
                // Example: walking that starts at time 10 with Values[1] = 3 sets the deadline to
                // 13, and the chest appears on the first walking frame after 13.
                if (Time.time > Values[0].ParamValue) {
                    Trackingtong.PlayOneShotOnSecondary(AppearingSound);
                    HiddenChest.SetActive(true);
                    CurrState = Staters.ChestFadingIn;
                }
            } else {
                CurrState = Staters.PlayerOn;
            }
        }
    }

    void PlayerOnM() {

        if (!Trackingtong.IfObjectInBounds(false, PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x,
            GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y)) {
            CurrState = Staters.Idle;
        } else {
            if (CheckPlayerWalk()) {
                // The timer restarts every time the player begins walking from PlayerOn.
                Values[0].ParamValue = Time.time + Values[1].ParamValue;
                CurrState = Staters.DetectingWalk;
            } else {
                CurrState = Staters.PlayerOn;
            }
        }
    }

    bool CheckPlayerWalk() {
        bool Answerster = false;

        if (PlayerWalkAnimsNumbers.Length != 0) {
            for (int Go = 0; Go < PlayerWalkAnimsNumbers.Length; Go++) {
                // Compares the animator's current clip name with the Text of the listed Anims
                // entries.
                if (Minator.CurrentClip.name == Explorer.Anims[PlayerWalkAnimsNumbers[Go]].Text) {
                    Answerster = true;
                    break;
                }
            }
        }

        return Answerster;
    }

    void IdleM() {
        if (Trackingtong.IfObjectInBounds(false, PlayerS, GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x,
            GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y)) {
            CurrState = Staters.PlayerOn;
        }
    }


}
