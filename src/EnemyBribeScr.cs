/*
 * Turns a fighting enemy into a peaceful, talkable NPC once the player has paid enough bribe, and
 * restores that peaceful form on later loads from a saved PlayerPrefs flag. Update runs a small
 * state machine: Idle moves to Incombat when the sibling EnemyHealthPointsScript reports combat,
 * Incombat finishes the bribe, and Bribed keeps the enemy drifting or held in place. MakePeacefulM
 * is the shared step for both a live bribe and a restore in Awake. It disables the combat scripts,
 * retags and re-layers the object, swaps colliders, picks a facing animation and idle sound, and
 * hands the object's dialogs to NpcConversationScript. Per-enemy differences are handled by
 * switches on EnemScr.TypeOfEnemy, so adding an enemy type may need a case in several of them.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Depends on sibling components fetched with GetComponent: EnemyHealthPointsScript,
/// NpcConversationScript, DialogScript, DeadEnemyScript, Rigidbody, CapsuleCollider, BoxCollider,
/// AudioSource and tk2dSpriteAnimator, plus EnemyNoRespawn when present.
/// </summary>
public class EnemyBribeScr : MonoBehaviour
{
    private NpcConversationScript NpcScr;
    private EnemyHealthPointsScript EnemScr;

    /// <summary>
    /// PlayerPrefs key holding 1 once this enemy is bribed. Awake overwrites it with the
    /// EnemyNoRespawn spawn key plus "Bribed" when that component exists, so the inspector value
    /// only matters for enemies without it.
    /// </summary>
    public string EnemyBribePref;
    public bool UnBribeable;
    public bool InstaYieldPrimary;
    public bool InstaYieldSecondary;
    public float BribeAmount;
    /// <summary>
    /// InCombatM compares this against BribeAmount every frame; reaching or passing the amount
    /// completes the bribe.
    /// </summary>
    public float BribeSoFar;
    /// <summary>
    /// Current state read by Update; Talking has no case there and falls to default, so nothing
    /// runs while in it.
    /// </summary>
    public Staters Currstate;
    /// <summary>
    /// SameAsFight makes MakePeacefulM reuse the DialogScript dialogs for the peaceful
    /// conversation; OtherDialog leaves NpcScr.DialogsArray as it was configured.
    /// </summary>
    public DialoggersTypes DiagType;

    public enum Staters
    {
        Idle,
        Incombat,
        Bribed,
        Talking
    }

    public enum DialoggersTypes
    {
        SameAsFight,
        OtherDialog
    }

    /// <summary>
    /// Extra steps run by AdditsProcessM, only when the bribed state is restored in Awake and not
    /// when the player bribes the enemy live.
    /// </summary>
    public BribedFromIdleAddits[] BribbedAddits;
    public enum BribedFromIdleAddits
    {
        None,
        OffsetMoving,
    }
    /// <summary>
    /// True only when Awake restored the bribed state from PlayerPrefs; MakePeacefulM reads it to
    /// decide whether to run the extra steps.
    /// </summary>
    private bool FromStart;

    /// <summary>
    /// While the bribe is still short, InCombatM resets SetBribeOnTalk to None as soon as
    /// DialogScript is enabled.
    /// </summary>
    public AdditionalModules AddMod1;
    public enum AdditionalModules
    {
        None,
        SetBribeOnTalk
    }

    /// <summary>
    /// Fraction of DeadEnemyScript.GivenEXP awarded on a bribe; Start resets it to 0.35 whatever
    /// the inspector holds.
    /// </summary>
    [Range (0, 1)]
    public float ExpMult = 0.35f;

    /// <summary>
    /// Offset added once to the position by the OffsetMoving extra step.
    /// </summary>
    public Vector3 IniOffset;
    /// <summary>
    /// Home position recorded in Awake for the drifting enemy types: index 1 holds x and index 0
    /// holds y. BribedPerCaseMoverM lerps back toward these.
    /// </summary>
    public System.Collections.Generic.List<FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();


    void Awake()
    {
        // Cleared before the restore check so only the saved-flag path below sets it.
        FromStart = false;
        Currstate = Staters.Idle;
        EnemScr = GetComponent<EnemyHealthPointsScript>();
        NpcScr = GetComponent<NpcConversationScript>();
        // The conversation component stays off and its icon hidden until MakePeacefulM turns the
        // enemy peaceful.
        NpcScr.enabled = false;
        NpcScr.TalkIcon.SetActive(false);

        // Records the spawn position before any restore step moves the object, so the lerp target
        // is the pre-offset position.
        EnemsPerCaseStartM();

        if (GetComponent<EnemyNoRespawn>())
        {
            EnemyBribePref = GetComponent<EnemyNoRespawn>().EnemySpawnPref + "Bribed";
        }

        // GetInt returns 0 for a missing key, so an enemy that was never bribed skips this block.
        if (PlayerPrefs.GetInt(EnemyBribePref) == 1)
        {
            if (GetComponent<EnemyNoRespawn>())
            {
                // With EnemyNoRespawn present the bribed state is restored only if its own spawn
                // key is also nonzero; without that component the bribe flag alone is enough.
                if (PlayerPrefs.GetInt(GetComponent<EnemyNoRespawn>().EnemySpawnPref) != 0)
                {
                    FromStart = true;
                    MakePeacefulM();
                }
            }
            else
            {
                FromStart = true;
                MakePeacefulM();
            }
        }

        if (GetComponent<NpcConversationScript>())
        {
            // Runs MoverCleanerForEnemy over the DialogScript dialogs and then over every dialog
            // list in NpcConversationScript, after any restore in MakePeacefulM has already
            // rebuilt DialogsArray.
            GetComponent<DialogScript>().MoverCleanerForEnemy(GetComponent<DialogScript>().Dialogs);
            for (int i = 0; i < GetComponent<NpcConversationScript>().DialogsArray.Count; i++)
            {
                GetComponent<DialogScript>().MoverCleanerForEnemy(GetComponent<NpcConversationScript>().DialogsArray[i].Dialogs);
            }
        }


    }

    /// <summary>
    /// Makes sure Values has at least two entries, then stores the spawn x and y for the four types
    /// that drift when bribed.
    /// </summary>
    private void EnemsPerCaseStartM()
    {
        if (Values.Count < 2)
        {
            // The bound is recomputed each pass as Values grows: with 0 entries it adds three (j =
            // 0, 1, 2 against bounds 2, 1, 0); with 1 entry it adds two. Either way indices 0 and
            // 1 exist afterwards.
            for (int j = 0; j <= (2 - Values.Count); j++)
            {
                Values.Add(new FloatsBuilder());
            }
        }


        // Types without a case here keep whatever Values already held; only Mothys, Battys,
        // PartyGhost and DavidBlowie read these entries later.
        switch (EnemScr.TypeOfEnemy)
        {
            case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                Values[1].ParamValue = transform.position.x;
                Values[0].ParamValue = transform.position.y;
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                Values[1].ParamValue = transform.position.x;
                Values[0].ParamValue = transform.position.y;
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
                Values[1].ParamValue = transform.position.x;
                Values[0].ParamValue = transform.position.y;
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                Values[1].ParamValue = transform.position.x;
                Values[0].ParamValue = transform.position.y;
                break;
        }
    }

    void Start()
    {
        ExpMult = 0.35f;
    }
    
    void Update()
    {
        // Idle and Incombat only watch EnemScr.InCombat and the bribe total; Bribed applies the
        // per-frame movement.
        switch (Currstate)
        { 
            case Staters.Idle:
                
                IdleM();

                break;
            case Staters.Incombat:
                
                InCombatM();

                break;
            case Staters.Bribed:

                BribedM();

                break;

            default:

                break;
        }
    }

    private void BribedM()
    {
        BribedPerCaseMoverM();
    }

    /// <summary>
    /// Called every frame while Bribed. The lerp cases move a fixed fraction of the remaining
    /// distance per frame, taken from a type-specific index in EnemScr.Values. For example, with a
    /// factor of 0.1 and the enemy 10 units from home, it moves 1 unit this frame, then 0.9 the
    /// next, easing in without ever overshooting.
    /// </summary>
    private void BribedPerCaseMoverM()
    {
        Vector3 FinalPos = default;
        switch (EnemScr.TypeOfEnemy)
        {
            case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                FinalPos = transform.position;
                // Keeps the current z so only x and y return toward the recorded spawn point.
                FinalPos = Vector3.Lerp(transform.position, new Vector3(Values[1].ParamValue, Values[0].ParamValue, FinalPos.z), EnemScr.Values[5].ParamValue);
                transform.position = FinalPos;
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
                // PvtSalty does not drift. While its combat script still reports an attacking
                // state, its blow particles are stopped and its y is pinned to the recorded combat
                // start height.
                if (EnemScr.InCombat && EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
                {
                    if (EnemScr.BlowParticles.GetComponent<ParticleSystem>() != null)
                    {
                        EnemScr.BlowParticles.GetComponent<ParticleSystem>().Stop();
                    }
                    FinalPos = transform.position;

                    // The height is only applied when the start position was flagged as set and
                    // none of its three coordinates is exactly zero.
                    if (EnemScr.SettedPlayerStartPos && (EnemScr.CombatStartPos.x != 0 && EnemScr.CombatStartPos.y != 0 && EnemScr.CombatStartPos.z != 0))
                    {
                        FinalPos = new Vector3(FinalPos.x, EnemScr.CombatStartPos.y, FinalPos.z);
                    }

                    transform.position = FinalPos;

                }
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                FinalPos = transform.position;
                FinalPos = Vector3.Lerp(transform.position, new Vector3(Values[1].ParamValue, Values[0].ParamValue, FinalPos.z), EnemScr.Values[6].ParamValue);
                transform.position = FinalPos;
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
                // ItzySpider has its rigidbody velocity zeroed each frame, then
                // EnemScr.ItzyRotterM is called on the combat script.
                if (GetComponent<Rigidbody>().velocity != Vector3.zero)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                EnemScr.ItzyRotterM();
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
                FinalPos = transform.position;
                FinalPos = Vector3.Lerp(transform.position, new Vector3(Values[1].ParamValue, Values[0].ParamValue, FinalPos.z), EnemScr.Values[8].ParamValue);
                transform.position = FinalPos;
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                // DavidBlowie is both stopped and lerped home, so physics velocity cannot carry it
                // away from the target.
                if (GetComponent<Rigidbody>().velocity != Vector3.zero)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }

                FinalPos = transform.position;
                FinalPos = Vector3.Lerp(transform.position, new Vector3(Values[1].ParamValue, Values[0].ParamValue, FinalPos.z), EnemScr.Values[16].ParamValue);
                transform.position = FinalPos;
                break;
        }
    }

    /// <summary>
    /// Per-type cleanup run near the end of MakePeacefulM: it hides or stops fight effects,
    /// detaches ItzySpider's talk icon, and turns off the Volcarilla rage helper and its bar.
    /// </summary>
    private void EnemPerCaseDisablerM()
    {
        switch (EnemScr.TypeOfEnemy)
        {
            case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                if (EnemScr.BlowParticles.activeInHierarchy)
                {
                    EnemScr.BlowParticles.SetActive(false);
                }
                EnemScr.BlowParticles.GetComponent<ParticleSystem>().Stop();
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
                if (EnemScr.BlowParticles.activeInHierarchy)
                {
                    EnemScr.BlowParticles.SetActive(false);
                }
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
                // Unparenting keeps the icon upright and fixed at the offset point instead of
                // following the spider's rotation.
                NpcScr.TalkIcon.transform.parent = null;
                NpcScr.TalkIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
                NpcScr.TalkIcon.transform.position = transform.position + new Vector3(0, 0.15f, -2);
                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:
                GetComponent<VolcarillaRageHelperScr>().enabled = false;
                GetComponent<VolcarillaRageHelperScr>().AnchorBar.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Completes the bribe once the total is reached, but Monkan only while Prepping or Attacking
    /// and MaskedKid only while not MovingIn or MovingOut. For those two, reaching the amount in
    /// another combat state just waits for a later frame.
    /// </summary>
    private void InCombatM()
    {
        if (BribeSoFar >= BribeAmount)
        {
            bool Perce = false;
            if (EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan)
            {
                if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
                {
                    Perce = true;
                }
            }
            else if (EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid)
            {
                if (EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingIn
                    && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut)
                {
                    Perce = true;
                }
            }
            else
            {
                Perce = true;
            }

            if (Perce == true)
            {
                // Turns off the fight dialog components so they stop running during the peaceful
                // conversation; DialogIconScript and DialogBoxScript are expected alongside an
                // enabled DialogScript.
                if (GetComponent<DialogScript>() && GetComponent<DialogScript>().enabled == true)
                {
                    GetComponent<DialogScript>().enabled = false;
                    GetComponent<DialogIconScript>().enabled = false;
                    GetComponent<DialogBoxScript>().enabled = false;
                }

                PlayerTrackingFunctions Poopy = new PlayerTrackingFunctions();

                GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().CombatBribed = true;

                // Saves the flag that Awake reads on the next load to restore the peaceful form.
                PlayerPrefs.SetInt(EnemyBribePref, 1);

                Poopy.UnlockTrophyM(15);
                Poopy.UnlockTrophyM(17);

                PlayerExperienceTracker GettingPXP = GameObject.Find("Main Character(Clone)").GetComponent<PlayerExperienceTracker>();

                DeadEnemyScript DedNme = GetComponent<DeadEnemyScript>();

                DedNme.Trackingtong.MakeMusicReduxM(true);

                // The same rounded amount goes to level EXP, total EXP and the floating number.
                // With GivenEXP 25 and ExpMult 0.35 the product is 8.75, so each gets 9.
                GettingPXP.LevelEXP = GettingPXP.LevelEXP + Mathf.RoundToInt(DedNme.GivenEXP * ExpMult);
                GettingPXP.TotalEXP = GettingPXP.TotalEXP + Mathf.RoundToInt(DedNme.GivenEXP * ExpMult);

                DedNme.Trackingtong.MakeExpNumbers(DedNme.Trackingtong.PlayerFindingMethod3(), Mathf.RoundToInt(DedNme.GivenEXP * ExpMult).ToString());


                GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;

                EnemScr.Player.GetComponent<Explore_Movement>().BattleEnderM();

                // Drops are triggered before MakePeacefulM disables the health and bonus
                // components.
                CheckInstaYieldsM();

                // Ends by setting the state to Bribed, so the next Update runs the bribed movement
                // instead of this method.
                MakePeacefulM();
            }
        }
        else
        {
            // Only runs while the bribe is still short of BribeAmount.
            if (AddMod1 == AdditionalModules.SetBribeOnTalk)
            {
                if (GetComponent<DialogScript>().enabled == true)
                {
                    AddMod1 = AdditionalModules.None;
                }
            }
        }

        // Also evaluated on the frame the bribe completes, after MakePeacefulM has set Bribed, so
        // a false InCombat at that point leaves the state as Idle.
        if (!EnemScr.InCombat)
        {
            Currstate = Staters.Idle;
        }
    }

    
    private void IdleM()
    {
        if (EnemScr.InCombat)
        {
            Currstate = Staters.Incombat;
        }
    }

    /// <summary>
    /// Chooses the peaceful animation and facing. In combat, facing follows EnemScr.PlayerRight and
    /// is written to NpcScr.LookingTo; out of combat, for example on a load restore, it is taken
    /// from the existing LookingTo. Most types use Anims[0] for right and Anims[1] for left;
    /// PvtSalty and PartyGhost use the reverse.
    /// </summary>
    private void MakeEnemPlayM()
    {
        switch (EnemScr.TypeOfEnemy)
        {
            case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
                    {
                        // For these types, a bribe completed mid-hurt calls StopDelayedSecondary
                        // on Trackington before the animation is switched.
                        EnemScr.Trackington.StopDelayedSecondary();
                    }
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:
                            MakeAnimatorPlayFromAnimsM(1);
                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:
                            MakeAnimatorPlayFromAnimsM(0);
                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Mothys:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
                    {
                        EnemScr.Trackington.StopDelayedSecondary();
                    }
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:
                            MakeAnimatorPlayFromAnimsM(1);
                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:
                            MakeAnimatorPlayFromAnimsM(0);
                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(1);

                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(0);

                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(0);

                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(1);

                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Battys:

                // Battys always plays Anims[0] and never changes LookingTo.
                MakeAnimatorPlayFromAnimsM(0);

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:

                NpcScr.TalkIcon.transform.parent = null;
                NpcScr.TalkIcon.transform.rotation = Quaternion.Euler(Vector3.zero);
                NpcScr.TalkIcon.transform.position = transform.position + new Vector3(0, 0.15f, -2);

                MakeAnimatorPlayFromAnimsM(0);

                // Grows the box collider by 20 percent on every axis, applied after MakePeacefulM
                // has set its depth to 5, so the depth becomes 6.
                GetComponent<BoxCollider>().size *= 1.2f;

                break;

            case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:


                // DavidBlowie's effects and stamina bar are switched off before the animation
                // switch, whether or not combat is running.
                EnemScr.BlowParticles.SetActive(false);
                EnemScr.DecoyExplosion.SetActive(false);
                GetComponent<BlowieSuckingHelperScr>().enabled = false;
                GetComponent<BlowieSuckingHelperScr>().StaminaBarObjt.SetActive(false);

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(1);
                            
                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(0);
                            
                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(0);
                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(1);
                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Monkan:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(1);
                            
                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(0);
                            
                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.Volcarilla:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(1);

                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(0);

                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.ElDuro:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(1);

                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(0);

                            break;
                    }
                }

                break;
            case EnemyHealthPointsScript.TypesOfEnemies.MaskedKid:

                if (EnemScr.InCombat)
                {
                    if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
                    {
                        EnemScr.Trackington.StopDelayedSecondary();
                    }
                    if (EnemScr.PlayerRight)
                    {
                        MakeAnimatorPlayFromAnimsM(0);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Right;
                    }
                    else
                    {
                        MakeAnimatorPlayFromAnimsM(1);
                        NpcScr.LookingTo = NpcConversationScript.SpriteLookingTo.Left;
                    }
                }
                else
                {
                    switch (NpcScr.LookingTo)
                    {
                        case NpcConversationScript.SpriteLookingTo.Left:

                            MakeAnimatorPlayFromAnimsM(1);

                            break;
                        case NpcConversationScript.SpriteLookingTo.Right:

                            MakeAnimatorPlayFromAnimsM(0);

                            break;
                    }
                }

                break;
        }
        

        // Stops any fight sound first; then, except for Battys or when no IdleSound is set, loops
        // the idle sound.
        GetComponent<AudioSource>().Stop();

        if (EnemScr.IdleSound != null && EnemScr.TypeOfEnemy != EnemyHealthPointsScript.TypesOfEnemies.Battys)
        {
            GetComponent<AudioSource>().clip = EnemScr.IdleSound;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// ToPlay indexes EnemScr.Anims. The IsPlaying check keeps a clip that is already running from
    /// being restarted when this is called again.
    /// </summary>
    private void MakeAnimatorPlayFromAnimsM(int ToPlay)
    {
        tk2dSpriteAnimator ThisAnimator = GetComponent<tk2dSpriteAnimator>();
        if (ThisAnimator.IsPlaying(EnemScr.Anims[ToPlay].Text) == false)
        {
            ThisAnimator.Play(EnemScr.Anims[ToPlay].Text);
        }
    }

    /// <summary>
    /// Shared by the live bribe and the load restore, and ends by setting Bribed. Its order
    /// matters: combat scripts are disabled and their coroutines stopped before the animation and
    /// dialog are set up, and the NPC script is enabled only after its dialog list and pref key are
    /// filled.
    /// </summary>
    private void MakePeacefulM()
    {
        // Retagging and moving to a fixed layer and z depth take the object out of whatever the
        // combat code finds by tag or layer.
        transform.tag = "Untagged";

        gameObject.layer = 18;

        transform.rotation = Quaternion.Euler(Vector3.zero);


        transform.position = new Vector3(transform.position.x, transform.position.y, -0.09145f);


        if (GetComponent<BoxCollider>())
        {
            // Depth grows to 5 while x and y stay as they were.
            GetComponent<BoxCollider>().size = new Vector3(
                                                            GetComponent<BoxCollider>().size.x,
                                                            GetComponent<BoxCollider>().size.y, 5f);
        }

        if (GetComponent<EnemyHealthPointsScript>())
        {
            GetComponent<EnemyHealthPointsScript>().enabled = false;

            GetComponent<EnemyHealthPointsScript>().StopAllCoroutines();
        }


        if (GetComponent<BonusValues>())
        {
            GetComponent<BonusValues>().enabled = false;

            GetComponent<BonusValues>().StopAllCoroutines();
        }

        if (GetComponent<EnemyNoRespawn>())
        {
            GetComponent<EnemyNoRespawn>().enabled = false;

            GetComponent<EnemyNoRespawn>().StopAllCoroutines();
        }

        MakeEnemPlayM();

        //Convo things

        NpcScr.PrefListToCheck = new string[1];
        NpcScr.PrefListToCheck[0] = EnemyBribePref;

        switch (DiagType)
        {
            case DialoggersTypes.SameAsFight:

                // Replaces any configured dialog sets with one entry using the fight dialogs.
                NpcScr.DialogsArray.Clear();
                NpcScr.DialogsArray.Add(new DialogPrefChooserScript());
                NpcScr.DialogsArray[0].Dialogs = GetComponent<DialogScript>().Dialogs;

                break;
            case DialoggersTypes.OtherDialog:

                break;
        }

        // Gravity off and the capsule disabled, with the box collider made a trigger, so the
        // peaceful NPC no longer collides physically while trigger overlaps still register.
        GetComponent<Rigidbody>().useGravity = false;

        GetComponent<CapsuleCollider>().enabled = false;

        GetComponent<BoxCollider>().enabled = true;

        GetComponent<BoxCollider>().isTrigger = true;

        NpcScr.enabled = true;

        // Runs after MakeEnemPlayM, so ItzySpider's icon is positioned again here and Volcarilla's
        // helper is turned off last.
        EnemPerCaseDisablerM();

        if (FromStart)
        {
            AdditsProcessM();
        }

        Currstate = Staters.Bribed;
    }

    /// <summary>
    /// Applies each listed extra step in array order. An empty array does nothing, and a repeated
    /// OffsetMoving adds IniOffset once per entry.
    /// </summary>
    private void AdditsProcessM()
    {
        if (BribbedAddits.Length != 0)
        {
            for (int i = 0; i < BribbedAddits.Length; i++)
            {
                switch (BribbedAddits[i])
                {
                    case BribedFromIdleAddits.None:

                        break;
                    case BribedFromIdleAddits.OffsetMoving:

                        IniOffsetAddirM();

                        break;
                }
            }
        }
    }

    private void IniOffsetAddirM()
    {
        // For the drifting types this shift is temporary in effect: BribedPerCaseMoverM then lerps
        // x and y back toward the recorded spawn point.
        transform.position += IniOffset;
    }

    /// <summary>
    /// Marks the dead-enemy component for an instant yield, setting the flag before the drops are
    /// called.
    /// </summary>
    private void CheckInstaYieldsM()
    {
        DeadEnemyScript ThisDeadScr = GetComponent<DeadEnemyScript>();
        ThisDeadScr.InstaYield = true;
        ThisDeadScr.DoTheSolidDropsM();
    }

   
}
