/*
 * Keeps the player inside an inset box taken from the arena collider, and in Limited mode on a
 * centre line whose axis follows the player's rotation. Each frame UberM waits for the player and
 * its Explore_Movement, then runs a state machine: Unseable refills a charge, a full charge gives
 * Useable, where a shoulder button starts a 90-degree turn, and Shifting glides the player to the
 * matching spot on the new line before charging restarts. Holder, Targetter and the Initter fields
 * pass the line fraction, target and glide start between these steps. FreeMove clamps to the whole
 * box and turns instantly.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTriPosHandler : MonoBehaviour
{
    public GameObject BattleArena;

    /// <summary>
    /// Length of the glide in seconds; ShiftEnd is set to ShiftStart plus this value when a turn
    /// begins.
    /// </summary>
    public float ShiftTime;
    /// <summary>
    /// Start and end of the glide on the Time.time clock, which ShifterM turns into a 0 to 1
    /// progress value.
    /// </summary>
    private float ShiftStart;
    private float ShiftEnd;



    /// <summary>
    /// Added to CurrGlitcher once per frame and not scaled by frame time, so at 0.01 the charge
    /// fills after 100 frames.
    /// </summary>
    public float ChargeSpeed;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Charge from 0 to 1; a turn needs it at 1, and every turn sets it back to 0.
    /// </summary>
    public float CurrGlitcher;
   
   
    /// <summary>
    /// Arena bounds after BorderOffset is taken off each side, filled in Awake from the arena's
    /// BoxCollider; the Middle values are the centre lines that hold the player in Limited mode.
    /// </summary>
    public float MinX;
    public float MaxX;
    public float MiddleX;

    public float MinZ;
    public float MaxZ;
    public float MiddleZ;
    /// <summary>
    /// Fraction from 0 to 1 of how far the player is along the current line, read in the direction
    /// the current rotation faces; a turn uses it to place the player at a matching fraction on the
    /// new line.
    /// </summary>
    private float Holder;
    /// <summary>
    /// Coordinate on the new line that the glide heads for: along Z after a turn to Left90 or
    /// Right270, along X after a turn to Normal0 or Back180.
    /// </summary>
    private float Targetter;

    /// <summary>
    /// Player X and Z when the glide began; ShifterM interpolates from these, so they are taken
    /// before the rotation changes.
    /// </summary>
    private float InitterX;
    private float InitterZ;



    /// <summary>
    /// Inset from every side of the arena collider, so with bounds -10 to 10 and an offset of 1 the
    /// player is kept between -9 and 9.
    /// </summary>
    public float BorderOffset;

    private GameObject PlayerS;
    public Explore_Movement Explorer;
   
    private GameObject CameraMan;

    public AudioClip TurningSounds;

    public GameObject FirstTurnDialogger;

    /// <summary>
    /// Limited holds the player on a centre line and turns with a glide after charging; FreeMove
    /// clamps to the whole box and turns in place.
    /// </summary>
    public Modes Mode;
    public enum Modes
    {
        Limited,
        FreeMove
    }

    /// <summary>
    /// Useable means the charge is full and a turn may start, Unseable means the charge is
    /// refilling, and Shifting means a glide is under way and nothing else runs.
    /// </summary>
    public Staters CurrState;
    public enum Staters
    {
        Useable,
        Unseable,
        Shifting
    }
    /// <summary>
    /// Set when a button press starts a turn and cleared when either shoulder button is released,
    /// so holding a button gives one turn and pressing both in one frame acts on the first only.
    /// </summary>
    private bool Presser;

    /// <summary>
    /// Computes the bounds once, so later moves or resizes of the arena collider are not picked up;
    /// starting in Unseable makes the charge fill before the first turn.
    /// </summary>
    void Awake()
    {
        // PlayerPrefs keeps this across sessions, and it is reset to 0 every time this component
        // wakes.
        PlayerPrefs.SetInt("CanUseMrHandy", 0);

        BoxCollider Server = BattleArena.GetComponent<BoxCollider>();
        MinX = Server.bounds.min.x + BorderOffset;
        MaxX = Server.bounds.max.x - BorderOffset;
        MinZ = Server.bounds.min.z + BorderOffset;
        MaxZ = Server.bounds.max.z - BorderOffset;

        // Halfway points between the inset bounds, e.g. MinX -9 and MaxX 9 give MiddleX 0.
        MiddleX = Mathf.Lerp(MinX, MaxX, 0.5f);
        MiddleZ = Mathf.Lerp(MinZ, MaxZ, 0.5f);

        

        
        CurrGlitcher = 0;
        CurrState = Staters.Unseable;
    }

    

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void OnGUI()
    {

    }

    /// <summary>
    /// Finds the player object and then its Explore_Movement, each on a separate frame, and does no
    /// positioning until both exist.
    /// </summary>
    void UberM()
    {
        if (PlayerS == null)
        {

            // Fills PlayerS through the ref argument; if it stays null the lookup runs again next
            // frame.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);



        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();

            }
            else
            {
                switch (Mode)
                {

                    case Modes.Limited:
                        switch (CurrState)
                        {
                            // With a full charge, the fraction is still tracked and the player
                            // held on the line while turn input is read.
                            case Staters.Useable:
                                RelativePosHandlerM();
                                KeepPlayerAtPos();
                                RottControlM();
                                break;
                            // While charging, the player is held on the line and Holder is kept
                            // current, so it is fresh when a turn starts.
                            case Staters.Unseable:

                                RelativePosHandlerM();
                                KeepPlayerAtPos();
                                GlitchChargerM();
                                break;
                            // During the glide only ShifterM moves the player; KeepPlayerAtPos is
                            // skipped so it cannot snap the player onto the line midway.
                            case Staters.Shifting:
                                ShiftingM();
                                break;

                        }
                        break;

                    // GlitchChargerM still sets CurrState here, but this mode never reads it; the
                    // gate for turning is CurrGlitcher in RottControlM.
                    case Modes.FreeMove:
                        KeepPlayerInBorders();
                        GlitchChargerM();
                        RottControlM();
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Once the charge reaches 1 it is clamped there, Presser is cleared and the state becomes
    /// Useable; later calls leave it at 1.
    /// </summary>
    void GlitchChargerM()
    {
        if (CurrGlitcher >= 1)
        {
            CurrGlitcher = 1;
            Presser = false;
            CurrState = Staters.Useable;
        
        }
        else
        {

            // Can overshoot, e.g. 0.95 plus 0.1 gives 1.05, which the next call clamps to 1.
            CurrGlitcher = CurrGlitcher + ChargeSpeed;
        }
    }

    //Pós Shifting chama um recharge.

    void RelativePosHandlerM()
    {

        // Maps the player's coordinate on the current line to Holder, reading the line from the
        // end the rotation faces: for Normal0 with MinX 0 and MaxX 10, x 2.5 gives 0.25, while for
        // Back180 the same x gives 0.75.
        switch (Explorer.CurrRott)
        {

            case Explore_Movement.PlayerRotts.Normal0:
                HolderTrackerM(MinX, MaxX, PlayerS.transform.position.x);



                break;
            case Explore_Movement.PlayerRotts.Left90:

                HolderTrackerM(MaxZ, MinZ, PlayerS.transform.position.z);

                break;

            case Explore_Movement.PlayerRotts.Back180:

                HolderTrackerM(MaxX, MinX, PlayerS.transform.position.x);

                break;

            case Explore_Movement.PlayerRotts.Right270:

                HolderTrackerM(MinZ, MaxZ, PlayerS.transform.position.z);

                break;

        }



    }




    /// <summary>
    /// InverseLerp clamps to 0..1 and accepts Min above Max, which is how the reversed directions
    /// are expressed.
    /// </summary>
    void HolderTrackerM(float Min, float Max, float PlayerAxis)
    {
        Holder = Mathf.InverseLerp(Min, Max, PlayerAxis);

    }



    /// <summary>
    /// Normal0 and Back180 run the line along X at MiddleZ; Left90 and Right270 run it along Z at
    /// MiddleX. Each frame the along-line coordinate is clamped to the inset bounds and the other
    /// coordinate is forced to the middle.
    /// </summary>
    void KeepPlayerAtPos()
    {
        Vector3 PosChecker = PlayerS.transform.position;

        if ((Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0) || (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180))
        {
            //X aka Vertical Line
            if (PosChecker.x < MinX)
            {

                PosChecker = new Vector3(MinX, PosChecker.y, PosChecker.z);
            }
            else if (PosChecker.x > MaxX)
            {
                PosChecker = new Vector3(MaxX, PosChecker.y, PosChecker.z);
            }

            // Z is forced rather than clamped, so any sideways movement is undone every frame.
            PosChecker = new Vector3(PosChecker.x, PosChecker.y, MiddleZ);
        }
        else
        {
            //Z aka Horizontal Line
            if (PosChecker.z < MinZ)
            {

                PosChecker = new Vector3(PosChecker.x, PosChecker.y, MinZ);
            }
            else if (PosChecker.z > MaxZ)
            {
                PosChecker = new Vector3(PosChecker.x, PosChecker.y, MaxZ);
            }

            PosChecker = new Vector3(MiddleX, PosChecker.y, PosChecker.z);

        }

        PlayerS.transform.position = PosChecker;
    }



    /// <summary>
    /// FreeMove clamping of both axes to the inset rectangle; Y is never changed.
    /// </summary>
    void KeepPlayerInBorders()
    {
        Vector3 PosChecker = PlayerS.transform.position;
        //X aka Vertical Line
        if (PosChecker.x < MinX)
        {

            PosChecker = new Vector3(MinX, PosChecker.y, PosChecker.z);
        }
        else if (PosChecker.x > MaxX)
        {
            PosChecker = new Vector3(MaxX, PosChecker.y, PosChecker.z);
        }

        
        //Z aka Horizontal Line
        if (PosChecker.z < MinZ)
        {

            PosChecker = new Vector3(PosChecker.x, PosChecker.y, MinZ);
        }
        else if (PosChecker.z > MaxZ)
        {
            PosChecker = new Vector3(PosChecker.x, PosChecker.y, MaxZ);
        }

        PlayerS.transform.position = PosChecker;
    }


    /// <summary>
    /// The first call only switches Explore_Movement to 3D movement and returns, so input is read
    /// from the next frame on.
    /// </summary>
    void RottControlM()
    {
        if (!Explorer.Moving3D)
        {
            Explorer.Moving3D = true;

        }
        else
        {
            switch (Mode)
            {
                case Modes.Limited:
                MakeRottingM();
                break;
                case Modes.FreeMove:
                // FreeMove turns need a full charge; RottUp and RottDown empty it again.
                if (CurrGlitcher >= 1)
                    MakeRottingM2();
                break;
            }
        }
    }


    /// <summary>
    /// Limited-mode input: button 5 starts a turn one way and button 4 the other, only while the
    /// player is exploring.
    /// </summary>
    void MakeRottingM()
    {
        if (CheckIfExploringM())
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5") && !Presser)
            {
                
                HalfCheckerM(true);

                // Because Presser is now set, button 4 in this same frame is ignored.
                Presser = true;
            }

            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1) && !Presser)
            {
                
                HalfCheckerM(false);



                Presser = true;
            }
        }





        // Checked even when not exploring, so a release during a dialog still clears Presser.
        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 5") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 4", 1))
        {
            Presser = false;
        }
    }


    /// <summary>
    /// Same input handling as MakeRottingM, but the turn happens at once through RottUp and
    /// RottDown, with no glide.
    /// </summary>
    void MakeRottingM2()
    {
        if (CheckIfExploringM())
        {
            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 5") && !Presser)
            {

                RottUp();

                Presser = true;
            }

            if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 4", 1) && !Presser)
            {

                RottDown();



                Presser = true;
            }
        }





        if (NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 5") || NewInputListenerTaltezoScr.Instance.CheckIfButtonUpM("joystick button 4", 1))
        {
            Presser = false;
        }
    }



    /// <summary>
    /// True only when Over_State is Exploring; the Interacting state set by the first-turn dialog
    /// blocks turns.
    /// </summary>
    bool CheckIfExploringM()
    {
        bool bollen = false;

        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            bollen = true;
        }

        return bollen;

    }

    /// <summary>
    /// Chooses the turn method from the button and the rotation: true always calls MoveRootUpM, and
    /// false calls MoveRootDownM2 for Normal0 and Back180 or MoveRootDownM for Left90 and Right270.
    /// The side of the middle the player is on does not change the result.
    /// </summary>
    void HalfCheckerM(bool boller)
    {
        Vector3 PosChecker = PlayerS.transform.position;
        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                if (boller)
                {
                    if (PosChecker.x >= MiddleX)
                    {
                        MoveRootUpM();
                    }
                    else
                    {
                        
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (PosChecker.x >= MiddleX)
                    {
                        MoveRootDownM2();
                    }
                    else
                    {
                        MoveRootDownM2();
                    }
                }


                break;
            case Explore_Movement.PlayerRotts.Left90:

                if (boller)
                {
                    if (PosChecker.z >= MiddleZ)
                    {
                        MoveRootUpM();
                    }
                    else
                    {
                       
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (PosChecker.z >= MiddleZ)
                    {
                        MoveRootDownM();
                    }
                    else
                    {
                        MoveRootDownM();
                    }
                }

                break;

            case Explore_Movement.PlayerRotts.Back180:
                if (boller)
                {
                    if (PosChecker.x >= MiddleX)
                    {
                        MoveRootUpM();
                    }
                    else
                    {
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (PosChecker.x >= MiddleX)
                    {
                        MoveRootDownM2();
                    }
                    else
                    {
                        MoveRootDownM2();
                    }
                }


                break;

            case Explore_Movement.PlayerRotts.Right270:
                if (boller)
                {
                    if (PosChecker.z >= MiddleZ)
                    {
                        MoveRootUpM();
                    }
                    else
                    {
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (PosChecker.z >= MiddleZ)
                    {
                        MoveRootDownM();
                    }
                    else
                    {
                        MoveRootDownM();
                    }
                }

                break;

        }
      

    }




    void HalfCompare(bool Presse,float poster, float center,bool Checks)
    {
        if (Checks)
        {
            if (Presse)
            {

                if (poster >= center)
                {
                    MoveRootDownM();

                }
                else
                {
                    MoveRootUpM();

                }

            }
            else
            {
                if (poster >= center)
                {
                    MoveRootDownM2();

                }
                else
                {
                    MoveRootUpM2();

                }

            }
        }
        else
        {
            if (Presse)
            {

                if (poster <= center)
                {
                    MoveRootDownM();

                }
                else
                {
                    MoveRootUpM();

                }

            }
            else
            {
                if (poster <= center)
                {
                    MoveRootDownM2();

                }
                else
                {
                    MoveRootUpM2();

                }

            }
        }
    }





    /// <summary>
    /// Returns to Unseable once the glide has arrived, so the charge must refill before the next
    /// turn.
    /// </summary>
    void ShiftingM()
    {
        if (ShifterM())
        {
            CurrState = Staters.Unseable;

            
        }
    }

    /// <summary>
    /// Moves the player one step along the glide and reports arrival. Arrival is tested before
    /// moving, within 0.02 on both axes, so the frame that reaches the target still returns false
    /// and the next one returns true.
    /// </summary>
    bool ShifterM()
    {
        Vector3 PosChecker = PlayerS.transform.position;
        bool ReturnAsTrue = false;



        if ((Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0) || (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180))
        {
            // The along-line coordinate must be within 0.02 of Targetter, and the cross coordinate
            // within 0.02 of the middle line.
            if (( PosChecker.z >= MiddleZ -.02f && PosChecker.z <= MiddleZ + .02f ) &&( PosChecker.x >= Targetter -.02f && PosChecker.x <= Targetter + .02f))
            {
                ReturnAsTrue = true;
               
               
            }
            else
            {
                
                // Progress comes from the clock and is clamped to 0..1, so a late frame lands
                // exactly on the target: with ShiftStart 10 and ShiftTime 0.5, Time.time 10.25
                // gives 0.5 and puts the player halfway from the start point to the target.
                float ORat = Mathf.InverseLerp(ShiftStart,ShiftEnd, Time.time);
                float Xeak = Mathf.Lerp(InitterX,Targetter,ORat);
                float Yeak = Mathf.Lerp(InitterZ, MiddleZ, ORat);

                PosChecker = new Vector3(Xeak, PosChecker.y, Yeak);

            }
        }
        else
        {
            // Left90 and Right270: X glides to MiddleX and Z glides to Targetter.
            if ((PosChecker.x >= MiddleX -0.02f && PosChecker.x <= MiddleX + .02f) && (PosChecker.z >= Targetter - .02f && PosChecker.z <= Targetter + .02f))
            {

             
                ReturnAsTrue = true;
            }
            else
            {

                float ORat = Mathf.InverseLerp(ShiftStart, ShiftEnd, Time.time);
                float Xeak = Mathf.Lerp(InitterX, MiddleX, ORat);
                float Yeak = Mathf.Lerp(InitterZ, Targetter, ORat);

                PosChecker = new Vector3(Xeak, PosChecker.y, Yeak);

            }

        }

        // Y keeps its current value throughout the glide.
        PlayerS.transform.position = PosChecker;

        return ReturnAsTrue;

    }



    /// <summary>
    /// Instant turn for FreeMove that steps Normal0, Left90, Back180, Right270 and back to Normal0;
    /// the player is not moved and no Shifting state is entered.
    /// </summary>
    public void RottUp()
    {

        CurrGlitcher = 0;
        

        switch (Explorer.CurrRott)
        {

            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;


                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;

                break;

            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;

                break;

            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;

                break;
        }

        CheckVisualManagerState();
        Trackingtong.PlayOneShotOnSecondary(TurningSounds);
    }
    /// <summary>
    /// Steps the rotations in the opposite order to RottUp.
    /// </summary>
    public void RottDown()
    {

        CurrGlitcher = 0;

        switch (Explorer.CurrRott)
        {

            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;


                break;

            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;

                break;

            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;

                break;

            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;

                break;
        }
        CheckVisualManagerState();
        Trackingtong.PlayOneShotOnSecondary(TurningSounds);
    }

    /// <summary>
    /// Starts a Limited-mode turn in the RottUp order and sets up the glide. Targetter reads Holder
    /// with the same end order that the new rotation uses in RelativePosHandlerM, so the player
    /// keeps its relative place: with MinZ 0 and MaxZ 8, Holder 0.25 gives 6 after turning to
    /// Left90, and Left90 reads 6 back as 0.25.
    /// </summary>
    public void MoveRootUpM()
    {
        Vector3 PosChecker = PlayerS.transform.position;
        // Recorded before anything changes, so the glide starts exactly where the player stands.
        InitterX = PosChecker.x;
        InitterZ = PosChecker.z;


        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);



                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);


                break;

            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);

                
                break;

            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);
              


                break;
        }
        // ShifterM reads this timing on the following frames; a stale ShiftStart would put
        // progress past 1 at once and make the player jump.
        ShiftStart = Time.time;
        ShiftEnd = ShiftStart + ShiftTime;
        CurrState = Staters.Shifting;
        CurrGlitcher = 0;
        CheckVisualManagerState();
        Trackingtong.PlayOneShotOnSecondary(TurningSounds);

    }

    /// <summary>
    /// Same turns as MoveRootUpM with each Lerp's ends swapped, so the player lands at the mirrored
    /// fraction: with MinZ 0 and MaxZ 8, Holder 0.25 turning to Left90 gives 2 rather than 6.
    /// </summary>
    public void MoveRootUpM2()
    {
        Vector3 PosChecker = PlayerS.transform.position;
        InitterX = PosChecker.x;
        InitterZ = PosChecker.z;


        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);



                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);


                break;

            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);


                break;

            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);



                break;
        }
        ShiftStart = Time.time;
        ShiftEnd = ShiftStart + ShiftTime;
        CurrState = Staters.Shifting;
        CurrGlitcher = 0;
        CheckVisualManagerState();
        Trackingtong.PlayOneShotOnSecondary(TurningSounds);

    }

    /// <summary>
    /// Turns in the RottDown order. Targetter runs opposite to how the new rotation reads Holder,
    /// so from Normal0 into Right270 with MinZ 0 and MaxZ 8, Holder 0.25 gives 6, which Right270
    /// reads as 0.75.
    /// </summary>
    public void MoveRootDownM()
    {
        Vector3 PosChecker = PlayerS.transform.position;
        InitterX = PosChecker.x;
        InitterZ = PosChecker.z;


        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);



                break;
 
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);


                break;

            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);


                break;

            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);



                break;
        }
        ShiftStart = Time.time;
        ShiftEnd = ShiftStart + ShiftTime;
        CurrState = Staters.Shifting;
        CurrGlitcher = 0;
        CheckVisualManagerState();
        Trackingtong.PlayOneShotOnSecondary(TurningSounds);

    }


    /// <summary>
    /// Like MoveRootDownM with the Lerp ends swapped: from Normal0 into Right270, Holder 0.25 with
    /// MinZ 0 and MaxZ 8 gives 2, which Right270 reads back as 0.25.
    /// </summary>
    public void MoveRootDownM2()
    {
        Vector3 PosChecker = PlayerS.transform.position;
        InitterX = PosChecker.x;
        InitterZ = PosChecker.z;


        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);



                break;

            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);


                break;

            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);


                break;

            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);



                break;
        }
        ShiftStart = Time.time;
        ShiftEnd = ShiftStart + ShiftTime;
        CurrState = Staters.Shifting;
        CurrGlitcher = 0;
        CheckVisualManagerState();
        Trackingtong.PlayOneShotOnSecondary(TurningSounds);

    }




    /// <summary>
    /// Runs on every turn. While the GlitchGuiScr on this object is OutOfScreen, it opens the
    /// first-turn dialog if one is assigned and moves the visual to FadingIn; once the visual has
    /// left OutOfScreen, later turns skip all of this.
    /// </summary>
    void CheckVisualManagerState()
    {
        if (GetComponent<GlitchGuiScr>() && GetComponent<GlitchGuiScr>().VisualState == GlitchGuiScr.VisualStates.Faded)
        {

            if (FirstTurnDialogger != null)
            {
                // Interacting stops CheckIfExploringM from accepting turn input while the dialog
                // is open.
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                FirstTurnDialogger.GetComponent<DialogScript>().enabled = true;
            }



            // Leaving OutOfScreen keeps the dialog from opening again on the next turn.
            GetComponent<GlitchGuiScr>().VisualState = GlitchGuiScr.VisualStates.FadingIn;

        
        
        }
    }



}
