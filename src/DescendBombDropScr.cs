/*
 * A hanging hazard that drops when the player leaves its trigger and passes through the player
 * while falling. It then bounces until it hits an object carrying SlideSalserissimoScr, brakes
 * that object and explodes. Its colliders are triggers while hanging and falling, solid once
 * Dropped, and triggers again while exploding; Update watches the falling and exploding states.
 */
using UnityEngine;

public class DescendBombDropScr : MonoBehaviour
{
    public string BoomAnim;
    [Range(0,2)]
    public float BounceDamper;
    public AudioClip BoomSound;
    public AudioClip DropSound;
    public Collider[] Colls;
    public Staters CurrState;
    public enum Staters
    {
        Hanging,
        Dropped,
        Exploding,
        Dropping
    }
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerExit(Collider Detektor)
    {
        if(CurrState == Staters.Hanging && Detektor.gameObject.tag == "Player")
            DropMeM();
    }
    void OnCollisionEnter(Collision Detektor)
    {
        if(CurrState == Staters.Dropped)
        {
            if(Detektor.gameObject.GetComponent<SlideSalserissimoScr>())
            {
                Detektor.gameObject.GetComponent<SlideSalserissimoScr>().SetTheBrakesM();
                ExplodeMeM();
            }
            else
            {
                // Reflects the velocity about the first contact normal and scales it: (0,-4,0)
                // against an upward normal with BounceDamper 0.5 becomes (0,2,0). A BounceDamper
                // above 1 gains speed.
                Vector3 GoTowards = GetComponent<Rigidbody>().velocity;
                GoTowards = Vector3.Reflect(GoTowards, Detektor.contacts[0].normal);
                GetComponent<Rigidbody>().velocity = GoTowards * BounceDamper;
            }
        }
    }

    void Start()
    {
        MakeCollsTrigger(true);
        GetComponent<Rigidbody>().useGravity = false;
        CurrState = Staters.Hanging;
    }

    void Update()
    {
        if(CurrState == Staters.Exploding)
        {
            // Reassigned every frame while exploding; when the boom clip finishes, ExplodeDelgator
            // deactivates the object.
            GetComponent<tk2dSpriteAnimator>().AnimationCompleted = ExplodeDelgator;
        }
        if(CurrState == Staters.Dropping)
        {
            // Stays a trigger until every collider's left edge is at or right of the player
            // collider's right edge, so the falling bomb cannot collide with the player.
            bool ItsDropped = true;
            for(int i = 0; i < Colls.Length; i++)
            {
                if(Colls[i].bounds.min.x < Trackingtong.PlayerFindingMethod3().GetComponent<Collider>().bounds.max.x)
                {
                   ItsDropped = false;
                    break;
                }
            }
            if(ItsDropped)
            {
                MakeCollsTrigger(false);
                CurrState = Staters.Dropped;
            }
        }
    }

    void ExplodeDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        gameObject.SetActive(false);
    }
    
    void ExplodeMeM()
    {
        for(int i = 0; i < Colls.Length; i++)
        {
            Colls[i].enabled = false;
        }
        MakeCollsTrigger(true);
        GetComponent<Rigidbody>().useGravity = false;
        // Freezing position and rotation holds the bomb in place while the animation plays.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
        GetComponent<tk2dSpriteAnimator>().Play(BoomAnim);
        Trackingtong.PlayOneShotOnSecondary(BoomSound);
        CurrState = Staters.Exploding;
    }

    void DropMeM()
    {
        // Unparenting frees the bomb from whatever held it before gravity takes over.
        transform.parent = null;
        GetComponent<Rigidbody>().useGravity = true;
        Trackingtong.PlayOneShotOnSecondary(DropSound);
        CurrState = Staters.Dropping;
    }
    

    void MakeCollsTrigger(bool Maker)
    {
        for(int i = 0; i < Colls.Length; i++)
        {
            Colls[i].isTrigger = Maker;
        }
    } 
}
