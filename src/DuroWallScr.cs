/*
 * Runs one rock wall through a fixed cycle. It rises while the player fights, holds above the
 * touched enemy where it can be hit, then slides toward the player once told to push. Update
 * advances the states, ElDuroWallsManagerFabScr starts the push through MakePrePushingM, and
 * HurtTheWall lowers Health from outside. In Values, [2] is a clock copied from Time.time, [0] the
 * push start time, [3] the rise speed, [4] the hold height, [5] the push speed and [6] the push
 * delay. Every ending goes through DestroyTheWallM, which deactivates the object for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
public class DuroWallScr : MonoBehaviour {
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    [SerializeField] GameObject PlayerS;
    Explore_Movement Explorer;

    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public int DamageableLayer;
    public int PlayerDamagingLayer;
    public int EnemyDamagingLayer;

    public int Damage;
    public float StaminaOnMiss;

    public int MinHealth;
    public int MaxHealth;
    public int Health;

    public Component RockFabs1;
    public Component RockFabs2;
    public Component RockFabs3;

    public Component SoundFab;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public bool OverShot;

    public enum WallSides { LeftSide, RightSide }
    public WallSides Side;

    public enum Staters {Rising, Holding, Pushing, Done, PrePushing}
    public Staters CurrState;

    /// <summary>
    /// Collisions only count while pushing. The player always takes the hit. Another wall breaks
    /// this one at any time, while an enemy with EnemyHealthPointsScript is only damaged after
    /// OverShot.
    /// </summary>
    void OnCollisionEnter(Collision Detektor) {
        if(CurrState == Staters.Pushing) {
            if (Detektor.gameObject.tag == "Player") {
                HitThePlayerM();
            } else {
                if(OverShot && Detektor.gameObject.GetComponent<EnemyHealthPointsScript>()) {
                    EnemyHealthPointsScript ScrBoi = Detektor.gameObject.GetComponent<EnemyHealthPointsScript>();

                    ScrBoi.HP = ScrBoi.HP - Damage;
                    ScrBoi.MakeThemHurtM();

                    DestroyTheWallM();
                }   
                if(Detektor.gameObject.GetComponent<DuroWallScr>()) {
                    DestroyTheWallM();  
                }                     
            }
        }
    }

    /// <summary>
    /// The hit goes to the shield only when the player is defending and faces this wall's side;
    /// otherwise health is lost. The wall is consumed either way.
    /// </summary>
    void HitThePlayerM() {
        if (!Explorer.Defending) {
            DamageThePlayerM();
        } else {
            bool Frontaler = false;

            DetectFrontalHitM(ref Frontaler);

            if (Frontaler) {
                DamageTheShieldM();
            } else {
                DamageThePlayerM();
            }
        }

        DestroyTheWallM();
    }

    /// <summary>
    /// Only ever sets Frontaler to true, never back to false, so the caller must pass false. A left
    /// wall checks EnemyLeft or left, and a right wall checks EnemyRight or right.
    /// </summary>
    void DetectFrontalHitM(ref bool Frontaler) {
        switch (Side) {
            case WallSides.LeftSide:
                if (Explorer.EnemyLeft || Explorer.left) {
                    Frontaler = true;
                }
            break;

            case WallSides.RightSide:
                if (Explorer.EnemyRight || Explorer.right) {
                    Frontaler = true;
                }
            break;
        }
    }

    void DamageTheShieldM() {
        Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);

        Explorer.Shielder.ShieldDuability -= Damage;
    }

    void DamageThePlayerM() {
        PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;

        // The fight states are set only when the player is not already Damaged, so a second hit
        // during the reaction lowers health without setting them again.
        if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
            Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
        }
    }

    /// <summary>
    /// Pooled walls are enabled many times, so the Minator null check limits lookups, the left-side
    /// flip and pool creation to the first enable; everything after it resets on each run.
    /// </summary>
    void OnEnable() {
        if(Minator == null) {
            Spritter = GetComponent<tk2dSprite>();
            PlayerS = GameObject.FindGameObjectWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();

            if (Side == WallSides.LeftSide) {
                Spritter.FlipX = true;
            }

            ObjectPool.CreatePool<Component>(RockFabs1);
            ObjectPool.CreatePool<Component>(RockFabs2);
            ObjectPool.CreatePool<Component>(RockFabs3);
            ObjectPool.CreatePool<Component>(SoundFab);

            Minator = GetComponent<tk2dSpriteAnimator>();
        }
        
        // Unity's integer Random.Range excludes the maximum, so MinHealth 10 and MaxHealth 30 give
        // Health from 10 to 29.
        Health = Random.Range(MinHealth, MaxHealth);
        OverShot = false;
        // The collider stays off while rising, so the wall can't be hit until RisingM reaches hold
        // height.
        GetComponent<Collider>().enabled = false;
        GetComponent<Collider>().isTrigger = false;
        Minator.Play(Anims[0].Text);

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

        CurrState = Staters.Rising;
    }

    void Update() {
        switch (CurrState) {
            case Staters.Rising:
                RisingM();
                break;

            case Staters.Holding:
                HoldingM();
                // Values[2] tracks the time during Holding and PrePushing; MakePrePushingM reads
                // it as the push start and PrePushingM compares it with the deadline.
                Values[2].ParamValue = Time.time;
                break;

            case Staters.PrePushing:
                Values[2].ParamValue = Time.time;
                PrePushingM();
                break;

            case Staters.Pushing:
                PushingDestroyM();
                break;
            
            case Staters.Done:
                break;
        }
    }

    /// <summary>
    /// Shared end for every outcome: spawns the pooled sound and three rock pieces at the wall's x
    /// and z, then deactivates the wall, which the manager watches through activeInHierarchy.
    /// </summary>
    public void DestroyTheWallM() {
        ObjectPool.Spawn(SoundFab, transform.position);

        ObjectPool.Spawn(RockFabs1, new Vector3(transform.position.x, Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y), transform.position.z));
        ObjectPool.Spawn(RockFabs2, new Vector3(transform.position.x, Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y), transform.position.z));
        ObjectPool.Spawn(RockFabs3, new Vector3(transform.position.x, Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y), transform.position.z));

        GetComponent<Collider>().enabled = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A left wall moves toward +x, so it has passed the player once its x is greater; a right wall
    /// mirrors this. The first pass sets OverShot.
    /// </summary>
    void PushingDestroyM() {
        Vector2 Myvector = transform.position;
        Vector2 PlayerVector = PlayerS.transform.position;

        if (Side == WallSides.LeftSide) {
            if (Myvector.x > PlayerVector.x) {
                OverShotDetectM();
            }

            if (OverShot && Myvector.x > PlayerVector.x + Values[7].ParamValue) {
                DestroyTheWallM();
            }
        } else {
            if (Myvector.x < PlayerVector.x) {
                OverShotDetectM();
            }

            if (OverShot && Myvector.x < PlayerVector.x - Values[7].ParamValue) {
                DestroyTheWallM();
            }
        }
    }

    /// <summary>
    /// The guard makes this run once per push: the wall moves to EnemyDamagingLayer and the player
    /// gains StaminaOnMiss.
    /// </summary>
    void OverShotDetectM() {
        if (!OverShot) {
            gameObject.layer = EnemyDamagingLayer;
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaOnMiss);
            OverShot = true;
        }
    }

    /// <summary>
    /// Fires once the clock passes the deadline from MakePrePushingM. Y is then frozen and X freed,
    /// so the wall slides at Values[5]: positive x for the left wall, negative for the right.
    /// </summary>
    void PrePushingM() {
        if (Values[2].ParamValue > Values[0].ParamValue) {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, GetComponentInParent<ElDuroWallsManagerFabScr>().Sounds[1].Clip);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        
            if(Side == WallSides.LeftSide) {
                GetComponent<Rigidbody>().velocity = new Vector3(Values[5].ParamValue, 0, 0);    
            } else {
                GetComponent<Rigidbody>().velocity = new Vector3(-Values[5].ParamValue, 0, 0);    
            }
            
            gameObject.layer = PlayerDamagingLayer;     
            CurrState = Staters.Pushing;
        }
    }

    /// <summary>
    /// Health may go negative here. Playing Anims[2] stops Anims[1], which makes HoldingM attach
    /// DamageAnimDelgator, so the result is judged when the clip ends.
    /// </summary>
    public void HurtTheWall(int damage) {
        Health -= damage;
        Minator.Play(Anims[2].Text);

        Trackingtong.MakeShieldNumbers(gameObject, damage.ToString());
    }

    /// <summary>
    /// Assigning the delegate with = replaces any earlier handler, so repeating it each frame never
    /// stacks calls.
    /// </summary>
    void HoldingM() {
        if (!Minator.IsPlaying(Anims[1].Text)) {
            Minator.AnimationCompleted = DamageAnimDelgator;
        }
    }

    /// <summary>
    /// Chooses the look from Health against the middle of the health range. With MinHealth 10 and
    /// MaxHealth 30, MidHealth is 20, so Health 5 plays Anims[4], 10 plays Anims[3] and 15 plays
    /// Anims[1].
    /// </summary>
    void DamageAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
        if (Health <= 0) {
            DestroyTheWallM();
        } else {
            float MidHealth = Mathf.Lerp(MinHealth, MaxHealth, 0.5f);

            if(Health > 0 && Health <= MidHealth * 0.33f) {
                Minator.Play(Anims[4].Text);
            } else if(Health > MidHealth * 0.33f && Health <= MidHealth * 0.66f) {
                Minator.Play(Anims[3].Text);
            } else if(Health > MidHealth * 0.66f) {
                Minator.Play(Anims[1].Text);
            }
        }             
    }

    /// <summary>
    /// With the clock at 40 and Values[6] at 0.5, the push starts once the time passes 40.5.
    /// </summary>
    public void MakePrePushingM() {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
        CurrState = Staters.PrePushing;
    }

    /// <summary>
    /// Leaving the fight at any point during the rise breaks the wall at once.
    /// </summary>
    void RisingM() {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
            // With the enemy at y 2 and Values[4] at 3, the wall stops at or above 5. Arrival
            // freezes all motion, enables the collider and makes the wall damageable.
            if (transform.position.y >= Explorer.TouchedEnemy.transform.position.y + Values[4].ParamValue) {
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                Minator.Play(Anims[1].Text);
                gameObject.layer = DamageableLayer;
                GetComponent<Collider>().enabled = true;
                CurrState = Staters.Holding;
            } else {
                GetComponent<Rigidbody>().velocity = new Vector3(0, Values[3].ParamValue, 0);   
            }
        } else {
            DestroyTheWallM();
        }
    }
}
