/*
 * Moves a pooled shroud sprite sideways under the main camera and returns it to the pool once it
 * passes the camera by OffsetFromCamera. It stays transparent until a Player-tagged object exists.
 * After that, it fades toward TargetAlpha while Mr Handy is consuming and back to 0 otherwise.
 */
using UnityEngine;

public class DarkShroudScr : MonoBehaviour {
	public float OffsetFromCamera;
	public float MoveSpeed, FadeSpeed;
	public float TargetAlpha;
	tk2dSprite Spritter;
	Renderer Rendert;
	bool FoundPlayer, SightSeen;
	MrHandyCharacterScript HandyMan;
	
	public MovingDirections Direction;
	public enum MovingDirections {MovingLeft, MovingRight}

	/// <summary>
	/// Components are cached only on the first enable. Every enable, including pool reuse, resets
	/// the alpha and re-parents the shroud to the camera.
	/// </summary>
	void OnEnable () {
		if (Rendert == null) {
			Spritter = GetComponent<tk2dSprite>();
			Rendert = GetComponent<Renderer>();
		}
		Spritter.color = new Color(255f, 255f, 255f, 0f);
		transform.parent = GameObject.FindGameObjectWithTag("MainCamera").transform;
	}

	void Update () {
		UberM();
	}

	void UberM() {
		// FoundPlayer is not reset in OnEnable, so a reused shroud skips this wait.
		if (!FoundPlayer) {
			if (GameObject.FindGameObjectWithTag("Player")) {
				FoundPlayer = true;
			}
			else {
				Spritter.color = new Color(255f, 255f, 255f, 0f);
			}
		}
		else {
			DetectIfRecycle();
			MoverM();
			FaderM();
		}
	}

	/// <summary>
	/// The alpha steps by FadeSpeed per frame without time scaling. The last step can pass
	/// TargetAlpha or go below 0.
	/// </summary>
	void FaderM () {
		if (HandyMan == null) {
			HandyMan = GameObject.Find ("Mr Handy Manager").GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();
		}
		else if (HandyMan.Consuming) {
			if (Spritter.color.a < TargetAlpha) {
				Spritter.color = new Color (255f, 255f, 255f, Spritter.color.a + FadeSpeed);
			}
		}
		else if (Spritter.color.a > 0f) {
			Spritter.color = new Color (255f, 255f, 255f, Spritter.color.a - FadeSpeed);
		}
	}

	void MoverM() {
		switch (Direction) {
		case (MovingDirections.MovingLeft):
			transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);
			break;
		case (MovingDirections.MovingRight):
			transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
			break;
		}
	}

	/// <summary>
	/// Example: with the camera at x 10 and an offset of 8, a left-moving shroud is recycled once
	/// its collider's right edge is below 2. This needs a Collider on the object.
	/// </summary>
	void DetectIfRecycle() {
		switch (Direction) {
		case (MovingDirections.MovingLeft):
			if (GetComponent<Collider>().bounds.max.x < transform.parent.transform.position.x - OffsetFromCamera) {
				ObjectPool.Recycle<Transform>(transform);
			}
			break;
		case (MovingDirections.MovingRight):
			if (GetComponent<Collider>().bounds.min.x > transform.parent.transform.position.x + OffsetFromCamera) {
				ObjectPool.Recycle<Transform>(transform);
			}
			break;
		}
	}
	
	void CheckSightSeenM() {
		if (!SightSeen) {
			if (Rendert.isVisible) {
				SightSeen = true;
			}
		}
	}
}
