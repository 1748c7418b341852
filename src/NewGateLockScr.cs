/*
 * Runs a lock that takes a key item from the player's inventory, plays an opening and a timed
 * burst of pooled explosions, then tells a gate to rise. Update waits until it has located the
 * player and the player's movement component. After that it dispatches to a state method each
 * frame. Animation completion callbacks move the lock from opening to pre-boom and from boom to
 * done. The random timings and explosion offsets all come from the Values list.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewGateLockScr : MonoBehaviour
{
    
    /// <summary>
    /// Indexed by role: 2 holds the current time, 0 the boom time, 1 the next explosion time, 3 and
    /// 4 the pre-boom delay range, 5 and 6 the explosion gap range, 7 the running depth offset, 8
    /// its step, and 9 and 10 the x and y jitter.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private bool PlayerOn;
    private bool PlayerHasKey;
    private bool UsedKey;
    public StoryGateManagerScr Gate;
    public AudioClip KeyUsingSound;
    public AudioClip ExplosionSound;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public GameObject ActionIcon;
    private tk2dSpriteAnimator Minator;
    public string OpeningAnim;
    public string BoomAnim;
    public Component ExplosionFab;
    public enum Staters
    {
        /// <summary>
        /// The states advance in the order Idle, PlayingOpening, PreBooming, Booming, Done,
        /// whatever their order in this list.
        /// </summary>
        Idle, PlayingOpening, Booming, Done, PreBooming
    }

    public Staters CurrState;
    public enum TypesOfWant
    {
        StandardWant,
        SpecificWant
    }

    public TypesOfWant TypeOfWant;
    public PrefsBuilderScript PrefOnTalk;
    /// <summary>
    /// Read only when TypeOfWant is SpecificWant; StandardWant always asks for item 1.
    /// </summary>
    public int IdOfWant;

    //Deter//
    void OnTriggerEnter(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerOn = true;
        }
    }

    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerOn = false;
        }
    }

    void Start()
    {
        ObjectPool.CreatePool(ExplosionFab);
        Minator = GetComponent<tk2dSpriteAnimator>();
        PlayerHasKey = false;
        UsedKey = false;
        CurrState = Staters.Idle;
    }

    void Update()
    {
        {
            //State Part//
            if (Explorer == null)
            {
                // The player is searched for until found, and the movement component is cached on
                // a later frame. States run only after both exist.
                if (PlayerS == null)
                {
                    Trackingtong.PlayerFindingMethod2(ref PlayerS);
                }
                else
                {
                    Explorer = PlayerS.GetComponent<Explore_Movement>();
                }
            }
            else
            {
                switch (CurrState)
                {
                    case Staters.Idle:
                        IdleM();
                        break;
                    case Staters.PlayingOpening:
                        OpeningM();
                        break;
                    case Staters.PreBooming:
                        PreBoomingM();
                        break;
                    case Staters.Booming:
                        BoomingM();
                        break;
                    case Staters.Done:
                        break;
                    default:
                        break;
                }
            }
        }
        //Modulators Of Subroutines//
    }

    void BoomingM()
    {
        Minator.AnimationCompleted = BoomingDelgator;
    }

    void BoomingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // The gate is told to rise before this object deactivates itself, which ends its Update.
        Gate.MakeRiseM();
        CurrState = Staters.Done;
        gameObject.SetActive(false);
    }

    void OpeningM()
    {
        // The icon stays hidden while the opening plays, even if the player remains in range.
        Trackingtong.ActionIconEnabler(ActionIcon, false);
        Minator.AnimationCompleted = OpeningDelgator;
    }

    void PreBoomingM()
    {
        Values[2].ParamValue = Time.time;
        // Until Values[0] is reached, explosions spawn whenever Values[1] has passed. Values[1] is
        // not reset on entry, so an old value lets the first explosion spawn at once.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Minator.Play(BoomAnim);
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, ExplosionSound);
            CurrState = Staters.Booming;
        }
        else if (Values[2].ParamValue > Values[1].ParamValue)
        {
            var PotComp = transform.position;
            ObjectPool.Spawn(ExplosionFab,
                new Vector3(PotComp.x + Random.Range(-Values[9].ParamValue, Values[9].ParamValue),
                    PotComp.y + Random.Range(-Values[10].ParamValue, Values[10].ParamValue),
                    PotComp.z - Values[7].ParamValue));
            // With Values[8] at 0.1, successive explosions sit at z offsets 0, 0.1 and 0.2, each
            // one nearer negative z than the last.
            Values[7].ParamValue += Values[8].ParamValue;
            Values[1].ParamValue = Values[2].ParamValue +
                                       Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        }
    }

    void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (CurrState == Staters.PlayingOpening)
        {
            // The state check skips a stray completion callback outside the opening. The depth
            // offset restarts at 0 for each run.
            Values[7].ParamValue = 0;
            Values[2].ParamValue = Time.time;
            // The boom fires a random Values[3]..Values[4] seconds after the opening ends.
            Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            CurrState = Staters.PreBooming;
        }
    }

    void IdleM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerOn);
        if (PlayerOn)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                var ITem = 0;
                // ITem stays 0 only if TypeOfWant holds a value outside the enum.
                switch (TypeOfWant)
                {
                    case TypesOfWant.StandardWant:
                        ITem = 1;
                        break;
                    case TypesOfWant.SpecificWant:
                        ITem = IdOfWant;
                        break;
                    default:
                        break;
                }

                if (PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(ITem))
                {
                    PlayerHasKey = true;
                }
                else
                {
                    PlayerHasKey = false;
                }

                if (PlayerHasKey)
                {
                    PlayerS.GetComponent<PlayerInventory>().RemoveItem(ITem);
                    Minator.Play(OpeningAnim);
                    Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, KeyUsingSound);
                    CurrState = Staters.PlayingOpening;
                }

                if (!PlayerHasKey)
                {
                    // Without the item, the player is put into Interacting and the PrefOnTalk pair
                    // is written before the dialog component is enabled.
                    PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                    PlayerPrefs.SetInt(PrefOnTalk.PrefName, PrefOnTalk.PrefValue);
                    GetComponent<DialogScript>().enabled = true;
                }
            }
        }
        else
        {
            // When nobody is in range and the gate is already open, the lock removes itself.
            if (Gate.CurrState == StoryGateManagerScr.Staters.Open)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
