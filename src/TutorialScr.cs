/*
 * Runs a scripted combat tutorial while the CombatTutorial player preference is 1. Over its first
 * frames it locates the player and its combat components. It then waits for the player to enter a
 * fight and touch the ground, freezes the player, resets the battle HUD, centres the camera
 * between player and enemy and enables the dialog. While talking, each dialog index listed in
 * DialogActions triggers a scripted player or enemy action, and ActionBoolers make one-shot
 * actions fire once. When the dialog component turns off, normal fighting resumes, the preference
 * is cleared and this object disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;

public class TutorialScr : MonoBehaviour
{
    /// <summary>
    /// Dialog line indices, compared after rounding to the nearest int, that trigger each scripted
    /// step; TalkingTutM reads indices 0 to 16, so the list needs at least 17 entries.
    /// </summary>
    public List<FloatsBuilder> DialogActions = new List<FloatsBuilder>();
    /// <summary>
    /// One-shot flags for steps that must act once even though the dialog stays on a line for many
    /// frames; indices 0 to 8 are used and this script never clears them.
    /// </summary>
    public List<BoolsBuilder> ActionBoolers = new List<BoolsBuilder>();
    private GameObject PlayerS;
    private tk2dSpriteAnimator PAmminator;
    private Explore_Movement Explorer;
    private GameObject BattleHUD;
    private GameObject AttackHUD;
    private GameObject PlayerShield;
    private PlayerShieldScr PlayerShielder;
    private GameObject TutEnemy;
    private EnemyHealthPointsScript EnemLifer;
    private Character_Follow Cameraman;
    private DialogScript Dialogger;
    private PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();

    /// <summary>
    /// Focus object placed between player and enemy for the camera to follow during the tutorial.
    /// </summary>
    public GameObject OtherTut;

    public enum States
    {
        WaitingCombat,
        WaitingToFall,
        Talking,
        Done
    }
    /// <summary>
    /// Starts at the inspector value; Done has no case in UberM, so nothing runs in it.
    /// </summary>
    public States CurrState;

    // Start is called before the first frame update
    void Start()
    {
        // Any value other than 1 disables the object, so Update never runs; the end of TalkingTutM
        // writes 0 here.
        if (PlayerPrefs.GetInt("CombatTutorial")==1)
        {
            Dialogger = GetComponent<DialogScript>();
            Cameraman = GameObject.FindGameObjectWithTag("MainCamera").
                GetComponent<Character_Follow>();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    } //END OF 'Start()'

    // Update is called once per frame
    void Update()
    {
        UberM();
    } //END OF 'Update()'

    private void UberM()
    {
        // Setup is spread over frames: find the player first, fetch its components on a later
        // frame, and only then run the state machine. PlayerShielder is the last field filled, so
        // it marks setup as done.
        if (PlayerS==null)
        {
            PlayerS = Trackingong.PlayerFindingMethod(PlayerS);
        }
        else if (PlayerShielder==null)
        {
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            PAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
            // The HUD and shield objects are read from Explore_Movement, so they are the player's
            // own references.
            BattleHUD = Explorer.Battle_HUD;
            AttackHUD = Explorer.Battle_Attack_HUD;
            PlayerShield = Explorer.PlayerShield;
            PlayerShielder = PlayerShield.GetComponent<PlayerShieldScr>();
        }
        else
        {
            switch (CurrState)
            {
                case States.WaitingCombat:
                    AwaitingCombatM();
                    break;

                case States.WaitingToFall:
                    AwaitingFallM();
                    break;

                case States.Talking:
                    TalkingTutM();
                    break;
            } //END OF 'switch()'
        }

    } //END OF 'UberM()'

    /// <summary>
    /// Runs every frame while talking. Each block below fires while Dialogger.CurrentDialog equals
    /// its DialogActions entry, so the order of steps comes from the dialog, not from this code.
    /// Most blocks call KeepEnemyIn every frame to pin the enemy in a state and stop its
    /// coroutines, keeping the enemy still while the text explains.
    /// </summary>
    private void TalkingTutM()
    {
        // This line resets the fight to the selection menu with Attack and Sword highlighted.
        if (CheckIfCurrDiagEquals(DialogActions[0].ParamValue))
        {
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.Battle_HUD.SetActive(true);
            Explorer.Battle_Attack_HUD.SetActive(false);
        } //END OF 'if-SetUp()'

        //Potion add
        if (CheckIfCurrDiagEquals(DialogActions[1].ParamValue))
        {
            // Steps 1 to 3 move the highlight to Potion, then Run, then back to Attack to walk
            // through the menu; each guard writes only when the value differs.
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if (Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Potion)
            {
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Potion;
            } //END OF 'if-enum'
        } //END OF 'if-Potion-add'

        //Selector Roller to Run
        if (CheckIfCurrDiagEquals(DialogActions[2].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if (Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Run)
            {
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Run;
            } //END OF 'if-enum'
        } //END OF 'if-Run'

        //Selector Roller back to Attack
        if (CheckIfCurrDiagEquals(DialogActions[3].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            if (Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Attack)
            {
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            } //END OF 'if-enum'
        } //END OF 'if-Attack-back'

        //opening of Attack HUD
        if (CheckIfCurrDiagEquals(DialogActions[4].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            // Opens the attack sub-menu once; later frames see it active and leave it alone.
            if (!Explorer.Battle_Attack_HUD.activeInHierarchy)
            {
                Explorer.Fight_States = Explore_Movement.Fighting_States.Attacking;
                Explorer.Battle_Attack_HUD.SetActive(true);
            }//END OF 'if-HUD'
        } //END OF 'if-Attack-HUD-Opening'

        //Firer Swing
        if (CheckIfCurrDiagEquals(DialogActions[5].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            // Swings the sword toward the side the enemy is on. EnemyLeft and EnemyRight are
            // tested separately, so if both were true both swings would be issued.
            if (ActionBoolers[0].Booler==false)
            {
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.
                        Anims[(int)Explore_Movement.AnimsIndexex.AttackingLeft].Text,
                        Explore_Movement.LefterRighterter.Left, 
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FPSwing].
                        Clip,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SSwing].
                        Clip);
                } //END OF 'if-Left'
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.
                        Anims[(int)Explore_Movement.AnimsIndexex.AttackingRight].Text,
                        Explore_Movement.LefterRighterter.Right, 
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FPSwing].
                        Clip,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SSwing].
                        Clip);
                } //END OF 'if-Right'
                ActionBoolers[0].Booler = true;
            } //END OF 'if-firer-and-track'
        } //Firer Swing

        //Hammer to HUD
        if (CheckIfCurrDiagEquals(DialogActions[6].ParamValue))
        {
            // Here the enemy is held in Prepping, not Friendly, while the hammer is shown.
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
        } //END OF 'if-hammer-to-HUD'

        //Hammer Swing
        if (CheckIfCurrDiagEquals(DialogActions[7].ParamValue) &&
            ActionBoolers[1].Booler == false)
        {
            // Unlike the other swings, this step does not call KeepEnemyIn, so the enemy's state
            // and coroutines stay as the previous step left them.
            if (Explorer.EnemyLeft)
            {
                Explorer.MainFightCommandMethod(Explorer.
                    Anims[(int)Explore_Movement.AnimsIndexex.H_2Left].Text,
                    Explore_Movement.LefterRighterter.Left, 
                    Explorer.
                    CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FHSwing].
                    Clip,
                    Explorer.
                    CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SHSwing].
                    Clip);
            } //END OF 'if-Left'
            if (Explorer.EnemyRight)
            {
                Explorer.MainFightCommandMethod(Explorer.
                    Anims[(int)Explore_Movement.AnimsIndexex.H_2Right].Text,
                    Explore_Movement.LefterRighterter.Right,
                    Explorer.
                    CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FHSwing].
                    Clip,
                    Explorer.
                    CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SHSwing].
                    Clip);
            } //END OF 'if-Right'
            ActionBoolers[1].Booler = true;
        } //END OF 'if-hammer'

        //Slingshot to HUD
        if (CheckIfCurrDiagEquals(DialogActions[8].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;
        } //END OF 'if-Slingshot-to-HUD'

        //Slingshot Swing
        if (CheckIfCurrDiagEquals(DialogActions[9].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
            // Slingshot shot, fired once toward the enemy's side like the sword swing.
            if (ActionBoolers[2].Booler==false)
            {
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.
                        Anims[(int)Explore_Movement.AnimsIndexex.SlinguingLeft].Text,
                        Explore_Movement.LefterRighterter.Left, 
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FSSwing].
                        Clip,
                        Explorer.CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SSwing].
                        Clip);
                } //END OF 'if-Left'
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.
                        Anims[(int)Explore_Movement.AnimsIndexex.SlinguingRight].Text,
                        Explore_Movement.LefterRighterter.Right,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FSSwing].
                        Clip,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SSwing].
                        Clip);
                } //END OF 'if-Right'
                ActionBoolers[2].Booler = true;
            } //END OF 'if-slingshot-tracker'
        } //END OF 'if-Slingshot-swing'

        //Sword back to HUD
        if (CheckIfCurrDiagEquals(DialogActions[10].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            // Raises the shield once, then keeps it held on every frame the line is showing.
            if (ActionBoolers[3].Booler==false)
            {
                Explorer.ShieldInvokingM();
                PlayerShield.SetActive(true);
                ActionBoolers[3].Booler = true;
            } //END OF 'if-Shield-Up'
            Explorer.ShieldHoldingM();
        } //END OF 'if-Sword'

        //Defence Invoke
        if (CheckIfCurrDiagEquals(DialogActions[11].ParamValue))
        {
            // First frame: set the enemy's AttackLimiter to 0 and flag the player as defending and
            // attacking. KeepEnemyIn is not called until the shield is hit, so this script does
            // not stop the enemy's coroutines and the enemy can strike.
            if (ActionBoolers[4].Booler==false)
            {
                EnemLifer.AttackLimiter = 0;
                Explorer.Defending = true;
                Explorer.IsAttacking = true;
                ActionBoolers[4].Booler= true;
            }
            else
            {
                // Durability below the maximum means the shield has taken a hit; from then on the
                // enemy is pinned Friendly again.
                if (PlayerShielder.ShieldDuability < PlayerShielder.ShieldMaxDura)
                {
                    Explorer.IsAttacking = false;
                    KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
                }
            } //END OF 'if-else-defend-slap'
        } //END OF 'if-Defence-Invoke'

        //Defending activites
        if (CheckIfCurrDiagEquals(DialogActions[12].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            // Drops the shield once and clears Defending while the enemy waits in Prepping.
            if (ActionBoolers[5].Booler == false)
            {
                Explorer.ShieldReleaseM();
                Explorer.Defending = false;
                ActionBoolers[5].Booler = true;
            }//END OF 'if()'
        } //END OF 'if-Defence-Let-Go'

        //Counter Invoke
        if (CheckIfCurrDiagEquals(DialogActions[13].ParamValue))
        {
            // Starts the enemy's attack animation facing the player once and marks the enemy
            // Hinting; the state check stops the animation from restarting every frame.
            if (EnemLifer.CurrCombatState != EnemyHealthPointsScript.CombatStates.Hinting)
            {
                if (ActionBoolers[6].Booler==false)
                {
                    EnemLifer.AttackLimiter = 0;
                    if (EnemLifer.PlayerLeft)
                    {
                        EnemLifer.gameObject.
                            GetComponent<tk2dSpriteAnimator>().
                            Play(EnemLifer.
                            Anims[(int)EnemyHealthPointsScript.AnimTypes.AttackingLeft].Text);
                    }
                    if (EnemLifer.PlayerRight)
                    {
                        EnemLifer.gameObject.
                            GetComponent<tk2dSpriteAnimator>().
                            Play(EnemLifer.
                            Anims[(int)EnemyHealthPointsScript.AnimTypes.AttackingRight].Text);
                    }
                    EnemLifer.CurrCombatState = EnemyHealthPointsScript.CombatStates.Hinting;
                } //END OF 'if-once'
            } //END OF 'if-Enum'

            if (ActionBoolers[6].Booler==false)
            {
                // When the enemy's displayed sprite equals the last frame of its current clip, the
                // attack animation has reached its end; only then does the shield go up as a
                // counter, with Countering set.
                if (TutEnemy.GetComponent<tk2dSprite>().spriteId == TutEnemy.GetComponent<tk2dSpriteAnimator>().
                CurrentClip.frames[TutEnemy.GetComponent<tk2dSpriteAnimator>().
                CurrentClip.frames.Length-1].spriteId)
                {
                    Explorer.ShieldInvokingM();
                    Explorer.Defending = true;
                    Explorer.Countering = true;
                    PlayerShield.SetActive(true);
                    ActionBoolers[6].Booler = true;
                }
            }
            // After the counter shield is up, the enemy's coroutines are stopped every frame;
            // until then the player keeps holding the shield.
            if (ActionBoolers[6].Booler)
            {
                EnemLifer.StopAllCoroutines();
            }
            else
            {
                Explorer.ShieldHoldingM();
            }
        } //END OF 'if-Counter-Invoke'

        //Counter Let Go
        if (CheckIfCurrDiagEquals(DialogActions[14].ParamValue))
        {
            // The enemy is held Stunned through the remaining steps while the shield is released
            // once.
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
            if (ActionBoolers[7].Booler==false)
            {
                Explorer.ShieldReleaseM();
                ActionBoolers[7].Booler = true;
            }
        } //END OF 'if-Counter-Let-Go'

        //Counter status
        if (CheckIfCurrDiagEquals(DialogActions[15].ParamValue))
        {
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
            if (ActionBoolers[8].Booler==false)
            {
                // Marks the beat as landed before the counter swing, which fires once toward the
                // enemy's side.
                Explorer.BeatBox.Beated = true;
                if (Explorer.EnemyLeft)
                {
                    Explorer.MainFightCommandMethod(Explorer.
                        Anims[(int)Explore_Movement.AnimsIndexex.AttackingLeft].Text,
                        Explore_Movement.LefterRighterter.Left, 
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FPSwing].
                        Clip,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SSwing].
                        Clip);
                } //END OF 'if-Left'
                if (Explorer.EnemyRight)
                {
                    Explorer.MainFightCommandMethod(Explorer.
                        Anims[(int)Explore_Movement.AnimsIndexex.AttackingRight].Text,
                        Explore_Movement.LefterRighterter.Right,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.FPSwing].
                        Clip,
                        Explorer.
                        CharacterSounds[(int)Explore_Movement.MainCharacterSoundsIndexex.SSwing].
                        Clip);
                } //END OF 'if-Right'
                ActionBoolers[8].Booler = true;
            }
        } //END OF 'if-Counter-Status'

        //Attack HUD back to Selection
        if (CheckIfCurrDiagEquals(DialogActions[16].ParamValue))
        {
            // Returns from the attack sub-menu to the main selection with Attack and Sword
            // highlighted, and the enemy still stunned.
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.Battle_HUD.SetActive(true);
            Explorer.Battle_Attack_HUD.SetActive(false);
        } //END OF 'if-AttackHUDBack-CurrentDialog'

        // Dialogger is enabled on entering Talking, so finding it off here means the dialog has
        // ended. Defending and countering are cleared, the camera follows the player again, and
        // normal fighting resumes with the enemy in Prepping. Saving 0 stops the tutorial on later
        // loads.
        if (Dialogger.enabled == false)
        {
            Explorer.Defending = false;
            Explorer.Countering = false;
            Cameraman.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            Explorer.Over_State = Explore_Movement.Player_States.Fighting;
            PlayerPrefs.SetInt("CombatTutorial", 0);
            KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
            this.gameObject.SetActive(false);
        }
        else
        {
            // Until then the player is forced back into Other every frame, so normal controls stay
            // locked.
            KeepPlayerInOther();
        }
    } //END OF 'TalkingTutM()'

    /// <summary>
    /// Waits while the player is in the air after combat began; on landing it runs the same setup
    /// as AwaitingCombatM, plus a standing animation that faces the enemy.
    /// </summary>
    private void AwaitingFallM()
    {
        if (Explorer.GroundBelow == true)
        {
            this.transform.position = PlayerS.transform.position;
            KeepPlayerInOther();
            Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            Explorer.Battle_HUD.SetActive(true);
            Explorer.Battle_Attack_HUD.SetActive(false);

            // Because of the else-if, at most one standing animation plays; with neither flag set
            // the current animation stays.
            if (Explorer.EnemyLeft == true)
            {
                PAmminator.Play(Explorer.Anims[(int)Explore_Movement.AnimsIndexex.IdleL].Text);
            }
            else if (Explorer.EnemyRight == true)
            {
                PAmminator.Play(Explorer.Anims[(int)Explore_Movement.AnimsIndexex.IdleR].Text);
            }

            // The enemy is whatever Explore_Movement recorded as touched when combat began.
            TutEnemy = Explorer.TouchedEnemy;
            EnemLifer = TutEnemy.GetComponent<EnemyHealthPointsScript>();
            CameraManTutter();
            Dialogger.enabled = true;
            CurrState = States.Talking;
        } //END OF 'if()'
    } //END OF 'AwaitingFallM()'

    /// <summary>
    /// Waits until the player enters Fighting, then cancels horizontal motion but keeps vertical
    /// velocity, so a falling player still lands.
    /// </summary>
    private void AwaitingCombatM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            PlayerS.GetComponent<Rigidbody>().velocity = new Vector3(0.0f,
                PlayerS.GetComponent<Rigidbody>().velocity.y, 0.0f);
            Explorer.MovementVector = new Vector3(0.0f,
                PlayerS.GetComponent<Rigidbody>().velocity.y, 0.0f);
            // If grounded, the tutorial is set up now; if airborne, the player switches to
            // Interacting and the script waits for landing in WaitingToFall.
            if (Explorer.GroundBelow==true)
            {
                this.transform.position = PlayerS.transform.position;
                KeepPlayerInOther();
                Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
                Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
                Explorer.Battle_HUD.SetActive(true);
                Explorer.Battle_Attack_HUD.SetActive(false);
                // TutEnemy and EnemLifer must be set before CameraManTutter and before
                // TalkingTutM, because both dereference them.
                TutEnemy = Explorer.TouchedEnemy;
                EnemLifer = TutEnemy.GetComponent<EnemyHealthPointsScript>();
                CameraManTutter();
                Dialogger.enabled = true;
                CurrState = States.Talking;
            }
            else
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                CurrState = States.WaitingToFall;
            } //END OF 'if-Ground'
        } //END OF 'if-Combat'
    } //END OF 'AwaitingCombatM()'

    private void KeepPlayerInOther()
    {
        if (Explorer.Over_State!= Explore_Movement.Player_States.Other)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
        } //END OF 'if()'
    } //END OF 'KeepPlayerInOther()'

    private bool CheckIfCurrDiagEquals(float ToCheck)
    {
        if (Dialogger.CurrentDialog== Mathf.RoundToInt(ToCheck))
        {
            return true;
        }
        else
        {
            return false;
        }
    } //END OF 'CheckIfCurrDiagEquals()'

    /// <summary>
    /// Puts OtherTut at the x midpoint between player and enemy, at the enemy's height and z 0. It
    /// then has the camera follow OtherTut and sets the music box under the camera to its Fighting
    /// state. Both branches give the same midpoint: enemy at 10 and player at 4 gives 10 + (4 - 10)
    /// / 2 = 7.
    /// </summary>
    private void CameraManTutter()
    {
        if (TutEnemy.transform.position.x > PlayerS.transform.position.x)
        {
            OtherTut.transform.position = new Vector3(
                TutEnemy.transform.position.x + ((PlayerS.transform.position.x - TutEnemy.transform.position.x) / 2),
                TutEnemy.transform.position.y, 0);
        }
        else
        {
            OtherTut.transform.position = new Vector3(
                TutEnemy.transform.position.x - ((TutEnemy.transform.position.x - PlayerS.transform.position.x) / 2),
                TutEnemy.transform.position.y, 0);
        }
        Cameraman.OtherToFollow = OtherTut;
        Cameraman.CurrentStates = Character_Follow.CameraStates.FollowingOther;

        Cameraman.gameObject.GetComponentInChildren<MusicBoxScript>().CurrState =
            MusicBoxScript.BoxesState.Fighting;
    } //END OF 'CameraManTutter()'

    /// <summary>
    /// Writes the state only when it differs, but stops all the enemy component's coroutines on
    /// every call, so calling it each frame cuts off any routine the enemy started since the last
    /// frame.
    /// </summary>
    private void KeepEnemyIn(EnemyHealthPointsScript.CombatStates Keeper)
    {
        if (EnemLifer.CurrCombatState != Keeper)
        {
            EnemLifer.CurrCombatState = Keeper;
        }
        EnemLifer.StopAllCoroutines();
    } //END OF 'KeepEnemyIn()'
} //END OF FILE
