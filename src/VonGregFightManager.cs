/*
 * Runs a scripted boss encounter as a state machine that Update advances once per frame through
 * UberMethod's switch on CurrFightState. An opening cutscene fades a full-screen overlay in and
 * out around a dialog, then the encounter waits for the player to touch this object's trigger.
 * After that come three phases in order (ZombieGreg, GhostGreg, then GrandGreg, whose head carries
 * the health). Each phase ends when its health reaches zero and the player is idle, and the finale
 * moves the head to a spot beside this object. Phases hand control to dialogs by enabling
 * Dialogger and polling for it to switch itself off, and tunables and flags live in the Values and
 * Boolers lists by position.
 */
using UnityEngine;
using System.Collections.Generic;


public class VonGregFightManager : MonoBehaviour
{
    /// <summary>
    /// Two chains: the Ini* states play the opening cutscene and end in Waiting, then the trigger
    /// leads through WaitTransition and the three boss phases to Over. Waiting and IniWaiting
    /// advance only from trigger callbacks, not from UberMethod's switch.
    /// </summary>
    public enum FightStates
    {
        Waiting,

        ZombFighting,
        ZombEnded,
        ZombTrasition,

        GhostFighting,
        GhostTransition,

        GrandFighting,
        GrandDefeated,

        Over,
        WaitTransition,

        GhostWait,
        IniWaiting, IniLanding, IniUnfading1, IniTalking, IniFading, IniFadeHolding, IniUnfading2
    }

    /// <summary>
    /// Starts the fight proper. It acts only after the opening cutscene has returned the state to
    /// Waiting, and only for the cached player object.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (CurrFightState == FightStates.Waiting)
        {
            if (Detektor.gameObject == PlayerS)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                // Turning this collider off stops a second entry from replaying the intro dialog;
                // the state change also blocks it.
                GetComponent<Collider>().enabled = false;
                // Each dialog handoff switches off the player's own dialog components so this
                // object's DialogScript alone runs the conversation. The waiting states then poll
                // Dialogger.enabled going false as the signal that it ended.
                Dialogger.Dialogs = Dialogs[0].Dialogs;

                PlayerS.GetComponent<DialogScript>().enabled = false;
                PlayerS.GetComponent<DialogBoxScript>().enabled = false;
                PlayerS.GetComponent<DialogIconScript>().enabled = false;

                Dialogger.enabled = true;

                CurrFightState = FightStates.WaitTransition;
            }
        }
    }

    /// <summary>
    /// Stay rather than Enter still fires when the player is already overlapping the trigger at the
    /// moment IniWaiting is reached.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (CurrFightState == FightStates.IniWaiting)
        {
            if (Detektor.gameObject == PlayerS)
            {
                // Portrait is forced to opaque black; IniUnfading1M disables the UnfaderScript
                // while the overlay fades and re-enables it afterwards.
                PortraitScr.TargetSprite.color = 
                                        new Color(Color.black.r, Color.black.g, 
                                                  Color.black.b, 1);

                // IniUnfading1M snaps the player back to this position every frame, so the player
                // cannot drift while hidden behind the fade.
                PosHolder = PlayerS.transform.position;
                PlayerS.GetComponent<Renderer>().enabled = false;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Explorer.left = false;
                Explorer.right = true;

                // Deactivating the intro trigger keeps this branch from repeating, alongside the
                // state change.
                IniTrigger.SetActive(false);

                CurrFightState = FightStates.IniUnfading1;
            }
        }
    }

    void Start ()
    {
        PortraitScr.TargetSprite.color =
                                        new Color(Color.black.r, Color.black.g,
                                                  Color.black.b, 1);

        // The pool exists only when a prefab is assigned; SpawnLifeFabM checks the same field
        // before spawning.
        if (FlamesLifesFab != null)
        {
            ObjectPool.CreatePool(FlamesLifesFab);
        }

        // Alpha 1 makes the OnGUI overlay fully opaque from its first drawn frame, so the cutscene
        // opens on a covered screen.
        FadeColor.a = 1;
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

        // Health components are cached once here; each phase's end test reads CurrentHp from them
        // every frame.
        ZombGregScript = ZombieGreg.GetComponent<ZombGregFightScript>();
        ZombLife = ZombieGreg.GetComponent<BossHealthPointsScript>();

        GhostGregScript = GhostGreg.GetComponent<GhostGregFightScript>();
        GhostLife = GhostGreg.GetComponent<BossHealthPointsScript>();

        GrandGregScript = GrandGreg.GetComponent<GrandGregFightScript>();
        // The grand phase ends on the head's health alone, and the head object is also what
        // GotoMirror moves.
        HeadLife = GrandGregScript.Pieces.GregHeadObj.GetComponent<BossHealthPointsScript>();

        MusicBoxer = GameObject.FindWithTag("MusicBox").
                                                GetComponent<MusicBoxScript>();
        CameraMan = GameObject.FindGameObjectWithTag("MainCamera").
                                                 GetComponent<Character_Follow>();

        // Overrides the field's Waiting default, so every run begins with the opening cutscene.
        CurrFightState = FightStates.IniWaiting;

        Dialogger = GetComponent<DialogScript>();
    }

    void Update ()
    {
        UberMethod();
    }

    void OnGUI()
    {
        // The overlay is drawn in every fading or landing state but not during IniTalking. By
        // IniLanding the alpha has already reached zero or below, so the dialog plays over an
        // uncovered screen.
        if (CurrFightState == FightStates.IniLanding
            || CurrFightState == FightStates.IniUnfading1
            || CurrFightState == FightStates.IniFading
            || CurrFightState == FightStates.IniFadeHolding
            || CurrFightState == FightStates.IniUnfading2)
        {
            GUI.depth = 0;

            // GUI.color tints the drawn texture, so FadeColor.a alone sets how much of the scene
            // the Filter hides.
            GUI.color = FadeColor;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    private void UberMethod()
    {
        // The player is looked up lazily; the frame in which it is found runs no state logic, and
        // the dispatch starts on the next frame.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            // Explorer is read by nearly every state method, so it must be cached before the
            // switch runs.
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            if (PlayerLife == null)
            {
                PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
            }
            
            // States with no case here (Waiting, IniWaiting, GhostWait) do nothing per frame.
            switch (CurrFightState)
            {
                case FightStates.IniUnfading1:
                    IniUnfading1M();
                    break;

                case FightStates.IniLanding:
                    IniLandingM();
                    break;

                case FightStates.IniTalking: 
                    IniTalkingM();
                    break;

                case FightStates.IniFading:
                    IniFadingM();
                    break;

                case FightStates.IniFadeHolding:
                    IniFadeHoldingM();
                    break;

                case FightStates.IniUnfading2:
                    IniUnfading2M();
                    break;


                case FightStates.WaitTransition:
                    WaitTransM();
                    break;

                case FightStates.ZombFighting:
                    CheckZombFight();
                    break;

                case FightStates.ZombEnded:
                    ZombTranserM();
                    break;

                case FightStates.ZombTrasition:
                    GhostStarterM();
                    break;

                case FightStates.GhostFighting:
                    GhostFighterM();
                    break;
                
                // UppingGrander raises the body while GranderFightScriptM waits on the dialog.
                // Both run again in GrandFighting, so the rise can still finish after the fight
                // begins.
                case FightStates.GhostTransition:
                    UppingGrander();
                    GranderFightScriptM();
                    break;

                case FightStates.GrandFighting:
                    UppingGrander();
                    GrandBattleEnder();
                    break;

                // GotoMirror and DoneFightingM both call VictoryMusicMakerM in the same frame; its
                // WoonMusic flag keeps the second call from acting twice.
                case FightStates.GrandDefeated:
                    GotoMirror();
                    DoneFightingM();
                    break;

                // After the fight, GotoMirror keeps parking the head at MirrorPos and turning it
                // toward the player every frame.
                case FightStates.Over:
                    GotoMirror();
                    break;
            }
        }
    }

    /// <summary>
    /// Final fade of the cutscene; handing control back as Exploring and setting Waiting lets
    /// OnTriggerEnter start the fight.
    /// </summary>
    private void IniUnfading2M()
    {
        if (FadeColor.a > 0)
        {
            // Values[15] is the fade rate per second: at 0.5, alpha drops from 1 to 0 in about two
            // seconds.
            FadeColor.a -= Values[15].ParamValue * Time.deltaTime;
        }
        else
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrFightState = FightStates.Waiting;
        }
    }

    private void IniFadeHoldingM()
    {
        // Values[17] holds the absolute deadline written by IniFadingM, not a duration.
        if (Time.time > Values[17].ParamValue)
        {
            CurrFightState = FightStates.IniUnfading2;
        }
    }

    /// <summary>
    /// Fades the overlay back to opaque, then swaps the intro figure for the zombie boss while the
    /// screen is covered.
    /// </summary>
    private void IniFadingM()
    {
        if (FadeColor.a < 1)
        {
            FadeColor.a += Values[15].ParamValue * Time.deltaTime;
        }
        else
        {
            IniGreg.SetActive(false);
            ZombieGreg.SetActive(true);

            // With Values[16] = 1.5 and Time.time = 20, the deadline is 21.5, so the screen stays
            // black for about one and a half seconds.
            Values[17].ParamValue = Time.time + Values[16].ParamValue;
            CurrFightState = FightStates.IniFadeHolding;
        }
    }

    /// <summary>
    /// Re-asserting Interacting after the dialog keeps the player frozen during the fade that
    /// follows.
    /// </summary>
    private void IniTalkingM()
    {
        if (Dialogger.enabled == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            CurrFightState = FightStates.IniFading;
        }
    }

    /// <summary>
    /// Facing right and position are forced every frame because the player is hidden and must not
    /// move while the overlay clears.
    /// </summary>
    private void IniUnfading1M()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;

        PlayerS.transform.position = PosHolder;

        if (FadeColor.a > 0)
        {
            // The portrait script stays disabled for the whole fade and is turned back on together
            // with the player's renderer.
            PortraitScr.enabled = false;
            FadeColor.a -= Values[15].ParamValue * Time.deltaTime;
        }
        else
        {
            PlayerS.GetComponent<Renderer>().enabled = true;
            PortraitScr.enabled = true;
            CurrFightState = FightStates.IniLanding;
        }
    }

    /// <summary>
    /// The intro dialog waits until the player reports ground below, so it starts only after the
    /// player has landed.
    /// </summary>
    private void IniLandingM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;

        if (Explorer.GroundBelow == true)
        {
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            PlayerS.GetComponent<DialogScript>().enabled = false;
            PlayerS.GetComponent<DialogBoxScript>().enabled = false;
            PlayerS.GetComponent<DialogIconScript>().enabled = false;
            Dialogger.enabled = true;

            CurrFightState = FightStates.IniTalking;
        }
    }

    /// <summary>
    /// Public entry point used to drop a pooled flame pickup. The y offset comes from Values[14],
    /// and the depth is matched to the player so it sits on the player's plane.
    /// </summary>
    public void SpawnLifeFabM(Vector3 Pooser)
    {
        if (FlamesLifesFab != null)
        {
            if (PlayerS != null)
            {
                ObjectPool.Spawn(FlamesLifesFab, new Vector3(Pooser.x,
                                                             Pooser.y + Values[14].ParamValue,
                                                             PlayerS.transform.position.z));
            }
        }
    }

    /// <summary>
    /// Called while a boss is still alive; it switches the camera to unlimited mode once, and only
    /// while the player is exploring and the camera ignores its clampers.
    /// </summary>
    private void UnlimitCameraM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            if (CameraMan.IgnoreClampers == true && CameraMan.Unlimited == false)
            {
                CameraMan.Unlimited = true;
            }
        }
    }

    /// <summary>
    /// Two-step swap to the victory loop. The first call requests Muted, and later calls wait for
    /// the music box's own source volume to fall below 0.005 before starting VictoryLoop and muting
    /// both battle layers.
    /// </summary>
    private void VictoryMusicMakerM()
    {
        if (WoonMusic == false)
        {
            if (MusicBoxer.SceneType != MusicBoxScript.SceneTypes.Muted)
            {
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
            }
            else if (MusicBoxer.GetComponent<AudioSource>().volume < 0.005F)
            {
                Trackingtong.MakeTotalMusicBoxPlay(VictoryLoop, true, true, true);
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Normal;
                MusicBoxer.BeatSoul.mute = true;
                MusicBoxer.BattleSoul.mute = true;
                WoonMusic = true;
            }
        }
    }

    /// <summary>
    /// Moves the defeated head toward MirrorPos and, once there, keeps its sprite facing the
    /// player.
    /// </summary>
    private void GotoMirror()
    {
        VictoryMusicMakerM();
        GameObject HeadObjt = HeadLife.gameObject;

        // Arrival is a 0.04-unit box around MirrorPos on x and y only; z is not compared.
        if (HeadObjt.transform.position.x >= MirrorPos.x-0.04F
            && HeadObjt.transform.position.x <= MirrorPos.x+0.04F
            && HeadObjt.transform.position.y >= MirrorPos.y-0.04F
            && HeadObjt.transform.position.y <= MirrorPos.y+0.04F)
        {
            tk2dSprite TargetSprite = HeadObjt.GetComponent<tk2dSprite>();
            // A player at or right of the head gets FlipX false, and a player to the left gets
            // FlipX true. The checks avoid rewriting an unchanged flag.
            if (PlayerS.transform.position.x >= (HeadObjt.transform.position.x))
            {//Right Side
                if (TargetSprite.FlipX == true)
                {
                    TargetSprite.FlipX = false;
                }
            }
            else
            {
                if (TargetSprite.FlipX == false)
                {
                    TargetSprite.FlipX = true;
                }
            }
        }
        else
        {
            // The step is the normalized direction times Values[7] times frame time, so Values[7]
            // is the head's travel speed in units per second.
            HeadObjt.transform.Translate((MirrorPos - HeadObjt.transform.position).normalized
                                             * Values[7].ParamValue * Time.deltaTime);
        }
    }

    /// <summary>
    /// While dialog 4 runs, the player is kept facing the head and the camera anchor is held
    /// between them. When it ends, the world is switched into its post-fight setup in one frame and
    /// the state becomes Over.
    /// </summary>
    private void DoneFightingM()
    {
        VictoryMusicMakerM();

        if (Dialogger.enabled == false)
        {
            // At most one stone is removed, and only if the inventory holds at least one.
            if(PlayerS.GetComponent<PlayerInventory>().CheckHowManyOfId(StoneId) > 0)
            {
                PlayerS.GetComponent<PlayerInventory>().RemoveItem(StoneId);
            }
            // Retained was set true when the fight started in WaitTransM and is cleared here at
            // the end.
            PlayerS.GetComponent<PlayerExperienceTracker>().Retained = false;

            GhostLamp.SetActive(true);

            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[1].Clip);

            Portal.SetActive(true);

            foreach (PrefTestSetterBuilder TeszPref in EndPrefs)
            {
                Trackingtong.SetTestPrefM(TeszPref);
            }

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            CameraMan = GameObject.FindGameObjectWithTag("MainCamera").
                                         GetComponent<Character_Follow>();
            // Restores the camera distance and height that GhostFighterM saved into Values[10] and
            // Values[9] before the grand phase changed them.
            CameraMan.Explore_Distance = Values[10].ParamValue;
            CameraMan.MakeHeighHolder1(Values[9].ParamValue);

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            CurrFightState = FightStates.Over;

            // The trophy unlock and NPC placement are skipped if the final NPC is already active.
            if (FinalNpcObjt.activeInHierarchy == false)
            {
                Trackingtong.UnlockTrophyM(26);

                FinalNpcObjt.transform.position = HeadLife.gameObject.transform.position;
                FinalNpcObjt.SetActive(true);
            }
        }
        else
        {
            // Player right of the head faces left, otherwise right, so the player looks at the
            // head during the closing dialog.
            if (PlayerS.transform.position.x >= HeadLife.transform.position.x)
            {//player on right
                Explorer.left = true;
                Explorer.right = false;
            }
            else
            {// player on the left
                Explorer.left = false;
                Explorer.right = true;
            }

            // Lerp at 0.5 gives the midpoint: with the player at x 2 and the head at x 6, the
            // anchor sits at x 4.
            CameraAnchorObjt.transform.position =
                                Vector3.Lerp(PlayerS.transform.position,
                                             GrandGregScript.Pieces.GregHeadObj.transform.position,
                                             0.5F);
        }
    }

    /// <summary>
    /// Per-frame check of the grand phase. It first releases or holds the boss idle state, then
    /// ends the fight once the head's health is gone and the player is idle.
    /// </summary>
    private void GrandBattleEnder()
    {
        // Boolers[2] is raised in GhostFighterM; the first frame the player explores sets
        // GrandGreg moving and clears the flag. Until then it is held in Waiting while the player
        // interacts.
        if (Boolers[2].Booler == true && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            GrandGregScript.CurrIdle = GrandGregFightScript.IdleStates.Moving;
            Boolers[2].Booler = false;
        }
        else if(Boolers[2].Booler == true && Explorer.Over_State == Explore_Movement.Player_States.Interacting)
        {
            GrandGregScript.CurrIdle = GrandGregFightScript.IdleStates.Waiting;
        }

        if (HeadLife.CurrentHp <= 0)
        {
            // The end is deferred until the player is either choosing a move in the fighting state
            // or interacting. This keeps the dialog from starting during an action; exploring
            // alone does not qualify here.
            bool EnumColision = false;
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    EnumColision = true;
                }
            }
            else if(Explorer.Over_State == Explore_Movement.Player_States.Interacting)
            {
                EnumColision = true;
            }

            if(EnumColision == true)
            {
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;

                DisablePlayerNumbersM();
                LampSwitcherM(false);
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;

                CameraAnchorObjt.transform.position =
                                        Vector3.Lerp(PlayerS.transform.position,
                                                     GrandGregScript.Pieces.GregHeadObj.transform.position,
                                                     0.5F);
                CameraMan = GameObject.FindGameObjectWithTag("MainCamera").
                                                GetComponent<Character_Follow>();
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

                Dialogger.Dialogs = Dialogs[4].Dialogs;
                PlayerS.GetComponent<DialogScript>().enabled = false;
                PlayerS.GetComponent<DialogBoxScript>().enabled = false;
                PlayerS.GetComponent<DialogIconScript>().enabled = false;
                Dialogger.enabled = true;

                // MirrorPos lies Values[6] to the player's side of this object. Example: with this
                // object at x 10, Values[6] = 3 and the player at x 12, the head heads for x 13.
                if(PlayerS.transform.position.x >= transform.position.x)
                {
                    MirrorPos = new Vector3(transform.position.x + Values[6].ParamValue,
                                            transform.position.y, HeadLife.gameObject.transform.position.z);
                }
                else
                {
                    MirrorPos = new Vector3(transform.position.x - Values[6].ParamValue,
                                            transform.position.y, HeadLife.gameObject.transform.position.z);
                }

                Trackingtong.ResetAllCastleNpcsDialogsM();

                CurrFightState = FightStates.GrandDefeated;
            }
        }
        else
        {
            UnlimitCameraM();
        }
    }

    /// <summary>
    /// Waits for the grand intro dialog while framing the camera on the torso. The fight starts
    /// only when the dialog has ended and Boolers[2] is still set.
    /// </summary>
    private void GranderFightScriptM()
    {
        if (Dialogger.enabled == false && Boolers[2].Booler == true)
        {
            MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Action;
            
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            CameraMan = GameObject.FindGameObjectWithTag("MainCamera").
                                            GetComponent<Character_Follow>();
            CameraMan.MakeHeighHolder1(Values[11].ParamValue);

            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            CurrFightState = FightStates.GrandFighting;
        }
        else
        {
            // The camera is re-fetched by tag and its height re-applied every frame until the
            // dialog ends.
            CameraMan = GameObject.FindGameObjectWithTag("MainCamera").
                                        GetComponent<Character_Follow>();
            CameraMan.MakeHeighHolder2(Values[13].ParamValue);

            GrandGregScript.CurrIdle = GrandGregFightScript.IdleStates.Waiting;


            CameraAnchorObjt.transform.position =
                                        Vector3.Lerp(PlayerS.transform.position,
                                                     GrandGregScript.Pieces.GregTorsoObj.transform.position,
                                                     0.5F);
        }
    }

    /// <summary>
    /// Raises GrandGreg at Values[3] units per second until its y reaches Values[2], then settles
    /// its pieces once.
    /// </summary>
    private void UppingGrander()
    {
        // Example: starting at y 0 with a target of 2 and a speed of 1, the rise takes about two
        // seconds.
        if (GrandGreg.transform.position.y < Values[2].ParamValue)
        {
            GrandGreg.transform.Translate(Vector3.up * Values[3].ParamValue * Time.deltaTime);
        }
        else
        {
            // Boolers[1] makes the depth reset and PrePos capture run once, after the body has
            // finished rising.
            if (Boolers[1].Booler == false)
            {
                GrandGregScript.Pieces.GregHeadObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregHeadObj, -0.091F);
                GrandGregScript.Pieces.GregTorsoObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregTorsoObj, -0.091F);
                GrandGregScript.Pieces.GregLeftArmObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregLeftArmObj, -0.091F);
                GrandGregScript.Pieces.GregRightArmObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregRightArmObj, -0.091F);
                GrandGregScript.Pieces.GregLeftLegObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregLeftLegObj, -0.091F);
                GrandGregScript.Pieces.GregRightLegObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregRightLegObj, -0.091F);
                GrandGregScript.Pieces.GregLanceObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregLanceObj, -0.091F);

                // Each piece script's PrePos is set to its piece's position right after the z
                // reset, so the stored value matches the rest position.
                GrandGregScript.Pieces.GregHeadScr.PrePos = GrandGregScript.Pieces.GregHeadObj.transform.position;
                GrandGregScript.Pieces.GregTorsoScr.PrePos = GrandGregScript.Pieces.GregTorsoObj.transform.position;
                GrandGregScript.Pieces.GregLeftArmScr.PrePos = GrandGregScript.Pieces.GregLeftArmObj.transform.position;
                GrandGregScript.Pieces.GregRightArmScr.PrePos = GrandGregScript.Pieces.GregRightArmObj.transform.position;
                GrandGregScript.Pieces.GregLeftLegScr.PrePos = GrandGregScript.Pieces.GregLeftLegObj.transform.position;
                GrandGregScript.Pieces.GregRightLegScr.PrePos = GrandGregScript.Pieces.GregRightLegObj.transform.position;
                GrandGregScript.Pieces.GregLanceScr.PrePos = GrandGregScript.Pieces.GregLanceObj.transform.position;

                Boolers[1].Booler = true;
            }
        }
    }
    /// <summary>
    /// Keeps x and y and replaces only z.
    /// </summary>
    private Vector3 MakePosZ(GameObject Poster, float Zer)
    {
        return(new Vector3(Poster.transform.position.x,
						   Poster.transform.position.y,
						   Zer));
    }

    /// <summary>
    /// Vector3.zero marks "not yet captured"; GhostStarterM clears it when the ghost phase begins.
    /// </summary>
    private Vector3 GhosterPos = Vector3.zero;
    /// <summary>
    /// Ends the ghost phase and starts the grand intro. The end waits on zero health, the health
    /// component's Delgates flag and an idle player, then places GrandGreg where the ghost died.
    /// </summary>
    private void GhostFighterM()
    {
        if (GhostLife.CurrentHp <= 0)
        {
            // The ghost's position is captured on the first frame its health hits zero, so later
            // movement does not shift where GrandGreg appears.
            if (GhosterPos == Vector3.zero)
            {
                GhosterPos = GhostGreg.transform.position;
            }
            if (GhostLife.Delgates == true)
            {
                bool EnumColision = false;
                if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                    {
                        EnumColision = true;
                    }
                }
                else if (Explorer.Over_State == Explore_Movement.Player_States.Interacting)
                {
                    EnumColision = true;
                }
                else if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if(GhostGreg != null)
                    {
                        if(GhostGreg.activeInHierarchy == false)
                        {
                            EnumColision = true;
                        }
                    }
                    else
                    {
                        EnumColision = true;
                    }
                }

                if (EnumColision == true)
                {
                    MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;

                    DisablePlayerNumbersM();

                    // Boolers[2] marks the grand intro as pending; GranderFightScriptM and
                    // GrandBattleEnder read and clear it.
                    Boolers[2].Booler = true;

                    Explorer.Over_State = Explore_Movement.Player_States.Interacting;

                    Dialogger.Dialogs = Dialogs[3].Dialogs;
                    PlayerS.GetComponent<DialogScript>().enabled = false;
                    PlayerS.GetComponent<DialogBoxScript>().enabled = false;
                    PlayerS.GetComponent<DialogIconScript>().enabled = false;
                    Dialogger.enabled = true;

                    // The body and the pieces container both take the ghost's x and y at a fixed
                    // depth of -0.091, the same depth UppingGrander later gives each piece.
                    GrandGreg.transform.position = new Vector3(GhosterPos.x, GhosterPos.y, -0.091F);
                    GrandGregPieces.transform.position = new Vector3(GhosterPos.x, GhosterPos.y, -0.091F);

                    CameraMan = GameObject.FindGameObjectWithTag("MainCamera").
                                                GetComponent<Character_Follow>();
                    // The camera's current explore height and distance are saved into Values[9]
                    // and Values[10] here so DoneFightingM can restore them after the fight.
                    Values[9].ParamValue = CameraMan.Heigh_for_Explore;
                    Values[10].ParamValue = CameraMan.Explore_Distance;

                    CameraMan.Explore_Distance = Values[12].ParamValue;

                    CameraAnchorObjt.transform.position =
                                            Vector3.Lerp(PlayerS.transform.position,
                                                         GrandGregScript.Pieces.GregTorsoObj.transform.position,
                                                         0.5F);

                    // The camera follows the anchor, which the grand intro keeps at the midpoint
                    // between player and torso.
                    CameraMan.OtherToFollow = CameraAnchorObjt;
                    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

                    GrandGreg.SetActive(true);
                    GrandGregPieces.SetActive(true);
                    GranGregReflections.SetActive(true);
                    LampSwitcherM(true);

                    CurrFightState = FightStates.GhostTransition;

                    if (GhostGreg != null)
                    {
                        if (GhostGreg.GetComponent<GhostGregFightScript>())
                        {
                            Trackingtong.ObjectCheckDisabler(GhostGreg.GetComponent<GhostGregFightScript>().PlatformObject);
                        }
                    }
                }
            }
            // Runs each frame the ghost's health is zero, independent of the gate above; it
            // activates FakeSoundObjt at the player only while it is inactive.
            if (FakeSoundObjt.activeInHierarchy == false)
            {
                FakeSoundObjt.transform.position = PlayerS.transform.position;
                FakeSoundObjt.SetActive(true);
            }
        }
        else
        {
            UnlimitCameraM();
        }
    }

    /// <summary>
    /// Starts the ghost phase once the zombie's closing dialog has ended.
    /// </summary>
    private void GhostStarterM()
    {
        if (Dialogger.enabled == false)
        {
            GhostGreg.GetComponent<AlexandriaHealthGuiScr>().enabled = true;

            MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Action;

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            GhostGregScript.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
            GhostGregScript.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
            GhostGregScript.OverGregState = GhostGregFightScript.OverStates.GhostMode;

            // The ghost is placed Values[1] on the opposite side of this object from the player: a
            // player at or right of it puts the ghost to its left.
            if (PlayerS.transform.position.x >= transform.position.x)
            {
                GhostGreg.transform.position = 
                    new Vector3(transform.position.x - Values[1].ParamValue,
                                GhostGreg.transform.position.y,
                                GhostGreg.transform.position.z);
            }
            else
            {
                GhostGreg.transform.position =
                    new Vector3(transform.position.x + Values[1].ParamValue,
                                GhostGreg.transform.position.y,
                                GhostGreg.transform.position.z);
            }

            // Clearing the capture marker lets GhostFighterM record the ghost's death position
            // fresh.
            GhosterPos = Vector3.zero;

            CurrFightState = FightStates.GhostFighting;    
        }
    }

    /// <summary>
    /// Runs after the zombie is beaten. While dialog 1 runs it keeps the player interacting and the
    /// zombie Tired. Afterward it frees the player once (Boolers[0]) while they stay within
    /// Values[0] of the zombie, and starts the ghost phase when they step outside.
    /// </summary>
    private void ZombTranserM()
    {
        if (Dialogger.enabled == true)
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (ZombieGreg.GetComponent<ZombGregFightScript>().CurrGregState 
                    != ZombGregFightScript.ZombieGregStates.Tired)
            {
                ZombieGreg.GetComponent<ZombGregFightScript>().CurrGregState =
                        ZombGregFightScript.ZombieGregStates.Tired;
            }
        }
        else if(PlayerS.transform.position.x > (ZombieGreg.transform.position.x - Values[0].ParamValue)
                && PlayerS.transform.position.x < (ZombieGreg.transform.position.x + Values[0].ParamValue))
        {
            // Example: with the zombie at x 10 and Values[0] = 2, a player strictly between x 8
            // and 12 is released to explore but the ghost does not start yet.
            if (Boolers[0].Booler == false)
            {
                Explorer.TouchedEnemy = null;
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                Boolers[0].Booler = true;
            }
        }
        else
        {
            // The zombie, its lamp and any "Mr Handy" candle are switched off together as the
            // ghost dialog begins.
            GameObject MrHand = GameObject.Find("Mr Handy");
            if (MrHand != null)
            {
                MrHand.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
            }
            GhostLamp.SetActive(false);
            ZombieGreg.SetActive(false);
            Trackingtong.Testtem(GetComponent<AudioSource>(), AuClips[0].Clip);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            PlayerS.GetComponent<DialogScript>().enabled = false;
            PlayerS.GetComponent<DialogBoxScript>().enabled = false;
            PlayerS.GetComponent<DialogIconScript>().enabled = false;
            Dialogger.enabled = true;
            GhostGreg.SetActive(true);

            CurrFightState = FightStates.ZombTrasition;

            if (ZombieGreg != null)
            {
                if (ZombieGreg.GetComponent<ZombGregFightScript>())
                {
                    Trackingtong.ObjectCheckDisabler(ZombieGreg.GetComponent<ZombGregFightScript>().PlatformObject);
                }
            }
        }
    }

    /// <summary>
    /// Ends the zombie phase once its health reaches zero and the player is idle in the same sense
    /// as GrandBattleEnder; otherwise it keeps the camera unlimited.
    /// </summary>
    private void CheckZombFight()
    {
        if (ZombLife.CurrentHp <= 0)
        {
            bool EnumColision = false;
            if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
                {
                    EnumColision = true;
                }
            }
            else if(Explorer.Over_State == Explore_Movement.Player_States.Interacting)
            {
                EnumColision = true;
            }

            if (EnumColision == true)
            {
                MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;

                // Coroutines are stopped before forcing Tired so a running zombie routine cannot
                // overwrite the state.
                ZombieGreg.GetComponent<ZombGregFightScript>().StopAllCoroutines();
                ZombieGreg.GetComponent<ZombGregFightScript>().CurrGregState = 
                                ZombGregFightScript.ZombieGregStates.Tired;

                DisablePlayerNumbersM();
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                PlayerS.GetComponent<DialogScript>().enabled = false;
                PlayerS.GetComponent<DialogBoxScript>().enabled = false;
                PlayerS.GetComponent<DialogIconScript>().enabled = false;
                Dialogger.enabled = true;

                CurrFightState = FightStates.ZombEnded;
            }
        }
        else
        {
            UnlimitCameraM();
        }
    }

    /// <summary>
    /// When the trigger dialog ends, it starts the battle music, lights and zombie AI together and
    /// hands the player back as Exploring.
    /// </summary>
    private void WaitTransM()
    {
        if (Dialogger.enabled == false)
        {
            foreach(ComplexLightWanerScr Wonderer in NewWaners)
            {
                Wonderer.CurrState = ComplexLightWanerScr.Staters.FadingIn;
            }

            PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
            // The battle track and metronome both rewind to sample 0 and start on the same frame
            // so the beat layer lines up with the music.
            MusicBoxer.GetComponent<AudioSource>().clip = BattleTrack;
            MusicBoxer.BattleSoul.Stop();
            MusicBoxer.BeatSoul.clip = BattleMetronome;
            MusicBoxer.GetComponent<AudioSource>().loop = true;
            MusicBoxer.GetComponent<AudioSource>().timeSamples = 0;
            MusicBoxer.BeatSoul.timeSamples = 0;
            MusicBoxer.GetComponent<AudioSource>().Play();
            MusicBoxer.BeatSoul.Play();

            TitleObjt.SetActive(true);

            ZombieGreg.GetComponent<AlexandriaHealthGuiScr>().enabled = true;

            MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Action;

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;

            ZombGregScript.CurrGregState = ZombGregFightScript.ZombieGregStates.Walking;

            CurrFightState = FightStates.ZombFighting;
        }
    }

    /// <summary>
    /// Each entry is passed to Trackingtong.SetTestPrefM once, when the finale completes.
    /// </summary>
    public List<PrefTestSetterBuilder> EndPrefs = new List<PrefTestSetterBuilder>();

    public int StoneId;

    public Component FlamesLifesFab;

    /// <summary>
    /// Used by position: 0 trigger, 1 zombie defeat, 2 ghost intro, 3 ghost defeat, 4 grand defeat,
    /// 5 opening cutscene.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs 
                                                    = new List<DialogPrefChooserScript>();
    public UnfaderScript PortraitScr;
    public GameObject Portal;
    public GameObject CameraAnchorObjt;
    public GameObject FinalNpcObjt;
    public GameObject GhostLamp;
    public ComplexLightWanerScr[] NewWaners;


    /// <summary>
    /// Read by position: 0 zombie release range, 1 ghost side offset, 2 rise target y, 3 rise
    /// speed, 6 mirror offset, 7 head speed, 9 and 10 saved camera height and distance, 11 and 13
    /// camera heights, 12 intro distance, 14 flame y offset, 15 fade rate, 16 hold length, 17 hold
    /// deadline.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Used by position: 0 zombie release done, 1 grand pieces settled, 2 grand intro pending.
    /// </summary>
    public List<BoolsBuilder> Boolers = new List<BoolsBuilder>();
    /// <summary>
    /// Index 0 plays when the ghost appears, index 1 when the fight is finished.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

    public PlayerTrackingFunctions Trackingtong
                                            = new PlayerTrackingFunctions();

    public GameObject TitleObjt;

    public GameObject IniGreg;
    public GameObject IniTrigger;

    public GameObject ZombieGreg;
    private ZombGregFightScript ZombGregScript;
    private BossHealthPointsScript ZombLife;

    public GameObject GhostGreg;
    private GhostGregFightScript GhostGregScript;
    private BossHealthPointsScript GhostLife;

    public GameObject GrandGreg;
    public GameObject GrandGregPieces;
    private GrandGregFightScript GrandGregScript;
    private BossHealthPointsScript HeadLife;
    public GameObject GranGregReflections;

    /// <summary>
    /// Its enabled flag is the shared signal between phases: set true to start a dialog, polled for
    /// false to continue.
    /// </summary>
    private DialogScript Dialogger;
    /// <summary>
    /// Set on the grand defeat and read every frame by GotoMirror afterwards.
    /// </summary>
    private Vector3 MirrorPos;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerHeatlhScript PlayerLife;
    private Vector3 PosHolder;

    /// <summary>
    /// LampSwitcherM indexes both arrays with the same index, so GhostLamps must be at least as
    /// long as NormalLamps.
    /// </summary>
    public GameObject[] NormalLamps;
    public GameObject[] GhostLamps;

    public AudioClip BattleTrack;
    public AudioClip BattleMetronome;
    public MusicBoxScript MusicBoxer;
    public AudioClip VictoryLoop;

    public GameObject FakeSoundObjt;

    public Texture2D Filter;
    /// <summary>
    /// Only the alpha changes at runtime; Start sets it to 1 and the Ini* states fade it.
    /// </summary>
    public Color FadeColor;
    private Matrix4x4 Matrixt;

    public FightStates CurrFightState = FightStates.Waiting;

    /// <summary>
    /// Set once the victory loop has started, so VictoryMusicMakerM acts at most once per run.
    /// </summary>
    private bool WoonMusic = false;

    private Character_Follow CameraMan;

    private bool SwitchLamps = false;
    /// <summary>
    /// Shows the ghost lamps for the grand fight (true) or the normal ones again (false), but only
    /// when SwitchLamps is true.
    /// </summary>
    private void LampSwitcherM(bool GhostOn)
    {
        if (SwitchLamps)
        {
            for (int LampIndex = 0;
                     LampIndex < NormalLamps.Length;
                     LampIndex++)
            {
                NormalLamps[LampIndex].SetActive(!GhostOn);
                GhostLamps[LampIndex].SetActive(GhostOn);
            }
        }
    }

    /// <summary>
    /// Hides every beat-multiplier number on the player at each phase end, before that phase's
    /// dialog starts.
    /// </summary>
    private void DisablePlayerNumbersM()
    {
        for (int NumerIndex = 0;
                 NumerIndex < Explorer.BeatMultNumbers.Length;
                 NumerIndex++)
        {
            Explorer.BeatMultNumbers[NumerIndex].SetActive(false);
        }
    }
}
