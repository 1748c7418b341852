/*
 * Drives the player's shield object. On load it reads the number of owned upgrades and the saved
 * durability from PlayerPrefs, picks the matching max durability and clip list, caches the effect
 * components and deactivates itself until other code enables it. Other code lowers the public
 * ShieldDuability. Each frame ShieldDamageM spots the drop against CompareDuability, plays hit
 * feedback and recomputes the state, and ShieldAnimsManager turns that state into clips, crack
 * sounds and, on the last frame of the break clip, the saved broken state. MakeCounterEffects
 * opens a timed full-screen filter that DrawFilterCheckM and OnGUI show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerShieldScr : MonoBehaviour
{
    public enum ShieldLevels
    {
        Basic,
        Sturdy,
        Super,
        Legendary
    }
    public enum ShieldStates
    {
        OverHalf,
        LessHalf,
        Critical,
        Breaked,
        Hidding,
        Hitted
    }

    public enum OverStates
    {
        Useable,
        Broken
    }

    /// <summary>
    /// Helper used here to play sounds, show damage numbers and find the player object.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Explore_Movement Explorer;
    /// <summary>
    /// PlayerPrefs keys for owned shield upgrades. Entry 0 is never read, and each key from index 1
    /// that holds 1 raises StartCounter by one.
    /// </summary>
    public List<StringsBuilder> ShieldLevelPref = new List<StringsBuilder>();
    /// <summary>
    /// Max durability for each upgrade count. It is indexed by StartCounter and rounded to an int.
    /// </summary>
    public List<FloatsBuilder> ShieldLevelsDarability = new List<FloatsBuilder>();
    public Vector3 TargetPos;
    public float MoveSpeed;

    /// <summary>
    /// Time.time up to which DrawFilterCheckM keeps the full-screen filter on. MakeCounterEffects
    /// sets it.
    /// </summary>
    private float MaxTimeHolder;

    public int ShieldMaxDura;
    /// <summary>
    /// Current durability, lowered by other code. ShieldDamageM reports its difference from
    /// CompareDuability as a hit.
    /// </summary>
    public int ShieldDuability;
    /// <summary>
    /// Durability as of the last processed hit. HiddingDelgator also restores ShieldDuability from
    /// it.
    /// </summary>
    public int CompareDuability;
    public GameObject BlockEffects;
    public float LightIntent;
    private Light BlockLight;
    private ParticleSystem BlockParts;
    /// <summary>
    /// One clip-name list per upgrade count. Within a list, 0 plays on hide and hit, 1 on break,
    /// and 2, 3 and 4 for the top, middle and low durability thirds.
    /// </summary>
    public List<StringListBuilderSCr> Anims = new List<StringListBuilderSCr>();
    private List<StringsBuilder> CurrAnims = new List<StringsBuilder>();
    /// <summary>
    /// Sprite names for the cover sprite: entry 0 is used during Slash and entry 1 during WebStuck.
    /// </summary>
    public List<StringsBuilder> OtherSpriteNames = new List<StringsBuilder>();
    private tk2dSpriteAnimator Amminator;
    private bool DrawFilter;
    public Texture2D Filter;
    public float FilterTimer;
    public GameObject CounterEffects;
    public float CounterIntent;
    private Light CounterLight;
    private ParticleSystem CounterParts;
    IEnumerator FlashRutine;
    /// <summary>
    /// Set once the middle-third crack sound has played, so restarting that clip stays silent until
    /// durability climbs back above the band.
    /// </summary>
    private bool Cracked1;
    /// <summary>
    /// Same as Cracked1, but for the low-third crack sound.
    /// </summary>
    private bool Cracked2;
    public GameObject CoverSpriteObjt;
    private tk2dSprite CoverSprite;
    public BattleHudButtonManagerScr ShieldHudScr;
    public ShieldLevels ShieldLevel;
    public OverStates OverState;
    public ShieldStates ShieldState;
    /// <summary>
    /// Number of owned upgrade keys. It selects the durability entry, the level and the clip list.
    /// </summary>
    private int StartCounter;

    private void Awake()
    {
        StartCheckingM();
    }

    /// <summary>
    /// Reads saved state and caches components, then deactivates the shield, so callers must
    /// activate it before it shows or updates.
    /// </summary>
    public void StartCheckingM()
    {
        Amminator = GetComponent<tk2dSpriteAnimator>();
        CoverSprite = CoverSpriteObjt.GetComponent<tk2dSprite>();
        // Any value other than 1 marks the shield broken and refreshes the HUD. A positive saved
        // durability further down overrides this and writes the flag back to 1.
        if (PlayerPrefs.GetInt("UnbrokenShield") == 1)
        {
            OverState = OverStates.Useable;
        }
        else
        {
            ShieldHudScr.RefreshBoolsM();
            OverState = OverStates.Broken;
        }
        StartCounter = 0;
        // Counts the owned upgrades, starting at index 1. With keys 1 to 3 set and key 4 unset,
        // StartCounter is 3, which gives Super, ShieldLevelsDarability[3] and Anims[3].
        for (int a = 1; a < ShieldLevelPref.Count; a++)
        {
            if (PlayerPrefs.GetInt(ShieldLevelPref[a].Text) == 1)
            {
                StartCounter++;
            }
        }
        ShieldMaxDura = Mathf.RoundToInt(ShieldLevelsDarability[StartCounter].ParamValue);
        ShieldDuability = PlayerPrefs.GetInt("TempShieldDurability");
        // Starting both values equal means loading never counts as a hit.
        CompareDuability = ShieldDuability;
        // A count of 0 matches no case, so ShieldLevel keeps its existing value.
        switch (StartCounter)
        {
            case 1:
                ShieldLevel = ShieldLevels.Basic;
                break;
            case 2:
                ShieldLevel = ShieldLevels.Sturdy;
                break;
            case 3:
                ShieldLevel = ShieldLevels.Super;
                break;
            case 4:
                ShieldLevel = ShieldLevels.Legendary;
                break;
        }
        if (ShieldDuability > 0)
        {
            PlayerPrefs.SetInt("UnbrokenShield", 1);
            OverState = OverStates.Useable;
        }
        CurrAnims = Anims[StartCounter].Listt;
        BlockLight = BlockEffects.GetComponent<Light>();
        BlockParts = BlockEffects.GetComponent<ParticleSystem>();
        CounterLight = CounterEffects.GetComponent<Light>();
        CounterParts = CounterEffects.GetComponent<ParticleSystem>();
        FlashRutine = FlashTimer();
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Sets the crack flags from the current durability before choosing a state. A shield
        // re-enabled while already in a cracked band therefore does not replay that band's crack
        // sound.
        ShieldSoundSetterM();
        ShieldStateSetterM();
    }

    private void Update()
    {
        // Order matters: damage detection sets the state first, and the band refresh and the
        // animation switch read it in the same frame.
        ShieldDamageM();
        ShieldStateSetterM2();
        ShieldAnimsManager();
        ShieldMovingM();
        DrawFilterCheckM();
        CoverSpriteManagerM();
    }

    private void CoverSpriteManagerM()
    {
        // The cover sprite shows only while the player is in OtherFigthing, the shield is not
        // breaking, hit or hiding, and the shield clip is past its first frame. Every other case
        // hides it.
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
        {
            if (ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hitted && ShieldState != ShieldStates.Hidding)
            {
                if (Amminator.CurrentFrame >= 1)
                {
                    // Mirrors the shield sprite so the cover faces the same way.
                    CoverSprite.FlipX = GetComponent<tk2dSprite>().FlipX;
                    switch (Explorer.CurrOtherCombatState)
                    {
                        case Explore_Movement.OtherCombatStates.SpitStuck:
                            CoverAblerM(true);
                            CoverSpriteMakerM(0);
                            break;
                        case Explore_Movement.OtherCombatStates.WebStuck:
                            CoverAblerM(true);
                            CoverSpriteMakerM(1);
                            break;
                        default:
                            CoverAblerM(false);
                            break;
                    }
                }
                else
                {
                    CoverAblerM(false);
                }
            }
            else
            {
                CoverAblerM(false);
            }
        }
        else
        {
            CoverAblerM(false);
        }
    }

    private void CoverSpriteMakerM(int Maker)
    {
        if(CoverSprite.name != OtherSpriteNames[Maker].Text)
        {
            CoverSprite.SetSprite(OtherSpriteNames[Maker].Text);
        }
    }

    /// <summary>
    /// Toggles the cover only when its active state differs, so SetActive is not called every
    /// frame.
    /// </summary>
    private void CoverAblerM(bool ToMake)
    {
        if(CoverSpriteObjt.activeInHierarchy != ToMake)
        {
            CoverSpriteObjt.SetActive(ToMake);
        }
    }

    /// <summary>
    /// Draws the Filter texture over the whole screen at GUI depth 0 while DrawFilter is on.
    /// </summary>
    private void OnGUI()
    {
        if (DrawFilter)
        {
            GUI.depth = 0;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    /// <summary>
    /// MoveSpeed is the fraction of the remaining gap covered each frame, not each second. With 0.5
    /// the gap halves every frame, and with 1 the shield snaps to TargetPos. The shield stays put
    /// while breaking or hiding.
    /// </summary>
    private void ShieldMovingM()
    {
        if(ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding)
        {
            transform.position = Vector3.Lerp(transform.position, TargetPos, MoveSpeed);
        }
    }

    private void ShieldAnimsManager()
    {
        // Each band starts its clip only when that clip is not already playing, so the clip is not
        // restarted every frame.
        switch (ShieldState)
        {
            case ShieldStates.OverHalf:
                if (!Amminator.IsPlaying(CurrAnims[2].Text))
                {
                    Amminator.Play(CurrAnims[2].Text);
                }
                break;
            case ShieldStates.LessHalf:
                if (!Amminator.IsPlaying(CurrAnims[3].Text))
                {
                    Amminator.Play(CurrAnims[3].Text);
                    // Cracked1 being false means the shield has just dropped into this band. The
                    // sound plays, and ShieldSoundSetterM then sets the flag so the sound plays
                    // once.
                    if (!Cracked1)
                    {
                        Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
                                .CharacterSounds[35].Clip);
                        ShieldSoundSetterM();
                    }
                }
                break;
            case ShieldStates.Critical:
                if (!Amminator.IsPlaying(CurrAnims[4].Text))
                {
                    Amminator.Play(CurrAnims[4].Text);
                    if (!Cracked2)
                    {
                        Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
                                .CharacterSounds[35].Clip);
                        ShieldSoundSetterM();
                    }
                }
                break;
            case ShieldStates.Breaked:
                if (!Amminator.IsPlaying(CurrAnims[1].Text))
                {
                    Amminator.Play(CurrAnims[1].Text);
                    Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
                                .CharacterSounds[36].Clip);
                }
                // On the last frame of the break clip, clears the player's defend and counter
                // flags, saves a durability of 0 and the broken flag, refreshes the HUD and hides
                // the shield.
                if (Amminator.CurrentFrame == Amminator.CurrentClip.frames.Length - 1)
                {
                    Explorer.Countering = false;
                    Explorer.Defending = false;
                    PlayerPrefs.SetInt("UnbrokenShield", 0);
                    PlayerPrefs.SetInt("TempShieldDurability", 0);
                    ShieldHudScr.RefreshBoolsM();
                    OverState = OverStates.Broken;
                    if (FlashRutine != null)
                    {
                        StopCoroutine(FlashRutine);
                    }
                    DrawFilter = false;
                    this.gameObject.SetActive(false);
                }
                    break;
            case ShieldStates.Hidding:
                // With durability left, hiding plays clip 0 and lets HiddingDelgator hide the
                // shield when the clip completes. With none left, it runs the break sequence
                // instead, without the break sound and without resetting the player's flags.
                if(ShieldDuability > 0)
                {
                    if (!Amminator.IsPlaying(CurrAnims[0].Text))
                    {
                        Amminator.Play(CurrAnims[0].Text);
                    }
                    // Assigning replaces any earlier AnimationCompleted handler, so only one
                    // delegate runs when the clip ends.
                    Amminator.AnimationCompleted = HiddingDelgator;
                }
                else
                {
                    if (!Amminator.IsPlaying(CurrAnims[1].Text))
                    {
                        Amminator.Play(CurrAnims[1].Text);
                    }
                    if (Amminator.CurrentFrame == Amminator.CurrentClip.frames.Length - 1)
                    {
                        PlayerPrefs.SetInt("UnbrokenShield", 0);
                        PlayerPrefs.SetInt("TempShieldDurability", 0);
                        ShieldHudScr.RefreshBoolsM();
                        OverState = OverStates.Broken;
                        if (FlashRutine != null)
                        {
                            StopCoroutine(FlashRutine);
                        }
                        DrawFilter = false;
                        this.gameObject.SetActive(false);
                    }
                }
                break;
            case ShieldStates.Hitted:
                // When the current clip completes, the assigned handler moves ShieldState out of
                // Hitted.
                Amminator.AnimationCompleted = HittingDelgator;
                break;
            default:
                break;
        }
    }

    private void HittingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (ShieldDuability > ((ShieldDuability / 3) * 2))
        {
            if (ShieldState != ShieldStates.OverHalf)
            {
                ShieldState = ShieldStates.OverHalf;
            }
        }
        else if(ShieldDuability >= (ShieldDuability / 3) && ShieldDuability < ((ShieldDuability / 3) * 2))
        {
            if (ShieldState != ShieldStates.LessHalf)
            {
                ShieldState = ShieldStates.LessHalf;
            }
        }
        else if(ShieldDuability > 0 && ShieldDuability < (ShieldDuability / 3))
        {
            if (ShieldState != ShieldStates.Critical)
            {
                ShieldState = ShieldStates.Critical;
            }
        }
        else if(ShieldDuability <= 0)
        {
            if (ShieldState != ShieldStates.Breaked)
            {
                ShieldState = ShieldStates.Breaked;
            }
        }
    }

    /// <summary>
    /// Ends a hide: stops the flash, restores durability from CompareDuability so changes made
    /// while hiding are dropped, and deactivates the shield.
    /// </summary>
    private void HiddingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(FlashRutine != null)
        {
            StopCoroutine(FlashRutine);
        }
        DrawFilter = false;
        ShieldDuability = CompareDuability;
        this.gameObject.SetActive(false);
    }

    private void BreakingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerPrefs.SetInt("UnbrokenShield", 0);
        PlayerPrefs.SetInt("TempShieldDurability", 0);
        ShieldHudScr.RefreshBoolsM();
        OverState = OverStates.Broken;
        if (FlashRutine != null)
        {
            StopCoroutine(FlashRutine);
        }
        DrawFilter = false;
        this.gameObject.SetActive(false);
    }

    private void ShieldDamageM()
    {
        // A hit is any difference between the two durability values while the shield is not
        // breaking or hiding. For example, a drop from 10 to 7 shows "3" as a damage number.
        if (ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && CompareDuability != ShieldDuability)
        {
            Trackingtong.MakeShieldNumbers(this.gameObject, (CompareDuability - ShieldDuability).ToString());
            ShieldState = ShieldStates.Hitted;
            if (!Amminator.IsPlaying(CurrAnims[0].Text))
            {
                Amminator.Play(CurrAnims[0].Text);
            }
            Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>()
                            .CharacterSounds[34].Clip);
            EffectRotterM();
            BlockLight.intensity = LightIntent;
            BlockParts.Play();

            GameObject PlayerS = GameObject.FindWithTag("Player");
            PlayerStaminaManagerScr StaGuy = PlayerS.GetComponent<PlayerStaminaManagerScr>();
            // Spawns the block prefab through the stamina manager on the object tagged Player.
            StaGuy.SpawnBlockFabM();

            StopCoroutine(FlashRutine);
            DrawFilter = false;
            // Syncing here makes each drop count as a single hit.
            CompareDuability = ShieldDuability;
            if (FlashRutine != null)
            {
                StopCoroutine(FlashRutine);
            }
            DrawFilter = false;
            // Runs last, so the Hitted value set above is replaced in this same call by the band
            // for the new durability, for example Breaked at 0.
            ShieldStateSetterM();
        }
    }

    /// <summary>
    /// Bands use integer thirds of ShieldMaxDura. With a max of 10, 10/3 is 3, so 6 or more is
    /// OverHalf, 3 to 5 is LessHalf, 1 to 2 is Critical and 0 or less is Breaked. Once the state is
    /// Breaked, the top band does not move it back.
    /// </summary>
    private void ShieldStateSetterM()
    {
        if (ShieldDuability >= (ShieldMaxDura / 3) * 2)
        {
            if (ShieldState != ShieldStates.Breaked)
            {
                ShieldState = ShieldStates.OverHalf;
            }
        }
        else if (ShieldDuability >= (ShieldMaxDura / 3) && ShieldDuability < ((ShieldMaxDura / 3) * 2))
        {
            if (ShieldState != ShieldStates.LessHalf)
            {
                ShieldState = ShieldStates.LessHalf;
            }
        }
        else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura / 3))
        {
            if (ShieldState != ShieldStates.Critical)
            {
                ShieldState = ShieldStates.Critical;
            }
        }
        else if (ShieldDuability <= 0)
        {
            if (ShieldState != ShieldStates.Breaked)
            {
                ShieldState = ShieldStates.Breaked;
            }
        }
    }

    /// <summary>
    /// Uses the same bands as ShieldStateSetterM. Cracked1 is set from the middle third down and
    /// Cracked2 from the low third down, so each crack sound plays only when durability first
    /// enters its band.
    /// </summary>
    private void ShieldSoundSetterM()
    {
        if (ShieldDuability >= (ShieldMaxDura / 3) * 2)
        {
            Cracked1 = false;
            Cracked2 = false;
        }
        else if (ShieldDuability >= (ShieldMaxDura / 3) && ShieldDuability < ((ShieldMaxDura / 3) * 2))
        {
            Cracked1 = true;
            Cracked2 = false;
        }
        else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura / 3))
        {
            Cracked1 = true;
            Cracked2 = true;
        }
        else if (ShieldDuability <= 0)
        {
            Cracked1 = true;
            Cracked2 = true;
        }
    }

    /// <summary>
    /// Per-frame band refresh that leaves Breaked, Hidding and Hitted alone. Here the top band
    /// needs strictly more than two thirds (7 of 10 with a max of 10), and Critical is only
    /// entered, never reassigned.
    /// </summary>
    private void ShieldStateSetterM2()
    {
        if (ShieldDuability > ((ShieldMaxDura / 3) * 2) && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted)
        {
            if (ShieldState != ShieldStates.Breaked)
            {
                ShieldState = ShieldStates.OverHalf;
            }
        }
        else if (ShieldDuability >= (ShieldMaxDura / 3) && ShieldDuability < ((ShieldMaxDura / 3) * 2) && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted)
        {
            if (ShieldState != ShieldStates.Breaked)
            {
                ShieldState = ShieldStates.LessHalf;
            }
        }
        else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura / 3) && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted && ShieldState != ShieldStates.Critical)
        {
            if (ShieldState != ShieldStates.Breaked)
            {
                ShieldState = ShieldStates.Critical;
            }
        }
    }

    private void EffectRotterM()
    {
        // Turns the block particles 90 degrees about Y one way or the other to match the sprite's
        // facing.
        if (GetComponent<tk2dSprite>().FlipX)
        {
            BlockEffects.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else
        {
            BlockEffects.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    private void EffectRotterM2()
    {
        if (GetComponent<tk2dSprite>().FlipX)
        {
            CounterEffects.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else
        {
            CounterEffects.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    /// <summary>
    /// Called on a counter. It opens a filter window of FilterTimer seconds: 0.25 at Time.time 12
    /// keeps the filter on until 12.25. It also plays the counter light and particles and spawns
    /// the parry prefab.
    /// </summary>
    public void MakeCounterEffects()
    {
        FlashRutine = FlashTimer();
        MaxTimeHolder = Time.time + FilterTimer;

        EffectRotterM2();
        CounterLight.intensity = CounterIntent;
        CounterParts.Play();

        GameObject PlayerS = GameObject.FindWithTag("Player");
        PlayerStaminaManagerScr StaGuy = PlayerS.GetComponent<PlayerStaminaManagerScr>();
        StaGuy.SpawnParryFabM();
    }

    private void DrawFilterCheckM()
    {
        // Decides DrawFilter every frame: on while Time.time is at or before MaxTimeHolder, off
        // after it.
        if(Time.time > MaxTimeHolder)
        {
            if (DrawFilter)
            {
                DrawFilter = false;
            }
        }
        else
        {
            if (!DrawFilter)
            {
                DrawFilter = true;
            }
        }
    }

    /// <summary>
    /// Shows the filter for FilterTimer seconds when run as a coroutine. The hide, break and hit
    /// paths stop it through FlashRutine.
    /// </summary>
    IEnumerator FlashTimer()
    {
        DrawFilter = true;
        yield return new WaitForSeconds(FilterTimer);
        DrawFilter = false;
    }
}
