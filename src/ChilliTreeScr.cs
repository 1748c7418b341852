/*
 * Lets the player shake a tree until a chilli falls. While Idle, a button press in range freezes
 * the player and plays a facing-dependent shake animation. In the Using state, frame 2 of that
 * animation counts one hit, plays HitSound and starts a timed sideways wobble along ShakeCurve.
 * After each wobble the animation replays, until Shakes hits. Then the chilli gets its collider
 * and gravity, control returns to the player and the tree goes Inactive.
 */
using UnityEngine;

public class ChilliTreeScr : MonoBehaviour {
	public enum TreeStates { Idle, Inactive, Using }
	[SerializeField]
	private GameObject Chilli;
	private GameObject Player;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerMinator;
	[SerializeField]
	private TreeStates CurrState;
	private bool PlayerHere;
	[SerializeField]
	private string PlayerAnimName;
	[SerializeField]
	private int Shakes;
	/// <summary>
	/// Hits counted so far in the current use. It is never reset, so the tree is usable once.
	/// </summary>
	private int ShakesCounter;
	private float BaseX;
	[SerializeField]
	private float ShakeOffset, ShakeTime;
	private float StartTime, MaxTime;
	[SerializeField]
	private AnimationCurve ShakeCurve;
	public GameObject Icon;
	public AudioClip HitSound, DropSound;
	/// <summary>
	/// Latches so that frame 2 of one animation pass counts as only one hit.
	/// </summary>
	private bool LimitAug;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnTriggerEnter(Collider Detektor) {

		if(Detektor.gameObject==Player) {
			PlayerHere = true;
		}

	}
	//----------------------------//
	void OnTriggerExit(Collider Detektor) {

		if (Detektor.gameObject == Player) {
			PlayerHere = false;
		}

	}
	//----------------------------//
	void Start() {
		BaseX = transform.position.x;	
	}

	// Update is called once per frame
	void Update() {

		UberM();

	}
	//----------------------------//
	private void UberM() {
		// The player is looked up lazily each frame until found, and only then are its components
		// cached.
		if (Player == null) {
			Player = Trackingtong.PlayerFindingMethod(Player);
		}else {
			if(Explorer==null) {
				PlayerMinator = Player.GetComponent<tk2dSpriteAnimator>();
				Explorer = Player.GetComponent<Explore_Movement>();
			}
			switch(CurrState) {
				case TreeStates.Idle:
					IdleM();
					Trackingtong.ActionIconEnabler(Icon, PlayerHere);
					break;
				case TreeStates.Using:
					UsingM();
					Trackingtong.ActionIconEnabler(Icon, false);
					break;
			}
		}


	}
	//----------------------------//
	private void UsingM() {

		// While the shake clip plays, only hits are registered. The wobble runs in frames when
		// another clip is current.
		if (PlayerMinator.CurrentClip.name==("R "+PlayerAnimName)|| PlayerMinator.CurrentClip.name == ("L " + PlayerAnimName)) {

			if (PlayerMinator.CurrentFrame==2&&StartTime<Time.time&&LimitAug==false) {
				StartTime = Time.time;
				MaxTime = StartTime + ShakeTime;
				ShakesCounter++;
				LimitAug = true;
				Trackingtong.PlayOneShotOnSecondary(HitSound);
			}

		} else {

			if(Time.time<=MaxTime) {
				// Example: BaseX 5, ShakeOffset 0.2 and a curve value of 1 halfway through give x
				// = 5.2.
				transform.position = new Vector3(BaseX+(ShakeOffset*ShakeCurve.Evaluate(Mathf.InverseLerp(StartTime,MaxTime,Time.time))),transform.position.y,transform.position.z);

			} else {

				// The tree snaps back to BaseX so repeated wobbles do not drift.
				transform.position = new Vector3(BaseX, transform.position.y, transform.position.z);

				if (ShakesCounter>=Shakes) {


					Trackingtong.PlayOneShotOnSecondary(DropSound);
					Chilli.GetComponent<Collider>().enabled = true;
					Chilli.GetComponent<Rigidbody>().useGravity = true;
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					CurrState = TreeStates.Inactive;

				} else {

					// This re-arms the latch set by the last hit so the replayed animation can
					// score again.
					LimitAug = !LimitAug;
					if(Player.transform.position.x<transform.position.x) {
						PlayerMinator.Play("R " + PlayerAnimName);
					} else {
						PlayerMinator.Play("L " + PlayerAnimName);
					}
				}


			}

		}

	}
	//----------------------------//
	private void IdleM() {

		// If the chilli is already gone, the tree stops reacting for good.
		if (Chilli.activeInHierarchy == false) {
			CurrState = TreeStates.Inactive;
		} else {

			if (PlayerHere&& NewInputListenerTaltezoScr.Instance.CheckIfButtonDownM("joystick button 2") && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {

				Explorer.Over_State = Explore_Movement.Player_States.Other;
				Explorer.MovementVector = Vector3.zero;
				Player.GetComponent<Rigidbody>().velocity = Vector3.zero;

				// The animation name is prefixed by side so the player faces the tree.
				if(Player.transform.position.x<transform.position.x) {
					PlayerMinator.Play("R "+ PlayerAnimName);
				} else {
					PlayerMinator.Play("L " + PlayerAnimName);
				}
				CurrState = TreeStates.Using;

			}
		}
	}
}
