/*
 * Runs a scripted intro cutscene as a per-frame state machine. Update calls UberM, which picks one
 * handler for CurrState, and each handler moves CurrState on once its condition is met. The chain
 * goes from a button press inside the trigger zone, through the second door opening, the hero
 * running left, a full-screen fade drawn in OnGUI, a minion dialog and a second fade, to the third
 * door, and then the component disables itself. Door steps advance through tk2d AnimationCompleted
 * callbacks, fade waits run through coroutines, and tuning numbers and sounds are read from Values
 * and Clips by fixed index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecondIntroManager : MonoBehaviour {

    //SO
    public Texture2D Filter;

    public GameObject ActionIcon;
    /// <summary>
    /// Alpha 0 shows the scene and 1 fully covers it; the fade handlers step it by Values[1] once
    /// per frame.
    /// </summary>
    private Color GuiColorer = Color.white;

    /// <summary>
    /// Indices in use: 0 is the x where the first run stops, 1 the alpha step per frame, 2 the
    /// seconds held at full fade, 3 and 4 dialog indices, and 5 the x where the second run stops.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Clips[0] is played when a door opens and Clips[1] when one closes.
    /// </summary>
    public List<AudioClipsBuilder> Clips = new List<AudioClipsBuilder>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Section 1 Objs and Cache
    private bool PlayerHere;
    public GameObject Hero;
    private Explore_Movement HeroExplore;
    private tk2dSpriteAnimator HeroAmminator;

    public GameObject SecondDoor;
    private tk2dSpriteAnimator SecondAmminator;

    //Section 2 Objs and Cache
    public GameObject ThirdDoor;
    private tk2dSpriteAnimator ThirdAmminator;
    public GameObject[] SimpleMinions;
    private tk2dSpriteAnimator[] SimpleMinionsAmminators;
    private DialogScript Dialogger;
    public GameObject [] ActMinions;
    public GameObject ConvAnchor;
    public Character_Follow CameraMan;
    public GameObject SimbolPlayer;

    //LOGIC
    public enum ManagerStates { Idle, OpeningSecond, MovingHero1, ClosingSecond, FirstFading, FirstUnfading, MinionsTalking, SecondFading, SecondUnfading, OpeningThird, MovingHero2, ClosingThird, Done }
    /// <summary>
    /// ClosingSecond and Done are never assigned, and UberM sends them to its default branch, which
    /// does nothing.
    /// </summary>
    public ManagerStates CurrState;
    Matrix4x4 Matrixt;
    /// <summary>
    /// Built once in Start, so each StartCoroutine below runs that same enumerator instance.
    /// </summary>
    IEnumerator FirstWait2;
    IEnumerator FirstWait3;
    /// <summary>
    /// The fully faded branches run on every frame while their coroutine waits, so these flags make
    /// each coroutine start only once.
    /// </summary>
    bool Jaded2 = false;
    bool Jaded1 = false;
    /// <summary>
    /// In the held states the hero is teleported here every frame, so physics and input cannot move
    /// him.
    /// </summary>
    Vector3 HeroHoldPos;

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }

    /// <summary>
    /// Setting the flag again on every physics step keeps it true while the player stays inside the
    /// trigger.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    //---------------------BUILD MONOS

    void Start() //<------START
    {
        // Overrides any camera set in the inspector; if nothing is tagged MainCamera, FindWithTag
        // returns null and this line throws.
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

        CurrState = ManagerStates.Idle;

        HeroAmminator = Hero.GetComponent<tk2dSpriteAnimator>();
        HeroExplore = Hero.GetComponent<Explore_Movement>();

        SecondAmminator = SecondDoor.GetComponent<tk2dSpriteAnimator>();
        ThirdAmminator = ThirdDoor.GetComponent<tk2dSpriteAnimator>();

        // Indices match SimpleMinions, so animator 0 belongs to the minion that MinionsTalkingM
        // turns idle.
        SimpleMinionsAmminators = new tk2dSpriteAnimator[SimpleMinions.Length];

        for (int i = 0; i < SimpleMinions.Length; i++)
        {
            SimpleMinionsAmminators[i] = SimpleMinions[i].GetComponent<tk2dSpriteAnimator>();
        }

        // The ActMinions stay hidden until ThirdCloserDel shows them at the end of the sequence.
        foreach(GameObject Building in ActMinions)
        {
            Building.SetActive(false);
        }

        // Starts fully transparent, so the first fade begins from nothing.
        GuiColorer.a = 0f;

        Dialogger = GetComponent<DialogScript>();

        // These only create the enumerators; the fade handlers start them later.
        FirstWait2 = WaitToUnfade1();
        FirstWait3 = WaitToUnfade2();
    }

    void Update()
    {
        UberM();
    }

    //---------------------GUI MONOS

    void OnGUI()    //<------ONGUI
    {
        GUI.depth = 0;

        GUI.color = GuiColorer;

        // The overlay is drawn only in the fade states, which run back to back with the waits in
        // between.
        if (CurrState == ManagerStates.FirstUnfading || CurrState == ManagerStates.FirstFading || CurrState == ManagerStates.SecondUnfading || CurrState == ManagerStates.SecondFading)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }

    //---------------------UberState

    void UberM()
    {
        switch (CurrState)
        {
            default:
                break;

            case ManagerStates.Idle:
                IdleM();
                break;

            case ManagerStates.OpeningSecond:
                SecondOpeningM();
                break;

            case ManagerStates.MovingHero1:
                MovingHero1M();
                break;

            case ManagerStates.FirstFading:
                FirstFadingM();
                break;

            case ManagerStates.FirstUnfading:
                FirstUnfadingM();
                break;

            case ManagerStates.MinionsTalking:
                MinionsTalkingM();
                break;

            case ManagerStates.SecondFading:
                SecondFadingM();
                break;

            case ManagerStates.SecondUnfading:
                SecondUnfadingM();
                break;

            case ManagerStates.OpeningThird:
                ThirdDoorOpenM();
                break;

            case ManagerStates.MovingHero2:
                MovingHero2M();
                break;

            case ManagerStates.ClosingThird:
                ClosingThirdM();
                break;
        }
    }

    //---------------------ActualLogic

    void ClosingThirdM()
    {
        // Assigning rather than adding replaces whatever callback the third door had, so setting
        // it again every frame has no extra effect.
        ThirdAmminator.AnimationCompleted = ThirdCloserDel;
    }

    void ThirdCloserDel(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        HeroExplore.right = false;
        HeroExplore.left = true;
        HeroExplore.Over_State = Explore_Movement.Player_States.Exploring;

        foreach(GameObject Building in ActMinions)
        {
            Building.SetActive(true);
        }

        SimbolPlayer.SetActive(false);

        // Disabling the component stops Update and OnGUI, so the state machine never runs again.
        this.enabled = false;
    }

    void MovingHero2M()
    {
        // Same pattern as MovingHero1M, but it stops at Values[5] and uses the third door.
        if (Hero.transform.position.x > Values[5].ParamValue)
        {
            if (!HeroAmminator.IsPlaying("Hero L Run"))
            {
                HeroAmminator.Play("Hero L Run");
            }
            else
            {
                // Velocity is set only once the run animation is playing, so on the first frame
                // the hero starts the animation and from the next frame he moves.
                Hero.GetComponent<Rigidbody>().velocity = new Vector3(-HeroExplore.Movement_Speed, 0, 0);
            }
        } else
        {
            if (!HeroAmminator.IsPlaying("Hero L Idle"))
            {
                HeroAmminator.Play("Hero L Idle");
            }

            ThirdAmminator.Play("Side Door Close");

            // The collider has been off since SecondFadingM, so the close sound plays once, on the
            // frame the hero reaches the stop point.
            if (!ThirdDoor.GetComponent<Collider>().enabled)
            {
                Trackingtong.PlayOneShotOnSecondary(Clips[1].Clip);
            }
            
            ThirdDoor.GetComponent<Collider>().enabled = true;

            Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;

            CurrState = ManagerStates.ClosingThird;
        }
    }

    void ThirdDoorOpenM()
    {
        KeepHeroHoldedM();

        ThirdAmminator.AnimationCompleted = ThirdOpennerDel;
    }

    void ThirdOpennerDel(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // The callback stays attached after the state changes, so this check keeps a later
        // animation completion from setting the state again.
        if (CurrState == ManagerStates.OpeningThird)
        {
            HeroExplore.Over_State = Explore_Movement.Player_States.Other;
            CurrState = ManagerStates.MovingHero2;
        }
    }

    void SecondUnfadingM()
    {
        KeepHeroHoldedM();

        if (GuiColorer.a > 0)
        {
            // With a step of 0.05, the overlay clears in 20 frames; alpha can pass below 0, which
            // still ends the fade because the test is > 0.
            GuiColorer.a -= Values[1].ParamValue;
        }
        else
        {
            ThirdAmminator.Play("Side Door Open");
            Trackingtong.PlayOneShotOnSecondary(Clips[0].Clip);
            CurrState = ManagerStates.OpeningThird;
        }
    }

    void SecondFadingM()
    {
        KeepHeroHoldedM();

        if(GuiColorer.a < 1)
        {
            GuiColorer.a += Values[1].ParamValue;

            // The minions keep walking right behind the darkening screen and are then hidden once
            // it is fully dark.
            for (int i = 0; i < SimpleMinions.Length; i++)
            {
                SimpleMinions[i].transform.Translate(Vector3.right * HeroExplore.Movement_Speed * Time.deltaTime);
            }
        }
        else
        {

            foreach (GameObject Minion in SimpleMinions)
            {
                Minion.SetActive(false);
            }

            // Waits until the camera has left its CutScene state before handing it back to the
            // player, restoring the hero's GUI and starting the timed wait.
            if (CameraMan.CurrentStates != Character_Follow.CameraStates.CutScene)
            {
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

                ThirdDoor.GetComponent<Collider>().enabled = false;

                Hero.GetComponent<GuiCharacterElements>().enabled = true;
                Hero.GetComponent<GuiCharacterElements2>().enabled = true;
                Hero.GetComponent<GuiCharacterElements3>().enabled = true;

                if (!Jaded2)
                {
                    StartCoroutine(FirstWait3);
                    Jaded2 = true;
                }
                
            }
        }
    }

    IEnumerator WaitToUnfade2()
    {
        yield return new WaitForSeconds(Values[2].ParamValue);

        // The hold y is the hero's raised y minus 0.2. If the hero stood at y 1.0, he was held at
        // 1.2 and is now placed back at 1.0, beside the third door.
        HeroHoldPos = new Vector3(ThirdDoor.transform.position.x + 0.3f, Hero.transform.position.y, Hero.transform.position.z);
        HeroHoldPos -= Vector3.up * 0.2f;

        Hero.transform.position = new Vector3(ThirdDoor.transform.position.x + 0.3f, Hero.transform.position.y, Hero.transform.position.z);

        CurrState = ManagerStates.SecondUnfading;
    }

    void MinionsTalkingM()
    {
        KeepHeroHoldedM();

        // The dialog counts as finished once the DialogScript component is no longer enabled.
        if (GetComponent<DialogScript>().enabled)
        {
            // When the dialog reaches index Values[3], the first minion switches to its left idle
            // animation.
            if (Dialogger.CurrentDialog == Mathf.RoundToInt(Values[3].ParamValue) && !SimpleMinionsAmminators[0].IsPlaying("Kid L Idle"))
            {
                SimpleMinionsAmminators[0].Play("Kid L Idle");
            }

            // From dialog index Values[4] onward, every minion runs right at the hero's movement
            // speed.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[4].ParamValue))
            {
                for (int i = 0; i < SimpleMinions.Length; i++)
                {
                    if (!SimpleMinionsAmminators[i].IsPlaying("Kid R Run"))
                    {
                        SimpleMinionsAmminators[i].Play("Kid R Run");
                    }

                    SimpleMinions[i].transform.Translate(Vector3.right * HeroExplore.Movement_Speed * Time.deltaTime);
                }
            }

            // Velocity and MovementVector are cleared every frame, so the hero stays still and
            // idle for the whole dialog.
            Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;
            HeroExplore.MovementVector = Vector3.zero;

            if (!HeroAmminator.IsPlaying("Hero L Idle"))
            {
                HeroAmminator.Play("Hero L Idle");
            }
        }
        else
        {
            if (HeroExplore.Over_State != Explore_Movement.Player_States.Spawning)
            {
                HeroExplore.Over_State = Explore_Movement.Player_States.Spawning;
            }

            // The hero was set to Spawning on the line above before the second fade starts.
            CurrState = ManagerStates.SecondFading;
        }

    }

    void FirstUnfadingM()
    {
        KeepHeroHoldedM();

        if (GuiColorer.a > 0)
        {
            GuiColorer.a -= Values[1].ParamValue;
        }
        else
        {
            // The hold point moves to the hero's new x beside the third door and keeps the raised
            // y.
            HeroHoldPos = new Vector3(ThirdDoor.transform.position.x + 0.3f, Hero.transform.position.y, Hero.transform.position.z);

            GetComponent<DialogScript>().enabled = true;
            CurrState = ManagerStates.MinionsTalking;
        }
    }

    void FirstFadingM()
    {
        KeepHeroHoldedM();

        if (GuiColorer.a < 1)
        {
            GuiColorer.a += Values[1].ParamValue;
        }
        else
        {
            // While the screen is fully dark, the hero is moved to 0.3 units to the right of the
            // third door.
            Hero.transform.position = new Vector3(ThirdDoor.transform.position.x + 0.3f, Hero.transform.position.y, Hero.transform.position.z);

            Hero.GetComponent<GuiCharacterElements>().enabled = false;
            Hero.GetComponent<GuiCharacterElements2>().enabled = false;
            Hero.GetComponent<GuiCharacterElements3>().enabled = false;

            Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;

            Hero.transform.position = new Vector3(ThirdDoor.transform.position.x + 0.3f, Hero.transform.position.y, Hero.transform.position.z);

            CameraMan.OtherToFollow = ConvAnchor;

            // The camera goes to ConvAnchor and the wait before unfading starts; Jaded1 keeps the
            // coroutine from being started again.
            if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther && !Jaded1)
            {
                StartCoroutine(FirstWait2);
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
                Jaded1 = true;
            }
        }
    }

    IEnumerator WaitToUnfade1()
    {
        // The screen stays fully dark for Values[2] seconds before FirstUnfadingM starts clearing
        // it.
        yield return new WaitForSeconds(Values[2].ParamValue);
        CurrState = ManagerStates.FirstUnfading;
    }

    void KeepHeroHoldedM()
    {
        Hero.transform.position = HeroHoldPos;
    }

    void MovingHero1M()
    {
        // The hero runs left until his x is no longer greater than Values[0].
        if (Hero.transform.position.x > Values[0].ParamValue)
        {
            if (!HeroAmminator.IsPlaying("Hero L Run"))
            {
                HeroAmminator.Play("Hero L Run");
            }
            else
            {
                Hero.GetComponent<Rigidbody>().velocity = new Vector3(-HeroExplore.Movement_Speed, 0, 0);
            }
        }
        else
        {
            // The hero is held 0.2 units above the point where he stopped; WaitToUnfade2 later
            // removes this offset.
            HeroHoldPos = Hero.transform.position + (Vector3.up * 0.2f);

            SecondAmminator.Play("Side Door Close");
            // The close sound plays only if the hero still had horizontal velocity when he reached
            // the stop point.
            if (Hero.GetComponent<Rigidbody>().velocity.x != 0f)
            {
                Trackingtong.PlayOneShotOnSecondary(Clips[1].Clip);
            }
            Hero.GetComponent<Explore_Movement>().MovementVector = Vector3.zero;
            Hero.GetComponent<Rigidbody>().velocity = Vector3.zero;

            KeepHeroHoldedM();

            CurrState = ManagerStates.FirstFading;
        }
    }

    void SecondOpeningM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, false);
        // Hides the prompt and waits for the door's open animation to finish; SecondOpennerDel
        // then starts the run.
        SecondAmminator.AnimationCompleted = SecondOpennerDel;
    }

    void SecondOpennerDel(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // The second door's close animation later fires this same callback during FirstFading, and
        // this check keeps it from sending the state back to MovingHero1.
        if (CurrState == ManagerStates.OpeningSecond)
        {
            CurrState = ManagerStates.MovingHero1;
        }
    }

    void IdleM()
    {
        // The action prompt is shown only while the player is inside the trigger.
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);

        if (PlayerHere)
        {
            // Both handled input types listen for the same button; any other input type never
            // starts the sequence.
            switch (HeroExplore.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                    {
                        IdlePressM();
                    }
                    break;

                case Explore_Movement.InputType.PcController:
                    if (NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2"))
                    {
                        IdlePressM();
                    }
                    break;
            }
        }
    }

    void IdlePressM()
    {
        tk2dSpriteAnimator Minator = HeroExplore.gameObject.GetComponent<tk2dSpriteAnimator>();

        // The sequence starts only when the hero is exploring, grounded and playing his first or
        // second animation from Anims.
        if (HeroExplore.Over_State == Explore_Movement.Player_States.Exploring && HeroExplore.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            if (Minator.IsPlaying(HeroExplore.Anims[0].Text) || Minator.IsPlaying(HeroExplore.Anims[1].Text))
            {
                HeroExplore.Over_State = Explore_Movement.Player_States.Other;

            SecondAmminator.Play("Side Door Open");
            Trackingtong.PlayOneShotOnSecondary(Clips[0].Clip);

            // The collider is turned off so the hero can run through the open doorway.
            SecondDoor.GetComponent<Collider>().enabled = false;

            CurrState = ManagerStates.OpeningSecond;
            }
        }

    }



}
