/*
 * Runs a per-frame state machine for a factory enemy that is either an Itormon or a Poladroid,
 * driven from Update through UberM. Start reads the DefeatedPref flag from PlayerPrefs and boots
 * the enemy either broken or functional. While functional, an Itormon floats on a randomised curve
 * and paces left and right around its start x, and switches to combat when the health script
 * reports it. At zero HP it saves the defeat, grants EXP and turns broken. Touching water while
 * functional drowns it instead, and both broken and drowned enemies can be talked to. A drowned
 * enemy that ends up above the water's top is glided back to StartingPos and boots functional
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItormonHelperScr : MonoBehaviour{
    /// <summary>
    /// UberM dispatches on this every frame. The two talking states are entered only from
    /// MakeDialogM, and they end once the player's state returns to Exploring.
    /// </summary>
    public enum OverStaters{InNonCombat, InCombat, BrokenIdle, BrokenTalking, Drowned, Rebotting, DrownedTalking}
    public OverStaters CurrOverState;
    /// <summary>
    /// Read by index as shared scratch slots. 0 is the segment end time, 1 the segment start, 2 the
    /// current time, 3 and 4 the duration range, 5 the base float y, 6 the amplitude, 7 and 8 the
    /// amplitude range, 9 the progress. 10 is the patrol centre x, 11 the half width, 12 and 13 the
    /// half-width range, 14 the speed, and 15 and 16 the speed range. An Itormon therefore needs at
    /// least 17 entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Index 0 is looped after landing and index 1 is played once on landing, so at least two
    /// entries are needed.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    /// <summary>
    /// Smooth time in seconds passed to SmoothDamp while rebooting.
    /// </summary>
    private float RebootSpeed = 1.4f;
    
    public enum FactoryEnemies{Itormon, Poladroid}
    public FactoryEnemies EnemType;
    
    public ItormonHandScr[] Hands;
    /// <summary>
    /// Filled in DialogsFillingM and handed to DialogScript while broken.
    /// </summary>
    public List<DialogBuilder> NormalDialogs = new List<DialogBuilder>();
    /// <summary>
    /// Handed to DialogScript while drowned and also while functional. If left empty in the
    /// inspector, it is filled with the same dialogs as NormalDialogs.
    /// </summary>
    public List<DialogBuilder> DrownedDialogs = new List<DialogBuilder>();
    public Vector3 BrokenAtPos;
    /// <summary>
    /// Set by FallStopperM on landing and reset on each boot into broken or drowned. It keeps the
    /// looping idle sound from starting before the landing.
    /// </summary>
    private bool LandedSounded;
    
    //BROKEN STATE VARIABLES
    public string DefeatedAnim;
    public string DefeatedAnim2;
    public string DrownedAnim;
    /// <summary>
    /// PlayerPrefs key whose value 1 marks this enemy as defeated, so a later Start boots it
    /// straight into the broken state.
    /// </summary>
    public string DefeatedPref;
    /// <summary>
    /// For an Itormon this picks DefeatedAnim over DefeatedAnim2. Elsewhere it flips the sprite on
    /// the x axis.
    /// </summary>
    public bool FacesLeftBroken;
    /// <summary>
    /// Layer used while broken or drowned; BaseLayer restores the original one on reboot.
    /// </summary>
    public int DefeatedColliderLayer;
    /// <summary>
    /// Active only in the broken and drowned states; it is switched off whenever the enemy becomes
    /// functional.
    /// </summary>
    public GameObject FinalColl;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    
    
    private EnemyHealthPointsScript EnemScr;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private CapsuleCollider CapsColl;
    public BoxCollider BoxerColl;
    /// <summary>
    /// Set by the trigger callbacks, and also cleared by TalkFailsafeM when the player has walked
    /// too far away.
    /// </summary>
    private bool PlayerHere;
    public GameObject TalkIcon;
    
    public GameObject FloorColl;
    
    public GameObject[] ToDisable;
    
    //IN COMBAT VARIABLES
    public float BrakesLerpSpeed;
    
    //IN NONCOMBAT VARIABLES
    public AnimationCurve FloatCurve;
    public enum GoingDirs{Left, Right}
    public GoingDirs Goer;
    
    //GENERAL VARIABLES
    public LayerMask RayMask;
    public float LineDist;
    private int BaseLayer;
    private Vector3 DefeatedAtPos;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Captured in Start. It is the reboot target and the reference point for landing and drift
    /// checks.
    /// </summary>
    private Vector3 StartingPos;
    private Vector3 RebottingPos;
    /// <summary>
    /// SmoothDamp velocity. It is zeroed in ReBootM so each return starts from rest.
    /// </summary>
    private Vector3 RebootRelativeHolder;
    public bool Aground;
    private RaycastHit Hitts;
    /// <summary>
    /// The first water object touched is kept. Its collider top decides when a drowned enemy
    /// reboots.
    /// </summary>
    private GameObject WaterObjt;
    private bool SettedBroken;
    public Vector3 AgroundPos = Vector3.zero;
    private bool SettedBrokenPos;
    /// <summary>
    /// Latch that lets MoverM flip direction only once per trip past the patrol edge.
    /// </summary>
    private bool RanIt;
    
    
     /// <summary>
     /// While broken or drowned, the player entering marks them as close enough to talk. While
     /// functional, any water contact drowns the enemy.
     /// </summary>
     private void OnTriggerEnter(Collider Detektor){
        if(CurrOverState == OverStaters.BrokenIdle || CurrOverState == OverStaters.Drowned){
            if(Detektor.gameObject == PlayerS){
                PlayerHere = true;
            }
        }
        if(CurrOverState == OverStaters.InNonCombat || CurrOverState == OverStaters.InCombat){
            if(Detektor.gameObject.tag == "Water"){
                if(WaterObjt == null){
                    WaterObjt = Detektor.gameObject;
                }
                DrownedBootM();
            }
        }
     }
     
     /// <summary>
     /// Repeats the water check every physics step. An enemy that becomes functional again while
     /// still overlapping water therefore drowns again.
     /// </summary>
     private void OnTriggerStay(Collider Detektor){
        if(CurrOverState == OverStaters.InNonCombat || CurrOverState == OverStaters.InCombat){
            if(Detektor.gameObject.tag == "Water"){
                if(WaterObjt == null){
                    WaterObjt = Detektor.gameObject;
                }
                DrownedBootM();
            }
        }
     }
     
     private void OnTriggerExit(Collider Detektor){
        if(CurrOverState == OverStaters.BrokenIdle || CurrOverState == OverStaters.Drowned){
            // Leaving a water trigger clears PlayerHere, just as the player leaving does.
            if(Detektor.gameObject == PlayerS || Detektor.gameObject.tag == "Water"){
                PlayerHere = false;
            }
        }
     }
     
     private void OnCollisionStay(Collision Detektor){
     }
     
     /// <summary>
     /// StartingPos and BaseLayer are captured before either boot moves the enemy or changes its
     /// layer. Dialogs are filled first because both boots assign the dialog lists.
     /// </summary>
     private void Start(){
        LandedSounded = false;
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        EnemScr = GetComponent<EnemyHealthPointsScript>();
        CapsColl = GetComponent<CapsuleCollider>();
        StartingPos = transform.position;
        BaseLayer = gameObject.layer;
        DialogsFillingM();
         
        // GetInt returns 0 for a missing key, so an enemy that has never been defeated boots
        // functional.
        if(PlayerPrefs.GetInt(DefeatedPref) == 1){BrokenBootM();}
        else{FunctionalBootM();}
     }
     
     /// <summary>
     /// Copies every DialogScript dialog into NormalDialogs. isFull is true only when
     /// DrownedDialogs starts empty, and only then are the copies also added there. A second call
     /// would duplicate entries, so only Start calls it.
     /// </summary>
     private void DialogsFillingM(){
        bool isFull = false;
        if(DrownedDialogs.Count <= 0){isFull = true;}
        DialogScript DS = GetComponent<DialogScript>();
         
        for(int i = 0; i < DS.Dialogs.Count; i++){
            NormalDialogs.Add(new DialogBuilder(DS.Dialogs[i]));
            if(isFull){DrownedDialogs.Add(new DialogBuilder(DS.Dialogs[i]));}
        }
     }
     
     /// <summary>
     /// For an Itormon it records the current y as the float base (slot 5) and the current x as the
     /// patrol centre (slot 10). It then draws a half width between slots 12 and 13 and picks a
     /// direction. Gravity is turned off because FloaterM sets y directly.
     /// </summary>
     private void FunctionalBootM(){
        GetComponent<DialogScript>().Dialogs = DrownedDialogs;
        switch(EnemType){
            case FactoryEnemies.Itormon:
                Values[5].ParamValue = transform.position.y;
                Values[10].ParamValue = transform.position.x;
                Values[11].ParamValue = Random.Range(Values[12].ParamValue, Values[13].ParamValue);
                // Results 0 and 1 map to Left and Right; any other result leaves Goer unchanged.
                switch(Trackingtong.RandomizerMethod(2, 0, 20000, 0)){
                    case 0:
                        Goer = GoingDirs.Left;
                    break;
                    case 1:
                        Goer = GoingDirs.Right;
                    break;
                }
                FinalColl.SetActive(false);
                GetComponent<Rigidbody>().useGravity = false;
                CurrOverState = OverStaters.InNonCombat;
            break;
            case FactoryEnemies.Poladroid:
                FinalColl.SetActive(false);
                GetComponent<Rigidbody>().useGravity = false;
                CurrOverState = OverStaters.InNonCombat;
            break;
            }
     }
     
     /// <summary>
     /// Used both for an enemy already defeated at load and for a defeat in combat. It disables the
     /// health script, untags the object and turns on gravity, so the enemy falls until
     /// FallStopperM lands it near its start.
     /// </summary>
     private void BrokenBootM(){
        CasetteFailsafeM();
        transform.tag = "Untagged";
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        EnemScr.enabled = false;
        Trackingtong.ObjectCheckDisabler(ToDisable);
        LandedSounded = false;
        GetComponent<DialogScript>().Dialogs = NormalDialogs;
        switch(EnemType){
            case FactoryEnemies.Itormon:
                // Kept for BrokenPosFailsafeM, which may teleport the wreck back here.
                DefeatedAtPos = transform.position;
                if(FacesLeftBroken){Minator.Play(DefeatedAnim);}
                else{Minator.Play(DefeatedAnim2);}
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                // Freezes z movement and x and y rotation, leaving rotation around z free while
                // the enemy falls.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                CurrOverState = OverStaters.BrokenIdle;
            break;
            case FactoryEnemies.Poladroid:
                Minator.Play(DefeatedAnim);
                if(FacesLeftBroken){Spritter.FlipX = true;}
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                CurrOverState = OverStaters.BrokenIdle;
            break;
        }
     }
     
     /// <summary>
     /// Mirrors BrokenBootM but uses DrownedAnim and DrownedDialogs. It skips CasetteFailsafeM, the
     /// ToDisable list and the PlayerPrefs write, so a drowned enemy boots functional again on the
     /// next load.
     /// </summary>
     private void DrownedBootM(){
        GetComponent<DialogScript>().Dialogs = DrownedDialogs;
        transform.tag = "Untagged";
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        EnemScr.enabled = false;
        LandedSounded = false;
        // Releases the player if they were locked onto this enemy when it drowned.
        if(Explorer != null && Explorer.TouchedEnemy == gameObject){Explorer.Over_State = Explore_Movement.Player_States.Exploring;}
        switch(EnemType){
            case FactoryEnemies.Itormon:
                Minator.Play(DrownedAnim);
                if(FacesLeftBroken){Spritter.FlipX = true;}
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                CurrOverState = OverStaters.Drowned;
            break;
            case FactoryEnemies.Poladroid:
                Minator.Play(DrownedAnim);
                if(FacesLeftBroken){Spritter.FlipX = true;}
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                CurrOverState = OverStaters.Drowned;
            break;
         }
     }
     
     /// <summary>
     /// Zeroing the damp velocity and turning off gravity lets RebottingM move the enemy toward
     /// StartingPos without gravity pulling against it. An Itormon's hands are re-enabled and reset
     /// to Idle.
     /// </summary>
     private void ReBootM(){
        RebottingPos = transform.position;
        RebootRelativeHolder = Vector3.zero;
        switch(EnemType){
            case FactoryEnemies.Itormon:
                if(Hands.Length > 0){
                    for(int i = 0; i < Hands.Length; i++){
                        if(Hands[i] != null){
                            Hands[i].enabled = true;
                            Hands[i].CurrState = ItormonHandScr.Staters.Idle;
                        }
                    }
                }
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                CurrOverState = OverStaters.Rebotting;
            break;
            case FactoryEnemies.Poladroid:
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                CurrOverState = OverStaters.Rebotting;
            break;
        }
     }
     
     private void Update(){
        UberM();
     }
     
     /// <summary>
     /// Until the player and its Explore_Movement are found, no state logic runs. The lookup and
     /// the first state update happen on separate frames.
     /// </summary>
     private void UberM(){
        if(Explorer == null){
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            if(PlayerS != null){Explorer = PlayerS.GetComponent<Explore_Movement>();}
        }
        else{
            switch(CurrOverState){
                case OverStaters.InNonCombat:
                Trackingtong.ActionIconEnabler(TalkIcon, false);
                InNonCombatM();
                break;
                
                case OverStaters.InCombat:
                Trackingtong.ActionIconEnabler(TalkIcon, false);
                InCombatM();
                break;
                
                case OverStaters.BrokenIdle:
                // FallStopperM runs first, so a landing sets LandedSounded before the idle method
                // checks it in the same frame.
                FallStopperM();
                BrokenIdleM();
                TalkFailsafeM();
                BrokenPosFailsafeM();
                break;
                
                case OverStaters.BrokenTalking:
                BrokenTalkM();
                break;
                
                case OverStaters.Drowned:
                FallStopperM();
                DrownedIdleM();
                TalkFailsafeM();
                break;
                
                case OverStaters.DrownedTalking:
                DrownedTalkM();
                break;
                
                case OverStaters.Rebotting:
                RebottingM();
                break;
            }
        }
     }
     
     /// <summary>
     /// In one named scene, a broken enemy makes sure the player holds at least one item 64, adding
     /// one only when the count is zero or less.
     /// </summary>
     private void CasetteFailsafeM(){
        if(Application.loadedLevelName == "Factory Third Room Scene"){
            GameObject PlayerGO = Trackingtong.PlayerFindingMethod3();
            if(PlayerGO != null){
                PlayerInventory Inv = PlayerGO.GetComponent<PlayerInventory>();
                if(Inv.CheckHowManyOfId(64) <= 0){
                    Inv.InventoryAdderMethod(64);
                }
            }
        }
     }
     
     private void TalkFailsafeM(){
        // Covers exits the trigger callbacks miss. With a box size.x of 2, the player is dropped
        // beyond 2.5 units.
        if(PlayerHere && Vector3.Distance(transform.position, PlayerS.transform.position) > BoxerColl.size.x * 1.25f) {PlayerHere = false;}
     }
     
     /// <summary>
     /// The enemy counts as arrived once x and y are within 0.005 of StartingPos. It then restores
     /// the Enemy tag, health script and base layer, and FunctionalBootM re-randomises the patrol
     /// and sets InNonCombat.
     /// </summary>
     private void RebottingM(){
        if(Trackingtong.IfObjectInBounds(false, transform.position, StartingPos.x - 0.005f, StartingPos.x + 0.005f, StartingPos.y - 0.005f, StartingPos.y + 0.005f)){
            transform.tag = "Enemy";
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            EnemScr.enabled = true;
            // Unlike DrownedBootM, this reads Explorer without a null check; it is safe only
            // because UberM runs states only after Explorer is found.
            if(Explorer.TouchedEnemy == gameObject){Explorer.Over_State = Explore_Movement.Player_States.Exploring;}
            switch(EnemType){
                case FactoryEnemies.Itormon:
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    gameObject.layer = BaseLayer;
                    GetComponent<BoxCollider>().enabled = true;
                    FinalColl.SetActive(false);
                break;
                case FactoryEnemies.Poladroid:
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    gameObject.layer = BaseLayer;
                    GetComponent<BoxCollider>().enabled = true;
                    FinalColl.SetActive(false);
                break;
            }
            FunctionalBootM();
        }
        else{
            transform.position = Vector3.SmoothDamp(transform.position, StartingPos, ref RebootRelativeHolder, RebootSpeed);
        }
     }
     
     /// <summary>
     /// The capsule becomes a trigger on one frame and the box on the following frames. Talking is
     /// offered only after the capsule has switched.
     /// </summary>
     private void DrownedIdleM(){
        if(!CapsColl.isTrigger){CapsColl.isTrigger = true;}
        else{
            if(!BoxerColl.isTrigger){BoxerColl.isTrigger = true;}
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer)){MakeDialogM();}
        }
        if(LandedSounded && !GetComponent<AudioSource>().isPlaying){
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        }
        // Once the enemy's y rises above the top of the stored water collider's bounds, the reboot
        // starts.
        if(WaterObjt != null){
            if(transform.position.y > WaterObjt.GetComponent<Collider>().bounds.max.y){
                ReBootM();
            }
        }
     }
     
     /// <summary>
     /// Acts only while gravity is on. A downward linecast of LineDist stops the fall only on a
     /// Floor-tagged hit within 2 units of StartingPos; any other floor lets the enemy keep
     /// falling.
     /// </summary>
     private void FallStopperM(){
        if(GetComponent<Rigidbody>().useGravity){
            Aground = false;
            if(Physics.Linecast(transform.position, transform.position + (-transform.up * LineDist), out Hitts, RayMask.value)){
                if(Hitts.collider.tag == "Floor" && Vector3.Distance(Hitts.point, StartingPos) < 2){
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    LandedSounded = true;
                    // Aground is cleared on every falling frame and set only here; AgroundPos
                    // records where the enemy came to rest.
                    Aground = true;
                    AgroundPos = transform.position;
                    Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
                }
            }
        }
     }
     
     private void DrownedTalkM(){
        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring){
            CurrOverState = OverStaters.Drowned;
        }
     }
     
     /// <summary>
     /// The trophy unlock is requested each time a broken conversation ends, not only the first
     /// time.
     /// </summary>
     private void BrokenTalkM(){
        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring){
            Trackingtong.UnlockTrophyM(33);
            CurrOverState = OverStaters.BrokenIdle;
        }
     }
     
     /// <summary>
     /// Re-asserts the defeat animation every frame. Like DrownedIdleM, it turns the colliders into
     /// triggers over two frames, and when the box switches it also re-applies the defeated layer
     /// and enables the box.
     /// </summary>
     private void BrokenIdleM(){
        switch(EnemType){
            case FactoryEnemies.Itormon:
                if(FacesLeftBroken){Trackingtong.MakeAnimPlay(Minator, DefeatedAnim);}
                else{Trackingtong.MakeAnimPlay(Minator, DefeatedAnim2);}
            break;
            case FactoryEnemies.Poladroid:
                Trackingtong.MakeAnimPlay(Minator, DefeatedAnim);
            break;
        }
        if(!CapsColl.isTrigger){CapsColl.isTrigger = true;}
        else{
            if(!BoxerColl.isTrigger){
                BoxerColl.isTrigger = true;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
            }
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer)){MakeDialogM();}
        }
        if(LandedSounded && !GetComponent<AudioSource>().isPlaying){
            Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
        }
     }
     
     /// <summary>
     /// Only for a health script of type Monitor. If the wreck has drifted more than 1 unit from
     /// StartingPos, it returns to DefeatedAtPos when that point is within 1 of the start, and to
     /// StartingPos otherwise. For example, with a start at (0,0), a defeat at (0.5,0) returns it
     /// there, but a defeat at (3,0) sends it to (0,0).
     /// </summary>
     private void BrokenPosFailsafeM(){
        if(EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monitor){//IF ENEMY TYPE IS MONITOR
            if(Vector3.Distance(StartingPos, transform.position) > 1){
                Aground = false;
                Vector3 KilledAtPos = new Vector3();
                if(Vector3.Distance(StartingPos, DefeatedAtPos) > 1){KilledAtPos = StartingPos;}
                else{KilledAtPos = DefeatedAtPos;}
                transform.position = KilledAtPos;
                if(FacesLeftBroken){Minator.Play(DefeatedAnim);}
                else{Minator.Play(DefeatedAnim2);}
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                // Gravity is re-enabled so the enemy drops and FallStopperM lands it again.
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                CurrOverState = OverStaters.BrokenIdle;
            }
        }
     }
     
     private void BrokenVisualSetterM(){
     }
     
     /// <summary>
     /// Hands control to DialogScript and locks the player into Interacting. BrokenIdle leads to
     /// BrokenTalking, and any other calling state leads to DrownedTalking.
     /// </summary>
     private void MakeDialogM(){
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        GetComponent<DialogScript>().enabled = true;
        if(CurrOverState == OverStaters.BrokenIdle){CurrOverState = OverStaters.BrokenTalking;}
        else{CurrOverState = OverStaters.DrownedTalking;}
     }
     
     /// <summary>
     /// An Itormon keeps floating in combat but does not patrol; a Poladroid does nothing here.
     /// </summary>
     private void InCombatM(){
        switch(EnemType){
            case FactoryEnemies.Itormon:
                LerpingM();
                FloaterM();
            break;
            case FactoryEnemies.Poladroid:
                
            break;
        }
        // At zero or less HP the defeat is saved to PlayerPrefs and the remains are marked. Any
        // EXP is added to both the level and total counters, the camera's combat-end effect is
        // enabled, the drops are made and the enemy boots broken.
        if(EnemScr.HP <= 0){
            StopAllCoroutines();
            BrokenAtPos = transform.position;
            PlayerPrefs.SetInt(DefeatedPref, 1);
            DeadEnemyScript DES = GetComponent<DeadEnemyScript>();
            DES.Remains = true;
            if(DES.GivenEXP > 0){
                PlayerExperienceTracker PlayerExp = PlayerS.GetComponent<PlayerExperienceTracker>();
                PlayerExp.LevelEXP = PlayerExp.LevelEXP + DES.GivenEXP;
                PlayerExp.TotalEXP = PlayerExp.TotalEXP + DES.GivenEXP;
                Trackingtong.MakeExpNumbers(Trackingtong.PlayerFindingMethod3(), DES.GivenEXP.ToString());
            }
            switch(EnemType){
                case FactoryEnemies.Itormon:
                    SettedBrokenPos = true;
                break;
                case FactoryEnemies.Poladroid:
                    
                break;
            }
            GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;
            DES.DoTheSolidDropsM();
            BrokenBootM();
        }
        else{
            // Leaving combat without dying returns the enemy to patrol.
            if(!EnemScr.InCombat){CurrOverState = OverStaters.InNonCombat;}
        }
     }
     
     /// <summary>
     /// The Itormon floats, patrols and faces its travel direction.
     /// </summary>
     private void InNonCombatM(){
        switch(EnemType){
            case FactoryEnemies.Itormon:
                LerpingM();
                FloaterM();
                MoverM();
                OffBattleSpritterM();
            break;
            case FactoryEnemies.Poladroid:
                
            break;
        }
        // If either collider is still a trigger from a broken or drowned spell, both turn solid
        // again and the hands reset to Idle. All rotation is frozen here, whereas the broken
        // states leave z rotation free.
        if(GetComponent<BoxCollider>().isTrigger || GetComponent<CapsuleCollider>().isTrigger){
            if(Hands.Length > 0){
                for(int i = 0; i < Hands.Length; i++){
                    if(Hands[i] != null){
                        Hands[i].CurrState = ItormonHandScr.Staters.Idle;
                    }
                }
            }
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
            GetComponent<BoxCollider>().isTrigger = false;
            GetComponent<CapsuleCollider>().isTrigger = false;
        }
        // The health script's InCombat flag is the only way into the combat state.
        if(EnemScr.InCombat){CurrOverState = OverStaters.InCombat;}
     }
     
     private void OffBattleSpritterM(){
        switch(Goer){
            case GoingDirs.Left:
                if(!Spritter.FlipX){Spritter.FlipX = true;}
            break;
            case GoingDirs.Right:
                if(Spritter.FlipX){Spritter.FlipX = false;}
            break;
        }
     }
     
     /// <summary>
     /// The enemy moves at the speed in slot 14, negated when going left. With a centre of 10 and a
     /// half width of 3, reaching x 13.1 flips it to Left and draws a new speed between slots 15
     /// and 16. RanIt stays set until x is back inside 7 to 13, which stops a flip on every frame.
     /// </summary>
     private void MoverM(){
        switch(Goer){
            case GoingDirs.Left:
                SideTranslaterM(-Values[14].ParamValue);
            break;
            case GoingDirs.Right:
                SideTranslaterM(Values[14].ParamValue);
            break;
        }
        float xPos = transform.position.x;
        if(xPos > Values[10].ParamValue + Values[11].ParamValue || xPos < Values[10].ParamValue - Values[11].ParamValue){
            if(!RanIt){
                switch(Goer){
                    case GoingDirs.Left:
                        Goer = GoingDirs.Right;
                    break;
                    case GoingDirs.Right:
                        Goer = GoingDirs.Left;
                    break;
                }
                Values[14].ParamValue = Random.Range(Values[15].ParamValue, Values[16].ParamValue);
                RanIt = true;
            }
        }
        else{
            RanIt = false;
        }
     }
     
     /// <summary>
     /// Speed is in units per second; a negative value moves the enemy the other way.
     /// </summary>
     private void SideTranslaterM(float Speed){
        transform.Translate(transform.right * Speed * Time.deltaTime);
     }
     
     /// <summary>
     /// y equals base plus amplitude times the curve at the current progress. With a base of 2, an
     /// amplitude of 0.5 and a curve value of 0.4, y becomes 2.2; x and z are kept.
     /// </summary>
     private void FloaterM(){
        Vector3 nPos = transform.position;
        nPos = new Vector3(nPos.x, (Values[5].ParamValue + (Values[6].ParamValue * FloatCurve.Evaluate(Values[9].ParamValue))), nPos.z);
        transform.position = nPos;
     }
     
     /// <summary>
     /// Once Time.time passes the end time, it draws a new amplitude and starts a segment of random
     /// length from now. Otherwise the progress is set to InverseLerp, clamped to 0 to 1. With a
     /// start of 10, an end of 13 and a current time of 11.5, the progress is 0.5. On a rollover
     /// frame the progress keeps its previous value.
     /// </summary>
     private void LerpingM(){
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue){
            Values[6].ParamValue = Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        else{
            Values[9].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }
     }
}
