using System.Collections.Generic;
using UnityEngine;
using System.Collections;



    public class Character_Follow : MonoBehaviour

    {
        /// <summary>
        /// Orthographic size the camera lerps toward while the player is exploring or lava
        /// boarding, and in every state when AllZooming is set; OverLookDownMethod allows looking
        /// up or down only while it is below 1.3.
        /// </summary>
        public float Explore_Distance = 1f;
        /// <summary>
        /// Orthographic size target while fighting; FightModeAndValsMakerM overwrites it from the
        /// matched enemy or boss table entry.
        /// </summary>
        public float Combat_Distance = 0.52f;
        /// <summary>
        /// Vertical offset above the player while exploring; ShakingM and StopTheShakeM reset it
        /// from HeighHolder after shakes.
        /// </summary>
        public float Heigh_for_Explore = 0.8f;
        /// <summary>
        /// Vertical offset while fighting, also overwritten from the fight tables;
        /// InteractingFollowM compares the camera's y against player y plus this value.
        /// </summary>
        public float Heigh_for_Combat = 0.3f;
        /// <summary>
        /// False makes the camera snap straight to its clamped target each tick; true routes it
        /// through the smoothed follow routines.
        /// </summary>
        public bool NonStatic;
        /// <summary>
        /// When true, TargetClamperM still clamps x but lets y leave MinY..MaxY; shakes and fight
        /// setup turn it on, and MakeFightSetterM and ShakingM turn it off again.
        /// </summary>
        public bool IgnoreClampers;


        /// <summary>
        /// Selects the branch of InteractingFollowM; only the false branch moves the camera during
        /// a plain bounce shake window whatever the player's InteractState is.
        /// </summary>
        public bool FollowInteracting;
        /// <summary>
        /// Rate factor for the translation in CenterPlayerOnFightM; LockOnTime replaces it with
        /// spped.
        /// </summary>
        float sspeed = 40f;

        /// <summary>
        /// Orthographic size target while following OtherToFollow.
        /// </summary>
        public float OtherDistance;
        /// <summary>
        /// Lerp fraction per FixedUpdate: 0.1 closes a tenth of the gap between the current and
        /// target size each tick, so a size of 1.0 heading for 0.5 becomes 0.95.
        /// </summary>
        public float ZoomSpeed;
        /// <summary>
        /// Same kind of lerp fraction, used only toward Combat_Distance while fighting.
        /// </summary>
        public float FightZoomSpeed;


        /// <summary>
        /// Dead zone: GoToFollowposM and GoToFollowpos2M leave the camera where it is when it is
        /// within this distance of the target on both x and y; DialogShakeSettledM uses it as the
        /// settling tolerance.
        /// </summary>
        public float MoveReduxOffset;
        public float ZoomReduxOffset;

        /// <summary>
        /// Lookup table matched by enemy type in FightModeAndValsMakerM.
        /// </summary>
        public List<CameraValuesHolder> EnemiesCameraVals = new List<CameraValuesHolder>(); 
        /// <summary>
        /// Lookup table matched by boss type in the boss overload of FightModeAndValsMakerM.
        /// </summary>
        public List<CameraValuesHolder2> BossCameraVals = new List<CameraValuesHolder2>();
        public enum CameraStates
        {
            FollowingPlayer,
            CutScene,
            FollowingOther,
        }
        public enum FightCameraModes
        {
            InBetween,
            OffsetBased
        }
        /// <summary>
        /// Supplies the player object, the scene object list and the vector multiply used by the
        /// follow code.
        /// </summary>
        PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
        /// <summary>
        /// Camera bounds; Awake packs their inspector values into StartSets, and
        /// StartSetTargetVectorM may replace them with a room limiter's bounds.
        /// </summary>
        public float MinX;
        public float MaxX;
        public float MinY;
        public float MaxY;
        /// <summary>
        /// Chooses the OverLookDownMethod mode: false follows the jump-down animations, true lets
        /// vertical input raise or lower the view.
        /// </summary>
        public bool HoldType;
        /// <summary>
        /// Resting explore height written back into Heigh_for_Explore when shakes end; Start seeds
        /// it and MakeHeighHolder1 changes it.
        /// </summary>
        public float HeighHolder;
        /// <summary>
        /// Horizontal offset added to every target in TargetClamperM; only the dialog shake sets it
        /// to a nonzero value.
        /// </summary>
        float SideHolder;
        /// <summary>
        /// Height used while the jump-down animations play, and the lower limit when looking down;
        /// the upper look limit is derived from it too.
        /// </summary>
        public float ExploreJump;
        /// <summary>
        /// Step TempHeigh moves each tick while the player looks up or down.
        /// </summary>
        public float DownSpeed;
        /// <summary>
        /// Live height offset the follow targets actually use; ShakingM and OverLookDownMethod
        /// rewrite it each tick.
        /// </summary>
        public float TempHeigh;
        /// <summary>
        /// Height used when not following the player and for player states without their own
        /// height; reset from HeighHolder2 after shakes.
        /// </summary>
        public float HeighForOther;
        /// <summary>
        /// Multiplier for the height used while the ChuteRelease animations play; see
        /// GoToFollowposM.
        /// </summary>
        public float ChuteHeighMult;

        public float HeighHolder2;
        /// <summary>
        /// Exclusive lower bound for that chute height; values at or below -0.5 fall back to
        /// TempHeigh.
        /// </summary>
        float MaxDowner = -0.5f;
        public GameObject Character_Pos;
        public tk2dSpriteAnimator PlayerMator;
        public GameObject PlayerObject;
        /// <summary>
        /// True while the player's rigidbody has exactly zero x velocity; gates looking up or down.
        /// </summary>
        bool StaticPlayer;
        public Explore_Movement Deeper;
        public GameObject OtherToFollow;
        /// <summary>
        /// Player position last recorded while grounded, ducking or bursting; the InBetween fight
        /// target uses it, so the midpoint ignores where the player is in other battle states such
        /// as airborne.
        /// </summary>
        Vector3 CombatPlayerPos = new Vector3(0,0,0);
        public CameraStates CurrentStates;
        /// <summary>
        /// Value LockOnTime copies into sspeed.
        /// </summary>
        public float spped;
        /// <summary>
        /// Smooth time passed to the SmoothDamp calls; larger values ease more slowly.
        /// </summary>
        public float UniversaliaSpeed;
        /// <summary>
        /// Copy of UniversaliaSpeed taken in Start, only when NonStatic, for LockOnTime to restore.
        /// </summary>
        float UniversaliaHolder;
        /// <summary>
        /// Velocity state shared by all SmoothDamp calls, so motion carries over when the follow
        /// routine changes; the initial placement zeroes it.
        /// </summary>
        public Vector3 RefSpeeder = Vector3.zero;
        public FightCameraModes CurrFightMode;
        /// <summary>
        /// Player-relative offset from the fight table, used by OffsetFightMakerM.
        /// </summary>
        Vector3 OffsetHolder;

        public int GuiLayer;
        float ScreensSize;
        /// <summary>
        /// Current offsets of the upper and lower bars; ScreensSizerMethod grows them while
        /// fighting and shrinks them back toward zero otherwise.
        /// </summary>
        float UpperScreenY;
        float LowerScreenY;
        public float ScreensSpeed;

        public Texture2D BlackScreensText;


        #region Shake Values
        /// <summary>
        /// Curve for the plain shake; ShakingM evaluates it at shake progress 0..1 and scales it by
        /// ShakeOffset. Custom-curve shakes swap it out for a while.
        /// </summary>
        public AnimationCurve BounceCurve;
        float StartTime;
        /// <summary>
        /// End of the shake window that begins at StartTime; while Time.time is below it, a shake
        /// is running.
        /// </summary>
        public float MaxTime;
        public float ShakeTime;
        public float ShakeOffset;
        /// <summary>
        /// X and Y curves of the dialog shake; ShakingM scales them by DialogShakeOffset, and
        /// ReturnDialogShakeX/Y return them unscaled.
        /// </summary>
        public AnimationCurve DialogCurveX;
        public AnimationCurve DialogCurveY;
        public float DialogShakeTime;
        public float DialogShakeOffset;
        /// <summary>
        /// Selects the dialog curves over BounceCurve; DialogShakeM sets it, the other shake
        /// methods clear it, and InteractingFollowM clears it once the camera settles.
        /// </summary>
        public bool SpecialShake;
        #endregion

        /// <summary>
        /// Latch showing fight values were taken for this fight; MakeFightSetterM keeps
        /// IgnoreClampers in step with it.
        /// </summary>
        bool SettedFightVals;
        /// <summary>
        /// Set the first time a boss fight enables CombatStarterEffectScr; only Start clears it, so
        /// that happens once per component lifetime.
        /// </summary>
        bool BossFightSetted;

        /// <summary>
        /// Writes only on a change: non-fight follow routines call this with false every tick, and
        /// skipping equal values keeps a shake's IgnoreClampers = true in place until the latch
        /// actually flips from true to false.
        /// </summary>
        private void MakeFightSetterM(bool ToMake)
        {
            if(SettedFightVals != ToMake)
            {
                IgnoreClampers = ToMake;
                SettedFightVals = ToMake;
            }
        }

        /// <summary>
        /// After a 0.05 s wait, copies spped into sspeed and puts back the UniversaliaSpeed
        /// captured in Start.
        /// </summary>
        IEnumerator LockOnTime()
        {
            yield return new WaitForSeconds(0.05f);

            sspeed = spped;
            UniversaliaSpeed = UniversaliaHolder;
        }
        #region Unity Methods

        #region Starting Methods
       /// <summary>
       /// True once the camera has been placed at start or the frame deadline has passed; the
       /// SmoothDamp calls in GoToFollowposM and LavaboardingFollowM wait for it.
       /// </summary>
       public bool StartSkipped;
       /// <summary>
       /// False until the first change of bounds away from StartSets is handled or the frame
       /// deadline passes; until then GoToFollowposM applies no smoothing.
       /// </summary>
       public bool StartLimited;
        /// <summary>
        /// Inspector bounds packed as (MinX, MaxX, MinY, MaxY) into x, y, z, w.
        /// </summary>
        Vector4 StartSets;
        /// <summary>
        /// Frame number after which StartSkipped and StartLimited are forced true.
        /// </summary>
        int FramesHolder;
        void Awake()
        {
            // Taken before Start or StartSetTargetVectorM can change the bounds, so GoToFollowposM
            // can tell when a room limiter first replaced them.
            StartSets = new Vector4(MinX, MaxX, MinY, MaxY);
        }
        
        void Start()
        {
           
            StartSkipped = false;
            StartLimited = false;
            // Requests 60 rendered frames per second; the follow logic itself runs in FixedUpdate.
            Application.targetFrameRate = 60;
            // Overrides the inspector value; GoToFollowposM caps the speed once the camera is
            // within this distance of its target.
            JitterDistance = 0.69f;
            if (NonStatic)
            {
                UniversaliaHolder = UniversaliaSpeed;
            }
            // Saves the resting heights that shakes and looking up or down later restore.
            HeighHolder = Heigh_for_Explore;
            HeighHolder2 = HeighForOther;
            DIalogShakeHolder = Heigh_for_Explore;
            SideHolder = 0;
            BossFightSetted = false;
            // Ten frames of grace: started at frame 100, the deadline is frame 110 and the forced
            // flags begin on frame 111.
            FramesHolder = Time.frameCount + 10;

        }

        /// <summary>
        /// Places the camera once at the follow target and adopts the bounds of the nearest room
        /// limiter; in CutScene, or in FollowingOther without a target, the start point stays the
        /// camera's own position.
        /// </summary>
        void StartSetTargetVectorM()
        {
            
            Vector3 StartPos = this.transform.position;

            switch(CurrentStates)
            {
                case CameraStates.FollowingPlayer:
                    StartPos = Trackingtong.PlayerFindingMethod3().transform.position;
                    break;
                case CameraStates.FollowingOther:
                    if(OtherToFollow != null)
                    {
                        StartPos = OtherToFollow.transform.position;
                    }
                    break;
            }
            List<GameObject> CameraEmpties = new List<GameObject>();

            // Every active GameObject returned by FindObjectsOfType is handed to AddObjtsToListM
            // to build the candidate list.
            Trackingtong.AddObjtsToListM(ref CameraEmpties, FindObjectsOfType(typeof(GameObject)) as GameObject[]);

            bool CameraEmptyFound = false;

            int ChoicePos = 0;
            // Starting both best distances at 10000 lets the first limiter closer than that on
            // both axes win.
            float MinDist = 10000;
            float MaxDist2 = 10000;
            if(CameraEmpties.Count > 0)
            {
                for (int i = 0; i < CameraEmpties.Count; i++)
                {
                    if (CameraEmpties[i].GetComponent<CameraRoomLimiterScript>())
                    {
                        
                        CameraRoomLimiterScript hol = CameraEmpties[i].GetComponent<CameraRoomLimiterScript>();

                        // A limiter replaces the current best only when it is nearer on both axes
                        // at once; with a best of (2, 5), a candidate scoring (1, 6) is rejected.
                        // Scores are distances to the nearer edge, so a player at x = 5 scores 5
                        // for a room spanning 0..10 and 1 for one spanning 6..20.
                        if (IniValuesAdderM(StartPos.x, hol.CameraMinX, hol.CameraMaxX) < MinDist && IniValuesAdderM(StartPos.y, hol.CameraMinY, hol.CameraMaxY) < MaxDist2 )
                        {
                            MinDist = IniValuesAdderM(StartPos.x, hol.CameraMinX, hol.CameraMaxX);
                            MaxDist2 = IniValuesAdderM(StartPos.y, hol.CameraMinY, hol.CameraMaxY);
                            ChoicePos = i;
                            CameraEmptyFound = true;
                        }
                    }
                }
            }
           

            // Both branches place the camera the same way, at the target plus Heigh_for_Explore
            // with no clamping; only a found limiter changes the bounds.
            if (CameraEmptyFound)
            {
                CameraRoomLimiterScript hol = CameraEmpties[ChoicePos].GetComponent<CameraRoomLimiterScript>();

                this.MinX = hol.CameraMinX;
                this.MaxX = hol.CameraMaxX;
                this.MaxY = hol.CameraMaxY;
                this.MinY = hol.CameraMinY;

                // Clearing the SmoothDamp velocity keeps motion from before the jump from carrying
                // into the first follow step.
                RefSpeeder = Vector3.zero;
                transform.position = new Vector3(StartPos.x, StartPos.y + Heigh_for_Explore, -10);
                SideHolder = 0;
                StartSkipped = true;
            }
            else
            {
                RefSpeeder = Vector3.zero;
                transform.position = new Vector3(StartPos.x, StartPos.y + Heigh_for_Explore, -10);
                SideHolder = 0;
                StartSkipped = true;
            }
            
             
        }

        /// <summary>
        /// Returns the distance from BasePos to the nearer of the two bounds, whichever side it
        /// lies on: base 3 with bounds 0 and 10 gives min(3, 7) = 3, and base 12 gives min(12, 2) =
        /// 2.
        /// </summary>
        float IniValuesAdderM(float BasePos, float MinPos, float MaxPos)
        {
            float point = 0;

            float dir1 = 0;
            float dir2 = 0;

            if(MinPos >= BasePos)
            {
                dir1 = MinPos - BasePos;
            }
            else
            {
                dir1 = BasePos - MinPos;
            }

            if(MaxPos >= BasePos)
            {
                dir2 = MaxPos - BasePos;
            }
            else
            {
                dir2 = BasePos - MaxPos;
            }

            if(dir1 <= dir2)
            {
                point = dir1;
            }
            else
            {
                point = dir2;
            }


            return point;
        }
        #endregion

        /// <summary>
        /// Runs per physics step, so the per-tick lerp fractions and step sizes depend on the fixed
        /// timestep.
        /// </summary>
        void FixedUpdate()

            {


            switch (CurrentStates)
            {
                case CameraStates.FollowingPlayer:

                    // Retried each tick until the player exists; if the frame deadline sets
                    // StartSkipped first, the placement is skipped.
                    if(StartSkipped == false && Trackingtong.PlayerFindingMethod3() != null)
                    {
                        StartSetTargetVectorM();
                       
                    }

                    // Only one reference is filled per tick, so following starts no earlier than
                    // the fourth tick after the player is first found.
                    if (Deeper == null)
                    {
                        // Deeper stays unset until PlayerFindingMethod3 returns the player.
                        if (Trackingtong.PlayerFindingMethod3() != null)
                        {
                            Deeper = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
                        }
                    }
                    else if (PlayerMator == null)
                    {
                        PlayerMator = Trackingtong.PlayerFindingMethod3().GetComponent<tk2dSpriteAnimator>();
                    }
                    else if (Character_Pos == null)
                    {
                        this.Character_Pos = Trackingtong.PlayerFindingMethod3();
                    }
                    else
                    {

                        // Order matters: StaticPlayer feeds OverLookDownMethod inside ShakingM,
                        // and ShakingM sets the TempHeigh and SideHolder that the follow routine
                        // reads in the same tick.
                        PlayerRigidbodyDetectionMethod();
                        ShakingM(true);
                        FollowingPlayerMethod();
                        
                    }
                    break;
                case CameraStates.FollowingOther:
                    // ShakingM returns without changes while Deeper is unset, so shaking here
                    // needs the player to have been cached earlier.
                    ShakingM(true);
                    if (OtherToFollow != null)
                    {
                        FollowingOtherMethod();
                    }
                    break;
                case CameraStates.CutScene:
                    // Outside this one scene the cutscene state leaves the camera alone; inside
                    // it, the heights are reset from their holders every tick.
                    if(Application.loadedLevelName == "Castle Intro Hallway")
                    {
                        Heigh_for_Explore = HeighHolder;
                        HeighForOther = HeighHolder2;
                    }
                    break;
            }

            // The deadline forces StartSkipped even if the placement never happened, so smoothing
            // is not held back forever.
            if (Time.frameCount > FramesHolder)
            {
                StartSkipped = true;
            }

            }

            #endregion

        #region Following Script
        #region Shake Invokating Methods
        /// <summary>
        /// Starts a plain shake with the current BounceCurve: it lifts the y clamp and, if no shake
        /// is running, opens a ShakeTime-long window and seeds TempHeigh with the base height for
        /// the current state. With Time.time = 12 and ShakeTime = 0.5, the window runs to 12.5.
        /// </summary>
        public void MakeShakeM()
        {
            if(Deeper != null)
                {
                // The clamp flags are set even when a running shake prevents the restart, and they
                // stay set until ShakingM clears them after the window.
                IgnoreClampers = true;
                Unlimited = true;
                if (SpecialShake)
                {
                    SpecialShake = !SpecialShake;
                }
                    // A shake requested while one is still running does not restart or extend it.
                    if (MaxTime < Time.time)
                    {
                        if (CurrentStates == CameraStates.FollowingPlayer)
                        {
                            if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                            {
                                TempHeigh = Heigh_for_Explore;
                            }
                            else if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                            {
                                TempHeigh = Heigh_for_Combat;
                            }
                            else
                            {
                                TempHeigh = HeighForOther;
                            }
                        }
                        else
                        {
                            TempHeigh = HeighForOther;
                        }
                        StartTime = Time.time;
                        MaxTime = StartTime + ShakeTime;
                    }
                }
            }

        /// <summary>
        /// True only when the player is in the Other state with DelegateOtherToInteract set, which
        /// makes FollowingPlayerMethod use the interacting follow.
        /// </summary>
        bool CheckSpecialOtherFollowM()
        {
            bool checker1 = false;
            if (Deeper.Over_State == Explore_Movement.Player_States.Other)
            {
                checker1 = Deeper.DelegateOtherToInteract;
            }

            return checker1;
        }

        /// <summary>
        /// Same as the parameterless overload, but the caller decides IgnoreClampers and Deeper is
        /// read without a null check, so when following the player it must already be cached.
        /// </summary>
        public void MakeShakeM(bool IgnoreClamps)
        {
            IgnoreClampers = IgnoreClamps;
            Unlimited = true;
            if (SpecialShake)
            {
                SpecialShake = !SpecialShake;
            }
            if (MaxTime < Time.time)
            {
                if (CurrentStates == CameraStates.FollowingPlayer)
                {
                    if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        TempHeigh = Heigh_for_Explore;
                    }
                    else if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        TempHeigh = Heigh_for_Combat;
                    }
                    else
                    {
                        TempHeigh = HeighForOther;
                    }
                }
                else
                {
                    TempHeigh = HeighForOther;
                }
                StartTime = Time.time;
                MaxTime = StartTime + ShakeTime;
            }
        }

        /// <summary>
        /// Plays a one-off curve: the current BounceCurve and ShakeOffset are saved into
        /// NormalCurve and NormalOffset, and ShakingM or StopTheShakeM puts them back once the
        /// window is over. TempHeigh is not seeded here.
        /// </summary>
        public void MakeShakeM(float CustomOffset, float CustomTime, AnimationCurve Curver)
        {
            IgnoreClampers = true;
            Unlimited = true;
            if (SpecialShake)
            {
                SpecialShake = !SpecialShake;
            }
            // Saving only when no window is open keeps a running custom curve from being stored as
            // the normal one.
            if (MaxTime < Time.time)
            {
                
                NormalCurve = BounceCurve;
                NormalOffset = ShakeOffset;

                BounceCurve = Curver;
                ShakeOffset = CustomOffset;
               
                StartTime = Time.time;
                MaxTime = StartTime + CustomTime;
            }
        }

        /// <summary>
        /// Plain shake with a caller-chosen length instead of ShakeTime.
        /// </summary>
        public void MakeShakeM(float CustomTime)
        {
            IgnoreClampers = true;
            Unlimited = true;
            if (SpecialShake)
            {
                SpecialShake = !SpecialShake;
            }
            if (MaxTime < Time.time)
            {
                if (CurrentStates == CameraStates.FollowingPlayer)
                {
                    if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        TempHeigh = Heigh_for_Explore;
                    }
                    else if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                    {
                        TempHeigh = Heigh_for_Combat;
                    }
                    else
                    {
                        TempHeigh = HeighForOther;
                    }
                }
                else
                {
                    TempHeigh = HeighForOther;
                }
                StartTime = Time.time;
                MaxTime = StartTime + CustomTime;
            }
        }

        /// <summary>
        /// Custom-curve shake where the caller also decides IgnoreClampers.
        /// </summary>
        public void MakeShakeM(bool IgnoreClamps,float CustomOffset, float CustomTime, AnimationCurve Curver)
        {
            IgnoreClampers = IgnoreClamps;
            Unlimited = true;
            if (SpecialShake)
            {
                SpecialShake = !SpecialShake;
            }
            if (MaxTime < Time.time)
            {

                NormalCurve = BounceCurve;
                NormalOffset = ShakeOffset;

                BounceCurve = Curver;
                ShakeOffset = CustomOffset;
                
                StartTime = Time.time;
                MaxTime = StartTime + CustomTime;
            }
        }

        /// <summary>
        /// Starts a dialog shake that moves both axes through the dialog curves; IgnoreClampers is
        /// left as it is, so y stays clamped unless something else lifted the clamp.
        /// </summary>
        public void DialogShakeM()
        {
            Unlimited = true;
            if (!SpecialShake)
            {
                SpecialShake = !SpecialShake;
            }
            if (MaxTime < Time.time)
            {
               
                // Remembers the explore height so ShakingM can hold it while the player is
                // interacting after the shake.
                DIalogShakeHolder = Heigh_for_Explore;
                StartTime = Time.time;
                MaxTime = StartTime + DialogShakeTime;
            }
        }

        /// <summary>
        /// Returns the unscaled DialogCurveX value at the current shake progress, or 0 once the
        /// window has ended; with a window of 10..11 and Time.time 10.25 it returns DialogCurveX at
        /// 0.25. It reads the shared window, so it also returns values during plain shakes.
        /// </summary>
        public float ReturnDialogShakeX()
        {
            float tuggar = 0;
            if (Time.time <= MaxTime)
            {
                tuggar = DialogCurveX.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time));
            }
            
           
            return tuggar;
        }
        /// <summary>
        /// Y counterpart of ReturnDialogShakeX, with the same window and no scaling.
        /// </summary>
        public float ReturnDialogShakeY()
        {
            float tuggar = 0;

            if (Time.time <= MaxTime)
            {
                tuggar = DialogCurveY.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time));
            }
            
           

            return tuggar;
        }

        /// <summary>
        /// Sets TempHeigh and SideHolder for this tick. During a window it adds the curve offset to
        /// the base height for the state. Afterwards it restores clamps, curves and heights and,
        /// for player states other than fighting and interacting, hands TempHeigh to
        /// OverLookDownMethod.
        /// </summary>
        void ShakingM(bool CanShake)
        {

            if (Deeper != null)
            {
               
                if (CanShake == false)
                {
                    Heigh_for_Explore = HeighHolder;
                    IgnoreClampers = false;
                    return;
                }
                else if (CanShake == true)
                {
                    if ((Time.time < MaxTime))
                    {


                        // Shake progress, from 0 at StartTime to 1 at MaxTime.
                        float moveVal = Mathf.InverseLerp(StartTime, MaxTime, Time.time);
                        float SideShaker = 0;

                        if (SpecialShake == false)
                        {
                            // Example: ShakeOffset 0.2, a curve value of 1 and an explore height
                            // of 0.8 give TempHeigh 1.0. The early returns skip the rest of the
                            // method, so OverLookDownMethod cannot override the shake.
                            moveVal = ShakeOffset * BounceCurve.Evaluate(moveVal);
                            if (CurrentStates == CameraStates.FollowingPlayer)
                            {
                                if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                                {
                                    TempHeigh = Heigh_for_Combat + moveVal;
                                    return;
                                }
                                else
                                {
                                    TempHeigh = Heigh_for_Explore + moveVal;
                                    return;
                                }
                            }
                            else
                            {
                                TempHeigh = HeighForOther + moveVal;
                                return;
                            }
                        }
                        else if (SpecialShake == true)
                        {
                            // Both axes use DialogShakeOffset; the X part goes into SideHolder,
                            // which TargetClamperM adds to the target's x.
                            moveVal = DialogShakeOffset * DialogCurveY.Evaluate(moveVal);
                            SideShaker = DialogShakeOffset * DialogCurveX.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time));

                            if (CurrentStates == CameraStates.FollowingPlayer)
                            {
                                if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                                {
                                    TempHeigh = Heigh_for_Combat + moveVal;
                                }
                                else if (TempHeigh - moveVal >= TempHeigh - ShakeOffset && TempHeigh + moveVal <= TempHeigh + ShakeOffset)
                                {

                                    TempHeigh = Heigh_for_Explore + moveVal;
                                }
                            }
                            else
                            {
                                if (TempHeigh - moveVal >= TempHeigh - ShakeOffset && TempHeigh + moveVal <= TempHeigh + ShakeOffset)
                                {
                                    // Uses the saved resting value HeighHolder2 rather than
                                    // HeighForOther.
                                    TempHeigh = HeighHolder2 + moveVal;
                                }
                            }

                            SideHolder = SideShaker;
                        }

                        return;
                    }
                    else
                    {
                        // Once the window is over, clamping comes back unless the player is
                        // fighting.
                        if (Unlimited)
                        {
                            if (Deeper.Over_State != Explore_Movement.Player_States.Fighting)
                            {
                                IgnoreClampers = false;
                                Unlimited = false;
                            }
                        }
                        // A NormalOffset of 0 means no custom curve was saved, so nothing is
                        // restored.
                        if (BounceCurve != NormalCurve && NormalOffset != 0)
                        {
                            ShakeOffset = NormalOffset;
                            BounceCurve = NormalCurve;
                        }

                        // Settled heights: fighting uses Heigh_for_Combat, interacting holds the
                        // height DialogShakeM saved, and other player states restore the resting
                        // heights and let OverLookDownMethod choose TempHeigh.
                        if (CurrentStates == CameraStates.FollowingPlayer)
                        {
                            if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                            {
                                TempHeigh = Heigh_for_Combat;
                                SideHolder = 0;
                            }
                            else if (Deeper.Over_State == Explore_Movement.Player_States.Interacting)
                            {
                                TempHeigh = DIalogShakeHolder;
                                SideHolder = 0;
                            }
                            else
                            {
                                Heigh_for_Explore = HeighHolder;
                                HeighForOther = HeighHolder2;
                                SideHolder = 0;
                                OverLookDownMethod();
                            }
                        }
                        else
                        {

                            Heigh_for_Explore = HeighHolder;
                            HeighForOther = HeighHolder2;
                            TempHeigh = HeighForOther;
                            SideHolder = 0;
                        }

                        // Fights keep y unclamped after every window.
                        if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                        {
                            IgnoreClampers = true;
                        }
                    }



                }
            }

            }

        /// <summary>
        /// Ends any running shake at once by moving MaxTime to now, so the next ShakingM tick takes
        /// the settled path; curves and resting heights are restored here. Deeper must be cached
        /// when following the player.
        /// </summary>
        public void StopTheShakeM()
        {
            if (BounceCurve != NormalCurve && NormalOffset != 0)
            {
                ShakeOffset = NormalOffset;
                BounceCurve = NormalCurve;
            }

            if (CurrentStates == CameraStates.FollowingPlayer)
            {
                if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
                {
                    TempHeigh = Heigh_for_Combat;
                }
                else
                {
                    Heigh_for_Explore = HeighHolder;
                    HeighForOther = HeighHolder2;
                }
            }
            else
            {
                
                Heigh_for_Explore = HeighHolder;
                HeighForOther = HeighHolder2;
            }

            

            MaxTime = Time.time;
        }

        /// <summary>
        /// Chooses TempHeigh outside shake windows. With HoldType false, it drops to ExploreJump
        /// while either named jump-down animation plays. With HoldType true, vertical input looks
        /// up or down while exploring.
        /// </summary>
        void OverLookDownMethod()
        {
            
            if (MaxTime < Time.time)
            {
               
                if (HoldType== false)
                {
                    
                    if (PlayerMator.IsPlaying("R Jump D") || PlayerMator.IsPlaying("L Jump D"))
                    {
                        TempHeigh = ExploreJump;
                        
                    }
                    else
                    {
                        TempHeigh = Heigh_for_Explore;
                    }
                    
                    
                }
                else if(HoldType == true)
                {
                    switch (Deeper.CurrentInput)
                    {
                        case Explore_Movement.InputType.MouseAndKey:
                            if (Deeper.Over_State == Explore_Movement.Player_States.Exploring && !Character_Pos.GetComponent<GameOverPlayerScript>().enabled)
                            {
                                // Input between -0.5 and 0.5 counts as neutral and resets to the
                                // explore height before the look checks below.
                                if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= -0.5f && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= 0.5f)
                                {
                                    TempHeigh = Heigh_for_Explore;
                                }

                                // Looking needs the player standing still on the ground with no
                                // shake running, plus a zoom below 1.3 for each direction; when
                                // any of the first three fails, TempHeigh returns to the explore
                                // height.
                                if (StaticPlayer == true && Time.time > MaxTime && Deeper.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                {
                                    // Looking down steps TempHeigh by DownSpeed until it reaches
                                    // ExploreJump; a step may pass it, and the next tick snaps to
                                    // it. Going from 0.8 down to -0.3 at a DownSpeed of 0.05 takes
                                    // 22 ticks.
                                    if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f && Explore_Distance < 1.3f)
                                    {
                                        if (TempHeigh > ExploreJump)
                                        {
                                            TempHeigh = TempHeigh - DownSpeed;
                                        }
                                        else
                                        {
                                            TempHeigh = ExploreJump;
                                        }
                                    }
                                    if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > 0.5f && Explore_Distance < 1.3f)
                                    {
                                        // The look-up ceiling is Heigh_for_Explore minus
                                        // ExploreJump divided by 0.6: with 0.8 and -0.3 it is 0.8
                                        // + 0.5 = 1.3.
                                        if (TempHeigh < Heigh_for_Explore + ((ExploreJump * -1) / 0.6f))
                                        {
                                            TempHeigh = TempHeigh + DownSpeed;
                                        }
                                        else
                                        {
                                            TempHeigh = Heigh_for_Explore + ((ExploreJump * -1) / 0.6f);
                                        }
                                    }
                                }
                                else
                                {
                                    TempHeigh = Heigh_for_Explore;
                                }

                            }
                            else if (Deeper.Over_State == Explore_Movement.Player_States.Climbing && !Character_Pos.GetComponent<GameOverPlayerScript>().enabled)
                            {
                                TempHeigh = Heigh_for_Explore;
                            }
                            break;
                        // Same rules for PcController input; any other input type leaves TempHeigh
                        // as it was.
                        case Explore_Movement.InputType.PcController:
                            if (Deeper.Over_State == Explore_Movement.Player_States.Exploring && !Character_Pos.GetComponent<GameOverPlayerScript>().enabled)
                            {
                                if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y >= -0.5f && NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y <= 0.5f)
                                {
                                    TempHeigh = Heigh_for_Explore;
                                }

                                if (StaticPlayer == true && Time.time > MaxTime && Deeper.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                {
                                    if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y < -0.5f && Explore_Distance < 1.3f)
                                    {
                                        if (TempHeigh > ExploreJump)
                                        {
                                            TempHeigh = TempHeigh - DownSpeed;
                                        }
                                        else
                                        {
                                            TempHeigh = ExploreJump;
                                        }
                                    }
                                    if (NewInputListenerTaltezoScr.Instance.PrimaryInputVector.y > 0.5f && Explore_Distance < 1.3f)
                                    {
                                        if (TempHeigh < Heigh_for_Explore + ((ExploreJump * -1) / 0.6f))
                                        {
                                            TempHeigh = TempHeigh + DownSpeed;
                                        }
                                        else
                                        {
                                            TempHeigh = Heigh_for_Explore + ((ExploreJump * -1) / 0.6f);
                                        }
                                    }
                                }
                                else
                                {
                                    TempHeigh = Heigh_for_Explore;
                                    
                                }

                            }
                            else if (Deeper.Over_State == Explore_Movement.Player_States.Climbing && !Character_Pos.GetComponent<GameOverPlayerScript>().enabled)
                            {
                                TempHeigh = Heigh_for_Explore;
                            }
                            break;
                    }
                    
                }

            }
            



           
        }
           
#endregion
        /// <summary>
        /// With NonStatic false, the camera snaps straight to the player plus TempHeigh, always
        /// clamped and without SideHolder; otherwise the player's state picks a follow routine.
        /// States not listed leave the position unchanged, and the zoom update runs either way.
        /// </summary>
        void FollowingPlayerMethod()
        {

            if (!NonStatic)
            {
                this.transform.position = new Vector3(Mathf.Clamp(Character_Pos.transform.position.x, MinX, MaxX), Mathf.Clamp(Character_Pos.transform.position.y + TempHeigh, MinY, MaxY), -10);
                
            }


            if (NonStatic)
            {
                switch (Deeper.Over_State)
                {
                    case Explore_Movement.Player_States.Exploring:
                        NormalFollowM();
                        break;
                    case Explore_Movement.Player_States.Fighting:
                        FightFollowM();
                        break;
                    case Explore_Movement.Player_States.Climbing:
                        NormalFollowM();
                        break;
                    case Explore_Movement.Player_States.Dead:
                        NormalFollowM();
                        break;
                    case Explore_Movement.Player_States.FacePlanting:
                        NormalFollowM();
                        break;
                    case Explore_Movement.Player_States.Interacting:
                        InteractingFollowM();
                        break;
                    case Explore_Movement.Player_States.LavaBoarding:
                        LavaboardingFollowM();
                        break;
                    case Explore_Movement.Player_States.LavaBoardingDamage:
                        LavaboardingFollowM();
                        break;
                    case Explore_Movement.Player_States.LooseLess:
                        NormalFollowM();
                        break;
                    // The Other state uses the interacting follow only when the player delegates
                    // it; see CheckSpecialOtherFollowM.
                    case Explore_Movement.Player_States.Other:
                        if (CheckSpecialOtherFollowM())
                        {
                            InteractingFollowM();
                        }
                        else
                        {
                            NormalFollowM();
                        }
                        break;
                    // Paused reuses the interacting follow, so while paused the camera moves only
                    // under the conditions InteractingFollowM allows.
                    case Explore_Movement.Player_States.Paused:
                        InteractingFollowM();
                        break;
                    case Explore_Movement.Player_States.Spawning:
                        NormalFollowM();
                        break;
                    case Explore_Movement.Player_States.Teleporting:
                        NormalFollowM();
                        break;
                    case Explore_Movement.Player_States.Tossed:
                        NormalFollowM();
                        break;
                }
            }
            FollowResizerM();
        }

        /// <summary>
        /// Lerps the orthographic size toward the target for the player's state; states not listed
        /// keep the current size, and AllZooming uses Explore_Distance in every state. Example:
        /// size 1.0, Combat_Distance 0.52 and FightZoomSpeed 0.1 give 0.952 after one tick.
        /// </summary>
        void FollowResizerM()
        {
            
            
            float Zoomy = this.GetComponent<Camera>().orthographicSize;

            if (AllZooming) {
                Zoomy = Mathf.Lerp(Zoomy, Explore_Distance, ZoomSpeed);
            }
            else { 

            switch (Deeper.Over_State)
            {
                case Explore_Movement.Player_States.Exploring:
                    Zoomy = Mathf.Lerp(Zoomy, Explore_Distance, ZoomSpeed);
                    break;
                case Explore_Movement.Player_States.Fighting:
                    Zoomy = Mathf.Lerp(Zoomy, Combat_Distance, FightZoomSpeed);  
                    break;
                case Explore_Movement.Player_States.LavaBoarding:
                    Zoomy = Mathf.Lerp(Zoomy, Explore_Distance, ZoomSpeed);
                    break;
                
            }
            }

            this.GetComponent<Camera>().orthographicSize = Zoomy;


        }



        /// <summary>
        /// The look-ahead starts at 0.4 units, with the up part flipped when skating right, then is
        /// scaled by the stick input. The clamp keeps the side offset in front of the direction of travel.
        /// </summary>
        void LavaboardingFollowM()
        {
            // Lava boarding is not a fight, so the fight latch and IgnoreClampers are released.
            MakeFightSetterM(false);
            float VertiMultSideAdder = 0.4f;
            float VertiMultUpAdder = 0.4f;
            if(Deeper.SkateDirection == Explore_Movement.SkatingDirections.GoingRight)
            {
                VertiMultSideAdder = VertiMultSideAdder * -1;
                VertiMultUpAdder = VertiMultUpAdder * -1;
            }

            switch (Deeper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if(Deeper.SkateDirection == Explore_Movement.SkatingDirections.GoingLeft)
                    {
                        // With no horizontal input, going left gives 0.4 × clamp(-0.4) = -0.16 and
                        // going right gives -(-0.4) × clamp(0.4) = 0.16, so the target sits 0.16
                        // to the left going left and to the right going right. Vertical input y
                        // gives 0.4·y going left and -0.4·y going right.
                        VertiMultSideAdder = VertiMultSideAdder * Mathf.Clamp((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x) - 0.4f, -1.4f, 0.2f);
                        VertiMultUpAdder = VertiMultUpAdder * NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;
                    }
                    else if (Deeper.SkateDirection == Explore_Movement.SkatingDirections.GoingRight)
                    {
                        VertiMultSideAdder = -VertiMultSideAdder * Mathf.Clamp((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x) + 0.4f, -0.2f, 1.4f);
                        VertiMultUpAdder = VertiMultUpAdder * NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (Deeper.SkateDirection == Explore_Movement.SkatingDirections.GoingLeft)
                    {
                        VertiMultSideAdder = VertiMultSideAdder * Mathf.Clamp((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x) - 0.4f, -1.4f, 0.2f);
                        VertiMultUpAdder = VertiMultUpAdder * NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;
                    }
                    else if (Deeper.SkateDirection == Explore_Movement.SkatingDirections.GoingRight)
                    {
                        VertiMultSideAdder = -VertiMultSideAdder * Mathf.Clamp((NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().x) + 0.4f, -0.2f, 1.4f);
                        VertiMultUpAdder = VertiMultUpAdder * NewInputListenerTaltezoScr.Instance.RetrieveDirectionalInputFromBothM().y;
                    }
                    break;
            }




            // rotation.z is the quaternion's z component, not an angle. The up offset is adjusted
            // first, and the side offset then uses the adjusted up value: qz 0.1 gives a factor of
            // about 0.2, so side -0.16 and up 0 become up ≈ -0.032 and side ≈ -0.166.
            if (Deeper.transform.rotation.z != 0)
            {
                VertiMultUpAdder += (VertiMultSideAdder * Mathf.Atan(Deeper.transform.rotation.z) * 2);
                VertiMultSideAdder += (VertiMultUpAdder * Mathf.Atan(Deeper.transform.rotation.z) * 2);
            }

            // This target is clamped directly, ignoring IgnoreClampers and SideHolder.
            Vector3 SpedVector = new Vector3(Mathf.Clamp(Character_Pos.transform.position.x + VertiMultSideAdder, MinX, MaxX),
            Mathf.Clamp(Character_Pos.transform.position.y + TempHeigh + VertiMultUpAdder, MinY, MaxY), -10);

            // Until StartSkipped is set, the camera stays put during lava boarding.
            if(StartSkipped)
            {
                transform.position = Vector3.SmoothDamp(transform.position, SpedVector, ref RefSpeeder, UniversaliaSpeed);
            }

              
        }

        /// <summary>
        /// During interactions, the camera follows only while a shake is settling or while the
        /// player is actually interacting. A dialog shake keeps steering the camera until its y
        /// settles within MoveReduxOffset of the height it is steered to, and then clears SpecialShake.
        /// </summary>
        void InteractingFollowM()
        {
            // Interacting is not a fight, so the fight latch and IgnoreClampers are released.
            MakeFightSetterM(false);


            if (FollowInteracting == false)
            {
                if (Time.time <= MaxTime)
                {
                    if (SpecialShake == false)
                    {
                        // The two checks together send any tick whose y differs from the clamped
                        // player y plus Heigh_for_Combat to GoToFollowpos2M. That method steers to
                        // TempHeigh instead, and it smooths without the start-up gates of
                        // GoToFollowposM.
                        if (this.transform.position.y < Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
                        {
                            GoToFollowpos2M(Character_Pos.transform.position);
                            return;
                        }

                        if (this.transform.position.y > Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
                        {
                            GoToFollowpos2M(Character_Pos.transform.position);
                            return;
                        }
                    }
                    else
                    {
                        // During a dialog shake window, the start-up-gated GoToFollowposM does the
                        // following.
                        GoToFollowposM(Character_Pos.transform.position);
                        return;
                    }

                }
                else
                {
                    // After the window, a dialog shake keeps steering the camera until
                    // DialogShakeSettledM reports it settled.
                    if (SpecialShake)
                    {
                        if (DialogShakeSettledM())
                        {
                            SpecialShake = false;
                        }

                        if (this.transform.position.y < Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
                        {
                            GoToFollowpos2M(Character_Pos.transform.position);
                            return;
                        }

                        if (this.transform.position.y > Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
                        {
                            GoToFollowpos2M(Character_Pos.transform.position);
                            return;
                        }

                        // Reached only when y equals that height exactly, which also ends the
                        // dialog shake.
                        SpecialShake = false;
                    }
                    else
                    {
                        // In NullHolding the camera holds its position.
                        if (Deeper.InteractState != Explore_Movement.InteractingStates.NullHolding)
                        {
                            GoToFollowposM(Character_Pos.transform.position);
                        }

                    }
                }
            }
            else
            {

                // Same settling as above, without waiting for the shake window to end.
                if (SpecialShake)
                {
                    if (DialogShakeSettledM())
                    {
                        SpecialShake = false;
                    }

                    if (this.transform.position.y < Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
                    {
                        GoToFollowpos2M(Character_Pos.transform.position);
                        return;
                    }

                    if (this.transform.position.y > Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
                    {
                        GoToFollowpos2M(Character_Pos.transform.position);
                        return;
                    }

                    SpecialShake = false;
                }
                else
                {
                    if (Deeper.InteractState != Explore_Movement.InteractingStates.NullHolding)
                    {
                        GoToFollowposM(Character_Pos.transform.position);
                    }
                }

            }





        }

        /// <summary>
        /// True once the shake time is over and the camera's y is within MoveReduxOffset of the
        /// height GoToFollowpos2M steers to.
        /// </summary>
        private bool DialogShakeSettledM()
        {
            Vector3 DialogTarget = Character_Pos.transform.position;
            // TargetClamperM adds SideHolder and follows IgnoreClampers, so this matches the
            // target GoToFollowpos2M uses outside the chute case.
            TargetClamperM(ref DialogTarget, TempHeigh);
            return Time.time > MaxTime && Mathf.Abs(this.transform.position.y - DialogTarget.y) <= MoveReduxOffset;
        }

        void NormalFollowM()
        {
            MakeFightSetterM(false);
           
            
          
            if (CurrentStates != CameraStates.FollowingPlayer)
            {
                CurrentStates = CameraStates.FollowingPlayer;
            }

            GoToFollowposM(Character_Pos.transform.position);

        } 

        
        void FightFollowM()
        {
            // Without a TouchedEnemy the camera holds still during a fight; a boss component is
            // checked only when no EnemyHealthPointsScript is present.
            if (Deeper.TouchedEnemy != null)
            {

                Vector3 NewCameraPos= new Vector3();

                if(Deeper.TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                {
                    EnemyHealthPointsScript Copier = Deeper.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
                    FightModeAndValsMakerM(Copier);
                }
                else if(Deeper.TouchedEnemy.GetComponent<BossHealthPointsScript>())
                {
                    BossHealthPointsScript Copier = Deeper.TouchedEnemy.GetComponent<BossHealthPointsScript>();
                    FightModeAndValsMakerM(Copier);
                }
                

                // GoToFollowposM then eases toward this target and adds TempHeigh, which ShakingM
                // sets from Heigh_for_Combat while fighting.
                switch (CurrFightMode)

                {
                    case FightCameraModes.InBetween:
                        NewCameraPos = InBettweenMakerM(Deeper.TouchedEnemy);
                        break;
                    case FightCameraModes.OffsetBased:
                        NewCameraPos = OffsetFightMakerM();
                        break;

                }

                GoToFollowposM(NewCameraPos);
            }
            
        }


        /// <summary>
        /// Runs the fight setup once per fight: enables the combat start effect and the damage
        /// highlighter (restarting a finished highlighter), then copies the entry matching the
        /// enemy type. If several entries match, the last one wins; if none matches, the latch
        /// stays unset and this setup repeats every tick.
        /// </summary>
        void FightModeAndValsMakerM(EnemyHealthPointsScript EnemHealth)
        {
            if (!SettedFightVals)
            {
                if(this.GetComponent<CombatStarterEffectScr>() && GetComponent<CombatStarterEffectScr>().enabled == false)
                {
                    GetComponent<CombatStarterEffectScr>().enabled = true;
                }

                if(this.GetComponent<CombatDamageHighlighterSCr>())
                {
                   if(GetComponent<CombatDamageHighlighterSCr>().enabled == false)
                    {
                        GetComponent<CombatDamageHighlighterSCr>().enabled = true;
                    }
                   else if(GetComponent<CombatDamageHighlighterSCr>().CurrState == CombatDamageHighlighterSCr.Staters.Done)
                    {
                        GetComponent<CombatDamageHighlighterSCr>().CurrState = CombatDamageHighlighterSCr.Staters.Hidding;
                    }
                }
               
                for (int i = 0; i < EnemiesCameraVals.Count; i++)
                {
                    if (EnemHealth.TypeOfEnemy == EnemiesCameraVals[i].EnemyType)
                    {
                        Deeper.BattleEndDistance = EnemiesCameraVals[i].CombatLeaveDistance;
                        Combat_Distance = EnemiesCameraVals[i].CameraSizer;
                        Heigh_for_Combat = EnemiesCameraVals[i].CameraHeighter;
                        CurrFightMode = EnemiesCameraVals[i].FightMode;

                        OffsetHolder = EnemiesCameraVals[i].PlayerOffset;
                        // Sets SettedFightVals and IgnoreClampers together; the next non-fight
                        // follow routine clears both.
                        MakeFightSetterM(true);
                    }
                }
               
            }
        }

        /// <summary>
        /// Boss counterpart; it does not set BattleEndDistance, and through BossFightSetted it
        /// enables the combat start effect at most once per component lifetime.
        /// </summary>
        void FightModeAndValsMakerM(BossHealthPointsScript EnemHealth)
        {
            if (!SettedFightVals)
            {
                if (this.GetComponent<CombatStarterEffectScr>() && BossFightSetted == false && GetComponent<CombatStarterEffectScr>().enabled == false)
                {
                    GetComponent<CombatStarterEffectScr>().enabled = true;
                    BossFightSetted = true;
                }

                if (this.GetComponent<CombatDamageHighlighterSCr>())
                {
                    if (GetComponent<CombatDamageHighlighterSCr>().enabled == false)
                    {
                        GetComponent<CombatDamageHighlighterSCr>().enabled = true;
                    }
                    else if (GetComponent<CombatDamageHighlighterSCr>().CurrState == CombatDamageHighlighterSCr.Staters.Done)
                    {
                        GetComponent<CombatDamageHighlighterSCr>().CurrState = CombatDamageHighlighterSCr.Staters.Hidding;
                    }
                }
                for (int i = 0; i < BossCameraVals.Count; i++)
                {
                    if (EnemHealth.Boss == BossCameraVals[i].BossType)
                    {
                        Combat_Distance = BossCameraVals[i].CameraSizer;
                        Heigh_for_Combat = BossCameraVals[i].CameraHeighter;
                        CurrFightMode = BossCameraVals[i].FightMode;
                        OffsetHolder = BossCameraVals[i].PlayerOffset;
                        MakeFightSetterM(true);
                    }
                }
                
            }
        }
       
       

        /// <summary>
        /// Builds the target by adding the height offset and clamping, then eases the camera to it
        /// once start-up is done. Before StartLimited it may snap instead, and between StartLimited
        /// and StartSkipped it does nothing.
        /// </summary>
        void GoToFollowposM(Vector3 TargetPoooser)
        {
            if (CurrentStates == CameraStates.FollowingPlayer)
            {
                if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                {

                    tk2dSpriteAnimator PlayMator = Deeper.GetComponent<tk2dSpriteAnimator>();

                    if (Deeper.Exp_State == Explore_Movement.Exploring_States.Airborne && Deeper.ChuteRelease && !Deeper.IsHero)
                    {
                        if (PlayMator.IsPlaying(Deeper.Anims[86].Text) || PlayMator.IsPlaying(Deeper.Anims[87].Text))
                        {
                            // While either animation at Deeper.Anims indices 86 and 87 plays after
                            // ChuteRelease, the height is negated, scaled, and used only if it
                            // lies in (-0.5, 0]. TempHeigh 0.8 with multiplier 0.5 gives -0.4,
                            // which is used; multiplier 1 gives -0.8, which falls back to
                            // TempHeigh.
                            float ChuteHeigh = -(TempHeigh * ChuteHeighMult);

                            if (ChuteHeigh <= 0 && ChuteHeigh > MaxDowner)
                            {
                                TargetClamperM(ref TargetPoooser, ChuteHeigh);
                            }
                            else
                            {
                                TargetClamperM(ref TargetPoooser, TempHeigh);
                            }

                        }
                        else
                        {
                            TargetClamperM(ref TargetPoooser, TempHeigh);
                        }
                    }
                    else
                    {

                        TargetClamperM(ref TargetPoooser, TempHeigh);
                    }
                   

                }
                else
                {

                    TargetClamperM(ref TargetPoooser, TempHeigh);
                }
                
                
            }
            
            else
            {
                TargetClamperM(ref TargetPoooser, TempHeigh);
            }

            // Example with MoveReduxOffset 0.05: a camera at (1.03, 2.00) with target (1.00, 2.04)
            // is inside the dead zone and is not moved; RefSpeeder keeps its last velocity for the
            // next move.
            if(this.transform.position.x >= TargetPoooser.x - MoveReduxOffset && this.transform.position.x <= TargetPoooser.x + MoveReduxOffset
                && this.transform.position.y >= TargetPoooser.y - MoveReduxOffset && this.transform.position.y <= TargetPoooser.y + MoveReduxOffset)
            {
                return;
            }
            
            if (StartLimited)
            {

                if (StartSkipped)
                {


                    if (Deeper != null)
                    {
                        if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            
                            // While exploring, RefSpeeder is combined with (1, 1.065, 1) through
                            // Vector3MultiplierM before each SmoothDamp.
                            Vector3 DampsetterX = new Vector3(1, 1.065f, 1);
                            RefSpeeder = Trackingtong.Vector3MultiplierM(RefSpeeder, DampsetterX);
                        }
                    }


                    if (CurrentStates == CameraStates.FollowingPlayer)
                    {
                        if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            // Farther than JitterDistance the speed is uncapped; closer in,
                            // SmoothDamp's maxSpeed limits it to 1.115 units per second.
                            if (Vector3.Distance(transform.position, TargetPoooser) > JitterDistance)
                            {
                                transform.position = Vector3.SmoothDamp(transform.position, TargetPoooser, ref RefSpeeder, UniversaliaSpeed);
                            }
                            else
                            {
                                transform.position = Vector3.SmoothDamp(transform.position, TargetPoooser, ref RefSpeeder, UniversaliaSpeed, 1.115f);
                            }
                        }
                        else
                        {
                            transform.position = Vector3.SmoothDamp(transform.position, TargetPoooser, ref RefSpeeder, UniversaliaSpeed);
                            
                        }


                    }
                    else
                    {
                        transform.position = Vector3.SmoothDamp(transform.position, TargetPoooser, ref RefSpeeder, UniversaliaSpeed);
                    }

                }

            }
            else
            {
                // Runs until StartLimited is set: on the first call whose bounds differ from the
                // values captured in Awake, or once the frame count passes FramesHolder. Each bound
                // is compared against the slot it was captured into. While this
                // branch runs, no smoothing is applied.
                if(MinX != StartSets.x || MaxX != StartSets.y || MinY != StartSets.z || MaxY != StartSets.w)
                {
                    Vector3 ScriptentVect = TargetPoooser;
                    // The target already carries the follow height, so it is only clamped again
                    // here and no further height is added.
                    TargetClamperM(ref ScriptentVect, 0);

                    ScriptentVect = new Vector3(ScriptentVect.x, ScriptentVect.y,TargetPoooser.z);

                    // Only a distance of more than 0.4 units is snapped; a smaller one leaves the
                    // camera where it is.
                    if(Vector3.Distance(this.transform.position, ScriptentVect) > ((Application.loadedLevelName == "Road to Graveyard 2") ? 0.4f : 0.4f))
                    {
                        this.transform.position = ScriptentVect;
                    }
                   
                    StartLimited = true;
                }

                if(Time.frameCount > FramesHolder)
                {
                    StartLimited = true;
                }
            }


        }

        /// <summary>
        /// Same target and dead zone as GoToFollowposM, but it always smooths, with no start-up
        /// gates, vertical velocity factor or speed cap.
        /// </summary>
        void GoToFollowpos2M(Vector3 TargetPoooser)
        {
            if (CurrentStates == CameraStates.FollowingPlayer)
            {
                if (Deeper.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    
                    tk2dSpriteAnimator PlayMator = Deeper.GetComponent<tk2dSpriteAnimator>();

                    if (Deeper.Exp_State == Explore_Movement.Exploring_States.Airborne && Deeper.ChuteRelease && !Deeper.IsHero)
                    {
                        if (PlayMator.IsPlaying(Deeper.Anims[86].Text) || PlayMator.IsPlaying(Deeper.Anims[87].Text))
                        {
                            float ChuteHeigh = -(TempHeigh * ChuteHeighMult);

                            if(ChuteHeigh <= 0 && ChuteHeigh > MaxDowner)
                            {
                                TargetClamperM(ref TargetPoooser, ChuteHeigh);
                            }
                            else
                            {
                                TargetClamperM(ref TargetPoooser, TempHeigh);
                            }
                           
                        }
                        else
                        {
                            TargetClamperM(ref TargetPoooser, TempHeigh);
                        }
                    }
                    else
                    {
                        TargetClamperM(ref TargetPoooser, TempHeigh);
                    }


                }
                else
                {
                    
                    TargetClamperM(ref TargetPoooser, TempHeigh);
                }


            }

            else
            {
                TargetClamperM(ref TargetPoooser, TempHeigh);
            }

            if (this.transform.position.x >= TargetPoooser.x - MoveReduxOffset && this.transform.position.x <= TargetPoooser.x + MoveReduxOffset
                && this.transform.position.y >= TargetPoooser.y - MoveReduxOffset && this.transform.position.y <= TargetPoooser.y + MoveReduxOffset)
            {
                return;
            }
           

            
                    transform.position = Vector3.SmoothDamp(transform.position, TargetPoooser, ref RefSpeeder, UniversaliaSpeed);
                    
        }

        /// <summary>
        /// Adds SideHolder to x and AdderY to y, forces z to -10 and clamps to the bounds; with
        /// IgnoreClampers only x is clamped. Example: base (5, 2), SideHolder 0.1, AdderY 0.8 and
        /// bounds x 0..4, y 0..2.5 give (4, 2.5), or (4, 2.8) when IgnoreClampers is set.
        /// </summary>
        void TargetClamperM(ref Vector3 Base, float AdderY)
        {
            if (IgnoreClampers)
            {
                Base = new Vector3(Mathf.Clamp(Base.x + SideHolder, MinX, MaxX),
                (Base.y + AdderY), -10);
            }
            else
            {
                Base = new Vector3(Mathf.Clamp(Base.x + SideHolder, MinX, MaxX),
                Mathf.Clamp(Base.y + AdderY, MinY, MaxY), -10);
            }
                

            
        }
        
        //Makes a set pos for the camera to go into
        Vector3 OffsetFightMakerM()
        {
            // OffsetHolder comes from the fight table; GoToFollowposM adds TempHeigh on top and
            // clamps the result.
            Vector3 Gobbo = Character_Pos.transform.position + OffsetHolder;
            Gobbo = new Vector3(Gobbo.x, Gobbo.y, -10);
            return Gobbo;
        }

        Vector3 InBettweenMakerM(GameObject Enemier)
        {
            // The player position is refreshed only in these three battle states, so otherwise the
            // midpoint keeps the last such position; it stays at the origin until first set.
            if(Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
            {
                CombatPlayerPos = Character_Pos.transform.position;
            }


            
            // Midpoint of player and enemy: player (0, 0) and enemy (4, 2) give (2, 1).
            Vector3 Gobbo = Vector3.Lerp(CombatPlayerPos, Enemier.transform.position, 0.5f);
            

            Gobbo = new Vector3(Gobbo.x, Gobbo.y, -10);
            return Gobbo;
        }

        /// <summary>
        /// Each call moves the camera by sspeed × deltaTime of the gap toward the player plus
        /// Heigh_for_Combat; with sspeed 40 and deltaTime 0.02 that is 0.8 of the gap. The airborne
        /// and damaged states leave the camera in place.
        /// </summary>
        void CenterPlayerOnFightM()
        {
            if (Deeper.CurrBattleState != Explore_Movement.PlayerBattleStates.Airborne && Deeper.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
            {
                if (this.transform.position != new Vector3(Mathf.Clamp(Character_Pos.transform.position.x, MinX, MaxX),
                        Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY), -10))
                {
                    this.transform.Translate((new Vector3(Mathf.Clamp(Character_Pos.transform.position.x, (MinX),
                        MaxX),
                        Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, (MinY),
                        MaxY), -10) - this.transform.position) * sspeed * Time.deltaTime, Space.World);
                }
            }
        }
       
       
        /// <summary>
        /// Smooths toward MoveVect only when NormaliZe is true; false does nothing.
        /// </summary>
        void MoveInVectM(Vector3 MoveVect, bool NormaliZe)
        {
            if (NormaliZe && NormaliZe == true)
            {
               
                    this.transform.position = Vector3.SmoothDamp(transform.position, MoveVect, ref RefSpeeder, UniversaliaSpeed);


            }
        }

        /// <summary>
        /// Zooms toward OtherDistance each tick; with NonStatic false it snaps to the target's x
        /// and y without height or clamping.
        /// </summary>
        void FollowingOtherMethod()
        {

            
            this.GetComponent<Camera>().orthographicSize = Mathf.Lerp(this.GetComponent<Camera>().orthographicSize, OtherDistance, ZoomSpeed);
           

            if (NonStatic == false)
            {
                this.transform.position = new Vector3(OtherToFollow.transform.position.x, OtherToFollow.transform.position.y, -10);
            }

            if (NonStatic)
            {
                

                Vector3 Shifter = OtherToFollow.transform.position;
                // GoToFollowposM adds TempHeigh to the target and clamps it, so no height is
                // added here.
                GoToFollowposM(Shifter);
            }
        }


        #endregion

        /// <summary>
        /// Bar size is a fixed share of the screen height, so 1080 pixels gives about 207.7. Each
        /// call moves the bars by ScreensSpeed, which can overshoot the limit by less than one
        /// step.
        /// </summary>
        void ScreensSizerMethod()
        {
            ScreensSize = Screen.height / 5.2f;
            if (Deeper.Over_State == Explore_Movement.Player_States.Fighting)
            {
                if (UpperScreenY < ScreensSize)
                {
                    UpperScreenY += ScreensSpeed;
                }
                if (LowerScreenY > -ScreensSize)
                {
                    LowerScreenY -= ScreensSpeed;
                }
            }
            else
            {
                if (UpperScreenY > 0)
                {
                    UpperScreenY -= ScreensSpeed;
                }
                if (LowerScreenY < 0)
                {
                    LowerScreenY += ScreensSpeed;
                }
            }
        }


        /// <summary>
        /// Fetches the player by object name when it is not set, then updates StaticPlayer from the
        /// 3D rigidbody's x velocity, which must be exactly zero to count as standing still.
        /// </summary>
        void PlayerRigidbodyDetectionMethod()
        {
            if (PlayerObject == null)
            {
                 PlayerObject = GameObject.Find("Main Character(Clone)");
                
            }

            if (PlayerObject.GetComponent<Rigidbody>().velocity.x == 0)
            {
                if (StaticPlayer == false)
                {
                    StaticPlayer = true;
                }
            }
            else
            {
                if (StaticPlayer == true)
                {
                    StaticPlayer = false;
                }

            }
        }


        /// <summary>
        /// Lets other code change the resting heights that shakes and StopTheShakeM write back.
        /// </summary>
        public void MakeHeighHolder1(float ValToMake)
        {
            this.HeighHolder = ValToMake;
        }
        public void MakeHeighHolder2(float ValToMake)
        {
            this.HeighHolder2 = ValToMake;
        }

        /// <summary>
        /// Set by each shake method; ShakingM clears it, together with IgnoreClampers, once a
        /// window ends outside a fight.
        /// </summary>
        public bool Unlimited;

        #region Animation Curves
        /// <summary>
        /// Saved default shake curve and offset, restored after a custom-curve shake.
        /// </summary>
        public AnimationCurve NormalCurve;
        public float NormalOffset;
        #endregion

        /// <summary>
        /// Explore height saved by DialogShakeM and held as TempHeigh while interacting after the
        /// shake.
        /// </summary>
        float DIalogShakeHolder;
        /// <summary>
        /// Makes FollowResizerM zoom toward Explore_Distance in every player state.
        /// </summary>
        public bool AllZooming;
        public float JitterDistance;
        public float ReduxOffsetMult;
        public float OffsetLerper;

        Vector3 PreUniversalia;

        Vector3 Smoother;
        bool Smoothing;
    }
