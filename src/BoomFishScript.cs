/*
 * Drives an enemy that drifts through a water volume and explodes on the player. While Idle,
 * FixedUpdate moves it along MoveVector at Values[0] speed. WaterEdgeBouncer turns that vector
 * back at the pool's box edges, and a wall contact reflects it and, after a Values[9] delay,
 * re-aims it toward a direction that linecasts find clear. Touching the player switches to
 * Exploding: the body stops, the explosion clip plays, and at a set frame the fish either damages
 * the player or, if the player is in rapid water, only drops loot. When the clip finishes, the
 * object is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BoomFishScript : MonoBehaviour
{
    //Vars
    //Scripting Stuff And GameObjectHolder
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Set when the player was in rapid water at contact, so the explosion skips damage and only
    /// drops loot.
    /// </summary>
    public bool Killed;
    /// <summary>
    /// Keeps the detonation crack to one play per explosion, since BoomingM runs every frame.
    /// </summary>
    bool ExplodedSounded;

    //Chance Vars
    public int[] PerDropChance;
    public Component[] DropFabs; //From More to Less Likely

    //Tossing Vars
    public enum FishStates {Idle = 1, Exploding = 2};
    public enum TypeOfBounces {Normal, Aleatorio};

    Vector3 MoveVector, ClashVectorHolder;
    bool BackTracked;

    /// <summary>
    /// Last water-tagged trigger the fish stayed in; WaterEdgeBouncer uses its BoxCollider bounds
    /// as the walls.
    /// </summary>
    GameObject WaterPool;

    tk2dSprite Spritter;
    tk2dSpriteAnimator Amminator;

    GameObject PlayerS;
    Explore_Movement Explorer;
    PlayerHeatlhScript LifeP;

    /// <summary>
    /// Makes the damage or drop step run once per explosion, even though the frame check that leads
    /// to it passes on many frames.
    /// </summary>
    bool Processed;

    public FishStates CurrState;
    public TypeOfBounces Bounces;

    public List<StringsBuilder> Stringers = new List<StringsBuilder>();
    //0 = BoomFishAnimation
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    //0 = Speed
    //1 = Torque Magnitude
    //2 = Explosion Radius
    //3 = Explosion Magnitude
    //4 = Damage Done
    //5 = Before which Frame is 90 Degrees
    //6 = Poison Chance in 100% numbers
    //7 = AngularVelocity Multiplier
    //8 = Timer
    //9 = Delay
    //10 = ForwardCast Measurements
    //11 = Forward Cast Distance
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    //0 = Explosion Sound
    //1 = Buzzing Sound
    //2 = Detonation Crack

    //For Bumpers that can Bump Every Which Way
    public enum CollStaters {Free, Touching};
    
    /// <summary>
    /// Touching is set by a Normal bounce and cleared either by leaving the contact or by
    /// CollStatersM once it picks a new direction.
    /// </summary>
    public CollStaters CollState;

    //Detection and Things
    void OnCollisionEnter(Collision Detektor)
    {
        // Any non-player contact counts as a wall to bounce off; player contact starts the
        // explosion instead.
        if(Detektor.gameObject.tag != "Player")
        {
            ContactPoint Directioner = Detektor.contacts[0];

            Vector3 Dir = Directioner.point;

            switch(Bounces)
            {
                case TypeOfBounces.Normal:

                BackTracked = false;

                // Values[8] becomes the time after which CollStatersM may re-aim the fish if it is
                // still touching.
                Values[8].ParamValue = Time.time + Values[9].ParamValue;

                CollState = CollStaters.Touching;

                ClashVectorHolder = MoveVector;

                // Reflecting over the contact normal keeps the vector's length, so the fish keeps
                // its speed after the bounce.
                MoveVector = Vector3.Reflect(MoveVector, Directioner.normal);

                // The spin pushed into the body comes from the sine of the new heading angle plus
                // the current z angular velocity, so the result always lies between -1 and 1
                // before it is scaled by Values[1].
                float Currrot = Mathf.Sin
                (
                    Mathf.Atan2
                    (
                        MoveVector.x, MoveVector.y
                    ) + GetComponent<Rigidbody>().angularVelocity.z
                );
                GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, Currrot) * Values[1].ParamValue);

                break;
            }
        }

        else if(Detektor.gameObject.tag == "Player")
        {
            // The rapid-water check happens only at the moment of contact; later changes don't
            // switch between the damage and drop paths.
            if(Explorer.InRapidWater == true)
            {
                Killed = true;
            }

            // Turning the collider off stops further collision callbacks. The Exploding state also
            // makes FixedUpdate hold the body still.
            GetComponent<SphereCollider>().enabled = false;

            CurrState = FishStates.Exploding;
            //Exldoe
            Amminator.Play(Stringers[0].Text);
        }
    }

    void OnCollisionExit(Collision Detektor)
    {
        if(Detektor.gameObject.tag != "Player")
        {
            switch(Bounces)
            {
                case TypeOfBounces.Normal:
                    CollState = CollStaters.Free;
                    break;
            }
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        // Only a different water object replaces the stored one, so staying inside the same pool
        // does no extra work.
        if(Detektor.gameObject.tag == "Water" && WaterPool != Detektor.gameObject)
        {
            WaterPool = Detektor.gameObject;
        }
    }

    void Start()
    {
        Killed = false;
        Processed = false;

        Spritter = GetComponent<tk2dSprite>();
        Amminator = GetComponent<tk2dSpriteAnimator>();

        // Each component is random in [-1, 1] and the vector isn't normalized, so the starting
        // speed varies with its length.
        MoveVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);

        // Every drop prefab gets a pool here so DoTheDropM can spawn from it later.
        for(int i = 0; i < DropFabs.Length; i++)
        {
            ObjectPool.CreatePool<Component>(DropFabs[i]);
        }

        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
    }

    void FixedUpdate()
    {
        if(CurrState == FishStates.Idle)
        {
            // Velocity is overwritten on every physics step, so outside forces only change
            // direction by way of MoveVector. z is pinned to 0 to keep movement on the 2D plane.
            GetComponent<Rigidbody>().velocity = new Vector3(MoveVector.x * Values[0].ParamValue, MoveVector.y * Values[0].ParamValue, 0);
        }
        else
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Nothing else runs until the player is found. The movement and health components are then
        // cached once.
        if(PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if(Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            if(LifeP == null)
            {
                LifeP = PlayerS.GetComponent<PlayerHeatlhScript>();
            }

            switch(CurrState)
            {
                case FishStates.Idle:
                    WaterEdgeBouncer();
                    CollStatersM();
                    break;

                case FishStates.Exploding:
                    BoomingM();
                    break;
            }
        }
    }

    void CollStatersM()
    {
        switch(CollState)
        {
            case CollStaters.Free:
                break;

            case CollStaters.Touching:

                // Still touching after the delay means the reflection didn't free the fish, so it
                // searches for a clear direction.
                if(Time.time > Values[8].ParamValue)
                {
                    float Step = 0;

                    Vector3 VecHolder = Vector3.zero;

                    List<Vector3> Dirs = new List<Vector3>();

                    // With Values[10] = 4, Step takes 0, 0.25, 0.5 and 0.75, and each step tests
                    // four vectors whose absolute components sum to 1. At Step 0.25 these are
                    // (0.25, 0.75), (0.25, -0.75), (0.75, 0.25) and (-0.75, 0.25).
                    for(int i = 0; i < Mathf.RoundToInt(Values[10].ParamValue); i++)
                    {
                        Step = Mathf.InverseLerp(0, Mathf.RoundToInt(Values[10].ParamValue), i);

                        VecHolder = new Vector3(Step, 1 - Step, 0);
                        // A direction is kept only when a line of length Values[11] along it hits
                        // nothing.
                        if(Physics.Linecast(transform.position, transform.position + VecHolder * Values[11].ParamValue) == false)
                        {
                            Dirs.Add(VecHolder);
                        }

                        VecHolder = new Vector3(Step, -1 + Step, 0);
                        if(Physics.Linecast(transform.position, transform.position + VecHolder * Values[11].ParamValue) == false)
                        {
                            Dirs.Add(VecHolder);
                        }

                        VecHolder = new Vector3(1 - Step, Step, 0);
                        if(Physics.Linecast(transform.position, transform.position + VecHolder * Values[11].ParamValue) == false)
                        {
                            Dirs.Add(VecHolder);
                        }

                        VecHolder = new Vector3(-1 + Step, Step, 0);
                        if(Physics.Linecast(transform.position, transform.position + VecHolder * Values[11].ParamValue) == false)
                        {
                            Dirs.Add(VecHolder);
                        }
                    }

                    // The chosen vector has |x|+|y| = 1 and isn't normalized, so diagonal picks
                    // move slower than axis-aligned ones.
                    if(Dirs.Count > 0)
                    {
                        MoveVector = Dirs[Random.Range(0, Dirs.Count)];
                    }

                    // Restarting the timer and freeing the state means the next re-aim needs a new
                    // contact and another full delay.
                    Values[8].ParamValue = Time.time + Values[9].ParamValue;
                    CollState = CollStaters.Free;
                }

                break;
        }
    }

    void BoomingM()
    {
        // When the explosion clip isn't playing, the looping buzz stops, the explosion sound plays
        // and the clip starts again.
        if(!Amminator.IsPlaying(Stringers[0].Text))
        {
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());

            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);

            Amminator.Play(Stringers[0].Text);
        }
        
        else
        {
            // The crack plays once, on the first frame after animation frame 3.
            if(!ExplodedSounded)
            {
                if(Amminator.CurrentFrame > 3)
                {
                    Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);

                    ExplodedSounded = true;
                }
            }
        }

        // Killed picks between hurting the player and only dropping loot. Both paths wait for the
        // Values[5] frame and then set Processed.
        if(!Processed)
        {
            if(Killed == false)
            {
                DamageDeteckM();
            }
            else
            {
                DropperDeteckM();
            }
        }
        
        // Assigning the handler here means finishing the explosion clip deactivates the fish.
        Amminator.AnimationCompleted = BoomDelgator;
    }

    void DropperDeteckM()
    {
        // At or past the Values[5] frame, rotation is reset on every frame, and the loot drops
        // only the first time.
        if(Amminator.CurrentFrame >= Mathf.RoundToInt(Values[5].ParamValue))
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);

            if(!Processed)
            {
                StopTheRotM();
                
                DoTheDropM();

                Processed = true;
            }
        }
    }

    void StopTheRotM()
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    void DoTheDropM()
    {
        // The index comes from Trackingtong's randomizer over PerDropChance. Any index past the
        // end of DropFabs spawns nothing.
        int DropAmmount = Trackingtong.RandomizerMethod(PerDropChance.Length, 0, PerDropChance.Length * 1000, 0);

        if(DropAmmount <= DropFabs.Length - 1)
        {
            Vector3 Temper = Vector3.zero;

            Temper = transform.position;
            // The drop takes the player's z so it sits on the same depth plane as the player.
            Temper.z = PlayerS.transform.position.z;

            ObjectPool.Spawn<Component>(DropFabs[DropAmmount], Temper, Quaternion.Euler(Vector3.zero));
        }
    }

    void DamageDeteckM()
    {
        if(Amminator.CurrentFrame >= Mathf.RoundToInt(Values[5].ParamValue))
        {
            transform.rotation = Quaternion.Euler(Vector3.zero);

            if(!Processed)
            {
                StopTheRotM();

                // Uses the same radius as the knockback below. Only colliders whose GameObject is
                // PlayerS itself count, so colliders on the player's children are ignored.
                Collider[] Player = Physics.OverlapSphere(transform.position, Values[2].ParamValue);

                GameObject[] HitUps = new GameObject[Player.Length];

                for(int j = 0; j < Player.Length; j++)
                {
                    HitUps[j] = Player[j].gameObject;
                }

                foreach(GameObject Obj in HitUps)
                {
                    if(Obj == PlayerS)
                    {
                        Explorer.Over_State = Explore_Movement.Player_States.Tossed;

                        // Impulse of magnitude Values[3] from the fish's centre, fading to zero at
                        // radius Values[2], with an upward modifier of 0.2.
                        PlayerS.GetComponent<Rigidbody>().AddExplosionForce(Values[3].ParamValue, transform.position, Values[2].ParamValue, 0.2f, ForceMode.Impulse);

                        // Damage is rounded to a whole number. For example, Values[4] = 2.6 takes
                        // 3 health.
                        LifeP.CurrentHealth -= Mathf.RoundToInt(Values[4].ParamValue);

                        // The percentage is scaled to a 0 to 10000 roll. For example, Values[6] =
                        // 25 gives a threshold of 2500, about a 25% poison chance.
                        if(Random.Range(0f, 10000f) <= Values[6].ParamValue * 100f)
                        {
                            Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Poisoned);
                        }
                    }
                }

                // Loot drops on the damage path as well, right after the hit.
                DoTheDropM();

                Processed = true;
            }
        }
    }

    void BoomDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // The object is deactivated rather than destroyed, and its fields keep their values.
        gameObject.SetActive(false);
    }

    //Suplementary Functions
    void WaterEdgeBouncer()
    {
        // Each axis flips only while the fish is moving outward, so a fish that still overlaps an
        // edge but already heads back isn't turned around again.
        if(GetComponent<SphereCollider>().bounds.max.y >= WaterPool.GetComponent<BoxCollider>().bounds.max.y)
        {
            if(MoveVector.y > 0)
            {
                MoveVector.y = MoveVector.y * -1;
            }   
        }
        else if(GetComponent<SphereCollider>().bounds.min.y <= WaterPool.GetComponent<BoxCollider>().bounds.min.y)
        {
            if(MoveVector.y < 0)
            {
                MoveVector.y = MoveVector.y * -1;
            }
        }

        if(GetComponent<SphereCollider>().bounds.max.x >= WaterPool.GetComponent<BoxCollider>().bounds.max.x)
        {
            if(MoveVector.x > 0)
            {
                MoveVector.x = MoveVector.x * -1;
            }   
        }
        else if(GetComponent<SphereCollider>().bounds.min.x <= WaterPool.GetComponent<BoxCollider>().bounds.min.x)
        {
            if(MoveVector.x < 0)
            {
                MoveVector.x = MoveVector.x * -1;
            }
        }
    }
}
