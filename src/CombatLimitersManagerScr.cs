/*
 * Coordinates the eight ability-unlock objects and a pool of particle systems used for unlock
 * sparkles. A caller boots one unlock through ActivateOne, which moves the manager to waiting.
 * Once every unlock has settled, the player's movement component is refreshed and the manager goes
 * idle. While idle it deactivates its own object once all unlock objects are inactive and no
 * sparkle is still alive.
 */
using UnityEngine;

public class CombatLimitersManagerScr : MonoBehaviour {

    //GAMEOBJECTS:
    private GameObject PlayerS;

    //TOOLS:
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //COMPONENTS:
    private Explore_Movement Explorer;
    public GameObject[] Particlers;

    //AUDIO:
    public AudioClip ShineSound;

    //SCRIPTS:
    public CombatObjtAblerScr SwordAbler;
    public CombatObjtAblerScr HammerAbler;
    public CombatObjtAblerScr SlingAbler;
    public CombatObjtAblerScr JumpAbler;
    public CombatObjtAblerScr ShieldAbler;
    public CombatObjtAblerScr DuckAbler;
    public CombatObjtAblerScr TalkAbler;
    public CombatObjtAblerScr PotionAbler;

    //ENUMS:
    public enum Staters
    {
        Idle,
        AwaitingAbler,
    }

    //OTHERS:
    public Staters CurrState;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // The player lookup takes one frame and the component lookup the next; no state runs until
        // both are set.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
                return;
            }
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            return;
        }
        switch (CurrState)
        {
            default:
                return;
            case Staters.Idle:
                DisablerM();
                return;
            case Staters.AwaitingAbler:
                AwaitingAblingM();
                return;
        }
    }

    /// <summary>
    /// Uses the given pool index whether or not that system is already playing.
    /// </summary>
    public void ActivateParticlerM(Vector3 AtPos, Color FeedColor, int Spec)
    {
        if (Explorer == null || PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // The point is moved 4 units against this object's forward and then z is forced to -6, so
        // only the x and y of the shift remain. With forward (0, 0, 1) the result is (AtPos.x,
        // AtPos.y, -6).
        Vector3 ActPos = AtPos + -this.transform.forward * 4f;
        ActPos = new Vector3(ActPos.x, ActPos.y, -6.0f);
        Particlers[Spec].transform.position = ActPos;
        // The colour is set before Play so the new particles use it.
        Particlers[Spec].GetComponent<ParticleSystem>().startColor = FeedColor;
        Particlers[Spec].GetComponent<ParticleSystem>().Play();
        Trackingtong.PlayOneShotOnSecondary(ShineSound);
    }

    public void ActivateParticlerM(Vector3 AtPos, Color FeedColor)
    {
        if (Explorer == null || PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        bool Valer = false;
        int Spec = 0;
        // Picks the first system that is not playing; with an empty pool or every system busy,
        // nothing is shown and no sound plays.
        if (Particlers.Length > 0)
        {
            for (int a = 0; a < Particlers.Length; a++)
            {
                if (Particlers[a].GetComponent<ParticleSystem>().isPlaying == false)
                {
                    Spec = a;
                    Valer = true;
                    break;
                }
            }
        }
        if (Valer == true)
        {
            Vector3 ActPos = AtPos + -this.transform.forward * 4f;
            ActPos = new Vector3(ActPos.x, ActPos.y, -6.0f);
            Particlers[Spec].transform.position = ActPos;

            Particlers[Spec].GetComponent<ParticleSystem>().startColor = FeedColor;
            Particlers[Spec].GetComponent<ParticleSystem>().Play();
            Trackingtong.PlayOneShotOnSecondary(ShineSound);          
        }
    }

    public void ActivateOne(CombatObjtAblerScr ToActivate)
    {
        if (Explorer == null || PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        // The state change makes Update wait for all unlocks to settle before refreshing the
        // player.
        ToActivate.MakeBootM();
        CurrState = Staters.AwaitingAbler;
    }

    public void ActivateOne(CombatObjtAblerScr ToActivate, int Spec)
    {
        if (Explorer == null || PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod3();
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        ToActivate.MakeBootM(Spec);
        CurrState = Staters.AwaitingAbler;
    }

    void AwaitingAblingM()
    {
        // Every one of the eight references must be assigned, as each is read here and in
        // DisablerM.
        if (CheckScrM(SwordAbler) == true &&
        CheckScrM(HammerAbler) == true &&
        CheckScrM(SlingAbler) == true &&
        CheckScrM(JumpAbler) == true &&
        CheckScrM(DuckAbler) == true &&
        CheckScrM(ShieldAbler) == true &&
        CheckScrM(TalkAbler) == true &&
        CheckScrM(PotionAbler) == true)
        {
            Explorer.CombatUseRefreshM();
            CurrState = Staters.Idle;
        }
    }

    bool CheckScrM(CombatObjtAblerScr ToCheck)
    {
        bool Valer = false;
        // Inactive, Done and FindingObjt all count as settled.
        if (ToCheck.CurrState == CombatObjtAblerScr.Staters.Inactive ||
            ToCheck.CurrState == CombatObjtAblerScr.Staters.Done ||
            ToCheck.CurrState == CombatObjtAblerScr.Staters.FindingObjt)
        {
            Valer = true;
        }
        return(Valer);
    }

    void DisablerM()
    {
        if (SwordAbler.gameObject.activeInHierarchy == false &&
        HammerAbler.gameObject.activeInHierarchy == false &&
        SlingAbler.gameObject.activeInHierarchy == false &&
        JumpAbler.gameObject.activeInHierarchy == false &&
        ShieldAbler.gameObject.activeInHierarchy == false &&
        DuckAbler.gameObject.activeInHierarchy == false &&
        TalkAbler.gameObject.activeInHierarchy == false &&
        PotionAbler.gameObject.activeInHierarchy == false)
        {
            bool vale = true;
            if (Particlers.Length > 0)
            {
                for (int a = 0; a < Particlers.Length; a++)
                {
                    // IsAlive also counts particles still fading after emission stops, so the
                    // object stays active until the last sparkle is gone; an empty pool never
                    // blocks.
                    if (Particlers[a].GetComponent<ParticleSystem>().IsAlive() == true)
                    {
                        vale = false;
                        break;
                    }
                }
            }
            if (vale == true)
            {
                // Deactivating the object stops Update, so this manager idles until something
                // reactivates it.
                gameObject.SetActive(false);
            }
        }
    }
}
