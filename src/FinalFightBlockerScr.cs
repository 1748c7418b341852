/*
 * Shows the action icon while the player stands in this trigger. When the player interacts there,
 * it asks the manager to start the final-blow conversation. It then switches to Unuseable, which
 * keeps the icon hidden for good, so the conversation can be started only once.
 */
using UnityEngine;

public class FinalFightBlockerScr : MonoBehaviour
{
    public enum Staters
    {
        Useable = 0,
        Unuseable = 1

    }

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public StitchesFinalFightManager Manager;
    public GameObject ActionIcon;

    private bool PlayerHere;
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public AudioClip FinalAnimPrepSound;

    public Staters CurrState;
    // Use this for initialization
    void Start()
    {
        // The player is looked up once here; the trigger checks compare against this reference,
        // and Explorer is read from it.
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerHere = false;
        CurrState = Staters.Useable;
    }
    
    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Useable:
                {
                    // Called every frame, so the icon follows PlayerHere.
                    Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                    if (PlayerHere)
                    {
                        if(Trackingtong.CheckIfCanInteract(Explorer))
                        {
                            Manager.MakeFinalBlowConv();
                            CurrState = Staters.Unuseable;
                        }
                    }
                    break;
                }
            case Staters.Unuseable:
                {
                    Trackingtong.ActionIconEnabler(ActionIcon, false);
                    break;
                }
        }
    }

    private void OnTriggerEnter(Collider Detektor)
    {
        // Any other collider entering or leaving is ignored.
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }
}
