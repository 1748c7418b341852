/*
 * Moves a cloud back and forth between MinX and MaxX at MoveSpeed. It reverses direction only
 * after the cloud passes a limit.
 */
using UnityEngine;

public class CloudsMovementScript : MonoBehaviour {

	public float DistanceDiff;
	private float IniPos;
	public float MinX, MaxX;
	public float MoveSpeed;
	public bool Righty, Lefty;

	// Start is called before the first frame update
	void Start() {

	}

	// Update is called once per frame
	void Update() {
		// If both flags start false and the cloud is inside the range, it does not move.
		if (transform.position.x < MinX) {

			Lefty = false;
			Righty = true;

		}
		if (transform.position.x > MaxX) {

			Lefty = true;
			Righty = false;

		}
		if (Righty == true) {
			transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
		}
		if (Lefty == true) {
			transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
		}
	}
}
