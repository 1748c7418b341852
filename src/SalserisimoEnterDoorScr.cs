/*
 * Runs a door transition of the boss fight as a state machine that Update advances once per frame.
 * Standing still in the trigger and pressing the button, or calling one of the MakeTeleportation
 * methods, picks a target position and a lighting set, then fades in a full-screen black texture.
 * At full black, the WaitToUnFade coroutine swaps lights, interiors and camera and moves the
 * player. Inside rooms fade back to Idling and start the manager's countdown; the outside path
 * hides the player, holds it at the target, then tosses it with one point of damage. GuiColor's
 * alpha is the fade value shared by Update and OnGUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SalserisimoEnterDoorScr : MonoBehaviour
{
    /// <summary>
    /// This holds the shared fight state: FightDamageLevel selects the room tier, and this class
    /// writes the inside, back and camera states into it.
    /// </summary>
    public SalserissimoManagerScr Manager;
    
    public GameObject OutsidesParent;
    public GameObject InsidesParent;
    public GameObject PuzzleMan;
    /// <summary>
    /// Seconds the player is held at the outside target after the fade clears and before it is
    /// tossed.
    /// </summary>
    public float PreSpewTime;
    float SpewTimeHolder;
    public float PushForce;
    public float UpPushForce;
  
    public enum SameSceneTransitioners { ButtonDoor};

    

    /// <summary>
    /// Only the alpha of this tint changes, from 0 (clear) to 1 (black), in steps of 1 /
    /// FadeFraction per frame.
    /// </summary>
    Color GuiColor = Color.white;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    /// <summary>
    /// The player is placed here at full black, with the "Mr Handy" object 0.2 higher; the
    /// background is also chosen by this value.
    /// </summary>
    Vector2 TargetPosition;
    /// <summary>
    /// BackGroundsAblerM reads entry [0] of level 1, entries [0] and [1] of levels 2 and 3, and
    /// Backgrounds [0] to [4].
    /// </summary>
    public Vector2[] TargetPositionsLevel1; 
    public Vector2[] TargetPositionsLevel2;
    public Vector2[] TargetPositionsLevel3;
    GameObject PlayerS;
    Explore_Movement Inputter;
    bool PlayerHere;
    public GameObject ActionIcon;
    public int GuiDepther;
    public Texture2D BlackFilter;
    /// <summary>
    /// Sets how many frames a full fade takes: with 20, alpha moves 0.05 per Update, so going from
    /// 0 to 1 takes 20 frames.
    /// </summary>
    public float FadeFraction;
    float TempCameraManSpeed;
    public float WaitTimeFade;
    public GameObject[] Backgrounds;
    public SameSceneTransitioners Type; 

    /// <summary>
    /// Inside targets go Idling, FadingIn, Waiting (coroutine running), FadingOut, Idling; the
    /// outside target goes from Waiting to OutFadingOut, then SpewingPlayer, then Idling.
    /// </summary>
    public enum TeleporterStates { Idling, FadingIn, Waiting, FadingOut, SpewingPlayer, OutFadingOut};
    public TeleporterStates CurrState;
    public GameObject[] EnableOnUse;

   
    public GameObject[] NormalLights;
    public GameObject[] InsideDryLights;
    public GameObject[] InsideWetLights;

    public enum TransitionerLights { NormalLights, InsideDryLights, InsideWetLights};

    /// <summary>
    /// Chooses the WaitToUnFade branch; NormalLights is the outside path that ends with the player
    /// being tossed.
    /// </summary>
    public TransitionerLights ToLights;


        void OnTriggerEnter(Collider Detektor)
        {
            // PlayerS stays null until Update finds it, so an entry that happens before then is
            // missed here and picked up by OnTriggerStay.
            if (Detektor.gameObject == PlayerS)
            {
                if (Type ==  SameSceneTransitioners.ButtonDoor)
                { 
                    PlayerHere = true;
                }
            }
        }

    void OnTriggerStay(Collider Detektor)
    {
        if (Type == SameSceneTransitioners.ButtonDoor)
        {
            if (Detektor.gameObject == PlayerS)
            {

                // The flag is set again on every physics step, so the icon and the button check
                // still work if the enter event came before PlayerS was known.
                if (!PlayerHere) PlayerHere = true;

            }
        }
    }

    void OnTriggerExit(Collider Detektor)
        {
           
            // Exit clears the flag for any door type, not only ButtonDoor.
            if (Detektor.gameObject == PlayerS)
            {
            PlayerHere = false;
            }
        }
    
        // Start is called before the first frame update
        void Start()
    {
        // Starts fully transparent, so the overlay that OnGUI draws stays invisible until a fade
        // begins.
        GuiColor.a = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The player and its movement component are looked up every frame until found, and the
        // state machine runs only once both exist.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }

        if (Inputter == null)
        {
            Inputter = Trackingtong.ExploreFiller(Inputter);
        }

        if (Inputter !=null)
        {
            if (PlayerS !=null)
            {
                TeleporterDoorManagerMethod();
            }
        }

        // Shows or hides the action icon from the trigger flag, whatever the fade state.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
    }


    private void OnGUI()
    {
        // The overlay is drawn in every non-idle state, including Waiting and SpewingPlayer;
        // GuiDepther orders it against other OnGUI drawers.
        if (CurrState != TeleporterStates.Idling)
        {
            GUI.color = GuiColor;
            GUI.depth = GuiDepther;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
        }
    }

    /// <summary>
    /// Pauses the player and starts the fade toward the given position, keeping whatever ToLights
    /// and backgrounds are already set.
    /// </summary>
    public void MakeTeleportation(Vector3 Pooser)
    {
        Inputter.Over_State = Explore_Movement.Player_States.Paused;
        TargetPosition = new Vector2(Pooser.x, Pooser.y);
        CurrState = TeleporterStates.FadingIn;


    }

    /// <summary>
    /// Works like the overload above but also picks the lighting branch, which decides between the
    /// inside and outside paths in WaitToUnFade.
    /// </summary>
    public void MakeTeleportation(Vector3 Pooser, TransitionerLights ToMakeLights)
    {
        ToLights = ToMakeLights;
        Inputter.Over_State = Explore_Movement.Player_States.Paused;
        TargetPosition = new Vector2(Pooser.x, Pooser.y);
        CurrState = TeleporterStates.FadingIn;


    }

    /// <summary>
    /// The damage tier is raised first, so the switch sees the new value: from 1, it lands in case
    /// 2 and picks a random level-2 room.
    /// </summary>
    public void MakeTeleportation2()
    {
        Manager.FightDamageLevel += 1;

        Inputter.Over_State = Explore_Movement.Player_States.Paused;
        
        switch(Manager.FightDamageLevel)
        {
            case 0:
                TargetPosition = TargetPositionsLevel1[Random.Range(0, TargetPositionsLevel1.Length)];
                ToLights = TransitionerLights.InsideDryLights;
                Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
                Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
                break;

            case 1:
                TargetPosition = TargetPositionsLevel1[Random.Range(0, TargetPositionsLevel1.Length)];
                // This path switches the puzzle object off, while the button path in tier 1
                // switches it on.
                if (PuzzleMan != null) PuzzleMan.SetActive(false);
                ToLights = TransitionerLights.InsideDryLights;
                Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
                Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
                break;

            case 2:
                TargetPosition = TargetPositionsLevel2[Random.Range(0, TargetPositionsLevel2.Length)];
                ToLights = TransitionerLights.InsideDryLights;
                Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
                Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.SecondIn; 
                break;

            case 3:
                TargetPosition = TargetPositionsLevel3[Random.Range(0, TargetPositionsLevel3.Length)];
                ToLights = TransitionerLights.InsideWetLights;
                Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
                Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
                break;
        }
        // This must follow the switch, because the background is chosen by comparing the new
        // TargetPosition with entries of the level arrays.
        BackGroundsAblerM(true);
        Manager.CurrBackState = SalserissimoManagerScr.BackCombatStates.Insided;
        CurrState = TeleporterStates.FadingIn;


    }
    /// <summary>
    /// Called once per frame from Update. Each state advances the fade by one step or waits;
    /// Waiting has no case, so the coroutine alone moves the state on.
    /// </summary>
    void TeleporterDoorManagerMethod()
    {
        switch(CurrState)
        {
            case TeleporterStates.Idling:

                if(PlayerHere)
                { 

                    if (Inputter.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if (Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            // Entry needs the player inside the trigger, exploring, grounded and
                            // with exactly zero horizontal velocity, plus a button press on this
                            // frame.
                            if (PlayerS.GetComponent<Rigidbody>().velocity.x == 0)
                            {

                                if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                                {   
                                    // RandNum indexes the level-2 and level-3 arrays, so the
                                    // values RandomizerMethod returns for these arguments must
                                    // stay within those arrays.
                                    int RandNum = Trackingtong.RandomizerMethod(2, 0, 8000, 0);
                                    Inputter.Over_State = Explore_Movement.Player_States.Paused;

                                    switch (Manager.FightDamageLevel)
                                    {
                                        case 0:
                                            // Tiers 0 and 1 always use the first level-1 room;
                                            // only tiers 2 and 3 use RandNum.
                                            TargetPosition = TargetPositionsLevel1[0];
                                            ToLights = TransitionerLights.InsideDryLights;
                                            Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
                                            Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
                                            break;

                                        case 1:
                                            TargetPosition = TargetPositionsLevel1[0];
                                            if (PuzzleMan != null) PuzzleMan.SetActive(true);
                                            ToLights = TransitionerLights.InsideDryLights;
                                            Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn2;
                                            Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn2;
                                            break;

                                        case 2:
                                            TargetPosition = TargetPositionsLevel2[RandNum];
                                            ToLights = TransitionerLights.InsideDryLights;
                                            Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
                                            Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
                                            break;

                                        case 3:
                                            TargetPosition = TargetPositionsLevel3[RandNum];
                                            ToLights = TransitionerLights.InsideWetLights;
                                            Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
                                            Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
                                            break;
                                    }
                                    BackGroundsAblerM(true);
                                    Manager.CurrBackState = SalserissimoManagerScr.BackCombatStates.Insided;
                                    CurrState = TeleporterStates.FadingIn;
                                }
                            }
                        }
                    }
                
                }
                
                break;

            case TeleporterStates.FadingIn:

                if (GuiColor.a < 1)
                {
                    GuiColor.a += 1 / FadeFraction;
                }

                // This is checked on the same frame as the last increment, so the switch to
                // Waiting needs no extra frame, and the EnableOnUse objects turn on while the
                // screen is black.
                if (GuiColor.a >= 1)
                {
                    CheckIfEnablesOnUse();

                    StartCoroutine(WaitToUnFade());
                    CurrState = TeleporterStates.Waiting;
                }

                break;

            case TeleporterStates.OutFadingOut:

                if (GuiColor.a > 0)
                {
                    // While the screen clears, the player is pinned at the target every frame,
                    // with velocity and movement zeroed.
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Inputter.MovementVector = Vector3.zero;
                    PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);


                    GuiColor.a -= 1 / FadeFraction;
                }

                if (GuiColor.a <= 0)
                {
                    // Spew time is absolute: with PreSpewTime 1.5 and the fade ending at Time.time
                    // 10, the toss happens on the first frame after 11.5.
                    SpewTimeHolder = Time.time + PreSpewTime;
                    CurrState = TeleporterStates.SpewingPlayer;
                }
                break;

            case TeleporterStates.FadingOut:
                if (GuiColor.a > 0)
                {
                    GuiColor.a -= 1 / FadeFraction; 
                }

                if (GuiColor.a <= 0)
                {
                    // If the coroutine left the camera following another object, it is handed back
                    // to the player before control returns.
                    GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");

                    if (CameraMan.GetComponent<Character_Follow>().CurrentStates == Character_Follow.CameraStates.FollowingOther)
                    {
                        CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

                    }
                    Inputter.Over_State = Explore_Movement.Player_States.Exploring;
                    CurrState = TeleporterStates.Idling;
                }
                break;

            case TeleporterStates.SpewingPlayer:
                if (Time.time > SpewTimeHolder)
                {
                    // Sounds[19] must exist in the manager's list.
                    Trackingtong.PlayOneShotOnSecondary(Manager.Sounds[19].Clip);
                    // Undoes the hiding done in ToOutsideMoverM.
                    PlayerS.GetComponent<Renderer>().enabled = true;
                    GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");

                    if (CameraMan.GetComponent<Character_Follow>().CurrentStates == Character_Follow.CameraStates.FollowingOther)
                    {
                        
                        CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

                    }

                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Inputter.MovementVector = Vector3.zero;
                    // Velocity and movement are zeroed and the state is set to Tossed before the
                    // push is applied, so the toss starts from rest.
                    Inputter.Over_State = Explore_Movement.Player_States.Tossed;

                    Trackingtong.PlayerDamageAndTossUp(PlayerS, 0, Vector3.up, PushForce, UpPushForce);
                    // Health drops by exactly one here, on top of whatever PlayerDamageAndTossUp
                    // does with its damage argument of 0.
                    PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= 1;

                    CurrState = TeleporterStates.Idling;

                }
                else
                {
                    // Until PreSpewTime has passed, the player stays frozen at the target.
                    PlayerS.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    Inputter.MovementVector = Vector3.zero;
                    PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
                }
                break;

        }
    }
    /// <summary>
    /// Runs once per transition, at full black. The camera speed is saved and raised to 40 so the
    /// camera reaches the new spot while the screen is hidden, then restored after WaitTimeFade
    /// seconds.
    /// </summary>
    IEnumerator WaitToUnFade()
    {
        GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");
        TempCameraManSpeed = CameraMan.GetComponent<Character_Follow>().spped;
        CameraMan.GetComponent<Character_Follow>().spped = 40f;
        // Looked up by name on each run; if no object has that name, nothing is moved.
        GameObject HandyMan = GameObject.Find("Mr Handy");

        switch(ToLights)
        {
            case TransitionerLights.NormalLights:

                // Interior and exterior roots are swapped only when InsidesParent is assigned, and
                // OutsidesParent is then expected to be assigned too.
                if (InsidesParent != null)
                {
                    OutsidesParent.SetActive(true);
                    InsidesParent.SetActive(false);
                }

                GameObjectsMaker(true, NormalLights);
                GameObjectsMaker(false, InsideDryLights);
                GameObjectsMaker(false, InsideWetLights);

                
                // On the outside branch, the camera mode is set before the wait, and
                // ToOutsideMoverM places the player after it.
                Manager.CameraMode = SalserissimoManagerScr.CameraStates.InBigCombat;
                yield return new WaitForSeconds(WaitTimeFade);



                ToOutsideMoverM(CameraMan);
                break;

            case TransitionerLights.InsideDryLights:

                if (InsidesParent != null)
                {
                    OutsidesParent.SetActive(false);
                    InsidesParent.SetActive(true);
                }
                GameObjectsMaker(false, NormalLights);
                GameObjectsMaker(true, InsideDryLights);
                GameObjectsMaker(false, InsideWetLights);

                // Before entering a room, the pooled switches and smoke are returned and the
                // manager's smoking is stopped, so none of them remain active after the move.
                DestroyAllSwitchesM();
                KillTheSmokeM();
                Manager.CameraMode = SalserissimoManagerScr.CameraStates.Normal;
                // The camera follows the player through FollowingOther, and the FadingOut state
                // later sets it back to FollowingPlayer.
                CameraMan.GetComponent<Character_Follow>().OtherToFollow = PlayerS;
                CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Manager.StopSmokingM();
                // The player moves at full black, before the wait, so the camera has WaitTimeFade
                // seconds to catch up at speed 40.
                PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);

                if(HandyMan!=null)
                { 
                    HandyMan.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyMan.transform.position.z);
                }


                yield return new WaitForSeconds(WaitTimeFade);
                CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;

                if (ToLights!=TransitionerLights.NormalLights)
                {
                    // The countdown starts only after the wait, while the screen is still black.
                    Manager.StartCountdownM();
                }

                // Sets the left input flag and clears the right one on the movement component
                // before control returns.
                Inputter.left = true;
                Inputter.right = false;
                CurrState = TeleporterStates.FadingOut;
                break;

            // Takes the same steps as the dry branch, with the wet lights enabled instead.
            case TransitionerLights.InsideWetLights:

                if (InsidesParent != null)
                {
                    OutsidesParent.SetActive(false);
                    InsidesParent.SetActive(true);
                }

                GameObjectsMaker(false, NormalLights);
                GameObjectsMaker(false, InsideDryLights);
                GameObjectsMaker(true, InsideWetLights);

               
                DestroyAllSwitchesM();
                KillTheSmokeM();
                Manager.CameraMode = SalserissimoManagerScr.CameraStates.Normal;
                CameraMan.GetComponent<Character_Follow>().OtherToFollow = PlayerS;
                CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Manager.StopSmokingM();
                PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);

                if (HandyMan != null)
                {
                    HandyMan.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyMan.transform.position.z);
                }

                yield return new WaitForSeconds(WaitTimeFade);
                CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;
                
                if (ToLights != TransitionerLights.NormalLights)
                {
                    Manager.StartCountdownM();
                }
                Inputter.left = true;
                Inputter.right = false;
                CurrState = TeleporterStates.FadingOut;
                break;

        }

    }

     /// <summary>
     /// At full black on the outside path, this hides the player's renderer, parks the player at
     /// the target in the Interacting state, and points the camera at the manager's
     /// BackSalserissimo object; SpewingPlayer later shows and tosses the player.
     /// </summary>
     void ToOutsideMoverM(GameObject CameraMan)
    {
        Manager.StopSmokingM();
        PlayerS.GetComponent<Renderer>().enabled = false;


        PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);

       
        PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;

        GameObject HandyMan = GameObject.Find("Mr Handy");
        if (HandyMan != null)
        {
            HandyMan.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyMan.transform.position.z);
        }

        Character_Follow CamMan = CameraMan.GetComponent<Character_Follow>();
        // Restores the camera speed saved in WaitToUnFade.
        CamMan.spped = TempCameraManSpeed;
        CamMan.OtherToFollow = Manager.BackSalserissimo;
        CamMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        Inputter.left = true;
        Inputter.right = false;
        CurrState = TeleporterStates.OutFadingOut;

    }

    /// <summary>
    /// Moves the player and the helper object, restores the camera speed and starts the countdown,
    /// then hands off to FadingOut, without swapping lights or interiors.
    /// </summary>
    void NonOutsideMoverM(GameObject CameraMan)
    {
        Manager.StopSmokingM();
        PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);

        GameObject HandyMan = GameObject.Find("Mr Handy");
        if (HandyMan != null)
        {
            HandyMan.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyMan.transform.position.z);
        }

        CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;

        if (ToLights != TransitionerLights.NormalLights)
        {
            Manager.StartCountdownM();
        }
        Inputter.left = true;
        Inputter.right = false;
        CurrState = TeleporterStates.FadingOut;
    }
    /// <summary>
    /// Sets every object in the array to the given active state.
    /// </summary>
    void GameObjectsMaker(bool Activate, GameObject[] Objects)
    {
        for ( int i = 0; i < Objects.Length; i++)
        {
            Objects[i].SetActive(Activate);
        }
    }

    /// <summary>
    /// Returns the parent transform of every object tagged "ForestLeaves" to the pool; tagged
    /// objects without a parent are left as they are.
    /// </summary>
    void DestroyAllSwitchesM()
    {
        GameObject[] DaCentipede = GameObject.FindGameObjectsWithTag("ForestLeaves");

        for( int i =0; i < DaCentipede.Length; i++)
        {
            if (DaCentipede[i] != null)
            {
                if (DaCentipede[i].transform.parent != null)
                    ObjectPool.Recycle<Transform>(DaCentipede[i].transform.parent.transform);
            }
        }

    }

    /// <summary>
    /// Turns on each object in EnableOnUse; it is called once the fade is fully black.
    /// </summary>
    void CheckIfEnablesOnUse()
    {
        if (EnableOnUse.Length != 0)
        {
            for (int i = 0; i < EnableOnUse.Length; i++)
            {
                EnableOnUse[i].SetActive(true);
            }
        }

    }



    /// <summary>
    /// Passing false hides every background; passing true shows exactly one, picked by which array
    /// entry TargetPosition equals, using Vector2 equality, which tolerates tiny float differences.
    /// If no entry matches, the backgrounds stay as they are.
    /// </summary>
    void BackGroundsAblerM(bool Activer)
    {
        if (Activer == false )
        { 
            for( int i =0; i < Backgrounds.Length; i++)
            {
                 Backgrounds[i].SetActive(false);
            }
        }

        if (Activer == true)
        { 
            // Order matters: if two arrays share a position, the earlier check wins.
            if(TargetPosition == TargetPositionsLevel1[0])
            {
                Backgrounds[0].SetActive(true);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(false);
            } else if (TargetPosition == TargetPositionsLevel2[0])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(true);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(false);

            }
            else if (TargetPosition == TargetPositionsLevel2[1])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(true);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(false);

            }
            else if (TargetPosition == TargetPositionsLevel3[0])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(true);
                Backgrounds[4].SetActive(false);

            }
            else if (TargetPosition == TargetPositionsLevel3[1])
            {
                Backgrounds[0].SetActive(false);
                Backgrounds[1].SetActive(false);
                Backgrounds[2].SetActive(false);
                Backgrounds[3].SetActive(false);
                Backgrounds[4].SetActive(true);
            }
        }


    }

    /// <summary>
    /// Acts only when the manager's BackSmokeManager is already inactive in the hierarchy; it then
    /// returns every object tagged "Silver Key" to the pool.
    /// </summary>
    void KillTheSmokeM()
    {
        if (!Manager.BackSmokeManager.activeInHierarchy)
        {
            Manager.BackSmokeManager.SetActive(false);
            GameObject[] DaSmoke = GameObject.FindGameObjectsWithTag("Silver Key");

            for (int i = 0; i < DaSmoke.Length; i++)
            {
                if (DaSmoke[i] != null)
                {

                    ObjectPool.Recycle<Transform>(DaSmoke[i].transform);

                }
            }
           
        }
    }
}
