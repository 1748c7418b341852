/*
 * A floating platform that moves vertically between MinHeigh and BaseHeigh and toggles its
 * collider so the player can pass up through it and land from above. Update first runs PlatformM,
 * which enables or disables PlatfColl from the player's state and height. It then runs FloaterM,
 * which chooses Speed from the platform's height and from PlayerOnThis. FixedUpdate writes Speed
 * into the Rigidbody velocity. If the player rides it below halfway and it returns to full height,
 * it freezes until they step off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class VolcanoPlatScr : MonoBehaviour
{
    public Explore_Movement Checker;
    public bool PlayerOnThis;
    /// <summary>
    /// Set when the platform freezes at base height after a fall; while it is set, FloaterM does
    /// nothing. Cleared together with Fell when the player steps off.
    /// </summary>
    bool Stted;
    /// <summary>
    /// Set once the player is on the platform below the midpoint of its range.
    /// </summary>
    bool Fell;
    /// <summary>
    /// Added to the platform's Y when the player's CurAir is compared in PlatformM.
    /// </summary>
    public float PlatformOffset;
    public bool PreOffset;
    tk2dSpriteAnimator PlayerMator;

    #region FloatingVariables
    [SerializeField]
    float BaseHeigh;
    [SerializeField]
    float HeighOffset;
    [SerializeField]
    float MinHeigh;
    [SerializeField]
    float IdleForce;
    [SerializeField]
    float PlayerOnForce;
    #endregion
    public BoxCollider PlatfColl;
    public BoxCollider DroppedColl;
    /// <summary>
    /// A Dropped platform turns off both colliders each frame and enables gravity on its Rigidbody.
    /// </summary>
    public enum States { Floating, Dropped };
    public States CurrState;

    /// <summary>
    /// Kept between frames, so it holds its last value while FloaterM is skipped.
    /// </summary>
    float Speed;
    /// <summary>
    /// Only a Floating platform records the player; contacts in Dropped are ignored.
    /// </summary>
    void OnCollisionEnter(Collision IsOn)
    {
        switch (CurrState)
        {
            case States.Floating:
                if (IsOn.gameObject.tag == "Player")
                {
                    PlayerOnThis = true;
                }
                break;
            case States.Dropped:
                break;
            default:
                break;
        }
    }

    void OnCollisionExit(Collision IsOn)
    {
        switch (CurrState)
        {
            case States.Floating:
                if (IsOn.gameObject.tag == "Player")
                {
                    PlayerOnThis = false;
                    Fell = false;
                    // Stepping off a frozen platform restores constraints that allow only Y
                    // movement, and clears Fell and Stted so it can sink and freeze again.
                    if (Stted)
                    {
                        GetComponent<Rigidbody>().constraints
                            = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                        Fell = false;
                        Stted = false;
                    }

                }
                break;
            case States.Dropped:
                break;
            default:
                break;
        }
    }

    void Start()
    {
        // The spawn height is the rest height, and MinHeigh sits HeighOffset below it. For
        // example, a spawn at y 5 with an offset of 1.5 gives a range of 3.5 to 5.
        BaseHeigh = transform.position.y;
        MinHeigh = BaseHeigh - HeighOffset;
        switch (CurrState)
        {
            case States.Floating:
                // PreOffset is applied first and overrides any inspector value; the 0.065 fallback
                // replaces only an offset that is zero or negative.
                if (PreOffset)
                {
                    PlatformOffset = 0.13f;
                }
                if (PlatformOffset <= 0f)
                {
                    PlatformOffset = 0.065f;
                }
                DroppedColl.enabled = false;

                break;
            case States.Dropped:
                PlatfColl.enabled = false;
                DroppedColl.enabled = false;
                break;
            default:
                break;
        }
    }

    void Update()
    {
        switch (CurrState)
        {
            case States.Floating:
                PlatformM();
                FloaterM();
                break;
            case States.Dropped:
                PlatfColl.enabled = false;
                DroppedColl.enabled = false;
                GetComponent<Rigidbody>().useGravity = true;
                break;
            default:
                break;
        }
    }

    private void FixedUpdate()
    {
        // While floating, sets the whole velocity each physics step from Speed, with X and Z at zero.
        if (CurrState == States.Floating)
        {
            GetComponent<Rigidbody>().velocity = new
                Vector3(0f, Speed, 0f);
        }
    }

    void FloaterM()
    {
        if (!Stted)
        {
            if (transform.position.y < BaseHeigh && transform.position.y >= MinHeigh)
            {
                if (PlayerOnThis == false)
                {
                    // Without the player, Speed falls from PlayerOnForce at MinHeigh to 0 at
                    // BaseHeigh. For example, halfway up with PlayerOnForce 4 gives 2.
                    Speed = Mathf.Lerp(PlayerOnForce, 0f, Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y));
                }
                else if (PlayerOnThis == true)
                {
                    var LerpResult = Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y);
                    // With the player on, Speed blends from PlayerOnForce at the bottom to
                    // IdleForce at the top. Dropping below the midpoint (t < 0.5) sets Fell.
                    Speed = Mathf.Lerp(PlayerOnForce, IdleForce, LerpResult);
                    if (LerpResult < 0.5f)
                    {
                        Fell = true;
                    }
                }
            }
            else if (transform.position.y < BaseHeigh && transform.position.y < MinHeigh)
            {
                Speed = PlayerOnForce;
            }
            else if (transform.position.y >= BaseHeigh && transform.position.y >= MinHeigh)
            {
                // At or above BaseHeigh the platform stops. If the player is still on after having
                // fallen past halfway, every axis is frozen.
                Speed = 0f;
                if (PlayerOnThis && Fell)
                {
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    Stted = true;
                }
            }
            Debug.Log(Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y));
        }
    }


    /// <summary>
    /// Finds the player by object name while the cached references are null. Once found, PlatfColl
    /// is enabled only when the player's tracked height is above the platform. The checks use
    /// CurWater with the ascend and descend flags when swimming, PlayerOnThis and CurAir when
    /// grounded, and CurAir against Y plus PlatformOffset when airborne.
    /// </summary>
    void PlatformM()
    {
        #region Platform Oneway Stuff
        //Platform stuff for oneway momentos.
        if (PlayerMator == null)
        {
            GameObject PlayerObj = GameObject.Find("Main Character(Clone)");
            if (PlayerObj != null)
            {
                PlayerMator = PlayerObj.GetComponent<tk2dSpriteAnimator>();
            }

        }
        if (Checker == null)
        {
            GameObject PlayerObj = GameObject.Find("Main Character(Clone)");
            if (PlayerObj != null && PlayerObj.activeInHierarchy)
            {
                Checker = PlayerObj.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            #region Swimming Platform Onewayfying
            if (Checker.Exp_State == Explore_Movement.Exploring_States.Swinming)
            {
                if (Checker.WaterAscend && Checker.CurWater <= transform.position.y)
                {
                    PlatfColl.enabled = false;
                }
                if (Checker.WaterDescend && Checker.CurWater > transform.position.y)
                {
                    PlatfColl.enabled = true;
                }
            }
            #endregion
            #region GroundedPlatformOnewayfing
            if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                if (PlayerOnThis == false)
                {
                    PlatfColl.enabled = false;
                }
                if (PlayerOnThis == true && Checker.CurAir < transform.position.y)
                {
                    PlatfColl.enabled = false;
                }
            }
            #endregion
            #region AirbornePlatformOnewayfing
            //When Jumping
            if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne &&
                Checker.CurAir >= (transform.position.y + PlatformOffset))
            {
                // While either upward jump animation plays, the collider is left unchanged even
                // above the platform.
                if (!PlayerMator.IsPlaying("L Jump A") && !PlayerMator.IsPlaying("R Jump A"))
                {
                    PlatfColl.enabled = true;
                }

            }
            else if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne &&
                Checker.CurAir < (transform.position.y + PlatformOffset))
            {
                PlatfColl.enabled = false;
            }
            #endregion
        }
        #endregion
    }

}
