/*
 * Runs a chest as a per-frame state machine driven by tk2d animations. Start reads a PlayerPrefs
 * flag to boot the chest either closed and waiting or already opened and disabled. From Idle,
 * interacting opens it; the opening animation's completion callback either spawns one pooled loot
 * object or starts a timed stream of them. A fade state then dims the light and marks the chest
 * used. The timers are shared through the Values list, so the states must run in their fixed
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NeoChestScr : MonoBehaviour
{
    /// <summary>
    /// Indexed by role: 0 is played on an unused boot, 1 when opened, 2 while spitting coins, 3
    /// before fading, and 4 for the opened rest state. The list must hold at least five entries.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Indexed by role: 2 holds the current time, 1 the last event time, 0 the time the next event
    /// is due, 3 the coins still to spit, 4 and 5 the random gap range, and 6 the peak light
    /// intensity.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private tk2dSpriteAnimator Minator; //Player Detection//
    public GameObject PlayerS;
    private bool PlayerHere;
    public string ChestUsePref;
    public Component LootFab;
    public GameObject ActionIcon;
    public GameObject[] EnableObjts;
    public Vector3 SpawnOffset;
    public AudioClip OpeningSound;
    public AudioClip CoinsLoopSound;
    public Light OpenLight;
    public enum ChestType
    {
        SingleSpawn,
        MoneyChest
    }

    public ChestType TypeOfChest;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public enum Staters
    {
        Idle,
        Opening,
        SpittingCoins,
        Fading,
        OpenIdle
    }

    public Staters CurrState;
    public enum PrefSettingTypes
    {
        ChestSetsIt,
        OtherSetsIt
    }

    public PrefSettingTypes PrefType;

    //Detectin Player//
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Only the first tagged object to enter is kept, unless one is assigned beforehand.
            // PlayerS must be set before interaction, because its z and its movement component are
            // read later.
            if (PlayerS == null)
            {
                //PlayerOne detection //
                PlayerS = Detektor.gameObject;
            }

            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        //Pref Checking//
        if (PlayerPrefs.GetInt(ChestUsePref) == 0)
        {
            // A stored 0 boots the chest as already opened. A key that was never written also
            // reads as 0 through GetInt. Any nonzero value boots it closed.
            UsedBootM();
        }
        else
        {
            UnUsedBootM();
        }
    }

    void Update()
    {
        //State Determination//
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;
            case Staters.Opening:
                OpeningM();
                break;
            case Staters.SpittingCoins:
                SpittingCoinsM();
                break;
            case Staters.Fading:
                FadingM();
                break;
            // Nothing runs here; both paths into this state also disable the component.
            case Staters.OpenIdle:
                //Do NuuUEEEEEEEEEEEEEEEEEEEE//
                break;
            default:
                break;
        }
    }

    /////////////////////////////
    //Modulators Of Subroutines//
    /////////////////////////////
    void LerpLightM(float FromIntent, float ToIntent)
    {
        Values[2].ParamValue = Time.time;
        // InverseLerp clamps the frame position to 0..1. For a 5-frame clip at frame 2, 2/4 = 0.5,
        // so the intensity sits halfway. A one-frame clip gives 0, so the intensity stays at
        // FromIntent.
        var Freq = Mathf.InverseLerp(0, Minator.CurrentClip.frames.Length - 1, Minator.CurrentFrame);
        OpenLight.intensity = Mathf.Lerp(FromIntent, ToIntent, Freq);
    }

    void FadingM()
    {
        LerpLightM(Values[6].ParamValue, 0);
        // The handler is assigned with =, not added, so repeating this each frame leaves exactly
        // one callback on the animator.
        Minator.AnimationCompleted = FadingDelgator;
    }

    void FadingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        Minator.Play(Anims[4].Text);
        GetComponent<Collider>().enabled = false;
        ActionIcon.SetActive(false);
        switch (PrefType)
        {
            case PrefSettingTypes.ChestSetsIt:
                // Writing 0 makes the next Start take the used boot. OtherSetsIt leaves the flag
                // for other code to set.
                PlayerPrefs.SetInt(ChestUsePref, 0);
                break;
            case PrefSettingTypes.OtherSetsIt:
                break;
        }

        CurrState = Staters.OpenIdle;
        // Disabling the component stops Update, so the state machine halts here.
        enabled = false;
    }

    void SpittingCoinsM()
    {
        Values[2].ParamValue = Time.time;
        // Nothing happens until the current time passes the due time in Values[0].
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            var SpawnPos = transform.position + SpawnOffset;
            // The loot keeps the chest's x and y but takes the player's depth.
            SpawnPos = new Vector3(SpawnPos.x, SpawnPos.y, PlayerS.transform.position.z);
            ObjectPool.Spawn(LootFab, SpawnPos);
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CoinsLoopSound);

            // Values[3] counts down from its inspector value. With 2, coins spawn at counts 2, 1
            // and 0, so there are three coins, and the third also starts the fade.
            if (Values[3].ParamValue <= 0)
            {
                Minator.Play(Anims[3].Text);
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
                CurrState = Staters.Fading;
            }
            else
            {
                Values[3].ParamValue--;
                Values[1].ParamValue = Values[2].ParamValue;
                // The next coin is due a random Values[4]..Values[5] seconds after this one.
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            }
        }
    }

    void OpeningM()
    {
        // The light rises from 0 to Values[6] as the opening clip advances.
        LerpLightM(0, Values[6].ParamValue);
        Minator.AnimationCompleted = OpeningDelgator;
    }

    void OpeningDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        {
            // The money path leaves Values[0] as IdleM set it. The first coin spawns as soon as
            // that time has passed.
            switch (TypeOfChest)
            {
                case ChestType.SingleSpawn:
                    Minator.Play(Anims[3].Text);
                    var SpawnPos = transform.position + SpawnOffset;
                    SpawnPos = new Vector3(SpawnPos.x, SpawnPos.y, PlayerS.transform.position.z);
                    ObjectPool.Spawn(LootFab, SpawnPos);
                    // The timestamps are refreshed here, although FadingM itself waits only for
                    // the clip to finish.
                    Values[2].ParamValue = Time.time;
                    Values[1].ParamValue = Values[2].ParamValue;
                    Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
                    CurrState = Staters.Fading;
                    break;
                case ChestType.MoneyChest:
                    Minator.Play(Anims[2].Text);
                    CurrState = Staters.SpittingCoins;
                    break;
                default:
                    break;
            }
        }
    }

    void IdleM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
        // Clearing PlayerHere and disabling the collider below keep this branch from firing twice.
        if (PlayerHere == true && Trackingtong.CheckIfCanInteract(PlayerS.GetComponent<Explore_Movement>()))
        {
            PlayerHere = false;
            Minator.Play(Anims[1].Text);

            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, OpeningSound);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
            GetComponent<Collider>().enabled = false;
            ActionIcon.SetActive(false);
            // Any extra objects listed in EnableObjts are handed over at the moment of opening.
            Trackingtong.ObjectCheckEnabler(EnableObjts);
            CurrState = Staters.Opening;
        }
    }

    void UnUsedBootM()
    {
        // The loot pool is created only on an unused boot, because a used chest never spawns loot.
        ObjectPool.CreatePool(LootFab);
        PlayerHere = false;
        Minator.Play(Anims[0].Text);
        GetComponent<Collider>().enabled = true;
        ActionIcon.SetActive(false);
        CurrState = Staters.Idle;
    }

    void UsedBootM()
    {
        Minator.Play(Anims[4].Text);
        GetComponent<Collider>().enabled = false;
        ActionIcon.SetActive(false);
        CurrState = Staters.OpenIdle;
        enabled = false;
    }
}
