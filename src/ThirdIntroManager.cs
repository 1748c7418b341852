/*
 * Scripts an intro scene as a state machine: Update dispatches on CurrState, and each state method
 * watches the hero, the first minion's dialog or the chandelier, then advances CurrState once its
 * condition holds. The hero is frozen beside Minions[0], a dialog and two scripted strikes play,
 * and the chandelier is dropped. Its landing kills the hero with sound, a white flash, blood and
 * camera shake. After the death animation, timed coroutines swap the hero for Player and leave a
 * corpse. Player entering this object's trigger opens a dialog, and when that dialog closes two
 * scene objects appear and this component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class ThirdIntroManager : MonoBehaviour
{
    public GameObject Hero, HeroBlood;
    private Explore_Movement HeroExplore;
    private tk2dSpriteAnimator HeroAmminator;
    /// <summary>
    /// Captured on the first grounded frame of InCombat and reapplied every frame afterwards, so
    /// the hero cannot drift vertically during the scripted fight.
    /// </summary>
    private float HeroY;

    public GameObject ConvoObjt;

    public GameObject HeroCorpse;

    /// <summary>
    /// World Y the chandelier is snapped to on impact, so it rests at the same height whichever
    /// frame the impact is detected on.
    /// </summary>
    public float ChandellY;

    public GameObject[] Minions;
    private EnemyHealthPointsScript[] MinionsHelath;

    public TheChandellierScr Chandellier;

    public GameObject ChandelObjt, ChainLocker, Chainer;

    public Character_Follow CameraMan;
    public GameObject Player;

    private DialogScript Dialogger;

    public GameObject FinalObj, LosTerrybles;

    public Texture2D WhiteFilter;

    /// <summary>
    /// AuClips[0] is played twice on chandelier impact and AuClips[1] once at the squish frame of
    /// the death animation, so the list needs at least two entries.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    /// <summary>
    /// Only Idle through Talking have a case in UberM; in Done, ShowingPick, HoldingPick and
    /// LeavingPick, Update does nothing.
    /// </summary>
    public enum ManagerStates
    {
        Idle,
        InCombat,
        Falling,
        Fell,
        AwaitingPlayer,
        Talking,
        Done,
        ShowingPick,
        HoldingPick,
        LeavingPick,
    }

    private bool DrawWhite;

    public ManagerStates CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// One-shot latches: Start4 hero grounded and pinned, Start5 minion dialog opened, Start6
    /// CombatSimul started, Start7 CombatSimul finished, Start2 WaitToFall started, Squished squish
    /// sound played; Start3 gates DeathDelgator.
    /// </summary>
    private bool Squished, Start3, Start2, Start4, Start5, Start6, Start7;

    /// <summary>
    /// Acts only while AwaitingPlayer, so the trigger is ignored during the fight and after the
    /// dialog; the player stays in Interacting while TalkingM waits for the dialog to close.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (CurrState == ManagerStates.AwaitingPlayer)
        {
            if (Detektor.gameObject.tag == "Player")
            {
                Trackingtong.MakeFollowOther(Player);

                Detektor.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

                Dialogger.enabled = true;

                CurrState = ManagerStates.Talking;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

        HeroExplore = Hero.GetComponent<Explore_Movement>();

        HeroAmminator = Hero.GetComponent<tk2dSpriteAnimator>();

        // The corpse copies the hero's transform and tk2d sprite scale so it shows the same size
        // and facing where the hero fell.
        HeroCorpse.transform.localScale = Hero.transform.localScale;

        HeroCorpse.GetComponent<tk2dSprite>().scale = Hero.GetComponent<tk2dSprite>().scale;

        MinionsHelath = new EnemyHealthPointsScript[Minions.Length];

        for (int x = 0; x < Minions.Length; x++)
        {
            MinionsHelath[x] = Minions[x].GetComponent<EnemyHealthPointsScript>();
        }

        ChandelObjt = Chandellier.gameObject;

        Dialogger = GetComponent<DialogScript>();
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void OnGUI()
    {
        if (DrawWhite == true)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
        }
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case ManagerStates.Idle:

                IdleM();

                break;
            case ManagerStates.InCombat:

                InCombatM();

                break;
            case ManagerStates.Falling:

                FallingM();

                break;
            case ManagerStates.Fell:

                FellM();

                break;
            case ManagerStates.AwaitingPlayer:

                AwaitingPlayerM();

                break;
            case ManagerStates.Talking:

                TalkingM();

                break;
        }
    }

    /// <summary>
    /// Once the dialog opened by OnTriggerEnter closes, the camera returns to the player and the
    /// two final objects appear; disabling this component stops Update and OnGUI.
    /// </summary>
    private void TalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Trackingtong.MakeFollowPlayer();

            LosTerrybles.SetActive(true);

            FinalObj.SetActive(true);

            enabled = false;
        }
    }

    /// <summary>
    /// Covers the dialog being enabled by something other than OnTriggerEnter; either way the state
    /// becomes Talking.
    /// </summary>
    private void AwaitingPlayerM()
    {
        if (Dialogger.enabled == true)
        {
            CurrState = ManagerStates.Talking;
        }
    }

    /// <summary>
    /// Runs every frame after impact. Assigning AnimationCompleted rather than adding to it leaves
    /// a single handler, so DeathDelgator runs when the death clip finishes.
    /// </summary>
    private void FellM()
    {
        // The squish sound is tied to one sprite of the death animation; Squished stops it from
        // replaying on later frames that show the same sprite.
        if (Hero.GetComponent<tk2dSprite>().CurrentSprite.name == "Hero Death 14")
        {
            if (Squished == false)
            {
                Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
                Squished = true;
            }
        }

        // On the first frame in Fell this takes the hero out of player states and starts the music
        // fade; later frames skip it because the state is already Other.
        if (HeroExplore.Over_State != Explore_Movement.Player_States.Other)
        {
            HeroExplore.Over_State = Explore_Movement.Player_States.Other;

            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fading;
        }

        Hero.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = DeathDelgator;
    }

    private void DeathDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (Start3 == false)
        {
            StartCoroutine(WaitToPlayer());
        }
    }

    /// <summary>
    /// Five seconds after the death animation, the hero is deactivated and Player appears shocked,
    /// facing right, with the camera following it. Four seconds later Player can explore, the
    /// corpse is placed and the music stops. Only then does AwaitingPlayer let OnTriggerEnter
    /// react.
    /// </summary>
    private IEnumerator WaitToPlayer()
    {
        yield return new WaitForSeconds(5f);

        Hero.GetComponent<AudioListener>().enabled = false;

        Hero.SetActive(false);

        Player.SetActive(true);

        // Every object tagged Platform that has a PlatformScript is told to clear its player
        // references, since the controlled character is being replaced.
        GameObject[] Pllaattf = GameObject.FindGameObjectsWithTag("Platform");

        for (int x = 0; x < Pllaattf.Length; x++)
        {
            if (Pllaattf[x].GetComponent<PlatformScript>())
            {
                Pllaattf[x].GetComponent<PlatformScript>().CleanPlayerScrs();
            }
        }

        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

        Player.GetComponent<Explore_Movement>().InteractState = Explore_Movement.InteractingStates.Shocked;

        Player.GetComponent<Explore_Movement>().right = true;
        Player.GetComponent<Explore_Movement>().left = false;

        CameraMan.PlayerObject = Player;
        CameraMan.Character_Pos = Player;
        CameraMan.Deeper = Player.GetComponent<Explore_Movement>();
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

        yield return new WaitForSeconds(4f);

        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;

        HeroCorpse.transform.position = Hero.transform.position;
        HeroCorpse.SetActive(true);

        GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>().Stop();
        GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().BattleSoul.Stop();

        CurrState = ManagerStates.AwaitingPlayer;
    }

    /// <summary>
    /// After 0.7 seconds it drops the chandelier only if gravity is still off, so a repeat call
    /// cannot restart the fall. Minion attack limiters are zeroed and the hero is set attacking as
    /// the chandelier drops.
    /// </summary>
    private IEnumerator WaitToFall()
    {
        yield return new WaitForSeconds(0.7f);

        if (ChandelObjt.GetComponent<Rigidbody>().useGravity == false)
        {
            foreach (EnemyHealthPointsScript Enyem in MinionsHelath)
            {
                Enyem.AttackLimiter = 0;
            }

            HeroExplore.IsAttacking = true;

            ChandelObjt.GetComponent<Rigidbody>().useGravity = true;

            CurrState = ManagerStates.Falling;
        }
    }

    /// <summary>
    /// OnGUI covers the screen with WhiteFilter for 0.15 seconds, and the music box's AudioSource
    /// is cut at the impact.
    /// </summary>
    private IEnumerator DrawWhiter()
    {
        DrawWhite = true;

        GameObject.FindGameObjectWithTag("MusicBox").GetComponent<AudioSource>().Stop();

        yield return new WaitForSeconds(0.15f);

        DrawWhite = false;
    }

    /// <summary>
    /// While Chandellier.Feel is false, the hero is held in Interacting with the battle HUD hidden
    /// every frame. When it turns true, the impact sequence runs once, because CurrState becomes
    /// Fell in the same call.
    /// </summary>
    private void FallingM()
    {
        if (Chandellier.Killed == true)
        {
            foreach (EnemyHealthPointsScript Kuran in MinionsHelath)
            {
                Kuran.GetComponent<DeadEnemyScript>().enabled = true;
            }
        }

        if (Chandellier.Feel == true)
        {
            Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);

            StartCoroutine(DrawWhiter());

            ChandelObjt.transform.position = new Vector3(ChandelObjt.transform.position.x, ChandellY, ChandelObjt.transform.position.z);

            ChainLocker.GetComponent<tk2dSprite>().SetSprite("Chain Lever Unlocked");

            Chainer.SetActive(false);

            Hero.transform.position += Hero.transform.forward * 0.0001f;

            Hero.GetComponent<Collider>().enabled = false;

            HeroExplore.Battle_HUD.SetActive(false);

            Hero.GetComponent<tk2dSpriteAnimator>().Play("Hero Death");

            // Blood is placed 0.163 below the hero's pre-impact position and the hero is then
            // lowered by 0.138; a hero at y 1.0 puts the blood at 0.837 and the hero at 0.862.
            HeroBlood.transform.position = new Vector3(Hero.transform.position.x, Hero.transform.position.y - 0.163f, Hero.transform.position.z);

            HeroBlood.SetActive(true);

            Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);

            Trackingtong.ShakeTheCamM();

            Hero.GetComponent<GuiCharacterElements>().enabled = false;
            Hero.GetComponent<GuiCharacterElements2>().enabled = false;
            Hero.GetComponent<GuiCharacterElements3>().enabled = false;

            Hero.transform.position = new Vector3(Hero.transform.position.x, Hero.transform.position.y - 0.138f, Hero.transform.position.z);

            // GetComponentsInChildren includes ChandelObjt itself, hence the root check; both
            // arrays are taken before any child is deactivated. Children without a
            // tk2dSpriteAnimator are hidden and every collected animator is played, but an
            // animator nested under a hidden child is hidden with it.
            Transform[] WholeChild = ChandelObjt.GetComponentsInChildren<Transform>();

            tk2dSpriteAnimator[] MinatourList = ChandelObjt.GetComponentsInChildren<tk2dSpriteAnimator>();

            foreach (Transform Transformers in WholeChild)
            {
                if (Transformers.gameObject != ChandelObjt)
                {
                    if (!Transformers.gameObject.GetComponent<tk2dSpriteAnimator>())
                    {
                        Transformers.gameObject.SetActive(false);
                    }
                }
            }

            foreach (tk2dSpriteAnimator Minatori in MinatourList)
            {
                Minatori.Play();
            }

            GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fading;

            CurrState = ManagerStates.Fell;
        }
        else
        {
            HeroExplore.Over_State = Explore_Movement.Player_States.Interacting;

            HeroExplore.Battle_HUD.SetActive(false);
        }
    }

    /// <summary>
    /// The hero strikes Minions[0] at 1 s and at 2.1 s, each time for 0.1 s and only if that
    /// minion's dialog is closed; Start7 is set at 3.2 s so InCombatM can proceed.
    /// </summary>
    private IEnumerator CombatSimul()
    {
        yield return new WaitForSeconds(1f);

        if (!Minions[0].GetComponent<DialogScript>().enabled)
        {
            MinionsHelath[0].AttackLimiter = 0;

            HeroExplore.IsAttacking = true;
        }

        yield return new WaitForSeconds(0.1f);

        HeroExplore.IsAttacking = false;

        yield return new WaitForSeconds(1f);

        if (!Minions[0].GetComponent<DialogScript>().enabled)
        {
            MinionsHelath[0].AttackLimiter = 0;

            HeroExplore.IsAttacking = true;
        }

        yield return new WaitForSeconds(0.1f);

        HeroExplore.IsAttacking = false;

        yield return new WaitForSeconds(1f);

        Start7 = true;
    }

    /// <summary>
    /// Latches fire in order: Start4 on the first grounded frame, Start5 when Minions[0]'s dialog
    /// opens, Start6 on a later frame when CombatSimul starts, and Start2 once CombatSimul has
    /// finished and the dialog is closed, which starts WaitToFall.
    /// </summary>
    private void InCombatM()
    {
        if (HeroExplore.GroundBelow)
        {
            if (Start4 == false)
            {
                Trackingtong.AuSourceStopper(HeroExplore.AuSource1);
                Trackingtong.AuSourceStopper(HeroExplore.AuSource2);

                HeroExplore.left = true;
                HeroExplore.right = false;

                HeroY = Hero.transform.position.y;

                HeroAmminator.Play(HeroExplore.Anims[0].Text);

                Start4 = true;
            }
        }

        if (Start4 == true)
        {
            Hero.transform.position = new Vector3(Hero.transform.position.x, HeroY, Hero.transform.position.z);
        }

        // Start6's branch runs on a frame after Start5 is set, so the scripted strikes overlap the
        // dialog and are skipped while it is open.
        if(Start5 == false)
        {
            if (Minions[0].GetComponent<DialogScript>().enabled == false)
            {
                Minions[0].GetComponent<DialogScript>().enabled = true;

                Start5 = true;
            }
        }else if(Start6 == false)
        {
            HeroExplore.left = true;
            HeroExplore.right = false;

            StartCoroutine(CombatSimul());

            Start6 = true;
        }

        if (Start2 == false)
        {
            if(Start7 == true)
            {
                if(Start5 == true)
                {
                    if (Minions[0].GetComponent<DialogScript>().enabled == false)
                    {
                        StartCoroutine(WaitToFall());

                        HeroExplore.Over_State = Explore_Movement.Player_States.Interacting;

                        Start2 = true;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Each frame, Fighting is forced to Interacting. Once the hero is within 1.2 units of
    /// Minions[0] and on ground, it is frozen facing left with gravity and movement off and its
    /// collider height halved. The music is set to Exploring and the camera follows ConvoObjt
    /// before the state becomes InCombat.
    /// </summary>
    private void IdleM()
    {
        if (HeroExplore.Over_State == Explore_Movement.Player_States.Fighting)
        {
            HeroExplore.Over_State = Explore_Movement.Player_States.Interacting;
        }

        if (HeroExplore.Over_State == Explore_Movement.Player_States.Interacting)
        {
            if (Vector3.Distance(Hero.transform.position, Minions[0].transform.position) <= 1.2f)
            {
                if (HeroExplore.GroundBelow)
                {
                    HeroExplore.left = true;
                    HeroExplore.right = false;

                    HeroExplore.Battle_HUD.SetActive(false);

                    HeroExplore.IsAttacking = true;

                    Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;

                    Hero.GetComponent<Rigidbody>().useGravity = false;

                    Hero.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

                    HeroExplore.enabled = false;

                    Hero.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

                    Hero.GetComponent<CapsuleCollider>().height = Hero.GetComponent<CapsuleCollider>().height * 0.5f;

                    HeroExplore.Over_State = Explore_Movement.Player_States.Other;

                    GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Exploring;

                    CameraMan.OtherToFollow = ConvoObjt;

                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

                    CurrState = ManagerStates.InCombat;
                }
            }
        }
    }
}
