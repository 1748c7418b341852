/*
 * Each time the object is enabled, plays the explosion clip and damages any Player-tagged collider
 * within ExplosionRadius. It can also toss the player, flash the screen white and set a light's
 * intensity. The completion handler hides the object once the clip ends. While a hit player is
 * being tossed, it waits until PlayerResetter has returned them to exploring and set
 * RestoredPlayer.
 */
using UnityEngine;
using System.Collections;

public class AnimExplosionOnEnable : MonoBehaviour {

	public string ExplosionAnim;
	public float ExplosionRadius;
	public float ExplosionForce;
	public int Damage;
	public bool Tosses;
	private tk2dSpriteAnimator Amminator;
	private bool HittedPlayer;
	private bool RestoredPlayer;

	public bool Flashes;
	public float FlashTime;
	public int NumberOfFlashes;
	private int FlashCounter;
	private Texture2D WhiteFilter;
	private bool Flash;

	public Light BoomLight;
	public float BoomLightIntent;

	void OnEnable(){
		if (Amminator == null) {
			Amminator = GetComponent<tk2dSpriteAnimator> ();
		}
		// These are reset on every activation so a re-enabled explosion starts fresh.
		HittedPlayer = false;
		RestoredPlayer = false;
		Amminator.Play (ExplosionAnim);

		Collider[] Colls = Physics.OverlapSphere (transform.position, ExplosionRadius);
		foreach(Collider Col in Colls){
			GameObject ColGame = Col.gameObject;
			if (ColGame.tag == "Player") {
				HittedPlayer = true;
				// PushVector is not normalized, so the impulse grows with distance from the
				// centre: a player 2 units away with ExplosionForce 5 gets an impulse of magnitude
				// 10.
				PlayerDamageAndToss (ColGame, Damage, ColGame.transform.position - transform.position, ExplosionForce);
			}
		}

		if (Flashes) {
			if (WhiteFilter == null) {
				WhiteFilter = Resources.Load <Texture2D> ("GUI Elements/Fade to white") as Texture2D;
			}
			FlashCounter = 0;
			StartCoroutine (FlashesRutine ());
		}

		if (BoomLight != null) {
			BoomLight.intensity = BoomLightIntent;
		}
	}

	void Update () {
		Amminator.AnimationCompleted = AnimOffer;
	}

	void OnGUI(){
		if (Flash) {
			GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height), WhiteFilter);
		}
	}

	void AnimOffer(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		if (HittedPlayer) {
			if(RestoredPlayer){
				gameObject.SetActive (false);
			}
		} else {
			gameObject.SetActive (false);
		}
	}

	void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce){
		Player.GetComponent<PlayerHeatlhScript> ().CurrentHealth -= Damage;
		Explore_Movement ExMove = Player.GetComponent<Explore_Movement> ();
		// A fighting player is only put into the hurt state and is never tossed.
		if (ExMove.Over_State == Explore_Movement.Player_States.Fighting) {
			if (ExMove.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
				ExMove.Fight_States = Explore_Movement.Fighting_States.Hurting;
				ExMove.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
			RestoredPlayer = true;
		} else {

			if(Tosses){
				Player.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Tossed;
				Player.GetComponent<Rigidbody> ().AddForce (PushVector*PushForce, ForceMode.Impulse);
				StartCoroutine (PlayerResetter(Player.GetComponent<Explore_Movement> ()));
			}else{
				// There is nothing to wait for, so the explosion may hide as soon as its clip
				// finishes.
				RestoredPlayer = true;
			}
		}
	}

	IEnumerator PlayerResetter(Explore_Movement PlayerStater){
		yield return new WaitForSeconds (0.35f);
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
		RestoredPlayer = true;
	}

	IEnumerator FlashesRutine(){
		Flash = true;
		yield return new WaitForSeconds (FlashTime);
		Flash = false;
		FlashCounter++;
		// The check runs after the increment, so NumberOfFlashes 2 gives three flashes: counts 1
		// and 2 restart the routine and 3 stops it.
		if (FlashCounter <= NumberOfFlashes) {
			StartCoroutine (FlashesRutine ());
		}
	}
}
