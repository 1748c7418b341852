/*
 * Keeps a hat on a party ghost and runs the hat's five-state machine from Update and
 * OnCollisionEnter. While OnTop, the hat is placed each frame at an offset that depends on the
 * ghost's current sprite name. A sling stone that hits it while OnTop or Falling knocks it off
 * into Grounded and makes the ghost sad. In Falling, the hat counts as landed once it is within
 * LandingOffset of the ghost; it then goes back to OnTop and makes the ghost happy. When the
 * ghost's HP reaches zero, DeathDetectM drops the hat into Done, and its first contact with
 * "Floor" returns it to ObjectPool. OnEnable must run before Update, because it caches the ghost's
 * components, mirrors the offset list once and picks a random hat sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyGhostHatScr : MonoBehaviour
{
    /// <summary>
    /// Ghost this hat belongs to. OnEnable reads its sprite, health and bribe components, so it
    /// must be assigned before the hat is enabled.
    /// </summary>
    public GameObject PartyGhost;
    tk2dSprite GhostSpritter;
    EnemyHealthPointsScript GhostScr;
    EnemyBribeScr BribeScr;
    [SerializeField]
    tk2dSprite Spritter;
    /// <summary>
    /// Two collider anchors. CollsAnchorAblerM keeps exactly one of them active each frame, chosen
    /// from Spritter.FlipX.
    /// </summary>
    public GameObject NormalCollsAnchor,InvertedCollsAnchor;
    /// <summary>
    /// Local positions recorded in OnEnable. DoneM puts the anchors back to these positions.
    /// </summary>
    Vector3 NormalCollsPos,InvertedCollsPos;
    /// <summary>
    /// Distance to the ghost at or below which a falling hat counts as landed.
    /// </summary>
    public float LandingOffset;
    public string[] HatSpriteNames;
    /// <summary>
    /// DoneLayer is the layer the hat is moved to once it is in Done.
    /// </summary>
    public int CurrHat, DoneLayer;
    public enum Staters
    {
        OnTop,
        Falling,
        Grounded,
        BeingBrought,
        Done
    }

    public Staters CurrState;
    bool TouchedDown;

    GameObject Stone;

    /// <summary>
    /// What a collision does depends on the state. A stone knocks the hat off in OnTop or Falling,
    /// and is only recycled in BeingBrought. Grounded damps the body on each hit. In Done, landing
    /// on "Floor" ends the hat.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
        switch (CurrState)
        {
            case Staters.Falling:
                if (Detektor.gameObject.GetComponent<SlingStoneScr>())
                {
                    BlownAwayM(Detektor.rigidbody.velocity);
                    Stone = Detektor.gameObject;
                    // The stone's velocity has already been passed to BlownAwayM, so returning the
                    // stone to the pool here does not change the impulse.
                    ObjectPool.Recycle<Transform>(Detektor.gameObject.transform); 
                }
                break;
            case Staters.OnTop:
                if (Detektor.gameObject.GetComponent<SlingStoneScr>())
                {
                    BlownAwayM(Detektor.rigidbody.velocity);
                    Stone = Detektor.gameObject;
                    ObjectPool.Recycle<Transform>(Detektor.gameObject.transform);
                }
                break;
            case Staters.BeingBrought:
                if (Detektor.gameObject.GetComponent<SlingStoneScr>())
                    ObjectPool.Recycle<Transform>(Detektor.gameObject.transform);
                break;
            case Staters.Grounded:
                // In Grounded, any collision zeroes linear velocity. Only touching "Floor" also
                // stops spin and turns gravity off, so the hat comes to rest there.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                if (Detektor.gameObject.tag == "Floor")
                {
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    GetComponent<Rigidbody>().useGravity = false;
                }
                break;
            case Staters.Done:
                if (Detektor.gameObject.tag == "Floor")
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().useGravity = false;
                    // The hat hands its own transform back to ObjectPool, which is the end of a
                    // hat whose ghost has died.
                    ObjectPool.Recycle<Transform>(transform);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Velocity is zeroed first, so the hat's new motion comes only from the stone's velocity
    /// applied as an impulse. Gravity is turned on, and the state becomes Grounded, which also
    /// stops OnTopFollowM from pinning the hat to the ghost.
    /// </summary>
    void BlownAwayM(Vector3 Force)
    {
        CurrState = Staters.Grounded;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().AddForce(Force, ForceMode.Impulse);
        GetComponent<Rigidbody>().useGravity = true;
        GhostScr.MakePartyGhostSadM();
    }

    void OnEnable()
    {
        NormalCollsPos = NormalCollsAnchor.transform.localPosition;
        InvertedCollsPos = InvertedCollsAnchor.transform.localPosition;
        GhostSpritter = PartyGhost.GetComponent<tk2dSprite>();
        GhostScr = PartyGhost.GetComponent<EnemyHealthPointsScript>();
        BribeScr = PartyGhost.GetComponent<EnemyBribeScr>();
        if (!Setted)
        {
            for (int I = Offsets.Count, Q = 0; Q < I; Q++)
            {
                Offsets.Add(new OffsetVectorOnSpriteBuilder(Offsets[Q], true));
            }
            Setted = true;
        }
        // The int overload of Random.Range excludes the max, so passing the length lets every name
        // in HatSpriteNames be picked; with one name it always picks index 0.
        CurrHat = Random.Range(0, HatSpriteNames.Length);
        Spritter.SetSprite(HatSpriteNames[CurrHat]);
        // Every enable starts the hat sitting on the ghost.
        CurrState = Staters.OnTop;
    }

    public List<OffsetVectorOnSpriteBuilder> Offsets = new List<OffsetVectorOnSpriteBuilder>();
    bool Setted;
    /// <summary>
    /// Steps run in order: choose the collider anchor, set constraints from the current state,
    /// check for death, then run the state behaviour. A death detected this frame therefore reaches
    /// DoneM in the same frame.
    /// </summary>
    void Update()
    {
        CollsAnchorAblerM();
        ConstraintHandlerM();
        DeathDetectM();
        switch (CurrState)
        {
            case Staters.OnTop:
                OnTopFollowM();
                break;
            case Staters.Falling:
                FallingM();
                break;
            case Staters.BeingBrought:
                // While being carried, the hat is held upright every frame.
                transform.rotation = Quaternion.Euler(Vector3.zero);
                break;
            case Staters.Grounded:
                break;
            case Staters.Done:
                DoneM();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the hat to DoneLayer, and snaps the active anchor back to its local position from
    /// OnEnable if it has been displaced.
    /// </summary>
    void DoneM()
    {
        if (gameObject.layer != DoneLayer)
            gameObject.layer = DoneLayer;
        if (NormalCollsAnchor.activeInHierarchy && NormalCollsAnchor.transform.localPosition != NormalCollsPos)
            NormalCollsAnchor.transform.localPosition = NormalCollsPos;
        if (InvertedCollsAnchor.activeInHierarchy && InvertedCollsAnchor.transform.localPosition != InvertedCollsPos)
            InvertedCollsAnchor.transform.localPosition = InvertedCollsPos;
    }

    /// <summary>
    /// In OnTop, Falling and BeingBrought, Z position and X/Y rotation are frozen, which keeps the
    /// hat in the 2D plane. In Grounded or Done, constraints change only when TouchedDown is true,
    /// to X/Y position and X/Y rotation; otherwise the previous constraints stay in place.
    /// </summary>
    void ConstraintHandlerM()
    {
        if (CurrState == Staters.Grounded || CurrState == Staters.Done)
        {

            if (TouchedDown)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY
                    | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            }
        }
        else
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ
                | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    void GroundedM()
    {
    }

    /// <summary>
    /// The check against Done makes this fire once. With drag 0 and gravity on, the hat starts
    /// falling at half of gravity's y. For example, with gravity y of -9.81 it starts at -4.905
    /// units per second.
    /// </summary>
    void DeathDetectM()
    {
        if (GhostScr.HP <= 0 && CurrState != Staters.Done)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().drag = 0;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().velocity = new Vector3(0, Physics.gravity.y * 0.5f, 0);
            CurrState = Staters.Done;
        }
    }

    void CollsAnchorAblerM()
    {
        if (Spritter.FlipX)
        {
            NormalCollsAnchor.SetActive(false);
            InvertedCollsAnchor.SetActive(true);
        }
        else
        {
            NormalCollsAnchor.SetActive(true);
            InvertedCollsAnchor.SetActive(false);
        }
    }

    /// <summary>
    /// RealLandingOffset equals LandingOffset. For example, with LandingOffset 0.5, a distance of
    /// 0.4 counts as landed and 0.6 keeps the hat falling. On landing, the hat's physics is stopped
    /// and its rotation is reset before it returns to OnTop.
    /// </summary>
    void FallingM()
    {
        float RealLandingOffset = 0;
        RealLandingOffset = LandingOffset;
        if (Vector3.Distance(transform.position, PartyGhost.transform.position) <= RealLandingOffset)
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            transform.rotation = Quaternion.Euler(Vector3.zero);
            GhostScr.MakePartyGhostHappyM();
            CurrState = Staters.OnTop;
        }
    }

    /// <summary>
    /// The hat follows a bribed ghost differently from an unbribed one. After placing it, velocity,
    /// spin and rotation are cleared so physics cannot pull the hat off its offset.
    /// </summary>
    void OnTopFollowM()
    {
        if (GhostSpritter != null)
        {
            if (BribeScr.Currstate == EnemyBribeScr.Staters.Bribed)
                BribeFollowM();
            else
                NonBribeFollowM();
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            GetComponent<Rigidbody>().rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    /// <summary>
    /// Uses the first Offsets entry whose SpriteName equals the ghost's current sprite name; if no
    /// entry matches, the hat does not move this frame. For names with " L " or " R ", the offset
    /// is used as stored when the NPC's LookingTo matches that side. Otherwise its X is mirrored
    /// and FlipX is inverted. Names with neither marker choose from PlayerLeft.
    /// </summary>
    void BribeFollowM()
    {
        NpcConversationScript Joey = PartyGhost.GetComponent<NpcConversationScript>();
        for (int I = Offsets.Count, Q = 0; Q < I; Q++)
        {
            if (GhostSpritter.CurrentSprite.name == Offsets[Q].SpriteName)
            {
                if (GhostSpritter.CurrentSprite.name.Contains(" L "))
                {
                    if (Joey.LookingTo == NpcConversationScript.SpriteLookingTo.Left)
                    {
                        Spritter.FlipX = false;
                        transform.position = PartyGhost.transform.position + Offsets[Q].OffsetForSprite;
                    }
                    else
                    {
                        Spritter.FlipX = true;
                        // Mirroring negates only X. For example, an offset of (0.3, 1.2, 0)
                        // becomes (-0.3, 1.2, 0).
                        transform.position = PartyGhost.transform.position
                            + new Vector3(-Offsets[Q].OffsetForSprite.x, Offsets[Q].OffsetForSprite.y, Offsets[Q].OffsetForSprite.z);
                    }
                }
                else if (GhostSpritter.CurrentSprite.name.Contains(" R "))
                {
                    if (Joey.LookingTo == NpcConversationScript.SpriteLookingTo.Right)
                    {
                        Spritter.FlipX = true;
                        transform.position = PartyGhost.transform.position + Offsets[Q].OffsetForSprite;
                    }
                    else
                    {
                        Spritter.FlipX = false;
                        transform.position = PartyGhost.transform.position
                            + new Vector3(-Offsets[Q].OffsetForSprite.x, Offsets[Q].OffsetForSprite.y, Offsets[Q].OffsetForSprite.z);
                    }
                }
                else
                {
                    // Sprite names with no side marker use PlayerLeft: true keeps the stored
                    // offset with FlipX on, and false mirrors it with FlipX off.
                    if (GhostScr.PlayerLeft)
                    {
                        Spritter.FlipX = true;
                        transform.position = PartyGhost.transform.position + Offsets[Q].OffsetForSprite;
                    }
                    else
                    {
                        Spritter.FlipX = false;
                        transform.position = PartyGhost.transform.position
                            + new Vector3(-Offsets[Q].OffsetForSprite.x, Offsets[Q].OffsetForSprite.y, Offsets[Q].OffsetForSprite.z);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same lookup as BribeFollowM. Here " L " and " R " sprites always use the stored
    /// offset, with FlipX off for L and on for R. Only names without a marker are mirrored, chosen
    /// by PlayerLeft.
    /// </summary>
    void NonBribeFollowM()
    {
        for (int I = Offsets.Count, Q = 0; Q < I; Q++)
        {
            if (GhostSpritter.CurrentSprite.name == Offsets[Q].SpriteName)
            {
                if (GhostSpritter.CurrentSprite.name.Contains(" L "))
                {
                    Spritter.FlipX = false;
                    transform.position = PartyGhost.transform.position + Offsets[Q].OffsetForSprite;
                }
                else if (GhostSpritter.CurrentSprite.name.Contains(" R "))
                {
                    Spritter.FlipX = true;
                    transform.position = PartyGhost.transform.position + Offsets[Q].OffsetForSprite;
                }
                else
                {
                    if (GhostScr.PlayerLeft)
                    {
                        Spritter.FlipX = true;
                        transform.position = PartyGhost.transform.position + Offsets[Q].OffsetForSprite;
                    }
                    else
                    {
                        Spritter.FlipX = false;
                        transform.position = PartyGhost.transform.position
                            + new Vector3(-Offsets[Q].OffsetForSprite.x, Offsets[Q].OffsetForSprite.y, Offsets[Q].OffsetForSprite.z);
                    }
                }
                break;
            }
        }
    }
}
