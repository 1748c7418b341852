/*
 * Handles an enemy's contact and melee combat. Trigger and collision callbacks first check that
 * the touching object is the player. Outside combat they start a fight through
 * GeneralCombatStarter. During combat they pass the hit to a detector chosen by TypeOfEnemy and
 * CurrCombatState. Each detector reads the player's Explore_Movement and PlayerHeatlhScript:
 * countering stuns the enemy, defending sends damage to ShieldDamagingM, and otherwise health
 * drops and the player is marked Damaged. AttackLimiter is a hit gate shared by the charge
 * coroutines and several detectors. Per-type setters record the fight's start positions once,
 * guarded by SettedPlayerStartPos.
 */
using System.Collections;
using UnityEngine;


public partial class EnemyHealthPointsScript : MonoBehaviour
{

    public int HP;
    /// <summary>
    /// Reference value for the WhenCritical shield mode, which fires once HP is at or below half of
    /// it. The halving is integer division, so a MaxHp of 25 gives a threshold of 12.
    /// </summary>
    private int MaxHp;
    private int CompareHP;
    public int AccesHp;
    private int BurstHp;
    public int AttackPower;
    /// <summary>
    /// Index into Attacks that picks the entry used for damage, hit areas, stamina refund and
    /// stamina cost in the tackle detectors.
    /// </summary>
    public int AttackNumber;
    public int MaxStamina;
    public int CurrStamina;
    public int ShieldChance;
    public int MoneyChance;
    public Component ShieldPrefab;
    /// <summary>
    /// Set by SpawnTheShieldM. ShieldSpawnModesChecker returns early while it is true, so only one
    /// shield is spawned until something clears it.
    /// </summary>
    public bool SpawnedShield;
    public float[] AttackTimes;
    /// <summary>
    /// Element 0 is the shortest and element 1 the longest stun in seconds. A random value between
    /// them is added to Time.time to get the stun's end time.
    /// </summary>
    public float[] StunTimes;
    public float[] TiredTimes;
    public float[] HurtingTimes;
    /// <summary>
    /// Holds the running ChargeTimer so that ChargeInKindDelegate can stop the pending one before
    /// it starts another.
    /// </summary>
    private IEnumerator AttackerRutine;
    private IEnumerator StunnerRutine;
    public float RowDistance;
    public bool CanChase;
    public bool Patrols;
    public bool GoingRight;
    bool WaiterTer;
    public float DistanceDiff;
    public float HeighDiff;
    private float MinXChase;
    private float MaxXChase;
    public bool PlayerInBounds;
    private float InitialX;
    public float InitialOffset;
    public float ChaseSpeed;
    private Vector3 MovementVector;
    bool EnemyAhead;
    public bool CanTalk;
    public bool FirstAttack;
    public bool Charging;
    public float ChargeTime;
    /// <summary>
    /// Divisor applied to the player's MaxHealth for the charged hit. For example, 100 / 4 deals
    /// 25. Keep it above zero.
    /// </summary>
    public int DamageFraction;
    public float KamikazeTime;
    /// <summary>
    /// Set when a Larvies enemy starts its countdown, so later contacts do not restart the
    /// countdown.
    /// </summary>
    bool Kamikazeing;
    public bool BeatableGhost;
    public bool InCombat;
    public bool Shielded;
    public bool YieldsCash;
    public EnemyStates CurrEnemyState;
    public CombatStates CurrCombatState;
    private CombatStates PreCombatState;
    public bool CantRun;
    public GameObject Player;
    public bool Masochist;
    public GameObject LeftBalloon;
    public GameObject RightBalloon;
    /// <summary>
    /// PlayerLeft and PlayerRight choose which facing clip plays. The detectors flip both flags
    /// together, so they stay opposite only if they start opposite.
    /// </summary>
    public bool PlayerLeft;
    public bool PlayerRight;
    public float ExpBonusTime;
    public float ItemBonusTime;
    public float TimeForCash;
    float ExpTimer;
    float ItemTimer;
    float CashTimer;
    RaycastHit hit;
    BonusValues Bonuser;
    private tk2dSpriteAnimator EnemyAnimator;
    /// <summary>
    /// Hit gate. ChargeInKindDelegate sets it to 1 so that ChargeTimer deals its one hit and then
    /// clears it. The ElDuro, PvtSalty and Mothy detectors deal damage only while it is 0, and they
    /// set it to 1 after hitting.
    /// </summary>
    public int AttackLimiter;
    public AudioClip AttackSound;
    public AudioClip IdleSound;
    public AudioClip ChaseSound;
    public AudioClip ChargeSound;
    public AudioClip ExtraSound;
    public AudioClip TiredSound;
    public AudioClip StunnedSound;
    public Component ProjectilePrefab;
    public Component SecondaryProjectileFab;
    public GameObject BlowParticles;
    public Light[] EnemLights;
    public TypesOfEnemies TypeOfEnemy;
    bool Blowing;
    public ShieldSpawnModes ShieldMode;
    public TypeOfEnemyInteraction InteractionType;
    public Vector3 CombatStartPos;
    /// <summary>
    /// Set by the per-type battle setters once they have stored CombatStartPos and
    /// PlayerStartCombatPos, so those positions are recorded only once per fight.
    /// </summary>
    public bool SettedPlayerStartPos;
    tk2dSprite Spritter;
    RaycastHit hits;
    public string ChargeSpriteL;
    public string ChargeSpriteR;
    public bool Chibi;
    bool CalledSingleSound;
    bool CheckedGround;
    bool SImpleAttacked;
    public LayerMask CastingMask;
    Vector3 StartAttackPos;
    bool AttackHelper;
    public Vector3 MothLaunchVect;
    public Vector3 PlayerStartCombatPos;
    int MothChooser;
    public float MinPatrolTurnTime;
    public float MaxPatrolTurnTime;
    bool SettedKidSide;
    bool KidSideRight;
    public string PartyGhostTargetScene;
    bool PartyFailSafe;
    /// <summary>
    /// Chosen at random with even odds on contact for Mothys, and by PartyGhostBattleSettingM for
    /// PartyGhost.
    /// </summary>
    UpperDownerPos CurrUpDowPos;
    float BottomPos;
    float TopPos;


    float HeightUpperDiffer;
    BoxCollider BoxerBox;
    CapsuleCollider CapsCap;
    SphereCollider EsperSpher;
    float IniBoxer;
    float IniCaps;


    public bool AttackingAll;
    bool ReadyToTackle;
    Vector3 InitialPos;
    Vector3 SecondaryPos;
    Vector3 TargetVector;
    Vector3 TargetVector2;
    Vector3 LaunchPos;
    float BendY;
    float TackleOffset;
    public float BattiesSafeOffset;



    public TacklingStates CurrTackle;

    TacklingPos RestPos;
    public HideStates CurrHideState;
    public string[] HideAndSeekAnims;
    bool HideTrans;

    public GameObject DecoyExplosion;
    public float CollsDiffer;

    public float AttackTime;

    public float UppingTime;

    /// <summary>
    /// When true, the Batty detectors roll for a Burnt status after a hit lands.
    /// </summary>
    public bool LampBounds;

    public GameObject BlowieNpcObject;
    public Vector3 ExclamationOffset;

    /// <summary>
    /// The Range attribute limits the Inspector slider to 0–1. It does not limit values assigned
    /// from code.
    /// </summary>
    [Range(0, 1)] public float PerAccelReduxMult;


    /// <summary>
    /// Runs after ChargeInKindDelegate has played the charge clip. It waits Timer seconds and then
    /// lands the charged attack.
    /// </summary>
    IEnumerator ChargeTimer(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        CurrCombatState = CombatStates.Attacking;
        if (PlayerLeft)
        {

            // Anims[3] is used when the player is on the left and Anims[2] when on the right. If
            // both flags were true, the second Play call would win.
            EnemyAnimator.Play(Anims[3].Text);

        }
        if (PlayerRight)
        {

            EnemyAnimator.Play(Anims[2].Text);
        }
        if (AttackSound != null)
        {


            // Stops the source's own clip, layers the attack sound as a one-shot, then restarts
            // the assigned clip from its beginning.
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().PlayOneShot(AttackSound);
            GetComponent<AudioSource>().Play();
        }




        // ChargeInKindDelegate sets the limiter to 1 before starting this timer, so the hit lands
        // once. Clearing it here means a timer started without setting the limiter again deals no
        // damage.
        if (AttackLimiter != 0)
        {
            // For example, a player MaxHealth of 120 with a DamageFraction of 3 passes 40 to
            // PlayerDamagingM.
            PlayerDamagingM(Player.GetComponent<PlayerHeatlhScript>().MaxHealth / DamageFraction, true);
            AttackLimiter = 0;
        }

    }



    /// <summary>
    /// After KamikazeTime seconds, hands the enemy over to KamikaseDeathScript. It turns off
    /// gravity, the collider and the tag so that this body no longer raises contact callbacks. If
    /// combat is under way, it subtracts AttackPower straight from the player's health and returns
    /// the player to Exploring before disabling this component.
    /// </summary>
    IEnumerator KamikazeTimer()
    {
        yield return new WaitForSeconds(KamikazeTime);
        GetComponent<KamikaseDeathScript>().Defeated = false;
        GetComponent<KamikaseDeathScript>().enabled = true;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Collider>().enabled = false;
        gameObject.tag = "Untagged";
        if (InCombat)
        {

            Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().CurrentHealth - AttackPower;
            Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
        }
        enabled = false;




    }


    /// <summary>
    /// Waits 0.3 seconds and then puts the player's Over_State back to the state that was passed
    /// in.
    /// </summary>
    IEnumerator ExploreRestorer(Explore_Movement Restorer, Explore_Movement.Player_States PreState)
    {
        yield return new WaitForSeconds(0.3f);
        Restorer.Over_State = PreState;
    }
    /// <summary>
    /// Handles trigger contact. During combat it passes player contact to the detector for this
    /// enemy type, but only in the combat states where that type's attack can connect. Outside
    /// combat it can start a fight for ItzySpider (only while Friendly) and PolaDroid.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == Player)
        {
            if (InCombat)
            {

                if (TypeOfEnemy == TypesOfEnemies.Mothys)
                {
                    // Random.Range on ints leaves out 2000, so the values 0–999 are exactly half
                    // of the possible rolls. Top and bottom are equally likely.
                    if (Random.Range(0, 2000) < 1000)
                    {
                        CurrUpDowPos = UpperDownerPos.Bottom;
                    }
                    else
                    {
                        CurrUpDowPos = UpperDownerPos.Top;
                    }
                    if (CurrCombatState == CombatStates.Attacking)
                    {
                        MothyTackleDetectM();
                    }
                }
                else if (TypeOfEnemy == TypesOfEnemies.Battys)
                {
                    if (CurrCombatState == CombatStates.Attacking)
                    {
                        BattyTackleDetectM();
                    }
                    else if (CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                    {
                        BattyOtherTackleDetectM();
                    }


                }
                else if (TypeOfEnemy == TypesOfEnemies.PvtSalty)
                {
                    if (CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                    {
                        PvtSaltyTackleAttackDetectM();
                    }
                }
                else if (TypeOfEnemy == TypesOfEnemies.ElDuro)
                {
                    if (CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                    {
                        ElDuroRollAttackDetectM();
                    }
                }



            }
            else if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Fighting || (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement>().TouchedEnemy == null || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement>().TouchedEnemy == gameObject))
            {
                // Reached only when the player is not fighting, or is fighting with no touched
                // enemy, or with this enemy as the touched one. Because && binds tighter than ||,
                // the condition reads as these three alternatives.
                if (TypeOfEnemy == TypesOfEnemies.ItzySpider && CurrCombatState == CombatStates.Friendly)
                {
                    AttackingAll = false;
                    GeneralCombatStarter();
                }
                else if (TypeOfEnemy == TypesOfEnemies.PolaDroid)
                {
                    AttackingAll = false;
                    GeneralCombatStarter();

                }
            }


        }
        else if (TypeOfEnemy == TypesOfEnemies.ElDuro)
        {
            // A non-player object carrying PlayerShieldScr also sets off the roll detection, so
            // touching that object counts as contact with the player.
            if (Detektor.gameObject.GetComponent<PlayerShieldScr>())
            {
                if (CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                {
                    ElDuroRollAttackDetectM();
                }

            }

        }






    }

    /// <summary>
    /// Contact handling for ElDuro's roll. A counter does not stun this enemy: the damage goes to
    /// the shield and CantParry letters are shown. An undefended player is hurt only while the
    /// limiter is open and the player is Ducking or Grounded, so any other battle state lets the
    /// roll pass by. A defending player takes the damage on the shield, and this path leaves
    /// AttackLimiter unchanged.
    /// </summary>
    void ElDuroRollAttackDetectM()
    {
        Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript PlayHer = Player.GetComponent<PlayerHeatlhScript>();
        int rawDamage;

        if (Plater.Countering)
        {
            rawDamage = Attacks[AttackNumber].Damage;
            ShieldDamagingM(rawDamage);
            Trackington.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.CantParry);

        }
        else
        {
            rawDamage = Attacks[AttackNumber].Damage;

            if (!Plater.Defending)
            {
                if (AttackLimiter == 0)
                {
                    if (Plater.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || Plater.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
                    {

                        PlayHer.CurrentHealth -= (rawDamage);
                        if (Plater.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            Plater.Fight_States = Explore_Movement.Fighting_States.Hurting;
                            Plater.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                        }
                        AttackLimiter = 1;
                    }
                }
            }
            else
            {
                ShieldDamagingM(rawDamage);
            }
        }

    }
    /// <summary>
    /// Contact handling while a Batty moves in or out. Unlike the other detectors, the gate here is
    /// the player's Damaged state rather than AttackLimiter, so another hit can land as soon as the
    /// player leaves Damaged.
    /// </summary>
    void BattyOtherTackleDetectM()
    {
        Explore_Movement Explr = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript PlayHer = Player.GetComponent<PlayerHeatlhScript>();
        if (Explr.Countering)
        {
            // Values[1] gets the stun's start time and Values[0] its end time. For example, a
            // Time.time of 50 with StunTimes {1, 3} gives an end time between 51 and 53.
            Values[1].ParamValue = Time.time;

            Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]) * 1.0f;
            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        }
        else
        {

            if (!Explr.Defending)
            {
                if (Explr.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    PlayHer.CurrentHealth -= (Attacks[AttackNumber].Damage);
                    if (Explr.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                    {
                        Explr.Fight_States = Explore_Movement.Fighting_States.Hurting;
                        Explr.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                    }
                    if (LampBounds)
                    {
                        // Values[33] acts as a percentage: it is scaled by 100 and compared with a
                        // roll from 0 to 10000. A value of 25 gives a 2500 threshold, which is
                        // about a one-in-four chance.
                        if (Values[33].ParamValue * 100 >= Random.Range(0.0f, 10000.0f))
                        {
                            Trackington.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);

                        }
                    }

                    AttackLimiter = 1;


                }
            }
            else
            {
                ShieldDamagingM(Attacks[AttackNumber].Damage);
                AttackLimiter = 1;
            }
        }

    }
    /// <summary>
    /// Contact handling for PvtSalty's tackle. On a counter it hides the blow particles, stuns the
    /// enemy and refunds the amount in Values[16]. Otherwise the damage is Values[12] rounded to an
    /// int, so 7.6 becomes 8, and it uses the same limiter and Ducking/Grounded rule as ElDuro.
    /// </summary>
    void PvtSaltyTackleAttackDetectM()
    {
        Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript PlayHer = Player.GetComponent<PlayerHeatlhScript>();
        if (Plater.Countering)
        {
            BlowParticles.SetActive(false);
            Values[1].ParamValue = Time.time;

            Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]) * 1.0f;
            ShieldCounterPartsM(Values[16].ParamValue);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        }
        else
        {

            int rawDamage = Mathf.RoundToInt(Values[12].ParamValue);
            if (!Plater.Defending)
            {
                if (AttackLimiter == 0)
                {
                    if (Plater.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || Plater.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
                    {

                        PlayHer.CurrentHealth -= (rawDamage);
                        if (Plater.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            Plater.Fight_States = Explore_Movement.Fighting_States.Hurting;
                            Plater.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                        }
                        AttackLimiter = 1;
                    }
                }
            }
            else
            {
                ShieldDamagingM(rawDamage);
            }
        }


    }
    /// <summary>
    /// Waits until the player has left both Selecting and Starting. It then records both start
    /// positions and picks Top or Bottom with even odds (rolls 0–499 out of 0–999).
    /// </summary>
    private void PartyGhostBattleSettingM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
            if (Plater.Fight_States != Explore_Movement.Fighting_States.Selecting && Plater.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                if (Random.Range(0, 1000) < 500)
                {
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }
                else
                {
                    CurrUpDowPos = UpperDownerPos.Top;
                }
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Records both start positions once the player has left the Starting fight state. It does this
    /// only once per fight.
    /// </summary>
    private void MothyBattleSettingM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
            if (Plater.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Records the start positions right away, without the guard or state check. It also turns off
    /// CanTalk.
    /// </summary>
    public void MothyBattleSetting2M()
    {
        Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
        PlayerStartCombatPos = Player.transform.position;
        CombatStartPos = transform.position;
        CanTalk = false;
        SettedPlayerStartPos = true;
    }

    /// <summary>
    /// Stores the distance from the enemy to the player at the start of combat in Values[2].
    /// CombatStartPos is left untouched here.
    /// </summary>
    private void SaltyBattleSetterM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
            if (Plater.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                Values[2].ParamValue = Vector3.Distance(transform.position, PlayerStartCombatPos);
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Moves both start positions by the same amount along the enemy's right axis, away from the
    /// player's side, so the gap between them does not change. For example, with the enemy at x 10,
    /// the player at x 6, Values[11] equal to 2 and right pointing along +x, they become 12 and 8.
    /// </summary>
    private void ZompoBattleSetterM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
            if (Plater.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                if (PlayerStartCombatPos.x < CombatStartPos.x)
                {
                    CombatStartPos = CombatStartPos + transform.right * Values[11].ParamValue;
                    PlayerStartCombatPos = PlayerStartCombatPos + transform.right * Values[11].ParamValue;
                }
                else
                {
                    CombatStartPos = CombatStartPos - transform.right * Values[11].ParamValue;
                    PlayerStartCombatPos = PlayerStartCombatPos - transform.right * Values[11].ParamValue;
                }
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Records both start positions once the player has left Starting. It does this only once per
    /// fight.
    /// </summary>
    private void BlowieBattleSetterM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
            if (Plater.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;

                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Handles physical contact. Player contact prepares state for the matching enemy type and then
    /// starts combat. Potion contact is checked separately.
    /// </summary>
    void OnCollisionEnter(Collision Enabler)
    {

        if (Enabler.gameObject.tag == "Player" && TypeOfEnemy != TypesOfEnemies.Interacting)
        {
            // Looks up the player the first time it is needed, so the GetComponent calls below
            // have a target.
            if (Player == null)
            {
                Player = Trackington.PlayerFindingMethod3();
            }
            // Starts or continues a fight only if the player is free, or is already fighting
            // nothing or this enemy. This keeps a second enemy from taking over a fight in
            // progress.
            if (Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Fighting || (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement>().TouchedEnemy == null || Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting && Player.GetComponent<Explore_Movement>().TouchedEnemy == gameObject))
            {

                if (TypeOfEnemy == TypesOfEnemies.PartyGhost)
                {
                    GhostCheckForHandyInCombat();
                }
                if (TypeOfEnemy == TypesOfEnemies.DavidBlowie)
                {
                    // Stops every coroutine on this component, including any pending charge timer,
                    // before returning to Friendly.
                    StopAllCoroutines();
                    CurrCombatState = CombatStates.Friendly;
                }
                if (TypeOfEnemy == TypesOfEnemies.ItzySpider)
                {

                    AttackingAll = false;
                }
                if (TypeOfEnemy == TypesOfEnemies.Mothys)
                {

                    if (Random.Range(0, 2000) < 1000)
                    {
                        CurrUpDowPos = UpperDownerPos.Bottom;
                    }
                    else
                    {
                        CurrUpDowPos = UpperDownerPos.Top;
                    }
                    if (CurrCombatState == CombatStates.Attacking)
                    {
                        MothyTackleDetectM();
                    }
                }


                if (TypeOfEnemy == TypesOfEnemies.AntRovers)
                {
                    if (CurrCombatState == CombatStates.Friendly)
                    {
                        CombatStartPos = transform.position;
                    }
                }
                if (TypeOfEnemy == TypesOfEnemies.Larvies)
                {

                    if (Kamikazeing == false)
                    {
                        // The countdown starts only after the larva has landed. Values[0] becomes
                        // the time to act, set between Values[2] and Values[3] seconds from now.
                        // Values[6] is reset to 0.
                        if (GetComponent<LarviesFallingScript>().TouchDown)
                        {
                            Values[1].ParamValue = Time.time;
                            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
                            Values[6].ParamValue = 0;
                            CurrCombatState = CombatStates.Prepping;
                            Kamikazeing = true;
                        }

                    }
                }

                if (TypeOfEnemy == TypesOfEnemies.ElDuro)
                {
                    // Only the x values matter here, so Values[16] holds the absolute horizontal
                    // distance. For example, a player at x 3 and an enemy at x 7 give 4.
                    Vector3 DifferVect = new Vector3(Player.transform.position.x, transform.position.y, transform.position.z);
                    if (DifferVect.x > transform.position.x)
                    {
                        Values[16].ParamValue = DifferVect.x - transform.position.x;
                    }
                    else
                    {
                        Values[16].ParamValue = transform.position.x - DifferVect.x;
                    }
                }


                GeneralCombatStarter();
            }


        }
        // Independent of the player branch, so a potion touching this enemy is always deactivated.
        // The pickup sound plays only once the player is known.
        if (Enabler.gameObject.tag == "Potion")
        {
            if (Player != null)
            {

                GetComponent<AudioSource>().PlayOneShot(Player.GetComponent<PotionHandlerScript>().PickUpSound);


            }
            Enabler.gameObject.SetActive(false);

        }




    }


    /// <summary>
    /// Marks the enemy as in combat, turns off its box collider and turns it to face the player. It
    /// also resets type-specific state. When both sit at the same x, neither facing clip plays.
    /// </summary>
    public void GeneralCombatStarter()
    {

        InCombat = true;
        GetComponent<BoxCollider>().enabled = false;
        if (Player == null)
        {
            Player = Trackington.PlayerFindingMethod3();
        }
        if (CanChase)
        {
            if (Player.transform.position.x < transform.position.x)
            {

                EnemyAnimator.Play(Anims[1].Text);

            }
            if (Player.transform.position.x > transform.position.x)
            {

                EnemyAnimator.Play(Anims[0].Text);

            }
        }
        if (TypeOfEnemy == TypesOfEnemies.Volcanoid)
        {

            Values[20].ParamValue = 0;
        }
        if (TypeOfEnemy == TypesOfEnemies.MaskedKid)
        {
            // Freezes rotation and X/Z movement, which leaves only vertical motion free.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            Trackington.AuSourceStopper(GetComponent<AudioSource>());
        }
        if (Patrols)
        {
            MovementVector = new Vector3(0, 0, 0);

            if (Player.transform.position.x < transform.position.x)
            {

                EnemyAnimator.Play(Anims[1].Text);

            }
            if (Player.transform.position.x > transform.position.x)
            {

                EnemyAnimator.Play(Anims[0].Text);

            }
        }
        // Each bonus timer is reduced by one frame's deltaTime per call.
        ExpTimer -= Time.deltaTime;
        ItemTimer -= Time.deltaTime;
        CashTimer -= Time.deltaTime;
    }

    /// <summary>
    /// Spawns the shield according to ShieldMode. Modes without a case do nothing.
    /// </summary>
    private void ShieldSpawnModesChecker()
    {
        if (Shielded && !SpawnedShield)
        {
            switch (ShieldMode)
            {
                case ShieldSpawnModes.AtStart:
                    AtStartShieldM();
                    break;

                case ShieldSpawnModes.OnAgro:

                    OnAgroShieldM();
                    break;

                case ShieldSpawnModes.WhenCritical:
                    WhenCriticalShieldM();
                    break;




            }
        }

    }

    private void WhenCriticalShieldM()
    {
        if (InCombat)
        {
            // The shield appears only between zero and half health. For example, with a MaxHp of
            // 40 it spawns at an HP from 1 to 20, but not at 0.
            if (HP > 0 && HP <= MaxHp / 2)
            {
                SpawnTheShieldM();
            }
        }
    }

    private void OnAgroShieldM()
    {
        if (InCombat)
        {
            if (CurrCombatState != CombatStates.Friendly)
            {
                SpawnTheShieldM();
            }

        }

    }

    private void AtStartShieldM()
    {
        if (InCombat)
        {
            if (TypeOfEnemy != TypesOfEnemies.MaskedKid)
            {
                SpawnTheShieldM();
            }
            else
            {
                // MaskedKid waits until the player is past the Starting state and standing on
                // ground.
                if (Player.GetComponent<Explore_Movement>().Fight_States != Explore_Movement.Fighting_States.Starting)
                {
                    if (Player.GetComponent<Explore_Movement>().GroundBelow == true)
                    {
                        SpawnTheShieldM();
                    }

                }

            }


        }

    }

    /// <summary>
    /// Sets Enemy on the prefab before spawning. It then looks up the spawned copy by its "(Clone)"
    /// name and sets Enemy on it too.
    /// </summary>
    private void SpawnTheShieldM()
    {
        ShieldPrefab.GetComponent<ShieldScript>().Enemy = this.gameObject;
        // Places the shield 40% of the way from the enemy to the player. For example, an enemy at
        // x 0 and a player at x 10 put it at x 4.
        ObjectPool.Spawn(ShieldPrefab, Vector3.Lerp(transform.position, Player.transform.position, 0.4f));
        GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>().Enemy = this.gameObject;
        SpawnedShield = true;

    }






    /// <summary>
    /// After 3.8 seconds it allows blowing again. If the player is out of bounds, it also nudges
    /// the enemy 0.01 units along its own right axis, in the direction GoingRight selects.
    /// </summary>
    IEnumerator WaitToBlowAgain()
    {

        yield return new WaitForSeconds(3.8f);
        Blowing = false;
        if (!PlayerInBounds)
        {
            if (GoingRight)
            {
                GetComponent<Rigidbody>().transform.Translate(Vector3.right * 0.01f);
            }


            else if (GoingRight == false)
            {
                GetComponent<Rigidbody>().transform.Translate(Vector3.right * -0.01f);
            }

        }

    }

    /// <summary>
    /// Animation-complete callback with the tk2d signature. It returns to the facing clip (Anims[1]
    /// when the player is on the left, Anims[0] on the right) and, while Blowing, schedules
    /// WaitToBlowAgain.
    /// </summary>
    void AttackCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {


        if (PlayerLeft)
        {

            EnemyAnimator.Play(Anims[1].Text);


        }
        else if (PlayerRight)
        {

            EnemyAnimator.Play(Anims[0].Text);


        }

        if (Blowing)
        {
            StartCoroutine(WaitToBlowAgain());
        }



    }

    /// <summary>
    /// Animation-complete callback that begins a charged attack. It sets the limiter so that
    /// ChargeTimer deals one hit, plays charge clip Anims[7] or Anims[6] by side, and restarts the
    /// timer, whose ChargeTime is passed through AccelTimeReducerM. ChargeTimer later switches
    /// Prepping to Attacking.
    /// </summary>
    void ChargeInKindDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {

        if (PlayerLeft)
        {

            EnemyAnimator.Play(Anims[1].Text);


        }
        else if (PlayerRight)
        {

            EnemyAnimator.Play(Anims[0].Text);


        }
        AttackLimiter = 1;
        Charging = true;




        if (PlayerLeft)
        {

            EnemyAnimator.Play(Anims[7].Text);


        }
        if (PlayerRight)
        {

            EnemyAnimator.Play(Anims[6].Text);


        }
        // Stopping the old timer first ensures only one pending charge timer exists.
        StopCoroutine(AttackerRutine);
        AttackerRutine = ChargeTimer(AccelTimeReducerM(ChargeTime));
        StartCoroutine(AttackerRutine);
        CurrCombatState = CombatStates.Prepping;


    }



    /// <summary>
    /// Contact handling for the Batty bite. A counter stuns the enemy. Otherwise it compares the
    /// player's battle state against the attack's AreasOfHit. On a match it calls MakeBloodSuckM,
    /// may apply Burnt using Values[34] as a percentage, and moves to OtherAttacking. On a miss it
    /// refunds player stamina, flips sides with even odds (rolls 0–1499 of 0–2999) and runs
    /// BattyAttackEndCheckM.
    /// </summary>
    void BattyTackleDetectM()
    {

        bool AttackDetected;
        AttackDetected = false;
        Explore_Movement Plater = Player.GetComponent<Explore_Movement>();
        if (Plater.Countering)
        {
            Values[1].ParamValue = Time.time;

            Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]) * 1.0f;
            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;

        }
        else
        {

            for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
            {
                if (Plater.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
                {
                    if (AttackDetected == false)
                    {
                        AttackDetected = true;
                        Plater.MakeBloodSuckM();
                        if (LampBounds)
                        {
                            if (Values[34].ParamValue * 100 >= Random.Range(0.0f, 10000.0f))
                            {
                                Trackington.GivePlayerStatus(PlayerHeatlhScript.Statuses.Burnt);

                            }
                        }

                        break;

                    }
                }


            }
            if (AttackDetected == false)
            {
                AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                if (Random.Range(0, 3000) < 1500)
                {
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                }
                BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
            }
            else
            {

                CurrCombatState = CombatStates.OtherAttacking;
            }

        }




    }
    /// <summary>
    /// Contact handling for the Mothy tackle. On a counter it stuns the enemy and refunds stamina
    /// from the first attack entry. A matching hit area deals damage only while the limiter is
    /// open. If the area matches but the limiter is closed, the contact counts as a miss and
    /// refunds stamina. A hit always flips sides, while misses and shield blocks flip with even
    /// odds. Every non-counter path ends in Responding.
    /// </summary>
    void MothyTackleDetectM()
    {
        bool AttackDetected;
        AttackDetected = false;
        Explore_Movement Plater = Player.GetComponent<Explore_Movement>();


        if (Player.GetComponent<Explore_Movement>().Countering)
        {
            Values[1].ParamValue = Time.time;

            Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]) * 1.0f;
            ShieldCounterPartsM(Attacks[0].StaminaRegenOnMiss);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        }
        else
        {
            if (!Player.GetComponent<Explore_Movement>().Defending)
            {
                for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
                {

                    if (Plater.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
                    {
                        if (AttackDetected == false)
                        {
                            if (AttackLimiter == 0)
                            {

                                AttackLimiter = 1;
                                PlayerHeatlhScript PlayHer = Player.GetComponent<PlayerHeatlhScript>();
                                PlayHer.CurrentHealth -= Attacks[AttackNumber].Damage;
                                if (Attacks[AttackNumber].AttackType != PlayerHeatlhScript.Statuses.Normal)
                                {
                                    // Random.Range on ints leaves out the upper bound, giving
                                    // 0–99; because the check is <, a StatusChance of N
                                    // applies the status N% of the time.
                                    if (Random.Range(0, 100) < Attacks[AttackNumber].StatusChance)
                                    {
                                        PlayHer.CurrStatus = Attacks[AttackNumber].AttackType;
                                    }

                                }
                                if (Plater.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                                {
                                    Plater.Fight_States = Explore_Movement.Fighting_States.Hurting;
                                    Plater.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                                }
                                AttackDetected = true;
                                break;
                            }
                        }
                    }


                }
                if (AttackDetected == false)
                {
                    AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);
                    if (Random.Range(0, 3000) < 1500)
                    {
                        PlayerLeft = !PlayerLeft;
                        PlayerRight = !PlayerRight;
                    }
                }
                else
                {
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                }


            }
            else
            {
                ShieldDamagingM(Attacks[AttackNumber].Damage);
                if (Random.Range(0, 3000) < 1500)
                {
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                }
            }
            CurrCombatState = CombatStates.Responding;
        }





    }




}
