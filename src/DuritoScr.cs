/*
 * A pooled jumping enemy. Each time the pool enables it, OnEnable faces it toward the player and
 * rolls its speeds and hit counter into the Values list. It then hops to a point offset from the
 * player on its own side, waits a random time there, and launches low, mid or high. A launch that
 * meets the player in the matching battle state grabs on. One that passes the player's x adds
 * stamina and explodes on landing. While grabbed, attacks and defensive moves wear down
 * Values[15]. When it reaches zero, or the player stops fighting, it is knocked off and explodes
 * on landing, returning to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuritoScr : MonoBehaviour {
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	//--------
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	
	//---------
	private bool Jumped;
	public bool Missed;
	
	//---Mechanics---
	public LayerMask RayMask;
	RaycastHit Rey;
	//----
	public Vector3 LowLaunchVect;
	public Vector3 MidLaunchVect;
	public Vector3 TopLaunchVect;
	public Vector3 KilledVect;
	Vector3 GrabbedVect;
	
	//-Exploding--
	public Component ExplodingRocksFab;
	
	//-----
	public enum Directions{
		GoingLeft,
		GoingRight
	}
	public Directions Going;
	
	public enum LaunchedPooser{
		ToLow,
		ToMid,
		ToHigh
	}
	public LaunchedPooser TargetHeigh;
	
	public enum Staters{
		GoingToOffset,
		AtOffset,
		Launched,
		OverShot,
		Grabbed,
		Killed
	}
	public Staters CurrState;
	
	bool Reduced;
	
	Explore_Movement.PlayerBattleStates PrevPlayerState;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	
	void OnTriggerEnter(Collider Detektor){
		if(CurrState == Staters.Launched){
			if(Detektor.gameObject.tag == "Player"){
				switch(TargetHeigh){
					case LaunchedPooser.ToLow:{
						// A low launch grabs a player who is Ducking, Bascking, Bursting or
						// Damaged.
						if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged){
							GrabHimM();
						}
					break;
					}
					
					case LaunchedPooser.ToMid:{
						// A mid launch leaves out Ducking, so a ducking player is not grabbed.
						if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged){
							GrabHimM();
						}
					break;
					}
					
					case LaunchedPooser.ToHigh:{
						// A high launch grabs only an airborne player.
						if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne){
							GrabHimM();
						}
					break;
					}
				}
			}
		}
	}
	
	//-----------
	void GrabHimM(){
			Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
			Minator.Play(Anims[1].Text);
			Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[3].Clip);
			// The offset at contact is kept so the enemy stays at the same spot relative to the
			// player.
			GrabbedVect = transform.position - PlayerS.transform.position;
			CurrState = Staters.Grabbed;
	}
	
	void OnEnable(){
		//--------
		Missed = false;
		// Only the first enable looks up components and creates the rock pool. Later reuses from
		// the pool skip this setup.
		if(Explorer == null){
			PlayerS = GameObject.FindWithTag("Player");
			Spritter = GetComponent<tk2dSprite>();
			Minator = GetComponent<tk2dSpriteAnimator>();
			
			ObjectPool.CreatePool<Component>(ExplodingRocksFab);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		// Faces the player. A player to the left means moving left with an unflipped sprite.
		if(PlayerS.transform.position.x < transform.position.x){
			Going = Directions.GoingLeft;
			Spritter.FlipX = false;
		}else{
			Going = Directions.GoingRight;
			Spritter.FlipX = true;
		}
		
		//---Determine Vectors----
		Values[15].ParamValue = Random.Range(Values[16].ParamValue, Values[17].ParamValue);
		//----
		
		Values[4].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
		Values[5].ParamValue = Random.Range(Values[8].ParamValue, Values[9].ParamValue);
		
		Minator.Play(Anims[0].Text);
		Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[0].Clip);
		
		Jumped = false;
		CurrState = Staters.GoingToOffset;
	}
	
	// Update is called once per frame
	void Update () {
		// The current time is written first, because the state methods read Values[2] as "now".
		Values[2].ParamValue = Time.time;
		
		switch(CurrState){
			case Staters.GoingToOffset:{
				//-------
				BouncyM();
				GoingToOffsetM();
			break;
			}
			case Staters.AtOffset:{
				//-------
				AtOffsetM();
			break;
			}
			case Staters.Launched:{
				LaunchedM();
			break;
			}
			case Staters.OverShot:{
				KilledM();
			break;
			}
			case Staters.Grabbed:{
				//-----------
				GrabbedM();
			break;
			}
			case Staters.Killed:{
				KilledM();
			break;
			}
		}
	}

	void KilledM(){
		// Used for both Killed and OverShot. Ground within Values[3] below spawns the rock burst
		// and returns this object to the pool.
		if(Physics.Linecast(transform.position, transform.position + Vector3.down*Values[3].ParamValue,out Rey, RayMask.value)){
			ObjectPool.Spawn<Component>(ExplodingRocksFab, transform.position);
			ObjectPool.Recycle<Transform>(transform);
		}
	}

	void GrabbedM(){
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking){
			if(Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.None && Explorer.IsAttacking){
				// Reduced allows one cut per hit. It is cleared only on a Defending frame where
				// the battle state has not changed. With Values[15] at 5, two such attack cuts
				// give 5, then 2, then -1, which kills.
				if(Reduced == false){
					Values[15].ParamValue -= 3f;
					Reduced = true;
				}
				if(Values[15].ParamValue <= 0){
					KillM();
				}
			}
		}else{
			if(Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting){
				// A change in defensive battle state cuts 0.75 from the counter. Following the
				// player resumes once the state holds steady.
				if(Explorer.CurrBattleState != PrevPlayerState){
					if(Reduced == false){
						Values[15].ParamValue -= 0.75f;
						Reduced = true;
					}
					if(Values[15].ParamValue <= 0){
						KillM();
					}
					PrevPlayerState = Explorer.CurrBattleState;
					
				}else{
					transform.position = PlayerS.transform.position + GrabbedVect;
					if(Reduced){
						Reduced = false;
					}
					// A clinging enemy pulls an airborne player down by Values[14] each frame.
					if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne){
						Explorer.MovementVector.y -= Values[14].ParamValue;
					}
				}
			}else{
				transform.position = PlayerS.transform.position + GrabbedVect;
			}
		}
		// If the player leaves Fighting, the enemy always drops off.
		if(Explorer.Over_State != Explore_Movement.Player_States.Fighting){
			KillM();
		}
	}
	
	void KillM(){
		Minator.Play(Anims[1].Text);
		Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[2].Clip);
		Vector3 HoldVec = KilledVect;
		Directions DirPrevHo = Going;
		switch(DirPrevHo){
			case Directions.GoingLeft:{
				//Good Vec
			break;
			}
			case Directions.GoingRight:{
				// KilledVect is authored for the left-moving case, and its x is mirrored when
				// moving right.
				HoldVec = new Vector3(-HoldVec.x, HoldVec.y, HoldVec.z);
			break;
			}
		}
		
		// The impulse is scaled by a random value between Values[18] and Values[19].
		GetComponent<Rigidbody>().AddForce(HoldVec*Random.Range(Values[18].ParamValue, Values[19].ParamValue), ForceMode.Impulse);
		
		CurrState = Staters.Killed;
	}
	
	void LaunchedM(){
		switch(Going){
			case Directions.GoingLeft:{
				// Passing the player's x while moving left counts as a miss. The player gains a
				// stamina chunk of Values[22].
				if(transform.position.x < PlayerS.transform.position.x){
					PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[22].ParamValue);
					CurrState = Staters.OverShot;
				}
			break;
			}
			case Directions.GoingRight:{
				if(transform.position.x > PlayerS.transform.position.x){
					PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[22].ParamValue);
					CurrState = Staters.OverShot;
				}
			break;
			}
		}
	}
	
	void AtOffsetM(){
		// Keeps hopping until the time set at arrival has passed. After that it launches only when
		// touching ground.
		if(Values[2].ParamValue > Values[0].ParamValue){
			if(Physics.Linecast(transform.position, transform.position + Vector3.down*Values[3].ParamValue,out Rey, RayMask.value)){
				int RandomPick = Trackingtong.RandomizerMethod(3, 0, 6000, 0);
			
				Vector3 LaunchVect = new Vector3();
				// RandomizerMethod's result picks the height. Its index must be 0, 1 or 2 for a
				// launch vector to be set.
				switch(RandomPick){
					case 0:{
						LaunchVect = LowLaunchVect;
						TargetHeigh = LaunchedPooser.ToLow;
					break;
					}
					case 1:{
						LaunchVect = MidLaunchVect;
						TargetHeigh = LaunchedPooser.ToMid;
					break;
					}
					case 2:{
						LaunchVect = TopLaunchVect;
						TargetHeigh = LaunchedPooser.ToHigh;
					break;
					}
				}
				// Launch vectors are authored for moving right, so the x is negated when moving
				// left.
				switch(Going){
					case Directions.GoingLeft:{
						LaunchVect = new Vector3(-LaunchVect.x, LaunchVect.y, LaunchVect.z);
					break;
					}
					case Directions.GoingRight:{
						//GoodVect
					break;
					}
				}
				// A random lift between Values[20] and Values[21] varies each launch height.
				LaunchVect = new Vector3(LaunchVect.x, LaunchVect.y + Random.Range(Values[20].ParamValue, Values[21].ParamValue), LaunchVect.z);
				
				// Velocity is cleared so any remaining hop speed does not add to the launch.
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().AddForce(LaunchVect*Values[13].ParamValue, ForceMode.Impulse);	
				Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[1].Clip);
				CurrState = Staters.Launched;
			}
		}else{
			BouncyM();
		}
	}
	
	void GoingToOffsetM(){
		switch(Going){
			case Directions.GoingLeft:{
			GoToOffsetM(Values[12].ParamValue, Values[4].ParamValue, Vector3.left);
			break;
			}
			case Directions.GoingRight:{
			GoToOffsetM(-Values[12].ParamValue, Values[4].ParamValue, Vector3.right);
			break;
			}
		}
	}
	
	void GoToOffsetM(float Offset, float Velocity, Vector3 MoveVect){
		// Moving left, the target is Values[12] to the player's right. With the player at 0, the
		// enemy at 5 and an offset of 2, it stops near x = 2.
		Vector3 TargetPos = new Vector3(PlayerS.transform.position.x + Offset, transform.position.y, transform.position.z);
			// Arrival counts once the target x is reached or passed in the direction of travel, within 0.005.
			if((MoveVect.x < 0f && transform.position.x <= TargetPos.x + 0.005f) || (MoveVect.x > 0f && transform.position.x >= TargetPos.x - 0.005f)){
				GetComponent<Rigidbody>().velocity = new Vector3(0f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z);
				
				// Records the arrival time, then sets the launch time a random
				// Values[10]–Values[11] seconds later.
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[10].ParamValue, Values[11].ParamValue);
				
				CurrState = Staters.AtOffset;
			}else{
				GetComponent<Rigidbody>().transform.Translate(MoveVect*Velocity*Time.deltaTime);
			}
	}
	
	void BouncyM(){
		if(Physics.Linecast(transform.position, transform.position + Vector3.down*Values[3].ParamValue,out Rey, RayMask.value)){
			// Jumped lets a grounded enemy hop once. It is cleared when the ray leaves the ground,
			// so the next landing hops again.
			if(Jumped == false){
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().AddForce(Vector3.up*Values[5].ParamValue, ForceMode.Impulse);
				Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, Sounds[1].Clip);
				Jumped = true;
			}
		}else{
			if(Jumped){
				Jumped = false;
			}
		}
	}
}
