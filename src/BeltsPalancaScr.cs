/*
 * A lever the player uses while standing in its trigger. A press raises the switch flag on every
 * belt manager found under Belts, plays a use sound and a looped shake sound, shakes the camera
 * and toggles the lever sprite between two names, copying the result to the linked lever sprites.
 * The trigger callbacks cache the player's Explore_Movement and track whether the player is
 * present. Update runs a two-state machine: Idle shows the action icon and waits for an
 * interaction, and Using holds the player in Interacting until a deadline, then hands control
 * back. Start must fill the manager and sprite arrays before the first press.
 */
using UnityEngine;

public class BeltsPalancaScr : MonoBehaviour
{
   public GameObject Icon;

    bool PlayerHere;

   public string SpriteName1;
    public string SpriteName2;

    public GameObject[] Levers;

    tk2dSprite[] LeverSpritters;

   public GameObject[] Belts;

    LabBeltsManagerScr[] BeltManagers;

    tk2dSprite Spritter;

    GameObject PlayerS;
    Explore_Movement Explorer;

    public float ShakeOffset;
    public float ShakeTime;
    public AnimationCurve ShakeCurve;

    public AudioClip UseSound;
    public AudioClip ShakeSound;

    public Staters CurrState;

    /// <summary>
    /// Time at which the Using state ends and the player is released.
    /// </summary>
    float Maxtime;

    public enum Staters
    {
        Idle, Using
    }

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // The player's movement component is looked up on first contact only and then reused.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            PlayerHere = true;
        }
    }

    /// <summary>
    /// Sets presence again on every physics step while the player stays inside, using the same
    /// one-time lookup as on entry.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        ScriptsFillerM();
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:

                Trackingtong.ActionIconEnabler(Icon, PlayerHere);

                IdleM();
                break;
            case Staters.Using:

                Trackingtong.ActionIconEnabler(Icon, false);

                UsingM();
                break;
        }
    }

    void UsingM()
    {
        // Using lasts ShakeTime plus one second; with ShakeTime 2 and a press at t=10, the player
        // is released on the first frame after t=13.
        if(Time.time > Maxtime)
        {
            Trackingtong.StopLoopedInSecondary();

            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrState = Staters.Idle;

        }
    }

    void IdleM()
    {
        // The && stops before Explorer is read unless PlayerHere is true, and PlayerHere is only
        // set after the trigger has assigned Explorer.
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            EnterPressM();
        }
    }

    void EnterPressM()
    {
        Trackingtong.PlayOneShotOnSecondary(UseSound);
        Trackingtong.PlayLoopedInSecondary(ShakeSound);

        Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        Maxtime = ShakeTime + 1f + Time.time;

        CurrState = Staters.Using;

        BeltsSwitchingM();

        Trackingtong.ShakeTheCamM(ShakeOffset, ShakeTime, ShakeCurve);

        // Toggles between the two names. If the current sprite matches neither, it stays as it is,
        // and the levers still receive that current name.
        if (Spritter.CurrentSprite.name == SpriteName1)
        {
            Spritter.SetSprite(SpriteName2);

        }
        else if (Spritter.CurrentSprite.name == SpriteName2)
        {
            Spritter.SetSprite(SpriteName1);
        }

        MakeLeversSpritters(Spritter.CurrentSprite.name);
    }

    void BeltsSwitchingM()
    {
        for (int a = 0; a < BeltManagers.Length; a++)
        {
            // Raises Switcher on every cached manager in one pass.
            if (BeltManagers[a] != null) BeltManagers[a].Switcher = true;
        }
    }

    void MakeLeversSpritters(string Spritter)
    {
        if (Levers.Length != 0)
        {
            for (int a = 0; a < Levers.Length; a++)
            {
                // LeverSpritters runs parallel to Levers and is filled in ScriptsFillerM.
                LeverSpritters[a].SetSprite(Spritter);
            }
        }
    }

    void ScriptsFillerM()
    {
        // For each belt b, the inner loop stores b's child manager in the first empty slot, so
        // slots follow the order of Belts. With two belts, b=0 fills slot 0, and b=1 skips slot 0
        // and fills slot 1. A belt with no manager leaves its slot null, and the next belt then
        // fills that slot, shifting later managers down by one.
        BeltManagers = new LabBeltsManagerScr[Belts.Length];

        for (int b = 0; b < Belts.Length; b++)
        {
            for (int a = 0; a < Belts.Length; a++)
            {
                if(BeltManagers[a] == null)
                {
                    BeltManagers[a] = Belts[b].GetComponentInChildren<LabBeltsManagerScr>();

                    break;
                }
            } 
        }

        LeverSpritters = new tk2dSprite[Levers.Length];

        for (int a = 0; a < Levers.Length; a++)
        {
            LeverSpritters[a] = Levers[a].GetComponent<tk2dSprite>();
        }
    }
}
