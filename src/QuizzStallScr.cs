/*
 * Catches the player when they land on or run onto the stall, and holds them there while a quiz
 * runs. In Inactive it finds the player and, after a delay, points a tutorial arrow at the stall
 * while the player explores. A qualifying collision calls PressM, which takes the player out of
 * Exploring, snaps them onto the stall and moves to SettingPlayer. From then on, every Update pins
 * the player's x and y to the stall.
 */
using UnityEngine;

public class QuizzStallScr : MonoBehaviour{
    public enum Staters {Inactive,SettingPlayer,HoldingPlayer}

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public QuizzManagerScr Manager;
    private tk2dSprite Spritter;

    [SerializeField] private BoxCollider Coll;

    public GameObject PlayerS;
    public Explore_Movement Explorer;

    public GameObject  StageObjt;

    public GameObject NameObjt;
    public float OffsetY;

    public Staters CurrState;

    public bool Used;


    /// <summary>
    /// Seconds after Start before the arrow may appear.
    /// </summary>
    private float ArrowTime = 3f;

    private float ArrowTimeHolder;
    private bool Arrowed;

    void OnCollisionEnter(Collision Detektor){

        if(Detektor.gameObject.tag == "Player"){

            // Caches the player on the first collision, so the checks below have an
            // Explore_Movement even before InactiveM has found one.
            if(Explorer == null){
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            if(CurrState == Staters.Inactive){
                // Every nested test must pass. The player's pivot and the first contact point must
                // be at or above the box top, and the pivot's x must lie strictly inside the box.
                // The player must also be exploring, and falling, running, sinking in water, or
                // running on the water bottom. Side bumps and hits from below do nothing.
                if(PlayerS.transform.position.y > Coll.bounds.max.y){
                    if(Detektor.contacts[0].point.y >= Coll.bounds.max.y){
                        if(PlayerS.transform.position.x > Coll.bounds.min.x){
                            if(PlayerS.transform.position.x < Coll.bounds.max.x){
                                if(Explorer.Over_State == Explore_Movement.Player_States.Exploring){
                                    if( (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling)
                                        || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded
                                        || (Explorer.Exp_State == Explore_Movement.Exploring_States.Swinming && Explorer.WaterDescend)
                                        || (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded && Explorer.WaterBottom) ){

                                        PressM();
                                    }	
                                }

                            }
                        }
                    }
                }
            }
        }
    }


	private void Start(){
        Arrowed = false;

        ArrowTimeHolder = Time.time + ArrowTime;
        Used = false;
        CurrState = Staters.Inactive;
	}


	void Update(){
		UberM();
	}

	void UberM(){

		switch(CurrState){default: return;

            case Staters.Inactive: InactiveM(); return;
            case Staters.SettingPlayer: SettingM(); KeepPlayerAtM(); return;
            case Staters.HoldingPlayer: KeepPlayerAtM(); return;

		}

	}

    void InactiveM(){
        if(Explorer == null){
            
            if(Trackingtong.PlayerFindingMethod3() != null){
                PlayerS = Trackingtong.PlayerFindingMethod3();
                Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            }
        }else{
            // Arrowed makes the arrow call happen once, not on every frame.
            if(!Arrowed){
                if(Explorer.Over_State == Explore_Movement.Player_States.Exploring){
                    if(Time.time > ArrowTimeHolder){
                        Trackingtong.TutArrowPointAtM(gameObject, new Vector2(0f, 0.4f), 1.7f);
                        Arrowed = true;
                    }
                }
            }else{
                // Leaving Exploring clears Arrowed. ArrowTimeHolder is not moved, so the arrow
                // comes back as soon as the player explores again.
                if(Explorer.Over_State != Explore_Movement.Player_States.Exploring) Arrowed = false;
            }
        }
    }

    void SettingM(){
        // Once the manager reaches its intro dialog, removes the arrow, sets the player to Other
        // and moves to HoldingPlayer.
        if(Manager.CurrState == QuizzManagerScr.Staters.IntroDialog){
            Trackingtong.TutArrowStopperAtM();
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            CurrState = Staters.HoldingPlayer;
        }
    }

    void KeepPlayerAtM(){
        // Only x and y follow the stall, and the player keeps their own z depth.
        PlayerS.transform.position = new Vector3(transform.position.x, transform.position.y+OffsetY, PlayerS.transform.position.z);
    }

    void PressM(){
        Trackingtong.TutArrowStopperAtM();

        // Once the player is out of Exploring, later collisions fail the state test, so the stall
        // cannot trigger twice.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        Explorer.left = false;
        Explorer.right = true;
        PlayerS.transform.position = new Vector3(transform.position.x, transform.position.y+OffsetY, PlayerS.transform.position.z);
        StageObjt.GetComponent<tk2dSpriteAnimator>().Play();
        NameObjt.SetActive(true);
        CurrState = Staters.SettingPlayer;
        // Only Start clears Used.
        Used = true;
    }
}
