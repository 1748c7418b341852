/*
 * Drives the ally through a state machine: carried, dropping to the ground, idling and a first
 * rise, then a rise, a delayed tackle and a return started by MakeAttackRiseM. Rises move up at
 * Values[2] until world y reaches Values[3]. The tackle moves left at Values[6] until x reaches
 * Values[5], carrying MrStitches along once the trigger hit has recorded his height in HeighHolder
 * and frozen the player. At the end of the tackle MrStitches is put back at that height, and the
 * ally rises again and settles at BackIdlingPos, facing him. Dropping and the first rise are
 * entered only by setting CurrState from outside.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalFightCerezaScr : MonoBehaviour
{
    public enum Staters
    {
        BeingCarried = 0,
        Dropping = 1,
        PreCombatIdling = 2,
        FirstRise = 3,
        AwaitingTurn = 4,
        BackRising = 5,
        AwaitingTackle = 6,
        Tackling = 7,
        TackleRising = 8,
        BackIdling = 9

    }

    /// <summary>
    /// Anims used: 0 in BeingCarried and Dropping, 2 idle, 3 rising, 4 tackling. Sounds used: 0 on
    /// landing or on reaching the idle spot, 1 while rising, 2 looped during the tackle, 3 on
    /// impact.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Values used: 0 holds the tackle start time written at runtime, 2 rise speed, 3 top height, 4
    /// tackle delay, 5 tackle end x, 6 tackle speed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    public GameObject MrStitches;
    public GameObject Trailert;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public float GroundDist;

    public Vector3 BackRisingStartPos;
    
    public Vector3 TackleStaringPos;
    public Vector2 CarryingOffset;

    public Vector3 BackIdlingPos;

    public Staters CurrState;
    private float HeighHolder;
    public bool Hitted;
    RaycastHit Hitter;
    // Use this for initialization
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        Spritter.FlipX = true;
        Trackingtong.ObjectCheckDisabler(Trailert);
    }

    // Update is called once per frame
    void Update()
    {
        // The player is found first and its Explore_Movement on a later frame; the state machine
        // waits until both exist.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            UberM();
        }
    }

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == MrStitches)
        {
            MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
            // Places the impact effect at the carry point, with a fixed z.
            Trackingtong.SpawnBigImpactVfxFab(new Vector3(transform.position.x + CarryingOffset.x, transform.position.y + CarryingOffset.y, -0.094f));
            // Height at impact, used to set MrStitches back down when the tackle ends.
            HeighHolder = MrStitches.transform.position.y;
            // The player is put in Interacting and faces left during the carry.
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            // Disabling the collider stops further hits during this tackle; AwaitingTackle
            // re-enables it for the next one.
            GetComponent<Collider>().enabled = false;
            Hitted = true;
        }
    }

    #region UberWatcher

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.BeingCarried:
                {
                    BeingCarriedM();
                    break;
                }
            case Staters.Dropping:
                {
                    DroppingM();
                    break;
                }
            case Staters.PreCombatIdling:
                {
                    PreCombatIdleM();
                    break;
                }
            case Staters.FirstRise:
                {
                    FirstRiseM();
                    break;
                }
            case Staters.BackRising:
                {
                    BackRisingM();
                    break;
                }
            case Staters.AwaitingTackle:
                {
                    AwaitingTackleM();
                    break;
                }
            case Staters.Tackling:
                {
                    TacklingM();
                    break;
                }
            case Staters.TackleRising:
                {
                    TackleRisingM();
                    break;
                }
            case Staters.BackIdling:
                {
                    BackIdlingM();
                    break;
                }
        }
    }
    #endregion

    private void BackIdlingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
        // Faces MrStitches: the sprite is flipped when he is to the left or level.
        if(MrStitches.transform.position.x <= transform.position.x)
        {
            Spritter.FlipX = true;
        }
        else
        {
            Spritter.FlipX = false;
        }
    }
    
    private void TackleRisingM()
    {
        // The rise sound plays whenever MakeAnimPlay2 returns false for the rise animation.
        if (!Trackingtong.MakeAnimPlay2(Minator, Anims[3].Text))
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
        }
        if (transform.position.y >= Values[3].ParamValue)
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
            // Snaps to BackIdlingPos once the top is reached, wherever the rise ended.
            transform.position = BackIdlingPos;
            CurrState = Staters.BackIdling;
        }
        else
        {
            transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
        }
    }

    private void TacklingM()
    {
        if(transform.position.x <= Values[5].ParamValue)
        {
            if (Hitted)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
                MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageDroppingSoundM();
                // Drops MrStitches from the carry height back to the one recorded at impact.
                MrStitches.transform.position = new Vector3(MrStitches.transform.position.x, HeighHolder, MrStitches.transform.position.z);
                Trackingtong.SpawnBigImpactVfxFab(new Vector3(MrStitches.transform.position.x, HeighHolder, MrStitches.transform.position.z - 0.008f));
                Trackingtong.SpawnBigImpactVfxFab(new Vector3(MrStitches.transform.position.x, HeighHolder, MrStitches.transform.position.z - 0.008f));
            }
            Trackingtong.ObjectCheckDisabler(Trailert);
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrState = Staters.TackleRising;
        }
        else
        {
            Trackingtong.ObjectCheckEnabler(Trailert);
            if (!Trackingtong.MakeAnimPlay2(Minator, Anims[4].Text))
            {
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[2].Clip);
            }
            transform.Translate(Vector3.left * Values[6].ParamValue * Time.deltaTime);
            if (Hitted)
            {
                // While Hitted is set, MrStitches is kept at the carry offset each frame, so he
                // moves with the tackle.
                MrStitches.transform.position = new Vector3(transform.position.x + CarryingOffset.x,
                    transform.position.y + CarryingOffset.y, MrStitches.transform.position.z);
            }
        }
    }

    private void AwaitingTackleM()
    {
        // Waits for the delay and for the player to be Fighting. Reaching the top at t 20 with
        // Values[4] at 1.5 allows the tackle after t 21.5.
        if(Time.time > Values[0].ParamValue && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            transform.position = TackleStaringPos;
            BoxCollider B = GetComponent<BoxCollider>();
            // Sets a fixed width along x and a deep z extent, and keeps the height along y.
            B.size = new Vector3(0.475f, B.size.y, 10f);
            B.enabled = true;
            // Cleared so a new tackle starts without carrying anything.
            Hitted = false;
            CurrState = Staters.Tackling;
        }
    }

    private void BackRisingM()
    {
        if (!Trackingtong.MakeAnimPlay2(Minator, Anims[3].Text))
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
        }
        if (transform.position.y >= Values[3].ParamValue)
        {
            // Values[0] is overwritten with an absolute time rather than a setting.
            Values[0].ParamValue = Time.time + Values[4].ParamValue;
            CurrState = Staters.AwaitingTackle;
        }
        else
        {
            Trackingtong.ObjectCheckEnabler(Trailert);
            transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
        }
    }

    public void MakeAttackRiseM()
    {
        
        transform.position = BackRisingStartPos;
        // With gravity off and the collider a trigger, the scripted rise runs without falling; the
        // collider stays off until AwaitingTackle.
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Collider>().isTrigger = true;
        GetComponent<Collider>().enabled = false;
        CurrState = Staters.BackRising;
    }

    private void FirstRiseM()
    {
        // The first frame only stops gravity and clears the drop velocity; rising starts on the
        // next frame.
        if (GetComponent<Rigidbody>().useGravity)
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        else
        {
            if (!Trackingtong.MakeAnimPlay2(Minator, Anims[3].Text))
            {
                Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
            }
            if (transform.position.y >= Values[3].ParamValue)
            {
                CurrState = Staters.AwaitingTurn;
            }
            else
            {
                transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
            }
        }
    }

    private void PreCombatIdleM()
    {
        // Rotation is reset every frame, undoing any tilt left from the physics fall.
        transform.rotation = Quaternion.Euler(Vector3.zero);
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
    }

    private void DroppingM()
    {
        // The ray starts at the collider's bottom and looks GroundDist along the object's down
        // axis; a hit counts as landing.
        if (Physics.Raycast(new Vector3(transform.position.x, GetComponent<Collider>().bounds.min.y, transform.position.z), -transform.up, out Hitter, GroundDist))
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
            Explorer.SpawnDustersForOtherM(Explore_Movement.Dusters.Both, false, gameObject);
            CurrState = Staters.PreCombatIdling;
        }
        else
        {
            Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        }
    }

    private void BeingCarriedM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
    }
}
