/*
 * Walks the object back and forth between two x bounds and plays the animation for each direction.
 * The turn is checked before the step, so it can pass a bound by one frame's movement.
 */
using UnityEngine;

public class CouplesChaseScript : MonoBehaviour {
	public float[] PosXs;
	public float Speed;
	public GoingTo Going;
	public enum GoingTo {Left, Right}
	public string[] Anims;
	tk2dSpriteAnimator Amminator;

	// Use this for initialization
	void Start () {
		Amminator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		switch (Going) {
		case GoingTo.Left:
			// PosXs[0] is the left turnaround x and Anims[0] the left-walking clip. Index 1 holds
			// the right-side values.
			if (transform.position.x < PosXs[0]) {
				Going = GoingTo.Right;
			}
			transform.Translate(Vector3.left * Speed * Time.deltaTime);
			// Play runs only when the clip is not already playing, so the animation is not
			// restarted every frame.
			if (!Amminator.IsPlaying(Anims[0])) {
				Amminator.Play(Anims[0]);
			}
			break;
		case GoingTo.Right:
			if (transform.position.x > PosXs[1]) {
				Going = GoingTo.Left;
			}
			transform.Translate(Vector3.right * Speed * Time.deltaTime);
			if (!Amminator.IsPlaying(Anims[1])) {
				Amminator.Play(Anims[1]);
			}
			break;
		}
	}
}
