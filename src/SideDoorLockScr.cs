/*
 * Guards a side door with a lock that uses up one key item. If the lock's saved flag is set, Start
 * removes the lock for good; otherwise it holds the door script, door icon and door state
 * inactive. Using the key plays the opening animation, then a timed burst of pooled explosion
 * effects, then the boom animation, after which DoneM reactivates the door and disables the lock.
 * Without the key a dialog opens, and Idle returns once it closes. AnimationCompleted callbacks
 * advance the states at the end of each animation.
 */
using System.Collections.Generic;
using UnityEngine;


public class SideDoorLockScr : MonoBehaviour
{
    public PrefsBuilderScript LockPref;
    public int ItemId;
    private tk2dSpriteAnimator Minator;
    public string IdleAnim, OpeningAnim, BoomAnim;
    public GameObject DoorObjt;
    private CastleSideDoorScr DoorScr;
    private GameObject DoorIcon;
    private BoxCollider DoorColl;
    public GameObject ActionIcon;
    private bool PlayerHere;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerInventory Invent;
    public AudioClip OpeningSound, BoomSound;
    /// <summary>
    /// Values also holds runtime state and needs at least ten entries: 0 burst end time, 1 next
    /// spawn time, 2 and 3 burst length range, 4 and 5 spawn interval range, 6 running z offset, 7
    /// its step, 8 and 9 x and y scatter.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Component BoomsFab;
    public enum Staters
    {
        Idle,
        Exploding,
        Done,
        Opening,
        Booming,
        Talking
    }
    public Staters CurrState;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Invent = PlayerS.GetComponent<PlayerInventory>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Stay also caches the player, which covers a player already inside the trigger at scene
    /// start. References are taken only once.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Invent = PlayerS.GetComponent<PlayerInventory>();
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
    void Start()
    {
        if (PlayerPrefs.GetInt(LockPref.PrefName) == LockPref.PrefValue)
        {
            // A lock opened in an earlier session disables itself at once and leaves the door as
            // the scene set it up.
            gameObject.SetActive(false);
        }
        else
        {
            ObjectPool.CreatePool(BoomsFab);
            CurrState = Staters.Idle;
            Minator = GetComponent<tk2dSpriteAnimator>();
            Minator.Play(IdleAnim);
            DoorScr = DoorObjt.GetComponent<CastleSideDoorScr>();
            DoorIcon = DoorScr.ActionIcon;
            DoorColl = DoorObjt.GetComponentInChildren<BoxCollider>();
            // The door stays unusable until DoneM sets it back to Idling.
            DoorScr.CurrState = CastleSideDoorScr.TeleporterStates.Inactive;
            DoorScr.enabled = false;
            DoorIcon.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
                break;

            case Staters.Talking:
                TalkingM();
                break;

            case Staters.Opening:
                OpeningM();
                break;

            case Staters.Booming:
                BoomingM();
                break;

            case Staters.Exploding:
                ExplodingM();
                break;

            case Staters.Done:
                DoneM();
                break;
        }
    }
    void TalkingM()
    {
        if (!GetComponent<DialogScript>().enabled)
        {
            CurrState = Staters.Idle;

        }
    }
    void BoomingM()
    {
        float TimeHolder = Time.time;
        // Once Time.time passes the burst end, the boom sound and animation play, and Exploding
        // waits for that clip to finish.
        if (TimeHolder > Values[0].ParamValue)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, BoomSound);
            Minator.Play(BoomAnim);
            CurrState = Staters.Exploding;

        }
        else
        {
            if (TimeHolder > Values[1].ParamValue)
            {
                // Each spawn moves further along negative z by Values[7]. With a step of 0.01, the
                // first boom is 0.01 below the lock's z and the third is 0.03 below.
                Values[6].ParamValue += Values[7].ParamValue;
                ObjectPool.Spawn(BoomsFab, new Vector3(transform.position.x + UnityEngine.Random.Range(-Values[8].ParamValue, Values[8].ParamValue), transform.position.y + UnityEngine.Random.Range(-Values[9].ParamValue, Values[9].ParamValue), transform.position.z - Values[6].ParamValue));
                // The next spawn is scheduled a random Values[4] to Values[5] seconds ahead. The
                // first Booming frame compares against whatever Values[1] already holds.
                Values[1].ParamValue = TimeHolder + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            }
        }
    }
    void OpeningM()
    {
        ActionIcon.SetActive(false);
        // Plain assignment replaces any earlier handler, so setting it every frame still registers
        // OpeningDelgator only once.
        Minator.AnimationCompleted = OpeningDelgator;

    }
    void OpeningDelgator(tk2dSpriteAnimator Minatora, tk2dSpriteAnimationClip Clipper)
    {
        // At Time.time 10, with Values[2] = 1 and Values[3] = 2, the burst ends somewhere between
        // 11 and 12.
        Values[0].ParamValue = Time.time + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        Values[6].ParamValue = 0;
        CurrState = Staters.Booming;
    }
    void DoneM()
    {
        Trackingtong.PlayEureka();
        DoorScr.CurrState = CastleSideDoorScr.TeleporterStates.Idling;
        DoorScr.enabled = true;
        DoorIcon.SetActive(false);
        DoorColl.enabled = true;
        gameObject.SetActive(false);
    }
    void ExplodingM()
    {
        ActionIcon.SetActive(false);
        Minator.AnimationCompleted = ExplodingDelgator;

    }
    void ExplodingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrState = Staters.Done;
    }
    void IdleM()
    {
        ActionIcon.SetActive(PlayerHere);
        if (PlayerHere)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
                EnterPressM();
        }
    }
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void EnterPressM()
    {
        if (Invent.CheckIfInventoryContains(ItemId))
        {
            Trackingtong.PlayOneShotOnSecondary(OpeningSound);
            Invent.RemoveItem(ItemId);
            PlayerPrefs.SetInt(LockPref.PrefName, LockPref.PrefValue);
            Minator.Play(OpeningAnim);
            GetComponent<Collider>().enabled = false;
            CurrState = Staters.Opening;
        }
        else
        {
            // Without the key, the player is held in Interacting and turned toward the lock, and
            // the lock's own DialogScript runs. At equal x the player faces right here.
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            if (PlayerS.transform.position.x > transform.position.x)
            {
                Explorer.left = true;
                Explorer.right = false;
            }
            else
            {
                Explorer.left = false;
                Explorer.right = true;
            }
            GetComponent<DialogScript>().enabled = true;
            ActionIcon.SetActive(false);
            CurrState = Staters.Talking;
        }

    }
}
