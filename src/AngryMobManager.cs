/*
 * Runs a cutscene in which a group of mobs stops the player, talks, walks over, lifts the player
 * onto AnchorMobber and carries them off to the left. Update first waits for the player and caches
 * its movement and animator components, then steps through Holding, Theathing, MovingTo, PickingUp
 * and Leaving. DialogScript serves as both dialog player and clock: stages enable it with a dialog
 * list and later wait until it is disabled again. MakeMobsAnim and MakeMobsLookAt keep every
 * IslandPortalMobScr in MobsScrs on the same animation and facing.
 */
using System.Collections.Generic;
using UnityEngine;

///###CLASS FOR THE AngryMogsn WHo first kidnap and then let the bes stex free
public class AngryMobManager : MonoBehaviour
{
    ///The primitve should be enoguth to install drsop walking kiddo, who then will set it and.... just wait for it to leavae OR ANYTHING ELSE YEA YEA
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Dialogs[0] plays after the player is stopped, and Dialogs[1] plays once they are lifted.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public GameObject AnchorMobber;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    ///out spriter array uwu
    private tk2dSprite[] Spritters;
    private tk2dSpriteAnimator[] Amminators;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator Amminator;
    ///direct acc to the mogs plis
    public IslandPortalMobScr[] MobsScrs;
    public bool TestMobF;//ONLY FOR DFETSS INM SROM DA OTHERS LIKE PURPLE PEPLES!!
    /// <summary>
    /// Set when the player reaches the carry point; from then on the player is snapped there every
    /// frame.
    /// </summary>
    private bool Picked;//lm used for when to actaully carry the mafker love it bear.
    private DialogScript Dialogger;
    public enum StatesKidn
    {
        Holding,Theathing,MovingTo,PickingUp,Leaving
    }
    public StatesKidn CurrState;
    void Start()
    {
        //GETS APCE FOR LATER
        Spritters = GetComponentsInChildren<tk2dSprite>();
        Amminators = GetComponentsInChildren<tk2dSpriteAnimator>();
        //Loves for da atrks dawg
        Dialogger = GetComponent<DialogScript>();
        Picked = false;
        MakeMobsAnim(IslandPortalMobScr.MoveStates.Walking);
        MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtRight);
    }
    ///scr mob anim mobinmewnt changer for consisnssy for all
    private void MakeMobsAnim(IslandPortalMobScr.MoveStates Anim)
    {
        for (int i = 0; i < MobsScrs.Length; i++)
        {
            if(MobsScrs[i].AnimState != Anim)
            {
                MobsScrs[i].AnimState = Anim;
            }
        }
    }
    ///smmoek
    private void MakeMobsLookAt(IslandPortalMobScr.Directions Dirs)
    {
        for (int i = 0; i < MobsScrs.Length; i++)
        {
            if (MobsScrs[i].LookingAt != Dirs)
            {
                MobsScrs[i].LookingAt = Dirs;
            }
        }
    }
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS); 
            // Nothing else runs until the frame after the player is found.
            return;
        }
        else
        {
            if(Explorer == null)
            {
                Explorer = Trackingtong.ExploreFiller(Explorer);
            }
            if(Amminator == null)
            {
                Amminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            }
        }
        switch (CurrState)
        {
            case StatesKidn.Holding:
                WaitingM();
                break;
            case StatesKidn.Theathing:
                MakePlayerOtherM();
                TheathinM();
                break;
            case StatesKidn.MovingTo:
                MakePlayerOtherM();
                PlayerPickingM();
                MovingToM();
                break;
            case StatesKidn.PickingUp:
                MakePlayerOtherM();
                PlayerPickingM2();
                break;
            case StatesKidn.Leaving:
                MakePlayerOtherM();
                PlayerPickingM();
                LeavingM();
                break;
            default:
                break;
        }
    }

    private void MakePlayerOtherM()
    {
        // Every cutscene state except Holding calls this first, which keeps the player in the
        // Other state each frame.
        if (Explorer.Over_State != Explore_Movement.Player_States.Interacting || Explorer.Over_State != Explore_Movement.Player_States.Other)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
        }
    }

    private void LeavingM()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        // Once the second dialog ends, the player is parented to this object so it moves with the
        // mob, which walks left at Values[3] units per second.
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            Amminator.Play("Planting");
            PlayerS.transform.parent = transform;
            MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtLeft);
            MakeMobsAnim(IslandPortalMobScr.MoveStates.Walking);
            Picked = true;
            transform.Translate(Vector3.left * Values[3].ParamValue * Time.deltaTime);
        }
    }

    private void MovingToM()
    {
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), AuClips[0].Clip);
        // The mob walks right until its anchor reaches Values[0] in x. Meanwhile PlayerPickingM
        // lifts the player only if they come within reach.
        if (AnchorMobber.transform.position.x < Values[0].ParamValue)
        {
            transform.Translate(Vector3.right * Values[3].ParamValue * Time.deltaTime);
        }
        else
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            CurrState = StatesKidn.PickingUp;
        }
    }

    private void PlayerPickingM2()
    {
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        // The carry point is the anchor x, the anchor y plus Values[2], and the player's own z.
        // For example, anchor (10, 2) with Values[2] of 0.5 gives (10, 2.5).
        Vector3 AnchorSetter = new Vector3(AnchorMobber.transform.position.x, AnchorMobber.transform.position.y + Values[2].ParamValue, PlayerS.transform.position.z);
        if (!Picked)
        {
            // The lift only runs while the player is within Values[1] of the anchor in x, moving
            // toward the carry point at Values[4] units per second.
            if (PlayerS.transform.position.x <= AnchorMobber.transform.position.x + Values[1].ParamValue && PlayerS.transform.position.x >= AnchorMobber.transform.position.x - Values[1].ParamValue)//HIS dir based
            {
                Amminator.Play("L Jump D");
                PlayerS.transform.Translate((AnchorSetter - PlayerS.transform.position).normalized * Values[4].ParamValue * Time.deltaTime);
            }
            // Reaching the point means being within 0.04 on both x and y, so (10.03, 2.47) counts
            // for a target of (10, 2.5).
            if (PlayerS.transform.position.x >= AnchorSetter.x - 0.04f && PlayerS.transform.position.x <= AnchorSetter.x + 0.04f && PlayerS.transform.position.y >= AnchorSetter.y - 0.04f && PlayerS.transform.position.y <= AnchorSetter.y + 0.04f)
            {
                Picked = true;
                // Unlike PlayerPickingM, reaching the point here starts the second dialog, turns
                // the mobs idle and facing left, and moves to Leaving.
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                Dialogger.enabled = true;
                MakeMobsAnim(IslandPortalMobScr.MoveStates.Idle);
                MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtLeft);
                CurrState = StatesKidn.Leaving;
            }
        }
        else
        {
            Amminator.Play("Planting");
            if (!PlayerS.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerS.GetComponent<tk2dSprite>().FlipX = true;
            }
            // Once picked, this branch holds the player on the carry point with the Planting
            // animation and a flipped sprite, then starts the second dialog and moves to Leaving.
            PlayerS.transform.position = AnchorSetter;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            MakeMobsAnim(IslandPortalMobScr.MoveStates.Idle);
            MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtLeft);
            CurrState = StatesKidn.Leaving;
        }
    }

    private void PlayerPickingM()
    {
        Vector3 AnchorSetter = new Vector3(AnchorMobber.transform.position.x, AnchorMobber.transform.position.y + Values[2].ParamValue, PlayerS.transform.position.z);
        if (!Picked)
        {
            if (PlayerS.transform.position.x <= AnchorMobber.transform.position.x + Values[1].ParamValue && PlayerS.transform.position.x >= AnchorMobber.transform.position.x - Values[1].ParamValue)//HIS dir based
            {
                Amminator.Play("L Jump D");
                PlayerS.transform.Translate((AnchorSetter - PlayerS.transform.position).normalized * Values[4].ParamValue * Time.deltaTime);
            }
            if (PlayerS.transform.position.x >= AnchorSetter.x - 0.04f && PlayerS.transform.position.x <= AnchorSetter.x + 0.04f &&  PlayerS.transform.position.y >= AnchorSetter.y - 0.04f && PlayerS.transform.position.y <= AnchorSetter.y + 0.04f)
            {
                Picked = true;
            }
        }
        else
        {
            Amminator.Play("Planting");
            if (!PlayerS.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerS.GetComponent<tk2dSprite>().FlipX = true;
            }
            PlayerS.transform.position = AnchorSetter;
        }
    }

    private void TheathinM()
    {
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            // The first dialog has ended, so the player idles. With TestMobF, the main camera's
            // Character_Follow is also switched to follow AnchorMobber.
            Amminator.Play("L Idle");
            if (TestMobF)
            {
                Character_Follow Follower = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
                Follower.OtherToFollow = AnchorMobber;
                Follower.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            }
            CurrState = StatesKidn.MovingTo;
        }
        else
        {
            MakeMobsAnim(IslandPortalMobScr.MoveStates.Walking);
        }
    }

    private void WaitingM()
    {
        // Movement speed is zeroed every frame, but the cutscene only takes over once the player
        // is Idle.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State ==Explore_Movement.Player_States.Other)
        {
            Explorer.Movement_Speed = 0f;
            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Other;
                //make him go fullt idle and not walking
                if (Dialogger.Dialogs != Dialogs[0].Dialogs)
                {
                    Amminator.Play("L Idle");
                    PlayerS.GetComponent<Rigidbody>().useGravity = false;
                    Dialogger.Dialogs = Dialogs[0].Dialogs;
                    // For example, at 20 s with Values[6] of 1.5, the dialog starts after 21.5 s.
                    Values[5].ParamValue = Time.time + Values[6].ParamValue;
                }
                if (Time.time > Values[5].ParamValue)
                {
                    Dialogger.enabled = true;
                    CurrState = StatesKidn.Theathing;
                }
            }
        }
    }
}
