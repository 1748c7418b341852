/*
 * Turns a floor switch from raised to pressed when the player lands on its top, and keeps that
 * state in PlayerPrefs under LavaPref: nonzero means raised and 0 means pressed. A press swaps the
 * sprite and the active box collider, plays sounds, locks the player and shakes the camera.
 * WaiterR waits Vals[0] seconds and sets Shaker, during which Update repeats the shake every
 * PerShakeTime. FinalWaitR then waits Vals[2] seconds, stops the shake and the looping sound, and
 * returns control to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class MainLavaSwitchScr : MonoBehaviour
{
    public string LavaPref;
    private tk2dSprite Spritter;
    [SerializeField]
    private AnimationCurve ShakeCurve;
    private BoxCollider BigColl;
    private BoxCollider SmallColl;

    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();

    private float StartTime;
    private float MaxTime;

    private float PerShakeTime = 0.35f;

    private bool Shaker;
    
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnCollisionEnter(Collision Detektor)
    {
        // The raised-sprite check makes a press happen once; after the sprite changes, neither
        // collision handler passes it again.
        if(Detektor.gameObject.tag=="Player"&& 
            Spritter.CurrentSprite.name== "Main lava switch 1")
        {
            Explore_Movement Exper = Detektor.gameObject.GetComponent<Explore_Movement>();

            // The player's bottom must be less than a ninth of its capsule height below the switch
            // top. With a 1.8 high capsule and the top at y=1.0, the bottom must be above y=0.8,
            // and the first contact point must be at or above the top.
            if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9.0f > GetComponent<Collider>().bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                {
                    if (Exper.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        // Presses only while exploring and either grounded or falling, so a rising
                        // jump past the edge does not trigger it.
                        if ((Exper.Exp_State == Explore_Movement.Exploring_States.Airborne &&
                            Exper.Falling) || Exper.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            //start shake
                            Exper.Over_State = Explore_Movement.Player_States.Interacting;
                            Spritter.SetSprite("Main lava switch 2");
                            Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                            Trackingtong.PlayLoopedInSecondary(Sounds[1].Clip);
                            
                            BigColl.enabled = false;
                            SmallColl.enabled = true;
                            StartCoroutine(WaiterR(Exper));
                            Trackingtong.DialogShakeTheCam(false);
                            // The next repeat of the shake in Update is due PerShakeTime after
                            // this one.
                            MaxTime = Time.time + PerShakeTime;
                            // Storing 0 makes the switch load pressed on later visits.
                            PlayerPrefs.SetInt(LavaPref, 0);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Runs the same checks every physics step while in contact, so a player who first touched the
    /// switch while a check failed can still press it once the checks pass.
    /// </summary>
    void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player" &&
            Spritter.CurrentSprite.name == "Main lava switch 1")
        {
            Explore_Movement Exper = Detektor.gameObject.GetComponent<Explore_Movement>();

            if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9.0f > GetComponent<Collider>().bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= GetComponent<Collider>().bounds.max.y)
                {
                    if (Exper.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        if ((Exper.Exp_State == Explore_Movement.Exploring_States.Airborne &&
                            Exper.Falling)|| Exper.Exp_State == Explore_Movement.Exploring_States.Grounded)
                        {
                            //start shake
                            Exper.Over_State = Explore_Movement.Player_States.Interacting;
                            Spritter.SetSprite("Main lava switch 2");
                            Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                            Trackingtong.PlayLoopedInSecondary(Sounds[1].Clip);

                            BigColl.enabled = false;
                            SmallColl.enabled = true;
                            StartCoroutine(WaiterR(Exper));
                            Trackingtong.ShakeTheCamM();
                            PlayerPrefs.SetInt(LavaPref, 0);
                        }
                    }

                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        // Needs at least two BoxColliders in component order: the first is the raised shape and
        // the second the pressed shape.
        BoxCollider[] SubColl = GetComponents<BoxCollider>();
        BigColl = SubColl[0];
        SmallColl = SubColl[1];
        // GetInt returns 0 for a missing key, so the switch loads pressed unless a nonzero value
        // has been stored under LavaPref.
        if(PlayerPrefs.GetInt(LavaPref)!=0)
        {          
            Spritter.SetSprite("Main lava switch 1");
            SmallColl.enabled = false;
        }else
        {
            Spritter.SetSprite("Main lava switch 2");
            BigColl.enabled = false;
        }
    }

    IEnumerator WaiterR(Explore_Movement Exer)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        Shaker = true;
        StartCoroutine(FinalWaitR(Exer, Vals[2].ParamValue));
    }

    IEnumerator FinalWaitR(Explore_Movement Exper, float Timer)
    {
        yield return new WaitForSeconds(Timer);
        Shaker = false;
        Trackingtong.StopLoopedInSecondary();
        Trackingtong.PlayEureka();
        Exper.Over_State = Explore_Movement.Player_States.Exploring;
    }

    // Update is called once per frame
    void Update()
    {
        // While Shaker is set, restarts the camera shake each time PerShakeTime (0.35 s) has
        // passed.
        if(Shaker)
        {
            if(Time.time>MaxTime)
            {
                Trackingtong.DialogShakeTheCam(false);
                MaxTime = Time.time + PerShakeTime;
            }
        }
    }
}
