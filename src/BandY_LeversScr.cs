/*
 * A lever that, when used, flips every coloured blocker under GatesParent between hiding and
 * showing, shakes the camera, and holds the player in Interacting for ShakeTime + 1 seconds.
 * Update runs a two-state machine: Idle shows the action icon and waits for an interaction, and
 * Using waits out the timer before handing control back. Each use also swaps this lever's sprite
 * between the yellow and blue names and copies the result to every sprite under the parent. While
 * Sounding is set, each frame checks whether all blockers have settled so the looping gate sound
 * can end. IniM must run first, since Blockers and OtherSpritters are filled only there.
 */
using System.Collections.Generic;
using UnityEngine;

public class BandY_LeversScr : MonoBehaviour {


    public enum Staters {
        Idle,
        Using
    }

    public GameObject GatesParent;
    /// <summary>
    /// Collected once in IniM; both BlockersSetterM and SoundingDetectM walk this array.
    /// </summary>
    BlueYellowBlockerScr[] Blockers;
    tk2dSprite Spritter;

    public GameObject Icon;
    bool PlayerHere;
    public string YellowSprite, BlueSprite;

    GameObject PlayerS;
    Explore_Movement Explorer;
    public float ShakeOffset, ShakeTime;
    public AnimationCurve ShakeCurve;

    public bool Sounding;
    public AudioClip UsingSound, UnUsingSound, ShakingSound, GatesMovingSound, GatesStoppingSound;

    public List<MovingPlatSwitchScr> PlatSwitches = new List<MovingPlatSwitchScr>();

    public Staters CurrState;
    List<BandY_LeversScr> Levers = new List<BandY_LeversScr>();
    /// <summary>
    /// Picks the starting colour in Start: true shows YellowSprite, false shows BlueSprite.
    /// </summary>
    public bool Different;
    /// <summary>
    /// Time at which the Using state ends, written in EnterPressM.
    /// </summary>
    float Maxtime;

    /// <summary>
    /// Every tk2dSprite under the parent, this lever's own included, so all of them show the colour
    /// this lever ends on.
    /// </summary>
    List<tk2dSprite> OtherSpritters = new List<tk2dSprite>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    // Start is called before the first frame update
    void Start() {
        IniM();
        Spritter = GetComponent<tk2dSprite>();
        if (Different) {
            Spritter.SetSprite(YellowSprite);
        } else {
            Spritter.SetSprite(BlueSprite);
        }
    }

    private void OnTriggerEnter(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {

            // Enter and Stay both cache the player, so a player already standing inside when the
            // lever starts is still picked up.
            if (Explorer == null) {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            
            PlayerHere = true;
        }
    }
    private void OnTriggerStay(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {

            if (Explorer == null) {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            PlayerHere = false;
        }
    }


    // Update is called once per frame
    void Update() {
        UberM();
    }

    void UberM() {
        switch (CurrState) {
            case Staters.Idle:
                // The icon is shown only while idle and with the player inside.
                Trackingtong.ActionIconEnabler(Icon, PlayerHere);
                IdleM();
                break;
            case Staters.Using:
                Trackingtong.ActionIconEnabler(Icon, false);
                UsingM();
                break;
            default:
                break;
        }
        // Runs in every state, so the gate loop can stop after the lever has already returned to
        // Idle.
        SoundingDetectM();
    }

    void SoundingDetectM() {
        if (Sounding) {
            bool Passed = true;
            for (int Go = 0; Go < Blockers.Length; Go++) {
                // A blocker still in Hidding or UnHidding keeps the loop sound going until every
                // blocker reaches Hidden or Outside.
                if (Blockers[Go].CurrState != BlueYellowBlockerScr.Staters.Hidden && Blockers[Go].CurrState != BlueYellowBlockerScr.Staters.Outside) {
                    Passed = false;
                    break;
                }
            }
            if (Passed) {
                Trackingtong.StopLoopedInSecondary();
                Trackingtong.PlayOneShotOnSecondary(GatesStoppingSound);
                Sounding = false;
            }
        }
    }

    void UsingM() {
        // Example: a press at time 10 with ShakeTime 2 sets Maxtime to 13, so the player is
        // released on the first frame after 13.
        if (Time.time > Maxtime) {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UnUsingSound);
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrState = Staters.Idle;
        }
    }

    void IdleM() {
        if (PlayerHere) {
            if (Trackingtong.CheckIfCanInteract(Explorer)) {
                EnterPressM();
            }
            
        }
    }

    void EnterPressM() {
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UsingSound);

        // Any linked platform that is still moving is stopped before the gates change; null
        // entries are skipped.
        if (PlatSwitches.Count > 0) {
            foreach (MovingPlatSwitchScr Sitcher in PlatSwitches) {
                if (Sitcher != null) {
                    if (Sitcher.PlatsState == MovingPlatSwitchScr.PlatStates.Active) {
                        Sitcher.StopPlatsM();
                    }
                }
            }
        }

        Trackingtong.PlayLoopedInSecondary(GatesMovingSound);
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        // The extra second keeps the player locked a little past the end of the camera shake.
        Maxtime = ShakeTime + 1 + Time.time;
        CurrState = Staters.Using;
        BlockersSetterM();
        Trackingtong.ShakeTheCamM(ShakeOffset, ShakeTime, ShakeCurve);

        // The sprite toggles only if it currently matches one of the two names; otherwise it stays
        // as it is and is still copied to the other sprites.
        if (Spritter.CurrentSprite.name == YellowSprite) {
            Spritter.SetSprite(BlueSprite);
        } else if (Spritter.CurrentSprite.name == BlueSprite) {
            Spritter.SetSprite(YellowSprite);
        }
        MakeLeversSpritters(Spritter.CurrentSprite.name);
    }

    void MakeLeversSpritters(string Spritter) {
        for (int Go = 0; Go < OtherSpritters.Count; Go++) {
            OtherSpritters[Go].SetSprite(Spritter);
        }
    }

    void BlockersSetterM() {
        for (int Go = 0; Go < Blockers.Length; Go++) {
            // Hidden and Hidding both go to UnHidding, and Outside and UnHidding both go to
            // Hidding, so a press in mid-motion reverses the motion; any other state is left
            // alone.
            switch (Blockers[Go].CurrState) {
                case BlueYellowBlockerScr.Staters.Hidden:
                    Blockers[Go].MakeState(BlueYellowBlockerScr.Staters.UnHidding);
                    break;
                case BlueYellowBlockerScr.Staters.Hidding:
                    Blockers[Go].MakeState(BlueYellowBlockerScr.Staters.UnHidding);
                    break;
                case BlueYellowBlockerScr.Staters.Outside:
                    Blockers[Go].MakeState(BlueYellowBlockerScr.Staters.Hidding);
                    break;
                case BlueYellowBlockerScr.Staters.UnHidding:
                    Blockers[Go].MakeState(BlueYellowBlockerScr.Staters.Hidding);
                    break;
            }
        }
        // Arms SoundingDetectM, which clears this flag once every blocker has settled.
        Sounding = true;
    }

    void IniM() {
        Blockers = GatesParent.GetComponentsInChildren<BlueYellowBlockerScr>();
        // This lever needs a parent. GetComponentsInChildren also returns the parent itself and
        // this lever's own transform.
        Transform[] Trans = transform.parent.GetComponentsInChildren<Transform>();
        for (int Go = 0; Go< Trans.Length; Go++) {


            if (Trans[Go].GetComponent<BandY_LeversScr>()) {
                Levers.Add(Trans[Go].GetComponent<BandY_LeversScr>());
            }

            if (Trans[Go].GetComponent<tk2dSprite>()) {
                OtherSpritters.Add(Trans[Go].GetComponent<tk2dSprite>());
            }
        }
    }
}
