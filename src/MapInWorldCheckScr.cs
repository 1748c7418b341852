/*
 * Lets the player open a map from a spot in the world. Trigger callbacks record whether the player
 * is inside, and Update runs the state logic only when PlayerAndExploreFillerM returns true. In
 * Idle the interact icon follows PlayerHere; an interaction puts the player in Interacting, spawns
 * the pooled map and switches to Active. Active waits until the spawned map can no longer be found
 * by its clone name, then returns to Idle.
 */
using UnityEngine;

public class MapInWorldCheckScr : MonoBehaviour
{
    public enum Staters
    {
        Idle,
        Active
    }

    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Set by trigger enter and stay, cleared on exit.
    /// </summary>
    bool PlayerHere;

    public GameObject InteractIcon;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Component MapFab;
    public Staters CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player")
        {
            if(Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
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

    // Use this for initialization
    void Start ()
    {
        ObjectPool.CreatePool(MapFab);
        CurrState = Staters.Idle;
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}

    void UberM()
    {
        if (Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer))
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    {
                        IdleM();
                        break;
                    }
                case Staters.Active:
                    {
                        ActiveM();
                        break;
                    }
            }
        }
        
    }

    /// <summary>
    /// Looks for the prefab name with "(Clone)" appended. GameObject.Find returns only active
    /// objects, so a map that is deactivated, not only destroyed, counts as closed.
    /// </summary>
    void ActiveM()
    {
        if(GameObject.Find(MapFab.name + "(Clone)") == false)
        {
            CurrState = Staters.Idle;
        }
    }

    void IdleM()
    {
        Trackingtong.ActionIconEnabler(InteractIcon, PlayerHere);
        if (PlayerHere == true)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer) == true)
            {
                Trackingtong.ActionIconEnabler(InteractIcon, false);
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                ObjectPool.Spawn(MapFab);
                CurrState = Staters.Active;
            }
        }
    }

}
