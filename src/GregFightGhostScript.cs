/*
 * A pooled ghost that flies in a straight line from where it spawns to TargetPos at a constant
 * Speed. At chosen points along the way it halts, plays its shooting animation, spawns one fist,
 * and resumes moving when that clip completes. Everything is set up in OnEnable for each spawn, so
 * TargetPos must already hold the destination when the ghost is spawned. It recycles itself once
 * it is near the target.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class GregFightGhostScript : MonoBehaviour{
	public enum Modes {
		Moving,
		Fisting
	}
	public Component FistFab;
	public string MovingAnim;
	public string ShootingAnim;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Amminator;
	private Vector3 StartPos;
	private Vector3 MovingPos;
	public Vector3 TargetPos;
	public float Speed;
	private int Shots;
	private float Offsetter = 0.12f;
	private float [] Magnitudes;
	private bool [] Stops;
	private bool Launched;
	public Modes CurrState;
	private void OnEnable (){
		CurrState = Modes.Moving;
		ObjectPool.CreatePool <Component> (FistFab);
		Spritter = GetComponent <tk2dSprite> ();
		Amminator = GetComponent <tk2dSpriteAnimator> ();
		// Unity's integer Random.Range excludes its upper bound, so Shots is 1. That makes
		// Magnitudes two long and Stops one long.
		Shots = Random.Range (1, 2);
		Magnitudes = new float [1 + Shots];
		Stops = new bool [Shots];
		StartPos = transform.position;
		// The z of TargetPos is forced to the start z, so the flight stays in one depth plane.
		TargetPos = new Vector3 (TargetPos.x, TargetPos.y, StartPos.z);
		// Magnitudes[0] keeps the full path length, and MovingPos becomes the unit direction.
		MovingPos = TargetPos - StartPos;
		Magnitudes [0] = MovingPos.magnitude;
		MovingPos = MovingPos.normalized;
		int a = Magnitudes.Length;
		// Each stop threshold is a distance still remaining to the target, given as a fraction of
		// the full length. For example, with a 10-unit path and h1 = 0.4, the ghost stops when it
		// is 4 units from the target, after travelling 6.
		switch (a){
				case 2:
				float h1 = Random.Range (0.1f, 0.9f);
				Magnitudes [1] = Magnitudes [0] * h1;
				break;
				case 3:
				float h2 = Random.Range (0.1f, 0.5f);
				Magnitudes [1] = Magnitudes [0] * h2;
				Magnitudes [2] = Magnitudes [0] * Random.Range (h2 + 0.05f, 0.9f);
				break;
		}
		Launched = false;
		FlipperMethod ();
	}
	// Update is called once per frame
	void Update () {
		OverMethod ();
	}
	private void OverMethod (){
		MovingMethod ();
		switch (CurrState){
				case Modes.Moving:
				ShootingDetection ();
				break;
				case Modes.Fisting:
				// Play and the completion callback are assigned on every Fisting frame. The
				// Launched flag in ShootingMethod still limits each stop to a single fist.
				Amminator.Play (ShootingAnim);
				ShootingMethod ();
				Amminator.AnimationCompleted = FistingDelegateMethod;
				break;
		}
		RecyclerMethod ();
	}
	private void RecyclerMethod (){
		float MagnitudeDiste = (TargetPos - transform.position).magnitude;
		// The ghost is recycled once it is within 2.5% of the path length from the target, for
		// example 0.25 units on a 10-unit path.
		if (Magnitudes [0] / 10 * 0.25f >= MagnitudeDiste){
			ObjectPool.Recycle <GregFightGhostScript> (this);
		}
	}
	private void MovingMethod (){
		switch (CurrState){
				case Modes.Moving:
				MakeSpeed (new Vector3 (MovingPos.x * Speed, MovingPos.y * Speed, 0));
				break;
				case Modes.Fisting:
				MakeSpeed (Vector3.zero);
				break;
		}
	}
	private void MakeSpeed (Vector3 Speed){
		// The velocity is written only when it differs. The object must have a Rigidbody.
		if (GetComponent <Rigidbody> ().velocity != Speed){
			GetComponent <Rigidbody> ().velocity = Speed;
		}
	}
	private void ShootingDetection (){
		for (int a = 0; a < Stops.Length; a++){
			float MagnitudeDiste = (TargetPos - transform.position).magnitude;
			// Each Stops entry fires only once. Resetting Launched lets the next stop spawn a new
			// fist.
			if (Magnitudes [1 + a] >= MagnitudeDiste && !Stops [a]){
				Stops [a] = true;
				Launched = false;
				CurrState = Modes.Fisting;
				break;
			}
		}
	}
	private void ShootingMethod (){
		if (!Launched){
			// The fist is spawned 0.001 closer in z than the ghost.
			ObjectPool.Spawn <Component> (FistFab, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 0.001f));
			Launched = true;
		}
	}
	private void FistingDelegateMethod (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		Amminator.Play (MovingAnim);
		CurrState = Modes.Moving;
	}
	private void FlipperMethod (){
		// Faces the sprite toward the direction of travel before the moving animation starts.
		if (TargetPos.x > StartPos.x){
			if (Spritter.FlipX){
				Spritter.FlipX = false;
			}
		} else {
			if (!Spritter.FlipX){
				Spritter.FlipX = true;
			}
		}
		Amminator.Play (MovingAnim);
	}
}
