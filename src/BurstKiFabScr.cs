/*
 * Places a pooled floor flame behind the player, drives its sprite alpha through a three-state
 * machine keyed to the clips the player's animator is playing, and spawns ThunderFab objects from
 * a pool on a random timer. Update stamps the time into Values[1] before the state handler and
 * ThunderSpawningM run, and both compare that stamp with deadlines kept in other Values slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurstKiFabScr : MonoBehaviour {
    /// <summary>
    /// Floats addressed by index; the code reads slots 0 through 13, so the list needs at least 14
    /// entries. Slot 1 holds the current time, and slots 0 and 13 hold deadlines.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator Minator;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator MyMinator;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Component ThunderFab;
    public enum Staters
    {
        StartHold,
        Waning,
        Fading
    }
    public Staters CurrState;

    void OnEnable() {
        // Explorer doubles as a first-enable flag: the pool and cached references are set up once,
        // and later re-enables from the pool reuse them.
        if (Explorer == null) {
            ObjectPool.CreatePool<Component>(ThunderFab);
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            Spritter = GetComponent<tk2dSprite>();
            MyMinator = GetComponent<tk2dSpriteAnimator>();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // Puts the flame Values[10] units behind the player along the player's forward axis.
        transform.position = PlayerS.transform.position + (-PlayerS.transform.forward * Values[10].ParamValue);
        MyMinator.PlayFromFrame(0);
        CurrState = Staters.StartHold;
    }
    void Update() {
        // Set before the handlers and ThunderSpawningM, which compare their deadlines against it.
        Values[1].ParamValue = Time.time;
        switch (CurrState) {
            case Staters.StartHold:
                StartHoldM();
                break;
            case Staters.Waning:
                WaningM();
                break;
            case Staters.Fading:
                FadingM();
                break;
            default:
                break;
        }
        ThunderSpawningM();
    }
    /// <summary>
    /// Spawns Thunder from Fab on its own timer.
    /// </summary>
    void ThunderSpawningM() {
        if (Values[1].ParamValue > Values[13].ParamValue) {
            ObjectPool.Spawn<Component>(ThunderFab);
            // The next spawn is now plus a random gap in [Values[11], Values[12]]; at time 10 with
            // 0.2 and 0.5, the next thunder comes between 10.2 and 10.5.
            Values[13].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        }
    }
    /// <summary>
    /// Checks if the anim is not as playing anymore/finished and turns off the floor flame to fade.
    /// </summary>
    void FadingM() {
        Color Newie = Spritter.color;
        // Alpha moves a fixed fraction Values[8] toward 0 each frame, so with 0.1 an alpha of 1
        // becomes 0.9 and then 0.81. It only nears zero, which is why the check below allows the
        // Values[9] margin.
        Newie.a = Mathf.Lerp(Newie.a, 0, Values[8].ParamValue);
        Spritter.color = Newie;
        // If any of the four watched clips plays again, the flame goes back to Waning instead of
        // finishing its fade.
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text)) {
            CurrState = Staters.Waning;
        } else {
            if (Newie.a <= 0 + Values[9].ParamValue) {
                ObjectPool.Recycle<Transform>(transform);
            }
        }
    }
    /// <summary>
    /// Plays random fires on floor waning in and out.
    /// </summary>
    void WaningM() {
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text)) {
            // When the flicker deadline in Values[0] passes, a new target alpha in [Values[4],
            // Values[5]] and a new deadline are picked. Between deadlines, alpha eases toward that
            // target by Values[7] per frame.
            if (Values[1].ParamValue > Values[0].ParamValue) {
                Values[6].ParamValue = UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
            } else {
                Color Newie = Spritter.color;
                Newie.a = Mathf.Lerp(Newie.a, Values[6].ParamValue, Values[7].ParamValue);
                Spritter.color = Newie;
            }
        } else {
            // Once none of the four clips is playing, the state becomes Fading.
            if (Explorer.Over_State == Explore_Movement.Player_States.Tossed || (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged)) {
                CurrState = Staters.Fading;
            } else {
                CurrState = Staters.Fading;
            }
        }
    }
    /// <summary>
    /// Checks if it has started playing its animation, only then does it move forward with the logic stack.
    /// </summary>
    void StartHoldM() {
        // Only two of the four clips start the effect. The first target alpha and deadline are
        // seeded here, so WaningM has values to use on its first frame.
        if (Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text)) {
            Values[6].ParamValue = UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
            CurrState = Staters.Waning;
        }
    }
}
