/*
 * One-way platform. Its BoxCollider goes off while the player is rising, or is standing on a
 * platform other than this one. It goes on when the player is falling with CurAir above the
 * platform's y plus PlatformOffset. PlayerOnThis follows collisions with objects tagged Player.
 */
using UnityEngine;

public class PlatformsScript : MonoBehaviour
{
    public Explore_Movement Checker; 
    public bool PlayerOnThis;
    void OnCollisionEnter (Collision IsOn)
    {
        if (IsOn.gameObject.tag == "Player") 
        {
            PlayerOnThis = true;
        }
    }
    void OnCollisionExit (Collision IsOn)
    {
        if (IsOn.gameObject.tag == "Player") 
        {
            PlayerOnThis = false;
        }
    }
    public float PlatformOffset;
    // Use this for initialization
    void Start ()
    {
        // Looks up the player by the exact object name "Main Character(Clone)".
        GameObject Player = GameObject.Find ("Main Character(Clone)");
        if (Player != null)
        {
            Checker = Player.GetComponent<Explore_Movement>();
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (Checker == null)
        {
            GameObject Player = GameObject.Find ("Main Character(Clone)");
            if (Player != null)
            {
                Checker = Player.GetComponent<Explore_Movement>();
            }
        }
        if (Checker == null)
        {
            return;
        }
        if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne && !Checker.Falling) 
        {
                GetComponent<BoxCollider>().enabled = false;
        }
        if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded && !PlayerOnThis)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        // Checked last, so it overrides the earlier checks in the same frame. Example: platform y
        // 2, offset 0.5 and CurAir 2.6 make the platform solid.
        if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne && Checker.Falling && Checker.CurAir > transform.position.y + PlatformOffset)
        {
            GetComponent<BoxCollider>().enabled = true;
        }
    }
}
