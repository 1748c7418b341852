/*
 * Runs the boss fight as a state machine that is stepped once per frame. Update dispatches on
 * CurrentState. In the Flying state the queen returns to WaitPos, waits 2.2 seconds through
 * NextSelectRoutine, and then AttackSelectionerM starts a screech, rifle volley, slide or stomp.
 * Each attack starter clears the arrival flags, advances the FirstGo to FourthGo markers and
 * schedules coroutines that step the attack through its sub-states, while the boss's health band
 * picks speeds, waits and counts. Alongside the fight it fades a title and an optional demo
 * overlay in OnGUI, drives battle and victory music through the music box, and on defeat moves the
 * queen to FinalVector and swaps FlyingQueen for KillableQueen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class MoothQueenFightManager : MonoBehaviour
{
    //Enum para projétil ou contato
    public enum AttackModes
    {
        /// <summary>
        /// Tackling is what the slide attack records in PrevAttack, so two slides in a row are
        /// rejected like any other repeat.
        /// </summary>
        Tackling,
        Screeching,
        Shooting,
        Stomping,
        /// <summary>
        /// OnEnable sets PrevAttack to None, so the first draw of a fight can never be refused as a
        /// repeat.
        /// </summary>
        None
    }

    //Checker de Estado
    public MothQueenFightState CurrentState;
    /// <summary>
    /// Target of the defeat flight in DefeatedQueen; arrival is judged on x alone, within 0.05
    /// either side.
    /// </summary>
    public Vector3 FinalVector;

    //Explosions
    public GameObject ExplosionsManager;

    //Outros objetos aqui (Corpo)
    public GameObject FlyingQueen;
    /// <summary>
    /// Cached from FlyingQueen in OnEnable; its CurrentHp and MaxHp pick the health band for every
    /// phase-dependent value, and stomp and rifle toggle its Defending flag.
    /// </summary>
    BossHealthPointsScript AlexaLife;

    ///Outros objetos aqui (Sombra voadora)
    public GameObject FlyingQueenShadow;

    //Outros objetos aqui (Sombra inicial)
    public GameObject IniShadow;

    //Outros objetos aqui (Corpo de avanço primitvo)
    public GameObject SlidingQueen;

    //Outros objetos aqui (Corpo de atirador)
    public GameObject ShootingQueen;

    //Outros objetos aqui (Corpo de esmagador)
    public GameObject StompingQueen;

    //Outros objetos aqui (Corpo do Chão)
    public GameObject KillableQueen;

    //Outros objetos aqui (Corpo da Show)
    public GameObject ScreechingQueen;

    //Outros objetos aqui (Sombra do Chão em si)
    public GameObject FloorShadow;

    //Outros objetos aqui (Efeito de cansada)
    public GameObject TiredBallon;

    //Plataforma do PuppetMaster para na hora de ele morrer limpar as coisas.
    public GameObject[] Platforms;

    //Fuzzy Manager enable
    public AlexaFuzzyLarviesManagerScr FuzzyManager;

    //Fração para a fuzzy
    public int FuzzyFraction;

    //AttackMarkers
    public bool FirstGo;
    /// <summary>
    /// Once SecondGo is true, AttackSelectionerM skips the random draw and always starts a stomp,
    /// until GoMarkerClearer resets the markers.
    /// </summary>
    public bool SecondGo;
    public bool ThirdGo;
    public bool FourthGo;

    //Player
    GameObject Player;

    //Vetor resto
    public Vector3 WaitPos;

    //Vetor fração
    public float VectorDiff;

    //Velocidade translacional rumo ao centro
    public float SpeedToCenter;

    //Checkers
    bool AtY;
    /// <summary>
    /// AtX and AtY are latched true by FlyingToCenter once each axis is inside the VectorDiff band,
    /// and only FlyingResetter clears them, so she flies back to WaitPos after every attack.
    /// </summary>
    bool AtX;

    /// <summary>
    /// Keeps FlyingAtCenter from starting a new NextSelectRoutine on every frame she spends at the
    /// centre.
    /// </summary>
    bool StartedCountDown;

    //Se a contagem final da derrota já começou
    bool DefeatCountStarted;

    //Controle de ataque - Screching não usa.
    //Velocidade do ataque tipo 0
    public float AttackSpeed1;
    //Velocidade do ataque tipo 1
    public float AttackSpeed2;
    //Velocidade do ataque tipo 2
    public float AttackSpeed3;

    //Controle de ataque ranged
    //Tempo em que o Rifle completa sua ronda
    int MaxRifleProjectiles;
    /// <summary>
    /// Shots fired in the current volley, counted against MaxRifleProjectiles (5 to 7); DoShootM
    /// and RifleEnding set it back to 0.
    /// </summary>
    int CurrentRfileProjectiles;

    //Controle de ataque Screech
    //Raio do screech
    public float ScreechRadius;
    //Força para o player
    public float ScreechForce;
    //Dano do screech
    public int ScreechDamage;

    /// <summary>
    /// Makes the Grounded branch play the landing shadow, sound and dust once per landing; the
    /// Tracking step of the next stomp clears it.
    /// </summary>
    bool Dusted;

    /// <summary>
    /// Dust animators played as a pair on the first Grounded frame of each landing.
    /// </summary>
    public tk2dSpriteAnimator LeftDust;
    public tk2dSpriteAnimator RightDust;

    //Aonde a queen vai dar o Screech
    int LefterRighter;
    //Se a Screech acaba.
    bool Screached;

    //Modo de ataque atual
    public ShootingStates CurrentShootingState;

    //Poulade de larvies que ela atira no modo rifle
    public Component MissileLarvies;

    //Fabricator de Lifedrops
    public Component LarviesLifeDropFab;

    //Fabricator de landingfabs
    public Component LandingFab;

    //Estado do estomp
    public StompingStates CurrStomper;

    //Estado do medo
    public ScreechStates CurrScreech;
    //Estado da dos estados enquanto derrotada
    public DefeatedStates CurrDefeat;

    //Último tipo de ataque
    public AttackModes PrevAttack;

    //Sons
    public AudioClip LandingSound;
    /// <summary>
    /// Every clip goes through OneShotSoundPlayer, so a clip left empty in the inspector is
    /// silently skipped.
    /// </summary>
    public AudioClip ScreechSound;
    public AudioClip ShootingSound;
    public AudioClip DyingScreechSound;

    //Musica
    MusicBoxScript MusicBoxer;
    /// <summary>
    /// BattleTrack loops on the music box's main source and BattleMetron plays on BeatSoul; both
    /// restart from sample 0 so they stay in step.
    /// </summary>
    public AudioClip BattleTrack;
    public AudioClip BattleMetron;

    //Nome:
    public string MainLine;   // What will be on the screen most of the time.
    public string SubTitle;   // What will be on the screen, then switch to the first line.

    // Use a GUIStyle if you need more control over the display, or if you
    // want the text positioned some place in funny on the screen.
    public GUIStyle MainStyle;
    public GUIStyle SubStyle;

    // Again We use a Rect to position our text in the same way as before
    public Rect MainRect;
    public Rect SubRect;

    /// <summary>
    /// The same depth is used for the title and for the demo overlay.
    /// </summary>
    int GuiDephter = 0;
    /// <summary>
    /// Stretched over the whole screen in OnGUI and tinted by DemoColor, so its alpha ramp makes
    /// the fade-out.
    /// </summary>
    public Texture2D Filterer;
    bool DrawDemo;
    /// <summary>
    /// Seconds after OnEnable before the demo overlay starts filling in; read only when IsDemo is
    /// set.
    /// </summary>
    public float DemoTime;

    public AudioClip DemoSwoosh;

    //Switch pra facilidade de codigos relacioandos
    public NamerStates TitleState;

    /// <summary>
    /// Set in OnEnable when PlayerPrefs "GameIsDemo" is 1; it turns on the overlay drawing in
    /// OnGUI.
    /// </summary>
    bool IsDemo;

    //Controla se pode haver um ataque pra não ter nenhum atk entre os momentos.
    bool AttackControl;

    //Status do jogador pré batalha
    float NorHeigh;
    /// <summary>
    /// NorHeigh and NorSize hold the camera values saved in OnEnable before the fight values
    /// replace them; DefeatedQueen puts them back in its Enough step.
    /// </summary>
    float NorSize;

    //Status do jogador na batalha
    public float FightHeigh;
    /// <summary>
    /// FightSize goes straight into Explore_Distance, while FightHeigh goes through
    /// MakeHeighHolder1.
    /// </summary>
    public float FightSize;

    //Controlador do timer pra failsafe do rifle ser separado do tempo de player sair estático.
    float FailsafeTimer;
    //Quando o dp6 estiver acima disso, o fail safe vai lançar FailsafeTimer para nele somar 0.25s.
    bool PlayerIt;

    // Failsafe time que vai tar rolando enquanto o boss aparecer levemente
    float failsafeVal = 0.60f;

    //Coisinha pra ficar com o negócio Next to my Player.
    Matrix4x4 Maxt;

    //Checar se o looping já começou no final da musica
    bool LoopStarted;
    //Checar se a victory loop já tocou
    bool VictoryLooped;

    //Musica inicial do vitory
    public AudioClip StartVictoryLoop;
    //Musica de looping do vitory
    public AudioClip VictoryLoop;
    //Puxa a musica de vitory antes do final pra facilitar a vida e matar o boss do jeito certo.
    bool WoonMusic;

    //Shadow folllow
    public GameObject Shadow;

    //Speed dela atirando
    float tracktime;
    //Speed em estomp
    float TrackSpeed;

    // Tempo de espera da riffle, varia de fase da boss para forçar uma sequência diferente de tiro
    public float RiffleTime1;
    /// <summary>
    /// Each rifle wait is added after ShootAnimTime in RiffleWaitTime, so the gap between shots is
    /// the sum of the two.
    /// </summary>
    public float RiffleTime2;
    public float RiffleTime3;

    //Será que ela quer usar riffle - see the torken
    bool RiffleShoot;

    //Offset do disparo no corpo da rainha
    public Vector2 LarviesOffset;

    //Tempo do shoot
    public float ShootAnimTime;

    //Cacife da timerzada
    bool Amidt;
    /// <summary>
    /// Ridt records whether the last shot faced right, which decides which Shotting clip
    /// ProjectileShootingMethod forces back on.
    /// </summary>
    bool Ridt;
    /// <summary>
    /// Lets RiffleWaitTime spawn at most one larvie per shot, even when more than one copy of it
    /// starts in the same frame.
    /// </summary>
    bool Spunned;

    //Alexa Sliderzinho
    public GameObject Slider;

    /// <summary>
    /// Alpha is the title fade level; OnEnable sets it to 0 and TitleColorerM ramps it.
    /// </summary>
    private Color GuiColorer = Color.white;
    /// <summary>
    /// Alpha is the demo overlay level, starting at 0 and raised by FillDemoScreenM.
    /// </summary>
    private Color DemoColor = Color.white;

    /// <summary>
    /// Helper instance used for camera shake, music-box playback, GUI matrix, trophy and NPC
    /// resets.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Borda das letras do titulo
    int LettersBorderOffset = 2;

    //Audio Player method
    void OneShotSoundPlayer(AudioClip Sounder)
    {
        // An unassigned clip is skipped instead of being passed to PlayOneShot.
        if (Sounder != null)
        {
            // PlayOneShot on the same source that loops the flying sound layers the clip over it
            // without stopping the loop.
            FlyingQueen.GetComponent<AudioSource>().PlayOneShot(Sounder);
        }
    }

    /// <summary>
    /// Ends the Tossed state the screech puts the player in, returning them to Exploring after 0.3
    /// seconds.
    /// </summary>
    public IEnumerator PlayerRestore(GameObject Player)
    {
        yield return new WaitForSeconds(0.3f);
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
    }

    /// <summary>
    /// Clears AttackControl before the 2.2 second pause, so that if SecondGo is set the selection
    /// that follows takes the forced stomp branch.
    /// </summary>
    IEnumerator NextSelectRoutine()
    {
        AttackControl = false;
        yield return new WaitForSeconds(2.2f);
        AttackSelectionerM();
    }

    /// <summary>
    /// Fast redraw, 0.1 seconds later, after AttackSelectionerM drew the same attack as last time.
    /// </summary>
    IEnumerator RetrySelectRoutine()
    {
        AttackControl = false;
        yield return new WaitForSeconds(0.1f);
        AttackSelectionerM();
    }

    //Checker pra expandir a ideia dos ataques.
    bool CheckIfPrevAttackM(AttackModes Compare, ref bool Doer)
    {
        // Refuses a repeat: when Compare equals PrevAttack it returns false and leaves Doer alone.
        // Otherwise it records Compare and sets Doer. Example: PrevAttack Shooting and a draw of 5
        // leaves DidItHappen false, so a retry is scheduled.
        bool Confirm = false;
        if (PrevAttack != Compare)
        {
            Confirm = true;
            Doer = true;
            PrevAttack = Compare;
        }

        return Confirm;
    }

    /// <summary>
    /// Each attack starter follows one pattern: set the state, clear the arrival flags so the next
    /// Flying state flies back, advance the markers, pick a direction, then drop Checkr so a second
    /// call through the same variable would not advance the markers again.
    /// </summary>
    void DoScreechM(ref bool Checkr)
    {
        CurrentState = MothQueenFightState.Screeching;
        FlyingResetter();
        GoMarker(Checkr);
        // Integer Random.Range excludes its upper bound, so this gives 1 to 5, and 5 only rises
        // without moving sideways.
        LefterRighter = Random.Range(1, 6);
        CurrScreech = ScreechStates.Moving;
        Checkr = false;
        StartCoroutine(TimeToScreech());
    }

    /// <summary>
    /// Starts a rifle volley; TimeToShoot switches the rifle on 1.2 seconds later, while
    /// QueenToShoot drifts her sideways until then.
    /// </summary>
    void DoShootM(ref bool Checkr)
    {
        // Resets the failsafe so its timer is taken fresh from this volley's frames.
        PlayerIt = false;
        CurrentState = MothQueenFightState.Shooting;
        FlyingResetter();
        GoMarker(Checkr);
        LefterRighter = Random.Range(1, 4);
        Checkr = false;
        // Volley size of 5, 6 or 7 shots.
        MaxRifleProjectiles = Random.Range(5, 8);
        CurrentRfileProjectiles = 0;
        StartCoroutine(TimeToShoot());
    }

    /// <summary>
    /// Flies her sideways and down for 3.6 seconds before TimeToSlide hands the charge to
    /// SlidingQueen.
    /// </summary>
    void DoSlideM(ref bool Checkr)
    {
        CurrentState = MothQueenFightState.Sliding;
        FlyingResetter();
        GoMarker(Checkr);
        // 1 and 3 fly right and later charge left from MaxX; 2 flies left and charges right from
        // MinX.
        LefterRighter = Random.Range(1, 4);
        Checkr = false;
        StartCoroutine(TimeToSlide());
    }

    /// <summary>
    /// Climb for 1 second, track the player for a health-dependent time, then drop;
    /// StompingQueenTimer drives these steps.
    /// </summary>
    void DoStompM(ref bool Checkr)
    {
        CurrentState = MothQueenFightState.Stomping;
        CurrStomper = StompingStates.Ascending;
        FlyingResetter();
        GoMarker(Checkr);
        StartCoroutine(StompingQueenTimer());
        // The flying body's collider is switched on for the stomp; DefeatedQueen turns it off
        // again.
        FlyingQueen.GetComponent<Collider>().enabled = true;
        Checkr = false;
    }

    /// <summary>
    /// Picks and starts the next attack, either by a weighted random draw or, once SecondGo is set,
    /// by a forced stomp; if nothing starts it schedules a retry.
    /// </summary>
    void AttackSelectionerM()
    {
        //Checker pra saber se o ataque realmente aconteceu e dar conflito na checagem do method, tendo valor de true ou falso.
        bool DidItHappen = false;
        // Passed by ref so each starter calls GoMarker with true.
        bool TrueVar = true;

        //Vai de acordo, vai passar nos Ifs presentes em cada ataque, usa o primeiro se durar para qualquer versão do jogador.
        if (!SecondGo)
        {
            // Marks that this call went through the random draw. A starter can set SecondGo
            // through GoMarker, and this flag stops the forced stomp below from firing in the same
            // call.
            AttackControl = true;

            // Draws run 1 to 11: 1 to 3 screech, 4 to 7 shoot, 8 to 10 slide, 11 stomp, so
            // shooting is the most likely pick.
            switch (Random.Range(1, 12))
            {
                case 1:
                    if (CheckIfPrevAttackM(AttackModes.Screeching, ref DidItHappen))
                    {
                        DoScreechM(ref TrueVar);
                    }
                    break;
                case 2:
                    if (CheckIfPrevAttackM(AttackModes.Screeching, ref DidItHappen))
                    {
                        DoScreechM(ref TrueVar);
                    }
                    break;
                case 3:
                    if (CheckIfPrevAttackM(AttackModes.Screeching, ref DidItHappen))
                    {
                        DoScreechM(ref TrueVar);
                    }
                    break;
                case 4:
                    if (CheckIfPrevAttackM(AttackModes.Shooting, ref DidItHappen))
                    {
                        DoShootM(ref TrueVar);
                    }
                    break;
                case 5:
                    if (CheckIfPrevAttackM(AttackModes.Shooting, ref DidItHappen))
                    {
                        DoShootM(ref TrueVar);
                    }
                    break;
                case 6:
                    if (CheckIfPrevAttackM(AttackModes.Shooting, ref DidItHappen))
                    {
                        DoShootM(ref TrueVar);
                    }
                    break;
                case 7:
                    if (CheckIfPrevAttackM(AttackModes.Shooting, ref DidItHappen))
                    {
                        DoShootM(ref TrueVar);
                    }
                    break;
                case 8:
                    if (CheckIfPrevAttackM(AttackModes.Tackling, ref DidItHappen))
                    {
                        DoSlideM(ref TrueVar);
                    }
                    break;
                case 9:
                    if (CheckIfPrevAttackM(AttackModes.Tackling, ref DidItHappen))
                    {
                        DoSlideM(ref TrueVar);
                    }
                    break;
                case 10:
                    if (CheckIfPrevAttackM(AttackModes.Tackling, ref DidItHappen))
                    {
                        DoSlideM(ref TrueVar);
                    }
                    break;
                case 11:
                    if (CheckIfPrevAttackM(AttackModes.Stomping, ref DidItHappen))
                    {
                        DoStompM(ref TrueVar);
                    }
                    break;
                case 12:
                    if (CheckIfPrevAttackM(AttackModes.Stomping, ref DidItHappen))
                    {
                        DoStompM(ref TrueVar);
                    }
                    break;
                default:
                    break;
            }
        }

        //No segundo check, ele entra se ele for muito longe do player.
        if (SecondGo && AttackControl == false)
        {
            // Forced branch, reached when SecondGo is set and AttackControl was cleared by one of
            // the select coroutines.
            DidItHappen = true;
            // Records Shooting, not Stomping, so once the markers are cleared the first random
            // draw refuses shooting.
            PrevAttack = AttackModes.Shooting;
            DoStompM(ref TrueVar);
        }

        // A refused repeat leaves this false, and the retry redraws 0.1 seconds later.
        if (DidItHappen == false)
        {
            StartCoroutine(RetrySelectRoutine());
        }
    }

    /// <summary>
    /// Prepares a fight each time the manager is enabled: attack history, health reference, demo
    /// check, object pools, markers, shadows, camera and music box.
    /// </summary>
    private void OnEnable()
    {
        PrevAttack = AttackModes.None;
        AlexaLife = FlyingQueen.GetComponent<BossHealthPointsScript>();

        // Demo builds schedule the overlay fade as soon as the fight starts.
        if(PlayerPrefs.GetInt("GameIsDemo") == 1)
        {
            IsDemo = true;
            StartCoroutine(WaitToFadeDemo());
        }

        // Title and overlay both start fully transparent so their ramps begin from zero.
        GuiColorer.a = 0;
        DemoColor.a = 0;
        
        // Pools must exist before SpawnLandingFabAt, SpawnLifeFab or RiffleWaitTime spawn from
        // them.
        ObjectPool.CreatePool<Component>(MissileLarvies);
        ObjectPool.CreatePool<Component>(LarviesLifeDropFab);
        ObjectPool.CreatePool<Component>(LandingFab);

        FirstGo = false;
        SecondGo = false;
        ThirdGo = false;

        //Queen1

        Player = GameObject.Find("Main Character(Clone)");

        // Only the flying body and its shadow are shown at the start; the floor shadow comes back
        // on landing and on defeat.
        FloorShadow.SetActive(false);
        IniShadow.SetActive(false);
        FlyingQueenShadow.SetActive(true);
        FlyingQueen.SetActive(true);

        Character_Follow Camer = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

        // Saves the explore camera values before the fight values overwrite them, so defeat can
        // restore them.
        NorHeigh = Camer.Heigh_for_Explore;
        NorSize = Camer.Explore_Distance;

        Camer.Explore_Distance = FightSize;
        Camer.MakeHeighHolder1(FightHeigh);

        Dusted = false;

        MusicBoxer = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();
    }

    /// <summary>
    /// Each frame it either keeps searching for the player, lets the queen idle back to the centre
    /// once the player has no health, or steps the current fight state, then always updates music,
    /// title and demo fades.
    /// </summary>
    void Update()
    {
        if (Player == null)
        {
            Player = GameObject.Find("Main Character(Clone)");
        }
        else if (Player.GetComponent<PlayerHeatlhScript>().CurrentHealth <= 0)
        {
            // With the player at zero health the TiredBallon effect is passed to
            // ObjectCheckDisabler.
            Trackingtong.ObjectCheckDisabler(TiredBallon);
            // Only Flying and Sliding keep moving her back to WaitPos here; any other state is cut
            // short below.
            if (CurrentState == MothQueenFightState.Sliding || CurrentState == MothQueenFightState.Flying)
            {
                if (FloorShadow.activeInHierarchy)
                {
                    FloorShadow.SetActive(false);
                }
                FlyingToCenter();
                FlyingAtCenter();
            }
            else
            {
                // Ends every pending attack, title and music coroutine, then forces Flying so the
                // next frame takes the fly-back path above.
                StopAllCoroutines();
                CurrentState = MothQueenFightState.Flying;
            }
        }
        else
        {
            switch (CurrentState)
            {
                case MothQueenFightState.Flying:
                    // Restarts the flying sound on the body's source whenever it has stopped, for
                    // example after TimeToSlide stops it.
                    if (!(FlyingQueen.GetComponent<AudioSource>().isPlaying))
                    {
                        FlyingQueen.GetComponent<AudioSource>().Play();
                    }
                    if (FloorShadow.activeInHierarchy)
                    {
                        FloorShadow.SetActive(false);
                    }
                    FlyingToCenter();
                    FlyingAtCenter();
                    // The larvie-spawner threshold is only checked while she is flying.
                    CheckIfHpLessThanFuzzy();
                    break;
                case MothQueenFightState.Sliding:
                    QueenToSlide();
                    break;
                case MothQueenFightState.Shooting:
                    // All three run each shooting frame: drift movement, the rifle cycle, then the
                    // watchdog that can drop back to Flying.
                    QueenToShoot();
                    ProjectileShootingMethod();
                    ShootFailsafeM();
                    break;
                case MothQueenFightState.Stomping:
                    StompingQueenSequence();
                    break;
                case MothQueenFightState.Screeching:
                    QueenToScreech();
                    break;
                case MothQueenFightState.Defeated:
                    DefeatedQueen();
                    break;
                case MothQueenFightState.Grounded:
                    // Zeroes the rigidbody velocity every grounded frame, cancelling the downward
                    // speed set by the stomp.
                    FlyingQueen.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    // First grounded frame only: floor shadow, landing sound and both dust
                    // animations.
                    if (Dusted == false)
                    {
                        FloorShadow.SetActive(true);
                        OneShotSoundPlayer(LandingSound);
                        LeftDust.Play("Door Dust R");
                        RightDust.Play("Door Dust L");
                        Dusted = true;
                    }
                    break;
            }
        }

        // These run even while the player is dead or missing, so fades and music keep going.
        MusicManagerM();
        TitleColorerM();

        FillDemoScreenM();
    }

    /// <summary>
    /// Spawns from the pool created in OnEnable.
    /// </summary>
    public void SpawnLandingFabAt(Vector3 Pooser)
    {
        ObjectPool.Spawn<Component>(LandingFab, Pooser);
    }

    public void SpawnLifeFab(Vector3 SpawnPos)
    {
        // Uses the player's z so the drop sits on the player's depth plane.
        ObjectPool.Spawn<Component>(LarviesLifeDropFab, new Vector3(SpawnPos.x, SpawnPos.y, Player.transform.position.z));
    }

    void CheckIfHpLessThanFuzzy()
    {
        // Switches the spawner on once enough health is lost, unless it is Inactive. Example:
        // MaxHp 40 and FuzzyFraction 4 give a threshold of 40 - 10 = 30, so it activates at 30 HP
        // or less; FuzzyFraction must not be 0.
        if (FuzzyManager.CurrState != AlexaFuzzyLarviesManagerScr.Staters.Inactive && AlexaLife.CurrentHp <= AlexaLife.MaxHp - AlexaLife.MaxHp / FuzzyFraction)
        {
            FuzzyManager.CurrState = AlexaFuzzyLarviesManagerScr.Staters.Active;
        }
    }

    void ShootFailsafeM()
    {
        // Watchdog for the rifle: returns her to Flying if a Shoot clip has ended without a
        // Shotting clip taking over.
        tk2dSpriteAnimator FlyerAnimator = FlyingQueen.GetComponent<tk2dSpriteAnimator>();

        if (FlyerAnimator.IsPlaying("Moth Queen R Shoot") || FlyerAnimator.IsPlaying("Moth Queen L Shoot"))
        {
            // Seeing a Shoot clip arms the watchdog and stops the timer from being refreshed.
            PlayerIt = true;
        }
        else if (PlayerIt)
        {
            // Example: the timer was last refreshed at 10.0, giving a deadline of 10.6; if the
            // Shoot clip ends at 10.3, nothing is decided until time passes 10.6.
            if (Time.time > FailsafeTimer)
            {
                if (!FlyerAnimator.IsPlaying("Moth Queen L Shotting") && !FlyerAnimator.IsPlaying("Moth Queen R Shotting"))
                {
                    // Neither Shoot nor Shotting is playing, so the volley is abandoned and she
                    // flies back.
                    CurrentState = MothQueenFightState.Flying;
                }
                else
                {
                    // A Shotting clip is on, which is the normal case, so the watchdog disarms and
                    // the timer starts refreshing again.
                    PlayerIt = false;
                }
            }
        }
        else
        {
            // While disarmed, the deadline stays failsafeVal (0.6 s) ahead of the current frame.
            FailsafeTimer = Time.time + failsafeVal;
        }
    }

    void OnGUI()
    {
        // The title is drawn until its fade reaches Done, using the matrix that
        // ScreenMatrixAdjuster builds from Maxt.
        if(TitleState != NamerStates.Done)
        {
            GUI.color = GuiColorer;
            GUI.depth = GuiDephter;
            GUI.matrix = Trackingtong.ScreenMatrixAdjuster(Maxt);
            DrawLabelM(MainRect, MainLine, MainStyle);
            DrawLabelM(SubRect, SubTitle, SubStyle);
        }
        

        //Demo Process
        if (IsDemo)
        {
            GUI.color = DemoColor;
            GUI.depth = GuiDephter;
            // The identity matrix makes the overlay cover the real screen no matter which matrix
            // the title set.
            GUI.matrix = Matrix4x4.identity;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filterer);
        }
    }

    void DrawLabelM(Rect DrawRect, string DrawLine, GUIStyle DrawStyle)
    {
        //Botar a sombra de novo
        GUI.color = new Color(Color.black.r, Color.black.g, Color.black.b, GuiColorer.a);
        // Four black copies, shifted by LettersBorderOffset left, right, up and down, make an
        // outline; their alpha follows GuiColorer so the outline fades with the text.
        GUI.Label(new Rect(DrawRect.x + LettersBorderOffset, DrawRect.y, 0, 0), DrawLine, DrawStyle);
        GUI.Label(new Rect(DrawRect.x - LettersBorderOffset, DrawRect.y, 0, 0), DrawLine, DrawStyle);
        GUI.Label(new Rect(DrawRect.x, DrawRect.y + LettersBorderOffset, 0, 0), DrawLine, DrawStyle);
        GUI.Label(new Rect(DrawRect.x, DrawRect.y - LettersBorderOffset, 0, 0), DrawLine, DrawStyle);

        //Botar o proprio texto
        GUI.color = GuiColorer;
        GUI.Label(DrawRect, DrawLine, DrawStyle);
    }

    /// <summary>
    /// Waits DemoTime, then starts the overlay fill and plays DemoSwoosh through the helper.
    /// </summary>
    IEnumerator WaitToFadeDemo()
    {
        yield return new WaitForSeconds(DemoTime);
        DrawDemo = true;
        Trackingtong.PlayOneShotOnSecondary(DemoSwoosh);
    }

    void FillDemoScreenM()
    {
        if (DrawDemo)
        {
            // Adds 0.075 per frame, so the overlay reaches full alpha after 14 frames (13 frames
            // give 0.975).
            if (DemoColor.a < 1)
            {
                DemoColor.a += 0.075f;
            }
            else
            {
                // Once the overlay is opaque, the object returned by PlayerFindingMethod3 is
                // re-parented under this manager before the end-demo scene loads.
                Trackingtong.PlayerFindingMethod3().transform.parent = transform;

                Application.LoadLevel("End Demo Scene");
            }
        }
    }

    /// <summary>
    /// Fade in, hold, fade out: Unfading adds 0.01 alpha per frame, about 100 frames to opaque,
    /// WaitOnTitle holds for 2 seconds, then Fading removes 0.01 per frame until Done.
    /// </summary>
    void TitleColorerM()
    {
        switch (TitleState)
        {
            case NamerStates.Unfading:
                if (GuiColorer.a < 1f)
                {
                    GuiColorer.a += 0.01f;
                }
                else
                {
                    // Setting Waiting in the same frame means the hold coroutine is started once;
                    // Waiting has no case here, so alpha stays put.
                    StartCoroutine(WaitOnTitle());
                    TitleState = NamerStates.Waiting;
                }
                break;
            case NamerStates.Fading:
                if (GuiColorer.a > 0f)
                {
                    GuiColorer.a -= 0.01f;
                }
                else
                {
                    TitleState = NamerStates.Done;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ends the title hold and hands it to the fade-out.
    /// </summary>
    IEnumerator WaitOnTitle()
    {
        yield return new WaitForSeconds(2f);
        TitleState = NamerStates.Fading;
    }

    void MusicManagerM()
    {
        // Keeps the battle music going only while the defeated body is hidden, the fight is not
        // lost and victory music has not started.
        if (KillableQueen.activeInHierarchy == false && CurrentState != MothQueenFightState.Defeated)
        {
            if (WoonMusic == false)
            {
                if (!MusicBoxer.GetComponent<AudioSource>().isPlaying)
                {
                    MusicBoxer.GetComponent<AudioSource>().clip = BattleTrack;
                    MusicBoxer.BattleSoul.Stop();
                    MusicBoxer.BeatSoul.clip = BattleMetron;
                    MusicBoxer.GetComponent<AudioSource>().loop = true;
                    // Both sources restart from sample 0 in the same frame so the track and
                    // metronome stay aligned.
                    MusicBoxer.GetComponent<AudioSource>().timeSamples = 0;
                    MusicBoxer.BeatSoul.timeSamples = 0;
                    MusicBoxer.GetComponent<AudioSource>().Play();
                    MusicBoxer.BeatSoul.Play();
                }
            }
        }
    }

    /// <summary>
    /// Run every frame while Defeated: victory music, camera shake, a one-frame cleanup step, then
    /// the flight to FinalVector.
    /// </summary>
    void DefeatedQueen()
    {
        VictoryMusicMakerM();

        Trackingtong.ShakeTheCamM2();

        // Checking the flying shadow's state makes the shadow swap happen on the first defeated
        // frame only.
        if (FlyingQueenShadow.activeInHierarchy)
        {
            FloorShadow.SetActive(true);
            FlyingQueenShadow.SetActive(false);
        }

        switch (CurrDefeat)
        {
            case DefeatedStates.Enough:
                // One-frame cleanup: dying screech, camera restored to the saved explore values,
                // body collider off, player freed, explosions on, NPC dialogs reset, then on to
                // BackToPlace.
                OneShotSoundPlayer(DyingScreechSound);
                Character_Follow Camerer = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
                Camerer.Explore_Distance = NorSize;
                Camerer.MakeHeighHolder1(NorHeigh);
                FlyingQueen.GetComponent<Collider>().enabled = false;
                Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
                ExplosionsManager.SetActive(true);
                Trackingtong.ResetAllCastleNpcsDialogsM();
                CurrDefeat = DefeatedStates.BackToPlace;
                break;
            case DefeatedStates.BackToPlace:
                // The step is proportional to the remaining distance, so she slows as she nears
                // FinalVector.
                Vector3 DirecterM = FinalVector - FlyingQueen.transform.position;

                if (FinalVector.x > FlyingQueen.transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly Damage");
                    KillableQueen.GetComponent<tk2dSprite>().SetSprite("R moth queen defeated");
                }

                if (FinalVector.x < FlyingQueen.transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly Damage");
                    KillableQueen.GetComponent<tk2dSprite>().SetSprite("L moth queen defeated");
                }

                // Arrival is tested on x only, within 0.05. Example: FinalVector.x 3 accepts 2.95
                // to 3.05.
                if (FlyingQueen.transform.position.x >= FinalVector.x - 0.05f && FlyingQueen.transform.position.x <= FinalVector.x + 0.05f)
                {
                    // This branch is reached every frame while she stays in the band, so
                    // DefeatCountStarted keeps DefeatTimeAtCenter to a single start.
                    if (DefeatCountStarted == false)
                    {
                        DefeatCountStarted = true;
                        StartCoroutine(DefeatTimeAtCenter());
                    }
                }
                else
                {
                    // Example: 2 units left, SpeedToCenter 3.5 and a 0.02 s frame give a step of 2
                    // * 1 * 0.02 = 0.04.
                    FlyingQueen.transform.Translate(DirecterM * SpeedToCenter / 3.5f * Time.deltaTime, Space.World);
                }
                break;
        }
    }

    /// <summary>
    /// Two-stage victory music. It first mutes the scene music and waits until the main source's
    /// volume is below 0.005, then plays StartVictoryLoop. When that clip has stopped and
    /// KillableQueen is shown, it plays VictoryLoop and closes out the fight.
    /// </summary>
    void VictoryMusicMakerM()
    {
        if (WoonMusic == false)
        {
            if (MusicBoxer.SceneType != MusicBoxScript.SceneTypes.Muted)
            {
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
                // Returns right after switching to Muted, so the volume check starts on a later
                // frame.
                return;
            }
            if (MusicBoxer.GetComponent<AudioSource>().volume < 0.005f)
            {
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Normal;
                Trackingtong.MakeTotalMusicBoxPlay(StartVictoryLoop, true, true, false);
                WoonMusic = true;
            }
        }
        else
        {
            // Nothing more happens until the intro clip has finished and DefeatTimeAtCenter has
            // shown KillableQueen.
            if (MusicBoxer.GetComponent<AudioSource>().isPlaying == false)
            {
                if (KillableQueen.activeInHierarchy)
                {
                    KillableQueen.GetComponent<BoxCollider>().enabled = true;
                    Trackingtong.MakeTotalMusicBoxPlay(VictoryLoop, true, true, true);

                    PlayerPrefs.SetInt("NextSceneSpecialSong", 1);
                    if (Player.GetComponent<DialogScript>().enabled)
                    {
                        Player.GetComponent<DialogScript>().enabled = false;
                    }
                    Player.GetComponent<PlayerExperienceTracker>().Retained = false;
                    Trackingtong.UnlockTrophyM(20);
                    // Disabling the component stops Update and OnGUI, so this close-out runs once.
                    enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Started once at arrival. It frees the player, intensifies the explosions, and after 2.5
    /// seconds replaces the flying body with KillableQueen and points the shadow follower at it.
    /// </summary>
    IEnumerator DefeatTimeAtCenter()
    {
        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
        // Example: 3 explosions at once every 0.4 s become 6 every 0.2 s.
        ExplosionsManager.GetComponent<BossExplosionsManager>().ExplosionAtOnce = ExplosionsManager.GetComponent<BossExplosionsManager>().ExplosionAtOnce * 2;
        ExplosionsManager.GetComponent<BossExplosionsManager>().WaitTimer = ExplosionsManager.GetComponent<BossExplosionsManager>().WaitTimer / 2;
        yield return new WaitForSeconds(2.5f);
        FlyingQueen.SetActive(false);
        KillableQueen.SetActive(true);
        Shadow.GetComponent<MothQueenShadowFollow>().Queen = KillableQueen;
    }

    /// <summary>
    /// Moves her toward WaitPos by a share of the remaining distance each frame, latching AtX and
    /// then AtY once each axis is within VectorDiff.
    /// </summary>
    void FlyingToCenter()
    {
        if ((FlyingQueen.transform.position.x < WaitPos.x - VectorDiff || FlyingQueen.transform.position.x > WaitPos.x + VectorDiff) && AtX == false)
        {
            // The step uses the full vector, so y moves too. Example: 4 units away, SpeedToCenter
            // 2 and a 0.016 s frame give a 0.128 step.
            FlyingQueen.transform.Translate((WaitPos - FlyingQueen.transform.position) * SpeedToCenter * Time.deltaTime, Space.World);

            // Outside the band only one of these two holds, so she faces right when she is left of
            // WaitPos and left when she is right of it.
            if (WaitPos.x + VectorDiff > FlyingQueen.transform.position.x)
            {
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
            }

            if (WaitPos.x - VectorDiff < FlyingQueen.transform.position.x)
            {
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
            }
        }
        else
        {
            AtX = true;
        }

        // After AtY is latched, leaving the band on y is ignored and the line below runs again.
        if (FlyingQueen.transform.position.y < WaitPos.y - VectorDiff || FlyingQueen.transform.position.y > WaitPos.y + VectorDiff)
        {
            if (AtY == false)
            {
                FlyingQueen.transform.Translate((WaitPos - FlyingQueen.transform.position) * SpeedToCenter * Time.deltaTime, Space.World);
                // Returning here leaves AtY false until y is within the band.
                return;
            }
        }
        // Reached when y is inside the band or already latched.
        AtY = true;
    }

    /// <summary>
    /// Once both axes are latched, it schedules one attack selection and turns the queen to face
    /// the player.
    /// </summary>
    void FlyingAtCenter()
    {
        if (AtY && AtX && StartedCountDown == false)
        {
            StartCoroutine(NextSelectRoutine());
            StartedCountDown = true;
        }

        if (AtX)
        {
            // Facing compares the player with this manager's transform, and no animation is chosen
            // when the two x values are equal.
            if (Player.transform.position.x < transform.position.x)
            {
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
            }
            if (Player.transform.position.x > transform.position.x)
            {
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
            }
        }
    }

    //Falar qual o go que ela ficou
    void GoMarker(bool CanCheck)
    {
        // Conditions are checked from the last marker back to the first, so each call advances
        // exactly one marker. Example: none set, then FirstGo is set; on the next call SecondGo is
        // set, and every later selection becomes a stomp.
        if (CanCheck)
        {
            if (ThirdGo && FourthGo == false)
            {
                FourthGo = true;
            }

            if (SecondGo && ThirdGo == false)
            {
                ThirdGo = true;
            }

            if (FirstGo && SecondGo == false)
            {
                SecondGo = true;
            }

            if (FirstGo == false)
            {
                FirstGo = true;
            }
        }
    }

    /// <summary>
    /// Resets all four markers, so random attacks come back, and re-enables each platform's
    /// PlatformScript with its collider off; null entries are skipped.
    /// </summary>
    public void GoMarkerClearer()
    {
        //Destravar os platformscripts de novo
        if (Platforms.Length > 0)
        {
            for (int i = 0; i < Platforms.Length; i++)
            {
                if (Platforms[i] != null)
                {
                    Platforms[i].GetComponent<PlatformScript>().enabled = true;
                    Platforms[i].GetComponent<Collider>().enabled = false;
                }
            }
        }
        
        FirstGo = false;
        SecondGo = false;
        ThirdGo = false;
        FourthGo = false;
    }

    /// <summary>
    /// Disables both the script and the collider on every assigned platform, leaving the markers
    /// unchanged.
    /// </summary>
    public void PlatsKillerM()
    {
        if (Platforms.Length > 0)
        {
            for (int i = 0; i < Platforms.Length; i++)
            {
                if (Platforms[i] != null)
                {
                    Platforms[i].GetComponent<PlatformScript>().enabled = false;
                    Platforms[i].GetComponent<Collider>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Run by each attack starter so the next Flying state flies back to WaitPos and schedules a
    /// new selection.
    /// </summary>
    void FlyingResetter()
    {
        AtX = false;
        AtY = false;
        StartedCountDown = false;
    }

    /// <summary>
    /// Climb for 1 second, track for tracktime, then drop.
    /// </summary>
    IEnumerator StompingQueenTimer()
    {
        yield return new WaitForSeconds(1f);
        CurrStomper = StompingStates.Tracking;

        // These tests run in order, so the last match wins. Example: MaxHp 30 gives bands of 20
        // and up (3 s), 10 to 19 (2 s) and below 10 (1.6 s).
        if (AlexaLife.CurrentHp <= AlexaLife.MaxHp)
        {
            tracktime = 3f;
        }

        if (AlexaLife.CurrentHp >= Mathf.RoundToInt(AlexaLife.MaxHp / 3) && AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3) * 2)
        {
            tracktime = 2f;
        }

        if (AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3))
        {
            tracktime = 1.6f;
        }

        yield return new WaitForSeconds(tracktime);
        CurrStomper = StompingStates.Stomping;
    }

    /// <summary>
    /// Sets Defending while stomping and moves her according to CurrStomper, which
    /// StompingQueenTimer advances.
    /// </summary>
    void StompingQueenSequence()
    {
        if (AlexaLife.Defending == false)
        {
            AlexaLife.Defending = true;
        }

        switch (CurrStomper)
        {
            case StompingStates.Ascending:
                // Rises at four times SpeedToCenter while the climb lasts.
                FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter * 4) * Time.deltaTime, Space.World);
                break;
            case StompingStates.Tracking:
                if (Player.transform.position.x <= FlyingQueen.transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                }
                if (Player.transform.position.x > FlyingQueen.transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                }

                // Same band order as the timer: top third AttackSpeed1, middle AttackSpeed2,
                // bottom AttackSpeed3, each halved for tracking.
                if (AlexaLife.CurrentHp <= AlexaLife.MaxHp)
                {
                    TrackSpeed = AttackSpeed1 / 2;
                }

                if (AlexaLife.CurrentHp >= Mathf.RoundToInt(AlexaLife.MaxHp / 3) && AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3) * 2)
                {
                    TrackSpeed = AttackSpeed2 / 2;
                }

                if (AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3))
                {
                    TrackSpeed = AttackSpeed3 / 2;
                }

                // Slides her along x toward the player, with no change in height.
                if (Player.transform.position.x <= FlyingQueen.transform.position.x)
                {
                    FlyingQueen.transform.Translate(Vector3.left * TrackSpeed * Time.deltaTime, Space.World);
                }

                if (Player.transform.position.x > FlyingQueen.transform.position.x)
                {
                    FlyingQueen.transform.Translate(Vector3.right * TrackSpeed * Time.deltaTime, Space.World);
                }

                // Clearing Dusted here lets the coming landing play its dust again.
                if (Dusted)
                {
                    Dusted = false;
                }
                break;
            case StompingStates.Stomping:
                if (Player.transform.position.x <= FlyingQueen.transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Falling");
                }
                if (Player.transform.position.x > FlyingQueen.transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Falling");
                }
                // Drops at twice the tracking speed; the Grounded branch later zeroes the
                // velocity.
                FlyingQueen.GetComponent<Rigidbody>().velocity = new Vector3(0, -(TrackSpeed * 2), 0);
                break;
        }
    }

    /// <summary>
    /// Sideways drift during the 1.2 second lead-in to a volley, with a slight rise; TimeToShoot
    /// sets LefterRighter to 0, which stops it.
    /// </summary>
    void QueenToShoot()
    {
        // 1 and 3 drift right, 2 drifts left.
        switch (LefterRighter)
        {
            case 1:
                FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                break;
            case 2:
                FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                break;
            case 3:
                FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                break;
            case 4:
                FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Drifts her during the 1.25 second lead-in, then delivers the screech blast once and moves to
    /// Landing.
    /// </summary>
    void QueenToScreech()
    {
        switch (CurrScreech)
        {
            case ScreechStates.Moving:
                switch (LefterRighter)
                {
                    //Esquerda
                    case 1:
                        FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                        FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                        break;
                    //Direita
                    case 2:
                        FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                        FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                        break;
                    //Esquerda -> Direita
                    case 3:
                        FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                        FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                        break;
                    //Direita -> Esquerda
                    case 4:
                        FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                        FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                        break;
                    //Direita -> Esquerda -> Direita
                    case 5:
                        // Case 5 only rises in place.
                        FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                        break;
                    //Esquerda -> Direita -> Esquerda
                    case 6:
                        FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20) * Time.deltaTime, Space.World);
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                        break;
                    default:
                        break;
                }
                break;
            case ScreechStates.Screeching:
                if (Player.transform.position.x <= transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
                }
                if (Player.transform.position.x > transform.position.x)
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
                }
                // Screached keeps the blast to one delivery until ScreechWaitTime clears it.
                if (Screached == false)
                {
                    // Every collider within ScreechRadius of the flying body is checked, not only
                    // the player's.
                    Collider[] Colliders = Physics.OverlapSphere(FlyingQueen.transform.position, ScreechRadius);
                    for (int i = 0; i < Colliders.Length; i++)
                    {
                        // The first collider found, whoever owns it, triggers the sound, the
                        // Screech script, the camera shake and the rumble; if the sphere finds
                        // nothing, none of these run, but the state still moves to Landing.
                        if (i == 0)
                        {
                            OneShotSoundPlayer(ScreechSound);
                            GameObject.Find("Screech").GetComponent<ScreechPlayerScript>().enabled = true;
                            StartCoroutine(CameraShakeGroundingb());
                            bool Yes = false;
                            // Rumble is switched on only when PlayerPrefs "ControllerVib" is 1.
                            if (PlayerPrefs.GetInt("ControllerVib") == 1)
                            {
                                Yes = true;
                            }
                            Player.GetComponent<Explore_Movement>().RumbleController(Yes, 0.2f);
                        }
                        GameObject Hit = Colliders[i].gameObject;
                        if (Hit.tag == "Player")
                        {
                            // Damage is subtracted directly; a result at or below 0 sends the next
                            // Update into the player-dead branch.
                            Hit.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = Hit.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth - ScreechDamage;

                            // An open dialog is shut before the toss by disabling its icon, box
                            // and script.
                            if (Hit.GetComponent<DialogScript>().enabled == true)
                            {
                                Hit.GetComponent<DialogIconScript>().enabled = false;
                                Hit.GetComponent<DialogBoxScript>().enabled = false;
                                Hit.GetComponent<DialogScript>().enabled = false;
                            }

                            Hit.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
                            // Impulse pushes the player away from the queen, scaled down with
                            // distance and reaching zero at ScreechRadius.
                            Hit.GetComponent<Rigidbody>().AddExplosionForce(ScreechForce, FlyingQueen.transform.position, ScreechRadius, 0.0F, ForceMode.Impulse);
                            StartCoroutine(PlayerRestore(Hit.gameObject));
                        }
                    }
                    // Update has no case for Landing, so nothing is stepped until ScreechWaitTime
                    // sets Flying one second later.
                    CurrentState = MothQueenFightState.Landing;
                    StartCoroutine(ScreechWaitTime());
                    Screached = true;
                }
                break;
        }
    }

    /// <summary>
    /// Bumps the camera height up by 0.5 five times at 0.1 second intervals and ends on the height
    /// read at the start.
    /// </summary>
    IEnumerator CameraShakeGroundingb()
    {
        Character_Follow Camerer = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

        float NorHeigh = Camerer.Heigh_for_Explore;
        float UpHeigh = Camerer.Heigh_for_Explore + 0.5f;

        Camerer.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = NorHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = NorHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = NorHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = NorHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = UpHeigh;
        yield return new WaitForSeconds(0.1f);
        Camerer.Heigh_for_Explore = NorHeigh;
    }

    /// <summary>
    /// Ends the screech: after 1 second the blast can fire again and she returns to Flying.
    /// </summary>
    IEnumerator ScreechWaitTime()
    {
        yield return new WaitForSeconds(1f);
        Screached = false;
        CurrentState = MothQueenFightState.Flying;
    }

    /// <summary>
    /// Switches from drifting to the blast after 1.25 seconds; setting LefterRighter to 0 stops any
    /// further drift.
    /// </summary>
    IEnumerator TimeToScreech()
    {
        yield return new WaitForSeconds(1.25f);
        CurrScreech = ScreechStates.Screeching;
        LefterRighter = 0;
    }

    /// <summary>
    /// After 1.2 seconds, starts the volley by playing a Shotting clip, which
    /// ProjectileShootingMethod reads as a ready-to-fire signal. Cases 1 and 3 face left and case 2
    /// faces right.
    /// </summary>
    IEnumerator TimeToShoot()
    {
        yield return new WaitForSeconds(1.2f);
        switch (LefterRighter)
        {
            case 1:
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
                break;
            case 2:
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
                break;
            case 3:
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
                break;
            case 4:
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
                break;
            default:
                break;
        }
        // Direction 0 hits the default branch in QueenToShoot, so the drift stops while she fires.
        LefterRighter = 0;
        CurrentShootingState = ShootingStates.RiffleShooting;
    }

    /// <summary>
    /// Ends a volley; DoShootM sets up the next one.
    /// </summary>
    void RifleEnding()
    {
        CurrentState = MothQueenFightState.Flying;
        CurrentRfileProjectiles = 0;
    }

    /// <summary>
    /// Runs the rifle cycle. A shot fires when a Shotting clip is playing and no shot is pending;
    /// RiffleWaitTime restores the Shotting pose after ShootAnimTime and allows the next shot after
    /// the band's wait.
    /// </summary>
    void ProjectileShootingMethod()
    {
        // Turns Defending off while shooting, undoing the setting made by the stomp.
        if(AlexaLife.Defending == true)
        {
            AlexaLife.Defending = false;
        }

        string CurrClipName = FlyingQueen.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
        float PlayerX = Player.transform.position.x;
        float FlyerX = FlyingQueen.transform.position.x;

        //Isso aqui é pra forçar a queen a animar enquanto ela atira, se não, ela só fica parada na timezada.
        if (RiffleShoot == true)
        {
            // Amidt becomes true once ShootAnimTime has passed, and from then on the Shotting clip
            // for the last facing is kept playing until the wait ends.
            if (Amidt == true)
            {
                if (Ridt == true)
                {
                    if (FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen R Shotting") == false)
                    {
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
                    }
                }
                else
                {
                    if (FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen L Shotting") == false)
                    {
                        FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
                    }
                }
            }
        }
        else
        {
            // With no shot pending, a lingering Shoot clip is switched back to its Shotting pose.
            if (Ridt == true)
            {
                if (FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen R Shoot"))
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
                }
            }
            else
            {
                if (FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen L Shoot"))
                {
                    FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
                }
            }
        }

        // Only RiffleShooting fires; the other shooting states do nothing here.
        switch (CurrentShootingState)
        {
            case ShootingStates.NoShooting:
                break;
            case ShootingStates.RiffleShooting:
                switch (CurrClipName)
                {
                    //Direita
                    case "Moth Queen R Shotting":
                        // Example: with ShootAnimTime 0.3 and a wait of 0.5, shots come every 0.8
                        // s, so a volley of 6 lasts about 4.8 s.
                        if (CurrentRfileProjectiles < MaxRifleProjectiles && RiffleShoot == false)
                        {
                            Amidt = false;
                            Ridt = true;
                            Spunned = false;
                            RiffleShoot = true;
                            FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shoot");
                            // Speed is written to the pooled prefab's component just before
                            // RiffleWaitTime spawns the larvie.
                            if (AlexaLife.CurrentHp <= AlexaLife.MaxHp)
                            {
                                MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
                                StartCoroutine(RiffleWaitTime(RiffleTime3));
                            }

                            if (AlexaLife.CurrentHp >= Mathf.RoundToInt(AlexaLife.MaxHp / 3) && AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3) * 2)
                            {
                                MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
                                StartCoroutine(RiffleWaitTime(RiffleTime3));
                            }

                            if (AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3))
                            {
                                MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
                                StartCoroutine(RiffleWaitTime(RiffleTime3));
                            }
                            // Shots are set to the Directed missile type.
                            MissileLarvies.GetComponent<ProjectileLarvieScript>().ProjectileType = ProjectileLarvieScript.MissileType.Directed;
                            CurrentRfileProjectiles++;
                        }
                        // Checked right after the counter increments, so the volley ends on the
                        // frame its last shot fires; the pending RiffleWaitTime still clears
                        // RiffleShoot later.
                        if (CurrentRfileProjectiles >= MaxRifleProjectiles)
                        {
                            RifleEnding();
                        }
                        break;
                    //Esquerda
                    case "Moth Queen L Shotting":
                        if (CurrentRfileProjectiles < MaxRifleProjectiles && RiffleShoot == false)
                        {
                            Amidt = false;
                            Ridt = false;
                            Spunned = false;
                            RiffleShoot = true;
                            FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shoot");
                            // Left-facing bands: 20 and up of 30 use AttackSpeed1 and RiffleTime1,
                            // 10 to 19 use the second pair, below 10 the third.
                            if (AlexaLife.CurrentHp >= Mathf.RoundToInt(AlexaLife.MaxHp / 3) * 2)
                            {
                                MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed1;
                                StartCoroutine(RiffleWaitTime(RiffleTime1));
                            }

                            if (AlexaLife.CurrentHp >= Mathf.RoundToInt(AlexaLife.MaxHp / 3) && AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3) * 2)
                            {
                                MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed2;
                                StartCoroutine(RiffleWaitTime(RiffleTime2));
                            }

                            if (AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3))
                            {
                                MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
                                StartCoroutine(RiffleWaitTime(RiffleTime3));
                            }
                            MissileLarvies.GetComponent<ProjectileLarvieScript>().ProjectileType = ProjectileLarvieScript.MissileType.Directed;
                            CurrentRfileProjectiles++;
                        }
                        if (CurrentRfileProjectiles >= MaxRifleProjectiles)
                        {
                            RifleEnding();
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The spawn runs at StartCoroutine, before the first wait; then Amidt is set after
    /// ShootAnimTime, and RiffleShoot is cleared after Timerter to allow the next shot.
    /// </summary>
    IEnumerator RiffleWaitTime(float Timerter)
    {
        // Called right after a Shoot clip starts, so the clip name picks the side for the spawn.
        string CurrClipName = FlyingQueen.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
        float PlayerX = Player.transform.position.x;
        float FlyerX = FlyingQueen.transform.position.x;

        switch (CurrClipName)
        {
            case "Moth Queen R Shoot":
                if (Spunned == false)
                {
                    ObjectPool.Spawn<Component>(MissileLarvies, new Vector3(FlyingQueen.transform.position.x + LarviesOffset.x, FlyingQueen.transform.position.y + LarviesOffset.y, Player.transform.position.z));
                    OneShotSoundPlayer(ShootingSound);
                    Spunned = true;
                }
                break;
            case "Moth Queen L Shoot":
                if (Spunned == false)
                {
                    // The x offset is mirrored for left-facing shots, while the y offset is the
                    // same; the spawn uses the player's z.
                    ObjectPool.Spawn<Component>(MissileLarvies, new Vector3(FlyingQueen.transform.position.x - LarviesOffset.x, FlyingQueen.transform.position.y + LarviesOffset.y, Player.transform.position.z));
                    OneShotSoundPlayer(ShootingSound);
                    Spunned = true;
                }
                break;
        }
        yield return new WaitForSeconds(ShootAnimTime);
        Amidt = true;
        yield return new WaitForSeconds(Timerter);
        RiffleShoot = false;
    }

    /// <summary>
    /// Flies her sideways and downward during the slide lead-in; TimeToSlide sets direction 0,
    /// which stops it.
    /// </summary>
    void QueenToSlide()
    {
        switch (LefterRighter)
        {
            case 1:
                FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                break;
            case 2:
                FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                break;
            case 3:
                FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
                break;
            case 4:
                FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2) * Time.deltaTime, Space.World);
                FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4) * Time.deltaTime, Space.World);
                FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After 3.6 seconds it activates SlidingQueen's charge script, sets its charges and speed by
    /// health band, and places it at the edge opposite the charge direction.
    /// </summary>
    IEnumerator TimeToSlide()
    {
        yield return new WaitForSeconds(3.6f);
        ChargingMothQueenScript Queen2Scripter = SlidingQueen.GetComponent<ChargingMothQueenScript>();
        Queen2Scripter.Active = true;

        //Phase settings
        if (AlexaLife.CurrentHp <= AlexaLife.MaxHp)
        {
            // Integer Random.Range excludes its max, so the top band gets 2 charges, the middle 3
            // or 4, and the bottom 4 or 5; only the bottom band also shows Slider.
            Queen2Scripter.NumberOfCharges = Random.Range(2, 3);
            Queen2Scripter.Speed = AttackSpeed1;
        }

        if (AlexaLife.CurrentHp >= Mathf.RoundToInt(AlexaLife.MaxHp / 3) && AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3) * 2)
        {
            Queen2Scripter.NumberOfCharges = Random.Range(3, 5);
            Queen2Scripter.Speed = AttackSpeed2;
        }

        if (AlexaLife.CurrentHp < Mathf.RoundToInt(AlexaLife.MaxHp / 3))
        {
            Queen2Scripter.NumberOfCharges = Random.Range(4, 6);
            Queen2Scripter.Speed = AttackSpeed3;
            Slider.SetActive(true);
        }

        //Di Queen2
        FlyingQueen.GetComponent<AudioSource>().Stop();

        // Leftward charges start 0.1 inside MaxX and rightward ones 0.1 inside MinX.
        switch (LefterRighter)
        {
            case 1:
                SlidingQueen.transform.position = new Vector3(Queen2Scripter.MaxX - 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
                Queen2Scripter.LeftCharge = true;
                break;
            case 2:
                SlidingQueen.transform.position = new Vector3(Queen2Scripter.MinX + 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
                Queen2Scripter.RightCharge = true;
                break;
            case 3:
                SlidingQueen.transform.position = new Vector3(Queen2Scripter.MaxX - 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
                Queen2Scripter.LeftCharge = true;
                break;
            case 4:
                SlidingQueen.transform.position = new Vector3(Queen2Scripter.MinX + 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
                Queen2Scripter.RightCharge = true;
                break;
            default:
                break;
        }

        // Direction 0 stops QueenToSlide's movement.
        LefterRighter = 0;
    }

    public enum ShootingStates
    {
        NoShooting,
        RandomShooting,
        RiffleShooting
    }

    /// <summary>
    /// Landing and Grounded are not set by any method here; Update has no case for Landing.
    /// </summary>
    public enum MothQueenFightState
    {
        Flying,
        Sliding,
        Shooting,
        Stomping,
        Landing,
        Grounded,
        Screeching,
        Defeated
    }

    /// <summary>
    /// Advanced by StompingQueenTimer in this order; StompingQueenSequence moves her for each step.
    /// </summary>
    public enum StompingStates
    {
        Ascending,
        Tracking,
        Stomping
    }

    /// <summary>
    /// TimeToScreech moves the screech from Moving to Screeching.
    /// </summary>
    public enum ScreechStates
    {
        Moving,
        Screeching
    }

    /// <summary>
    /// Enough lasts one frame of cleanup before BackToPlace takes over.
    /// </summary>
    public enum DefeatedStates
    {
        Enough,
        BackToPlace
    }

    /// <summary>
    /// TitleColorerM steps through these in order, and OnGUI stops drawing the title at Done.
    /// </summary>
    public enum NamerStates
    {
        Unfading,
        Waiting,
        Fading,
        Done
    }
}
