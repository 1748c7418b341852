/*
 * Runs a bomb as a state machine stepped from Update. Every frame it re-applies the animation,
 * lights and collider for CurrState. Trigger callbacks keep PlayerHere current. In IdleOff a
 * nearby player can arm it; the player is then locked in place while PlayerAnim plays, and once
 * that stops the bomb goes to IdleOn with red lights and the player gets control back. SettingUp
 * and IdleOn only hold; entering IdleOff and Exploding is done by setting the public CurrState. In
 * Exploding, each RaysTime interval switches on the next inactive BoomRays object with a sound
 * whose pitch keeps rising.
 */
using System.Collections.Generic;
using UnityEngine;

public class StitchesBombScr : MonoBehaviour
{
    public enum Staters
    {
        IdleOff,
        TurningOn,
        IdleOn,
        Exploding,
        SettingUp,
    }
    public GameObject ActionIcon;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Read by position: 0 at Start, 1 looped in IdleOff, 2 looped in IdleOn, 3 when arming, 4 for
    /// each ray; with fewer than five entries those reads throw.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public string PlayerAnim;
    public string IdleOffAnim;
    public string IdleOnAnim;
    public string ExplodingAnim;
    tk2dSpriteAnimator Minator;
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// True while a Player-tagged collider is inside this trigger; it gates both the action icon
    /// and arming in IdleOff.
    /// </summary>
    bool PlayerHere;
    public GameObject GreenLights;
    public GameObject RedLights;
    public GameObject WhiteLights;
    public GameObject[] BoomRays;
    /// <summary>
    /// Pitch for the next ray sound. It rises by RayPitchIncrease after each interval, e.g. 1, 1.1,
    /// 1.2 with an increase of 0.1, and nothing here resets it.
    /// </summary>
    public float CurrRaysPitch = 1;
    /// <summary>
    /// Time.time after which ExplodingM acts again; it starts at 0, so the first Exploding frame
    /// acts at once.
    /// </summary>
    float TimeHolder;
    public float RaysTime;
    public float RayPitchIncrease;
    public AudioSource RaysSource;

    public Staters CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        // Only the first entry counts; the player reference is fetched here only if Start left it
        // unset.
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            if(Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    void OnTriggerStay(Collider Detektor)
    {
        // Repeats the entry check on every step a Player-tagged collider stays inside, so
        // PlayerHere becomes true even without the entering step.
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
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
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
        Minator = GetComponent<tk2dSpriteAnimator>();
        PlayerHere = false;
        Trackingtong.ActionIconEnabler(ActionIcon, false);
        
        // PlayerFindingMethod2 fills PlayerS by reference; the GetComponent call that follows
        // assumes a player was found.
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        // Start ends in SettingUp, not IdleOff, so the bomb stays unlit and cannot be used until
        // CurrState is changed.
        CurrState = Staters.SettingUp;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Every branch runs each frame; the repeated enabler calls keep the visuals matching the
        // state, and CollAblerM writes only when the value changes.
        switch (CurrState)
        {
            case Staters.SettingUp:
                Trackingtong.MakeAnimPlay(Minator, IdleOffAnim);
                LightsAblerM();
                CollAblerM(false);
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
            case Staters.IdleOff:
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
                Trackingtong.MakeAnimPlay(Minator, IdleOffAnim);
                LightsAblerM(GreenLights);
                CollAblerM(true);
                IdleOffM();
                break;
            case Staters.TurningOn:
                Trackingtong.MakeAnimPlay(Minator, IdleOffAnim);
                LightsAblerM(GreenLights);
                CollAblerM(false);
                TurningOnM();
                break;
            case Staters.IdleOn:
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
                Trackingtong.MakeAnimPlay(Minator, IdleOnAnim);
                LightsAblerM(RedLights);
                CollAblerM(false);
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
            case Staters.Exploding:
                Trackingtong.MakeAnimPlay(Minator, ExplodingAnim);
                LightsAblerM(WhiteLights);
                CollAblerM(false);
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                ExplodingM();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Each interval lights at most one ray, because the loop stops at the first inactive one. With
    /// RaysTime 0.5 and three rays, rays appear about 0, 0.5 and 1 second into the state; once all
    /// are active, time and pitch still advance but no sound plays.
    /// </summary>
    void ExplodingM()
    {
        float CurrTime = Time.time;
        if (CurrTime > TimeHolder)
        {
            for (int Index = 0; Index < BoomRays.Length; Index++)
            {
                if (!BoomRays[Index].activeInHierarchy)
                {
                    // The pitch is set before the one-shot, so each ray sounds at its own step's
                    // pitch.
                    RaysSource.pitch = CurrRaysPitch;
                    Trackingtong.PlayOneShotOnSpecific(RaysSource, Sounds[4].Clip);
                    BoomRays[Index].SetActive(true);
                    break;
                }
            }

            CurrRaysPitch += RayPitchIncrease;
            TimeHolder = CurrTime + RaysTime;
        }
    }
    void TurningOnM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, false);
        // The bomb waits on the player's animator: it arms on the first frame PlayerAnim is no
        // longer playing.
        if (!(PlayerS.GetComponent<tk2dSpriteAnimator>().IsPlaying(PlayerAnim)))
        {
            MakeIdleOnM();
        }
    }
    void MakeIdleOnM()
    {
        // Returns movement to the player, undoing the Other state set when arming began.
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CurrState = Staters.IdleOn;
    }
    void IdleOffM()
    {
        // The icon follows PlayerHere every frame, so it hides as soon as the player leaves.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        if (PlayerHere)
        {
            // A Frightened player arms it only with joystick button 2, and only while Exploring,
            // with the inventory closed and the pause menu component disabled; any other status
            // goes through CheckIfCanInteract instead.
            if(Explorer.GetComponent<PlayerHeatlhScript>().CurrStatus == PlayerHeatlhScript.Statuses.Frightened)
            {
                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                {
                    if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if (!Explorer.gameObject.GetComponent<PlayerInventory>().DisplayInventory)
                        {
                            if (!Explorer.gameObject.GetComponent<PauseMenuScript>().enabled)
                            {
                                MakeTurningOnM();
                            }
                        }
                    }
                }
            }else if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                MakeTurningOnM();
            }
        }
    }
    void MakeTurningOnM()
    {
        // Only x is snapped to the bomb's x; the player keeps its own height and depth.
        Vector3 SacredVector = PlayerS.transform.position;
        PlayerS.transform.position = new Vector3(transform.position.x,
                                                    SacredVector.y,
                                                    SacredVector.z);
        // Movement input and rigidbody velocity are both zeroed and the state set to Other, so the
        // player stays still while PlayerAnim plays.
        Explorer.MovementVector = Vector3.zero;
        PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Explorer.Over_State = Explore_Movement.Player_States.Other;
        Explorer.GetComponent<tk2dSpriteAnimator>().Play(PlayerAnim);
        // The idle loop is stopped before the arming one-shot so the two sounds do not overlap on
        // this source.
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[3].Clip);
        CurrState = Staters.TurningOn;
    }
    /// <summary>
    /// Writes enabled only when it differs, since UberM calls this every frame.
    /// </summary>
    void CollAblerM(bool ToMake)
    {
        if(GetComponent<Collider>().enabled != ToMake)
        {
            GetComponent<Collider>().enabled = ToMake;
        }
    }
    /// <summary>
    /// Turns on only the group equal to ToOn and turns the other two off; an object that matches
    /// none of them turns all three off.
    /// </summary>
    void LightsAblerM(GameObject ToOn)
    {
        if (ToOn == GreenLights)
        {
            Trackingtong.ActionIconEnabler(GreenLights, true);
        }
        else
        {
            Trackingtong.ActionIconEnabler(GreenLights, false);
        }
        if (ToOn == RedLights)
        {
            Trackingtong.ActionIconEnabler(RedLights, true);
        }
        else
        {
            Trackingtong.ActionIconEnabler(RedLights, false);
        }
        if (ToOn == WhiteLights)
        {
            Trackingtong.ActionIconEnabler(WhiteLights, true);
        }
        else
        {
            Trackingtong.ActionIconEnabler(WhiteLights, false);
        }
    }
    /// <summary>
    /// This overload turns all three groups off and is used in SettingUp.
    /// </summary>
    void LightsAblerM()
    {
        Trackingtong.ActionIconEnabler(GreenLights, false);
        Trackingtong.ActionIconEnabler(RedLights, false);
        Trackingtong.ActionIconEnabler(WhiteLights, false);
    }
}
