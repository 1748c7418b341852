/*
 * Spawns a shield next to the first in-combat enemy, grows it in over a random time, then floats
 * it between that enemy and the player while it turns to face the player. Each frame, UberM first
 * finds the enemy and then its EnemyHealthPointsScript. After that it checks combat status, player
 * side and damage, and it drives three state machines: CurrState for the life cycle, CurrAnimState
 * for which completion callback is attached, and HideState for hiding. Damage is read from outside
 * changes to the public Hp, which fall into bands of thirds of MaxHp. Breaking plays Anims[7], and
 * the pooled object is recycled when that clip completes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ShieldScript : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Clip names by index: 0 plays on enable and on reshowing, 1 to 3 are the idle clips for the
    /// Full, Half and Crit bands, 4 to 6 are the hit clips for the same bands, and 7 plays on
    /// breaking.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Index roles: 0 is the end time of the current timed window, 1 its start and 2 the current
    /// time. 3-4 is the grow-in duration range and 5-6 the size range. 7-8 is the float cycle
    /// length range, 9-10 the sway amplitude range and 11 the chosen amplitude. 12 is cycle
    /// progress, 13 is the enemy-to-player fraction, 14 is the per-frame easing factor and 15-16
    /// its range.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// CompareHp holds the Hp that DamageMeM last handled, so any outside change to Hp shows up as
    /// a difference on the next frame.
    /// </summary>
    public int MaxHp, Hp, CompareHp;
    public GameObject Player, Enemy;
    EnemyHealthPointsScript EnemScr;
    RaycastHit hit;
    public bool PlayerLeft, PlayerRight;
    Vector3 SizHolder, TargetPos;
    public AnimationCurve FloatCurve;
    public AudioClip SpawnSound, CrackSound, BreakSound;
    tk2dSprite Spritter;
    tk2dSpriteAnimator ShieldAnimator;

    public enum Staters { Booting, Starting, Floating, Dead, Nuller };
    public Staters CurrState;
    public enum HideStaters { Null, Showed, Hidden };
    public HideStaters HideState;
    public enum AnimStaters { Whitening, FadeStarting, Normal, Hitted, Broken, Fading };
    public AnimStaters CurrAnimState;
    public enum ShieldStaters { Full, Half, Crit, Broken };
    /// <summary>
    /// PreShieldState is the band after the previous hit, so the crack sound plays only when a hit
    /// moves the shield into a new band.
    /// </summary>
    public ShieldStaters CurrShieldState, PreShieldState;
    public AnimStaters ToShieldState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    bool Failsafing;
    float FailsafeTimeHolder;
    /// <summary>
    /// Set by DetectWhenFollowM. Enemy types that don't assign it leave it at whatever value it
    /// last held, including a value from an earlier pooled use.
    /// </summary>
    bool FollowIt;
    /// <summary>
    /// Goes true once breaking starts. It blocks a second break and any further damage handling.
    /// </summary>
    bool KillerMe;
    #endregion
    #region Ennumerators

    IEnumerator ShieldKiller()
    {
        yield return new WaitForSeconds(0.320f);
        ObjectPool.Recycle(this);
    }

    private void ShieldStarDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        if (PlayerLeft)
            ShieldAnimator.Play("Shield L Full");
        if (PlayerRight)
            ShieldAnimator.Play("Shield R Full");
    }

    #endregion
    /// <summary>
    /// Resets everything that a pooled reuse needs. The player and the components are looked up
    /// only once, while ShieldAnimator is still null.
    /// </summary>
    private void OnEnable()
    {
        Failsafing = false;
        KillerMe = false;
        CurrState = Staters.Nuller;
        Enemy = null;
        EnemScr = null;
        if (ShieldAnimator == null)
        {
            Trackingtong.PlayerFindingMethod2(ref Player);
            Spritter = GetComponent<tk2dSprite>();
            ShieldAnimator = GetComponent<tk2dSpriteAnimator>();
        }
        // Drops a completion callback left over from an earlier use, so it can't swap clips on, or
        // recycle, the newly enabled shield.
        ShieldAnimator.AnimationCompleted = null;
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        Hp = MaxHp;
        CompareHp = Hp;
        Trackingtong.PlayOneShotOnSecondary(SpawnSound);
        GetComponent<Collider>().enabled = false;
        PlayerRight = false;
        PlayerLeft = false;

        // When the player is to the left, the rotation below comes out near 180 degrees, and FlipY
        // keeps the sprite from being drawn upside down.
        if (Player.transform.position.x < transform.position.x)
        {

            Spritter.FlipX = false;
            Spritter.FlipY = true;
        }
        else
        {

            Spritter.FlipX = false;
            Spritter.FlipY = false;
        }

        // The Atan2 of the offsets gives the angle toward the player in degrees; a player 2 units
        // to the left at the same height gives 180.
        float Xdif = Player.transform.position.x - transform.position.x;
        float deg = Mathf.Atan2(Player.transform.position.y - transform.position.y, Xdif) * Mathf.Rad2Deg;
        Quaternion ToQuaternion = Quaternion.Euler(0, 0, deg);
        transform.rotation = ToQuaternion;
        ShieldAnimator.Play(Anims[0].Text);
        // Starts at zero scale so that StartingM can grow it to SizHolder.
        transform.localScale = Vector3.zero;
        CurrAnimState = AnimStaters.Whitening;
        PreShieldState = ShieldStaters.Full;
        CurrShieldState = ShieldStaters.Full;
        HideState = HideStaters.Null;
        CurrState = Staters.Booting;
    }
    private void Update()
    {
        UberM();
    }

    /// <summary>
    /// The per-frame checks need EnemScr, so they wait until the enemy and then its script are
    /// found, one step per frame. The state switches below run either way.
    /// </summary>
    private void UberM()
    {
        if (Enemy == null)
        {
            EnemyFillingM();
        }
        else if (EnemScr == null)
        {
            EnemScr = Enemy.GetComponent<EnemyHealthPointsScript>();
        }
        else
        {
            DisablerM();
            PlayerSideDetectM();
            DamageMeM();
            // Whitening and Hitted attach HittDelgatorM, so the current clip falls back to the
            // idle clip when it ends. Broken attaches BreakingDelgator, so the break clip ends in
            // a recycle.
            switch (CurrAnimState)
            {
                case AnimStaters.Whitening:
                    FadeStartingM();
                    break;

                case AnimStaters.FadeStarting:

                    break;

                case AnimStaters.Normal:

                    break;

                case AnimStaters.Hitted:
                    FadeStartingM();
                    break;

                case AnimStaters.Broken:
                    BreakingM();
                    break;
                case AnimStaters.Fading:

                    break;
            }
        }
        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;

            case Staters.Starting:
                StartingM();
                break;

            case Staters.Floating:
                FloatingM();
                break;

            case Staters.Dead:
                DeadShieldM();
                break;

            case Staters.Nuller:

                break;
        }
        switch (HideState)
        {
            case HideStaters.Showed:
                HideShowedM();
                break;
            case HideStaters.Hidden:
                HideHiddenM();
                break;
            case HideStaters.Null:

                break;
        }
        InvisibleFailsafeM();
    }

    /// <summary>
    /// Unless the shield is hidden on purpose, the renderer is forced back on every frame.
    /// </summary>
    private void InvisibleFailsafeM()
    {
        if (HideState != HideStaters.Hidden)
        {
            if (!GetComponent<Renderer>().enabled)
            {
                GetComponent<Renderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Restarts the break clip if something replaced it, so that the completion callback from
    /// BreakingM still ends in a recycle.
    /// </summary>
    private void DeadShieldM()
    {
        if (!ShieldAnimator.IsPlaying(Anims[7].Text))
            ShieldAnimator.Play(Anims[7].Text);
    }

    /// <summary>
    /// Arms a four-second timer when the named sprite frame is shown with the renderer on. If that
    /// frame is still showing when the timer lapses, the shield breaks, and any other frame disarms
    /// the timer.
    /// </summary>
    private void FailsafeM()
    {
        if (Spritter.CurrentSprite.name == "Evil Shield 6")
        {
            if (!Failsafing)
            {
                if (GetComponent<Renderer>().enabled)
                {
                    FailsafeTimeHolder = Time.time + 4.0f;
                    Failsafing = true;
                }
            }
            else
            {
                if (GetComponent<Renderer>().enabled)
                    if (Time.time > FailsafeTimeHolder)
                        KillMeM();
            }
        }
        else
        {
            Failsafing = false;
        }
    }

    /// <summary>
    /// Hiding takes two frames: the first starts clip 0 with the collider off, and the next,
    /// finding that clip playing, turns the renderer off.
    /// </summary>
    private void HideHiddenM()
    {
        if (GetComponent<Renderer>().enabled)
        {
            if (!ShieldAnimator.IsPlaying(Anims[0].Text))
            {
                Trackingtong.PlayOneShotOnSecondary(SpawnSound);
                GetComponent<Collider>().enabled = false;
                ShieldAnimator.Play(Anims[0].Text);
                CurrAnimState = AnimStaters.Whitening;
            }
            else
            {
                GetComponent<Renderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// If the shield is hidden, ReBootM shows it again. Once Whitening is set, the hit clip for the
    /// current band plays and the state moves to Hitted, so that HittDelgatorM later returns the
    /// shield to idle.
    /// </summary>
    private void HideShowedM()
    {
        if (!GetComponent<Renderer>().enabled)
        {
            ReBootM();
        }
        else
        {
            if (CurrAnimState == AnimStaters.Whitening)
            {
                // Same bands as DamageMeM. Hp at or below zero plays no clip but still sets
                // Hitted.
                if (Hp > (MaxHp) / 3 * 2 && Hp <= MaxHp)
                {
                    ShieldAnimator.Play(Anims[4].Text);
                }
                else if (Hp > (MaxHp) / 3 && Hp <= (MaxHp) / 3 * 2)
                {
                    ShieldAnimator.Play(Anims[5].Text);
                }
                else if (Hp > 0 && Hp <= (MaxHp) / 3)
                {
                    ShieldAnimator.Play(Anims[6].Text);
                }
                CurrAnimState = AnimStaters.Hitted;
            }
        }
    }

    /// <summary>
    /// Unlike HideHiddenM, this turns the collider back on at once.
    /// </summary>
    private void ReBootM()
    {
        GetComponent<Renderer>().enabled = true;
        Trackingtong.PlayOneShotOnSecondary(SpawnSound);
        GetComponent<Collider>().enabled = true;
        ShieldAnimator.Play(Anims[0].Text);
        CurrAnimState = AnimStaters.Whitening;
    }

    /// <summary>
    /// Acts only when Hp differs from CompareHp. It shows the amount lost as a number (CompareHp 10
    /// and Hp 7 gives "3"), plays the hit clip for the band, and cracks only on a change of band.
    /// </summary>
    private void DamageMeM()
    {
        if(CompareHp != Hp && !KillerMe)
        {
            Trackingtong.MakeShieldNumbers(gameObject, (CompareHp - Hp).ToString());
            // Bands use integer division. With MaxHp 10, 10/3*2 is 6 and 10/3 is 3, so Hp 7-10 is
            // Full, 4-6 is Half, 1-3 is Crit and 0 or below breaks. Hp above MaxHp matches no band
            // and only updates CompareHp.
            if (Hp > (MaxHp) / 3 * 2 && Hp <= MaxHp)
            {
                ShieldAnimator.Play(Anims[4].Text);
                CurrAnimState = AnimStaters.Hitted;
                CurrShieldState = ShieldStaters.Full;
                if (PreShieldState != CurrShieldState)
                {
                    Trackingtong.Testtem(GetComponent<AudioSource>(), CrackSound);
                }
            }
            else if (Hp > (MaxHp) / 3 && Hp <= (MaxHp) / 3 * 2)
            {
                ShieldAnimator.Play(Anims[5].Text);
                CurrAnimState = AnimStaters.Hitted;
                CurrShieldState = ShieldStaters.Half;
                if (PreShieldState != CurrShieldState)
                {
                    Trackingtong.Testtem(GetComponent<AudioSource>(), CrackSound);
                }
            }
            else if (Hp > 0 && Hp <= (MaxHp) / 3)
            {
                ShieldAnimator.Play(Anims[6].Text);
                CurrAnimState = AnimStaters.Hitted;
                CurrShieldState = ShieldStaters.Crit;
                if (PreShieldState != CurrShieldState)
                {
                    Trackingtong.Testtem(GetComponent<AudioSource>(), CrackSound);
                }
            }
            else if (Hp <= 0)
            {
                KillMeM();
            }
            // After a break, KillMeM has already set Broken, so Broken becomes the previous band.
            PreShieldState = CurrShieldState;
            CompareHp = Hp;
        }
    }

    /// <summary>
    /// Reassigned every frame while Broken, which replaces HittDelgatorM attached in an earlier
    /// frame.
    /// </summary>
    private void BreakingM()
    {
        ShieldAnimator.AnimationCompleted = BreakingDelgator;
    }
    private void BreakingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        ObjectPool.Recycle(transform);
    }

    private void FadeStartingM()
    {
        ShieldAnimator.AnimationCompleted = HittDelgatorM;
    }

    /// <summary>
    /// Position and rotation are updated only while FollowIt is true.
    /// </summary>
    private void FloatingM()
    {
        DetectWhenFollowM();
        if(FollowIt)
        {
            FloatPoosingM();
            FloatRottingM();
        }
    }

    /// <summary>
    /// Sets FollowIt from the enemy type and combat state. Mothys are not followed while Attacking,
    /// PvtSalty not while moving in or out, and Battys not while moving or in either attack state.
    /// Zompos, Interacting and any type not listed leave FollowIt unchanged.
    /// </summary>
    private void DetectWhenFollowM()
    {
        if (EnemScr != null)
        {
            switch (EnemScr.TypeOfEnemy)
            {
                case EnemyHealthPointsScript.TypesOfEnemies.Zompos:
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.Interacting:
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
                    FollowIt = true;
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                    if (EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking)
                    {
                        FollowIt = true;
                    }
                    else
                    {
                        FollowIt = false;
                    }
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
                    FollowIt = true;
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
                    if (EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingIn && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut)
                    {
                        FollowIt = true;
                    }
                    else
                    {
                        FollowIt = false;
                    }
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
                    FollowIt = true;
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                    if (EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingIn && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.OtherAttacking)
                    {
                        FollowIt = true;
                    }
                    else
                    {
                        FollowIt = false;
                    }
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
                    FollowIt = true;
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
                    FollowIt = true;
                    break;
                case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                    FollowIt = true;
                    break;
            }

        }
    }

    /// <summary>
    /// Eases the rotation toward facing the player by the same per-frame fraction, Values[14], that
    /// eases the position.
    /// </summary>
    private void FloatRottingM()
    {
        float Xdif = Player.transform.position.x - transform.position.x;
        float deg = Mathf.Atan2(Player.transform.position.y - transform.position.y, Xdif) * Mathf.Rad2Deg;
        Quaternion ToQuaternion = Quaternion.Euler(0, 0, deg);
        transform.rotation = Quaternion.Lerp(transform.rotation, ToQuaternion, Values[14].ParamValue);
    }
    /// <summary>
    /// Runs in cycles. When the window in Values[0] has passed, it picks a new amplitude, easing
    /// factor and cycle length. On the first Floating frame the grow-in end time has already
    /// passed, so a cycle starts at once.
    /// </summary>
    private void FloatPoosingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[11].ParamValue = UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);
            Values[14].ParamValue = UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        }
        else
        {
            // Progress through the cycle from 0 to 1 drives FloatCurve, which sways the target
            // along the shield's up axis around a point Values[13] of the way from the enemy to
            // the player.
            Values[12].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
            TargetPos = Vector3.Lerp(Enemy.transform.position, Player.transform.position, Values[13].ParamValue);
            TargetPos += transform.up * ((Values[11].ParamValue) * FloatCurve.Evaluate(Values[12].ParamValue));
            // z is kept 0.008 below the enemy's z, whatever the sway.
            TargetPos = new Vector3(TargetPos.x, TargetPos.y, Enemy.transform.position.z - 0.008f);
            transform.position = Vector3.Lerp(transform.position, TargetPos,Values[14].ParamValue);
        }
       
    }

    /// <summary>
    /// Grows the shield over the window set in BootingM. With start 10, end 10.5 and a current time
    /// of 10.25, InverseLerp gives 0.5, so the scale is half of SizHolder.
    /// </summary>
    private void StartingM()
    {
        
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // At the end of the window the shield becomes hittable and moves on to Floating.
            Trackingtong.MakeWhiteFlash();
            GetComponent<Collider>().enabled = true;
            ShieldAnimator.Play(Anims[4].Text);
            CurrAnimState = AnimStaters.FadeStarting;
            CurrState = Staters.Floating;
        }
        else
        {
            float StartLerp = Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue, Values[2].ParamValue);
            transform.localScale = Vector3.Lerp(Vector3.zero, SizHolder, StartLerp);
        }


    }

    /// <summary>
    /// Waits for an enemy, then picks a uniform size and a grow-in window that starts now.
    /// </summary>
    private void BootingM()
    {
        if(Enemy != null)
        {
            float SizeSize = UnityEngine.Random.Range(Values[5].ParamValue,Values[6].ParamValue);
            SizHolder = new Vector3(SizeSize, SizeSize, SizeSize);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            CurrState = Staters.Starting;
        }
        else
        {
            EnemyFillingM();
        }
    }

    /// <summary>
    /// Takes the first object tagged Enemy whose EnemyHealthPointsScript is in combat. If tagged
    /// objects exist but none is in combat, Enemy stays null and the search repeats next frame. If
    /// no tagged object exists, the shield breaks and recycles when its clip completes.
    /// </summary>
    private void EnemyFillingM()
    {
        GameObject[] EnemList = GameObject.FindGameObjectsWithTag("Enemy");
        if (EnemList.Length != 0)
        {
            for (int i = 0; i < EnemList.Length; i++)
            {
                if (EnemList[i].GetComponent<EnemyHealthPointsScript>())
                {
                    if (EnemList[i].GetComponent<EnemyHealthPointsScript>().InCombat)
                    {
                        Enemy = EnemList[i];
                        break;
                    }
                }
            }
        }
        else
        {
            KillMeM();
            ShieldAnimator.AnimationCompleted = BreakingDelgator;
        }
    }

    /// <summary>
    /// Breaks the shield once its enemy leaves combat, is disabled or reaches zero HP.
    /// </summary>
    private void DisablerM()
    {
        if (!EnemScr.InCombat || !EnemScr.enabled || EnemScr.HP <= 0)
        {
            KillMeM();
        }
    }

    /// <summary>
    /// Runs when a hit or spawn clip completes, and switches to the idle clip for the current band.
    /// </summary>
    private void HittDelgatorM(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        switch (CurrShieldState)
        {
            case ShieldStaters.Full:
                ShieldAnimator.Play(Anims[1].Text);
                break;
            case ShieldStaters.Half:
                ShieldAnimator.Play(Anims[2].Text);
                break;
            case ShieldStaters.Crit:
                ShieldAnimator.Play(Anims[3].Text);
                break;
        }
        CurrAnimState = AnimStaters.Normal;
    }

    /// <summary>
    /// Runs once per enable because of KillerMe, so repeated calls from the damage, combat and
    /// search checks do nothing after the first.
    /// </summary>
    private void KillMeM()
    {
        if (!KillerMe)
        {
            Trackingtong.Testtem(GetComponent<AudioSource>(), BreakSound);
            ShieldAnimator.Play(Anims[7].Text);
            CurrAnimState = AnimStaters.Broken;
            CurrShieldState = ShieldStaters.Broken;
            CurrState = Staters.Dead;
            KillerMe = true;
        }
    }

    /// <summary>
    /// Mirrors the sprite and the box collider's center y to match the player's side. Each branch
    /// acts only on a change of side, and equal x values change nothing.
    /// </summary>
    private void PlayerSideDetectM()
    {
        if (Player.transform.position.x < transform.position.x)
        {
            if (!PlayerLeft)
            {
                Spritter.FlipX = false;
                Spritter.FlipY = true;
                PlayerRight = false;
                PlayerLeft = true;
                BoxCollider Belloy = GetComponent<BoxCollider>();
                if (Belloy.center.y < 0)
                {
                    // Makes center.y positive while the player is to the left; the other branch
                    // makes it negative.
                    Belloy.center = new Vector3(Belloy.center.x, Belloy.center.y * -1, Belloy.center.z);
                }
            }
        }

        if (Player.transform.position.x > transform.position.x)
        {
            if (!PlayerRight)
            {
                Spritter.FlipX = false;
                Spritter.FlipY = false;
                PlayerLeft = false;
                PlayerRight = true;
                BoxCollider Belloy = GetComponent<BoxCollider>();
                if (Belloy.center.y > 0)
                {
                    Belloy.center = new Vector3(Belloy.center.x, Belloy.center.y * -1, Belloy.center.z);
                }

            }
        }

    }
}
