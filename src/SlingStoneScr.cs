/*
 * Controls one pooled sling stone from launch to recycle. OnEnable resets it and fires it with an
 * impulse along the player's launch vector. Update turns on gravity after a delay, recycles the
 * stone when its lifetime ends and watches for it passing the enemy without a hit. The trigger and
 * collision handlers pick an outcome for each enemy type and combat state. The stone either
 * damages the target through Explore_Movement and returns to ObjectPool, or counts a miss and
 * becomes a trigger so it flies through. CanMiss makes sure a stone reports at most one miss or
 * hit.
 */
using UnityEngine;

public class SlingStoneScr : MonoBehaviour {

	public string SizeUpgradePref;
	/// <summary>
	/// Entry i is used when the pref named SizeUpgradePref plus (i+1) is set to 1.
	/// </summary>
	public Vector3[] UpgradeSizes;

	public float Speed;

	/// <summary>
	/// Both times are in seconds from BirthTime. GravityTime must be less than LifeTime for the
	/// stone ever to fall.
	/// </summary>
	public float LifeTime;
	public float GravityTime;
	private float BirthTime;

	/// <summary>
	/// Scale the x and y of the reflected velocity worked out when the stone strikes something not
	/// tagged Enemy.
	/// </summary>
	public float BounceModifierX = 1;
	public float BounceModifierY = 1;

	/// <summary>
	/// Extra distance past the enemy's collider bounds that the stone must clear before MissDetectM
	/// counts a miss.
	/// </summary>
	public float MissOffset;

	/// <summary>
	/// Set to true on every launch. Any hit or miss clears it, so later contacts and MissDetectM
	/// cannot report again.
	/// </summary>
	public bool CanMiss;

	public Vector3 MoveVector;

	public AudioClip EnemyImpactSound;
	public AudioClip ShieldImpactSound;
	public AudioClip WorldImpactSound;
    
    private GameObject PlayerS;
    private Explore_Movement Explorer;

	/// <summary>
	/// Which side of the player the touched enemy was on at launch, or None if no enemy was
	/// touched. This picks which bounds edge MissDetectM compares.
	/// </summary>
	public EnemyAts EnemAt;

	public Typerst StoneType;
	public enum Typerst{
		RealStone, TrailerStone
	}
	
	/// <summary>
	/// Handles contacts once the stone has become a trigger, and contacts with trigger colliders.
	/// Enemies that are not InCombat are ignored entirely.
	/// </summary>
	void OnTriggerEnter(Collider CollDetekt){
		if (CollDetekt.gameObject.tag == "Enemy") {
			if (CollDetekt.gameObject.GetComponent <EnemyHealthPointsScript>()){
				EnemyHealthPointsScript Enem = CollDetekt.gameObject.GetComponent <EnemyHealthPointsScript>();
				if (Enem.InCombat){
					
					// This type is always hit. In the MovingIn, MovingOut and Attacking states it
					// is also made to fall.
					if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan){
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn || Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut
						    || Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking){
							
							CanMiss = false;
							
							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
							
							Enem.MakeMonkanFallM();
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						} else {
							CanMiss = false;
							
							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos){
						// This type can never be hurt by a stone. The first contact is shown as a
						// miss and the stone passes through.
						if (CanMiss){
                            CanMiss = false;

                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }

							// Velocity is read before the collider becomes a trigger and written
							// back after, so the stone keeps flying at the same speed through the
							// enemy.
							Vector3 Speeder = GetComponent <Rigidbody>().velocity;
							
							GetComponent <Collider>().isTrigger = true;
							
							GetComponent <Rigidbody>().velocity = Speeder;
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid){
						// This type is only reacted to in SecondaryIdle, and even then only as a
						// miss. In every other state the contact is ignored.
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
							if (CanMiss){
                                CanMiss = false;

                                if (StoneType == Typerst.RealStone) {
                                    Explorer.MissShowingM();
                                }

								Vector3 Speeder = GetComponent <Rigidbody>().velocity;
								
								GetComponent <Collider>().isTrigger = true;
								
								GetComponent <Rigidbody>().velocity = Speeder;
							}
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie){
						// Against this enemy the stone always becomes a trigger first. Attacking
						// makes it munch the stone, Stunned takes damage, and Hurting takes damage
						// only late in the animation. Any other state counts as a miss.
						GetComponent <Collider>().isTrigger = true;

						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking){
							CanMiss = false;

							Enem.MakeBlowieMunchM();
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						}
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned){
							CanMiss = false;

							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						}
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting){
							if (Enem.GetComponent <tk2dSpriteAnimator>()){
								tk2dSpriteAnimator Anim = Enem.GetComponent <tk2dSpriteAnimator>();
								// Integer halving: in a 10-frame clip, frames 5–9 count as a hit.
								// In a 7-frame clip, frames 3–6 count. Earlier frames neither hit
								// nor miss.
								if (Anim.CurrentFrame >= Anim.CurrentClip.frames.Length / 2){

									CanMiss = false;

									Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
									
									ObjectPool.Recycle <SlingStoneScr>(this);
								}
							}
						} else if (CanMiss){
                            CanMiss = false;

                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }

							Vector3 Speeder = GetComponent <Rigidbody>().velocity;
							
							GetComponent <Collider>().isTrigger = true;
							
							GetComponent <Rigidbody>().velocity = Speeder;
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro){
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
							CanMiss = false;

							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						} else if (CanMiss){
                            CanMiss = false;

                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }

							Vector3 Speeder = GetComponent <Rigidbody>().velocity;
							
							GetComponent <Collider>().isTrigger = true;
							
							GetComponent <Rigidbody>().velocity = Speeder;
						}
					} else {
						// Enemy types with no special rule always take the hit at the stone's
						// position.
						CanMiss = false;

						Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
						
						ObjectPool.Recycle <SlingStoneScr>(this);
					}

				}
			} else if (CollDetekt.gameObject.GetComponent <BossHealthPointsScript>()){
				// Boss colliders take damage whenever they are touched, whatever their state.
				CanMiss = false;
				
				Explorer.BossStoneDamagerM (CollDetekt.gameObject, transform.position);
				
				ObjectPool.Recycle <SlingStoneScr>(this);
			} else if (CollDetekt.gameObject.GetComponent <DuroWallScr>()){
				Explorer.SparksHitsMethod (CollDetekt.gameObject, Explorer.CharacterSounds[6].Clip);

				// The damage number comes from SLingDamageTurner on the player, so wall damage
				// follows the player's current sling damage.
				CollDetekt.gameObject.GetComponent <DuroWallScr> ().HurtTheWall (Explorer.SLingDamageTurner());

				ObjectPool.Recycle <SlingStoneScr>(this);
			}
		}

		// The shield case is a separate check, so it runs for any object tagged Shield whatever
		// the enemy result above.
		if (CollDetekt.gameObject.tag == "Shield") {
			Explorer.NewSlingStoneShieldDamagerM (CollDetekt.gameObject, transform.position);
			ObjectPool.Recycle <SlingStoneScr>(this);
		}
	}
	
	
	/// <summary>
	/// Handles solid contacts before the stone has become a trigger. Several enemy types repeat the
	/// trigger rules here. Volcanoid, the eyeball and the rear trigger are handled only here.
	/// </summary>
	void OnCollisionEnter(Collision CollDetekt){
		if (CollDetekt.gameObject.tag == "Enemy") {
			if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>()){
				EnemyHealthPointsScript Enem = CollDetekt.gameObject.GetComponent <EnemyHealthPointsScript>();
				if (Enem.InCombat){

					if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie){
						GetComponent <Collider>().isTrigger = true;
						
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking){
                            CanMiss = false;

							Enem.MakeBlowieMunchM();
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						}
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned){
                            CanMiss = false;

							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						}
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting){
							if (Enem.GetComponent <tk2dSpriteAnimator>()){
								tk2dSpriteAnimator Anim = Enem.GetComponent <tk2dSpriteAnimator>();
								if (Anim.CurrentFrame >= Anim.CurrentClip.frames.Length / 2){
									
									CanMiss = false;
									
									Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
									
									ObjectPool.Recycle <SlingStoneScr>(this);
								}
							}
						} else if (CanMiss){
                            CanMiss = false;

                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }

							Vector3 Speeder = GetComponent <Rigidbody>().velocity;
							
							GetComponent <Collider>().isTrigger = true;
							
							GetComponent <Rigidbody>().velocity = Speeder;
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid){
						// This type can be hit only in its secondary-phase states. The hit is
						// placed at the first contact point, not at the stone's centre.
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle
						    || Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveIn
						    || Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveOut
						    || Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking){

							CanMiss = false;

							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, CollDetekt.contacts[0].point);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						} else {
                            // In any other state a miss is shown, but CanMiss stays set and the
                            // stone stays solid, so it can hit again or bounce off.
                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }
                        }
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro){
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
							CanMiss = false;
							
							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, transform.position);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						} else if (CanMiss){
                            CanMiss = false;

                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }

							Vector3 Speeder = GetComponent <Rigidbody>().velocity;
							
							GetComponent <Collider>().isTrigger = true;
							
							GetComponent <Rigidbody>().velocity = Speeder;
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos){
						if (CanMiss){
                            CanMiss = false;

                            if (StoneType == Typerst.RealStone) {
                                Explorer.MissShowingM();
                            }

							Vector3 Speeder = GetComponent <Rigidbody>().velocity;
							
							GetComponent <Collider>().isTrigger = true;
							
							GetComponent <Rigidbody>().velocity = Speeder;
						}
					} else if (Enem.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid){
						if (Enem.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle){
							if (CanMiss){
                                CanMiss = false;

                                if (StoneType == Typerst.RealStone) {
                                    Explorer.MissShowingM();
                                }

								Vector3 Speeder = GetComponent <Rigidbody>().velocity;
								
								GetComponent <Collider>().isTrigger = true;
								
								GetComponent <Rigidbody>().velocity = Speeder;
							}
						}
					} else {
						// Repeats the InCombat test already passed above, so for the remaining
						// types this always damages the enemy at the contact point.
						if (CollDetekt.gameObject.GetComponent <EnemyHealthPointsScript>().InCombat){
							CanMiss = false;

							Explorer.SlingStoneDamagerM (CollDetekt.gameObject, CollDetekt.contacts[0].point);
							
							ObjectPool.Recycle <SlingStoneScr>(this);
						}
					}
				}
			} else if (CollDetekt.gameObject.GetComponent <BossHealthPointsScript>()){
				CanMiss = false;
				
				Explorer.BossStoneDamagerM (CollDetekt.gameObject, CollDetekt.contacts[0].point);
				
				ObjectPool.Recycle <SlingStoneScr>(this);
			} else if (CollDetekt.gameObject.GetComponent <ElDuroEyeBallScr>()){
				// Hitting this collider makes the enemy fall instead of dealing damage.
				CanMiss = false;

				CollDetekt.gameObject.GetComponent <ElDuroEyeBallScr>().MakeElDuroFallM();

				ObjectPool.Recycle <SlingStoneScr>(this);
			} else if (CollDetekt.gameObject.GetComponent <VolcarillaAssTriggerScr>()){
				CanMiss = false;
				
				CollDetekt.gameObject.GetComponent <VolcarillaAssTriggerScr>().MakeVolcarillaTurnM();
				
				ObjectPool.Recycle <SlingStoneScr>(this);
			} else if (CollDetekt.gameObject.GetComponent <DuroWallScr>()){
				Explorer.SparksHitsMethod (CollDetekt.gameObject, Explorer.CharacterSounds[6].Clip);
				
				CollDetekt.gameObject.GetComponent <DuroWallScr> ().HurtTheWall (Explorer.SLingDamageTurner());
				
				ObjectPool.Recycle <SlingStoneScr>(this);
			}
		} else {
			// For non-enemy surfaces the velocity is mirrored about the contact normal and then
			// scaled per axis, with z left as it was.
			ContactPoint contact = CollDetekt.contacts[0];
			Vector3 Speeder = GetComponent <Rigidbody>().velocity;
			Speeder = Vector3.Reflect(Speeder, contact.normal);
			Speeder = new Vector3(Speeder.x * BounceModifierX, Speeder.y * BounceModifierY, Speeder.z);
			GetComponent <Rigidbody>().velocity = Speeder;
		}
	}

	/// <summary>
	/// Applies the size upgrade when the object is first created, before any pooled reuse.
	/// </summary>
	void Awake(){
		CheckUpgradedSizesM ();
	}

	/// <summary>
	/// Every owned upgrade is applied in turn, so the highest index set to 1 wins. For example,
	/// with prefs 1 and 2 set, the scale ends as UpgradeSizes[1].
	/// </summary>
	private void CheckUpgradedSizesM(){
		for (int i = 0; i < UpgradeSizes.Length; i++){
			if (PlayerPrefs.GetInt (SizeUpgradePref + (i + 1).ToString()) == 1){
				transform.localScale = UpgradeSizes[i];
			}
		}
	}

	/// <summary>
	/// A pooled stone comes back with its old state, so everything is reset here before the new
	/// launch: size, miss flag, solid collider, zero velocity, no gravity and no drag.
	/// </summary>
	void OnEnable(){
		CheckUpgradedSizesM ();



		CanMiss = true;
		GetComponent <Collider>().isTrigger = false;
		GetComponent <Rigidbody>().velocity = Vector3.zero;
		GetComponent <Rigidbody>().useGravity = false;
		MoveVector = Vector3.zero;
		GetComponent <Rigidbody> ().velocity = Vector3.zero;
		GetComponent <Rigidbody> ().drag = 0;
		
		// The player is looked up once per stone and kept across pool reuses.
		if (Explorer == null){
			Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			Explorer = PlayerS.GetComponent <Explore_Movement>();
		}

		if (Explorer.TouchedEnemy != null){
			// Ties count as right: an enemy at exactly the player's x sets EnemyAtRight.
			if (PlayerS.transform.position.x <= Explorer.TouchedEnemy.transform.position.x){
				EnemAt = EnemyAts.EnemyAtRight;
			} else {
				EnemAt = EnemyAts.EnemyAtLeft;
			}
		} else {
			EnemAt = EnemyAts.None;
		}

		// When the player faces out, the stone is locked to its plane and can only spin about z.
		// Otherwise it moves freely in 3D.
		if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0){
			GetComponent <Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		} else {
			GetComponent <Rigidbody>().constraints = RigidbodyConstraints.None;
		}

		MoveVector = Explorer.StoneLaunchVect;

		// BirthTime must be set before Update runs, or gravity and recycling would be timed from
		// the previous launch.
		BirthTime = Time.time;
		// An impulse sets the launch speed in one step: a StoneLaunchVect of (1,0,0) with a Speed
		// of 20 gives an initial velocity of 20/mass along x.
		GetComponent <Rigidbody>().AddForce(Speed * MoveVector, ForceMode.Impulse);
	}
	
	void Update () {
		SlingStoneM ();
	
		MissDetectM ();
	}

	public enum EnemyAts{
		EnemyAtLeft, EnemyAtRight, None
	}

	/// <summary>
	/// Counts a miss when the stone passes the far edge of the enemy it was aimed at, then sets
	/// EnemAt to None so this happens only once.
	/// </summary>
	private void MissDetectM(){
		if (CanMiss) {
			if (Explorer.TouchedEnemy != null){
				switch (EnemAt){
				case EnemyAts.None: break;
				case EnemyAts.EnemyAtRight :
					DetectIfEnemNullM();
					
					// For example, with the enemy's right edge at 10 and a MissOffset of 0.5, a
					// stone whose left edge reaches 10.6 has passed it and is shown as a miss.
					if (GetComponent <Collider>().bounds.min.x > (Explorer.TouchedEnemy.GetComponent <Collider>().bounds.max.x + MissOffset)){
						CanMiss = false;
                        if (StoneType == Typerst.RealStone) {
                            Explorer.MissShowingM();
                        }
						EnemAt = EnemyAts.None;
					}
					
					break;
				case EnemyAts.EnemyAtLeft :
					DetectIfEnemNullM();
					// Mirror of the right-hand test: the stone's right edge must pass the enemy's
					// left edge minus MissOffset.
					if (GetComponent <Collider>().bounds.max.x < (Explorer.TouchedEnemy.GetComponent <Collider>().bounds.min.x - MissOffset)){
						CanMiss = false;
                        if (StoneType == Typerst.RealStone) {
                            Explorer.MissShowingM();
                        }
						EnemAt = EnemyAts.None;
					}
					break;
				}
			}
		}
	}

	private void DetectIfEnemNullM(){
		if (Explorer.TouchedEnemy == null) {
			EnemAt = EnemyAts.None;
		}
	}

	/// <summary>
	/// For example, with a GravityTime of 0.3 and a LifeTime of 2, the stone flies straight for 0.3
	/// s, then falls, and returns to the pool at 2 s.
	/// </summary>
	private void SlingStoneM(){
		if (BirthTime + GravityTime < Time.time) {
			if (GetComponent <Rigidbody>().useGravity == false) {
				GetComponent <Rigidbody>().useGravity = true;
			}
		}

		if (BirthTime + LifeTime < Time.time) {
			ObjectPool.Recycle <SlingStoneScr>(this);
		}
	}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
}
