/*
 * Detects when the player's level experience fills the bar and runs a level-up sequence as a state
 * machine, one handler per frame from Update. Idle watches for experience changes and plays a
 * victory or bribery jingle. When the bar is full, it moves to FullAndReady, which waits for the
 * player to stand on solid ground outside dialog and camera effects. IntroMaking freezes the
 * player, mutes the music and plays an intro sound that CheckIfIntroFinishedM replaces with a
 * loop; once the camera's burst filter holds, it spawns the level-up object and enters Selecting.
 * OuttroMaking carries the overflow experience, raises the requirement, restores music and saves
 * progress, then Idle fades the loop out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerExperienceTracker : MonoBehaviour
{
    /// <summary>
    /// The pool for this prefab is created on the first level-up, and one instance is spawned from
    /// it when Selecting begins.
    /// </summary>
    public Component LevelUpPrefab;
    /// <summary>
    /// Time.time at which the intro sound ends; the loop sound cannot start before it.
    /// </summary>
    float MaxTimeHolder = 0f;

    /// <summary>
    /// While true, a full bar does not start a level-up, FullAndReady does not advance, and
    /// experience changes play no jingle.
    /// </summary>
    public bool Retained = false;

    public int TotalEXP = 0;
    public int LevelEXP = 0;
    /// <summary>
    /// Last LevelEXP seen in Idle; a difference means experience changed since the previous frame
    /// and triggers the jingle.
    /// </summary>
    int CompareEXP = 0;
    public int RequiredEXP = 0;
    public float RisingLevelFraction;
    public int PlayerLevel;

    /// <summary>
    /// Experience above RequiredEXP at the moment the bar filled; it becomes the new LevelEXP in
    /// OuttroMaking.
    /// </summary>
    int AccExp = 0;

    public int LevelAttackRise;
    public int LevelHealthRise;

    bool AttackRises = false;

    /// <summary>
    /// Ensures the LevelUpPrefab pool is created only once.
    /// </summary>
    bool CanUpgrade = false;

    public AudioSource Sourcer;
    public AudioClip VictorySound;
    public AudioClip BriberySound;
    public AudioClip LevelUpLoopStartSound;
    public AudioClip LevelUpLoopSound;

    Explore_Movement Attacker;
    PlayerHeatlhScript Lifer;

    tk2dSpriteAnimator Animalia;

    public GameObject OverHeadSprite;

    bool LevelUpper = false;
    public string LevelAnimL, LevelAnimR;

    /// <summary>
    /// Music scene type in force before the level-up muted it, restored in OuttroMaking.
    /// </summary>
    MusicBoxScript.SceneTypes ScenerHolder;

    public ParticleSystem Particlest;

    public enum Staters { Idle, FullAndReady, IntroMaking, Selecting, OuttroMaking }
    /// <summary>
    /// Current step of the level-up sequence; Update runs exactly one handler for it each frame.
    /// </summary>
    public Staters CurrState = new Staters();


    /// <summary>
    /// Set once the loop clip has replaced the intro sound, so the loop is started a single time
    /// per level-up.
    /// </summary>
    bool StartedLooper = false;

    /// <summary>
    /// PrepperM runs both on entering IntroMaking and again when it finishes; this flag keeps the
    /// second call from overwriting ScenerHolder with the Muted value set by the first.
    /// </summary>
    bool PrevedMusic = false;

    /// <summary>
    /// Has two jobs: on entering IntroMaking it requests the intro sound, and once the loop starts
    /// it makes Idle fade the loop out and restore the source afterwards.
    /// </summary>
    bool VOlmer = false;
    

    // Start is called before the first frame update
    void Start()
    {
        CanUpgrade = false;

        Attacker = GetComponent<Explore_Movement>();

        Lifer = GetComponent<PlayerHeatlhScript>();

        Animalia = GetComponent<tk2dSpriteAnimator>();

        // Starting equal means experience already held at load plays no jingle.
        CompareEXP = LevelEXP;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                LevelControlFunction();
                break;

            case Staters.FullAndReady:
                FullAndReadyM();
                break;

            case Staters.IntroMaking:
                IntroMakingM();
                break;

            case Staters.Selecting:
                SelectingM();
                break;

            case Staters.OuttroMaking:
                OuttroMakingM();
                break;
        }        
    }
    /// <summary>
    /// Holds the player still while the level-up object is shown; no code in this class leaves
    /// Selecting, and CurrState is public.
    /// </summary>
    void SelectingM()
    {
        if (Attacker.Over_State != Explore_Movement.Player_States.Other)
            Attacker.Over_State = Explore_Movement.Player_States.Other;

        if (GetComponent<DialogScript>().enabled)
            GetComponent<DialogScript>().enabled = false;

        CheckIfIntroFinishedM();

        // Replays the level pose for the facing direction whenever it stops; while it plays, the
        // body is fully frozen in place.
        if (!Animalia.IsPlaying(LevelAnimL) && !Animalia.IsPlaying(LevelAnimR))
        {
            if (Attacker.Over_State != Explore_Movement.Player_States.Other)
                Attacker.Over_State = Explore_Movement.Player_States.Other;

            if (Attacker.right)
            {                    
                Animalia.Play(LevelAnimR);
            }

            if (Attacker.left)
            {                    
                Animalia.Play(LevelAnimL);
            }
        }

        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
        }
    }
    
    /// <summary>
    /// Runs for a single frame, ending the level-up and returning to Idle.
    /// </summary>
    void OuttroMakingM()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        // Frees X and Y movement again while Z and rotation stay locked.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

        Attacker.Over_State = Explore_Movement.Player_States.Exploring;

        // The overflow becomes the new bar; if it already reaches the raised requirement, Idle
        // starts another level-up on the next frame.
        LevelEXP = AccExp;

        // Syncing CompareEXP keeps Idle from treating the reset as a change and playing the
        // jingle.
        CompareEXP = LevelEXP;

        // Scales the requirement and rounds to an integer. Example: 100 with RisingLevelFraction
        // 1.5 becomes 150.
        RequiredEXP = Mathf.RoundToInt(RequiredEXP * RisingLevelFraction);

        GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().SceneType = ScenerHolder;

        // Stores progress under temporary keys in PlayerPrefs.
        PlayerPrefs.SetInt("TempTotalExp", TotalEXP);
        PlayerPrefs.SetInt("TempLevelExp", LevelEXP);
        PlayerPrefs.SetInt("TempRequiredExp", RequiredEXP);
        PlayerPrefs.SetInt("TempPlayerLevel", PlayerLevel);

        CurrState = Staters.Idle;
    }
    void IntroMakingM()
    {
        // Waits for the camera's burst filter to reach its Holding state before revealing the
        // level-up object.
        if (GameObject.FindWithTag("MainCamera").GetComponent<BurstFilterManagerScr>().CurrState == BurstFilterManagerScr.Staters.Holding)
        {
            CheckIfIntroFinishedM();

            Particlest.Play();

            if (Attacker.right)
            {
                Animalia.Play(LevelAnimR);
            }

            if (Attacker.left)
            {
                Animalia.Play(LevelAnimL);
            }            

            // Called again here; PrevedMusic keeps the saved music type from being replaced.
            PrepperM();

            ObjectPool.Spawn(LevelUpPrefab);

            CurrState = Staters.Selecting;
        }

        else
        {
            // Runs once per level-up: disables the volume setter, bypasses effects and starts the
            // intro one-shot, recording when it ends.
            if (VOlmer)
            {
                GetComponent<MultiVolumeSetter>().enabled = false;
                Sourcer.bypassEffects = true;
                Sourcer.bypassListenerEffects = true;
                Sourcer.bypassReverbZones = true;
                StartedLooper = false;

                MaxTimeHolder = Time.time + LevelUpLoopStartSound.length;
                Sourcer.PlayOneShot(LevelUpLoopStartSound);
                VOlmer = false;
            }
            

            GetComponent<HudAlphaManager>().MakeDispM();
        }
    }
    /// <summary>
    /// After the intro sound's length has passed, switches the source to the looping level-up clip
    /// once and arms VOlmer for the later fade-out.
    /// </summary>
    void CheckIfIntroFinishedM()
    {
        if (Time.time > MaxTimeHolder)
        {
            if (!StartedLooper)
            {
                Sourcer.clip = LevelUpLoopSound;
                Sourcer.Play();

                Sourcer.loop = true;

                VOlmer = true;

                StartedLooper = true;
            }
        }
    }
    /// <summary>
    /// Starts the intro only when all of these hold: the player is grounded while exploring or
    /// interacting with ground below; it is not on a moving platform and not in dialog; and the
    /// camera's combat-end effect and follow timer are done.
    /// </summary>
    void FullAndReadyM()
    {
        GameObject CameraS = GameObject.FindWithTag("MainCamera");
        if (Attacker.Over_State == Explore_Movement.Player_States.Exploring && Attacker.Exp_State == Explore_Movement.Exploring_States.Grounded
            || (Attacker.Over_State == Explore_Movement.Player_States.Interacting && Attacker.GroundBelow))
        {            
            if (!CameraS.GetComponent<CombatEnderEffectScr>().enabled)
            {
                if (Attacker.TouchedPlatform == null || !Attacker.TouchedPlatform.GetComponent<MovingPlatformScript>())
                {
                    if (!Retained && CameraS.GetComponent<Character_Follow>().MaxTime < Time.time && !Attacker.gameObject.GetComponent<DialogScript>().enabled)
                    {
                        PrevedMusic = false; PrepperM(); CurrState = Staters.IntroMaking;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Freezes the player for the sequence: hides the battle HUD, clears any status effect, plays a
    /// facing animation, zeroes motion and mutes the music.
    /// </summary>
    void PrepperM()
    {
        Attacker.Battle_HUD.SetActive(false);

        GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Normal;

        Attacker.Over_State = Explore_Movement.Player_States.Other;

        Attacker.Trackingtong.MakeInteractFollow(false);

        if (Attacker.left)
        {
            GetComponent<tk2dSpriteAnimator>().Play(Attacker.Anims[0].Text);
        }

        else
        {
            GetComponent<tk2dSpriteAnimator>().Play(Attacker.Anims[1].Text);
        }

        Attacker.MovementVector = Vector3.zero;

        GetComponent<Rigidbody>().velocity = Vector3.zero;

        GetComponent<HudAlphaManager>().MakeDispM();
        
        MusicBoxScript MusicBoxS = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
        if (!PrevedMusic)
        {
            ScenerHolder = MusicBoxS.SceneType;

            PrevedMusic = true;
        }

        MusicBoxS.SceneType = MusicBoxScript.SceneTypes.Muted;
    }

    /// <summary>
    /// Returns the player to Exploring after 1.2 seconds of scaled time.
    /// </summary>
    IEnumerator Explorer()
    {
        yield return new WaitForSeconds(1.2f);

        Attacker.Over_State = Explore_Movement.Player_States.Exploring;
    }

    void LevelControlFunction()
    {
        // Level 99 is the cap; at or above it there are no level-ups, jingles or fades.
        if (PlayerLevel < 99)
        {
            if (LevelEXP >= RequiredEXP && Attacker.Over_State != Explore_Movement.Player_States.Fighting)
            {
                if (!Retained)
                {
                    // Clamps the bar to exactly full and keeps the excess. Example: LevelEXP 130
                    // and RequiredEXP 100 give AccExp 30 and LevelEXP 100.
                    AccExp = LevelEXP - RequiredEXP;

                    LevelEXP = RequiredEXP;

                    if (!CanUpgrade)
                    {
                        ObjectPool.CreatePool(LevelUpPrefab);
                        CanUpgrade = true;
                    }

                    VOlmer = true;

                    Attacker.Over_State = Explore_Movement.Player_States.Interacting;
                    Attacker.Trackingtong.MakeInteractFollow(true);

                    GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().StopTheShakeM();

                    CurrState = Staters.FullAndReady;
                }
            }

            else
            {
                // A change since last frame plays the bribery jingle if the fight was bribed,
                // otherwise the victory jingle.
                if (CompareEXP != LevelEXP)
                {
                    if (!Retained)
                    {
                        // Bypassing effects plays the jingle dry; the else branch below restores
                        // them once the source falls silent.
                        Sourcer.bypassEffects = true;
                        Sourcer.bypassListenerEffects = true;
                        Sourcer.bypassReverbZones = true;

                        if (Attacker.CombatBribed)
                        {
                            Sourcer.PlayOneShot(BriberySound);
                        }

                        else
                        {
                            Sourcer.PlayOneShot(VictorySound);
                        }
                    }

                    // Updated even while Retained, so a suppressed change is not replayed later.
                    CompareEXP = LevelEXP;
                }
                else
                {
                    if (!Sourcer.isPlaying && Sourcer.bypassReverbZones)
                    {
                        Sourcer.bypassEffects = false;
                        Sourcer.bypassListenerEffects = false;
                        Sourcer.bypassReverbZones = false;
                    }
                }

                if (VOlmer)
                {
                    // Fades by 3.5% of the remaining volume each frame, so fade speed depends on
                    // frame rate. Below 0.005 the volume snaps back to 0.1 times the saved SFX
                    // volume. The loop is then stopped and its clip cleared, and volume control
                    // goes back to MultiVolumeSetter.
                    if (Sourcer.volume > 0.005f) { Sourcer.volume = Mathf.Lerp(Sourcer.volume, 0f, 0.035f); }
                    else
                    {
                        if (Sourcer.volume != 0.1f * PlayerPrefs.GetFloat("SFXVolume")) { Sourcer.volume = 0.1f * PlayerPrefs.GetFloat("SFXVolume"); }
                        Sourcer.loop = false;
                        Sourcer.Stop();
                        Sourcer.clip = null;

                        GetComponent<MultiVolumeSetter>().enabled = true;

                        VOlmer = false;
                    } 
                }
            }
        }
    }
}
